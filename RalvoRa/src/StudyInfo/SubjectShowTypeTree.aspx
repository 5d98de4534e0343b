<%@ Page language="c#" Codebehind="SubjectShowTypeTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.SubjectShowTypeTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>教材章节</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeViewItem" runat="server" />
</form>
</body>
</html>
