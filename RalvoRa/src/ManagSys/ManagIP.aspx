<%@ Page language="c#" Codebehind="ManagIP.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagIP" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>登录IP范围设置</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPB.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoA.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimA.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogA.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysA.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><asp:Image id="ImgManagLogo" runat="server" ImageUrl="../image/Head/ManagLogoA.gif" AlternateText="单位徽标" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><b><asp:Label id="labSetIPTip" runat="server">登录IP范围设置（设置后只允许下列IP范围内登录）</asp:Label></b></td></tr>
<tr><td>起始地址：<asp:TextBox id="txtStartIP" runat="server" Width="120" />
&nbsp;终止地址：<asp:TextBox id="txtEndIP" runat="server" Width="120" />
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页" HorizontalAlign="Right" />
<Columns>
<asp:BoundColumn DataField="ID" ReadOnly="True"><HeaderStyle CssClass="hid" /><ItemStyle CssClass="hid" /></asp:BoundColumn>
<asp:BoundColumn DataField="StartSet" HeaderText="起始地址" ReadOnly="True" />
<asp:BoundColumn DataField="EndSet" HeaderText="终止地址" ReadOnly="True" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LBDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
