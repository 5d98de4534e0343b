<%@ Page language="c#" Codebehind="ChooseRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.ChooseRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>人工组卷-选择试题</title>
<script type="text/javascript">
function ShowRubricInfo(id) { window.open('../RubricInfo/ShowRubricInfo.aspx?ID=' + id, 'ShowRubricInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
function AddNum(n) {
  var c = 0, els = document.forms[0].elements;
  for (var i = 0; i < els.length; i++) if (els[i].type == 'checkbox' && els[i].checked) c++;
  document.getElementById('labChooseRubricInfo').innerHTML = c;
  document.getElementById('txtSumCount').value = c;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" cellspacing="0"><tr>
<td><a href="RndAddPaper.aspx?ID=0"><asp:Image id="ImageRndPaper" runat="server" ImageUrl="../image/Head/RandPaperA.gif" AlternateText="随机组卷" />随机组卷</a></td>
<td><a href="CustomAddPaper.aspx?ID=0&amp;New=1"><asp:Image id="ImageCustomPaper" runat="server" ImageUrl="../image/Head/UserPaperA.gif" AlternateText="人工组卷" />人工组卷</a></td>
<td><a href="CheckPaperList.aspx"><asp:Image id="ImageCheckPaper" runat="server" ImageUrl="../image/Head/CheckPaperA.gif" AlternateText="试卷审核" />试卷审核</a></td>
<td><a href="ManagPaperList.aspx"><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/Head/ManagPaperA.gif" AlternateText="试卷管理" />试卷管理</a></td>
<td><a href="TemplPaperList.aspx"><asp:Image id="ImageTempletPaper" runat="server" ImageUrl="../image/Head/TempletPaperA.gif" AlternateText="试卷模板" />试卷模板</a></td>
<td><a href="FrmJoinExamUser.aspx"><asp:Image id="ImgRacingSet" runat="server" ImageUrl="../image/Head/JoinTempA.gif" AlternateText="参考人员模板" />参考人员模板</a></td>
</tr></table>

<table width="100%" border="0" cellpadding="3">
<tr><td><asp:Label id="labTip" runat="server">人工组卷：选择试题</asp:Label>&nbsp;&nbsp;应选 <asp:Label id="labSumRubricInfo" runat="server"></asp:Label> 题，已选 <asp:Label id="labChooseRubricInfo" runat="server">0</asp:Label> 题
<input type="hidden" id="txtSumCount" runat="server" value="0"></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle>
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="RubricTitle" HeaderText="试题"></asp:BoundColumn>
<asp:BoundColumn DataField="LoreName" HeaderText="知识点"></asp:BoundColumn>
<asp:BoundColumn DataField="Difficulty" HeaderText="难易程度"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labHref" runat="server"></asp:Label><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;&nbsp;
<asp:ImageButton id="ImgButEnter" runat="server" ImageUrl="../image/Button/butEnter.gif" AlternateText="确定" Width="16" Height="16" BorderWidth="1" /><label for="ImgButEnter">确定</label>
&nbsp;<a href="CustomAddPaper.aspx?ID=0">返回</a></td></tr>
</table>
</form>
</body>
</html>
