<%@ Page language="c#" Codebehind="StudyHistoryList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.StudyHistoryList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>练习记录</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td>
<a href="EditPersionInfo.aspx"><asp:Image id="ImageEditUserInfo" runat="server" ImageUrl="../image/Head/EditUserInfoA.gif" AlternateText="个人信息"></asp:Image></a>
<a href="StudyHistoryList.aspx"><asp:Image id="ImageTaskHistory" runat="server" ImageUrl="../image/Head/TaskHistoryInfoB.gif" AlternateText="练习记录"></asp:Image></a>
<a href="ExamHistoryList.aspx"><asp:Image id="ImageExamHistory" runat="server" ImageUrl="../image/Head/ExamHistoryInfoA.gif" AlternateText="考试记录"></asp:Image></a>
<a href="HelpInfoList.aspx"><asp:Image id="ImageHelpInfo" runat="server" ImageUrl="../image/Head/TipInfoA.gif" AlternateText="求助信息"></asp:Image></a>
</td></tr>
<tr><td><b>练习记录</b>&nbsp;&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.ExamName">练习名称</asp:ListItem><asp:ListItem Value="a.Subject">练习科目</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询"></asp:ImageButton></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Visible="False"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="ExamName" HeaderText="练习名称"></asp:BoundColumn>
<asp:BoundColumn DataField="Subject" HeaderText="练习科目"></asp:BoundColumn>
<asp:BoundColumn DataField="StartTime" HeaderText="开始时间"></asp:BoundColumn>
<asp:BoundColumn DataField="EndTime" HeaderText="结束时间"></asp:BoundColumn>
<asp:BoundColumn DataField="GetCountFen" HeaderText="练习得分"></asp:BoundColumn>
<asp:BoundColumn DataField="FlagInfo" HeaderText="练习状态"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperFen" Visible="False"></asp:BoundColumn>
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
