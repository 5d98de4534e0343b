<%@ Page language="c#" Codebehind="ExamList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnlineExam.ExamList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线监考</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageOnlistExam" runat="server" ImageUrl=""></asp:Image><asp:Image id="Image1" runat="server" ImageUrl=""></asp:Image> <b>在线监考</b> <asp:Label id="labTip" runat="server"></asp:Label></td></tr><tr><td>科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="ExamName">考试名称</asp:ListItem><asp:ListItem Value="InputMan">创建人员</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="考试名称"><ItemTemplate><asp:Label id="labExamName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ExamName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperFen" HeaderText="总分"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamTime" HeaderText="时间(分)"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="未考人数"><ItemTemplate><asp:Label id="labNoExam" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="正在考试"><ItemTemplate><asp:Label id="labExaming" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="已考人数"><ItemTemplate><asp:Label id="labExamed" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="总人数"><ItemTemplate><asp:Label id="labCount" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
