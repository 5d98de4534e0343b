<%@ Page language="c#" Codebehind="AddHelpSysUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.AddHelpSysUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>发送求助信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">发送求助信息</asp:Label></b></td></tr>
<tr><td width="90" align="right"><asp:Label id="labTitleTip" runat="server">信息标题：</asp:Label></td><td><asp:TextBox id="txtTitleInfo" runat="server" Width="320px" MaxLength="100"></asp:TextBox></td></tr>
<tr><td align="right" valign="top"><asp:Label id="labContentTip" runat="server">信息内容：</asp:Label></td><td><asp:TextBox id="txtContentInfo" runat="server" TextMode="MultiLine" Rows="10" Columns="50"></asp:TextBox></td></tr>
<tr><td></td><td><asp:CheckBox id="CBAll" runat="server" Text="发送给所有考生"></asp:CheckBox></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButSend" runat="server" ImageUrl="../image/button/butSend.gif" AlternateText="发送"></asp:ImageButton>
&nbsp;<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
