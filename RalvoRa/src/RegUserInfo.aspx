<%@ Page language="c#" Codebehind="RegUserInfo.cs" AutoEventWireup="false" Inherits="RalvoRa.RegUserInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>注册用户</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">注册新用户</asp:Label></b></td></tr>
<tr><td align="right"><asp:Label id="labUserCodeTip" runat="server">准考证号：</asp:Label></td><td><asp:TextBox id="txtUserCode" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labUserNameTip" runat="server">用户姓名：</asp:Label></td><td><asp:TextBox id="txtUserName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labUserSexTip" runat="server">用户性别：</asp:Label></td><td><asp:RadioButtonList id="RBLUserSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td align="right"><asp:Label id="labUserPwdTip" runat="server">用户密码：</asp:Label></td><td><asp:TextBox id="txtNewUserPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labUserPweRTip" runat="server">确认密码：</asp:Label></td><td><asp:TextBox id="txtRNewUserPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labHandCombTip" runat="server">联系电话：</asp:Label></td><td><asp:TextBox id="txtHandComb" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="Label1" runat="server">入职时间：</asp:Label></td><td><asp:TextBox id="txtInputUnit" runat="server" MaxLength="20"></asp:TextBox>（如2012-01-01）</td></tr>
<tr><td align="right"><asp:Label id="labDeptTip" runat="server">所属部门：</asp:Label></td><td><asp:DropDownList id="DDLDept" runat="server"></asp:DropDownList></td></tr>
<tr><td align="right"><asp:Label id="labWorkerTip" runat="server">用户职务：</asp:Label></td><td><asp:DropDownList id="DDLWorker" runat="server"></asp:DropDownList></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="image/button/butReg.gif" AlternateText="注册"></asp:ImageButton>
&nbsp;<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
