<%@ Page language="c#" Codebehind="AddWorkExamReule.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.AddWorkExamReule" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评结果设置</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/BigImg/Head/ManagPaperA.gif"></asp:Image> <b>第二步：设置测评结果</b></td></tr><tr><td><asp:Label id="labGradeD" runat="server">分数范围：</asp:Label><asp:TextBox id="txtGradeDMin" runat="server"></asp:TextBox>-<asp:TextBox id="txtGradeDMax" runat="server"></asp:TextBox> <asp:Label id="Label1" runat="server">测评结果：</asp:Label><asp:TextBox id="txtResultName" runat="server"></asp:TextBox> <asp:ImageButton id="ImgButSave" runat="server" ImageUrl="../image/button/ImgButSave.gif" AlternateText="添加"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" DataKeyField="ID">
 <Columns>
  <asp:TemplateColumn HeaderText="分数范围"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"MinValue") %> - <%# DataBinder.Eval(Container.DataItem,"MaxValue") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtMinValue" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"MinValue") %>'></asp:TextBox>-<asp:TextBox id="txtMaxValue" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"MaxValue") %>'></asp:TextBox></EditItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="ReuleName" HeaderText="测评结果"></asp:BoundColumn>
  <asp:EditCommandColumn ButtonType="LinkButton" UpdateText="更新" CancelText="取消" EditText="编辑" HeaderText="编辑"></asp:EditCommandColumn>
  <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除"></asp:ButtonColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" ReadOnly="True" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:ImageButton id="ImgBugNext" runat="server" ImageUrl="../image/button/ImgBugNext.gif" AlternateText="下一步"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
