<%@ Page language="c#" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>Flash播放</title>
</head>
<body style="margin:0">
<% string strFileName = Server.HtmlEncode(Server.HtmlDecode(Request["strName"] ?? "")); %>
<embed src="../PublicFile/<%= strFileName %>" type="application/x-shockwave-flash" width="640" height="400" quality="high">
<br><a href="../PublicFile/<%= strFileName %>" target="_blank">下载课件</a>
</body>
</html>
