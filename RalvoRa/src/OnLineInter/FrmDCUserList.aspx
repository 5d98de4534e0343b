<%@ Page language="c#" Codebehind="FrmDCUserList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.FrmDCUserList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线调查</title>
<script type="text/javascript">
function LookQuestInfo(id) { window.open('LookQuestInfo.aspx?ID=' + id, 'LookQuest', 'width=700,height=560,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="FrmDCUserList.aspx"><asp:Image id="ImgBrowPoll" runat="server" ImageUrl="../image/Head/BrowPollB.gif" AlternateText="在线调查" /></a>
<a href="FrmOnlineDCMList.aspx"><asp:Image id="ImgPollManage" runat="server" ImageUrl="../image/Head/PollManageA.gif" AlternateText="调查管理" /></a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Mode="NumericPages" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="TitleInfo" HeaderText="在线调查主题" />
<asp:BoundColumn DataField="ID" HeaderText="投票查看" />
<asp:BoundColumn DataField="EndTime" HeaderText="结束时间" />
<asp:BoundColumn DataField="CreatUser" HeaderText="创建人员" />
<asp:BoundColumn DataField="Status" HeaderText="当前状态" />
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
