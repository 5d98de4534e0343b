<%@ Page language="c#" Codebehind="ShowZXTCInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ShowZXTCInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐结果</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td align="center"><b><asp:Label id="labEditPollTip" runat="server" /></b></td></tr>
<tr><td align="center"><asp:Label id="labImg" runat="server" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<Columns>
<asp:BoundColumn DataField="ItemName" HeaderText="推荐选项" />
<asp:BoundColumn DataField="SumNum" HeaderText="得票数" />
<asp:BoundColumn DataField="RecordUser" HeaderText="投票人员" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="center"><a href="ShowZXTCXXInfo.aspx?ID=<%= strID %>">参与详细信息</a>&nbsp;&nbsp;<a href="ZXTCGLList.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
