<%@ Page language="c#" Codebehind="ShowLessionList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.ShowLessionList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子课件列表</title>
<script type="text/javascript">
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.LessionName">课件名称</asp:ListItem>
<asp:ListItem Value="a.InputUnit">制作单位</asp:ListItem>
<asp:ListItem Value="a.DoUser">制作人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="课件名称"><ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"LessionName") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="InputUnit" HeaderText="制作单位" />
<asp:BoundColumn DataField="DoUser" HeaderText="制作人员" />
<asp:BoundColumn DataField="ID" HeaderText="" Visible="False" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
