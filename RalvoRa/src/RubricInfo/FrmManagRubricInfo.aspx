<%@ Page language="c#" Codebehind="FrmManagRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmManagRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库管理</title>
<script type="text/javascript">
function ShowRubricInfo(id) { window.open('ShowRubricInfo.aspx?ID=' + id, 'ShowRubricInfo', 'width=760,height=600,scrollbars=yes,resizable=yes'); }
function EditRubricInfo(id, flag) { window.open('EditRubricDataInfo.aspx?ID=' + id, 'EditRubricInfo', 'width=800,height=650,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td>查询条件：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.RubricTitle">试题内容</asp:ListItem>
<asp:ListItem Value="a.RubricType">题目题型</asp:ListItem>
<asp:ListItem Value="a.LoreName">所属知识点</asp:ListItem>
<asp:ListItem Value="a.Difficulty">难易程度</asp:ListItem>
<asp:ListItem Value="a.Flag">所属题库</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="160" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
&nbsp;题库：<asp:DropDownList id="DDLRubricType" runat="server" AutoPostBack="True">
<asp:ListItem Value="0">所有题库</asp:ListItem>
<asp:ListItem Value="A">正规题库</asp:ListItem>
<asp:ListItem Value="B">练习题库</asp:ListItem>
<asp:ListItem Value="C">模拟题库</asp:ListItem>
<asp:ListItem Value="D">竞赛题库</asp:ListItem>
</asp:DropDownList>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="所属科目" />
<asp:BoundColumn DataField="RubricType" HeaderText="题型" />
<asp:BoundColumn DataField="RubricTitle" HeaderText="试题内容" />
<asp:BoundColumn DataField="flag" HeaderText="所属题库" />
<asp:BoundColumn DataField="ISCheck" HeaderText="是否审核" />
<asp:BoundColumn DataField="IsDel" HeaderText="是否禁用" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Difficulty" Visible="False" />
<asp:BoundColumn DataField="CreatNumberNO" Visible="False" />
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="RubricFileName" Visible="False" />
<asp:BoundColumn DataField="VodFileName" Visible="False" />
<asp:BoundColumn DataField="OptionAnswer" Visible="False" />
<asp:BoundColumn DataField="OKAnswer" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:LinkButton id="LBCheck" runat="server">审核通过</asp:LinkButton>
<asp:LinkButton id="LBUse" runat="server">启用</asp:LinkButton>
<asp:LinkButton id="LBNotUse" runat="server">禁用</asp:LinkButton>
<asp:LinkButton id="LBDel" runat="server">删除</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
