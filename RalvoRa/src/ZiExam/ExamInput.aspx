<%@ Page language="c#" Codebehind="ExamInput.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ZiExam.ExamInput" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打字测试</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="4"><tr><td colspan="2"><asp:Image id="ImgZiExam" runat="server" ImageUrl="../image/BigImg/Head/ZiExamA.gif"></asp:Image> <b>打字测试</b></td></tr><tr><td>用户编号：</td><td><asp:TextBox id="txtUserCode" runat="server" ReadOnly="True"></asp:TextBox></td></tr><tr><td>用户姓名：</td><td><asp:TextBox id="txtUserName" runat="server" ReadOnly="True"></asp:TextBox></td></tr><tr><td>工作岗位：</td><td><asp:DropDownList id="DDLWorker" runat="server"></asp:DropDownList></td></tr><tr><td>年　　龄：</td><td><asp:TextBox id="txtAgeInfo" runat="server"></asp:TextBox></td></tr><tr><td>考试类型：</td><td><asp:RadioButtonList id="RBLType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="A">考核</asp:ListItem><asp:ListItem Value="B">练习</asp:ListItem></asp:RadioButtonList></td></tr><tr><td colspan="2"><asp:ImageButton id="ImgDefault" runat="server" ImageUrl="../image/button/ImgDefault.gif" AlternateText="进入考试"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
