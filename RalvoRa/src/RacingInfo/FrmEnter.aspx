<%@ Page language="c#" Codebehind="FrmEnter.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RacingInfo.FrmEnter" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>知识竞赛</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%"><tr><td><asp:Image id="ImgRacing" runat="server" ImageUrl="../image/BigImg/Head/RacingA.gif"></asp:Image> <b>知识竞赛</b> 竞赛科目：<asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr><tr><td><b><asp:Label id="labRacingInfoTip" runat="server">下一竞赛级别</asp:Label></b><asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
 <Columns>
  <asp:BoundColumn DataField="ID" HeaderText="编号" Visible="False"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingName" HeaderText="竞赛级别名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingNum" HeaderText="竞赛题目总数"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingOK" HeaderText="通过竞赛题数"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingTime" HeaderText="竞赛时间(分)"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="进入竞赛现场"><ItemTemplate><asp:Label id="labEnter" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
  <asp:BoundColumn DataField="RacingFen" HeaderText="级别积分"></asp:BoundColumn>
 </Columns>
</asp:DataGrid></td></tr><tr><td><b><asp:Label id="labRacingOrderTip" runat="server">竞赛排行榜</asp:Label></b> 单位：<asp:DropDownList id="DDLDept" runat="server" AutoPostBack="True"></asp:DropDownList><asp:DataGrid id="DatagridSort" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
 <Columns>
  <asp:BoundColumn DataField="UserCode" HeaderText="准考证号"></asp:BoundColumn>
  <asp:BoundColumn DataField="UserName" HeaderText="考生姓名"></asp:BoundColumn>
  <asp:BoundColumn DataField="DeptName" HeaderText="所属部门"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingFen" HeaderText="竞赛总分"></asp:BoundColumn>
  <asp:BoundColumn DataField="RacingFen" HeaderText="RacingFen" Visible="False"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="排名"><ItemTemplate><asp:Label id="labSort" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid></td></tr></table>
</form>
</body>
</html>
