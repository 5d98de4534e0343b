<%@ Page language="c#" Codebehind="FrmBookTree.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmBookTree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍章节</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeViewBook" runat="server" />
</form>
</body>
</html>
