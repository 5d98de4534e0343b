<%@ Page language="c#" Codebehind="FrmNewSubject.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmNewSubject" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子教材信息</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="4" bgcolor="#E6F0FA"><b>电子教材信息</b>&nbsp;&nbsp;<a href="ManagSubjectList.aspx?ID=0">返回教材列表</a></td></tr>
<tr><td width="15%">教材编号</td><td width="35%"><asp:TextBox id="txtNumber" runat="server" /></td><td width="15%">教材名称</td><td><asp:TextBox id="txtTitle" runat="server" /></td></tr>
<tr><td>所属教材体系</td><td><asp:DropDownList id="DDLType" runat="server" /></td><td>出版单位</td><td><asp:TextBox id="txtUnit" runat="server" /></td></tr>
<tr><td>出版日期</td><td><asp:TextBox id="txtDate" runat="server" /></td><td>编著人员</td><td><asp:TextBox id="txtInpuUser" runat="server" /></td></tr>
<tr><td>主审人员</td><td><asp:TextBox id="txtMainCheckUser" runat="server" /></td><td>复审人员</td><td><asp:TextBox id="txtReCheckUser" runat="server" /></td></tr>
<tr><td>排版人员</td><td><asp:TextBox id="txtPageUser" runat="server" /></td><td>关键字</td><td><asp:TextBox id="txtKeyWord" runat="server" /></td></tr>
<tr><td>页数</td><td><asp:TextBox id="txtPageNum" runat="server">0</asp:TextBox></td><td>字数</td><td><asp:TextBox id="txtZiNum" runat="server">0</asp:TextBox></td></tr>
<tr><td>教材简介</td><td colspan="3"><asp:TextBox id="txtDocMemo" runat="server" TextMode="MultiLine" Rows="5" Columns="70" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtOtherMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="70" /></td></tr>
<tr><td>排序</td><td colspan="3"><asp:TextBox id="txtSortInfo" runat="server">1</asp:TextBox></td></tr>
<tr><td colspan="4" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="保存" /></td></tr>
</table>
</form>
</body>
</html>
