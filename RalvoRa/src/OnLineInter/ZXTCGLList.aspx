<%@ Page language="c#" Codebehind="ZXTCGLList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.ZXTCGLList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐管理</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="ZXTCTPList.aspx"><asp:Image id="ImgZXTCTP" runat="server" ImageUrl="../image/Head/ZXTCTPA.gif" AlternateText="在线推荐" /></a>
<a href="ZXTCGLList.aspx"><asp:Image id="ImgZXTCGL" runat="server" ImageUrl="../image/Head/ZXTCGLB.gif" AlternateText="推荐管理" /></a>
</td></tr>
<tr><td><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="新建推荐" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Mode="NumericPages" HorizontalAlign="Right" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="TitleInfo" HeaderText="推荐主题" />
<asp:BoundColumn DataField="CreatTime" HeaderText="创建时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="Flag" HeaderText="当前状态" />
<asp:BoundColumn DataField="CreatUser" HeaderText="创建人员" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="重新开始"><ItemTemplate><asp:LinkButton id="LBReStart" runat="server" CommandName="Delete">重新开始</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>
<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server" Visible="False">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server" Visible="False">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server" Visible="False">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server" Visible="False">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
