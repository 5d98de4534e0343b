<%@ Page language="c#" Codebehind="FrmWorkRubricList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.FrmWorkRubricList" %>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>测评题库</title></head>
<frameset rows="40,*" border="0"><frame name="ManagRubricTop" src="ManagRubricTop.aspx" scrolling="no"><frameset cols="200,*"><frame name="SubjectTree" src="FrmManagSubjectTree.aspx"><frame name="mainBookFrame" src="FrmManagRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0"></frameset></frameset>
</html>
