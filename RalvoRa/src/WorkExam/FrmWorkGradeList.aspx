<%@ Page language="c#" Codebehind="FrmWorkGradeList.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.FrmWorkGradeList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评成绩查询</title>
<script type="text/javascript">
function ShowExpInfo(){window.open('../FrmDownLoad.aspx?FileName=WordGradeSort.csv','ExpFile');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageGradeQuery" runat="server" ImageUrl="../image/BigImg/Head/GradeQueryA.gif"></asp:Image> <b>测评成绩查询</b></td></tr><tr><td>单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList> 科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList> 日期：<asp:TextBox id="txtStartDate" runat="server"></asp:TextBox>至<asp:TextBox id="txtEndDate" runat="server"></asp:TextBox> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="b.UserName">用户姓名</asp:ListItem><asp:ListItem Value="a.UserCode">用户编号</asp:ListItem><asp:ListItem Value="a.ExamName">测评名称</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox> <asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton> <asp:ImageButton id="ImgExap" runat="server" ImageUrl="../image/button/ImgExap.gif" AlternateText="导出成绩"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="UserCode" HeaderText="用户编号"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="用户姓名"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamName" HeaderText="测评名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="测评科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="GetCountFen" HeaderText="得分"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server">查看答卷</asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="PaperID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
