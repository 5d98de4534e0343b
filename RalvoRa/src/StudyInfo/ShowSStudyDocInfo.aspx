<%@ Page language="c#" Codebehind="ShowSStudyDocInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.ShowSStudyDocInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习任务-自学电子教材</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="0" cellspacing="0">
<tr><td><asp:Image id="ImgLookInof" runat="server" ImageUrl="../image/Head/LookInfo.gif" AlternateText="自学电子教材" />
<a href="FrmStudyList.aspx">返回学习任务</a></td></tr>
<tr><td><iframe name="UpdateTimeFrame" src="FrmUpdateTime.aspx?PlanID=<%= strPlanID %>&amp;DocID=<%= strDocID %>&amp;TypeID=A" width="100%" height="70" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td><iframe name="StudyDocFrame" src="FrmShowSubjectStudyInfo.aspx?DocID=<%= strDocID %>" width="100%" height="560" frameborder="0"></iframe></td></tr>
</table>
</form>
</body>
</html>
