<%@ Page language="c#" Codebehind="FrmShowMD.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmShowMD" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>媒体播放</title>
</head>
<body>
<video src="../PublicFile/<%= Server.HtmlEncode(strFileName) %>" controls width="640" height="400">
<embed src="../PublicFile/<%= Server.HtmlEncode(strFileName) %>" width="640" height="400" autostart="true">
</video>
<br><a href="../PublicFile/<%= Server.HtmlEncode(strFileName) %>" target="_blank">下载课件</a>
</body>
</html>
