<%@ Page language="c#" Codebehind="BackExcel.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.BackExcel" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>导出学习进度</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="6">
<tr><td align="center">学员学习进度数据已导出，请点击下载：</td></tr>
<tr><td align="center"><asp:Label id="labFileName" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
