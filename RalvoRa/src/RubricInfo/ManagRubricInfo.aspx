<%@ Page language="c#" Codebehind="ManagRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.ManagRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库管理</title>
<script type="text/javascript">
</script>
</head>
<frameset rows="40,*" border="0" frameborder="0">
<frame name="topFrame" src="ManagRubricTop.aspx" scrolling="no" noresize>
<frameset cols="200,*" border="1" frameborder="1">
<frame name="leftFrame" src="FrmManagSubjectTree.aspx" scrolling="auto">
<frame name="mainBookFrame" src="FrmManagRubricInfo.aspx?SubjectID=0&amp;LoreID=0&amp;TypeID=0" scrolling="auto">
</frameset>
<noframes><body>
<a href="QueryRubricInfo.aspx"><asp:Image id="ImgQueryRubric" runat="server" ImageUrl="../image/Head/QueryRubricA.gif" AlternateText="题库查询" />题库查询</a>
<a href="EditRubricInfo.aspx"><asp:Image id="ImgEditRubricInfo" runat="server" ImageUrl="../image/Head/EditRubricA.gif" AlternateText="试题编辑" />试题编辑</a>
<a href="CountRubricInfo.aspx"><asp:Image id="ImgCountRubric" runat="server" ImageUrl="../image/Head/CountRubricA.gif" AlternateText="题库统计" />题库统计</a>
<a href="ManagRubricInfo.aspx"><asp:Image id="ImgManagRubric" runat="server" ImageUrl="../image/Head/ManagRubricB.gif" AlternateText="题库管理" />题库管理</a>
<a href="ManagBook.aspx"><asp:Image id="ImgManagBook" runat="server" ImageUrl="../image/Head/ManagBookA.gif" AlternateText="书籍管理" />书籍管理</a>
<a href="FrmManagSubjectTree.aspx">题库管理</a>
</body></noframes>
</frameset>
</html>
