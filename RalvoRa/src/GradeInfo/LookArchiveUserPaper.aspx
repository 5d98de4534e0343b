<%@ Page language="c#" Codebehind="LookArchiveUserPaper.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.GradeInfo.LookArchiveUserPaper" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>查看归档试卷</title>
<script type="text/javascript">
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'VodInfo', 'width=420,height=380,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3">
<tr><td><asp:Label id="labExamName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label></td></tr>
<tr><td><asp:Label id="labSubject" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label></td></tr>
<tr><td><asp:Label id="labFen" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labTimeTip" runat="server">考试时间：</asp:Label></td></tr>
<tr><td><asp:Label id="labTime" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountFen" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labATitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridA" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labChooseDataA" runat="server"></asp:Label><br><asp:Label id="labAUserAnswer" runat="server"></asp:Label><br><asp:Label id="labAUserFen" runat="server"></asp:Label><br><asp:Label id="labAOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labBTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridB" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labBDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labBVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labBFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labChooseDataB" runat="server"></asp:Label><br><asp:Label id="labOKBAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br><asp:Label id="labBUserAnswer" runat="server"></asp:Label><br><asp:Label id="labBUserFen" runat="server"></asp:Label><br><asp:Label id="labBOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labCTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridC" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labCDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labCFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labCVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labChooseDataC" runat="server"></asp:Label><br><asp:Label id="labOKCAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br><asp:Label id="labCUserAnswer" runat="server"></asp:Label><br><asp:Label id="labCUserFen" runat="server"></asp:Label><br><asp:Label id="labCOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labDTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridD" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labDOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br><asp:Label id="labOKDAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br><asp:Label id="labDUserAnswer" runat="server"></asp:Label><br><asp:Label id="labDUserFen" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labETitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridE" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labEUserAnswer" runat="server"></asp:Label><br><asp:Label id="labEUserFen" runat="server"></asp:Label><br><asp:Label id="labEOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labFTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridF" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labFUserAnswer" runat="server"></asp:Label><br><asp:Label id="labFUserFen" runat="server"></asp:Label><br><asp:Label id="labFOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labGTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridG" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labGUserAnswer" runat="server"></asp:Label><br><asp:Label id="labGUserFen" runat="server"></asp:Label><br><asp:Label id="labGOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labHTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridH" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labHUserAnswer" runat="server"></asp:Label><br><asp:Label id="labHUserFen" runat="server"></asp:Label><br><asp:Label id="labHOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labITitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridI" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labIDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labIFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labIVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OptionAnswer") %>'></asp:Label><br><asp:Label id="labOKIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>'></asp:Label><br><asp:Label id="labIOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label><br><asp:Label id="labIUserAnswer" runat="server"></asp:Label><br><asp:Label id="labIUserFen" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
<tr><td><asp:Label id="labJTitle" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:DataGrid id="DataGridJ" runat="server" Visible="False" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="0" ShowHeader="False">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="labJDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><br><asp:Label id="labJFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><br><asp:Label id="labJVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:Label id="labJUserAnswer" runat="server"></asp:Label><br><asp:Label id="labJUserFen" runat="server"></asp:Label><br><asp:Label id="labJOKMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKMemo") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr>
</table>
</form>
</body>
</html>
