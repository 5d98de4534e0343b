<%@ Page language="c#" Codebehind="ShowStudyPlanInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.ShowStudyPlanInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习任务信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" align="center" border="1" bordercolor="#9CC1E6" cellpadding="4" cellspacing="0" style="border-collapse:collapse">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">学习任务信息</asp:Label></b></td></tr>
<tr><td width="100" align="right">任务名称：</td><td><asp:Label id="labName" runat="server"></asp:Label></td></tr>
<tr><td align="right">学习类型：</td><td><asp:Label id="labType" runat="server"></asp:Label></td></tr>
<tr><td align="right">学习资料：</td><td><asp:Label id="labDoc" runat="server"></asp:Label></td></tr>
<tr><td align="right">学习时长：</td><td><asp:Label id="labTime" runat="server"></asp:Label>小时</td></tr>
<tr><td align="right">有效时间：</td><td><asp:Label id="labStartEndTime" runat="server"></asp:Label></td></tr>
<tr><td align="right">学习人员：</td><td><asp:Label id="labUser" runat="server"></asp:Label></td></tr>
<tr><td align="right">任务说明：</td><td><asp:Label id="labMemo" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
