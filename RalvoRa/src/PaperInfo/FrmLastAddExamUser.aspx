<%@ Page language="c#" Codebehind="FrmLastAddExamUser.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.FrmLastAddExamUser" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>补录参考人员</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td colspan="2"><b>补录参考人员</b></td></tr>
<tr><td align="right" width="25%">人员帐号：</td><td><input type="text" name="txtusername" id="txtusername" size="40" value="<%= Server.HtmlEncode(strReUserCode) %>"><br>（多个帐号用英文逗号分隔）</td></tr>
<tr><td align="right">人员姓名：</td><td><input type="text" name="txtname" id="txtname" size="40" value="<%= Server.HtmlEncode(strReUserName) %>"></td></tr>
<tr><td align="right">生成试卷方式：</td><td><asp:RadioButtonList id="RBLExamType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A">试题相同</asp:ListItem><asp:ListItem Value="B">试题相同顺序不同</asp:ListItem><asp:ListItem Value="C">随机抽题</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="2"><asp:Label id="labTip" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgBugNext" runat="server" ImageUrl="../image/Button/butEnter.gif" AlternateText="确定" Width="16" Height="16" BorderWidth="1" /><label for="ImgBugNext">确定</label>
<input type="button" value="关闭" onclick="window.close()"></td></tr>
</table>
</form>
</body>
</html>
