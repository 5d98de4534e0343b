<%@ Page language="c#" Codebehind="ShowANExamInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.ShowANExamInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试综合分析</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td align="center"><b><asp:Label id="labTip" runat="server">考试综合分析</asp:Label></b></td></tr>
<tr><td><asp:Label id="labDeptTip" runat="server">部门：</asp:Label><asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:Label id="labTypeTip" runat="server">分析类型：</asp:Label><asp:DropDownList id="DDLType" runat="server" AutoPostBack="True"><asp:ListItem Value="U" Selected="True">人数分析</asp:ListItem><asp:ListItem Value="F">成绩分析</asp:ListItem></asp:DropDownList>
<asp:Label id="labImgTypeTip" runat="server">图形：</asp:Label><asp:RadioButtonList id="RBLImgType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="True"><asp:ListItem Value="A" Selected="True">柱状图</asp:ListItem><asp:ListItem Value="B">饼图</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labCountTypeTip" runat="server">人数分析</asp:Label></td></tr>
<tr><td align="center"><asp:Label id="labCountType" runat="server"></asp:Label></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/Button/butClose.gif" AlternateText="关闭" Width="16" Height="16" BorderWidth="1" OnClientClick="window.close();return false;" /><label for="ImgButClose">关闭</label></td></tr>
</table>
</form>
</body>
</html>
