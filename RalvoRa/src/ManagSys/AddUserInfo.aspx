<%@ Page language="c#" Codebehind="AddUserInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.AddUserInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>用户信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table align="center" border="0" cellpadding="4">
<tr><td colspan="3" align="center"><b><asp:Label id="labTip" runat="server">用户信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labUserCodeTip" runat="server">准考证号：</asp:Label></td><td><asp:TextBox id="txtUserCode" runat="server" Enabled="False" /></td>
<td rowspan="6" valign="top" align="center"><asp:Image id="ImageUser" runat="server" ImageUrl="../publicFile/SysUserImg.gif" Width="100" Height="120" AlternateText="照片" /></td></tr>
<tr><td></td><td><asp:Button id="butCheck" runat="server" Text="检查准考证号" /></td></tr>
<tr><td><asp:Label id="labUserNameTip" runat="server">用户姓名：</asp:Label></td><td><asp:TextBox id="txtUserName" runat="server" /></td></tr>
<tr><td><asp:Label id="labUserSexTip" runat="server">用户性别：</asp:Label></td><td><asp:RadioButtonList id="RBLUserSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labUserPwdTip" runat="server">用户密码：</asp:Label></td><td><asp:TextBox id="txtNewUserPwd" runat="server" TextMode="Password" /></td></tr>
<tr><td><asp:Label id="labUserPweRTip" runat="server">确认密码：</asp:Label></td><td><asp:TextBox id="txtRNewUserPwd" runat="server" TextMode="Password" /></td></tr>
<tr><td><asp:Label id="labDeptTip" runat="server">所属部门：</asp:Label></td><td colspan="2"><asp:DropDownList id="DDLDept" runat="server" /></td></tr>
<tr><td><asp:Label id="labWorkerTip" runat="server">所属职务：</asp:Label></td><td colspan="2"><asp:DropDownList id="DDLWorker" runat="server" /></td></tr>
<tr><td><asp:Label id="labUserStatusTip" runat="server">使用状态：</asp:Label></td><td colspan="2"><asp:DropDownList id="DDLFlag" runat="server">
<asp:ListItem Value="A">正常</asp:ListItem><asp:ListItem Value="B">禁用</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label id="labLevelTip" runat="server">用户级别：</asp:Label></td><td colspan="2"><asp:DropDownList id="DDLLevel" runat="server">
<asp:ListItem Value="A">考生</asp:ListItem><asp:ListItem Value="B">老师</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label id="labHandCombTip" runat="server">手机号码：</asp:Label></td><td colspan="2"><asp:TextBox id="txtHandComb" runat="server" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server">年　　龄：</asp:Label></td><td colspan="2"><asp:TextBox id="txtUserAge" runat="server" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server">岗　　位：</asp:Label></td><td colspan="2"><asp:TextBox id="txtUserGW" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server">入职时间：</asp:Label></td><td colspan="2"><asp:TextBox id="txtInputUnit" runat="server" /></td></tr>
<tr><td><asp:Label id="labImgUserTip" runat="server">用户照片：</asp:Label></td><td colspan="2"><input type="file" id="UpUserPhoto" runat="server" /></td></tr>
<tr><td colspan="3"><asp:Label id="labTipA" runat="server">注：准考证号为登录用户名，</asp:Label><asp:Label id="labTipB" runat="server">新增用户默认密码由管理员设置，</asp:Label><asp:Label id="labTipC" runat="server">照片为jpg或gif格式。</asp:Label></td></tr>
<tr><td colspan="3" align="center">
<asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="保存" />
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" />
</td></tr>
</table>
</form>
</body>
</html>
