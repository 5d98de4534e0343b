<%@ Page language="c#" Codebehind="JoinExam.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.JoinExam" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字考核现场</title>
<script type="text/javascript">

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

function WriteDocOK(){var t=document.getElementById('txtWriteDoc');var o=document.getElementById('ShowCount');if(o)o.innerHTML=t.value.length;}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td><asp:Label id="labSubjectTip" runat="server">考生：</asp:Label><asp:Label id="labUserCode" runat="server"></asp:Label> <asp:Label id="labUserName" runat="server"></asp:Label> <asp:Label id="labLevelTip" runat="server"></asp:Label> <asp:Label id="Label1" runat="server">岗位：</asp:Label><asp:Label id="labWorker" runat="server"></asp:Label> <asp:Label id="Label3" runat="server">年龄：</asp:Label><asp:Label id="labAgeInfo" runat="server"></asp:Label> <asp:Label id="labTimeTip" runat="server">考试时间(分)：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label> 剩余时间：<b><span id="ShowTime"></span></b> 已输入：<span id="ShowCount">0</span>字</td></tr><tr><td><asp:Panel id="PanelShow" runat="server"></asp:Panel></td></tr><tr><td>请在下面输入上面的文字：<br><asp:TextBox id="txtWriteDoc" runat="server" TextMode="MultiLine" Rows="8" Columns="90" onkeyup="WriteDocOK()" onpaste="return false"></asp:TextBox></td></tr><tr><td align="center"><input type="button" value="交　卷" onclick="EndExam()"></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><asp:Label id="labRacingName" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
<tr><td><asp:Label id="labDoc" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labR" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labW" runat="server" Visible="False"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
