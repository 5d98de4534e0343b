<%@ Page language="c#" Codebehind="SubjectManagTypeTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.SubjectManagTypeTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子教材体系信息管理</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeViewType" runat="server" />
</form>
</body>
</html>
