<%@ Page language="c#" Codebehind="EditStudyPlanInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.EditStudyPlanInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>学习计划任务</title>
<script type="text/javascript">
function SelectItem(flag, codeId, nameId) { window.open('../OnLineInter/FrmSelectItem.aspx?Flag=' + flag + '&Code=' + codeId + '&Name=' + nameId, 'SelectItem', 'width=460,height=480,scrollbars=yes,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="2" bgcolor="#E6F0FA"><b>学习计划任务</b><asp:Label id="labTip" runat="server" /></td></tr>
<tr><td width="120">任务名称</td><td><asp:TextBox id="txtPlanName" runat="server" Columns="50" /></td></tr>
<tr><td>任务说明</td><td><asp:TextBox id="txtPlanMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td>学习类别</td><td><asp:RadioButtonList id="RBLStudyType" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
<asp:ListItem Value="A">电子教材</asp:ListItem>
<asp:ListItem Value="B">电子课件</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>学习内容</td><td><asp:DropDownList id="DDLType" runat="server" AutoPostBack="True" /> <asp:DropDownList id="DDLStudyDoc" runat="server" /></td></tr>
<tr><td>要求学习时长</td><td><asp:TextBox id="txtLongTime" runat="server" Columns="6" />小时</td></tr>
<tr><td>完成可得学分</td><td><asp:TextBox id="txtStudyFen" runat="server" Columns="6">0</asp:TextBox></td></tr>
<tr><td>有效期限</td><td><asp:TextBox id="txtStartDate" runat="server" Columns="12" />
<asp:DropDownList id="DDLStartH" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="01">01</asp:ListItem><asp:ListItem Value="02">02</asp:ListItem><asp:ListItem Value="03">03</asp:ListItem><asp:ListItem Value="04">04</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="06">06</asp:ListItem><asp:ListItem Value="07">07</asp:ListItem><asp:ListItem Value="08">08</asp:ListItem><asp:ListItem Value="09">09</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem><asp:ListItem Value="13">13</asp:ListItem><asp:ListItem Value="14">14</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="16">16</asp:ListItem><asp:ListItem Value="17">17</asp:ListItem><asp:ListItem Value="18">18</asp:ListItem><asp:ListItem Value="19">19</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="21">21</asp:ListItem><asp:ListItem Value="22">22</asp:ListItem><asp:ListItem Value="23">23</asp:ListItem></asp:DropDownList>时<asp:DropDownList id="DDLStartM" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="35">35</asp:ListItem><asp:ListItem Value="40">40</asp:ListItem><asp:ListItem Value="45">45</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="55">55</asp:ListItem></asp:DropDownList>分 至
<asp:TextBox id="txtEndDate" runat="server" Columns="12" />
<asp:DropDownList id="DDLEndH" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="01">01</asp:ListItem><asp:ListItem Value="02">02</asp:ListItem><asp:ListItem Value="03">03</asp:ListItem><asp:ListItem Value="04">04</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="06">06</asp:ListItem><asp:ListItem Value="07">07</asp:ListItem><asp:ListItem Value="08">08</asp:ListItem><asp:ListItem Value="09">09</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem><asp:ListItem Value="13">13</asp:ListItem><asp:ListItem Value="14">14</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="16">16</asp:ListItem><asp:ListItem Value="17">17</asp:ListItem><asp:ListItem Value="18">18</asp:ListItem><asp:ListItem Value="19">19</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="21">21</asp:ListItem><asp:ListItem Value="22">22</asp:ListItem><asp:ListItem Value="23" Selected="True">23</asp:ListItem></asp:DropDownList>时<asp:DropDownList id="DDLEndM" runat="server"><asp:ListItem Value="00">00</asp:ListItem><asp:ListItem Value="05">05</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="15">15</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="35">35</asp:ListItem><asp:ListItem Value="40">40</asp:ListItem><asp:ListItem Value="45">45</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="55">55</asp:ListItem></asp:DropDownList>分</td></tr>
<tr><td>学习人员</td><td>
<input type="text" id="txtname" name="txtname" value="<%= strReUserName %>" size="50" readonly>
<input type="hidden" id="txtusername" name="txtusername" value="<%= strReUserCode %>">
<a href="#" onclick="SelectItem('A','txtusername','txtname');return false;">选择</a></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="提交" />
<a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
