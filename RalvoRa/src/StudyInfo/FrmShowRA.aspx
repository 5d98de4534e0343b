<%@ Page language="c#" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>RealPlayer播放</title>
</head>
<body style="margin:0">
<% string strFileName = Server.HtmlEncode(Server.HtmlDecode(Request["strName"] ?? "")); %>
<embed src="../PublicFile/<%= strFileName %>" type="audio/x-pn-realaudio-plugin" controls="ImageWindow,ControlPanel" width="640" height="400" autostart="true">
<br><a href="../PublicFile/<%= strFileName %>" target="_blank">下载课件</a>
</body>
</html>
