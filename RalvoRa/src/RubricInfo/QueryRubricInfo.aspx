<%@ Page language="c#" Codebehind="QueryRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.QueryRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库查询</title>
<script type="text/javascript">
</script>
</head>
<frameset rows="40,*" border="0" frameborder="0">
<frame name="topFrame" src="QueryRubricTop.aspx" scrolling="no" noresize>
<frameset cols="200,*" border="1" frameborder="1">
<frame name="leftFrame" src="FrmSubjectTree.aspx" scrolling="auto">
<frame name="mainBookFrame" src="FrmQueryRubricInfo.aspx?SubjectID=0&amp;LoreID=0&amp;TypeID=0" scrolling="auto">
</frameset>
<noframes><body>
<a href="FrmSubjectTree.aspx">题库查询</a>
</body></noframes>
</frameset>
</html>
