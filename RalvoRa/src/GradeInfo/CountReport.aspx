<%@ Page language="c#" Codebehind="CountReport.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.CountReport" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试统计报表</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3">
<tr><td align="center"><b><asp:Label id="labExamName" runat="server"></asp:Label></b></td></tr>
<tr><td><asp:Label id="labTableInfo" runat="server"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
