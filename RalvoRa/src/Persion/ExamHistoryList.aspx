<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
	// 考试记录: the examinee's finished exams (ExamType A), on the model of StudyHistoryList (practice, ExamType B).
	private string strUserCode = "";
	private string strLookPaper = "N";

	private void Page_Load(object sender, EventArgs e)
	{
		HttpCookie myUserCode = Request.Cookies["ExamUserCode"];
		if (myUserCode == null || myUserCode.Value == "")
		{
			Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</scr" + "ipt>");
			Response.End();
			return;
		}
		strUserCode = Server.UrlDecode(myUserCode.Value);
		RalvoRa.PublicFun objFun = new RalvoRa.PublicFun();
		string strIsLookPaper = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookPaper'", "ParmValue").Trim();
		SqlCommand cmd = new SqlCommand("select LookPaper from UserPower where UserCode=@UserCode", new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]));
		cmd.Parameters.AddWithValue("@UserCode", strUserCode);
		cmd.Connection.Open();
		string strPower = Convert.ToString(cmd.ExecuteScalar()).Trim();
		cmd.Connection.Close();
		if (strIsLookPaper == "Y" || strPower == "Y") strLookPaper = "Y";
		if (!IsPostBack) LoadInfo();
	}

	private void LoadInfo()
	{
		string strSql = "select b.PaperFen,a.PaperID,a.ExamName,a.Subject,a.StartTime,a.EndTime,ROUND(a.GetCountFen,2) as GetCountFen,FlagInfo="
			+ "case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' when 'Z' then '作弊中止' end"
			+ " from ExamUser a,PaperInfo b where b.ID=a.PaperID and (a.Flag<>'A' and a.Flag<>'B') and a.ExamType='A' and a.UserCode=@UserCode";
		if (txtQuery.Text.Trim() != "")
			strSql += DDLQuery.SelectedValue == "a.Subject" ? " and a.Subject like @Query" : " and a.ExamName like @Query";
		strSql += " order by a.PaperID desc";
		SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
		SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
		da.SelectCommand.Parameters.AddWithValue("@UserCode", strUserCode);
		if (txtQuery.Text.Trim() != "")
			da.SelectCommand.Parameters.AddWithValue("@Query", "%" + txtQuery.Text.Trim() + "%");
		DataSet ds = new DataSet();
		da.Fill(ds, "ExamUser");
		if (DataGridInfo.CurrentPageIndex > 0 && DataGridInfo.CurrentPageIndex * DataGridInfo.PageSize >= ds.Tables["ExamUser"].Rows.Count)
			DataGridInfo.CurrentPageIndex = 0;
		DataGridInfo.DataSource = ds.Tables["ExamUser"].DefaultView;
		DataGridInfo.DataBind();
		labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + ds.Tables["ExamUser"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;";
		da.Dispose(); ds.Dispose(); conn.Dispose();
	}

	protected void DataGridInfo_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem) return;
		string strName = e.Item.Cells[0].Text;
		if (strLookPaper == "Y")
			e.Item.Cells[0].Text = "<a href='LookSelfPaper.aspx?PaperID=" + e.Item.Cells[6].Text + "' target='_blank' title='查看试卷'>" + strName + "</a>";
		double d1 = 0, d2 = 0;
		double.TryParse(e.Item.Cells[4].Text.Trim(), out d1);
		double.TryParse(e.Item.Cells[7].Text.Trim(), out d2);
		if (d2 > 0 && d1 / d2 >= 0.6)
			e.Item.Cells[4].Text = e.Item.Cells[4].Text + "<font color=green>(通过)</font>";
		else
			e.Item.Cells[4].Text = e.Item.Cells[4].Text + "<font color=red>(未通过)</font>";
	}

	protected void DataGridInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
	{
		DataGridInfo.CurrentPageIndex = e.NewPageIndex;
		LoadInfo();
	}

	protected void ImgButQuery_Click(object sender, ImageClickEventArgs e)
	{
		DataGridInfo.CurrentPageIndex = 0;
		LoadInfo();
	}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>考试记录</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="98%" align="center" border="0" cellpadding="2" cellspacing="0">
<tr><td>
<a href="EditPersionInfo.aspx"><asp:Image id="ImageEditUserInfo" runat="server" ImageUrl="../image/Head/EditUserInfoA.gif" AlternateText="个人信息"></asp:Image></a>
<a href="StudyHistoryList.aspx"><asp:Image id="ImageTaskHistory" runat="server" ImageUrl="../image/Head/TaskHistoryInfoA.gif" AlternateText="练习记录"></asp:Image></a>
<a href="ExamHistoryList.aspx"><asp:Image id="ImageExamHistory" runat="server" ImageUrl="../image/Head/ExamHistoryInfoB.gif" AlternateText="考试记录"></asp:Image></a>
<a href="HelpInfoList.aspx"><asp:Image id="ImageHelpInfo" runat="server" ImageUrl="../image/Head/TipInfoA.gif" AlternateText="求助信息"></asp:Image></a>
</td></tr>
<tr><td><b>考试记录</b>&nbsp;&nbsp;查询：<asp:DropDownList id="DDLQuery" runat="server">
<asp:ListItem Value="a.ExamName">考试名称</asp:ListItem><asp:ListItem Value="a.Subject">考试科目</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtQuery" runat="server" Width="120px"></asp:TextBox>
<asp:ImageButton id="ImgButQuery" runat="server" ImageUrl="../image/button/butQuery.gif" AlternateText="查询" OnClick="ImgButQuery_Click"></asp:ImageButton></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%" BorderColor="#9CC1E6" BorderWidth="1px" CellPadding="3"
 OnItemDataBound="DataGridInfo_ItemDataBound" OnPageIndexChanged="DataGridInfo_PageIndexChanged">
<HeaderStyle BackColor="#C4DDF5" Font-Bold="True" HorizontalAlign="Center"></HeaderStyle>
<PagerStyle Mode="NumericPages" HorizontalAlign="Right"></PagerStyle>
<Columns>
<asp:BoundColumn DataField="ExamName" HeaderText="考试名称"></asp:BoundColumn>
<asp:BoundColumn DataField="Subject" HeaderText="考试科目"></asp:BoundColumn>
<asp:BoundColumn DataField="StartTime" HeaderText="开始时间"></asp:BoundColumn>
<asp:BoundColumn DataField="EndTime" HeaderText="结束时间"></asp:BoundColumn>
<asp:BoundColumn DataField="GetCountFen" HeaderText="考试得分"></asp:BoundColumn>
<asp:BoundColumn DataField="FlagInfo" HeaderText="考试状态"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PaperFen" Visible="False"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td align="right"><asp:Label id="labRescordCount" runat="server"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
