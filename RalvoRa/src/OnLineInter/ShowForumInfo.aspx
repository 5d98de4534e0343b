<%@ Page language="c#" Codebehind="ShowForumInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ShowForumInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>论坛主题信息</title>
<script type="text/javascript">
function LoadEditor() { document.getElementById('edRestoreContent').value = document.getElementById('txtRestoreContent').value; }
function SaveEditor() { document.getElementById('txtRestoreContent').value = document.getElementById('edRestoreContent').value; }
</script>
</head>
<body onload="LoadEditor();">
<form id="Form1" method="post" runat="server" onsubmit="SaveEditor();">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td colspan="2">
<a href="ForumInfoList.aspx"><asp:Image id="ImgBrowForum" runat="server" ImageUrl="../image/Head/ForumBrowB.gif" AlternateText="浏览论坛" /></a>
<a href="ForumType.aspx"><asp:Image id="ImgForumType" runat="server" ImageUrl="../image/Head/ForumTypeA.gif" AlternateText="版块管理" /></a>
</td></tr>
<tr><td><a href="ForumInfoList.aspx"><asp:Label id="labBKInfo" runat="server">论坛首页</asp:Label></a></td>
<td align="right"><asp:DropDownList id="DDLJumpForum" runat="server" AutoPostBack="True" /></td></tr>
<tr><td colspan="2"><asp:Label id="labTip" runat="server" /></td></tr>
<tr><td colspan="2" align="right">
<asp:ImageButton id="ImgButSetTop" runat="server" ImageUrl="../image/button/butForumSetTop.gif" AlternateText="置顶" />
<asp:ImageButton id="ImgButSetUnTop" runat="server" ImageUrl="../image/button/butForumunSetTop.gif" AlternateText="取消置顶" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" />
<asp:ImageButton id="ImgButReturn" runat="server" ImageUrl="../image/button/butReturn.gif" AlternateText="返回" /></td></tr>
<tr><td colspan="2">
<asp:DataGrid id="DataGridForum" runat="server" AutoGenerateColumns="False" ShowHeader="False" Width="100%" BorderWidth="1" CellPadding="4">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labUserTip" runat="server">发布人员：</asp:Label><asp:Label id="labUserForum" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"InputUser") %>' />&nbsp;
<asp:Label id="labTimeTip" runat="server">时间：</asp:Label><%# DataBinder.Eval(Container.DataItem,"UpdateTime") %>&nbsp;
<asp:LinkButton id="LBEditMain" runat="server" CommandName="Delete">编辑</asp:LinkButton>
<asp:Label id="labDelMain" runat="server" />
<asp:Label id="labMainID" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' /><br>
<asp:Label id="labTitleTip" runat="server">主题：</asp:Label><b><asp:Label id="labTitleForum" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"TitleInfo") %>' /></b><hr size="1">
<asp:Label id="labContentForum" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ContentInfo") %>' />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="DataGridRestore" runat="server" AutoGenerateColumns="False" ShowHeader="False" Width="100%" BorderWidth="1" CellPadding="4">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labWriteTip" runat="server">回复</asp:Label>&nbsp;
<asp:Label id="labUserRTip" runat="server">回复人员：</asp:Label><asp:Label id="labUserRestore" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"InputUser") %>' />&nbsp;
<asp:Label id="labTimeRTip" runat="server">时间：</asp:Label><%# DataBinder.Eval(Container.DataItem,"UpdateTime") %>&nbsp;
<asp:LinkButton id="LBEditChild" runat="server" CommandName="Delete">编辑</asp:LinkButton>
<asp:Label id="labDelChild" runat="server" />
<asp:Label id="labChildID" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' /><br>
<asp:Label id="labTitleRTip" runat="server">主题：</asp:Label><b><asp:Label id="labTitleRestore" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"TitleInfo") %>' /></b><hr size="1">
<asp:Label id="labContentRestore" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ContentInfo") %>' />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td colspan="2"><hr size="1"><asp:Label id="labWriteWTip" runat="server">发表回复</asp:Label>
<asp:Label id="labEidtID" runat="server" Visible="False">0</asp:Label><asp:Label id="Label1" runat="server" /><asp:Label id="Label2" runat="server" /></td></tr>
<tr><td width="100"><asp:Label id="labTitleWTip" runat="server">回复主题</asp:Label></td><td><asp:TextBox id="txtRestoreTitle" runat="server" Columns="60" />
<asp:CheckBox id="CheckAnony" runat="server" Text="匿名发表" /></td></tr>
<tr><td valign="top">回复内容</td><td><textarea id="edRestoreContent" rows="8" cols="70" onchange="SaveEditor();"></textarea>
<input type="hidden" id="txtRestoreContent" runat="server"></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="提交" />
<asp:ImageButton id="ImgButBReturn" runat="server" ImageUrl="../image/button/butReturn.gif" AlternateText="返回" OnClientClick="history.back();return false;" /></td></tr>
</table>
</form>
</body>
</html>
