<%@ Page language="c#" Codebehind="PlanList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.PlanList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习任务管理</title>
<script type="text/javascript">
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
function EditInfo(id, flag) { window.open('EditStudyPlanInfo.aspx?ID=' + id, 'EditPlan', 'width=720,height=560,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td><asp:Image id="ImgNewStudyPlanB" runat="server" ImageUrl="../image/Head/NewStudyPlanB.gif" AlternateText="学习任务" />
<a href="#" onclick="EditInfo('0','Y');return false;">制定学习任务</a></td></tr>
<tr><td>查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.PlanName">任务名称</asp:ListItem>
<asp:ListItem Value="b.UserName">制定人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="任务名称"><ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"PlanName") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="StudyLongTime" HeaderText="学习时长" />
<asp:BoundColumn DataField="UserName" HeaderText="制定人员" />
<asp:BoundColumn DataField="InputTime" HeaderText="制定时间" />
<asp:BoundColumn DataField="ID" HeaderText="" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>
<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
