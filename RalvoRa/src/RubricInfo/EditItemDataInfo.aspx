<%@ Page language="c#" Codebehind="EditItemDataInfo.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.RubricInfo.EditItemDataInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>书籍小节编辑</title>
<script type="text/javascript">
function BindEditor(areaId, hiddenId) {
  var a = document.getElementById(areaId), h = document.getElementById(hiddenId);
  if (!a || !h) return;
  a.value = h.value;
  a.onkeyup = a.onchange = a.onblur = function () { h.value = a.value; };
}
function ShowVodInfo(file) { window.open('../FrmVodInfo.aspx?VodFile=' + file, 'ShowVodInfo', 'width=420,height=380,resizable=yes'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table width="100%" border="0" cellpadding="3" cellspacing="0">
<tr><td colspan="2" align="center"><b><asp:Label id="labTip" runat="server">书籍小节信息</asp:Label></b></td></tr>
<tr><td><asp:Label id="labItemTitleTip" runat="server">小节标题：</asp:Label></td><td><asp:TextBox id="txtItemTitle" runat="server" MaxLength="100" Width="400" /></td></tr>
<tr><td><asp:Label id="labItemDocTip" runat="server">小节内容：</asp:Label></td><td><input type="hidden" id="txtItemDoc" runat="server" /><textarea id="txtItemDocEdit" rows="12" cols="70"></textarea><script type="text/javascript">BindEditor('txtItemDocEdit','txtItemDoc');</script></td></tr>
<tr><td><asp:Label id="labItemFileNameTip" runat="server">附件文件：</asp:Label></td><td><input type="file" name="ItemFile" size="40"> <asp:Label id="labItemFileName" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookItemFileName" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelItemFileName" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTextFileNameTip" runat="server">课件文件：</asp:Label></td><td><input type="file" name="TextFile" size="40"> <asp:Label id="labTextFileName" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookTextFileName" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelTextFileName" runat="server" Visible="False">删除课件</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labVodFileNameTip" runat="server">视频文件：</asp:Label></td><td><input type="file" name="VodFile" size="40"> <asp:Label id="labVodFileName" runat="server" Visible="False"></asp:Label> <asp:Label id="labLookVodFileName" runat="server" Visible="False"></asp:Label> <asp:LinkButton id="LBDelVodFileName" runat="server" Visible="False">删除视频</asp:LinkButton></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butEnter.gif" AlternateText="确定" /> <asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" Visible="False" /> <asp:ImageButton id="ImgButClose" runat="server" ImageUrl="../image/button/butClose.gif" AlternateText="关闭" OnClientClick="window.close();return false;" /></td></tr>
</table>
</form>
</body>
</html>
