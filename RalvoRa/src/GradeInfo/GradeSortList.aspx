<%@ Page language="c#" Codebehind="GradeSortList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.GradeSortList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>成绩排行</title>
<script type="text/javascript">
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=GradeSort.csv', 'ExpInfo'); }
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
科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="b.UserName">考生姓名</asp:ListItem><asp:ListItem Value="a.UserCode">准考证号</asp:ListItem><asp:ListItem Value="a.ExamName">考试名称</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server"></asp:TextBox>
<asp:CheckBox id="CheckBoxDesc" runat="server" Text="从低到高"></asp:CheckBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label>
<asp:ImageButton id="ImgButExp" runat="server" ImageUrl="../image/Button/butExp.gif" AlternateText="导出" Width="16" Height="16" BorderWidth="1" /><label for="ImgButExp">导出</label></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="20">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Mode="NumericPages" HorizontalAlign="Right"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号"></asp:BoundColumn>
<asp:BoundColumn DataField="UserName" HeaderText="考生姓名"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamName" HeaderText="考试名称"></asp:BoundColumn>
<asp:BoundColumn DataField="Subject" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="GetCountFen" HeaderText="总分"></asp:BoundColumn>
<asp:BoundColumn DataField="Flag" HeaderText="当前标识"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><asp:Label id="labSort" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
