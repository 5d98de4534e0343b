<%@ Page language="c#" Codebehind="FrmMoreOpertionRubric.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.FrmMoreOpertionRubric" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>题库批量操作</title>
<script type="text/javascript">
function BindEditor(areaId, hiddenId) {
  var a = document.getElementById(areaId), h = document.getElementById(hiddenId);
  if (!a || !h) return;
  a.value = h.value;
  a.onkeyup = a.onchange = a.onblur = function () { h.value = a.value; };
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="2"><a href="QueryRubricInfo.aspx"><asp:Image id="ImgQueryRubric" runat="server" ImageUrl="../image/Head/QueryRubricA.gif" AlternateText="题库查询" />题库查询</a>
<a href="EditRubricInfo.aspx"><asp:Image id="ImgEditRubricInfo" runat="server" ImageUrl="../image/Head/EditRubricA.gif" AlternateText="试题编辑" />试题编辑</a>
<a href="CountRubricInfo.aspx"><asp:Image id="ImgCountRubric" runat="server" ImageUrl="../image/Head/CountRubricA.gif" AlternateText="题库统计" />题库统计</a>
<a href="ManagRubricInfo.aspx"><asp:Image id="ImgManagRubric" runat="server" ImageUrl="../image/Head/ManagRubricA.gif" AlternateText="题库管理" />题库管理</a>
</td></tr>
<tr><td colspan="2" align="center"><b>题库批量操作</b></td></tr>
<tr><td>操作名称：</td><td><asp:DropDownList id="DDLOpertion" runat="server">
<asp:ListItem Value="0">--请选择操作--</asp:ListItem>
<asp:ListItem Value="A">批量添加试题</asp:ListItem>
<asp:ListItem Value="B">批量禁用试题</asp:ListItem>
<asp:ListItem Value="C">批量启用试题</asp:ListItem>
<asp:ListItem Value="D">批量删除试题</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>所属题库：</td><td><asp:CheckBoxList id="CBLFlag" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A">正规题库</asp:ListItem>
<asp:ListItem Value="B">练习题库</asp:ListItem>
<asp:ListItem Value="C">模拟题库</asp:ListItem>
<asp:ListItem Value="D">竞赛题库</asp:ListItem>
</asp:CheckBoxList></td></tr>
<tr><td>所属科目：</td><td><asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>题目类型：</td><td><asp:DropDownList id="DDLRubricType" runat="server">
<asp:ListItem Value="0">--请选择题型--</asp:ListItem>
<asp:ListItem Value="A">单选题</asp:ListItem>
<asp:ListItem Value="B">多选题</asp:ListItem>
<asp:ListItem Value="C">判断题</asp:ListItem>
<asp:ListItem Value="D">填空题</asp:ListItem>
<asp:ListItem Value="E">简答题</asp:ListItem>
<asp:ListItem Value="F">作文题</asp:ListItem>
<asp:ListItem Value="G">论述题</asp:ListItem>
<asp:ListItem Value="H">分析题</asp:ListItem>
<asp:ListItem Value="I">操作题</asp:ListItem>
<asp:ListItem Value="J">综合题</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>所属知识点：</td><td><asp:DropDownList id="DDLLoreName" runat="server">
<asp:ListItem Value="0">--所有知识点--</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>创建日期：</td><td><asp:TextBox id="txtStartDate" runat="server" Width="100" /> 至 <asp:TextBox id="txtEndDate" runat="server" Width="100" /> (格式：2008-01-01)</td></tr>
<tr><td></td><td><asp:ImageButton id="ImgShowRubric" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="显示试题" /></td></tr>
<tr><td>试题内容：</td><td><input type="hidden" id="txtRubricDoc" runat="server" /><textarea id="txtRubricDocEdit" rows="16" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocEdit','txtRubricDoc');</script></td></tr>
<tr><td></td><td><asp:Label id="labRubricError" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="执行操作" /></td></tr>
</table>
</form>
</body>
</html>
