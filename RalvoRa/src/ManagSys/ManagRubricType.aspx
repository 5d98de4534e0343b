<%@ Page language="c#" Codebehind="ManagRubricType.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagRubricType" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题型名称设置</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPA.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoA.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimB.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogA.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysA.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><asp:Image id="ImgManagLogo" runat="server" ImageUrl="../image/Head/ManagLogoA.gif" AlternateText="单位徽标" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3">
<tr><td colspan="2"><b>题型名称设置</b></td></tr>
<tr><td><asp:Label id="labRubicATip" runat="server">单选题名称：</asp:Label></td><td><asp:TextBox id="txtRubicA" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicBTip" runat="server">多选题名称：</asp:Label></td><td><asp:TextBox id="txtRubicB" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicCTip" runat="server">判断题名称：</asp:Label></td><td><asp:TextBox id="txtRubicC" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicDTip" runat="server">填空题名称：</asp:Label></td><td><asp:TextBox id="txtRubicD" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicETip" runat="server">简答题名称：</asp:Label></td><td><asp:TextBox id="txtRubicE" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicFTip" runat="server">作文题名称：</asp:Label></td><td><asp:TextBox id="txtRubicF" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicGTip" runat="server">论述题名称：</asp:Label></td><td><asp:TextBox id="txtRubicG" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicHTip" runat="server">分析题名称：</asp:Label></td><td><asp:TextBox id="txtRubicH" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="labRubicITip" runat="server">操作题名称：</asp:Label></td><td><asp:TextBox id="txtRubicI" runat="server" MaxLength="20" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server">综合题名称：</asp:Label></td><td><asp:TextBox id="txtRubicJ" runat="server" MaxLength="20" /></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="保存" /></td></tr>
</table>
</form>
</body>
</html>
