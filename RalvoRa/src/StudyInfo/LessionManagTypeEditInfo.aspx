<%@ Page language="c#" Codebehind="LessionManagTypeEditInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.LessionManagTypeEditInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>课件体系信息管理</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('../OnLineInter/FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="2" bgcolor="#E6F0FA"><b>修改课件体系</b></td></tr>
<tr><td width="120">上级课件体系</td><td><asp:DropDownList id="DDLUPType" runat="server" /></td></tr>
<tr><td>课件体系名称</td><td><asp:TextBox id="txtUPTypeName" runat="server" Columns="40" /></td></tr>
<tr><td>浏览人员</td><td><input type="text" id="txtEBUserName" name="txtEBUserName" value="<%= strEBrowUserName %>" size="40" readonly>
<input type="hidden" id="txtEBUserCode" name="txtEBUserCode" value="<%= strEBrowUserCode %>">
<a href="#" onclick="SelectItem('A','txtEBUserCode','txtEBUserName');return false;">选择</a></td></tr>
<tr><td>编辑人员</td><td><input type="text" id="txtEEUserName" name="txtEEUserName" value="<%= strEEditUserName %>" size="40" readonly>
<input type="hidden" id="txtEEUserCode" name="txtEEUserCode" value="<%= strEEditUserCode %>">
<a href="#" onclick="SelectItem('B','txtEEUserCode','txtEEUserName');return false;">选择</a></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="修改" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" /></td></tr>
<tr><td colspan="2" bgcolor="#E6F0FA"><b>新建课件体系</b></td></tr>
<tr><td>上级课件体系</td><td><asp:DropDownList id="DDLNewUPType" runat="server" /></td></tr>
<tr><td>课件体系名称</td><td><asp:TextBox id="txtNewTypeName" runat="server" Columns="40" /></td></tr>
<tr><td>浏览人员</td><td><input type="text" id="txtNBUserName" name="txtNBUserName" value="<%= strNBrowUserName %>" size="40" readonly>
<input type="hidden" id="txtNBUserCode" name="txtNBUserCode" value="<%= strNBrowUserCode %>">
<a href="#" onclick="SelectItem('A','txtNBUserCode','txtNBUserName');return false;">选择</a></td></tr>
<tr><td>编辑人员</td><td><input type="text" id="txtNEUserName" name="txtNEUserName" value="<%= strNEditUserName %>" size="40" readonly>
<input type="hidden" id="txtNEUserCode" name="txtNEUserCode" value="<%= strNEditUserCode %>">
<a href="#" onclick="SelectItem('B','txtNEUserCode','txtNEUserName');return false;">选择</a></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="新建" /></td></tr>
</table>
</form>
</body>
</html>
