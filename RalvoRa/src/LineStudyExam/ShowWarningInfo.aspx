<%@ Page language="c#" Codebehind="ShowWarningInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.ShowWarningInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试注意事项</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="6"><tr><td align="center"><b><asp:Label id="labTitleInfo" runat="server"></asp:Label></b></td></tr><tr><td><asp:Label id="labContentInfo" runat="server"></asp:Label></td></tr><tr><td align="center"><input type="button" value="关闭" onclick="window.close()"></td></tr></table>
</form>
</body>
</html>
