<%@ Page language="c#" Codebehind="BackTxt.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.BackTxt" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统日志导出文本</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="6">
<tr><td align="center"><b>系统日志导出文本</b></td></tr>
<tr><td align="center"><asp:Label id="labFileName" runat="server" /></td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭窗口</a></td></tr>
</table>
</form>
</body>
</html>
