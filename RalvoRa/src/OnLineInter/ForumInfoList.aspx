<%@ Page language="c#" Codebehind="ForumInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ForumInfoList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>论坛首页</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="ForumInfoList.aspx"><asp:Image id="ImgBrowForum" runat="server" ImageUrl="../image/Head/ForumBrowB.gif" AlternateText="浏览论坛" /></a>
<a href="ForumType.aspx"><asp:Image id="ImgForumType" runat="server" ImageUrl="../image/Head/ForumTypeA.gif" AlternateText="版块管理" /></a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<Columns>
<asp:TemplateColumn HeaderText="版块信息">
<ItemTemplate>
<asp:Label id="labTypeName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"TypeName") %>' /><br>
<asp:Label id="labTypeInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"TypeInfo") %>' />
<asp:Label id="labID" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' />
</ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="UserName" HeaderText="版主信息" />
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
