<%@ Page language="c#" Codebehind="ListForumInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ListForumInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>论坛主题列表</title>
<script type="text/javascript">
function AddForumInfo(id) { window.open('AddForumInfo.aspx?ID=' + id, 'AddForum', 'width=680,height=500,scrollbars=yes,resizable=yes'); }
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td colspan="2">
<a href="ForumInfoList.aspx"><asp:Image id="ImgBrowForum" runat="server" ImageUrl="../image/Head/ForumBrowB.gif" AlternateText="浏览论坛" /></a>
<a href="ForumType.aspx"><asp:Image id="ImgForumType" runat="server" ImageUrl="../image/Head/ForumTypeA.gif" AlternateText="版块管理" /></a>
</td></tr>
<tr><td><a href="ForumInfoList.aspx"><asp:Label id="labBKInfo" runat="server">论坛首页</asp:Label></a></td>
<td align="right"><asp:DropDownList id="DDLJumpForum" runat="server" AutoPostBack="True" /></td></tr>
<tr><td colspan="2"><asp:Label id="labTip" runat="server" /></td></tr>
<tr><td><a href="#" onclick="AddForumInfo('<%= intTypeID %>');return false;">发表新主题</a></td>
<td align="right">查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="TitleInfo">论坛标题</asp:ListItem>
<asp:ListItem Value="InputUser">发布人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" onkeydown="return SubmitKeyClick('ImgButQuery');" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td colspan="2">
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label id="labFlag" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Flag") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="论坛标题"><ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"TitleInfo") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="InputUser" HeaderText="发布人员" />
<asp:BoundColumn DataField="UpDateTime" HeaderText="更新时间" />
<asp:BoundColumn DataField="ReadNum" HeaderText="阅读次数" />
<asp:BoundColumn DataField="ID" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td colspan="2" align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
