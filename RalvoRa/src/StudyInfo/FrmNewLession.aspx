<%@ Page language="c#" Codebehind="FrmNewLession.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.StudyInfo.FrmNewLession" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子课件信息</title>
<script type="text/javascript">
var pb = { UploadComplete: function () { var s = document.getElementById('UploadState'); if (s) s.innerHTML = '上传完成'; } };
function LoadProgressInfo() { var s = document.getElementById('UploadState'); if (s) s.innerHTML = '正在上传……'; }
function ClearTimer() { }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="4" bgcolor="#E6F0FA"><b>电子课件信息</b>&nbsp;&nbsp;<a href="ManagLessionList.aspx?ID=0">返回课件列表</a></td></tr>
<tr><td width="15%">课件名称</td><td width="35%"><asp:TextBox id="txtLessionName" runat="server" /></td><td width="15%">所属课件体系</td><td><asp:DropDownList id="DDLType" runat="server" /></td></tr>
<tr><td>制作单位</td><td><asp:TextBox id="txtInputUnit" runat="server" /></td><td>制作人员</td><td><asp:TextBox id="txtDoUser" runat="server" /></td></tr>
<tr><td>主审人员</td><td><asp:TextBox id="txtMainCheckUser" runat="server" /></td><td>关键字</td><td><asp:TextBox id="txtKeyWord" runat="server" /></td></tr>
<tr><td>课件简介</td><td colspan="3"><asp:TextBox id="txtDocMemo" runat="server" TextMode="MultiLine" Rows="5" Columns="70" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtOtherMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="70" /></td></tr>
<tr><td>排序</td><td><asp:TextBox id="txtSortInfo" runat="server">1</asp:TextBox></td><td>已存课件文件</td><td><asp:TextBox id="txtLessionSaveName" runat="server" /></td></tr>
<tr><td>上传课件</td><td colspan="3"><input type="file" id="File1" name="File1" size="50">
（wmv、rm、mp3、wav、avi、mpg、asf、wma、mov、swf、flv、ppt等）<span id="UploadState"></span></td></tr>
<tr><td colspan="4" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="保存" /></td></tr>
</table>
</form>
</body>
</html>
