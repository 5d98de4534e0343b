<%@ Page language="c#" Codebehind="BackTxt.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.BackTxt" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字成绩备份</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="6"><tr><td><b>考试成绩记录备份(文本)</b></td></tr><tr><td><asp:Label id="labFileName" runat="server"></asp:Label></td></tr><tr><td><a href="GradeList.aspx">返回成绩列表</a></td></tr></table>
</form>
</body>
</html>
