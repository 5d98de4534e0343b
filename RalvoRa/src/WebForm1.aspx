<%@ Page language="c#" Codebehind="WebForm1.cs" AutoEventWireup="false" Inherits="RalvoRa.WebForm1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>信息门户</title>
<script type="text/javascript">
function ShowNewsInfo(id) {
  window.open('OnLineInter/ShowNewsInfo.aspx?ID=' + id, 'ShowNewsInfo', 'width=640,height=480,scrollbars=yes,resizable=yes');
}
function LookQuestInfo(id) {
  window.open('OnLineInter/LookQuestInfo.aspx?ID=' + id, 'LookQuestInfo', 'width=640,height=480,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="4" cellspacing="0">
<tr><td colspan="2"><img src="image/LeftHeadDan.jpg" alt=""></td></tr>
<tr valign="top">
<td width="50%"><b><asp:Label id="labNewsTip" runat="server">新闻公告</asp:Label></b><br><img src="image/MainLine.gif" alt=""><br><asp:Label id="labNewsInfo" runat="server"></asp:Label></td>
<td width="50%"><b><asp:Label id="labSuccSort" runat="server">最新成绩</asp:Label></b><br><img src="image/MainLine.gif" alt=""><br><asp:Label id="labGradeInfo" runat="server"></asp:Label></td>
</tr>
<tr valign="top">
<td><b><asp:Label id="labForumTip" runat="server">论坛交流</asp:Label></b><br><img src="image/MainLine.gif" alt=""><br><asp:Label id="labForumInfo" runat="server"></asp:Label></td>
<td><b><asp:Label id="labPollTip" runat="server">在线调查</asp:Label></b><br><img src="image/MainLine.gif" alt=""><br><asp:Label id="labPollInfo" runat="server"></asp:Label></td>
</tr>
</table>
</form>
</body>
</html>
