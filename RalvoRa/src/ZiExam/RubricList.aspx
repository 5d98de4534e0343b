<%@ Page language="c#" Codebehind="RubricList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.RubricList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字题库</title>
<script type="text/javascript">
function EditRubricInfo(id){window.open('EditZiRubric.aspx?ID='+id,'EditZiRubric','width=650,height=450,scrollbars=yes,resizable=yes');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><a href="RubricList.aspx"><asp:Image id="ImageRubric" runat="server" ImageUrl="../image/BigImg/Head/ZiRubricA.gif"></asp:Image>打字题库</a> <a href="StandSet.aspx"><asp:Image id="ImageStand" runat="server" ImageUrl="../image/BigImg/Head/ZiStandA.gif"></asp:Image>考核标准</a> <a href="ParmSet.aspx"><asp:Image id="ImageParmSet" runat="server" ImageUrl="../image/BigImg/Head/ZiParmA.gif"></asp:Image>考试参数</a> <a href="GradeList.aspx"><asp:Image id="ImageGrade" runat="server" ImageUrl="../image/BigImg/Head/ZiGradeA.gif"></asp:Image>考试成绩</a></td></tr><tr><td><asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="RubricDoc">试题内容</asp:ListItem><asp:ListItem Value="InputUser">录入人员</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton> <a href="#" onclick="EditRubricInfo(0);return false;">添加打字试题</a></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="RubricDoc" HeaderText="试题内容"></asp:BoundColumn>
  <asp:BoundColumn DataField="Flag" HeaderText="所属题库"></asp:BoundColumn>
  <asp:BoundColumn DataField="InputUser" HeaderText="录入人员"></asp:BoundColumn>
  <asp:BoundColumn DataField="InputTime" HeaderText="录入时间"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
