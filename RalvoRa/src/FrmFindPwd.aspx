<%@ Page language="c#" Codebehind="FrmFindPwd.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmFindPwd" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>取回密码</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2" align="center"><b>取回密码</b>（密码将初始化为000000）</td></tr>
<tr><td align="right">准考证号：</td><td><asp:TextBox id="txtUserCode" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right">用户姓名：</td><td><asp:TextBox id="txtUserName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right">联系电话：</td><td><asp:TextBox id="txtHandComb" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right">所属部门：</td><td><asp:DropDownList id="DDLDept" runat="server"></asp:DropDownList></td></tr>
<tr><td align="right">用户职务：</td><td><asp:DropDownList id="DDLWorker" runat="server"></asp:DropDownList></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="image/button/butOK.gif" AlternateText="取回密码"></asp:ImageButton>
&nbsp;<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
