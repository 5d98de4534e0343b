<%@ Page language="c#" Codebehind="FrmWoringList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.FrmWoringList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>错题练习</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageStudyWCB" runat="server" ImageUrl=""></asp:Image> <b>错题重做</b>（单击练习名称重做答错的试题）</td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="ExamName" HeaderText="练习名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="Subject" HeaderText="科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="StartTime" HeaderText="开始时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="EndTime" HeaderText="结束时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="GetCountFen" HeaderText="得分"></asp:BoundColumn>
  <asp:BoundColumn DataField="FlagInfo" HeaderText="状态" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
