<%@ Page language="c#" Codebehind="FrmTop.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmTop" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网上考试系统</title>
</head>
<body bgcolor="#1E5A96" leftmargin="0" topmargin="0" marginwidth="0" marginheight="0">
<table width="100%" height="60" border="0" cellpadding="0" cellspacing="0">
<tr>
<td width="260"><font color="#FFFFFF" size="4"><b>&nbsp;网上考试系统</b></font></td>
<td><iframe name="LoadMainTop" src="LoadMainTop.aspx" width="360" height="56" frameborder="0" scrolling="auto"></iframe></td>
<td align="right" nowrap><font color="#FFFFFF">当前用户：<span id="UserInfo"><%= strUserInfo %></span></font>
&nbsp;<a href="FrmCenter.aspx" target="mainFrame"><font color="#FFFFFF">首页</font></a>
&nbsp;<a href="Index.htm" target="_top"><font color="#FFFFFF">退出</font></a>&nbsp;</td>
</tr>
</table>
</body>
</html>
