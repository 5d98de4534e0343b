<%@ Page language="c#" Codebehind="PrintUserGrade.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.PrintUserGrade" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打印成绩单</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="80%" border="1" cellpadding="5" cellspacing="0" align="center">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">考试成绩单</asp:Label></b><br>编号：<asp:Label id="labNumberNO" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labUserCodeTip" runat="server">准考证号：</asp:Label></td><td><asp:Label id="labUserCode" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labUserNameTip" runat="server">考生姓名：</asp:Label></td><td><asp:Label id="labUserName" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labExamNameTip" runat="server">考试名称：</asp:Label></td><td><asp:Label id="labExamName" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label></td><td><asp:Label id="labSubject" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labGradeTip" runat="server">考试成绩：</asp:Label></td><td><asp:Label id="labGrade" runat="server"></asp:Label></td></tr>
<tr><td align="right">考生签字：</td><td><asp:Label id="labUserQZ" runat="server">&nbsp;</asp:Label></td></tr>
<tr><td align="right">主管签字：</td><td><asp:Label id="labManagerQZ" runat="server">&nbsp;</asp:Label></td></tr>
</table>
</form>
</body>
</html>
