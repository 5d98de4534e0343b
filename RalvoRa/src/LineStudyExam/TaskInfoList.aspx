<%@ Page language="c#" Codebehind="TaskInfoList.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.LineStudyExam.TaskInfoList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>在线练习</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table cellpadding="4"><tr><td colspan="2"><asp:Image id="ImageStudy" runat="server" ImageUrl="../image/BigImg/Head/OnlineStudyA.gif"></asp:Image><asp:Image id="ImageTask" runat="server" ImageUrl="../image/BigImg/Head/OnLineTaskB.gif"></asp:Image> <b>按知识点练习</b> <a href="FrmWoringList.aspx">错题重做</a> <a href="StudyInfoList.aspx">学习资料</a></td></tr><tr><td>用户编号：</td><td><asp:TextBox id="txtUserCode" runat="server" ReadOnly="True"></asp:TextBox></td></tr><tr><td>用户姓名：</td><td><asp:TextBox id="txtUserName" runat="server" ReadOnly="True"></asp:TextBox></td></tr><tr><td>练习科目：</td><td><asp:DropDownList id="DDLSubject" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr><tr><td>知识点：</td><td><asp:DropDownList id="DDLLoreName" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr><tr><td>试题类型：</td><td><asp:DropDownList id="DDLRubricType" runat="server"></asp:DropDownList></td></tr><tr><td>每次题数：</td><td><asp:Label id="labRubricSum" runat="server"></asp:Label></td></tr><tr><td colspan="2"><asp:ImageButton id="ImgDefault" runat="server" ImageUrl="../image/button/ImgDefault.gif" AlternateText="开始练习"></asp:ImageButton> <asp:ImageButton id="ImgClear" runat="server" ImageUrl="../image/button/ImgClear.gif" AlternateText="清除练习记录"></asp:ImageButton></td></tr></table>
</form>
</body>
</html>
