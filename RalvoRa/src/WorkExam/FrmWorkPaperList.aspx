<%@ Page language="c#" Codebehind="FrmWorkPaperList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.FrmWorkPaperList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评试卷管理</title>
<script type="text/javascript">
function ShowPaperInfo(id){window.open('ShowPaperInfo.aspx?ID='+id,'ShowPaperInfo','width=600,height=450,scrollbars=yes,resizable=yes');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/BigImg/Head/ManagPaperA.gif"></asp:Image> <b>测评试卷管理</b> <a href="AddPaperInfo.aspx?ID=0">新建测评试卷</a></td></tr><tr><td>科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="ExamName">试卷名称</asp:ListItem><asp:ListItem Value="InputMan">创建人员</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="试卷名称"><ItemTemplate><asp:Label id="labExamName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ExamName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="测评科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="InputMan" HeaderText="创建人员"></asp:BoundColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:Label id="labLook" runat="server">查看</asp:Label> <asp:Label id="labActive" runat="server">修改</asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton> <asp:LinkButton id="LBDelAll" runat="server">全部清空</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
