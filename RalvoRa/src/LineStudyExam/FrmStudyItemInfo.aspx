<%@ Page language="c#" Codebehind="FrmStudyItemInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.FrmStudyItemInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>小节列表</title>
<script type="text/javascript">
function ShowItemInfo(id){window.open('../RubricInfo/ShowItemInfo.aspx?ID='+id,'ItemInfo','width=700,height=550,scrollbars=yes,resizable=yes');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:DropDownList id="DDLQuery" runat="server"><asp:ListItem Value="TitleInfo">小节标题</asp:ListItem><asp:ListItem Value="ItemDoc">小节内容</asp:ListItem></asp:DropDownList><asp:TextBox id="txtQuery" runat="server"></asp:TextBox><asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/ImgButQuery.gif" AlternateText="查询"></asp:ImageButton><asp:ImageButton id="ImgButReturn" runat="server" ImageUrl="../image/button/ImgButReturn.gif" AlternateText="返回"></asp:ImageButton></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" AllowPaging="True" PageSize="10" PagerStyle-Mode="NumericPages">
 <Columns>
  <asp:BoundColumn DataField="TitleInfo" HeaderText="小节标题"></asp:BoundColumn>
  <asp:BoundColumn DataField="ReadNum" HeaderText="阅读次数"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="添加人员"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="查看"><ItemTemplate><asp:Label id="labLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="InputMan" HeaderText="InputMan" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label> <asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton> <asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton> <asp:LinkButton id="LBLastPage" runat="server">末页</asp:LinkButton></td></tr></table>
</form>
</body>
</html>
