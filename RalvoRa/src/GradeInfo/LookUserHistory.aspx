<%@ Page language="c#" Codebehind="LookUserHistory.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.LookUserHistory" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考生成绩档案</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="90%" border="1" cellpadding="5" cellspacing="0" align="center">
<tr><td colspan="4" align="center"><b><asp:Label id="labTip" runat="server">考生成绩档案</asp:Label></b></td></tr>
<tr><td align="right">准考证号：</td><td><asp:Label id="labUserCode" runat="server"></asp:Label></td><td align="right">考生姓名：</td><td><asp:Label id="labUserName" runat="server"></asp:Label></td></tr>
<tr><td align="right">性别：</td><td><asp:Label id="labUserSex" runat="server"></asp:Label></td><td align="right">部门：</td><td><asp:Label id="labUserDept" runat="server"></asp:Label></td></tr>
<tr><td align="right">职务：</td><td><asp:Label id="labUserWorker" runat="server"></asp:Label></td><td align="right">手机：</td><td><asp:Label id="labUserHand" runat="server"></asp:Label></td></tr>
<tr><td align="right">打印日期：</td><td colspan="3"><asp:Label id="labDate" runat="server"></asp:Label></td></tr>
<tr><td colspan="4"><asp:Label id="labGradeList" runat="server"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
