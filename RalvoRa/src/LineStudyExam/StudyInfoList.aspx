<%@ Page language="c#" Codebehind="StudyInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.StudyInfoList" %>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>学习资料</title></head>
<frameset rows="40,*" border="0"><frame name="StudyTop" src="StudyTop.aspx" scrolling="no"><frameset cols="200,*"><frame name="StudyTree" src="FrmStudyTree.aspx"><frame name="mainStudyFrame" src="FrmStudyInfo.aspx?SubjectID=0&ItemID=0"></frameset></frameset>
</html>
