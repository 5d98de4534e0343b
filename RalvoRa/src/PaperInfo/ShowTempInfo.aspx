<%@ Page language="c#" Codebehind="ShowTempInfo.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.ShowTempInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>查看试卷模板</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">查看试卷模板</asp:Label></b></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labTempNameTip" runat="server">模板名称：</asp:Label></td><td><asp:Label id="labTempName" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperFenTip" runat="server">试卷总分：</asp:Label></td><td><asp:Label id="labPaperFen" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperDiffTip" runat="server">难易程度：</asp:Label></td><td><asp:Label id="labPaperDiff" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labRubricDistTip" runat="server">题型分布：</asp:Label></td><td><asp:Label id="labRubricDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labFenDistTip" runat="server">分值分布：</asp:Label></td><td><asp:Label id="labFenDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labMemoDistTip" runat="server">题型说明：</asp:Label></td><td><asp:Label id="labMemoDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labExamTimeTip" runat="server">考试时长：</asp:Label></td><td><asp:Label id="labExamTime" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labInputManTip" runat="server">创建人员：</asp:Label></td><td><asp:Label id="labInputMan" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labInputTimeTip" runat="server">创建时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/Button/butClose.gif" AlternateText="关闭" Width="16" Height="16" BorderWidth="1" OnClientClick="window.close();return false;" /><label for="ImgButClose">关闭</label></td></tr>
</table>
</form>
</body>
</html>
