<%@ Page language="c#" Codebehind="FrmSetCheckPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PowerInfo.FrmSetCheckPaper" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>设置批改试卷范围</title>
<script type="text/javascript">
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="2" cellspacing="0">
<tr><td><asp:Label id="labTitle" runat="server" /></td></tr>
<tr><td><asp:CheckBoxList id="CBLPaperList" runat="server" RepeatColumns="2" /></td></tr>
<tr><td align="center"><asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="确定" />
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
