<%@ Page language="c#" Codebehind="ShowHelpInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.ShowHelpInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>求助信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">查看求助信息</asp:Label></b></td></tr>
<tr><td width="90" align="right"><asp:Label id="labTitleTip" runat="server">信息标题：</asp:Label></td><td><asp:Label id="labTitleInfo" runat="server"></asp:Label></td></tr>
<tr><td align="right"><asp:Label id="labInputUserTip" runat="server">发送人员：</asp:Label></td><td><asp:Label id="labInputUserName" runat="server"></asp:Label>（<asp:Label id="labInputUserCode" runat="server"></asp:Label>）</td></tr>
<tr><td align="right"><asp:Label id="labInputUserTimeTip" runat="server">发送时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr>
<tr><td align="right" valign="top"><asp:Label id="labContentTip" runat="server">信息内容：</asp:Label></td><td><asp:TextBox id="txtContentInfo" runat="server" TextMode="MultiLine" Rows="10" Columns="50" ReadOnly="True"></asp:TextBox></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButRep" runat="server" ImageUrl="../image/button/butRep.gif" AlternateText="回复"></asp:ImageButton>
&nbsp;<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
