<%@ Page language="c#" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>媒体播放-全屏</title>
</head>
<body style="margin:0">
<% string strFileName = Server.HtmlEncode(Server.HtmlDecode(Request["strName"] ?? "")); %>
<video src="../PublicFile/<%= strFileName %>" controls style="width:100%;height:92%"><embed src="../PublicFile/<%= strFileName %>" width="100%" height="92%" autostart="true"></video>
<br><a href="../PublicFile/<%= strFileName %>" target="_blank">下载课件</a>
</body>
</html>
