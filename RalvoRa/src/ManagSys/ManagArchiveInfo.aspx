<%@ Page language="c#" Codebehind="ManagArchiveInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagArchiveInfo" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>成绩档案柜管理</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" width="100%">
<tr><td colspan="2"><asp:Image id="ImageFolder" runat="server" ImageUrl="../image/Head/ManagFolder.gif" AlternateText="成绩档案柜管理" Width="80" Height="22" />
<asp:Label id="labSubjectTip" runat="server">成绩档案柜管理（人员填写准考证号及姓名，多个用逗号分隔）</asp:Label></td></tr>
<tr>
<td valign="top" width="30%"><iewc:TreeView id="TreeViewFolder" runat="server" /></td>
<td valign="top">
<table border="1" cellspacing="0" cellpadding="4" width="100%">
<tr><td colspan="2"><b><asp:Label id="labFolderTip" runat="server">档案柜信息</asp:Label></b>
（编号：<asp:Label id="labMFolderID" runat="server">0</asp:Label>）</td></tr>
<tr><td><asp:Label id="labEditUP" runat="server">上级档案柜：</asp:Label></td><td><asp:DropDownList id="DDLEditFolderUP" runat="server" /></td></tr>
<tr><td><asp:Label id="labMFolderNumberTip" runat="server">档案柜编号：</asp:Label></td><td><asp:TextBox id="txtMFolderNumber" runat="server" /></td></tr>
<tr><td><asp:Label id="labMFolderNameTip" runat="server">档案柜名称：</asp:Label></td><td><asp:TextBox id="txtMFolderName" runat="server" /></td></tr>
<tr><td><asp:Label id="labMFolderBrowUserTip" runat="server">浏览人员：</asp:Label></td><td>编号：<input type="text" id="txtMBusername" name="txtMBusername" size="24" value="<%= strMBUserCode %>"> 姓名：<input type="text" id="txtMBname" name="txtMBname" size="24" value="<%= strMBUserName %>"></td></tr>
<tr><td><asp:Label id="labMFolderEditUserTip" runat="server">管理人员：</asp:Label></td><td>编号：<input type="text" id="txtMCusername" name="txtMCusername" size="24" value="<%= strMCUserCode %>"> 姓名：<input type="text" id="txtMCname" name="txtMCname" size="24" value="<%= strMCUserName %>"></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" />
<asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEdit.gif" AlternateText="修改" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" /></td></tr>
<tr><td colspan="2"><b><asp:Label id="labFolderChildTip" runat="server">新增子档案柜</asp:Label></b>
<asp:Label id="labCFolderID" runat="server" Visible="False">0</asp:Label><asp:Label id="labPaperID" runat="server" Visible="False" /><asp:Label id="labPaperTitle" runat="server" Visible="False" /></td></tr>
<tr><td><asp:Label id="labNewUP" runat="server">所属档案柜：</asp:Label></td><td><asp:DropDownList id="DDLNewFolderUP" runat="server" /></td></tr>
<tr><td><asp:Label id="labCFolderNumberTip" runat="server">档案柜编号：</asp:Label></td><td><asp:TextBox id="txtCFolderNumber" runat="server" /></td></tr>
<tr><td><asp:Label id="labCFolderNameTip" runat="server">档案柜名称：</asp:Label></td><td><asp:TextBox id="txtCFolderName" runat="server" /></td></tr>
<tr><td><asp:Label id="labCBrowUserTip" runat="server">浏览人员：</asp:Label></td><td>编号：<input type="text" id="txtCBusername" name="txtCBusername" size="24" value="<%= strCBUserCode %>"> 姓名：<input type="text" id="txtCBname" name="txtCBname" size="24" value="<%= strCBUserName %>"></td></tr>
<tr><td><asp:Label id="labCEditUserTip" runat="server">管理人员：</asp:Label></td><td>编号：<input type="text" id="txtCCusername" name="txtCCusername" size="24" value="<%= strCCUserCode %>"> 姓名：<input type="text" id="txtCCname" name="txtCCname" size="24" value="<%= strCCUserName %>"></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButCAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加子档案柜" /></td></tr>
</table>
</td>
</tr>
</table>
</form>
</body>
</html>
