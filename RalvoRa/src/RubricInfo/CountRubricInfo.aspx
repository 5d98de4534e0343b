<%@ Page language="c#" Codebehind="CountRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.CountRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库统计</title>
<script type="text/javascript">
function ShowRubricCountInfo(id) { window.open('ShowRubricCountInfo.aspx?ID=' + id, 'ShowRubricCountInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td>
<a href="QueryRubricInfo.aspx"><asp:Image id="ImgQueryRubric" runat="server" ImageUrl="../image/Head/QueryRubricA.gif" AlternateText="题库查询" />题库查询</a>
<a href="EditRubricInfo.aspx"><asp:Image id="ImgEditRubricInfo" runat="server" ImageUrl="../image/Head/EditRubricA.gif" AlternateText="试题编辑" />试题编辑</a>
<a href="CountRubricInfo.aspx"><asp:Image id="ImgCountRubric" runat="server" ImageUrl="../image/Head/CountRubricB.gif" AlternateText="题库统计" />题库统计</a>
<a href="ManagRubricInfo.aspx"><asp:Image id="ImgManagRubric" runat="server" ImageUrl="../image/Head/ManagRubricA.gif" AlternateText="题库管理" />题库管理</a>
<a href="ManagBook.aspx">书籍管理</a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="SubjectName" HeaderText="科目信息" />
<asp:BoundColumn DataField="CountRubric" HeaderText="试题总数" />
<asp:TemplateColumn HeaderText="查看详细"><ItemTemplate><asp:Label id="labLook" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectID" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
