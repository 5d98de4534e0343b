<%@ Page language="c#" Codebehind="EditZiRubric.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.EditZiRubric" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>编辑打字试题</title>
<script type="text/javascript">
function CheckData(){var t=document.getElementById('txtRubricDoc');if(t.value.replace(/\s/g,'')==''){alert('请输入打字试题内容！');return false;}return true;}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="4"><tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">打字试题信息</asp:Label></b></td></tr><tr><td><asp:Label id="labFlagTip" runat="server">所属题库：</asp:Label></td><td><asp:CheckBoxList id="CBLFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="A">正规题库</asp:ListItem><asp:ListItem Value="B">练习题库</asp:ListItem></asp:CheckBoxList></td></tr><tr><td valign="top"><asp:Label id="labDocTip" runat="server">试题内容：</asp:Label></td><td><asp:TextBox id="txtRubricDoc" runat="server" TextMode="MultiLine" Rows="12" Columns="70"></asp:TextBox></td></tr><tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/ImgButEdit.gif" AlternateText="保存"></asp:ImageButton> <asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/ImgButClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
