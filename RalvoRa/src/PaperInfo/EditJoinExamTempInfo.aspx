<%@ Page language="c#" Codebehind="EditJoinExamTempInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.EditJoinExamTempInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>参考人员模板</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">参考人员模板信息</asp:Label></b></td></tr>
<tr><td align="right"><asp:Label id="labTempNameTip" runat="server">模板名称：</asp:Label></td><td><asp:TextBox id="txtTempName" runat="server" Width="250"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labPaperSumFen" runat="server">参考总人数：</asp:Label></td><td><asp:TextBox id="txtUserSumFen" runat="server" Width="60"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Label id="labPaperRubric" runat="server">各部门参考人数：</asp:Label></td></tr>
<tr><td colspan="2"><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0ECF8"></HeaderStyle>
<Columns>
<asp:BoundColumn DataField="DeptName" HeaderText="部门名称"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="部门人数"><ItemTemplate><asp:Label id="labUserCount" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="参考人数"><ItemTemplate><asp:TextBox id="txtJoinUser" runat="server" Width="50"></asp:TextBox></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="UPID" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgDefault" runat="server" ImageUrl="../image/Button/butSave.gif" AlternateText="保存" Width="16" Height="16" BorderWidth="1" /><label for="ImgDefault">保存</label>
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/Button/butClose.gif" AlternateText="关闭" Width="16" Height="16" BorderWidth="1" OnClientClick="window.close();return false;" /><label for="ImgButClose">关闭</label></td></tr>
</table>
</form>
</body>
</html>
