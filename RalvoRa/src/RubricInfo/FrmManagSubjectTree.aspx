<%@ Page language="c#" Codebehind="FrmManagSubjectTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmManagSubjectTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>科目知识点</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeViewSubject" runat="server" />
</form>
</body>
</html>
