<%@ Page language="c#" Codebehind="ShowRubricInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.ShowRubricInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试题查看</title>
<script type="text/javascript">
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'ShowVodInfo', 'width=420,height=380,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">试题详细信息</asp:Label></b><asp:Label id="Label1" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labFlagTip" runat="server">所属题库：</asp:Label></td><td><asp:Label id="labFlag" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labSubjectTip" runat="server">所属科目：</asp:Label></td><td><asp:Label id="labSubject" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labRubricTypeTip" runat="server">题目类型：</asp:Label></td><td><asp:Label id="labRubricType" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labRubricDocTip" runat="server">题目内容：</asp:Label></td><td><asp:Label id="labRubricDoc" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labOptionAnswerTip" runat="server">选项信息：</asp:Label></td><td><asp:Label id="labOptionAnswer" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labOKAnswerTip" runat="server">正确答案：</asp:Label></td><td><asp:Label id="labOKAnswer" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labLoreNameTip" runat="server">所属知识点：</asp:Label></td><td><asp:Label id="labLoreName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labDifficultTip" runat="server">难易程度：</asp:Label></td><td><asp:Label id="labDifficult" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labFileNameTip" runat="server">附件信息：</asp:Label></td><td><asp:Label id="labFileName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labVodFileTip" runat="server">音视频附件：</asp:Label></td><td><asp:Label id="labVodFile" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labIsCheckTip" runat="server">是否审核：</asp:Label></td><td><asp:Label id="labIsCheck" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labIsUseTip" runat="server">是否使用：</asp:Label></td><td><asp:Label id="labIsUse" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labIsShareTip" runat="server">是否共享：</asp:Label></td><td><asp:Label id="labIsShare" runat="server"></asp:Label></td></tr>
<tr><td>是否禁用：</td><td><asp:Label id="labIsDel" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labInputUserTip" runat="server">创建人员：</asp:Label></td><td><asp:Label id="labInputUser" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labInputTimeTip" runat="server">创建时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
