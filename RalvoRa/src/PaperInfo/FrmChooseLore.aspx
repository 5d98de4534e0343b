<%@ Page language="c#" Codebehind="FrmChooseLore.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.FrmChooseLore" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择知识点</title>
<script type="text/javascript">
function LoadLore() {
  var d = window.opener ? window.opener.document : null, list = [], html = '';
  if (d && d.getElementById('hidLoreList')) list = d.getElementById('hidLoreList').value.split('|');
  for (var i = 0; i < list.length; i++) if (list[i] != '') { var t = list[i].replace(/&/g, '&amp;').replace(/"/g, '&quot;').replace(/</g, '&lt;'); html += '<input type="checkbox" name="chkLore" value="' + t + '">' + t + '<br>'; }
  document.getElementById('divLore').innerHTML = html == '' ? '请先选择考试科目。' : html;
}
function ChooseOK() {
  var els = document.getElementsByName('chkLore'), s = '';
  for (var i = 0; i < els.length; i++) if (els[i].checked) s += (s == '' ? '' : ',') + els[i].value;
  if (window.opener && window.opener.document.getElementById('txtLoreName')) window.opener.document.getElementById('txtLoreName').value = s;
  window.close();
}
window.onload = LoadLore;
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td><b>选择知识点</b></td></tr>
<tr><td><div id="divLore"></div></td></tr>
<tr><td align="center"><input type="button" value="确定" onclick="ChooseOK()"> <input type="button" value="关闭" onclick="window.close()"></td></tr>
</table>
</form>
</body>
</html>
