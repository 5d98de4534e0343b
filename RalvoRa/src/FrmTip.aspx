<%@ Page language="c#" Codebehind="FrmTip.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmTip" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<meta http-equiv="refresh" content="60">
<title>系统提示</title>
</head>
<body bgcolor="#F1FBFE" leftmargin="0" topmargin="0">
<form id="Form1" method="post" runat="server">
<asp:Label id="labUserCode" runat="server" Visible="False"></asp:Label>
<table width="100%" height="22" border="0" cellpadding="0" cellspacing="0">
<tr><td nowrap>&nbsp;<a href="FrmTip.aspx" title="<%= strConstTip %>"><%= strConstTip %></a>：
<marquee scrollamount="2" width="80%"><%= strSysTip %></marquee></td></tr>
</table>
</form>
</body>
</html>
