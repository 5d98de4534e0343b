<%@ Page language="c#" Codebehind="GradeList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.GradeList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字考试成绩</title>
<script type="text/javascript">
function ShowExpInfo(){window.open('../FrmDownLoad.aspx?FileName=ExpZiGrade.csv','ExpFile');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageExamHistory" runat="server" ImageUrl=""></asp:Image><asp:Image id="ImageHelpInfo" runat="server" ImageUrl=""></asp:Image><a href="RubricList.aspx"><asp:Image id="ImageRubric" runat="server" ImageUrl="../image/BigImg/Head/ZiRubricA.gif"></asp:Image>打字题库</a> <a href="StandSet.aspx"><asp:Image id="ImageStand" runat="server" ImageUrl="../image/BigImg/Head/ZiStandA.gif"></asp:Image>考核标准</a> <a href="ParmSet.aspx"><asp:Image id="ImageParmSet" runat="server" ImageUrl="../image/BigImg/Head/ZiParmA.gif"></asp:Image>考试参数</a> <a href="GradeList.aspx"><asp:Image id="ImageGrade" runat="server" ImageUrl="../image/BigImg/Head/ZiGradeA.gif"></asp:Image>考试成绩</a> <a href="BackExcel.aspx">备份成绩(Excel)</a> <a href="BackTxt.aspx">备份成绩(文本)</a></td></tr><tr><td>单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList> 日期：<asp:TextBox id="txtStartDate" runat="server"></asp:TextBox>至<asp:TextBox id="txtEndDate" runat="server"></asp:TextBox> <asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.UserCode">用户编号</asp:ListItem><asp:ListItem Value="a.UserName">用户姓名</asp:ListItem><asp:ListItem Value="a.Worker">工作岗位</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox> <asp:CheckBox id="CBShow" runat="server" Text="包括练习成绩"></asp:CheckBox> <asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton> <asp:ImageButton id="ImgExp" runat="server" ImageUrl="../image/button/ImgExp.gif" AlternateText="导出成绩"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="UserCode" HeaderText="用户编号"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="用户姓名"></asp:BoundColumn>
  <asp:BoundColumn DataField="Worker" HeaderText="工作岗位"></asp:BoundColumn>
  <asp:BoundColumn DataField="AgeInfo" HeaderText="年龄"></asp:BoundColumn>
  <asp:BoundColumn DataField="FenValue" HeaderText="速度(字/分)"></asp:BoundColumn>
  <asp:BoundColumn DataField="RightNum" HeaderText="正确率(%)"></asp:BoundColumn>
  <asp:BoundColumn DataField="IsPass" HeaderText="是否通过"></asp:BoundColumn>
  <asp:BoundColumn DataField="ResultFen" HeaderText="得分"></asp:BoundColumn>
  <asp:BoundColumn DataField="ExamDate" HeaderText="考试时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton> <asp:LinkButton id="LBDelAll" runat="server">清空全部</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
