<%@ Page language="c#" Codebehind="FrmCenter.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmCenter" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网上考试系统</title>
<script type="text/javascript">
location.replace('<%= strMainURL %>');
</script>
</head>
<body>
<a href="<%= strMainURL %>">进入首页</a>
</body>
</html>
