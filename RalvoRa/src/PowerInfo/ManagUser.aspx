<%@ Page language="c#" Codebehind="ManagUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.ManagUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统管理权限</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="ManagUser.aspx"><asp:Image id="ImgManagSys" runat="server" ImageUrl="../image/Head/SysSetPowerB.gif" AlternateText="系统管理权限" />系统管理权限</a> </td></tr>
<tr><td><b>系统管理权限</b>&nbsp;&nbsp;所属单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="ManagUser" Visible="False" />
<asp:BoundColumn DataField="ManagMenu" Visible="False" />
<asp:BoundColumn DataField="ManagSysSet" Visible="False" />
<asp:BoundColumn DataField="ManagFolder" Visible="False" />
<asp:BoundColumn DataField="ManagPower" Visible="False" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="人员姓名" />
<asp:TemplateColumn HeaderText="用户管理"><ItemTemplate><asp:CheckBox id="CBManagUser" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="菜单管理"><ItemTemplate><asp:CheckBox id="CBManagMenu" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="系统设置"><ItemTemplate><asp:CheckBox id="CBManagSysSet" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩档案"><ItemTemplate><asp:CheckBox id="CBManagFolder" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="权限管理"><ItemTemplate><asp:CheckBox id="CBManagPower" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn HeaderText="操作" Text="保存" CommandName="Delete" ButtonType="LinkButton" />
<asp:BoundColumn DataField="SysManager" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
