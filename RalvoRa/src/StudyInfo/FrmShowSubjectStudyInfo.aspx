<%@ Page language="c#" Codebehind="FrmShowSubjectStudyInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmShowSubjectStudyInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习任务-电子教材阅读</title>
</head>
<frameset cols="220,*" frameborder="1">
<frame name="BookLeftFrame" src="BookTree.aspx?SubjectID=<%= strSubjectID %>" scrolling="auto">
<frame name="BookmainFrame" src="BookDoc.aspx?SubjectID=<%= strSubjectID %>&amp;ID=0" scrolling="auto">
</frameset>
</html>
