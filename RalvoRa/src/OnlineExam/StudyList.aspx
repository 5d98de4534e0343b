<%@ Page language="c#" Codebehind="StudyList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnlineExam.StudyList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>练习监控</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="Image1" runat="server" ImageUrl=""></asp:Image><asp:Image id="ImageOnlistExam" runat="server" ImageUrl=""></asp:Image> <b>练习监控</b></td></tr><tr><td>单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList> 科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList> 知识点：<asp:DropDownList id="DDLLoreName" runat="server" AutoPostBack="True"></asp:DropDownList> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="c.UserCode">用户编号</asp:ListItem><asp:ListItem Value="c.UserName">用户姓名</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="UserCode" HeaderText="用户编号"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="用户姓名"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="ParmName" HeaderText="知识点"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="完成情况"><ItemTemplate><asp:Label id="labCompStatus" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="正确情况"><ItemTemplate><asp:Label id="labTrueStatus" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="ID" HeaderText="科目编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
