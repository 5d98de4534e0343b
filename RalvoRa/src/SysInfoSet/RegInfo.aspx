<%@ Page language="c#" Codebehind="RegInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.SysInfoSet.RegInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统注册</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td align="center"><b><asp:Label id="labTip" runat="server">样例网上考试系统注册</asp:Label></b></td></tr>
<tr><td>本机机器码（请将此机器码提供给软件供应商以取得注册码）：</td></tr>
<tr><td><asp:TextBox id="txtNumber" runat="server" TextMode="MultiLine" Rows="3" Columns="50" ReadOnly="True"></asp:TextBox></td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
