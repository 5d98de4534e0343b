<%@ Page language="c#" Codebehind="FrmEditItemInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.FrmEditItemInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>设置调查选项</title>
<script type="text/javascript">
function LoadEditor() { document.getElementById('edTitleInfo').value = document.getElementById('txtTitleInfo').value.replace(/<P>/g, '').replace(/<\/P>/g, '\n'); }
function SaveEditor() { var l = document.getElementById('edTitleInfo').value.split('\n'), s = ''; for (var i = 0; i < l.length; i++) if (l[i].replace(/\s/g, '') != '') s += '<P>' + l[i] + '</P>'; document.getElementById('txtTitleInfo').value = s; }
</script>
</head>
<body onload="LoadEditor();">
<form id="Form1" method="post" runat="server" onsubmit="SaveEditor();">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td><b>设置调查选项</b><asp:Label id="labQuest" runat="server" /></td></tr>
<tr><td>每行一题，格式：题目//选项1#选项2#选项3//单。。（“单”为单选，“多”为多选）</td></tr>
<tr><td><textarea id="edTitleInfo" rows="16" cols="80"></textarea>
<input type="hidden" id="txtTitleInfo" runat="server"></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="提交" />
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
