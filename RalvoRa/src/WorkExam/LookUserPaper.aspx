<%@ Page language="c#" Codebehind="LookUserPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.LookUserPaper" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评结果</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td align="center"><h3><asp:Label id="labExamName" runat="server"></asp:Label></h3>总得分：<asp:Label id="labCountFen" runat="server"></asp:Label> 测评结果：<asp:Label id="labResult" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labATitle" runat="server"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labChooseDataA" runat="server"></asp:Label><br><asp:Label id="labAUserAnswer" runat="server"></asp:Label> <asp:Label id="labOKAAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><asp:Label id="labAUserFen" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr></table>
</form>
</body>
</html>
