<%@ Page language="c#" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网上考试系统 - 首页</title>
</head>
<body>
<table width="100%" border="0" cellpadding="8" cellspacing="0">
<tr><td align="center"><font size="4"><b>欢迎使用网上考试系统</b></font></td></tr>
<tr><td align="center">请从左侧菜单选择要进行的操作。</td></tr>
</table>
</body>
</html>
