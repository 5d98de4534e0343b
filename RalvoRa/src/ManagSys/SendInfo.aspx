<%@ Page language="c#" Codebehind="SendInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.SendInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>发送手机短信</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function SelectUser() { window.open('../SysInfoSet/FrmSelectUser.aspx?strFlag=S', 'SelectUser', 'width=640,height=520,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4">
<tr><td colspan="2" align="center"><b>发送手机短信</b></td></tr>
<tr><td>接收人员：</td><td><input type="text" id="txtname" name="txtname" size="40" readonly="readonly" value="<%= strReUserName %>">
<a href="#" onclick="SelectUser();return false;">选择人员</a></td></tr>
<tr><td>准考证号：</td><td><input type="text" id="txtusername" name="txtusername" size="40" value="<%= strReUserCode %>">（多个用逗号分隔）</td></tr>
<tr><td valign="top">短信内容：</td><td><asp:TextBox id="txtSendDoc" runat="server" TextMode="MultiLine" Rows="5" Columns="40" />（100字以内）</td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butSend.gif" AlternateText="发送" />
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
