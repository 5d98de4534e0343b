<%@ Page language="c#" Codebehind="ShowPaperInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.ShowPaperInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>查看试卷信息</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">查看试卷信息</asp:Label></b></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labExamNameTip" runat="server">考试名称：</asp:Label></td><td><asp:Label id="labExamName" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label></td><td><asp:Label id="labSubjectName" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labInputTimeTip" runat="server">发布时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperFenTip" runat="server">试卷总分：</asp:Label></td><td><asp:Label id="labPaperFen" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperDiffTip" runat="server">难易程度：</asp:Label></td><td><asp:Label id="labPaperDiff" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labRubricDistTip" runat="server">题型分布：</asp:Label></td><td><asp:Label id="labRubricDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labFenDistTip" runat="server">分值分布：</asp:Label></td><td><asp:Label id="labFenDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labMemoDistTip" runat="server">题型说明：</asp:Label></td><td><asp:Label id="labMemoDist" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labExamTimeTip" runat="server">考试时长：</asp:Label></td><td><asp:Label id="labExamTime" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperStartTimeTip" runat="server">有效时间：</asp:Label></td><td><asp:Label id="labPaperStartTime" runat="server"></asp:Label> -- <asp:Label id="labPaperEndTime" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labFlagTip" runat="server">题库类型：</asp:Label></td><td><asp:Label id="labFlag" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labPaperStatusTip" runat="server">试卷类型：</asp:Label></td><td><asp:Label id="labPaperStatus" runat="server"></asp:Label></td></tr>
<tr><td align="right" width="30%"><asp:Label id="labInputManTip" runat="server">发布人员：</asp:Label></td><td><asp:Label id="labInputMan" runat="server"></asp:Label></td></tr>
<tr><td align="right"><asp:Label id="Label1" runat="server">参考人员：</asp:Label></td><td><asp:Label id="labJoinExamUser" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/Button/butClose.gif" AlternateText="关闭" Width="16" Height="16" BorderWidth="1" OnClientClick="window.close();return false;" /><label for="ImgButClose">关闭</label></td></tr>
</table>
</form>
</body>
</html>
