<%@ Page language="c#" Codebehind="ManagSetSys.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ManagSetSys" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统参数设置</title>
<style type="text/css">.hid{display:none}</style>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="0" cellspacing="0"><tr>
<td><a href="ManagTime.aspx"><asp:Image id="ImgManagTime" runat="server" ImageUrl="../image/Head/SetNotTimeA.gif" AlternateText="禁止时间" Width="80" Height="22" /></a></td>
<td><a href="ManagIP.aspx"><asp:Image id="ImgManagIP" runat="server" ImageUrl="../image/Head/SetNotIPA.gif" AlternateText="限制IP" Width="80" Height="22" /></a></td>
<td><a href="ManagExamWarn.aspx"><asp:Image id="ImgExamWarn" runat="server" ImageUrl="../image/Head/ExamWarinInfoA.gif" AlternateText="考试须知" Width="80" Height="22" /></a></td>
<td><a href="ManagRubricType.aspx"><asp:Image id="RubicTypeDim" runat="server" ImageUrl="../image/Head/RubicTypeDimA.gif" AlternateText="题型名称" Width="80" Height="22" /></a></td>
<td><a href="SysLogInfo.aspx"><asp:Image id="ImgSysLog" runat="server" ImageUrl="../image/Head/SysLogA.gif" AlternateText="系统日志" Width="80" Height="22" /></a></td>
<td><a href="ManagSetSys.aspx"><asp:Image id="ImgSetSys" runat="server" ImageUrl="../image/Head/SetSysB.gif" AlternateText="系统参数" Width="80" Height="22" /></a></td>
<td><a href="ManagLogo.aspx?Flag=T"><asp:Image id="ImgManagLogo" runat="server" ImageUrl="../image/Head/ManagLogoA.gif" AlternateText="单位徽标" Width="80" Height="22" /></a></td>
</tr></table>
<table border="0" cellpadding="3">
<tr><td colspan="2"><b>系统参数设置</b></td></tr>
<tr><td><asp:Label id="labTestPaper" runat="server">允许考生自测试卷：</asp:Label></td><td><asp:RadioButtonList id="RBLTestPaper" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labJSSet" runat="server">显示考试竞赛模块：</asp:Label></td><td><asp:RadioButtonList id="RBLJSSet" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">显示</asp:ListItem><asp:ListItem Value="N">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labDaZi" runat="server">显示汉字打字模块：</asp:Label></td><td><asp:RadioButtonList id="RBLDaZi" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">显示</asp:ListItem><asp:ListItem Value="N">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labDRubric" runat="server">填空题人工批改：</asp:Label></td><td><asp:RadioButtonList id="RBLDRubric" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label1" runat="server">成绩查询包含自测考试：</asp:Label></td><td><asp:RadioButtonList id="RBLLookTestExam" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labCRubric" runat="server">多选题答案区分顺序：</asp:Label></td><td><asp:RadioButtonList id="RBLCRubric" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label2" runat="server">成绩排名包含模拟考试：</asp:Label></td><td><asp:RadioButtonList id="RBLGradeSort" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label3" runat="server">考生可查看成绩：</asp:Label></td><td><asp:RadioButtonList id="RBLGradeLook" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label4" runat="server">允许设置补考：</asp:Label></td><td><asp:RadioButtonList id="RBLSetReExam" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label5" runat="server">练习每次抽取题数：</asp:Label></td><td><asp:TextBox id="txtRubricStudySum" runat="server" Width="60" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server">注册用户需要审核：</asp:Label></td><td><asp:RadioButtonList id="RBLRegCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label7" runat="server">补考人员范围：</asp:Label></td><td><asp:RadioButtonList id="RBLLastExam" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="A">考试不合格人员</asp:ListItem><asp:ListItem Value="B">重新参加考试</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label8" runat="server">综合题人工批改：</asp:Label></td><td><asp:RadioButtonList id="RBLJRubric" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label9" runat="server">考生可修改个人信息：</asp:Label></td><td><asp:RadioButtonList id="RBLStuEdit" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label10" runat="server">单选多选题型按答案个数判断：</asp:Label></td><td><asp:RadioButtonList id="RBLBRubricType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label11" runat="server">成绩报表显示比例：</asp:Label></td><td><asp:RadioButtonList id="RBLGradeReport" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label12" runat="server">补考使用原试卷：</asp:Label></td><td><asp:RadioButtonList id="RBLRExamPaperType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="Label13" runat="server">成绩排名汇总显示：</asp:Label></td><td><asp:RadioButtonList id="RBLSumGradeSort" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="保存" /></td></tr>
<tr><td colspan="2"><b><asp:Label id="labExamBLoop" runat="server">默认成绩等级标准</asp:Label></b></td></tr>
<tr><td colspan="2">
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:BoundColumn DataField="ReuleName" HeaderText="等级名称" />
<asp:BoundColumn DataField="MinValue" HeaderText="最低分" ReadOnly="True" />
<asp:BoundColumn DataField="MaxValue" HeaderText="最高分" ReadOnly="True" />
<asp:BoundColumn DataField="StudyFen" HeaderText="学分" ReadOnly="True" />
<asp:EditCommandColumn HeaderText="编辑" EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:ButtonColumn HeaderText="删除" Text="删除" CommandName="Delete" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
