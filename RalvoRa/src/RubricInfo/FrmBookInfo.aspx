<%@ Page language="c#" Codebehind="FrmBookInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmBookInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍章节</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td><asp:Label id="labAddItemTip" runat="server">章节名称：</asp:Label><asp:TextBox id="txtItemName" runat="server" MaxLength="50" Width="220" /> <asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="添加章节" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<HeaderStyle BackColor="#DDEEFF" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True" Visible="False" />
<asp:BoundColumn DataField="ItemName" HeaderText="章节名称" />
<asp:TemplateColumn HeaderText="设置内容"><ItemTemplate><asp:Label id="labSetItem" runat="server">设置内容</asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectName" HeaderText="所属科目" ReadOnly="True" />
<asp:BoundColumn DataField="InputUser" HeaderText="创建人员" ReadOnly="True" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" ButtonType="LinkButton" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="SubjectID" ReadOnly="True" Visible="False" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
