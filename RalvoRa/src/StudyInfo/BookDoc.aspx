<%@ Page language="c#" Codebehind="BookDoc.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.BookDoc" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>教材内容</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="4">
<tr><td align="center"><b><asp:Label id="labBookTitle" runat="server" /></b><asp:Label id="labUPID" runat="server" Visible="False" /></td></tr>
<tr><td><hr size="1"><asp:Label id="labContent" runat="server" /><hr size="1"></td></tr>
<tr><td align="center"><asp:LinkButton id="LBPre" runat="server" Visible="False">上一章</asp:LinkButton>
<asp:LinkButton id="LBNext" runat="server" Visible="False">下一章</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
