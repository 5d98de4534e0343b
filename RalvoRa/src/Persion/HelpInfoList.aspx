<%@ Page language="c#" Codebehind="HelpInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.HelpInfoList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>求助信息</title>
<script type="text/javascript">
function ShowHelpInfo(id) {
  window.open('ShowHelpInfo.aspx?ID=' + id, 'ShowHelpInfo', 'width=560,height=440,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
function AddHelpInfo() {
  window.open('AddHelpSysUser.aspx?UserCode=&TitleInfo=', 'AddHelpSysUser', 'width=560,height=420,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td><a href="HelpInfoList.aspx"><asp:Image id="ImageHelpInfo" runat="server" ImageUrl="../image/Head/TipInfoA.gif" AlternateText="求助信息"></asp:Image></a></td></tr>
<tr><td><b>求助信息</b>&nbsp;&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="InfoTitle">消息标题</asp:ListItem><asp:ListItem Value="InfoContent">消息内容</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询"></asp:ImageButton>
&nbsp;<a href="#" onclick="AddHelpInfo();return false;">发送求助信息</a></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server"></asp:CheckBox></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Flag" HeaderText="新/旧"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="消息标题"><ItemTemplate><asp:Label id="labTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"InfoTitle") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="InputTime" HeaderText="发送时间"></asp:BoundColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
