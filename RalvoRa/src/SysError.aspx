<%@ Page language="c#" Codebehind="SysError.cs" AutoEventWireup="false" Inherits="RalvoRa.SysError" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统错误</title>
</head>
<body>
<table align="center" border="0" cellpadding="8" cellspacing="0">
<tr><td align="center"><font color="red"><b>提交试卷失败！请及时跟管理员联系！</b></font></td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</body>
</html>
