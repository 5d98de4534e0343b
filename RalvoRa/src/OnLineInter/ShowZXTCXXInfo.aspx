<%@ Page language="c#" Codebehind="ShowZXTCXXInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ShowZXTCXXInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐参与详细信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td align="center"><b><asp:Label id="labEditPollTip" runat="server" /></b></td></tr>
<tr><td><b>已投票人员：</b><br><asp:Label id="labInputUserList" runat="server" /></td></tr>
<tr><td><b>弃权人员：</b><br><asp:Label id="labLostUserList" runat="server" /></td></tr>
<tr><td><b>未投票人员：</b><br><asp:Label id="labNotUserList" runat="server" /></td></tr>
<tr><td align="center"><a href="ShowZXTCInfo.aspx?ID=<%= strID %>">返回</a></td></tr>
</table>
</form>
</body>
</html>
