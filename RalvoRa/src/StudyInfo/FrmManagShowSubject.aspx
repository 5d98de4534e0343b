<%@ Page language="c#" Codebehind="FrmManagShowSubject.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmManagShowSubject" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子教材章节管理</title>
</head>
<frameset cols="220,*" frameborder="1">
<frame name="SysMenuLeft" src="SubjectShowTypeTree.aspx?SubjectID=<%= strSubjectID %>" scrolling="auto">
<frame name="SysMenuMain" src="ManagShowSubjectInfo.aspx?SubjectID=<%= strSubjectID %>&amp;ID=0" scrolling="auto">
</frameset>
</html>
