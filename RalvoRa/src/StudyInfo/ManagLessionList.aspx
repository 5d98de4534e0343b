<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
// 电子课件管理列表：某课件体系(ID，0为全部)下的课件，新增或修改打开 FrmNewLession.aspx。
// ManagText='Y' 看全部；AddText='Y' 看自己可编辑的体系；否则不显示。
string strUserCode = "", strManagPower = "", strAddPower = "";
int intTypeID = 0;

void Page_Load(object sender, EventArgs e)
{
	HttpCookie myUserCode = Request.Cookies["ExamUserCode"];
	if (myUserCode == null || myUserCode.Value == "")
	{
		Response.Write("<script language=javascript>top.location.href='../Index.htm';self.close();</" + "script>");
		return;
	}
	strUserCode = Server.UrlDecode(myUserCode.Value);
	int.TryParse(Request["ID"], out intTypeID);
	SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
	SqlCommand cmd = new SqlCommand("select ManagText,AddText from UserPower where UserCode=@UserCode", conn);
	cmd.Parameters.AddWithValue("@UserCode", strUserCode);
	conn.Open();
	SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
	if (dr.Read()) { strManagPower = dr["ManagText"].ToString(); strAddPower = dr["AddText"].ToString(); }
	dr.Close();
	if (!IsPostBack)
	{
		if (strManagPower != "Y" && strAddPower != "Y")
			Response.Write("<script>alert('电子课件管理权限未开放！')</" + "script>");
		LoadInfo();
	}
}

void LoadInfo()
{
	string strSql = "select a.ID,a.LessionName,b.TypeName,a.DoUser,a.LessionCustFile from LessionInfo a,TypeList b where a.LessionTypeID=b.ID and b.Flag='LessionType'";
	if (intTypeID != 0) strSql += " and b.ID=@TypeID";
	if (strManagPower != "Y")
	{
		if (strAddPower == "Y") strSql += " and (b.InputUser=@UserCode or b.EditUserCode like '%,'+@UserCode+',%' or b.EditUserCode like '%,所有人员,%')";
		else strSql += " and a.ID=0";
	}
	if (txtQuery.Text.Trim() != "") strSql += " and a.LessionName like @Query";
	strSql += " order by a.SortInfo,a.ID desc";
	SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
	SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
	da.SelectCommand.Parameters.AddWithValue("@TypeID", intTypeID);
	da.SelectCommand.Parameters.AddWithValue("@UserCode", strUserCode);
	da.SelectCommand.Parameters.AddWithValue("@Query", "%" + txtQuery.Text.Trim() + "%");
	DataSet ds = new DataSet();
	da.Fill(ds, "LessionInfo");
	DataGridInfo.DataSource = ds.Tables["LessionInfo"].DefaultView;
	DataGridInfo.DataBind();
	labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + ds.Tables["LessionInfo"].Rows.Count + "</b></font>&nbsp;条记录";
	da.Dispose(); ds.Dispose(); conn.Dispose();
}

void ImgButQuery_Click(object sender, ImageClickEventArgs e) { DataGridInfo.CurrentPageIndex = 0; LoadInfo(); }
void DataGridInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e) { DataGridInfo.CurrentPageIndex = e.NewPageIndex; LoadInfo(); }
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>电子课件管理</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2">
<tr><td><a href="FrmNewLession.aspx?ID=0">新增电子课件</a>&nbsp;&nbsp;
课件名称：<asp:TextBox id="txtQuery" runat="server" />
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" OnClick="ImgButQuery_Click" /></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderWidth="1" CellPadding="3" OnPageIndexChanged="DataGridInfo_PageIndexChanged">
<HeaderStyle BackColor="#E6F0FA" HorizontalAlign="Center" />
<PagerStyle Mode="NumericPages" HorizontalAlign="Right" />
<Columns>
<asp:HyperLinkColumn DataTextField="LessionName" DataNavigateUrlField="ID" DataNavigateUrlFormatString="FrmShowLessionInfo.aspx?ID={0}" HeaderText="课件名称" />
<asp:BoundColumn DataField="TypeName" HeaderText="课件体系" />
<asp:BoundColumn DataField="DoUser" HeaderText="制作人员" />
<asp:BoundColumn DataField="LessionCustFile" HeaderText="课件文件" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="ID" DataNavigateUrlFormatString="FrmNewLession.aspx?ID={0}" HeaderText="修改" />
</Columns>
</asp:DataGrid></td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
