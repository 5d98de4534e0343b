<%@ Page language="c#" Codebehind="ExamInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.ExamInfoList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>参加考试</title>
<script type="text/javascript">
function ShowWarningInfo(){window.open('ShowWarningInfo.aspx','WarningInfo','width=500,height=400,scrollbars=yes');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageStudy" runat="server" ImageUrl="../image/BigImg/Head/OnlineStudyA.gif"></asp:Image><asp:Image id="ImageExam" runat="server" ImageUrl="../image/BigImg/Head/OnLineExamB.gif"></asp:Image> <b>我的考试</b></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="PaperID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamName" HeaderText="考试名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperFen" HeaderText="考试总分"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamTime" HeaderText="考试时间(分)"></asp:BoundColumn>
  <asp:BoundColumn DataField="MemberFen" HeaderText="所需积分"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="进入考场"><ItemTemplate><asp:Label id="labEnter" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="Flag" HeaderText="状态" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperStartTime" HeaderText="开始时间" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperEndTime" HeaderText="结束时间" Visible="False"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="注意事项"><ItemTemplate><asp:Label id="labWarning" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="IsSave" HeaderText="IsSave" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="OutPutType" HeaderText="OutPutType" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="StudyPlanID" HeaderText="StudyPlanID" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr></table>
</form>
</body>
</html>
