<%@ Page language="c#" Codebehind="AddForumInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.AddForumInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>发表论坛主题</title>
<script type="text/javascript">
function SaveEditor() { document.getElementById('txtContent').value = document.getElementById('edContent').value; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" onsubmit="SaveEditor();">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td colspan="2"><b><asp:Label id="labForumTip" runat="server">发表新主题</asp:Label></b><asp:Label id="Label1" runat="server" /><asp:Label id="Label2" runat="server" /></td></tr>
<tr><td width="100"><asp:Label id="labForumTitleTip" runat="server">论坛主题</asp:Label></td><td><asp:TextBox id="txtTitleInfo" runat="server" Columns="60" />
<asp:CheckBox id="CheckAnony" runat="server" Text="匿名发表" /></td></tr>
<tr><td valign="top">主题内容</td><td><textarea id="edContent" rows="14" cols="70" onchange="SaveEditor();"></textarea>
<input type="hidden" id="txtContent" runat="server"></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="发表" />
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
