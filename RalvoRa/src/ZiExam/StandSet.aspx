<%@ Page language="c#" Codebehind="StandSet.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.StandSet" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字考核标准</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><a href="RubricList.aspx"><asp:Image id="ImageRubric" runat="server" ImageUrl="../image/BigImg/Head/ZiRubricA.gif"></asp:Image>打字题库</a> <a href="StandSet.aspx"><asp:Image id="ImageStand" runat="server" ImageUrl="../image/BigImg/Head/ZiStandA.gif"></asp:Image>考核标准</a> <a href="ParmSet.aspx"><asp:Image id="ImageParmSet" runat="server" ImageUrl="../image/BigImg/Head/ZiParmA.gif"></asp:Image>考试参数</a> <a href="GradeList.aspx"><asp:Image id="ImageGrade" runat="server" ImageUrl="../image/BigImg/Head/ZiGradeA.gif"></asp:Image>考试成绩</a></td></tr><tr><td>岗位：<asp:TextBox id="txtWorker" runat="server"></asp:TextBox> 年龄：<asp:TextBox id="txtAgeStart" runat="server"></asp:TextBox>至<asp:TextBox id="txtAgeEnd" runat="server"></asp:TextBox> 等级：<asp:TextBox id="txtLevelName" runat="server"></asp:TextBox> 通过字数：<asp:TextBox id="txtPassNum" runat="server"></asp:TextBox> 总分：<asp:TextBox id="txtFenValue" runat="server"></asp:TextBox> <asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/ImgButEdit.gif" AlternateText="添加标准"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" DataKeyField="ID" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="Worker" HeaderText="工作岗位"></asp:BoundColumn>
  <asp:BoundColumn DataField="AgeStart" HeaderText="起始年龄"></asp:BoundColumn>
  <asp:BoundColumn DataField="AgeEnd" HeaderText="结束年龄"></asp:BoundColumn>
  <asp:BoundColumn DataField="LevelName" HeaderText="等级名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="PassNum" HeaderText="通过字数(字/分)"></asp:BoundColumn>
  <asp:BoundColumn DataField="FenValue" HeaderText="总分"></asp:BoundColumn>
  <asp:EditCommandColumn ButtonType="LinkButton" UpdateText="更新" CancelText="取消" EditText="编辑" HeaderText="编辑"></asp:EditCommandColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" ReadOnly="True" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
