<%@ Page language="c#" Codebehind="ManagMenuInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagMenuInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>菜单信息</title>
<style type="text/css">.hid{display:none}</style>
<script type="text/javascript">
function ChooseICO(flag) { window.open('FrmChooseICO.aspx?Flag=' + flag, 'ChooseICO', 'width=520,height=360,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="3" width="100%">
<tr><td colspan="2"><b><asp:Label id="labMenuSetTip" runat="server">系统菜单设置</asp:Label></b>&nbsp;<asp:Label id="Label1" runat="server">（在左侧选择菜单）</asp:Label></td></tr>
<tr><td colspan="2"><b><asp:Label id="labMainMenuTip" runat="server">主菜单信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labMainMenuIDTip" runat="server">菜单编号：</asp:Label></td><td><asp:TextBox id="txtMainMenuID" runat="server" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="labMainMenuNameTip" runat="server">菜单名称：</asp:Label></td><td><asp:TextBox id="txtMainMenuName" runat="server" /></td></tr>
<tr><td><asp:Label id="labMainMenuHeightTip" runat="server">菜单图标：</asp:Label></td><td><img id="imgMMenuICO" src="../<%= strMMenuICO %>" alt="" border="0"><input type="hidden" id="txtMMenuICO" name="txtMMenuICO" value="<%= strMMenuICOFile %>"> <a href="#" onclick="ChooseICO('M');return false;">选择图标</a></td></tr>
<tr><td><asp:Label id="labMainMenuSortTip" runat="server">菜单排序：</asp:Label></td><td><asp:TextBox id="txtMainMenuSort" runat="server" /></td></tr>
<tr><td><asp:Label id="labMainIsHideTip" runat="server">是否隐藏：</asp:Label></td><td><asp:RadioButtonList id="RBLMainIsHide" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="N">显示</asp:ListItem><asp:ListItem Value="Y">隐藏</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButAddMain" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加主菜单" />
<asp:ImageButton id="ImgButEditMain" runat="server" ImageUrl="../image/button/butEdit.gif" AlternateText="修改主菜单" />
<asp:ImageButton id="ImgButDelMain" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除主菜单" /></td></tr>
<tr><td colspan="2"><b><asp:Label id="labChildMenuTip" runat="server">子菜单信息</asp:Label></b></td></tr>
<tr><td>子菜单编号：</td><td><asp:Label id="labChildMenuID" runat="server" /></td></tr>
<tr><td><asp:Label id="labChildMenuUPIDTip" runat="server">所属主菜单：</asp:Label></td><td><asp:DropDownList id="DDLUPMenu" runat="server" /><asp:TextBox id="txtChildMenuUPID" runat="server" Visible="False" /></td></tr>
<tr><td><asp:Label id="labChileMenuNameTip" runat="server">菜单名称：</asp:Label></td><td><asp:TextBox id="txtChildMenuName" runat="server" /></td></tr>
<tr><td><asp:Label id="labChildMenuURLTip" runat="server">菜单地址：</asp:Label></td><td><asp:TextBox id="txtChildMenuURL" runat="server" Width="300" /></td></tr>
<tr><td>菜单图标：</td><td><img id="imgCMenuICO" src="../<%= strCMenuICO %>" alt="" border="0"><input type="hidden" id="txtCMenuICO" name="txtCMenuICO" value="<%= strCMenuICOFile %>"> <a href="#" onclick="ChooseICO('C');return false;">选择图标</a></td></tr>
<tr><td><asp:Label id="labChildMenuSortTip" runat="server">菜单排序：</asp:Label></td><td><asp:TextBox id="txtChildMenuSort" runat="server" /></td></tr>
<tr><td><asp:Label id="labChildMenuTragetTip" runat="server">打开方式：</asp:Label></td><td><asp:RadioButtonList id="RBLChildMenuTrget" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">主窗口</asp:ListItem><asp:ListItem Value="1">新窗口</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labChildIsHideTip" runat="server">是否隐藏：</asp:Label></td><td><asp:RadioButtonList id="RBLChildIsHide" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="N">显示</asp:ListItem><asp:ListItem Value="Y">隐藏</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButAddChild" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="增加子菜单" />
<asp:ImageButton id="ImgButEditChild" runat="server" ImageUrl="../image/button/butEdit.gif" AlternateText="修改子菜单" />
<asp:ImageButton id="ImgButDelChild" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除子菜单" /></td></tr>
</table>
</form>
</body>
</html>
