<%@ Page language="c#" Codebehind="FrmOnlineDCMList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.FrmOnlineDCMList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线调查管理</title>
<script type="text/javascript">
function LookQuestInfo(id) { window.open('LookQuestInfo.aspx?ID=' + id, 'LookQuest', 'width=700,height=560,scrollbars=yes,resizable=yes'); }
function EditPollInfo(id, power) { window.open('NewQuestInfo.aspx?ID=' + id, 'EditPoll', 'width=700,height=560,scrollbars=yes,resizable=yes'); }
function EditItemInfo(id) { window.open('FrmEditItemInfo.aspx?ID=' + id, 'EditItem', 'width=700,height=560,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="FrmDCUserList.aspx"><asp:Image id="ImgBrowPoll" runat="server" ImageUrl="../image/Head/BrowPollA.gif" AlternateText="在线调查" /></a>
<a href="FrmOnlineDCMList.aspx"><asp:Image id="ImgPollManage" runat="server" ImageUrl="../image/Head/PollManageB.gif" AlternateText="调查管理" /></a>
</td></tr>
<% if (strPower == "Y") { %><tr><td><a href="#" onclick="EditPollInfo('0','<%= strPower %>');return false;">新建调查</a></td></tr><% } %>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:BoundColumn DataField="TitleInfo" HeaderText="在线调查主题" />
<asp:TemplateColumn HeaderText="设置选项"><ItemTemplate><asp:Label id="labSet" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="EndTime" HeaderText="结束时间" />
<asp:BoundColumn DataField="Status" HeaderText="当前状态" />
<asp:BoundColumn DataField="CreatUser" HeaderText="创建人员" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:Label id="labEdit" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开启"><ItemTemplate><asp:LinkButton id="LBStart" runat="server" CommandName="Delete">开启</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>
<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton></td></tr>
</table>
</form>
</body>
</html>
