<%@ Page language="c#" Codebehind="FrmItemInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmItemInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍小节</title>
<script type="text/javascript">
function ShowItemInfo(id) { window.open('ShowItemInfo.aspx?ID=' + id, 'ShowItemInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
function EditItemInfo(id, itemID, flag) { window.open('EditItemDataInfo.aspx?ID=' + id + '&ItemID=' + itemID, 'EditItemInfo', 'width=780,height=620,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td>查询条件：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.TitleInfo">小节标题</asp:ListItem>
<asp:ListItem Value="b.UserName">添加人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="160" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
<asp:ImageButton id="ImgButReturn" runat="server" ImageUrl="../image/button/butReturn.gif" AlternateText="返回" />
<% if (IsEdit=="Y") { %>&nbsp;<a href="#" onclick="EditItemInfo('0','<%= intItemID %>','Y');return false;">添加小节</a><% } %>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="TitleInfo" HeaderText="小节标题" />
<asp:BoundColumn DataField="ReadNum" HeaderText="阅读次数" />
<asp:BoundColumn DataField="UserName" HeaderText="添加人员" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="InputMan" Visible="False" />
<asp:BoundColumn DataField="ID" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
