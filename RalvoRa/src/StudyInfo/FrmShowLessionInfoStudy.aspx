<%@ Page language="c#" Codebehind="FrmShowLessionInfoStudy.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmShowLessionInfoStudy" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子课件信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="4"><b><asp:Label id="labLessionName" runat="server" /></b></td></tr>
<tr><td width="15%">课件体系</td><td width="35%"><asp:Label id="labTypeName" runat="server" /></td><td width="15%">制作单位</td><td><asp:Label id="labInputUnit" runat="server" /></td></tr>
<tr><td>制作人员</td><td><asp:Label id="labDoUser" runat="server" /></td><td>主审人员</td><td><asp:Label id="labMainCheckUser" runat="server" /></td></tr>
<tr><td>关键字</td><td colspan="3"><asp:Label id="labKeyWord" runat="server" /></td></tr>
<tr><td>课件简介</td><td colspan="3"><asp:Label id="labDocMemo" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:Label id="labOtherMemo" runat="server" /></td></tr>
<tr><td colspan="4" align="center"><iframe name="PlayFrame" src="<%= strURL %>" width="680" height="450" frameborder="0"></iframe><br>
<asp:Label id="labAllShow" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
