<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
// 新闻审核：列出待审核(IsCheck='N')的新闻公告，审核通过置 IsCheck='Y' 并删除相应的系统提示。
string strPower = "N";

void Page_Load(object sender, EventArgs e)
{
	HttpCookie myUserCode = Request.Cookies["ExamUserCode"];
	if (myUserCode == null || myUserCode.Value == "")
	{
		Response.Write("<script language=javascript>top.location.href='../Index.htm';self.close();</" + "script>");
		return;
	}
	SqlCommand cmd = new SqlCommand("select ManagNews from UserPower where UserCode=@UserCode", Conn());
	cmd.Parameters.AddWithValue("@UserCode", Server.UrlDecode(myUserCode.Value));
	cmd.Connection.Open();
	strPower = Convert.ToString(cmd.ExecuteScalar());
	cmd.Connection.Close();
	if (!IsPostBack)
	{
		if (strPower != "Y")
			Response.Write("<script>alert('新闻审核权限未开放！')</" + "script>");
		LoadInfo();
	}
}

SqlConnection Conn() { return new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]); }

void LoadInfo()
{
	SqlConnection conn = Conn();
	SqlDataAdapter da = new SqlDataAdapter("select ID,TitleInfo,InputUser,Convert(char(10),InputTime,120) as InputTime from NewsInfo where IsCheck='N' and @Power='Y' order by ID desc", conn);
	da.SelectCommand.Parameters.AddWithValue("@Power", strPower);
	DataSet ds = new DataSet();
	da.Fill(ds, "NewsInfo");
	DataGridInfo.DataSource = ds.Tables["NewsInfo"].DefaultView;
	DataGridInfo.DataBind();
	labRescordCount.Text = "待审核新闻 <b>" + ds.Tables["NewsInfo"].Rows.Count + "</b> 条";
	da.Dispose(); ds.Dispose(); conn.Dispose();
}

void DataGridInfo_ItemCommand(object source, DataGridCommandEventArgs e)
{
	if (e.CommandName != "Check" || strPower != "Y") return;
	int id = Convert.ToInt32(DataGridInfo.DataKeys[e.Item.ItemIndex]);
	SqlConnection conn = Conn();
	conn.Open();
	SqlCommand cmd = new SqlCommand("update NewsInfo set IsCheck='Y' where ID=@ID;delete from SysTip where FormTable='NewsInfo' and FormID=@ID", conn);
	cmd.Parameters.AddWithValue("@ID", id);
	cmd.ExecuteNonQuery();
	cmd.Dispose(); conn.Close(); conn.Dispose();
	Response.Write("<script>alert('审核新闻公告信息成功！')</" + "script>");
	LoadInfo();
}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>审核新闻公告</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td>
<a href="NewsInfoList.aspx"><asp:Image id="ImgBrowNews" runat="server" ImageUrl="../image/Head/BrowNewsA.gif" AlternateText="浏览新闻" /></a>
<a href="ManagNews.aspx"><asp:Image id="ImgManagNews" runat="server" ImageUrl="../image/Head/ManagNewsB.gif" AlternateText="审核新闻" /></a>
<a href="AddNewsInfo.aspx?ID=0"><asp:Image id="ImgInputNews" runat="server" ImageUrl="../image/Head/InputNewsA.gif" AlternateText="发布新闻" /></a>
</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" DataKeyField="ID" Width="100%" BorderWidth="1" CellPadding="3" OnItemCommand="DataGridInfo_ItemCommand">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<Columns>
<asp:HyperLinkColumn DataTextField="TitleInfo" DataNavigateUrlField="ID" DataNavigateUrlFormatString="AddNewsInfo.aspx?ID={0}" HeaderText="信息标题" />
<asp:BoundColumn DataField="InputUser" HeaderText="发布人员" />
<asp:BoundColumn DataField="InputTime" HeaderText="发布时间" />
<asp:ButtonColumn CommandName="Check" Text="审核通过" HeaderText="审核" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
