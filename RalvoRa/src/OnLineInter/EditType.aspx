<%@ Page language="c#" Codebehind="EditType.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.EditType" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>论坛版块信息</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId + '&Single=Y', 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td colspan="2" align="center"><b><asp:Label id="labTitleTip" runat="server">论坛版块信息</asp:Label></b></td></tr>
<tr><td width="100"><asp:Label id="labTypeNameTip" runat="server">版块名称</asp:Label></td><td><asp:TextBox id="txtTypeName" runat="server" Columns="40" /></td></tr>
<tr><td><asp:Label id="labTypeInfoTip" runat="server">版块描述</asp:Label></td><td><asp:TextBox id="txtTypeInfo" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
<tr><td><asp:Label id="labManagUserTip" runat="server">版块版主</asp:Label></td><td>
<input type="text" id="txtmname" name="txtmname" value="<%= Server.HtmlEncode(strManagerName) %>" readonly>
<input type="hidden" id="txtmusername" name="txtmusername" value="<%= Server.HtmlEncode(strManagerCode) %>">
<a href="#" onclick="SelectItem('B','txtmusername','txtmname');return false;">选择</a></td></tr>
<tr><td><asp:Label id="labTipInfoTip" runat="server">版块公告</asp:Label></td><td><asp:TextBox id="txtTipInfo" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
<tr><td><asp:Label id="labIsAnonyTip" runat="server">允许匿名</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsAnony" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">允许</asp:ListItem>
<asp:ListItem Value="N" Selected="True">不允许</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="保存" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" />
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
