<%@ Page language="c#" Codebehind="ShowItemInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.ShowItemInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍小节查看</title>
<script type="text/javascript">
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'ShowVodInfo', 'width=420,height=380,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">书籍小节信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labTitleInfoTip" runat="server">小节标题：</asp:Label></td><td><asp:Label id="labTitleInfo" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labContentInfoTip" runat="server">小节内容：</asp:Label></td><td><asp:Label id="labContentInfo" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labItemFileNameTip" runat="server">附件文件：</asp:Label></td><td><asp:Label id="labItemFileName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labTextFileNameTip" runat="server">课件文件：</asp:Label></td><td><asp:Label id="labTextFileName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labVodFileNameTip" runat="server">视频文件：</asp:Label></td><td><asp:Label id="labVodFileName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labReadNumTip" runat="server">阅读次数：</asp:Label></td><td><asp:Label id="labReadNum" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labUserNameTip" runat="server">添加人员：</asp:Label></td><td><asp:Label id="labUserName" runat="server"></asp:Label></td></tr>
<tr><td><asp:Label id="labInputTimeTip" runat="server">添加时间：</asp:Label></td><td><asp:Label id="labInputTime" runat="server"></asp:Label></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
