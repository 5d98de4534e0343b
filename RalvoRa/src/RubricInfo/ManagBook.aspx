<%@ Page language="c#" Codebehind="ManagBook.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.ManagBook" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍管理</title>
<script type="text/javascript">
</script>
</head>
<frameset rows="40,*" border="0" frameborder="0">
<frame name="topFrame" src="ManagBookTop.aspx" scrolling="no" noresize>
<frameset cols="200,*" border="1" frameborder="1">
<frame name="leftFrame" src="FrmBookTree.aspx" scrolling="auto">
<frame name="mainBookFrame" src="FrmBookInfo.aspx?SubjectID=0" scrolling="auto">
</frameset>
<noframes><body>
<a href="FrmBookTree.aspx">书籍管理</a>
</body></noframes>
</frameset>
</html>
