<%@ Page language="c#" Codebehind="AddJoinMan.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.AddJoinMan" %>
<% Response.BufferOutput = true; /* the code-behind turns buffering off; unbuffered output is cut short under fastcgi-mono-server4 */ %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择参考人员</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" cellspacing="0"><tr>
<td><a href="RndAddPaper.aspx?ID=0"><asp:Image id="ImageRndPaper" runat="server" ImageUrl="../image/Head/RandPaperA.gif" AlternateText="随机组卷" />随机组卷</a></td>
<td><a href="CustomAddPaper.aspx?ID=0&amp;New=1"><asp:Image id="ImageCustomPaper" runat="server" ImageUrl="../image/Head/UserPaperA.gif" AlternateText="人工组卷" />人工组卷</a></td>
<td><a href="CheckPaperList.aspx"><asp:Image id="ImageCheckPaper" runat="server" ImageUrl="../image/Head/CheckPaperA.gif" AlternateText="试卷审核" />试卷审核</a></td>
<td><a href="ManagPaperList.aspx"><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/Head/ManagPaperA.gif" AlternateText="试卷管理" />试卷管理</a></td>
<td><a href="TemplPaperList.aspx"><asp:Image id="ImageTempletPaper" runat="server" ImageUrl="../image/Head/TempletPaperA.gif" AlternateText="试卷模板" />试卷模板</a></td>
<td><a href="FrmJoinExamUser.aspx"><asp:Image id="ImgRacingSet" runat="server" ImageUrl="../image/Head/JoinTempA.gif" AlternateText="参考人员模板" />参考人员模板</a></td>
</tr></table>

<table width="100%" border="0" cellpadding="3">
<tr><td colspan="3"><b><asp:Label id="labExamUserTip" runat="server">第三步：选择参加考试人员</asp:Label></b></td></tr>
<tr><td colspan="3"><asp:Label id="labChooseTip" runat="server">选择方式：</asp:Label><asp:RadioButtonList id="RBLChoose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="True">
<asp:ListItem Value="A" Selected="True">按部门选择</asp:ListItem><asp:ListItem Value="B">按用户组选择</asp:ListItem><asp:ListItem Value="C">按参考人员模板</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="3"><asp:Label id="labDeptTip" runat="server">部门：</asp:Label><asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:Label id="labUserGroupTip" runat="server">用户组：</asp:Label><asp:DropDownList id="DDLUserGroup" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:Label id="Label2" runat="server">参考人员模板：</asp:Label><asp:DropDownList id="DDLJoinTemp" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
<tr><td colspan="3"><asp:Label id="Label3" runat="server">时间范围：</asp:Label><asp:RadioButtonList id="RBLTimeType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A" Selected="True">注册时间</asp:ListItem><asp:ListItem Value="B">出生日期</asp:ListItem></asp:RadioButtonList>
<asp:TextBox id="txtStartDate" runat="server" Width="90"></asp:TextBox>--<asp:TextBox id="txtEndDate" runat="server" Width="90"></asp:TextBox>
<asp:Label id="labUserTip" runat="server">关键字：</asp:Label><asp:TextBox id="txtQuery" runat="server"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/Button/butQuery.gif" AlternateText="查询" Width="16" Height="16" BorderWidth="1" /><label for="ImgButQuery">查询</label></td></tr>
<tr><td width="45%"><asp:Label id="labSelectUserTip" runat="server">待选人员</asp:Label><br><asp:ListBox id="LBSelect" runat="server" Width="100%" Rows="15" SelectionMode="Multiple"></asp:ListBox></td>
<td width="10%" align="center"><asp:Button id="butAllSelect" runat="server" Text="&gt;&gt;"></asp:Button><br><asp:Button id="butOneSelect" runat="server" Text="&gt;"></asp:Button><br><asp:Button id="butOneDel" runat="server" Text="&lt;"></asp:Button><br><asp:Button id="butAllDel" runat="server" Text="&lt;&lt;"></asp:Button></td>
<td width="45%"><asp:Label id="labSelectedUserTip" runat="server">已选人员</asp:Label><br><asp:ListBox id="LBSelected" runat="server" Width="100%" Rows="15" SelectionMode="Multiple"></asp:ListBox></td></tr>
<tr><td colspan="3">生成试卷方式：<asp:RadioButtonList id="RBLExamType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="A">所有考生试题相同</asp:ListItem><asp:ListItem Value="B">试题相同顺序不同</asp:ListItem><asp:ListItem Value="C">每个考生随机抽题</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="3"><asp:Label id="labHandSetTip" runat="server">短信通知：</asp:Label><asp:CheckBox id="CBHandSet" runat="server" Text="发送手机短信通知考生"></asp:CheckBox>
<asp:Label id="Label1" runat="server">补录：</asp:Label><asp:CheckBox id="CBLastUse" runat="server" Text="允许补录参考人员"></asp:CheckBox></td></tr>
<tr><td colspan="3" align="center"><asp:ImageButton id="ImgBugNext" runat="server" ImageUrl="../image/Button/butFinish.gif" AlternateText="生成试卷" Width="16" Height="16" BorderWidth="1" /><label for="ImgBugNext">生成试卷</label></td></tr>
</table>
</form>
</body>
</html>
