<%@ Page language="c#" Codebehind="FrmMemberLevel.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.FrmMemberLevel" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>会员级别管理</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="FrmMemberList.aspx"><asp:Image id="ImgManagMember" runat="server" ImageUrl="../image/Head/ManagMemberA.gif" AlternateText="会员管理" Width="80" Height="22" /></a></td>
<td><a href="FrmMemberLevel.aspx"><asp:Image id="ImgManagLevel" runat="server" ImageUrl="../image/Head/ManagLevelB.gif" AlternateText="会员级别" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td>级别名称：<asp:TextBox id="txtLevelName" runat="server" Width="100" MaxLength="50" />
会员积分：<asp:TextBox id="txtLevelFen" runat="server" Width="60" />
扣除方式：<asp:DropDownList id="DDLRemoveType" runat="server"><asp:ListItem Value="0">--请选择--</asp:ListItem><asp:ListItem Value="A">不做任何扣除</asp:ListItem><asp:ListItem Value="B">按考试次数扣除</asp:ListItem><asp:ListItem Value="C">按指定时间清除（天）</asp:ListItem><asp:ListItem Value="D">按试卷定义积分扣除</asp:ListItem></asp:DropDownList>
扣除分值：<asp:TextBox id="txtRemoveFen" runat="server" Width="60" />
<asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1" PagerStyle-Visible="False">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:TemplateColumn HeaderText="级别名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"LevelName") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtEditName" runat="server" Width="100" Text='<%# DataBinder.Eval(Container.DataItem,"LevelName") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="会员积分"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"LevelFen") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtEditFen" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem,"LevelFen") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="扣除方式"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"RemoveName") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="DDLEditRemove" runat="server"><asp:ListItem Value="A">不做任何扣除</asp:ListItem><asp:ListItem Value="B">按考试次数扣除</asp:ListItem><asp:ListItem Value="C">按指定时间清除（天）</asp:ListItem><asp:ListItem Value="D">按试卷定义积分扣除</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="扣除分值"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"RemoveValue") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtEditRemoveFen" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem,"RemoveValue") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="LevelRemove" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
