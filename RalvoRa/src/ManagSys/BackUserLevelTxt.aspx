<%@ Page language="c#" Codebehind="BackUserLevelTxt.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.BackUserLevelTxt" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>会员信息导出文本</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="6">
<tr><td align="center"><b>会员信息导出文本</b></td></tr>
<tr><td align="center"><asp:Label id="labFileName" runat="server" /></td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭窗口</a></td></tr>
</table>
</form>
</body>
</html>
