<%@ Page language="c#" Codebehind="LookSelfPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.LookSelfPaper" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>错题重做</title>
<script type="text/javascript">
function ShowVodInfo(f){window.open('../FrmVodInfo.aspx?FileName='+f,'VodInfo','width=420,height=380,resizable=yes');}
function Cmd(c){document.getElementById('txtHideComm').value=c;document.forms[0].submit();}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td align="center"><h3><asp:Label id="labExamName" runat="server"></asp:Label></h3><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label><asp:Label id="labSubject" runat="server"></asp:Label> <asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label><asp:Label id="labFen" runat="server"></asp:Label> <asp:Label id="labTimeTip" runat="server">考试时间：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label> <asp:Label id="labCheckRubricInfo" runat="server"></asp:Label></td></tr><tr><td><asp:Label id="labATitle" runat="server" Visible="False"></asp:Label><asp:Label id="labAFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLAData" runat="server" RepeatDirection="Vertical"></asp:RadioButtonList><asp:Label id="labAOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labBTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labBFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridB" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labBDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labBFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labBVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:CheckBoxList id="CBLBData" runat="server" RepeatDirection="Vertical" ClientIDMode="AutoID"></asp:CheckBoxList><asp:Label id="labBOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labCTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labCFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridC" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labCDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labCFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labCVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLCData" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Y">正确</asp:ListItem><asp:ListItem Value="N">错误</asp:ListItem></asp:RadioButtonList><asp:Label id="labCOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labDTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labDFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridD" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtDAnswerA" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerB" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerC" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerD" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerE" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerF" runat="server" Width="120"></asp:TextBox><asp:Label id="labDOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labETitle" runat="server" Visible="False"></asp:Label><asp:Label id="labEFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridE" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtEAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labEOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labFTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labFFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridF" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtFAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labFOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labGTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labGFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridG" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtGAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labGOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labHTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labHFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridH" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtHAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labHOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labITitle" runat="server" Visible="False"></asp:Label><asp:Label id="labIFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridI" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labIDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labIFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labIVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labIOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr></table><p align="center"><input type="button" value="检查未答题" onclick="Cmd('CheckExam')"> <input type="button" value="提交答案" onclick="Cmd('EndExam')"></p>
<table border="0" cellpadding="3" width="100%">
<tr><td><asp:Label id="labPaperStatus" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowSFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
<tr><td><asp:Label id="labTmpBFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpSFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpDFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpFFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpAFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpCFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpTFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpANFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labTmpOFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowDFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowBFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowFFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowAFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowCFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowTFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowANFen" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labNowOFen" runat="server" Visible="False"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
