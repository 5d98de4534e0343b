<%@ Page language="c#" Codebehind="EditTempInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.PaperInfo.EditTempInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>试卷模板</title>
<script type="text/javascript">

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="95%" border="0" cellpadding="3" align="center">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">试卷模板信息</asp:Label></b></td></tr>
<tr><td align="right"><asp:Label id="labTempNameTip" runat="server">模板名称：</asp:Label></td><td><asp:TextBox id="txtTempName" runat="server" Width="250"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labDiffcultyTip" runat="server">难易程度：</asp:Label></td><td><asp:DropDownList id="DDLDiffculty" runat="server">
<asp:ListItem Value="A">难</asp:ListItem><asp:ListItem Value="B">较难</asp:ListItem><asp:ListItem Value="C" Selected="True">中等</asp:ListItem><asp:ListItem Value="D">较易</asp:ListItem><asp:ListItem Value="E">容易</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td align="right"><asp:Label id="labPaperSumFen" runat="server">试卷总分：</asp:Label></td><td><asp:TextBox id="txtPaperSumFen" runat="server" Width="60"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labExamTimeTip" runat="server">考试时长：</asp:Label></td><td><asp:TextBox id="txtExamTime" runat="server" Width="60"></asp:TextBox><asp:Label id="labExamTimeFen" runat="server">分钟</asp:Label></td></tr>
<tr><td colspan="2"><asp:Label id="labPaperRubric" runat="server">试卷题型分布：</asp:Label></td></tr>

<tr><td align="right"><asp:Label id="labRubricATip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricASum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricASumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricAFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricAFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricAMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricBTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricBSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricBSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricBFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricBFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricBMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricCTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricCSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricCSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricCFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricCFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricCMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricDTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricDSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricDSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricDFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricDFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricDMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricETip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricESum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricESumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricEFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricEFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricEMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricFTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricFSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricFSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricFFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricFFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricFMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricGTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricGSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricGSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricGFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricGFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricGMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricHTip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricHSum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricHSumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricHFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricHFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricHMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td align="right"><asp:Label id="labRubricITip" runat="server"></asp:Label></td><td><asp:TextBox id="txtRubricISum" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricISumTip" runat="server">题</asp:Label> 每题<asp:TextBox id="txtRubricIFen" runat="server" Width="50">0</asp:TextBox><asp:Label id="labRubricIFenTip" runat="server">分</asp:Label> 说明<asp:TextBox id="txtRubricIMemo" runat="server" Width="200"></asp:TextBox></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgDefault" runat="server" ImageUrl="../image/Button/butSave.gif" AlternateText="保存" Width="16" Height="16" BorderWidth="1" /><label for="ImgDefault">保存</label>
<asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/Button/butClose.gif" AlternateText="关闭" Width="16" Height="16" BorderWidth="1" OnClientClick="window.close();return false;" /><label for="ImgButClose">关闭</label></td></tr>
</table>
</form>
</body>
</html>
