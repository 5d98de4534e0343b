<%@ Page language="c#" Codebehind="ManagExamWarn.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagExamWarn" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试注意事项</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function LoadMemo() { document.getElementById('ExamMemoEdit').value = document.getElementById('txtExamMemo').value; }
function SaveMemo() { document.getElementById('txtExamMemo').value = document.getElementById('ExamMemoEdit').value; return true; }
</script>
</head>
<body onload="LoadMemo();">
<form id="Form1" method="post" runat="server" onsubmit="return SaveMemo();">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPA.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoB.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimA.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogA.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysA.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><img src="../image/Head/ManagLogoA.gif" alt="单位徽标" width="80" height="22" border="0"></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><b>考试注意事项</b>（考试开始前向考生显示的说明，可含HTML）</td></tr>
<tr><td><input type="hidden" id="txtExamMemo" runat="server" /><textarea id="ExamMemoEdit" rows="14" cols="90"></textarea></td></tr>
<tr><td>考试前是否显示：<asp:RadioButtonList id="RBLShowType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="Y">显示</asp:ListItem><asp:ListItem Value="N">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="保存" /></td></tr>
</table>
</form>
</body>
</html>
