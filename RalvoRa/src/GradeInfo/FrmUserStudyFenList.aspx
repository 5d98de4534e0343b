<%@ Page language="c#" Codebehind="FrmUserStudyFenList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.FrmUserStudyFenList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学分明细</title>
<script type="text/javascript">
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=UserStudyFenInfo.csv', 'ExpInfo'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3">
<tr><td><b><asp:Label id="labTip" runat="server">学分明细</asp:Label></b></td></tr>
<tr><td>关键字：<asp:TextBox id="txtQuery" runat="server" Width="100"></asp:TextBox>
日期：<asp:TextBox id="txtStartDate" runat="server" Width="80"></asp:TextBox>--<asp:TextBox id="txtEndDate" runat="server" Width="80"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label>
<asp:ImageButton id="butExpData" runat="server" ImageUrl="../image/Button/butExp.gif" AlternateText="导出" Width="16" Height="16" BorderWidth="1" /><label for="butExpData">导出</label></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Mode="NumericPages" HorizontalAlign="Right"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="InputDate" HeaderText="日期"></asp:BoundColumn>
<asp:BoundColumn DataField="FormName" HeaderText="来源"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamStudyName" HeaderText="名称"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyFen" HeaderText="学分"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
