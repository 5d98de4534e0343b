<%@ Page language="c#" Codebehind="EditPersionInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.EditPersionInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>修改个人信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="EditPersionInfo.aspx"><asp:Image id="ImageEditUserInfo" runat="server" ImageUrl="../image/Head/EditUserInfoB.gif" AlternateText="修改个人信息"></asp:Image></a>
<a href="StudyHistoryList.aspx">练习记录</a> <a href="ExamHistoryList.aspx">考试记录</a> <a href="FrmStudyFen.aspx">学习积分</a> <a href="HelpInfoList.aspx">求助信息</a></td></tr>
</table>
<table align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">修改个人信息</asp:Label></b></td></tr>
<tr><td align="right"><asp:Label id="labUserCodeTip" runat="server">准考证号</asp:Label>：</td><td><asp:Label id="labUserCode" runat="server"></asp:Label></td></tr>
<tr><td align="right"><asp:Label id="labUserNameTip" runat="server">用户姓名</asp:Label>：</td><td><asp:TextBox id="txtUserName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labUserSexTip" runat="server">用户性别</asp:Label>：</td><td><asp:RadioButtonList id="RBLUserSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td align="right"><asp:Label id="labLangueTip" runat="server">语言选择</asp:Label>：</td><td><asp:RadioButtonList id="RBLLanuge" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="N">简体语言</asp:ListItem><asp:ListItem Value="Y">繁体语言</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td align="right"><asp:Label id="labHandCombTip" runat="server">手机号码</asp:Label>：</td><td><asp:TextBox id="txtHandComb" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="Label1" runat="server">用户年龄</asp:Label>：</td><td><asp:TextBox id="txtUserAge" runat="server" MaxLength="3"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="Label3" runat="server">工作岗位</asp:Label>：</td><td><asp:TextBox id="txtUserGW" runat="server" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="Label2" runat="server">入职时间</asp:Label>：</td><td><asp:TextBox id="txtInputUnit" runat="server" MaxLength="20"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Label id="labEditTip" runat="server">如不修改密码，以下密码项请留空</asp:Label></td></tr>
<tr><td align="right"><asp:Label id="labUserOldPwd" runat="server">原始密码</asp:Label>：</td><td><asp:TextBox id="txtUserOldPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labUserPwdTip" runat="server">更改密码</asp:Label>：</td><td><asp:TextBox id="txtUserPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRUserPwdTip" runat="server">确认密码</asp:Label><asp:Label id="labUserRPwdTip" runat="server"></asp:Label>：</td><td><asp:TextBox id="txtRUserPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="保存"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
