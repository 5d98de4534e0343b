<%@ Page language="c#" Codebehind="FrmShowCountUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.FrmShowCountUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>人员统计报表</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" width="95%">
<tr><td align="center"><b><asp:Label id="labTitle" runat="server">人员统计报表</asp:Label></b></td></tr>
<tr><td><table border="1" cellspacing="0" cellpadding="3" width="100%"><asp:Label id="labTableInfo" runat="server" /></table></td></tr>
<tr><td align="center"><a href="#" onclick="window.print();return false;">打印</a>&nbsp;&nbsp;<a href="#" onclick="window.close();return false;">关闭窗口</a></td></tr>
</table>
</form>
</body>
</html>
