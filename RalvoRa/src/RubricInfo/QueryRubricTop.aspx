<%@ Page language="c#" Codebehind="QueryRubricTop.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.QueryRubricTop" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库查询</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<a href="QueryRubricInfo.aspx" target="_parent"><asp:Image id="ImgQueryRubric" runat="server" ImageUrl="../image/Head/QueryRubricB.gif" AlternateText="题库查询" />题库查询</a>
<a href="EditRubricInfo.aspx" target="_parent"><asp:Image id="ImgEditRubricInfo" runat="server" ImageUrl="../image/Head/EditRubricA.gif" AlternateText="试题编辑" />试题编辑</a>
<a href="CountRubricInfo.aspx" target="_parent"><asp:Image id="ImgCountRubric" runat="server" ImageUrl="../image/Head/CountRubricA.gif" AlternateText="题库统计" />题库统计</a>
<a href="ManagRubricInfo.aspx" target="_parent"><asp:Image id="ImgManagRubric" runat="server" ImageUrl="../image/Head/ManagRubricA.gif" AlternateText="题库管理" />题库管理</a>
<a href="ManagBook.aspx" target="_parent"><asp:Image id="ImgManagBook" runat="server" ImageUrl="../image/Head/ManagBookA.gif" AlternateText="书籍管理" />书籍管理</a>
</form>
</body>
</html>
