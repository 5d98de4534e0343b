<%@ Page language="c#" Codebehind="TestExamList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.TestExamList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>模拟考试</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageStudy" runat="server" ImageUrl="../image/BigImg/Head/OnlineStudyA.gif"></asp:Image><asp:Image id="ImageTestExam" runat="server" ImageUrl="../image/BigImg/Head/OnLineTestExamB.gif"></asp:Image> <b>模拟考试</b> <asp:ImageButton id="ImgButAddTestPaper" runat="server" ImageUrl="../image/button/ImgButAddTestPaper.gif" AlternateText="新建模拟试卷"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="PaperID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamName" HeaderText="考试名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperFen" HeaderText="考试总分"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamTime" HeaderText="考试时间(分)"></asp:BoundColumn>
  <asp:BoundColumn DataField="GetCountFen" HeaderText="得分"></asp:BoundColumn>
  <asp:BoundColumn DataField="MemberFen" HeaderText="所需积分"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="进入考场"><ItemTemplate><asp:Label id="labEnter" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="Flag" HeaderText="状态" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperStartTime" HeaderText="开始时间" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperEndTime" HeaderText="结束时间" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="InputMan" HeaderText="创建人" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="IsSave" HeaderText="IsSave" Visible="False"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="查看试卷"><ItemTemplate><asp:Label id="labLookPaper" runat="server">查看试卷</asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
