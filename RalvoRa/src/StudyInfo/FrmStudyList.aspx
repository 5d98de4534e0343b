<%@ Page language="c#" Codebehind="FrmStudyList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmStudyList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>我的学习任务</title>
<script type="text/javascript">
function SubmitKeyClick(btn) { if (window.event && window.event.keyCode == 13) { document.getElementById(btn).click(); return false; } return true; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.PlanName">任务名称</asp:ListItem>
<asp:ListItem Value="b.UserName">制定人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="任务名称"><ItemTemplate><asp:Label id="labTitleInfo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"PlanName") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="CountStudy" HeaderText="学习进度" />
<asp:BoundColumn DataField="StudyLongTime" HeaderText="要求时长" />
<asp:BoundColumn DataField="UserName" HeaderText="制定人员" />
<asp:BoundColumn DataField="ID" HeaderText="学习有效期" />
<asp:BoundColumn DataField="ID" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="StudyType" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="StudyDocID" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="CountTime" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="StudyLongTime" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="PlanStartTime" HeaderText="" Visible="False" />
<asp:BoundColumn DataField="PlanEndTime" HeaderText="" Visible="False" />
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
