<%@ Page language="c#" Codebehind="NewQuestInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.NewQuestInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线调查信息</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
function LoadEditor() { document.getElementById('edTitleInfo').value = document.getElementById('txtTitleInfo').value; }
function SaveEditor() { document.getElementById('txtTitleInfo').value = document.getElementById('edTitleInfo').value; }
</script>
</head>
<body onload="LoadEditor();">
<form id="Form1" method="post" runat="server" onsubmit="SaveEditor();">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td colspan="2" align="center"><b><asp:Label id="labEditPollTip" runat="server">在线调查信息</asp:Label></b></td></tr>
<tr><td width="120" valign="top"><asp:Label id="labTitleTip" runat="server">调查描述</asp:Label></td><td>
<textarea id="edTitleInfo" rows="6" cols="60" onchange="SaveEditor();"></textarea>
<input type="hidden" id="txtTitleInfo" runat="server"></td></tr>
<tr><td><asp:Label id="labSingleTip" runat="server">一个IP只能投票一次</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsIP" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">是</asp:ListItem>
<asp:ListItem Value="N" Selected="True">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labAnonyTip" runat="server">匿名投票</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsAnony" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">是</asp:ListItem>
<asp:ListItem Value="N" Selected="True">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labIsAllLookTip" runat="server">所有人可查看结果</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsAllLook" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y" Selected="True">是</asp:ListItem>
<asp:ListItem Value="N">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labEndDateTip" runat="server">结束日期</asp:Label></td><td><asp:TextBox id="txtEndDate" runat="server" Columns="20" />（如 2026-12-31）</td></tr>
<tr><td><asp:Label id="labAddUserTip" runat="server">参与人员</asp:Label></td><td>
<input type="text" id="txtname" name="txtname" value="<%= Server.HtmlEncode(strReUserName) %>" size="50" readonly>
<input type="hidden" id="txtusername" name="txtusername" value="<%= Server.HtmlEncode(strReUserCode) %>">
<a href="#" onclick="SelectItem('A','txtusername','txtname');return false;">选择</a></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="提交" />
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
