<%@ Page language="c#" Codebehind="ChooseRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.ChooseRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择测评试题</title>
<script type="text/javascript">
function ShowRubricInfo(id){window.open('ShowRubricInfo.aspx?ID='+id,'ShowRubricInfo','width=600,height=450,scrollbars=yes,resizable=yes');}
function AddNum(n){var t=document.getElementById('txtSumCount');t.value=(+t.value||0)+(+n);}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/BigImg/Head/ManagPaperA.gif"></asp:Image> <b>选择测评试题</b> 需选 <%= strSum %> 道 <asp:Label id="labTip" runat="server"></asp:Label> <asp:Label id="labSumRubricInfo" runat="server"></asp:Label> <asp:Label id="labChooseRubricInfo" runat="server"></asp:Label></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
 <Columns>
  <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="RubricTitle" HeaderText="试题内容"></asp:BoundColumn>
  <asp:BoundColumn DataField="LoreName" HeaderText="知识点"></asp:BoundColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server"></asp:Label><asp:Label id="labHref" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton> <asp:ImageButton id="ImgButEnter" runat="server" ImageUrl="../image/button/ImgButEnter.gif" AlternateText="确定"></asp:ImageButton></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="txtSumCount" runat="server" value="0"></td></tr>
</table>
</form>
</body>
</html>
