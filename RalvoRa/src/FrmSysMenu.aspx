<%@ Page language="c#" Codebehind="FrmSysMenu.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmSysMenu" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统菜单</title>
<base target="mainFrame">
<style type="text/css">
body { font-size: 12px; background-color: #D6E7F7; }
td { font-size: 12px; }
a { color: #183D69; text-decoration: none; }
.menu_title { font-weight: bold; color: #183D69; background-color: #C4DDF5; }
.menu_title2 { color: #143F61; background-color: #F1FBFE; }
.parent { margin-top: 2px; }
.child { display: none; }
</style>
<script type="text/javascript">
function expandItM(id, title) {
  var c = document.getElementById(id + 'Child');
  if (!c) return;
  c.style.display = (c.style.display == 'block') ? 'none' : 'block';
}
function ShowAboutUS() {
  window.open('FrmVersion.aspx', 'AboutUS', 'width=420,height=300,toolbar=no,menubar=no,scrollbars=no,resizable=no');
}
</script>
</head>
<body leftmargin="0" topmargin="0">
<form id="Form1" method="post" runat="server">
<div style="padding:4px"><a href="FrmMenu.aspx" target="_self">切换为标准菜单</a></div>
<asp:Label id="labMenu" runat="server"></asp:Label>
</form>
</body>
</html>
