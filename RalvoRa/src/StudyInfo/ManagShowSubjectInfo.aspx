<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
// 电子教材章节编辑：SubjectID=教材(BookInfo)，ID=章节(BookItem，0为教材本身)。
// 修改本章节名称、内容、排序，删除本章节(无下级章节时)，在本章节下新增章节；需 ManagText 或 AddText 权限。
int intSubjectID = 0, intID = 0;
string strPower = "N";

void Page_Load(object sender, EventArgs e)
{
	HttpCookie myUserCode = Request.Cookies["ExamUserCode"];
	if (myUserCode == null || myUserCode.Value == "")
	{
		Response.Write("<script language=javascript>top.location.href='../Index.htm';self.close();</" + "script>");
		return;
	}
	string strUserCode = Server.UrlDecode(myUserCode.Value);
	int.TryParse(Request["SubjectID"], out intSubjectID);
	int.TryParse(Request["ID"], out intID);
	if (Convert.ToString(Scalar("select ManagText from UserPower where UserCode=@UserCode", "@UserCode", strUserCode)) == "Y"
		|| Convert.ToString(Scalar("select AddText from UserPower where UserCode=@UserCode", "@UserCode", strUserCode)) == "Y")
		strPower = "Y";
	if (!IsPostBack)
	{
		if (strPower != "Y")
		{
			Response.Write("<script>alert('电子教材管理权限未开放！')</" + "script>");
			ImgButEdit.Visible = false; ImgButDel.Visible = false; ImgButAdd.Visible = false;
		}
		LoadInfo();
	}
}

SqlCommand Cmd(string strSql, SqlConnection conn)
{
	SqlCommand cmd = new SqlCommand(strSql, conn);
	cmd.Parameters.AddWithValue("@ID", intID);
	cmd.Parameters.AddWithValue("@SubjectID", intSubjectID);
	return cmd;
}

int Execute(string strSql, params object[] values)
{
	return (int)Run(strSql, values, false);
}

object Scalar(string strSql, params object[] values)
{
	return Run(strSql, values, true);
}

object Run(string strSql, object[] values, bool scalar)
{
	SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
	conn.Open();
	SqlCommand cmd = Cmd(strSql, conn);
	for (int i = 0; i < values.Length; i += 2) cmd.Parameters.AddWithValue((string)values[i], values[i + 1]);
	object result = scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
	cmd.Dispose(); conn.Close(); conn.Dispose();
	return result;
}

void LoadInfo()
{
	labSubjectName.Text = Convert.ToString(Scalar("select SubjectName from BookInfo where ID=@SubjectID"));
	RowEdit.Visible = intID != 0;
	if (intID == 0) return;
	SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
	conn.Open();
	SqlDataReader dr = Cmd("select ItemName,ItemContent,SortInfo from BookItem where ID=@ID and SubjectID=@SubjectID", conn).ExecuteReader(CommandBehavior.CloseConnection);
	if (dr.Read())
	{
		txtItemName.Text = dr["ItemName"].ToString();
		txtItemContent.Text = dr["ItemContent"].ToString();
		txtSortInfo.Text = dr["SortInfo"].ToString();
	}
	dr.Close(); conn.Dispose();
}

int SortValue(string s) { int n; return int.TryParse(s.Trim(), out n) ? n : 0; }

void Done(string strTip)
{
	Response.Write("<script>alert('" + strTip + "');if(window.parent&&window.parent.SysMenuLeft)window.parent.SysMenuLeft.location.reload();</" + "script>");
}

void ImgButEdit_Click(object sender, ImageClickEventArgs e)
{
	if (strPower != "Y" || intID == 0) return;
	if (txtItemName.Text.Trim() == "") { Response.Write("<script>alert('章节名称不可以为空！')</" + "script>"); return; }
	Execute("update BookItem set ItemName=@ItemName,ItemContent=@ItemContent,SortInfo=@SortInfo where ID=@ID and SubjectID=@SubjectID",
		"@ItemName", txtItemName.Text.Trim(), "@ItemContent", txtItemContent.Text, "@SortInfo", SortValue(txtSortInfo.Text));
	Done("修改章节信息成功！");
}

void ImgButDel_Click(object sender, ImageClickEventArgs e)
{
	if (strPower != "Y" || intID == 0) return;
	if (Scalar("select ID from BookItem where UPID=@ID and SubjectID=@SubjectID") != null)
	{
		Response.Write("<script>alert('此章节下存在下级章节,无法删除！')</" + "script>");
		return;
	}
	Execute("delete from BookItem where ID=@ID and SubjectID=@SubjectID");
	intID = 0; txtItemName.Text = ""; txtItemContent.Text = ""; txtSortInfo.Text = ""; RowEdit.Visible = false;
	Done("删除章节信息成功！");
}

void ImgButAdd_Click(object sender, ImageClickEventArgs e)
{
	if (strPower != "Y") return;
	if (txtNewItemName.Text.Trim() == "") { Response.Write("<script>alert('章节名称不可以为空！')</" + "script>"); return; }
	Execute("insert into BookItem(ItemName,UPID,SubjectID,SortInfo,ItemContent) values(@ItemName,@ID,@SubjectID,@SortInfo,@ItemContent)",
		"@ItemName", txtNewItemName.Text.Trim(), "@ItemContent", txtNewItemContent.Text, "@SortInfo", SortValue(txtNewSortInfo.Text));
	txtNewItemName.Text = ""; txtNewItemContent.Text = "";
	Done("增加章节信息成功！");
}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子教材章节编辑</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="96%" align="center" border="1" cellpadding="3" style="border-collapse:collapse">
<tr><td colspan="2" bgcolor="#E6F0FA"><b><asp:Label id="labSubjectName" runat="server" /></b>&nbsp;&nbsp;<a href="ManagSubjectList.aspx?ID=0" target="mainFrame">返回教材列表</a></td></tr>
<tbody id="RowEdit" runat="server">
<tr><td width="100">章节名称</td><td><asp:TextBox id="txtItemName" runat="server" Columns="50" /></td></tr>
<tr><td>章节内容</td><td><asp:TextBox id="txtItemContent" runat="server" TextMode="MultiLine" Rows="14" Columns="70" /></td></tr>
<tr><td>排序</td><td><asp:TextBox id="txtSortInfo" runat="server" Columns="6" /></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButEdit" runat="server" ImageUrl="../image/button/butSave.gif" AlternateText="修改" OnClick="ImgButEdit_Click" />
<asp:ImageButton id="ImgButDel" runat="server" ImageUrl="../image/button/butDel.gif" AlternateText="删除" OnClick="ImgButDel_Click" OnClientClick="return confirm('确定要删除此章节吗？');" /></td></tr>
</tbody>
<tr><td colspan="2" bgcolor="#E6F0FA"><b>在此下新增章节</b></td></tr>
<tr><td>章节名称</td><td><asp:TextBox id="txtNewItemName" runat="server" Columns="50" /></td></tr>
<tr><td>章节内容</td><td><asp:TextBox id="txtNewItemContent" runat="server" TextMode="MultiLine" Rows="10" Columns="70" /></td></tr>
<tr><td>排序</td><td><asp:TextBox id="txtNewSortInfo" runat="server" Columns="6">1</asp:TextBox></td></tr>
<tr><td colspan="2" align="center"><asp:ImageButton id="ImgButAdd" runat="server" ImageUrl="../image/button/butAdd.gif" AlternateText="新增" OnClick="ImgButAdd_Click" /></td></tr>
</table>
</form>
</body>
</html>
