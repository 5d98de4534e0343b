<%@ Page language="c#" Codebehind="AddPaperRubricWhere.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.AddPaperRubricWhere" %>
<% Response.BufferOutput = true; /* the code-behind turns buffering off; unbuffered output is cut short under fastcgi-mono-server4 */ %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>随机组卷-规则设置</title>
<script type="text/javascript">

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
<tr><td colspan="2"><b>第二步：组卷规则设置</b></td></tr>
<tr><td width="20%" align="right">组卷方式：</td><td><asp:RadioButtonList id="RBLCustName" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="A" Selected="True">按题型随机抽题</asp:ListItem><asp:ListItem Value="B">按自定义规则抽题</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td align="right">题型：</td><td><asp:DropDownList id="DDLRubricType" runat="server"></asp:DropDownList>
科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
<tr><td align="right">难易程度：</td><td><asp:DropDownList id="DDLDifficulty" runat="server"></asp:DropDownList>
知识点：<asp:DropDownList id="DDLLoreName" runat="server"></asp:DropDownList></td></tr>
<tr><td align="right">所占百分比：</td><td><asp:TextBox id="txtValue" runat="server" Width="60"></asp:TextBox>%
<asp:ImageButton id="ImgbutAddCust" runat="server" ImageUrl="../image/Button/butAdd.gif" AlternateText="追加规则" Width="16" Height="16" BorderWidth="1" /><label for="ImgbutAddCust">追加规则</label></td></tr>
<tr><td colspan="2"><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle>
<Columns>
<asp:BoundColumn DataField="RuleName" HeaderText="规则"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgBugNext" runat="server" ImageUrl="../image/Button/butNext.gif" AlternateText="下一步" Width="16" Height="16" BorderWidth="1" /><label for="ImgBugNext">下一步</label></td></tr>
</table>
</form>
</body>
</html>
