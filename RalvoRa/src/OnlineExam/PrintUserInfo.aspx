<%@ Page language="c#" Codebehind="PrintUserInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnlineExam.PrintUserInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打印准考证</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="labShowUserInfo" runat="server"></asp:Label>
</form>
</body>
</html>
