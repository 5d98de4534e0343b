<%@ Page language="c#" Codebehind="ManagLogo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagLogo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>单位徽标设置</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPA.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoA.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimA.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogA.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysA.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><asp:Image id="ImgManagLogo" runat="server" ImageUrl="../image/Head/ManagLogoB.gif" AlternateText="单位徽标" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><a href="ManagLogo.aspx?Flag=T">单位徽标（顶部）</a>&nbsp;|&nbsp;<a href="ManagLogo.aspx?Flag=B">版权图片（底部）</a></td></tr>
<tr><td><b><asp:Label id="labInfoTip" runat="server">当前图片：</asp:Label></b></td></tr>
<tr><td><asp:Label id="labImg" runat="server" /></td></tr>
<tr><td>上传图片：<input type="file" id="FileLog" runat="server" />
<asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEdit.gif" AlternateText="上传" /></td></tr>
<tr><td><asp:Label id="labTipA" runat="server">注：图片只能为jpg或gif格式，</asp:Label><asp:Label id="labTipB" runat="server">修改后请退出系统重新登录。</asp:Label></td></tr>
</table>
</form>
</body>
</html>
