<%@ Page language="c#" Codebehind="ShowNewsInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ShowNewsInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新闻公告信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="4">
<tr><td align="center"><b><asp:Label id="labTitleInfo" runat="server" /></b></td></tr>
<tr><td align="center"><asp:Label id="labInputUser" runat="server" />&nbsp;&nbsp;<asp:Label id="labInputTime" runat="server" />&nbsp;&nbsp;<asp:Label id="labReadNum" runat="server" />
<asp:Label id="labReadUser" runat="server" Visible="False" /></td></tr>
<tr><td><hr size="1"><asp:Label id="labContentInfo" runat="server" /><hr size="1"></td></tr>
<tr><td><asp:Label id="labNewsForumTip" runat="server">评论信息</asp:Label>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" />
<Columns>
<asp:BoundColumn DataField="InputUser" HeaderText="评论人员" />
<asp:BoundColumn DataField="ContentInfo" HeaderText="评论内容" />
<asp:BoundColumn DataField="InputTime" HeaderText="评论时间" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Panel id="PanelForum" runat="server">
<asp:Label id="labSendNewsForumTip" runat="server">发表评论：</asp:Label><br>
<asp:TextBox id="txtNewsForum" runat="server" TextMode="MultiLine" Rows="4" Columns="70" />
</asp:Panel></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButSend" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="发表评论" />
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
