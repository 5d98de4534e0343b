<%@ Page language="c#" Codebehind="FrmSetBrowEditUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.SysInfoSet.FrmSetBrowEditUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>设置人员</title>
<script type="text/javascript">
function SelectUser() {
  window.open('FrmSelectUser.aspx?strFlag=M', 'FrmSelectUser', 'width=620,height=460,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
function SelectOneUser() {
  window.open('FrmSelectOneUser.aspx?strFlag=O', 'FrmSelectOneUser', 'width=320,height=460,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
function SetAllUser() {
  document.getElementById('txtusername').value = '所有人员,';
  document.getElementById('txtname').value = '所有人员,';
  document.getElementById('ShowUserName').innerHTML = '所有人员,';
}
function ClearUser() {
  document.getElementById('txtusername').value = '';
  document.getElementById('txtname').value = '';
  document.getElementById('ShowUserName').innerHTML = '';
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<input type="hidden" id="txtusername" name="txtusername" value="<%= Server.HtmlEncode(strReUserCode) %>">
<input type="hidden" id="txtname" name="txtname" value="<%= Server.HtmlEncode(strReUserName) %>">
<table align="center" width="95%" border="0" cellpadding="4" cellspacing="0">
<tr><td align="center"><b><asp:Label id="labTitle" runat="server">设置人员</asp:Label></b></td></tr>
<tr><td>已选择人员：</td></tr>
<tr><td style="border:1px solid #9CC1E6;height:80px" valign="top"><span id="ShowUserName"><%= Server.HtmlEncode(strReUserName) %></span></td></tr>
<tr><td align="center">
<a href="#" onclick="SelectUser();return false;">选择人员</a>
&nbsp;<a href="#" onclick="SelectOneUser();return false;">选择单个人员</a>
<% if (Request["Flag"] == "B") { %>&nbsp;<a href="#" onclick="SetAllUser();return false;">所有人员</a><% } %>
&nbsp;<a href="#" onclick="ClearUser();return false;">清空</a>
&nbsp;<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="保存"></asp:ImageButton>
&nbsp;<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
