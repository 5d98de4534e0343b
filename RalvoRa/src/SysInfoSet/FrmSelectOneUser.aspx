<%@ Page language="c#" Codebehind="FrmSelectOneUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.SysInfoSet.FrmSelectOneUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择人员</title>
<script type="text/javascript">
function OKUser() {
  var list = document.getElementById('SelUser');
  if (list.selectedIndex < 0) { alert('请选择人员！'); return; }
  var code = list.options[list.selectedIndex].value, name = list.options[list.selectedIndex].text;
  if (window.opener && !window.opener.closed) {
    var d = window.opener.document;
    if (d.getElementById('txtusername')) d.getElementById('txtusername').value = code;
    if (d.getElementById('txtname')) d.getElementById('txtname').value = name;
    if (d.getElementById('ShowUserName')) d.getElementById('ShowUserName').textContent = name;
  }
  window.close();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="3" cellspacing="0">
<tr><td>部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
<tr><td>姓名/职务：<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr>
<tr><td><select id="SelUser" size="16" style="width:260px" ondblclick="OKUser();"><%= strUserList %></select></td></tr>
<tr><td align="center"><input type="button" value="确定" onclick="OKUser();">&nbsp;<input type="button" value="关闭" onclick="window.close();"></td></tr>
</table>
</form>
</body>
</html>
