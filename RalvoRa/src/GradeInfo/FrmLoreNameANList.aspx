<%@ Page language="c#" Codebehind="FrmLoreNameANList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.FrmLoreNameANList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>知识点分析</title>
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
