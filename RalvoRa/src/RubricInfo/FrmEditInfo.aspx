<%@ Page language="c#" Codebehind="FrmEditInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmEditInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>编辑内容</title>
<script type="text/javascript">
function BindEditor(areaId, hiddenId) {
  var a = document.getElementById(areaId), h = document.getElementById(hiddenId);
  if (!a || !h) return;
  a.value = h.value;
  a.onkeyup = a.onchange = a.onblur = function () { h.value = a.value; };
}
window.onunload = function () {
  try { if (window.opener && window.opener.SetEditInfo && window.returnValue) window.opener.SetEditInfo(window.returnValue); } catch (e) {}
};
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td><asp:Label id="labTip" runat="server">请输入内容：</asp:Label></td></tr>
<tr><td><input type="hidden" id="txtOptionAnswer" runat="server" /><textarea id="txtOptionAnswerEdit" rows="12" cols="70"></textarea><script type="text/javascript">BindEditor('txtOptionAnswerEdit','txtOptionAnswer');</script></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButEnter" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="确定" /> <a href="#" onclick="window.close();return false;">取消</a></td></tr>
</table>
</form>
</body>
</html>
