<%@ Page language="c#" Codebehind="FrmSelectUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.SysInfoSet.FrmSelectUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择人员</title>
<script type="text/javascript">
var arrUserName = "<%= strUserName %>".split(',');
var arrUserCode = "<%= strUserCode %>".split(',');
var arrDeptName = "<%= strDeptName %>".split(',');
var arrDeptID = "<%= strDeptID %>".split(',');
var arrWorker = "<%= strWorker %>".split(',');

function ShowUsers() {
  var dept = document.getElementById('SelDept').value;
  var q = document.getElementById('txtQuery').value;
  var list = document.getElementById('SelUser');
  list.options.length = 0;
  for (var i = 0; i < arrUserCode.length; i++) {
    if (arrUserCode[i] == '') continue;
    if (dept != '0' && arrDeptID[i] != dept) continue;
    if (q != '' && arrUserName[i].indexOf(q) < 0 && arrWorker[i].indexOf(q) < 0) continue;
    list.options[list.options.length] = new Option(arrUserName[i], arrUserCode[i]);
  }
  document.getElementById('LBWaited').innerHTML = list.options.length;
}
function HasOption(list, value) {
  for (var i = 0; i < list.options.length; i++) if (list.options[i].value == value) return true;
  return false;
}
function AddUser(all) {
  var src = document.getElementById('SelUser'), dst = document.getElementById('SelChoose');
  for (var i = 0; i < src.options.length; i++)
    if ((all || src.options[i].selected) && !HasOption(dst, src.options[i].value))
      dst.options[dst.options.length] = new Option(src.options[i].text, src.options[i].value);
}
function DelUser(all) {
  var dst = document.getElementById('SelChoose');
  for (var i = dst.options.length - 1; i >= 0; i--)
    if (all || dst.options[i].selected) dst.remove(i);
}
function LoadChoose() {
  if (!window.opener || window.opener.closed) return;
  var oc = window.opener.document.getElementById('txtusername'), on = window.opener.document.getElementById('txtname');
  if (!oc || !on) return;
  var codes = oc.value.split(','), names = on.value.split(','), dst = document.getElementById('SelChoose');
  for (var i = 0; i < codes.length; i++)
    if (codes[i] != '' && !HasOption(dst, codes[i])) dst.options[dst.options.length] = new Option(names[i], codes[i]);
}
function OKUser() {
  var dst = document.getElementById('SelChoose'), codes = '', names = '';
  for (var i = 0; i < dst.options.length; i++) {
    codes += dst.options[i].value + ',';
    names += dst.options[i].text + ',';
  }
  if (window.opener && !window.opener.closed) {
    var d = window.opener.document;
    if (d.getElementById('txtusername')) d.getElementById('txtusername').value = codes;
    if (d.getElementById('txtname')) d.getElementById('txtname').value = names;
    if (d.getElementById('ShowUserName')) d.getElementById('ShowUserName').textContent = names;
  }
  window.close();
}
</script>
</head>
<body onload="LoadChoose();">
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="3">部门：<select id="SelDept" onchange="ShowUsers();"><%= strDept %></select>
&nbsp;姓名/职务：<asp:TextBox id="txtQuery" runat="server" Width="100px"></asp:TextBox>
<input type="button" value="查询" onclick="ShowUsers();"></td></tr>
<tr><td>待选人员（<asp:Label id="LBWaited" runat="server"></asp:Label>人）</td><td></td><td>已选人员</td></tr>
<tr>
<td><select id="SelUser" multiple size="16" style="width:220px" ondblclick="AddUser(false);"><%= strUserList %></select></td>
<td align="center">
<input type="button" value="添加 &gt;" onclick="AddUser(false);"><br><br>
<input type="button" value="全部 &gt;&gt;" onclick="AddUser(true);"><br><br>
<input type="button" value="&lt; 删除" onclick="DelUser(false);"><br><br>
<input type="button" value="&lt;&lt; 全部" onclick="DelUser(true);"></td>
<td><select id="SelChoose" multiple size="16" style="width:220px" ondblclick="DelUser(false);"></select></td>
</tr>
<tr><td colspan="3" align="center"><input type="button" value="确定" onclick="OKUser();">&nbsp;<input type="button" value="关闭" onclick="window.close();"></td></tr>
</table>
</form>
</body>
</html>
