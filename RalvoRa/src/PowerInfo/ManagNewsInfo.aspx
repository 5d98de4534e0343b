<%@ Page language="c#" Codebehind="ManagNewsInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.ManagNewsInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新闻权限管理</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><b>新闻权限管理</b>&nbsp;&nbsp;所属单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="AddNews" Visible="False" />
<asp:BoundColumn DataField="ManagNews" Visible="False" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="人员姓名" />
<asp:TemplateColumn HeaderText="添加新闻信息"><ItemTemplate><asp:CheckBox id="CBAddNews" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理新闻信息"><ItemTemplate><asp:CheckBox id="CBManagNews" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn HeaderText="操作" Text="保存" CommandName="Delete" ButtonType="LinkButton" />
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
