<%@ Page language="c#" Codebehind="DelForumInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.DelForumInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>删除论坛信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
