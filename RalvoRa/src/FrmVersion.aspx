<%@ Page language="c#" Codebehind="FrmVersion.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmVersion" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统关于信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td rowspan="4" valign="top"><asp:Image id="ImgLogo" runat="server" AlternateText="示例考试系统" Width="80" Height="80"></asp:Image></td>
<td><asp:Label id="labProName" runat="server">产品名称:示例考试系统</asp:Label></td></tr>
<tr><td><asp:Label id="labVersion" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labLink" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labURL" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
