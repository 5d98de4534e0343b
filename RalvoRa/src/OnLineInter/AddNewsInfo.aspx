<%@ Page language="c#" Codebehind="AddNewsInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.AddNewsInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>发布新闻公告</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
function LoadEditor() { document.getElementById('edNewsContent').value = document.getElementById('txtNewsContent').value; }
function SaveEditor() { document.getElementById('txtNewsContent').value = document.getElementById('edNewsContent').value; }
</script>
</head>
<body onload="LoadEditor();">
<form id="Form1" method="post" runat="server" enctype="multipart/form-data" onsubmit="SaveEditor();">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td colspan="2">
<a href="NewsInfoList.aspx"><asp:Image id="ImgBrowNews" runat="server" ImageUrl="../image/Head/BrowNewsA.gif" AlternateText="浏览新闻" /></a>
<a href="ManagNews.aspx"><asp:Image id="ImgManagNews" runat="server" ImageUrl="../image/Head/ManagNewsA.gif" AlternateText="审核新闻" /></a>
<a href="AddNewsInfo.aspx?ID=0"><asp:Image id="ImgInputNews" runat="server" ImageUrl="../image/Head/InputNewsB.gif" AlternateText="发布新闻" /></a>
</td></tr>
<tr><td width="120"><asp:Label id="labNewsTitleTip" runat="server">新闻公告标题</asp:Label></td><td><asp:TextBox id="txtTitle" runat="server" Columns="60" /></td></tr>
<tr><td><asp:Label id="labIsCheckTip" runat="server">是否审核</asp:Label></td><td>
<asp:RadioButtonList id="RBLCheck" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">已审核</asp:ListItem>
<asp:ListItem Value="N" Selected="True">未审核</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labIsTopTip" runat="server">是否置顶</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsTop" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">置顶</asp:ListItem>
<asp:ListItem Value="N" Selected="True">一般</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labFlagTip" runat="server">允许评论</asp:Label></td><td>
<asp:RadioButtonList id="RBLFlag" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y" Selected="True">允许</asp:ListItem>
<asp:ListItem Value="N">不允许</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labBrowUserTip" runat="server">浏览成员</asp:Label></td><td>
<input type="text" id="txtname" name="txtname" value="<%= Server.HtmlEncode(strReUserName) %>" size="50" readonly>
<input type="hidden" id="txtusername" name="txtusername" value="<%= Server.HtmlEncode(strReUserCode) %>">
<a href="#" onclick="SelectItem('A','txtusername','txtname');return false;">选择</a></td></tr>
<tr><td valign="top"><asp:Label id="labNewsContentTip" runat="server">新闻公告内容</asp:Label></td><td>
<textarea id="edNewsContent" rows="12" cols="70" onchange="SaveEditor();"></textarea>
<input type="hidden" id="txtNewsContent" runat="server"></td></tr>
<tr><td><asp:Label id="labUpFileNameTip" runat="server">上传附件</asp:Label></td><td>
<input type="file" id="File1" name="File1" size="40">
<asp:Label id="labFileName" runat="server" Visible="False" /><asp:Label id="labDownLoad" runat="server" Visible="False">附件</asp:Label></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="提交" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" /></td></tr>
</table>
</form>
</body>
</html>
