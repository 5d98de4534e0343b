<%@ Page language="c#" Codebehind="CheckUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.CheckUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>审核用户</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0">
<tr>
<td><a href="ManagUserList.aspx"><asp:Image id="ImgManagUser" runat="server" ImageUrl="../image/Head/ManagUserA.gif" AlternateText="用户管理" Width="80" Height="22" /></a></td>
<td><a href="ManagDept.aspx"><asp:Image id="ImgManagDept" runat="server" ImageUrl="../image/Head/ManagDeptA.gif" AlternateText="部门管理" Width="80" Height="22" /></a></td>
<td><a href="ManagWorker.aspx"><asp:Image id="ImgManagWork" runat="server" ImageUrl="../image/Head/ManagWorkA.gif" AlternateText="职务管理" Width="80" Height="22" /></a></td>
<td><a href="CheckUser.aspx"><asp:Image id="ImgCheckUser" runat="server" ImageUrl="../image/Head/CheckUserB.gif" AlternateText="审核用户" Width="80" Height="22" /></a></td>
</tr>
</table>

<table border="0" cellpadding="3" width="100%">
<tr><td>
所属部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" />
&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.UserCode">准考证号</asp:ListItem>
<asp:ListItem Value="a.UserName">用户姓名</asp:ListItem>
<asp:ListItem Value="a.Worker">所属职务</asp:ListItem>
<asp:ListItem Value="UserLevel">用户级别</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3" BorderWidth="1" PagerStyle-Visible="False">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" ReadOnly="True" />
<asp:BoundColumn DataField="UserName" HeaderText="用户姓名" ReadOnly="True" />
<asp:BoundColumn DataField="DeptName" HeaderText="所属部门" ReadOnly="True" />
<asp:BoundColumn DataField="Worker" HeaderText="所属职务" ReadOnly="True" />
<asp:BoundColumn DataField="UserLevel" HeaderText="用户级别" ReadOnly="True" />
<asp:BoundColumn DataField="Flag" HeaderText="使用状态" ReadOnly="True" />
<asp:BoundColumn DataField="SysManager" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td>
<asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;
<asp:LinkButton id="LBUse" runat="server">启用所选</asp:LinkButton>&nbsp;
<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton>&nbsp;&nbsp;
<asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton>
</td></tr>
</table>
</form>
</body>
</html>
