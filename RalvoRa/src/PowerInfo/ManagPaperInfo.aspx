<%@ Page language="c#" Codebehind="ManagPaperInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.ManagPaperInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试卷权限管理</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="ManagPaperInfo.aspx"><asp:Image id="ImgManagPaper" runat="server" ImageUrl="../image/Head/ManagPaperB.gif" AlternateText="试卷权限" />试卷权限</a> <a href="ManagLookPaper.aspx"><asp:Image id="ImgLookPaper" runat="server" ImageUrl="../image/Head/LookPaperPowerA.gif" AlternateText="查看试卷权限" />查看试卷权限</a> </td></tr>
<tr><td><b>试卷权限管理</b>&nbsp;&nbsp;所属单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="AddPaper" Visible="False" />
<asp:BoundColumn DataField="CheckPaper" Visible="False" />
<asp:BoundColumn DataField="ManagPaper" Visible="False" />
<asp:BoundColumn DataField="PaperTemple" Visible="False" />
<asp:BoundColumn DataField="ManagRacing" Visible="False" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="人员姓名" />
<asp:TemplateColumn HeaderText="添加试卷"><ItemTemplate><asp:CheckBox id="CBAddPaper" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核试卷"><ItemTemplate><asp:CheckBox id="CBCheckPaper" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理试卷"><ItemTemplate><asp:CheckBox id="CBManagPaper" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="试卷模板"><ItemTemplate><asp:CheckBox id="CBTemplePaper" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="竞赛设置"><ItemTemplate><asp:CheckBox id="CBRacing" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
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
