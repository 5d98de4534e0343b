<%@ Page language="c#" Codebehind="FrmStudyFen.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.FrmStudyFen" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习积分</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td>
<a href="ExamHistoryList.aspx"><asp:Image id="ImageExamHistory" runat="server" ImageUrl="../image/Head/ExamHistoryInfoA.gif" AlternateText="考试记录"></asp:Image></a>
<a href="FrmStudyFen.aspx"><asp:Image id="ImgStudyFen" runat="server" ImageUrl="../image/Head/StudyFenB.gif" AlternateText="学习积分"></asp:Image></a>
</td></tr>
<tr><td><b>学习积分</b>&nbsp;&nbsp;合计积分：<font color="red"><asp:Label id="labCountFen" runat="server"></asp:Label></font>
&nbsp;&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="ExamStudyName">考试/学习名称</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="ExamStudyName" HeaderText="考试/学习名称"></asp:BoundColumn>
<asp:BoundColumn DataField="FormName" HeaderText="积分来源"></asp:BoundColumn>
<asp:BoundColumn DataField="StudyFen" HeaderText="获得积分"></asp:BoundColumn>
<asp:BoundColumn DataField="InputDate" HeaderText="获得时间"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label><asp:Label id="labNowPage" runat="server"></asp:Label>&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
