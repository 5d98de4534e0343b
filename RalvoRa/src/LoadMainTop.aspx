<%@ Page language="c#" Codebehind="LoadMainTop.cs" AutoEventWireup="false" Inherits="RalvoRa.LoadMainTop" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<meta http-equiv="refresh" content="60">
<title>系统提示</title>
</head>
<body bgcolor="#1E5A96" leftmargin="0" topmargin="0">
</body>
</html>
