<%@ Page language="c#" Codebehind="NewsInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.NewsInfoList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新闻公告</title>
<script type="text/javascript">
function ShowNewsInfo(id) { window.open('ShowNewsInfo.aspx?ID=' + id, 'ShowNews', 'width=760,height=560,scrollbars=yes,resizable=yes'); }
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="NewsInfoList.aspx"><asp:Image id="ImgBrowNews" runat="server" ImageUrl="../image/Head/BrowNewsB.gif" AlternateText="浏览新闻" /></a>
<a href="ManagNews.aspx"><asp:Image id="ImgManagNews" runat="server" ImageUrl="../image/Head/ManagNewsA.gif" AlternateText="审核新闻" /></a>
<a href="AddNewsInfo.aspx?ID=0"><asp:Image id="ImgInputNews" runat="server" ImageUrl="../image/Head/InputNewsA.gif" AlternateText="发布新闻" /></a>
</td></tr>
<tr><td>查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="TitleInfo">信息标题</asp:ListItem>
<asp:ListItem Value="InputUser">发布人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" onkeydown="return SubmitKeyClick('ImgButQuery');" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="IsTopInfo" HeaderText="状态" />
<asp:BoundColumn DataField="TitleInfo" HeaderText="信息标题" />
<asp:BoundColumn DataField="InputUser" HeaderText="发布人员" />
<asp:BoundColumn DataField="InputTime" HeaderText="发布时间" />
<asp:BoundColumn DataField="BrowNum" HeaderText="浏览次数" />
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="ReadUser" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
