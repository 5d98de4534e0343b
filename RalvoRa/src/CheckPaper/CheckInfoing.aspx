<%@ Page language="c#" Codebehind="CheckInfoing.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.CheckPaper.CheckInfoing" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>批改试卷</title>
<script type="text/javascript">
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'ShowVodInfo', 'width=420,height=380,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" border="0" cellpadding="4" width="95%">
<tr><td align="center"><b><asp:Label id="labExamName" runat="server" /></b></td></tr>
<tr><td align="center"><asp:Label id="labSubjectTip" runat="server">考试科目：</asp:Label><asp:Label id="labSubject" runat="server" />
&nbsp;<asp:Label id="labFenTip" runat="server">试卷总分：</asp:Label><asp:Label id="labFen" runat="server" />
&nbsp;<asp:Label id="labTimeTip" runat="server">考试时间（分钟）：</asp:Label><asp:Label id="labTime" runat="server" />
&nbsp;已批改得分：<asp:Label id="labCheckFen" runat="server">0</asp:Label>
<span style="display:none"><asp:Label id="labDistFen" runat="server" /><asp:Label id="labFFen" runat="server" /></span></td></tr>
<tr><td>
<asp:Label id="labDTitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridD" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' /><br>参考答案：<asp:Label id="labOKDAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' />
<br>考生答案：<asp:Label id="labDUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtDFen" runat="server" Width="50" />（满分<asp:Label id="labDFen" runat="server" />分）
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labETitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridE" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' /><br>参考答案：<asp:Label id="labOKEAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' />
<br>考生答案：<asp:Label id="labEUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtEFen" runat="server" Width="50" />（满分<asp:Label id="labEFen" runat="server" />分）&nbsp;加减分：<asp:DropDownList id="DDLUserEFen" runat="server"><asp:ListItem Value="+">+</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem></asp:DropDownList><asp:TextBox id="txtUserEFen" runat="server" Width="40" Text="0" />
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labFTitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridF" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' />
<br>考生答案：<asp:Label id="labFUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtFFen" runat="server" Width="50" />（满分<asp:Label id="labFFen" runat="server" />分）
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labGTitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridG" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' /><br>参考答案：<asp:Label id="labOKGAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' />
<br>考生答案：<asp:Label id="labGUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtGFen" runat="server" Width="50" />（满分<asp:Label id="labGFen" runat="server" />分）&nbsp;加减分：<asp:DropDownList id="DDLUserGFen" runat="server"><asp:ListItem Value="+">+</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem></asp:DropDownList><asp:TextBox id="txtUserGFen" runat="server" Width="40" Text="0" />
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labHTitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridH" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' /><br>参考答案：<asp:Label id="labOKHAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' />
<br>考生答案：<asp:Label id="labHUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtHFen" runat="server" Width="50" />（满分<asp:Label id="labHFen" runat="server" />分）&nbsp;加减分：<asp:DropDownList id="DDLUserHFen" runat="server"><asp:ListItem Value="+">+</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem></asp:DropDownList><asp:TextBox id="txtUserHFen" runat="server" Width="40" Text="0" />
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labITitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridI" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labIDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labIFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labIVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' /><asp:Label id="labIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OptionAnswer") %>' /><br>参考答案：<asp:Label id="labOKIAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' />
<br>考生答案：<asp:Label id="labIUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtIFen" runat="server" Width="50" />（满分<asp:Label id="labIFen" runat="server" />分）
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Label id="labJTitle" runat="server" Visible="False" />
<asp:DataGrid id="DataGridJ" runat="server" AutoGenerateColumns="False" ShowHeader="False" Visible="False" Width="100%" BorderWidth="0">
<Columns><asp:TemplateColumn><ItemTemplate>
<asp:Label id="labJDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>' /><asp:Label id="labJFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>' /><asp:Label id="labJVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>' />
<br>考生答案：<asp:Label id="labJUserAnswer" runat="server" />
<br>得分：<asp:TextBox id="txtJFen" runat="server" Width="50" />（满分<asp:Label id="labJFen" runat="server" />分）
<hr>
</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>

</td></tr>
<tr><td align="center">
<asp:ImageButton id="ImgButDefault" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="提交批改" />
<asp:ImageButton id="ImgReturn" runat="server" ImageUrl="../image/button/butReturn.gif" AlternateText="返回" />
</td></tr>
</table>
</form>
</body>
</html>
