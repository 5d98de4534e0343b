<%@ Page language="c#" Codebehind="JoinRacing.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RacingInfo.JoinRacing" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>竞赛现场</title>
<script type="text/javascript">
function ShowVodInfo(f){window.open('../FrmVodInfo.aspx?FileName='+f,'VodInfo','width=420,height=380,resizable=yes');}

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
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td align="center"><b>知识竞赛</b> <asp:Label id="labSubjectTip" runat="server">竞赛科目：</asp:Label><asp:Label id="labSubject" runat="server"></asp:Label> <asp:Label id="labLevelTip" runat="server">竞赛级别：</asp:Label><asp:Label id="labLevel" runat="server"></asp:Label> <asp:Label id="labTimeTip" runat="server">竞赛时间：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label>分钟 剩余时间：<b><span id="ShowTime"></span></b></td></tr><tr><td><asp:Label id="labCheckRubricInfo" runat="server"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labRubricType" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricType") %>' Visible="False"></asp:Label><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLAData" runat="server" RepeatDirection="Vertical"></asp:RadioButtonList><asp:CheckBoxList id="CBLAData" runat="server" RepeatDirection="Vertical" ClientIDMode="AutoID"></asp:CheckBoxList><asp:Label id="labAOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td align="center"><input type="button" value="检查未答题" onclick="Cmd('CheckExam')"> <input type="button" value="交　卷" onclick="EndExam()"></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><asp:Label id="labPaperStatus" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><asp:Label id="labRacingName" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
</table>
</form>
</body>
</html>
