<%@ Page language="c#" Codebehind="FrmManagRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.FrmManagRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评题库</title>
<script type="text/javascript">
function ShowRubricInfo(id){window.open('ShowRubricInfo.aspx?ID='+id,'ShowRubricInfo','width=600,height=450,scrollbars=yes,resizable=yes');}
function EditRubricInfo(id,f){window.open('EditRubricDataInfo.aspx?ID='+id,'EditRubric','width=700,height=600,scrollbars=yes,resizable=yes');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.RubricTitle">试题内容</asp:ListItem><asp:ListItem Value="a.LoreName">知识点</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton> <a href="#" onclick="EditRubricInfo(0,'N');return false;">添加测评试题</a></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="LoreName" HeaderText="知识点"></asp:BoundColumn>
  <asp:BoundColumn DataField="RubricTitle" HeaderText="试题内容"></asp:BoundColumn>
  <asp:BoundColumn DataField="IsDel" HeaderText="是否禁用"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="CreatNumberNO" HeaderText="录入人员"></asp:BoundColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBUse" runat="server">启用</asp:LinkButton> <asp:LinkButton id="LBNotUse" runat="server">禁用</asp:LinkButton> <asp:LinkButton id="LBDel" runat="server">删除选中</asp:LinkButton></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
