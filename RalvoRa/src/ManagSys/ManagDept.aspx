<%@ Page language="c#" Codebehind="ManagDept.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagDept" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>部门管理</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0">
<tr>
<td><a href="ManagUserList.aspx"><asp:Image id="ImgManagUser" runat="server" ImageUrl="../image/Head/ManagUserA.gif" AlternateText="用户管理" Width="80" Height="22" /></a></td>
<td><a href="ManagDept.aspx"><asp:Image id="ImgManagDept" runat="server" ImageUrl="../image/Head/ManagDeptB.gif" AlternateText="部门管理" Width="80" Height="22" /></a></td>
<td><a href="ManagWorker.aspx"><asp:Image id="ImgManagWork" runat="server" ImageUrl="../image/Head/ManagWorkA.gif" AlternateText="职务管理" Width="80" Height="22" /></a></td>
<td><a href="CheckUser.aspx"><asp:Image id="ImgCheckUser" runat="server" ImageUrl="../image/Head/CheckUserA.gif" AlternateText="审核用户" Width="80" Height="22" /></a></td>
</tr>
</table>

<table border="0" cellpadding="4" width="100%">
<tr>
<td valign="top" width="35%"><iewc:TreeView id="TreeViewDept" runat="server" /></td>
<td valign="top">
<table border="1" cellspacing="0" cellpadding="4" width="100%">
<tr><td colspan="2"><b><asp:Label id="labEditDeptTip" runat="server">编辑部门信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labDeptIDTip" runat="server">部门编号：</asp:Label></td><td><asp:TextBox id="txtDeptID" runat="server" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="labUPIDTip" runat="server">上级部门：</asp:Label></td><td><asp:DropDownList id="DDLDeptUP" runat="server" /></td></tr>
<tr><td><asp:Label id="labDeptNameTip" runat="server">部门名称：</asp:Label></td><td><asp:TextBox id="txtDeptName" runat="server" /></td></tr>
<tr><td><asp:Label id="labDeptSortTip" runat="server">排序序号：</asp:Label></td><td><asp:TextBox id="txtDeptSort" runat="server" /></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEdit.gif" AlternateText="修改" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" />
</td></tr>
<tr><td colspan="2"><b><asp:Label id="labAddDeptTip" runat="server">新增部门信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labAddUPIDTip" runat="server">上级部门：</asp:Label></td><td><asp:DropDownList id="DDLDept" runat="server" /></td></tr>
<tr><td><asp:Label id="labAddNameTip" runat="server">部门名称：</asp:Label></td><td><asp:TextBox id="txtAddName" runat="server" /></td></tr>
<tr><td><asp:Label id="labAddDeptSort" runat="server">排序序号：</asp:Label></td><td><asp:TextBox id="txtAddDeptSort" runat="server" /></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAddDept" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
</table>
</td>
</tr>
</table>
</form>
</body>
</html>
