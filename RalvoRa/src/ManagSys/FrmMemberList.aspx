<%@ Page language="c#" Codebehind="FrmMemberList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.FrmMemberList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>会员管理</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=ExpMemberInfo.csv', 'DownLoad', 'width=400,height=200'); }
function BackUser(page) { window.open(page + '?DeptID=<%= strDeptID %>', 'BackUser', 'width=420,height=220'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="FrmMemberList.aspx"><asp:Image id="ImgManagMember" runat="server" ImageUrl="../image/Head/ManagMemberB.gif" AlternateText="会员管理" Width="80" Height="22" /></a></td>
<td><a href="FrmMemberLevel.aspx"><asp:Image id="ImgManagLevel" runat="server" ImageUrl="../image/Head/ManagLevelA.gif" AlternateText="会员级别" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td>所属部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" />
&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.UserCode">准考证号</asp:ListItem>
<asp:ListItem Value="a.UserName">用户姓名</asp:ListItem>
<asp:ListItem Value="LevelName">会员级别</asp:ListItem>
<asp:ListItem Value="UserLevel">用户级别</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
&nbsp;<asp:ImageButton id="ImgButUserExp" runat="server" ImageUrl="../image/button/butExp.gif" AlternateText="导出CSV" />
&nbsp;<a href="#" onclick="BackUser('BackUserLevelExcel.aspx');return false;">导出Excel</a>
&nbsp;<a href="#" onclick="BackUser('BackUserLevelTxt.aspx');return false;">导出文本</a></td></tr>
<tr><td><asp:Image id="Image1" runat="server" ImageUrl="../image/Head/MemberCount.gif" AlternateText="" Width="16" Height="16" /><asp:Label id="labCount" runat="server" />&nbsp;&nbsp;<asp:Label id="labSumPersion" runat="server" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3" BorderWidth="1" PagerStyle-Visible="False">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" ReadOnly="True" />
<asp:BoundColumn DataField="UserName" HeaderText="用户姓名" ReadOnly="True" />
<asp:BoundColumn DataField="DeptName" HeaderText="所属部门" ReadOnly="True" />
<asp:TemplateColumn HeaderText="会员级别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"LevelName") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="DDLMemberLevel" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="会员积分"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"UserFen") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtLevelFen" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem,"UserFen") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="UPdateTime" HeaderText="充值时间" ReadOnly="True" />
<asp:EditCommandColumn HeaderText="修改级别" EditText="修改级别" UpdateText="保存" CancelText="取消" />
<asp:TemplateColumn HeaderText="充值"><ItemTemplate><asp:LinkButton id="LBAddFen" runat="server" CommandName="Delete">充值</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="UserMember" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="LevelFen" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="LevelRemove" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="RemoveValue" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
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
