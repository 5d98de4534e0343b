<%@ Page language="c#" Codebehind="ManagStudyFen.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.ManagStudyFen" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学分管理</title>
<script type="text/javascript">
function ShowExamGrade(userCode, startDate, endDate) { window.open('FrmUserStudyFenList.aspx?UserCode=' + userCode + '&StartDate=' + startDate + '&EndDate=' + endDate, 'UserStudyFen', 'width=760,height=560,scrollbars=yes,resizable=yes'); }
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=UserStudyFen.csv', 'ExpInfo'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" cellspacing="0"><tr>
<td><a href="QueryGradeList.aspx"><asp:Image id="ImageGradeQuery" runat="server" ImageUrl="../image/Head/QueryGradeA.gif" AlternateText="成绩查询" />成绩查询</a></td>
<td><a href="ANExamList.aspx"><asp:Image id="ImageExamAnlies" runat="server" ImageUrl="../image/Head/ExamAnliesA.gif" AlternateText="考试分析" />考试分析</a></td>
<td><a href="GradeSortList.aspx"><asp:Image id="ImageGradeSort" runat="server" ImageUrl="../image/Head/GradeRowsA.gif" AlternateText="成绩排行" />成绩排行</a></td>
<td><a href="GradeArchiveList.aspx"><asp:Image id="ImageGradeArchive" runat="server" ImageUrl="../image/Head/GradeArchiveA.gif" AlternateText="成绩档案" />成绩档案</a></td>
<td><a href="ManagStudyFen.aspx"><asp:Image id="ImgStudyFen" runat="server" ImageUrl="../image/Head/StudyFenA.gif" AlternateText="学分管理" />学分管理</a></td>
</tr></table>

<table width="100%" border="0" cellpadding="3">
<tr><td>部门：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.UserName">姓名</asp:ListItem><asp:ListItem Value="a.UserCode">帐号</asp:ListItem><asp:ListItem Value="a.Worker">职务</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="100"></asp:TextBox>
日期：<asp:TextBox id="txtStartDate" runat="server" Width="80"></asp:TextBox>--<asp:TextBox id="txtEndDate" runat="server" Width="80"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label>
<asp:ImageButton id="ImgButExp" runat="server" ImageUrl="../image/Button/butExp.gif" AlternateText="导出" Width="16" Height="16" BorderWidth="1" /><label for="ImgButExp">导出</label></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15" AllowSorting="True">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="UserCode" HeaderText="帐号"></asp:BoundColumn>
<asp:BoundColumn DataField="UserName" HeaderText="姓名"></asp:BoundColumn>
<asp:BoundColumn DataField="DeptName" HeaderText="部门"></asp:BoundColumn>
<asp:BoundColumn DataField="SumStudyFen" HeaderText="学分合计" SortExpression="SumStudyFen"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="明细"><ItemTemplate><asp:Label id="labGradeList" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>

</table>
</form>
</body>
</html>
