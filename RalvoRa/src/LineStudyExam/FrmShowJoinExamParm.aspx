<%@ Page language="c#" Codebehind="FrmShowJoinExamParm.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.FrmShowJoinExamParm" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试信息</title>
<script type="text/javascript">

function secOf(s){var p=s.split(':');return (+p[0])*3600+(+p[1])*60+(+(p[2]||0));}
var ticks=0;
function Tick(){var e=document.getElementById('EndTime'),s=document.getElementById('StartTime');if(!e||e.value=='')return;
 var n=new Date();var now=n.getHours()*3600+n.getMinutes()*60+n.getSeconds();var end=secOf(e.value);
 if(end<secOf(s.value))end+=86400; var left=end-now;var o=document.getElementById('ShowTime');
 if(left<=0){clearInterval(tmr);if(o)o.innerHTML='0:00';alert('考试时间到，系统自动交卷！');var f=parent.frames['RubricFrame'];if(f&&f.EndExamNow)f.EndExamNow();return;}
 if(o)o.innerHTML=Math.floor(left/60)+':'+('0'+left%60).slice(-2);
 if(++ticks>=60){ticks=0;document.forms[0].submit();}
}
var tmr=setInterval(Tick,1000);

</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="2"><tr><td>考号：<asp:Label id="labUserCode" runat="server"></asp:Label> 姓名：<asp:Label id="labShowUserName" runat="server"></asp:Label> 性别：<asp:Label id="labShowUserSex" runat="server"></asp:Label> 单位：<asp:Label id="labShowDeptName" runat="server"></asp:Label></td></tr><tr><td><b><asp:Label id="labExamName" runat="server"></asp:Label></b> <asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label><asp:Label id="labSubject" runat="server"></asp:Label> <asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label><asp:Label id="labFen" runat="server"></asp:Label> <asp:Label id="labTimeTip" runat="server">考试时间：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label>分钟 剩余时间：<b><span id="ShowTime"></span></b></td></tr></table>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
</table>
</form>
</body>
</html>
