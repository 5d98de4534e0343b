<%@ Page language="c#" Codebehind="FrmJoinExamUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.FrmJoinExamUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>参考人员模板</title>
<script type="text/javascript">
function ShowTempInfo(id) { window.open('EditJoinExamTempInfo.aspx?ID=' + id, 'EditJoinTemp', 'width=600,height=550,scrollbars=yes,resizable=yes'); }
function EditTempInfo(id, flag) { window.open('EditJoinExamTempInfo.aspx?ID=' + id, 'EditJoinTemp', 'width=600,height=550,scrollbars=yes,resizable=yes'); }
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
<tr><td><b>参考人员模板</b>&nbsp;&nbsp;<a href="#" onclick="EditTempInfo('0','N');return false;">新增模板</a></td></tr>
<tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1" AllowPaging="True" PageSize="15">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle><PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="TemplateName" HeaderText="模板名称"></asp:BoundColumn>
<asp:BoundColumn DataField="InputMan" HeaderText="创建人员"></asp:BoundColumn>
<asp:BoundColumn DataField="InputTime" HeaderText="创建时间"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server">修改</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server">查看</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" HeaderText="ID" Visible="False"></asp:BoundColumn>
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
