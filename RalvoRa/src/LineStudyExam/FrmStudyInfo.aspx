<%@ Page language="c#" Codebehind="FrmStudyInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.FrmStudyInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>章节列表</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<b>学习资料：章节列表</b><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="ItemName" HeaderText="章节名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="所属科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="InputUser" HeaderText="创建人员"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectID" HeaderText="科目" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid>
</form>
</body>
</html>
