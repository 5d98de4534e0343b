<%@ Page language="c#" Codebehind="EditRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.EditRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试题编辑</title>
<script type="text/javascript">
</script>
</head>
<frameset rows="40,*" border="0" frameborder="0">
<frame name="topFrame" src="EditRubricTop.aspx" scrolling="no" noresize>
<frameset cols="200,*" border="1" frameborder="1">
<frame name="leftFrame" src="FrmEditSubjectTree.aspx" scrolling="auto">
<frame name="mainBookFrame" src="FrmEditRubricInfo.aspx?SubjectID=0&amp;LoreID=0&amp;TypeID=0" scrolling="auto">
</frameset>
<noframes><body>
<a href="FrmEditSubjectTree.aspx">试题编辑</a>
</body></noframes>
</frameset>
</html>
