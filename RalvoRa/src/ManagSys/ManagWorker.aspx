<%@ Page language="c#" Codebehind="ManagWorker.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagWorker" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>职务管理</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0">
<tr>
<td><a href="ManagUserList.aspx"><asp:Image id="ImgManagUser" runat="server" ImageUrl="../image/Head/ManagUserA.gif" AlternateText="用户管理" Width="80" Height="22" /></a></td>
<td><a href="ManagDept.aspx"><asp:Image id="ImgManagDept" runat="server" ImageUrl="../image/Head/ManagDeptA.gif" AlternateText="部门管理" Width="80" Height="22" /></a></td>
<td><a href="ManagWorker.aspx"><asp:Image id="ImgManagWork" runat="server" ImageUrl="../image/Head/ManagWorkB.gif" AlternateText="职务管理" Width="80" Height="22" /></a></td>
<td><a href="CheckUser.aspx"><asp:Image id="ImgCheckUser" runat="server" ImageUrl="../image/Head/CheckUserA.gif" AlternateText="审核用户" Width="80" Height="22" /></a></td>
</tr>
</table>

<table border="0" cellpadding="3" width="100%">
<tr><td><asp:Label id="labAddWorkerTip" runat="server">新增职务名称：</asp:Label><asp:TextBox id="txtWorkName" runat="server" MaxLength="50" />
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="OldValue" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="ParmName" HeaderText="职务名称" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
