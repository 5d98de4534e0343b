<%@ Page language="c#" Codebehind="ManagRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.ManagRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库权限管理</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="ManagRubricInfo.aspx"><asp:Image id="ImgRubric" runat="server" ImageUrl="../image/Head/RubricPowerB.gif" AlternateText="题库权限" />题库权限</a> <a href="ManagBookInfo.aspx"><asp:Image id="ImgBook" runat="server" ImageUrl="../image/Head/BookPowerA.gif" AlternateText="书籍权限" />书籍权限</a> <a href="ManagSubjectInfo.aspx"><asp:Image id="ImgSubject" runat="server" ImageUrl="../image/Head/SubjectPowerA.gif" AlternateText="科目权限" />科目权限</a> </td></tr>
<tr><td><b>题库权限管理</b>&nbsp;&nbsp;所属单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Visible="False" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="AddRubric" Visible="False" />
<asp:BoundColumn DataField="CheckRubric" Visible="False" />
<asp:BoundColumn DataField="ManagRubric" Visible="False" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="人员姓名" />
<asp:TemplateColumn HeaderText="添加题库信息"><ItemTemplate><asp:CheckBox id="CBAddRubric" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核题库信息"><ItemTemplate><asp:CheckBox id="CBCheckRubric" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理题库信息"><ItemTemplate><asp:CheckBox id="CBManagRubric" runat="server" Text="" /></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn HeaderText="操作" Text="保存" CommandName="Delete" ButtonType="LinkButton" />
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
