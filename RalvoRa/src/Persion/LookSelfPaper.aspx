<%@ Page language="c#" Codebehind="LookSelfPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.Persion.LookSelfPaper" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>查看试卷</title>
<style type="text/css">
body, td { font-size: 12px; }
</style>
<script type="text/javascript">
function ShowVodInfo(file) {
  window.open('../FrmVodInfo.aspx?VodFile=' + encodeURIComponent(file), 'ShowVodInfo', 'width=520,height=460,toolbar=no,menubar=no,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="0" cellpadding="3" cellspacing="0">
<tr><td align="center"><font size="4"><b><asp:Label id="labExamName" runat="server"></asp:Label></b></font></td></tr>
<tr><td align="center"><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label><asp:Label id="labSubject" runat="server"></asp:Label>
&nbsp;&nbsp;<asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label><asp:Label id="labFen" runat="server"></asp:Label>
&nbsp;&nbsp;<asp:Label id="labTimeTip" runat="server">考试时间：</asp:Label><asp:Label id="labTime" runat="server"></asp:Label>分钟
&nbsp;&nbsp;得分：<font color="red"><asp:Label id="labCountFen" runat="server"></asp:Label></font></td></tr>
<tr><td align="center"><asp:RadioButtonList id="RBLShow" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0" Selected="True">全部试题</asp:ListItem><asp:ListItem Value="1">得分试题</asp:ListItem><asp:ListItem Value="2">零分试题</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="labATitle" runat="server" Visible="False">单选题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>
<asp:Label id="labChooseDataA" runat="server"></asp:Label><br>
<asp:Label id="labAUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKAAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labAOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labAUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labBTitle" runat="server" Visible="False">多选题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridB" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labBDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labBFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labBVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>
<asp:Label id="labChooseDataB" runat="server"></asp:Label><br>
<asp:Label id="labBUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKBAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labBOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labBUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labCTitle" runat="server" Visible="False">判断题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridC" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labCDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labCFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labCVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>
<asp:Label id="labChooseDataC" runat="server"></asp:Label><br>
<asp:Label id="labCUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKCAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labCOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labCUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labDTitle" runat="server" Visible="False">填空题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridD" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labDUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKDAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labDOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labDUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labETitle" runat="server" Visible="False">简答题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridE" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labEUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKEAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labEOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labEUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labFTitle" runat="server" Visible="False">作文题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridF" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labFUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKFAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labFOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labFUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labGTitle" runat="server" Visible="False">论述题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridG" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labGUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKGAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labGOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labGUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labHTitle" runat="server" Visible="False">分析题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridH" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labHUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKHAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labHOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labHUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labITitle" runat="server" Visible="False">操作题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridI" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labIDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labIFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labIVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>
<asp:Label id="labIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OptionAnswer") %>'></asp:Label><br>
<asp:Label id="labIUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labIOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labIUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td><asp:Label id="labJTitle" runat="server" Visible="False">综合题</asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridJ" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0" CellPadding="2">
<Columns>
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="labJDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label>
<asp:Label id="labJFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label>
<asp:Label id="labJVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br>

<asp:Label id="labJUserAnswer" runat="server"></asp:Label><br>
<asp:Label id="labOKJAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br>
<asp:Label id="labJOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br>
<asp:Label id="labJUserFen" runat="server"></asp:Label>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="center"><a href="#" onclick="window.close();return false;">关闭</a></td></tr>
</table>
</form>
</body>
</html>
