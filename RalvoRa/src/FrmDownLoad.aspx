<%@ Page language="c#" Codebehind="FrmDownLoad.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmDownLoad" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>下载文件</title>
</head>
<body>
</body>
</html>
