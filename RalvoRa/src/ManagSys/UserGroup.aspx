<%@ Page language="c#" Codebehind="UserGroup.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.UserGroup" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>用户组管理</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function SetTypeUser(id, flag) { window.open('../SysInfoSet/FrmSetBrowEditUser.aspx?ID=' + id + '&Flag=' + flag, 'SetTypeUser', 'width=640,height=520,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagUserList.aspx"><asp:Image id="ImgManagUser" runat="server" ImageUrl="../image/Head/ManagUserA.gif" AlternateText="用户管理" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><b><asp:Label id="labUserGroupTip" runat="server">用户组管理</asp:Label></b></td></tr>
<tr><td><asp:Label id="labAddUserGroupTip" runat="server">新增用户组名称：</asp:Label><asp:TextBox id="txtUserGroupName" runat="server" MaxLength="100" />
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="GroupName" HeaderText="用户组名称" />
<asp:TemplateColumn HeaderText="设置组成人员"><ItemTemplate><asp:Label id="labSetUser" runat="server">设置人员</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="EditUser" HeaderText="编辑人员" ReadOnly="True" />
<asp:BoundColumn DataField="EditDate" HeaderText="编辑时间" ReadOnly="True" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
