<%@ Page language="c#" Codebehind="ManagCheckPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.ManagCheckPaper" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>批改试卷权限管理</title>
<script type="text/javascript">
function SetCheckPaper(code) { window.open('FrmSetCheckPaper.aspx?UserCode=' + code, 'SetCheckPaper', 'width=500,height=450,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="ManagCheckPaper.aspx"><asp:Image id="ImgCheckPaper" runat="server" ImageUrl="../image/Head/CheckPaperPowerB.gif" AlternateText="批改权限" />批改权限</a> <a href="ManagLookExam.aspx"><asp:Image id="ImgLookExam" runat="server" ImageUrl="../image/Head/LookExamPowerA.gif" AlternateText="监考权限" />监考权限</a> </td></tr>
<tr><td><b>批改试卷权限管理</b>&nbsp;&nbsp;所属单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="CheckRubricF" Visible="False" />
<asp:BoundColumn DataField="CheckRubricA" Visible="False" />
<asp:BoundColumn DataField="CheckRubricC" Visible="False" />
<asp:BoundColumn DataField="CheckRubricT" Visible="False" />
<asp:BoundColumn DataField="CheckRubricAN" Visible="False" />
<asp:BoundColumn DataField="CheckRubricO" Visible="False" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="人员姓名" />
<asp:TemplateColumn HeaderText="填空题"><ItemTemplate><asp:CheckBox id="CBRubricF" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="简答题"><ItemTemplate><asp:CheckBox id="CBRubricA" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="作文题"><ItemTemplate><asp:CheckBox id="CBRubricC" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="论述题"><ItemTemplate><asp:CheckBox id="CBRubricT" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分析题"><ItemTemplate><asp:CheckBox id="CBRubricAN" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作题"><ItemTemplate><asp:CheckBox id="CBRubricO" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="综合题"><ItemTemplate><asp:CheckBox id="CBRubricJ" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="批改范围"><ItemTemplate><asp:Label id="labCheckSetPaper" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn HeaderText="操作" Text="保存" CommandName="Delete" ButtonType="LinkButton" />
<asp:BoundColumn DataField="CheckRubricJ" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
