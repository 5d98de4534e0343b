<%@ Page language="c#" Codebehind="ManagRubricTop.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.ManagRubricTop" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评题库</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="ImgManagRubric" runat="server" ImageUrl="../image/BigImg/Head/ManagRubricA.gif"></asp:Image> <b>测评题库管理</b>
</form>
</body>
</html>
