<%@ Page language="c#" Codebehind="BackExcel.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.BackExcel" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试成绩备份</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="5" align="center">
<tr><td align="center"><b>考试成绩记录备份</b></td></tr>
<tr><td align="center">备份文件已生成，请点击下载：<asp:Label id="labFileName" runat="server"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
