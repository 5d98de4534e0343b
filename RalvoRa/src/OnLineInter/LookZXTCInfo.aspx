<%@ Page language="c#" Codebehind="LookZXTCInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.LookZXTCInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐投票</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td align="center"><b><asp:Label id="labEditPollTip" runat="server" /></b></td></tr>
<tr><td align="center"><asp:Label id="labImg" runat="server" /></td></tr>
<tr><td><asp:Label id="labZXTC" runat="server" /></td></tr>
<tr id="ChooseItem" runat="server"><td><asp:CheckBoxList id="CBLItem" runat="server" RepeatColumns="4" /></td></tr>
<tr id="InputItem" runat="server"><td>推荐：<input type="text" id="txtItemName" name="txtItemName" value="<%= Server.HtmlEncode(strItemName) %>" size="50" readonly>
<input type="hidden" id="txtItemCode" name="txtItemCode" value="<%= Server.HtmlEncode(strItemCode) %>">
<a href="#" onclick="SelectItem('<%= strFlag %>','txtItemCode','txtItemName');return false;">选择</a></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butPoll.gif" AlternateText="投票" />
<asp:ImageButton id="ImgButLost" runat="server" ImageUrl="../image/button/butLost.gif" AlternateText="弃权" />
<a href="ZXTCTPList.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
