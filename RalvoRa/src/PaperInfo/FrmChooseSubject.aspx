<%@ Page language="c#" Codebehind="FrmChooseSubject.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.FrmChooseSubject" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择考试科目</title>
<script type="text/javascript">
var arrName = "<%= strSubjectName %>".split(',');
var arrID = "<%= strSubjectID %>".split(',');
var arrLore = "<%= strLoreName %>".split(',');
function ChooseOK() {
  var sel = document.getElementById('selSubject'), names = '', ids = '', lores = '';
  for (var i = 0; i < sel.options.length; i++) {
    if (!sel.options[i].selected) continue;
    var k = -1;
    for (var j = 0; j < arrID.length; j++) if (arrID[j] == sel.options[i].value) k = j;
    if (k < 0) continue;
    names += (names == '' ? '' : '、') + arrName[k];
    ids += (ids == '' ? '' : ',') + arrID[k];
    lores += arrLore[k];
  }
  if (names == '') { alert('请选择考试科目！'); return; }
  var d = window.opener ? window.opener.document : null;
  if (d) {
    if (d.getElementById('txtSubjectName')) d.getElementById('txtSubjectName').value = names;
    if (d.getElementById('hidSubjectID')) d.getElementById('hidSubjectID').value = ids;
    if (d.getElementById('hidLoreList')) d.getElementById('hidLoreList').value = lores;
    if (d.getElementById('txtLoreName')) d.getElementById('txtLoreName').value = lores.replace(/\|$/, '').split('|').join(',');
  }
  window.close();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td><b>选择考试科目</b>（可多选）</td></tr>
<tr><td><select id="selSubject" multiple size="10" style="width:100%"><%= strSubjectList %></select></td></tr>
<tr><td align="center"><input type="button" value="确定" onclick="ChooseOK()"> <input type="button" value="关闭" onclick="window.close()"></td></tr>
</table>
</form>
</body>
</html>
