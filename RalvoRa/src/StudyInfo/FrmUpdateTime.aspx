<%@ Page language="c#" Codebehind="FrmUpdateTime.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmUpdateTime" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习时间</title>
<script type="text/javascript">
var startTime = new Date();
function CountTime() { document.getElementById('passedtime').value = Math.floor((new Date() - startTime) / 60000); }
setInterval(CountTime, 10000);
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" onsubmit="CountTime();">
<table width="100%" border="0" cellpadding="2">
<tr><td>学习内容：<asp:Label id="labLessionName" runat="server" />&nbsp;&nbsp;已学习时间：<asp:Label id="labStudyTime" runat="server" />
<input type="hidden" id="passedtime" name="passedtime" value="0">
<asp:Button id="update" runat="server" Text="更新学习时间" /></td></tr>
</table>
</form>
</body>
</html>
