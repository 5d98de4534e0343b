<%@ Page language="c#" Codebehind="EditRubricDataInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.EditRubricDataInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试题编辑</title>
<script type="text/javascript">
function BindEditor(areaId, hiddenId) {
  var a = document.getElementById(areaId), h = document.getElementById(hiddenId);
  if (!a || !h) return;
  a.value = h.value;
  a.onkeyup = a.onchange = a.onblur = function () { h.value = a.value; };
}
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'ShowVodInfo', 'width=420,height=380,resizable=yes'); }
function OpenEditInfo(targetId) {
  window.EditInfoTarget = targetId;
  window.open('FrmEditInfo.aspx', 'FrmEditInfo', 'width=640,height=420,resizable=yes');
}
function SetEditInfo(v) {
  var a = document.getElementById(window.EditInfoTarget + 'Edit'), h = document.getElementById(window.EditInfoTarget);
  if (h) h.value = v; if (a) a.value = v;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">试题信息编辑</asp:Label></b></td></tr>
<tr><td><asp:Label id="labFlagTip" runat="server">预置标记：</asp:Label></td><td><asp:CheckBoxList id="CBLFlag" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A" Selected="True">正规题库</asp:ListItem>
<asp:ListItem Value="B">练习题库</asp:ListItem>
<asp:ListItem Value="C">模拟题库</asp:ListItem>
<asp:ListItem Value="D">竞赛题库</asp:ListItem>
</asp:CheckBoxList></td></tr>
<tr><td><asp:Label id="labSubjectTip" runat="server">所属科目：</asp:Label></td><td><asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True" /></td></tr>
<tr><td><asp:Label id="labRubricTypeTip" runat="server">题目类型：</asp:Label></td><td><asp:DropDownList id="DDLRubricType" runat="server" AutoPostBack="True">
<asp:ListItem Value="A" Selected="True">单选题</asp:ListItem>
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
<tr><td><asp:Label id="labLoreNameTip" runat="server">所属知识点：</asp:Label></td><td><asp:DropDownList id="DDLLoreName" runat="server" /></td></tr>
<tr><td><asp:Label id="labDifficultTip" runat="server">难易程度：</asp:Label></td><td><asp:DropDownList id="DDLDifficulty" runat="server">
<asp:ListItem Value="A">难</asp:ListItem>
<asp:ListItem Value="B">较难</asp:ListItem>
<asp:ListItem Value="C" Selected="True">中等</asp:ListItem>
<asp:ListItem Value="D">较易</asp:ListItem>
<asp:ListItem Value="E">容易</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td colspan="2">
<asp:Panel id="PanalA" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipA" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocA" runat="server" /><textarea id="txtRubricDocAEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocAEdit','txtRubricDocA');</script></td></tr>
<tr><td><asp:Label id="labOptionAnswerTipA" runat="server">选项信息：</asp:Label></td><td>A.<input type="text" name="txtRubricDocAA" value="<%= Server.HtmlEncode(strRubricDocAA) %>" size="60"><br> B.<input type="text" name="txtRubricDocAB" value="<%= Server.HtmlEncode(strRubricDocAB) %>" size="60"><br> C.<input type="text" name="txtRubricDocAC" value="<%= Server.HtmlEncode(strRubricDocAC) %>" size="60"><br> D.<input type="text" name="txtRubricDocAD" value="<%= Server.HtmlEncode(strRubricDocAD) %>" size="60"><br> E.<input type="text" name="txtRubricDocAE" value="<%= Server.HtmlEncode(strRubricDocAE) %>" size="60"><br> F.<input type="text" name="txtRubricDocAF" value="<%= Server.HtmlEncode(strRubricDocAF) %>" size="60"><br></td></tr>
<tr><td><asp:Label id="labOKAnswerTipA" runat="server">正确答案：</asp:Label></td><td><asp:RadioButtonList id="RBLOKAnswerA" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A" Selected="True">A</asp:ListItem>
<asp:ListItem Value="B">B</asp:ListItem>
<asp:ListItem Value="C">C</asp:ListItem>
<asp:ListItem Value="D">D</asp:ListItem>
<asp:ListItem Value="E">E</asp:ListItem>
<asp:ListItem Value="F">F</asp:ListItem>
</asp:RadioButtonList></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelB" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipB" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocB" runat="server" /><textarea id="txtRubricDocBEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocBEdit','txtRubricDocB');</script></td></tr>
<tr><td><asp:Label id="labOptionAnswerTipB" runat="server">选项信息：</asp:Label></td><td>A.<input type="text" name="txtRubricDocBA" value="<%= Server.HtmlEncode(strRubricDocBA) %>" size="60"><br> B.<input type="text" name="txtRubricDocBB" value="<%= Server.HtmlEncode(strRubricDocBB) %>" size="60"><br> C.<input type="text" name="txtRubricDocBC" value="<%= Server.HtmlEncode(strRubricDocBC) %>" size="60"><br> D.<input type="text" name="txtRubricDocBD" value="<%= Server.HtmlEncode(strRubricDocBD) %>" size="60"><br> E.<input type="text" name="txtRubricDocBE" value="<%= Server.HtmlEncode(strRubricDocBE) %>" size="60"><br> F.<input type="text" name="txtRubricDocBF" value="<%= Server.HtmlEncode(strRubricDocBF) %>" size="60"><br></td></tr>
<tr><td><asp:Label id="labOKAnswerTipB" runat="server">正确答案：</asp:Label></td><td><asp:CheckBoxList id="CBLOKAnswerB" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A">A</asp:ListItem>
<asp:ListItem Value="B">B</asp:ListItem>
<asp:ListItem Value="C">C</asp:ListItem>
<asp:ListItem Value="D">D</asp:ListItem>
<asp:ListItem Value="E">E</asp:ListItem>
<asp:ListItem Value="F">F</asp:ListItem>
</asp:CheckBoxList></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelC" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipC" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocC" runat="server" /><textarea id="txtRubricDocCEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocCEdit','txtRubricDocC');</script></td></tr>
<tr><td><asp:Label id="labOKAnswerTipC" runat="server">正确答案：</asp:Label></td><td><asp:RadioButtonList id="RBLOKAnswerC" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="Y" Selected="True">正确</asp:ListItem>
<asp:ListItem Value="N">错误</asp:ListItem>
</asp:RadioButtonList></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelD" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipD" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocD" runat="server" /><textarea id="txtRubricDocDEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocDEdit','txtRubricDocD');</script><br><asp:Label id="labRubricDocWriteTipD" runat="server">填空处请用（ ）表示</asp:Label></td></tr>
<tr><td><asp:Label id="labOKAnswerTipD" runat="server">正确答案：</asp:Label></td><td>1.<asp:TextBox id="txtOKAnswerDA" runat="server" Width="300" /><br> 2.<asp:TextBox id="txtOKAnswerDB" runat="server" Width="300" /><br> 3.<asp:TextBox id="txtOKAnswerDC" runat="server" Width="300" /><br> 4.<asp:TextBox id="txtOKAnswerDD" runat="server" Width="300" /><br> 5.<asp:TextBox id="txtOKAnswerDE" runat="server" Width="300" /><br> 6.<asp:TextBox id="txtOKAnswerDF" runat="server" Width="300" /><br></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelE" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipE" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocE" runat="server" /><textarea id="txtRubricDocEEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocEEdit','txtRubricDocE');</script></td></tr>
<tr><td><asp:Label id="labOKAnswerTipE" runat="server">参考答案：</asp:Label></td><td><input type="hidden" id="txtOKAnswerE" runat="server" /><textarea id="txtOKAnswerEEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtOKAnswerEEdit','txtOKAnswerE');</script> <a href="#" onclick="OpenEditInfo('txtOKAnswerE');return false;">在编辑窗口中编辑</a><br><asp:Label id="labOKAnswerTipInfo" runat="server" Visible="False">（此题型需人工批改）</asp:Label></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelH" runat="server"><table width="100%">
<tr><td><asp:Label id="labRubricDocTipH" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocH" runat="server" /><textarea id="txtRubricDocHEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocHEdit','txtRubricDocH');</script></td></tr>
<tr><td><asp:Label id="labOptionAnswerTipH" runat="server">原题文件：</asp:Label></td><td><input type="file" name="OptionAnswerFileH" size="40"> <asp:Label id="labOptionAnswerFileH" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookOptionAnswerFileH" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelOptionAnswerFileH" runat="server" Visible="False">删除原题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labOKAnswerTipH" runat="server">答案文件：</asp:Label></td><td><input type="file" name="OKAnswerFileH" size="40"> <asp:Label id="labOKAnswerFileH" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookOKAnswerFileH" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelOKAnswerFileH" runat="server" Visible="False">删除答案</asp:LinkButton></td></tr>
</table></asp:Panel>
<asp:Panel id="PanelJ" runat="server"><table width="100%">
<tr><td><asp:Label id="Label1" runat="server">题目内容：</asp:Label></td><td><input type="hidden" id="txtRubricDocJ" runat="server" /><textarea id="txtRubricDocJEdit" rows="6" cols="70"></textarea><script type="text/javascript">BindEditor('txtRubricDocJEdit','txtRubricDocJ');</script></td></tr>
<tr><td><asp:Label id="Label2" runat="server">参考答案：</asp:Label></td><td><asp:TextBox id="txtOKAnswerJ" runat="server" TextMode="MultiLine" Rows="5" Columns="70" /></td></tr>
<tr><td></td><td><asp:Label id="Label3" runat="server">（综合题由多个小题组成）</asp:Label></td></tr>
</table></asp:Panel>
</td></tr>
<tr><td><asp:Label id="labOKMemoTip" runat="server">答案说明：</asp:Label></td><td><asp:TextBox id="txtOKMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="70" /></td></tr>
<tr><td><asp:Label id="labFileNameTip" runat="server">附件信息：</asp:Label></td><td><input type="file" name="RubricFile" size="40"> <asp:Label id="labFileName" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookFileName" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelFileName" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labVodFileTip" runat="server">音视频附件：</asp:Label></td><td><input type="file" name="VodFile" size="40"> <asp:Label id="labVodFile" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookVodFile" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelVodFile" runat="server" Visible="False">删除音视频</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labIsCheckTip" runat="server">是否审核：</asp:Label></td><td><asp:RadioButtonList id="RBLIsCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="No">已审核</asp:ListItem>
<asp:ListItem Value="Yes" Selected="True">未审核</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labIsShareTip" runat="server">是否共享：</asp:Label></td><td><asp:RadioButtonList id="RBLIsShare" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A" Selected="True">共享</asp:ListItem>
<asp:ListItem Value="B">不共享</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="保存" /> <asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
