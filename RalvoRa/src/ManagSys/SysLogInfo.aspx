<%@ Page language="c#" Codebehind="SysLogInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.SysLogInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统日志</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function BackLog(page) { window.open(page, 'BackLog', 'width=420,height=220'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPA.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoA.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimA.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogB.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysA.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><asp:Image id="ImgManagLogo" runat="server" ImageUrl="../image/Head/ManagLogoA.gif" AlternateText="单位徽标" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td>查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="LogDisp">日志描述</asp:ListItem>
<asp:ListItem Value="EditUser">操作人员</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="150" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" />
&nbsp;<a href="#" onclick="BackLog('BackExcel.aspx');return false;"><img src="../image/<%= strImgForm %>/button/butExcel.gif" alt="导出Excel" border="0">导出Excel</a>
&nbsp;<a href="#" onclick="BackLog('BackTxt.aspx');return false;"><img src="../image/<%= strImgForm %>/button/butTxt.gif" alt="导出文本" border="0">导出文本</a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3" BorderWidth="1" PagerStyle-Visible="False">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:TemplateColumn HeaderText="选中"><ItemTemplate><asp:CheckBox id="CheckBoxSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="LogDisp" HeaderText="日志描述" ReadOnly="True" />
<asp:BoundColumn DataField="EditUser" HeaderText="操作人员" ReadOnly="True" />
<asp:BoundColumn DataField="EditDate" HeaderText="操作时间" ReadOnly="True" />
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td>
<asp:LinkButton id="LBSelect" runat="server">选中所有</asp:LinkButton>&nbsp;
<asp:LinkButton id="LBDel" runat="server">删除所选</asp:LinkButton>&nbsp;
<asp:LinkButton id="LBDelAll" runat="server">清除所有日志</asp:LinkButton>&nbsp;&nbsp;
<asp:Label id="labRescordCount" runat="server" /><asp:Label id="labNowPage" runat="server" />&nbsp;
<asp:LinkButton id="LBFirstPage" runat="server">首页</asp:LinkButton>
<asp:LinkButton id="LBPrevPage" runat="server">上一页</asp:LinkButton>
<asp:LinkButton id="LBNextPage" runat="server">下一页</asp:LinkButton>
<asp:LinkButton id="LBLastPage" runat="server">尾页</asp:LinkButton>
</td></tr>
</table>
</form>
</body>
</html>
