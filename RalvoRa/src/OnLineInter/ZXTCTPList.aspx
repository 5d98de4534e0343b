<%@ Page language="c#" Codebehind="ZXTCTPList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ZXTCTPList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="ZXTCTPList.aspx"><asp:Image id="ImgZXTCTP" runat="server" ImageUrl="../image/Head/ZXTCTPB.gif" AlternateText="在线推荐" /></a>
<a href="ZXTCGLList.aspx"><asp:Image id="ImgZXTCGL" runat="server" ImageUrl="../image/Head/ZXTCGLA.gif" AlternateText="推荐管理" /></a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Mode="NumericPages" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="TitleInfo" HeaderText="推荐主题" />
<asp:BoundColumn DataField="CreatTime" HeaderText="创建时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="CreatUser" HeaderText="创建人员" />
<asp:BoundColumn DataField="Flag" HeaderText="当前状态" />
<asp:BoundColumn DataField="ID" HeaderText="操作" />
<asp:BoundColumn DataField="StartTime" Visible="False" />
<asp:BoundColumn DataField="EndTime" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
