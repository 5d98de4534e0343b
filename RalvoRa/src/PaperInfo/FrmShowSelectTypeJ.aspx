<%@ Page language="c#" Codebehind="FrmShowSelectTypeJ.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.FrmShowSelectTypeJ" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择综合题</title>
<script type="text/javascript">
function ShowRubricInfo(id) { window.open('../RubricInfo/ShowRubricInfo.aspx?ID=' + id, 'ShowRubricInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
// Hands the picked questions back to the paper page: their IDs (txtRubricJ, # after each), how many (txtSumJ)
// and each one's score per blank, joined by _ in the same order (txtFenJ), as the paper's FenDist holds them.
function ChooseJ() {
  var ids = '', n = 0, fens = [], els = document.getElementsByName('chkJ');
  for (var i = 0; i < els.length; i++) if (els[i].checked) {
    var fen = els[i].parentNode.parentNode.getElementsByTagName('input')[0].value;
    ids += els[i].value + '#'; n++; fens.push(fen == '' ? '0' : fen);
  }
  var o = window.opener ? window.opener.document : null;
  if (o && o.getElementById('txtRubricJ')) { o.getElementById('txtRubricJ').value = ids; o.getElementById('txtSumJ').value = n; o.getElementById('txtFenJ').value = n ? fens.join('_') : '0'; }
  window.close();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3">
<tr><td><asp:Label id="labTip" runat="server">选择综合题</asp:Label><input type="hidden" id="SumRecord" runat="server"></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle>
<Columns>
<asp:BoundColumn DataField="RubricTitle" HeaderText="试题"></asp:BoundColumn>
<asp:BoundColumn DataField="LoreName" HeaderText="知识点"></asp:BoundColumn>
<asp:BoundColumn DataField="Difficulty" HeaderText="难易程度"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labHref" runat="server"></asp:Label><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="空数/分值"><ItemTemplate><asp:Label id="labSumF" runat="server"></asp:Label> <asp:TextBox id="txtRubricAFen" runat="server" Width="40"></asp:TextBox></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><input type="checkbox" name="chkJ" value='<%# DataBinder.Eval(Container.DataItem,"ID") %>'></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="center"><input type="button" value="确定" onclick="ChooseJ()"> <input type="button" value="关闭" onclick="window.close()"></td></tr>
</table>
</form>
</body>
</html>
