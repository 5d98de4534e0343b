<%@ Page language="c#" Codebehind="FrmLookExamUser.cs" AutoEventWireup="false" Inherits="RalvoRa.OnlineExam.FrmLookExamUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考生管理</title>
<script type="text/javascript">
function PrintUser(d,sn,sid){window.open('PrintUserInfo.aspx?DeptID='+d+'&SubjectName='+encodeURIComponent(sn)+'&SubjectID='+sid,'PrintUser','width=760,height=600,scrollbars=yes,resizable=yes');}
function ShowExpInfo(){window.open('../FrmDownLoad.aspx?FileName=NoJoinExamUser.csv','ExpFile');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="Image1" runat="server" ImageUrl=""></asp:Image><asp:Image id="ImageOnlistExam" runat="server" ImageUrl=""></asp:Image> <b>考生管理</b> <a href="ExamList.aspx">返回试卷列表</a></td></tr><tr><td>单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList> 状态：<asp:DropDownList id="DDLStatus" runat="server" AutoPostBack="True"><asp:ListItem Value="A">未参加考试</asp:ListItem><asp:ListItem Value="B">正在考试</asp:ListItem><asp:ListItem Value="C">考试完成</asp:ListItem><asp:ListItem Value="D">所有考生</asp:ListItem><asp:ListItem Value="Z">作弊中止</asp:ListItem></asp:DropDownList> 科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.UserCode">准考证号</asp:ListItem><asp:ListItem Value="b.UserName">考生姓名</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton> <asp:ImageButton id="ImgButExp" runat="server" ImageUrl="../image/button/ImgButExp.gif" AlternateText="导出未考人员"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="UserCode" HeaderText="准考证号"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="考生姓名"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="考试名称"><ItemTemplate><asp:Label id="labExamName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ExamName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="Subject" HeaderText="考试科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="LoginIP" HeaderText="登录IP"></asp:BoundColumn>
  <asp:BoundColumn DataField="Flag" HeaderText="考试状态"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="StartTime" HeaderText="开始时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamType" HeaderText="ExamType" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamTime" HeaderText="ExamTime" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="LastDate" HeaderText="LastDate" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperStartTime" HeaderText="PaperStartTime" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperEndTime" HeaderText="PaperEndTime" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelectPage" runat="server">选中当页</asp:LinkButton> <asp:LinkButton id="LBSelect" runat="server">统一结算</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除未考考生</asp:LinkButton> <asp:LinkButton id="LBSet" runat="server">设置重考</asp:LinkButton> <asp:LinkButton id="LBStop" runat="server">停考</asp:LinkButton> <asp:LinkButton id="labPrint" runat="server">打印准考证</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
