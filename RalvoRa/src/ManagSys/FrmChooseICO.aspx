<%@ Page language="c#" Codebehind="FrmChooseICO.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.FrmChooseICO" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择菜单图标<%= strHeadTitle %></title>
<script type="text/javascript">
function SaveImg(name)
{
	var v = 'image/MenuICO/' + name;
	if (window.opener && !window.opener.closed)
	{
		var flag = (location.search.indexOf('Flag=C') >= 0) ? 'C' : 'M';
		var f = window.opener.document.getElementById(flag == 'C' ? 'txtCMenuICO' : 'txtMMenuICO');
		var img = window.opener.document.getElementById(flag == 'C' ? 'imgCMenuICO' : 'imgMMenuICO');
		if (f) f.value = v;
		if (img) img.src = '../' + v;
	}
	window.close();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" width="95%">
<tr><td align="center"><b>选择菜单图标</b></td></tr>
<tr><td><%= strAllICO %></td></tr>
</table>
</form>
</body>
</html>
