<%@ Page language="c#" Codebehind="NewZXTCInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.OnLineInter.NewZXTCInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线推荐信息</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
function SyncItem() { var n = document.getElementById('txtItemName'), c = document.getElementById('txtItemCode'); if (n && c) c.value = n.value; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" onsubmit="SyncItem();">
<table width="96%" align="center" border="0" cellpadding="3">
<tr><td colspan="2" align="center"><b><asp:Label id="labEditPollTip" runat="server">在线推荐信息</asp:Label></b>
<asp:Label id="Label1" runat="server" /><asp:Label id="Label2" runat="server" /><asp:Label id="Label3" runat="server" /><asp:Label id="labPaperUseDate" runat="server" /></td></tr>
<tr><td width="120"><asp:Label id="labTitleTip" runat="server">推荐主题</asp:Label></td><td><asp:TextBox id="txtTitleInfo" runat="server" Columns="50" /></td></tr>
<tr><td><asp:Label id="labItemTip" runat="server">推荐方式</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsChooed" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
<asp:ListItem Value="Y" Selected="True">固定选项</asp:ListItem>
<asp:ListItem Value="N">自由推荐</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr id="RowItem" runat="server"><td>推荐选项</td><td>
<input type="text" id="txtItemName" name="txtItemName" value="<%= Server.HtmlEncode(strItemName) %>" size="50" onchange="SyncItem();">（多个选项用逗号,分隔）
<input type="hidden" id="txtItemCode" name="txtItemCode" value="<%= Server.HtmlEncode(strItemCode) %>"></td></tr>
<tr id="RowUserOrDept" runat="server"><td>自选类别</td><td>
<asp:RadioButtonList id="RBLUserOrDept" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="N">推荐人员</asp:ListItem>
<asp:ListItem Value="Y">推荐部门</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>推荐数量限制</td><td><asp:TextBox id="txtAllowNum" runat="server" Columns="6">1</asp:TextBox>（0为不限）</td></tr>
<tr><td><asp:Label id="labAnonyTip" runat="server">匿名投票</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsAnony" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">是</asp:ListItem>
<asp:ListItem Value="N" Selected="True">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labIsAllLookTip" runat="server">所有人可查看</asp:Label></td><td>
<asp:RadioButtonList id="RBLIsAllLook" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Y">是</asp:ListItem>
<asp:ListItem Value="N" Selected="True">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>有效期限</td><td><asp:TextBox id="txtStartDate" runat="server" Columns="12" />
<asp:DropDownList id="DDLStartH" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="01">01</asp:ListItem><asp:ListItem Value="02">02</asp:ListItem><asp:ListItem Value="03">03</asp:ListItem><asp:ListItem Value="04">04</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="06">06</asp:ListItem><asp:ListItem Value="07">07</asp:ListItem><asp:ListItem Value="08">08</asp:ListItem><asp:ListItem Value="09">09</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem><asp:ListItem Value="13">13</asp:ListItem><asp:ListItem Value="14">14</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="16">16</asp:ListItem><asp:ListItem Value="17">17</asp:ListItem><asp:ListItem Value="18">18</asp:ListItem><asp:ListItem Value="19">19</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="21">21</asp:ListItem><asp:ListItem Value="22">22</asp:ListItem><asp:ListItem Value="23">23</asp:ListItem></asp:DropDownList>时<asp:DropDownList id="DDLStartM" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="35">35</asp:ListItem><asp:ListItem Value="40">40</asp:ListItem><asp:ListItem Value="45">45</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="55">55</asp:ListItem></asp:DropDownList>分 至
<asp:TextBox id="txtEndDate" runat="server" Columns="12" />
<asp:DropDownList id="DDLEndH" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="01">01</asp:ListItem><asp:ListItem Value="02">02</asp:ListItem><asp:ListItem Value="03">03</asp:ListItem><asp:ListItem Value="04">04</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="06">06</asp:ListItem><asp:ListItem Value="07">07</asp:ListItem><asp:ListItem Value="08">08</asp:ListItem><asp:ListItem Value="09">09</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem><asp:ListItem Value="13">13</asp:ListItem><asp:ListItem Value="14">14</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="16">16</asp:ListItem><asp:ListItem Value="17">17</asp:ListItem><asp:ListItem Value="18">18</asp:ListItem><asp:ListItem Value="19">19</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="21">21</asp:ListItem><asp:ListItem Value="22">22</asp:ListItem><asp:ListItem Value="23" Selected="True">23</asp:ListItem></asp:DropDownList>时<asp:DropDownList id="DDLEndM" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="35">35</asp:ListItem><asp:ListItem Value="40">40</asp:ListItem><asp:ListItem Value="45">45</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="55">55</asp:ListItem></asp:DropDownList>分</td></tr>
<tr><td><asp:Label id="labAddUserTip" runat="server">参与人员</asp:Label></td><td>
<input type="text" id="txtname" name="txtname" value="<%= Server.HtmlEncode(strReUserName) %>" size="50" readonly>
<input type="hidden" id="txtusername" name="txtusername" value="<%= Server.HtmlEncode(strReUserCode) %>">
<a href="#" onclick="SelectItem('A','txtusername','txtname');return false;">选择</a></td></tr>
<tr><td colspan="2" align="center">
<asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="保存" />
<asp:ImageButton id="ImgButOutput" runat="server" ImageUrl="../image/button/butOutput.gif" AlternateText="发布" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" />
<a href="ZXTCGLList.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
