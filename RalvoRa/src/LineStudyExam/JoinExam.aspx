<%@ Page language="c#" Codebehind="JoinExam.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.JoinExam" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试现场</title>
<script type="text/javascript">
function ShowVodInfo(f){window.open('../FrmVodInfo.aspx?FileName='+f,'VodInfo','width=420,height=380,resizable=yes');}
function SetTipRubricID(lab,n){var o=document.getElementById(lab);if(o){o.innerHTML=n;}}

function Cmd(c){try{sessionStorage.setItem('examScroll',window.pageYOffset||0);}catch(e){}document.getElementById('txtHideComm').value=c;document.forms[0].submit();}
window.onload=function(){try{var y=sessionStorage.getItem('examScroll');if(y){window.scrollTo(0,+y);sessionStorage.removeItem('examScroll');}}catch(e){}};
function EndExam(){if(confirm('确定要交卷吗？交卷后不能再修改答案！'))Cmd('EndExam');}
function secOf(s){var p=s.split(':');return (+p[0])*3600+(+p[1])*60+(+(p[2]||0));}
var autoCount=0;
function Tick(){var e=document.getElementById('EndTime'),s=document.getElementById('StartTime');if(!e||e.value=='')return;
 var n=new Date();var now=n.getHours()*3600+n.getMinutes()*60+n.getSeconds();var end=secOf(e.value);
 if(s&&s.value!=''&&end<secOf(s.value))end+=86400; if(now<secOf(s.value||'0:0:0')-60)now+=86400;
 var left=end-now;var o=document.getElementById('ShowTime');
 if(left<=0){if(o)o.innerHTML='0:00';clearInterval(tmr);alert('考试时间到，系统自动交卷！');Cmd('EndExam');return;}
 if(o)o.innerHTML=Math.floor(left/60)+':'+('0'+left%60).slice(-2);
 var r=document.getElementById('RndSaveTime');if(r&&+r.value>0){autoCount++;if(autoCount>=+r.value){autoCount=0;Cmd('AutoSaveExam');}}
}
var tmr=setInterval(Tick,1000);

</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table width="100%" border="0" cellpadding="3">
<tr><td width="120" valign="top" rowspan="2"><asp:Image id="ImageUser" runat="server" ImageUrl=""></asp:Image><br><asp:Label id="labShowUserCode" runat="server">考号：</asp:Label><br><asp:Label id="labShowUserName" runat="server">姓名：</asp:Label><br><asp:Label id="labShowUserSex" runat="server">性别：</asp:Label><br><asp:Label id="labShowDeptName" runat="server">单位：</asp:Label></td>
<td align="center"><h3><asp:Label id="labExamName" runat="server"></asp:Label></h3><asp:Label id="labPaperStatus" runat="server" Visible="False"></asp:Label>
<asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label><asp:Label id="labSubject" runat="server"></asp:Label>&nbsp;&nbsp;<asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label><asp:Label id="labFen" runat="server"></asp:Label>&nbsp;&nbsp;<asp:Label id="labTimeTip" runat="server">考试时间：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label>分钟&nbsp;&nbsp;剩余时间：<b><span id="ShowTime"></span></b></td></tr>
<tr><td align="center">
<input type="button" value="检查未答题" onclick="Cmd('CheckExam')"> <input type="button" value="保存答案" onclick="Cmd('SaveExam')"> <input type="button" value="交　卷" onclick="EndExam()">
<br><asp:Label id="labRubricTypeFind" runat="server"></asp:Label> <asp:Label id="labCheckRubricInfo" runat="server"></asp:Label></td></tr>
<tr><td valign="top" style="font-size:12px">答题卡：<br><asp:Label id="labRubricListAID" runat="server"></asp:Label><br><asp:Label id="labRubricListBID" runat="server"></asp:Label><br><asp:Label id="labRubricListCID" runat="server"></asp:Label><asp:Label id="labRubricListDID" runat="server"></asp:Label><br><asp:Label id="labRubricListEID" runat="server"></asp:Label><br><asp:Label id="labRubricListFID" runat="server"></asp:Label><br><asp:Label id="labRubricListGID" runat="server"></asp:Label><br><asp:Label id="labRubricListHID" runat="server"></asp:Label><br><asp:Label id="labRubricListIID" runat="server"></asp:Label><br><asp:Label id="labRubricListJID" runat="server"></asp:Label></td>
<td valign="top">
<asp:Label id="labATitle" runat="server" Visible="False"></asp:Label><asp:Label id="labAFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLAData" runat="server" RepeatDirection="Vertical"></asp:RadioButtonList><asp:Label id="labAOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labAOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labBTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labBFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridB" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labBDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labBFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labBVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:CheckBoxList id="CBLBData" runat="server" RepeatDirection="Vertical" ClientIDMode="AutoID"></asp:CheckBoxList><asp:Label id="labBOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labBOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labCTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labCFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridC" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labCDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labCFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labCVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLCData" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Y">正确</asp:ListItem><asp:ListItem Value="N">错误</asp:ListItem></asp:RadioButtonList><asp:Label id="labCOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labCOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labDTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labDFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridD" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtDAnswerA" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerB" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerC" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerD" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerE" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerF" runat="server" Width="120"></asp:TextBox><asp:Label id="labDOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labDOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labETitle" runat="server" Visible="False"></asp:Label><asp:Label id="labEFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridE" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtEAnswer" runat="server" TextMode="MultiLine" Rows="5" Columns="80"></asp:TextBox><asp:Label id="labEOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labEOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labFTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labFFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridF" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtFAnswer" runat="server" TextMode="MultiLine" Rows="8" Columns="80"></asp:TextBox><asp:Label id="labFOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labFOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labGTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labGFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridG" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtGAnswer" runat="server" TextMode="MultiLine" Rows="6" Columns="80"></asp:TextBox><asp:Label id="labGOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labGOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labHTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labHFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridH" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtHAnswer" runat="server" TextMode="MultiLine" Rows="6" Columns="80"></asp:TextBox><asp:Label id="labHOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labHOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labITitle" runat="server" Visible="False"></asp:Label><asp:Label id="labIFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridI" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labIDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labIFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labIVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OptionAnswer") %>'></asp:Label> 上传答案文件：<input type="file" name="IFile"> <asp:Label id="labIWriteAnswer" runat="server"></asp:Label><asp:Label id="labIOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labIOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<asp:Label id="labJTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labJFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridJ" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labJDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labJFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labJVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtJAnswer" runat="server" TextMode="MultiLine" Rows="6" Columns="80"></asp:TextBox><asp:Label id="labJOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labJOKLook" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
<p align="center"><input type="button" value="交　卷" onclick="EndExam()"></p></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
<tr><td><input type="hidden" id="RndSaveTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideFocusCmd" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideFocusX" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideFocus" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtJRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtARubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtBRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtDRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtERubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtFRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtGRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHRubricListID" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtIRubricListID" runat="server"></td></tr>
</table>
</form>
</body>
</html>
