<%@ Page language="c#" Codebehind="SetLoreInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.SetLoreInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>设置知识点</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="3" width="100%">
<tr><td><b><asp:Label id="labLoreInfoTip" runat="server">科目知识点设置</asp:Label></b></td></tr>
<tr><td><asp:Label id="labAddLoreTip" runat="server">新增知识点：</asp:Label><asp:TextBox id="txtLoreName" runat="server" MaxLength="100" />
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="ParmName" HeaderText="知识点名称" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="OldName" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭窗口</a></td></tr>
</table>
</form>
</body>
</html>
