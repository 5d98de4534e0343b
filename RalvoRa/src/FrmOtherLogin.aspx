<%@ Page language="c#" Codebehind="FrmOtherLogin.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmOtherLogin" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网上考试系统 - 单点登录</title>
<script type="text/javascript">
function OpenMainFrm(url) { top.location.href = url; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<a href="Index.htm">返回登录页面</a>
</form>
</body>
</html>
