<%@ Page language="c#" Codebehind="LookResult.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.LookResult" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线调查结果</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td align="center"><b>在线调查结果</b><asp:Label id="labTitleInfo" runat="server" /><asp:Label id="labQuest" runat="server" /><asp:Label id="labImg" runat="server" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" ShowHeader="False" Width="100%" BorderWidth="1" CellPadding="4">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labItemTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ItemTitle") %>' />
<asp:Label id="labItemInfo" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ItemInfo") %>' />
<asp:Label id="labIsSing" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"IsSing") %>' />
<asp:Label id="labID" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' />
<asp:Label id="labItemCount" runat="server" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labDCUser" runat="server" /></td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
