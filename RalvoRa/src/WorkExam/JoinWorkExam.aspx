<%@ Page language="c#" Codebehind="JoinWorkExam.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.WorkExam.JoinWorkExam" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>参加测评</title>
<script type="text/javascript">
function Cmd(c){document.getElementById('txtHideComm').value=c;document.forms[0].submit();}
function EndExam(){if(confirm('确定要提交测评吗？'))Cmd('EndExam');}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td align="center"><h3><asp:Label id="labExamName" runat="server"></asp:Label></h3></td></tr><tr><td><asp:Label id="labATitle" runat="server"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:RadioButtonList id="RBLAData" runat="server" RepeatDirection="Vertical"></asp:RadioButtonList><asp:Label id="labAOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td align="center"><input type="button" value="提交测评" onclick="EndExam()"> <a href="FrmMyWorkExamList.aspx">返回</a></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
</table>
</form>
</body>
</html>
