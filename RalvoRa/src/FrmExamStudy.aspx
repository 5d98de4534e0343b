<%@ Page language="c#" Codebehind="FrmExamStudy.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.FrmExamStudy" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>我的考试学习</title>
<style type="text/css">
body, td { font-size: 12px; }
</style>
<script type="text/javascript">
function ShowWarningInfo() {
  window.open('LineStudyExam/ShowWarningInfo.aspx', 'ShowWarningInfo', 'width=520,height=420,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td height="28"><b>我的考试</b></td></tr>
<tr><td>
<asp:DataGrid id="DataGridExam" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
 Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Mode="NumericPages" HorizontalAlign="Right"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="PaperID" HeaderText="编号"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamName" HeaderText="试卷名称"></asp:BoundColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamTime" HeaderText="考试时长"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="进入考场">
<ItemTemplate><asp:Label id="labEnter" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="Flag" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperStartTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperEndTime" Visible="False"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="注意事项">
<ItemTemplate><asp:Label id="labWarning" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="IsSave" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperFen" HeaderText="试卷有效期"></asp:BoundColumn>
<asp:BoundColumn DataField="OutPutType" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="IsSave" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyPlanID" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td height="28"><b>我的学习任务</b></td></tr>
<tr><td>
<asp:DataGrid id="DataGridStudy" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
 Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Mode="NumericPages" HorizontalAlign="Right"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="学习任务">
<ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"PlanName") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="CountStudy" HeaderText="完成进度"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyLongTime" HeaderText="学习时长"></asp:BoundColumn>
<asp:BoundColumn DataField="UserName" HeaderText="发布人"></asp:BoundColumn>
<asp:BoundColumn DataField="InputTime" HeaderText="学习有效期"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyType" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyDocID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="CountTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyLongTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PlanStartTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PlanEndTime" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
