<%@ Page language="c#" Codebehind="FrmUserStudying.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmUserStudying" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学员学习进度</title>
<script type="text/javascript">
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=ExpStudyInfo.csv', '_blank'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td><asp:Image id="ImgStudyUserIngB" runat="server" ImageUrl="../image/Head/StudyUserIngB.gif" AlternateText="学习进度" />
<a href="BackExcel.aspx?DeptID=<%= strDeptID %>" target="_blank">导出Excel</a>
<a href="BackTxt.aspx?DeptID=<%= strDeptID %>" target="_blank">导出文本</a></td></tr>
<tr><td>部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" />
查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="b.UserName">学员姓名</asp:ListItem>
<asp:ListItem Value="a.PlanName">任务名称</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
<asp:ImageButton id="ImgExp" runat="server" ImageUrl="../image/button/butExp.gif" AlternateText="导出" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="UserName" HeaderText="学员姓名" SortExpression="b.UserName" />
<asp:BoundColumn DataField="PlanName" HeaderText="学习任务" SortExpression="a.PlanName" />
<asp:BoundColumn DataField="CountStudy" HeaderText="学习进度" SortExpression="CountStudy" />
<asp:BoundColumn DataField="LoginIP" HeaderText="最后学习IP" />
<asp:BoundColumn DataField="LastDate" HeaderText="最后学习时间" />
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="CountTime" Visible="False" />
<asp:BoundColumn DataField="StudyLongTime" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
