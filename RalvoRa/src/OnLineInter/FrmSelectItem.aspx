<%@ Page language="c#" Codebehind="FrmSelectItem.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.FrmSelectItem" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择人员或部门</title>
<script type="text/javascript">
function Param(name) { var m = new RegExp('[?&]' + name + '=([^&]*)').exec(location.search); return m ? decodeURIComponent(m[1]) : ''; }
function SetOpener(codes, names) {
	if (!window.opener) { window.close(); return; }
	var c = window.opener.document.getElementById(Param('Code')), n = window.opener.document.getElementById(Param('Name'));
	if (c) c.value = codes; if (n) n.value = names;
	window.close();
}
function SelectOK() {
	var l = document.getElementById('lstItem'), codes = [], names = [];
	for (var i = 0; i < l.options.length; i++) if (l.options[i].selected) { codes.push(l.options[i].value); names.push(l.options[i].text); if (Param('Single') == 'Y') break; }
	if (codes.length == 0) { alert('请选择！'); return; }
	SetOpener(codes.join(','), names.join(','));
}
function SelectAll() { SetOpener('所有人员', '所有人员'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td><asp:RadioButtonList id="RBLType" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
<asp:ListItem Value="A" Selected="True">选择人员</asp:ListItem>
<asp:ListItem Value="B">选择部门</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>姓名：<asp:TextBox id="txtQuery" runat="server" Columns="14" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td><select id="lstItem" name="lstItem" multiple size="14" style="width:100%"><%= strUserList %></select></td></tr>
<tr><td align="center"><input type="button" value="确定" onclick="SelectOK();">
<input type="button" value="所有人员" onclick="SelectAll();">
<input type="button" value="关闭" onclick="window.close();"></td></tr>
</table>
</form>
</body>
</html>
