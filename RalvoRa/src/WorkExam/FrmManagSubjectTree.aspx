<%@ Page language="c#" Codebehind="FrmManagSubjectTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.FrmManagSubjectTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>测评题库目录</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="3" width="100%">
<tr><td><iewc:TreeView id="TreeViewSubject" runat="server"></iewc:TreeView></td></tr>
</table>
</form>
</body>
</html>
