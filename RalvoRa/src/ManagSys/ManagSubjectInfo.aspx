<%@ Page language="c#" Codebehind="ManagSubjectInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagSubjectInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>科目管理</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function SetTypeUser(id, flag) { window.open('../SysInfoSet/FrmSetBrowEditUser.aspx?ID=' + id + '&Flag=' + flag, 'SetTypeUser', 'width=640,height=520,scrollbars=yes,resizable=yes'); }
function SetLoreInfo(id) { window.open('SetLoreInfo.aspx?SubjectID=' + id, 'SetLoreInfo', 'width=560,height=500,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="3" width="100%">
<tr><td><asp:Image id="ImageSubject" runat="server" ImageUrl="../image/Head/ManagSubject.gif" AlternateText="科目管理" Width="80" Height="22" />
<b><asp:Label id="labSubjectTip" runat="server">考试科目管理</asp:Label></b></td></tr>
<tr><td><asp:Label id="labAddSubjectTip" runat="server">新增科目名称：</asp:Label><asp:TextBox id="txtSubjectName" runat="server" MaxLength="100" />
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="科目名称" />
<asp:TemplateColumn HeaderText="设置浏览人员"><ItemTemplate><asp:Label id="labSetBrowUser" runat="server">浏览人员</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="设置编辑人员"><ItemTemplate><asp:Label id="labSetEditUser" runat="server">编辑人员</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="设置知识点"><ItemTemplate><asp:Label id="labSubjectLore" runat="server">知识点</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="CreatUserName" HeaderText="创建人员" ReadOnly="True" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
