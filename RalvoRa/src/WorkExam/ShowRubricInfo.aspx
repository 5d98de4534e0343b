<%@ Page language="c#" Codebehind="ShowRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.ShowRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评试题信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="4"><tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">测评试题信息</asp:Label></b></td></tr><tr><td><asp:Label id="labSubjectTip" runat="server">所属科目：</asp:Label></td><td><asp:Label id="labSubject" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labLoreNameTip" runat="server">知识点：</asp:Label></td><td><asp:Label id="labLoreName" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labRubricDocTip" runat="server">试题内容：</asp:Label></td><td><asp:Label id="labRubricDoc" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labOptionAnswerTip" runat="server">选项：</asp:Label></td><td><asp:Label id="labOptionAnswer" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labOKAnswerTip" runat="server">选项分值：</asp:Label></td><td><asp:Label id="labOKAnswer" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="Label1" runat="server">是否禁用：</asp:Label></td><td><asp:Label id="labIsDel" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labInputUserTip" runat="server">录入人员：</asp:Label></td><td><asp:Label id="labInputUser" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labInputTimeTip" runat="server">录入时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr><tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/ImgButClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
