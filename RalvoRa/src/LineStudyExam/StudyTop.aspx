<%@ Page language="c#" Codebehind="StudyTop.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.StudyTop" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线学习考试</title>
</head>
<body style="margin:0">
<form id="Form1" method="post" runat="server">
<table cellpadding="2"><tr><td><a href="StudyInfoList.aspx" target="_parent"><asp:Image id="ImageStudy" runat="server" ImageUrl="../image/BigImg/Head/OnlineStudyA.gif" AlternateText=""></asp:Image>学习资料</a></td><td><a href="TaskInfoList.aspx" target="_parent"><asp:Image id="ImageTask" runat="server" ImageUrl="../image/BigImg/Head/OnLineTaskA.gif" AlternateText=""></asp:Image>在线练习</a></td><td><a href="TestExamList.aspx" target="_parent"><asp:Image id="ImageTestExam" runat="server" ImageUrl="../image/BigImg/Head/OnLineTestExamA.gif" AlternateText=""></asp:Image>模拟考试</a></td><td><a href="ExamInfoList.aspx" target="_parent"><asp:Image id="ImageExam" runat="server" ImageUrl="../image/BigImg/Head/OnLineExamA.gif" AlternateText=""></asp:Image>参加考试</a></td><td><a href="../RacingInfo/FrmEnter.aspx" target="_parent"><asp:Image id="ImgRacing" runat="server" ImageUrl="../image/BigImg/Head/RacingA.gif" AlternateText=""></asp:Image>知识竞赛</a></td><td><a href="../ZiExam/ExamInput.aspx" target="_parent"><asp:Image id="ImgZiExam" runat="server" ImageUrl="../image/BigImg/Head/ZiExamA.gif" AlternateText=""></asp:Image>打字测试</a></td></tr></table>
</form>
</body>
</html>
