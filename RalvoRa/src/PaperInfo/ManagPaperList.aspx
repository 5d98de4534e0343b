<%@ Page language="c#" Codebehind="ManagPaperList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.ManagPaperList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试卷管理</title>
<script type="text/javascript">
function ShowPaperInfo(id) { window.open('ShowPaperInfo.aspx?ID=' + id, 'ShowPaperInfo', 'width=600,height=550,scrollbars=yes,resizable=yes'); }
function AddJoinExamUser(id, examName) { window.open('FrmLastAddExamUser.aspx?ID=' + id + '&ExamName=' + examName, 'AddJoinExamUser', 'width=500,height=400,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" cellspacing="0"><tr>
<td><a href="RndAddPaper.aspx?ID=0"><asp:Image id="ImageRndPaper" runat="server" ImageUrl="../image/Head/RandPaperA.gif" AlternateText="随机组卷" />随机组卷</a></td>
<td><a href="CustomAddPaper.aspx?ID=0&amp;New=1"><asp:Image id="ImageCustomPaper" runat="server" ImageUrl="../image/Head/UserPaperA.gif" AlternateText="人工组卷" />人工组卷</a></td>
<td><a href="CheckPaperList.aspx"><asp:Image id="ImageCheckPaper" runat="server" ImageUrl="../image/Head/CheckPaperA.gif" AlternateText="试卷审核" />试卷审核</a></td>
<td><a href="ManagPaperList.aspx"><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/Head/ManagPaperA.gif" AlternateText="试卷管理" />试卷管理</a></td>
<td><a href="TemplPaperList.aspx"><asp:Image id="ImageTempletPaper" runat="server" ImageUrl="../image/Head/TempletPaperA.gif" AlternateText="试卷模板" />试卷模板</a></td>
<td><a href="FrmJoinExamUser.aspx"><asp:Image id="ImgRacingSet" runat="server" ImageUrl="../image/Head/JoinTempA.gif" AlternateText="参考人员模板" />参考人员模板</a></td>
</tr></table>

<table width="100%" border="0" cellpadding="3">
<tr><td>考试科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList>
&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="ExamName">考试名称</asp:ListItem><asp:ListItem Value="InputMan">发布人员</asp:ListItem><asp:ListItem Value="PaperStatus">试卷类型</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试名称"><ItemTemplate><asp:Label id="labExamName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ExamName") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperFen" HeaderText="考试总分"></asp:BoundColumn>
<asp:BoundColumn DataField="ExamTime" HeaderText="考试时间"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperStatus" HeaderText="试卷类型"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="打印"><ItemTemplate><asp:Label id="labPrintPaper" runat="server"></asp:Label> <asp:Label id="labPrintAnswer" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:Label id="labLook" runat="server">查看</asp:Label> <asp:Label id="labEdit" runat="server">随机修改</asp:Label> <asp:Label id="labActive" runat="server">人工修改</asp:Label> <asp:Label id="labAddUser" runat="server">补录人员</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" HeaderText="ID" Visible="False"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="补考"><ItemTemplate><asp:LinkButton id="LBExam" runat="server" CommandName="Delete">生成补考</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="OldExamName" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperStartTime" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperEndTime" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;&nbsp;<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton>&nbsp;&nbsp;<asp:LinkButton id="LBDelAll" runat="server">清除所有</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>

</table>
</form>
</body>
</html>
