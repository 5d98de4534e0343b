<%@ Page language="c#" Codebehind="StudyingList.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.StudyingList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习任务进度</title>
<script type="text/javascript">
function ShowInfo(id) {
  window.open('ShowStudyPlanInfo.aspx?ID=' + id, 'ShowStudyPlanInfo', 'width=560,height=420,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="StudyingList.aspx"><asp:Image id="Image1" runat="server" ImageUrl="../image/Head/StudyingInfoA.gif" AlternateText="学习任务进度"></asp:Image></a></td></tr>
<tr><td><b>学习任务进度</b>&nbsp;&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.PlanName">任务名称</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="学习任务"><ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"PlanName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="CountStudy" HeaderText="完成进度"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyLongTime" HeaderText="要求时长(小时)"></asp:BoundColumn>
<asp:BoundColumn DataField="LastDate" HeaderText="最后学习时间"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="CountTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyLongTime" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
