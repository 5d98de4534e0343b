<%@ Page language="c#" Codebehind="FrmShowIE.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmShowIE" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>课件浏览</title>
</head>
<body>
</body>
</html>
