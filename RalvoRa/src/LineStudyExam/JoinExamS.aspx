<%@ Page language="c#" Codebehind="JoinExamS.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.JoinExamS" %>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>考试现场</title></head>
<frameset rows="110,*"><frame name="ParmFrame" src="FrmShowJoinExamParm.aspx?PaperID=<%=intPaperID%>&ExamType=<%=strExamType%>" scrolling="no"><frame name="RubricFrame" src="FrmShowJoinExamRubric.aspx?PaperID=<%=intPaperID%>&ExamType=<%=strExamType%>"></frameset>
</html>
