<%@ Page language="c#" Codebehind="ANExamList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.ANExamList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试分析</title>
<script type="text/javascript">
function ShowANExamInfo(paperID) { window.open('ShowANExamInfo.aspx?PaperID=' + paperID, 'ShowANExamInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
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
<tr><td>科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.ExamName">考试名称</asp:ListItem><asp:ListItem Value="a.InputMan">发布人员</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="考试名称"><ItemTemplate><asp:Label id="labExamName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ExamName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperFen" HeaderText="试卷总分"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperDiff" HeaderText="难易程度"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamTime" HeaderText="考试时间"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="综合分析"><ItemTemplate><asp:Label id="labLook" runat="server">成绩分布</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分析报表"><ItemTemplate><asp:Label id="labCount" runat="server">统计报表</asp:Label> <asp:Label id="labLore" runat="server">知识点分析</asp:Label> <asp:Label id="labRubric" runat="server">试题分析</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Flag" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>

</table>
</form>
</body>
</html>
