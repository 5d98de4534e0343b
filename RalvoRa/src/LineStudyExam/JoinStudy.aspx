<%@ Page language="c#" Codebehind="JoinStudy.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.JoinStudy" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线练习</title>
<script type="text/javascript">
function ShowVodInfo(f){window.open('../FrmVodInfo.aspx?FileName='+f,'VodInfo','width=420,height=380,resizable=yes');}
function Cmd(c){document.getElementById('txtHideComm').value=c;document.forms[0].submit();}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3"><tr><td align="center"><h3><asp:Label id="labExamName" runat="server"></asp:Label></h3></td></tr><tr><td><asp:Label id="labATitle" runat="server" Visible="False"></asp:Label><asp:Label id="labAFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridA" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labAID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labADataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labAFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labAVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLAData" runat="server" RepeatDirection="Vertical"></asp:RadioButtonList><asp:Label id="labAOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labAOKAnswerTip" runat="server"></asp:Label><asp:Image id="ImgOKAnswerS" runat="server" Visible="False"></asp:Image></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labBTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labBFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridB" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labBID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labBDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labBFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labBVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:CheckBoxList id="CBLBData" runat="server" RepeatDirection="Vertical" ClientIDMode="AutoID"></asp:CheckBoxList><asp:Label id="labBOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labBOKAnswerTip" runat="server"></asp:Label><asp:Image id="ImgOKAnswerD" runat="server" Visible="False"></asp:Image></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labCTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labCFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridC" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labCID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labCDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labCFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labCVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:RadioButtonList id="RBLCData" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Y">正确</asp:ListItem><asp:ListItem Value="N">错误</asp:ListItem></asp:RadioButtonList><asp:Label id="labCOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labCOKAnswerTip" runat="server"></asp:Label><asp:Image id="ImgOKAnswerB" runat="server" Visible="False"></asp:Image></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labDTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labDFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridD" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labDID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labDDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labDFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labDVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><asp:TextBox id="txtDAnswerA" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerB" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerC" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerD" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerE" runat="server" Width="120"></asp:TextBox> <asp:TextBox id="txtDAnswerF" runat="server" Width="120"></asp:TextBox><asp:Label id="labDOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label><asp:Label id="labDOKAnswerTip" runat="server"></asp:Label><asp:Image id="ImgOKAnswerF" runat="server" Visible="False"></asp:Image></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labETitle" runat="server" Visible="False"></asp:Label><asp:Label id="labEFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridE" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labEID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labEDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labEFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labEVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtEAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labEOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labFTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labFFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridF" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labFID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labFDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labFFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labFVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtFAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labFOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labGTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labGFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridG" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labGID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labGDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labGFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labGVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtGAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labGOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid><asp:Label id="labHTitle" runat="server" Visible="False"></asp:Label><asp:Label id="labHFen" runat="server" Visible="False"></asp:Label><asp:DataGrid id="DataGridH" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3" Visible="False" ShowHeader="False">
 <Columns>
  <asp:TemplateColumn HeaderText=""><ItemTemplate><asp:Label id="labHID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>' Visible="False"></asp:Label><asp:Label id="labHDataTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricTitle") %>'></asp:Label><asp:Label id="labHFileName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"RubricFileName") %>'></asp:Label><asp:Label id="labHVodFile" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"VodFileName") %>'></asp:Label><br><FCKeditorV2:FCKeditor id="txtHAnswer" runat="server"></FCKeditorV2:FCKeditor><asp:Label id="labHOKAnswer" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"OKAnswer") %>' Visible="False"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr></table><p align="center"><input type="button" value="提交答案" onclick="Cmd('EndExam')"></p>
<table border="0" cellpadding="3" width="100%">
<tr><td><input type="hidden" id="StartTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="EndTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="SumTime" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideComm" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtHideEnter" runat="server"></td></tr>
<tr><td><input type="hidden" id="txtCheckID" runat="server" value="-1"></td></tr>
<tr><td><asp:Label id="labWriteSY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteBY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteSY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteBY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteFY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteFY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteDY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteDY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteCY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteCY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteAY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteAY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteTY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteTY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labCountWriteANY" runat="server" Visible="False"></asp:Label></td></tr>
<tr><td><asp:Label id="labWriteANY" runat="server" Visible="False"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
