<%@ Page language="c#" Codebehind="FrmOpertionInfo.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmOpertionInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统操作说明</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="90%" align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td align="center"><b>系统操作说明</b></td></tr>
<tr><td>1、登录：在登录页面输入准考证号和密码，进入系统。</td></tr>
<tr><td>2、考试：在“我的考试学习”中选择试卷，单击“进入考场”开始考试，答题完毕后交卷。</td></tr>
<tr><td>3、学习：在“我的考试学习”中打开学习任务，按要求完成学习时长。</td></tr>
<tr><td>4、成绩：在个人信息菜单中查看考试成绩、练习记录和学习积分。</td></tr>
<tr><td>5、个人信息：在“修改个人信息”中修改姓名、联系电话和密码。</td></tr>
<tr><td>6、求助：通过“发送求助信息”向管理员求助，在“求助信息”中查看回复。</td></tr>
</table>
</form>
</body>
</html>
