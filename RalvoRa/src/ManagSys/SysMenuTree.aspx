<%@ Page language="c#" Codebehind="SysMenuTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.SysMenuTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统菜单</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeViewMenu" runat="server" />
</form>
</body>
</html>
