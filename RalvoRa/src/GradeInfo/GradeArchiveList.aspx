<%@ Page language="c#" Codebehind="GradeArchiveList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.GradeArchiveList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>成绩档案</title>
<script type="text/javascript">
function ShowExpInfo() { window.open('../FrmDownLoad.aspx?FileName=ExpFloderGradeInfo.csv', 'ExpInfo'); }
function BackInfo(page) { window.open(page + '?FolderID=<%= strFolderID %>', 'BackInfo', 'width=420,height=200'); }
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
<tr><td>档案柜：<asp:DropDownList id="DDLArchiveFolder" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="a.UserName">考生姓名</asp:ListItem><asp:ListItem Value="a.UserCode">准考证号</asp:ListItem><asp:ListItem Value="a.ExamName">考试名称</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server"></asp:TextBox>
<asp:CheckBox id="CBShowType" runat="server" Text="每人只显示最新记录"></asp:CheckBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label>
<asp:ImageButton id="ImgExp" runat="server" ImageUrl="../image/Button/butExp.gif" AlternateText="导出" Width="16" Height="16" BorderWidth="1" /><label for="ImgExp">导出</label>
<a href="#" onclick="BackInfo('BackFolderExcel.aspx');return false;"><img src="../image/<%= strImgForm %>/Button/butExcel.gif" alt="备份为Excel" border="0"></a>
<a href="#" onclick="BackInfo('BackFolderTxt.aspx');return false;"><img src="../image/<%= strImgForm %>/Button/butTxt.gif" alt="备份为文本" border="0"></a></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号"></asp:BoundColumn>
<asp:BoundColumn DataField="UserName" HeaderText="考生姓名"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamName" HeaderText="考试名称"></asp:BoundColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="GetOldCountFen" HeaderText="客观题得分"></asp:BoundColumn>
<asp:BoundColumn DataField="GetCountFen" HeaderText="总分"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:Label id="labLook" runat="server">查看试卷</asp:Label> <asp:Label id="labHistory" runat="server">成绩档案</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="EditUserCode" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton>&nbsp;<asp:LinkButton id="LBDelAll" runat="server">清除所有</asp:LinkButton>
&nbsp;移至：<asp:DropDownList id="DDLMoveFolder" runat="server"></asp:DropDownList><asp:LinkButton id="LBMove" runat="server">移动所选</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>

</table>
</form>
</body>
</html>
