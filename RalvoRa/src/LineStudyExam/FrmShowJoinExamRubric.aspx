<%@ Page language="c#" Codebehind="FrmShowJoinExamRubric.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.FrmShowJoinExamRubric" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>逐题考试</title>
<script type="text/javascript">
function ShowVodInfo(f){window.open('../FrmVodInfo.aspx?FileName='+f,'VodInfo','width=420,height=380,resizable=yes');}

function Go(sub){document.getElementById('txtSubPaper').value=sub;document.forms[0].submit();}
function SetRubricID(n){document.getElementById('txtSubPaper').value='0';document.getElementById('txtRubricSortID').value=n;document.forms[0].submit();}
function EndExamNow(){document.getElementById('txtHideComm').value='EndExam';Go('1');}
function EndExam(){if(confirm('确定要提交试卷吗？提交后不能再修改答案！'))EndExamNow();}

</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table width="100%" cellpadding="3"><tr><td><asp:Label id="labTitle" runat="server"></asp:Label> <asp:Label id="labFen" runat="server"></asp:Label> <asp:Label id="labRecored" runat="server"></asp:Label></td></tr><tr><td><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labRubricType" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricType") %>' Visible="False"></asp:Label><asp:Label id="labOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labRubricID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labLoreName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"LoreName") %>' Visible="False"></asp:Label><asp:Label id="labDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLData" runat="server" Visible="False"></asp:RadioButtonList><asp:CheckBoxList id="CBLData" runat="server" Visible="False" ClientIDMode="AutoID"></asp:CheckBoxList><asp:TextBox id="txtDAnswerA" runat="server" Width="120" Visible="False"></asp:TextBox> <asp:TextBox id="txtDAnswerB" runat="server" Width="120" Visible="False"></asp:TextBox> <asp:TextBox id="txtDAnswerC" runat="server" Width="120" Visible="False"></asp:TextBox> <asp:TextBox id="txtDAnswerD" runat="server" Width="120" Visible="False"></asp:TextBox> <asp:TextBox id="txtDAnswerE" runat="server" Width="120" Visible="False"></asp:TextBox> <asp:TextBox id="txtDAnswerF" runat="server" Width="120" Visible="False"></asp:TextBox><asp:TextBox id="txtAnswer" runat="server" TextMode="MultiLine" Rows="8" Columns="80"></asp:TextBox><input type="file" id="UPFile" runat="server"><asp:Label id="labUPFile" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td align="center"><input type="button" value="下一题" onclick="Go('1')"> <input type="button" value="标记疑问，下一题" onclick="Go('2')"> <input type="button" value="提交试卷" onclick="EndExam()"></td></tr><tr><td>试题列表：<asp:Label id="labRubricListID" runat="server"></asp:Label> <asp:Label id="labError" runat="server"></asp:Label></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="txtRubricSortID" runat="server" value="0"></td></tr>
<tr><td><input type="hidden" id="txtErrorID" runat="server"></td></tr>
<tr><td><input type="hidden" id="ExamUserCode" runat="server"></td></tr>
<tr><td><asp:Label id="labPaperFlag" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><asp:Label id="labPerRubricType" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labRubricSortID" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="txtBSubmit" runat="server" value="2"></td></tr>
<tr><td><input type="hidden" id="txtSubPaper" runat="server" value="1"></td></tr>
</table>
</form>
</body>
</html>
