<%@ Page language="c#" Codebehind="ShowRubricCountInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.ShowRubricCountInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库统计图</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td align="center"><b><asp:Label id="labTip" runat="server">题库统计分析</asp:Label></b></td></tr>
<tr><td><asp:Label id="labTypeTip" runat="server">统计类型：</asp:Label><asp:DropDownList id="DDLType" runat="server" AutoPostBack="True">
<asp:ListItem Value="A" Selected="True">题型分析</asp:ListItem>
<asp:ListItem Value="B">知识点</asp:ListItem>
<asp:ListItem Value="C">难易程度</asp:ListItem>
<asp:ListItem Value="D">题库类别</asp:ListItem>
</asp:DropDownList>
&nbsp;<asp:Label id="labImgTypeTip" runat="server">图形类型：</asp:Label><asp:RadioButtonList id="RBLImgType" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A" Selected="True">柱状图</asp:ListItem>
<asp:ListItem Value="B">饼图</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><b><asp:Label id="labCountTypeTip" runat="server">题型分析</asp:Label></b></td></tr>
<tr><td><asp:Label id="labCountType" runat="server"></asp:Label></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
