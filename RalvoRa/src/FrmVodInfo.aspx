<%@ Page language="c#" Codebehind="FrmVodInfo.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmVodInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线播放</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td align="center"><b><asp:Label id="labTitle" runat="server">在线播放</asp:Label></b></td></tr>
<tr><td align="center">
<video id="VodPlayer" src="<%= strFile %>" width="480" height="360" controls autoplay>
<embed src="<%= strFile %>" width="480" height="360" autostart="true"></embed>
</video></td></tr>
<tr><td align="center"><a href="<%= strFile %>">下载视频文件</a>&nbsp;<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
