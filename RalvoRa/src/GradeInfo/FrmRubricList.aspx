<%@ Page language="c#" Codebehind="FrmRubricList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.FrmRubricList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试题分析</title>
<script type="text/javascript">
function ShowRubricInfo(id) { window.open('../RubricInfo/ShowRubricInfo.aspx?ID=' + id, 'ShowRubricInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
function EditRubricInfo(id, power) { if (power != 'Y') { alert('您没有修改试题的权限！'); return; } window.open('../RubricInfo/EditRubricDataInfo.aspx?ID=' + id, 'EditRubricInfo', 'width=800,height=650,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3">
<tr><td align="center"><b><asp:Label id="labExamName" runat="server"></asp:Label></b></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle>
<Columns>
<asp:BoundColumn DataField="LoreName" HeaderText="知识点"></asp:BoundColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="科目"></asp:BoundColumn>
<asp:BoundColumn DataField="RubricType" HeaderText="题型"></asp:BoundColumn>
<asp:BoundColumn DataField="RubricTitle" HeaderText="试题"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="正确率"><ItemTemplate><asp:Label id="labCount" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Difficulty" HeaderText="难易程度"></asp:BoundColumn>
<asp:BoundColumn DataField="flag" HeaderText="题库"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="ISCheck" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="EditUserCode" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="CreatNumberNO" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="IsDel" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="TmpRubricType" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
