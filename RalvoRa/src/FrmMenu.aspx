<%@ Page language="c#" Codebehind="FrmMenu.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmMenu" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统菜单</title>
<base target="mainFrame">
<style type="text/css">
body { font-size: 12px; background-color: #D6E7F7; }
td { font-size: 12px; }
a { color: #000000; text-decoration: none; }
.menu_title { font-weight: bold; color: #000000; background-color: #C4DDF5; }
.menu_title2 { font-weight: bold; color: #1E5A96; background-color: #DCEBFA; }
.sec_menu { border-left: 1px solid #9CC1E6; border-right: 1px solid #9CC1E6; border-bottom: 1px solid #9CC1E6; background-color: #F1FBFE; }
</style>
<script type="text/javascript">
function menuChange(obj, len, title) {
  if (typeof obj == 'string') obj = document.getElementById(obj);
  if (!obj) return;
  if (obj.style.display == 'none') {
    obj.style.display = '';
    obj.style.height = 'auto';
    obj.style.opacity = 1;
    obj.style.paddingBottom = '12px';
  } else {
    obj.style.display = 'none';
  }
}
function ShowAboutUS() {
  window.open('FrmVersion.aspx', 'AboutUS', 'width=420,height=300,toolbar=no,menubar=no,scrollbars=no,resizable=no');
}
</script>
</head>
<body leftmargin="0" topmargin="0">
<form id="Form1" method="post" runat="server">
<table cellpadding="0" cellspacing="0" width="157" align="center" border="0">
<tr><td align="center" style="padding:6px"><img src="PublicFile/<%= strImg %>" width="60" height="74" border="0" alt=""></td></tr>
<tr><td><asp:Label id="labImg" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labUserCodeTip" runat="server">帐号：</asp:Label><asp:Label id="labUserCode" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labUserTip" runat="server">姓名：</asp:Label><asp:Label id="labUserName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labDeptTip" runat="server">部门：</asp:Label><asp:Label id="labDeptName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labWorkerTip" runat="server">职务：</asp:Label><asp:Label id="labWorkerName" runat="server"></asp:Label></td></tr>
<tr><td height="20"><a href="FrmSysMenu.aspx" target="_self">切换为图标菜单</a></td></tr>
</table>
<asp:Label id="LabMenu" runat="server"></asp:Label>
</form>
</body>
</html>
