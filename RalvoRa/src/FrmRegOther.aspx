<%@ Page language="c#" Codebehind="FrmRegOther.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmRegOther" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>用户信息同步</title>
</head>
<body>
</body>
</html>
