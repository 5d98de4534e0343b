<%@ Page language="c#" Codebehind="FrmLogin.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmLogin" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网上考试系统 - 用户登录</title>
<script type="text/javascript">
function OpenMainFrm(url) { top.location.href = url; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4">
<tr><td colspan="2" align="center"><b>网上考试系统</b></td></tr>
<tr><td>用户名：</td><td><asp:TextBox id="txtUserCode" runat="server" /></td></tr>
<tr><td>密　码：</td><td><asp:TextBox id="txtUserPwd" runat="server" TextMode="Password" /></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButLog" runat="server" ImageUrl="image/Login.gif" AlternateText="登录" ToolTip="登录" Width="60" Height="22" BorderWidth="1" BackColor="#DDDDDD" />
<a href="#" onclick="window.open('RegUserInfo.aspx','RegUser','width=600,height=500');return false;">注册</a>
<a href="#" onclick="window.open('FrmFindPwd.aspx','FindPwd','width=450,height=300');return false;">找回密码</a></td></tr>
</table>
</form>
</body>
</html>
