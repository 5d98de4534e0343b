<%@ Page language="c#" Codebehind="LookQuestInfo.aspx.cs" AutoEventWireup="false" ClientIDMode="AutoID" Inherits="RalvoRa.OnLineInter.LookQuestInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线调查投票</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td><asp:Label id="labTitleInfo" runat="server" /><asp:Label id="labQuest" runat="server" /></td></tr>
<tr><td>结束时间：<asp:Label id="labEndTime" runat="server" />
<asp:Label id="labIsIP" runat="server" Visible="False" /><asp:Label id="labDCUserCode" runat="server" Visible="False" />
<asp:Label id="labIsAnyUser" runat="server" Visible="False" /><asp:Label id="labIsLook" runat="server" Visible="False" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" ShowHeader="False" Width="100%" BorderWidth="1" CellPadding="4">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<b><%# DataBinder.Eval(Container.DataItem,"ItemTitle") %></b>
<asp:Label id="labItemInfo" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ItemInfo") %>' />
<asp:Label id="labIsSing" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"IsSing") %>' />
<asp:Label id="labID" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' />
<asp:RadioButtonList id="RBLAData" runat="server" />
<asp:CheckBoxList id="CBLBData" runat="server" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButAdd" runat="server" Visible="False" ImageUrl="../image/button/butPoll.gif" AlternateText="投票" />
<asp:HyperLink id="HLLook" runat="server" Visible="False">查看结果</asp:HyperLink>
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
