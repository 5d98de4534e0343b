<%@ Page language="c#" Codebehind="ShowPaperInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.ShowPaperInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评试卷信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="4"><tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">测评试卷信息</asp:Label></b></td></tr><tr><td><asp:Label id="labExamNameTip" runat="server">试卷名称：</asp:Label></td><td><asp:Label id="labExamName" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labSubjectTip" runat="server">测评科目：</asp:Label></td><td><asp:Label id="labSubjectName" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labRubricDistTip" runat="server">试题数量：</asp:Label></td><td><asp:Label id="labRubricDist" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labMemoDistTip" runat="server">试卷说明：</asp:Label></td><td><asp:Label id="labMemoDist" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labExamTimeTip" runat="server"></asp:Label></td><td><asp:Label id="labExamTime" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labPaperStartTimeTip" runat="server">有效期限：</asp:Label></td><td><asp:Label id="labPaperStartTime" runat="server"></asp:Label> 至 <asp:Label id="labPaperEndTime" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labInputManTip" runat="server">创建人员：</asp:Label></td><td><asp:Label id="labInputMan" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labInputTimeTip" runat="server">创建时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr><tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/ImgButClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
