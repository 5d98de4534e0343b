<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
	// 待批改试卷列表：CheckInfoing.aspx 提交或返回后回到此页。
	// 列出考生已交卷(ExamUser.Flag C/D)且仍有"还未批改"题型的答卷，只含当前老师有批改权限的题型(UserPower.CheckRubricX)
	// 与试卷(UserPower.CheckPaperID 为空时为全部试卷，否则为其中所列试卷；UserPower.CheckPaper 须为 Y)。
	protected string strTip = "";

	private void Page_Load(object sender, EventArgs e)
	{
		HttpCookie myUserCode = Request.Cookies["ExamUserCode"];
		if (myUserCode == null || myUserCode.Value == "")
		{
			Response.Write("<script language=javascript>top.location.href='../Index.htm';self.close();</" + "script>");
			return;
		}
		string strUserCode = Server.UrlDecode(myUserCode.Value);
		string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
		DataTable power = new DataTable();
		using (SqlDataAdapter da = new SqlDataAdapter("select CheckPaper,CheckPaperID,CheckRubricF,CheckRubricA,CheckRubricC,CheckRubricT,CheckRubricAN,CheckRubricO,CheckRubricJ from UserPower where UserCode=@UserCode", strConn))
		{
			da.SelectCommand.Parameters.AddWithValue("@UserCode", strUserCode);
			da.Fill(power);
		}
		string strWhere = "";
		System.Collections.Generic.List<string> paperIDs = new System.Collections.Generic.List<string>();
		if (power.Rows.Count > 0 && power.Rows[0]["CheckPaper"].ToString().Trim() == "Y")
		{
			string[] types = { "F", "A", "C", "T", "AN", "O", "J" };
			foreach (string t in types)
				if (power.Rows[0]["CheckRubric" + t].ToString().Trim() == "Y")
					strWhere += (strWhere == "" ? "" : " or ") + "a.CheckUser" + t + "='还未批改'";
			foreach (string s in power.Rows[0]["CheckPaperID"].ToString().Split(','))
				if (s.Trim() != "") paperIDs.Add(s.Trim());
			if (strWhere != "")
				strWhere = "(" + strWhere + ")";
		}
		if (strWhere == "")
		{
			strTip = "批改试卷权限未开放！";
			strWhere = "1=0";
		}
		string strSql = "select a.PaperID,p.ExamName,p.SubjectName,a.UserCode,u.UserName,e.Flag,a.CheckStatus,a.LastCheckUser" +
			" from CheckPaper a inner join ExamUser e on e.PaperID=a.PaperID and e.UserCode=a.UserCode" +
			" inner join PaperInfo p on p.ID=a.PaperID left join UserInfo u on u.UserCode=a.UserCode" +
			" where (e.Flag='C' or e.Flag='D') and " + strWhere + " order by a.PaperID desc,a.UserCode";
		DataTable list = new DataTable();
		using (SqlDataAdapter da = new SqlDataAdapter(strSql, strConn))
			da.Fill(list);
		if (paperIDs.Count > 0)
			foreach (DataRow r in list.Select())
				if (!paperIDs.Contains(r["PaperID"].ToString())) list.Rows.Remove(r);
		list.Columns.Add("Status");
		list.Columns.Add("CheckURL");
		foreach (DataRow r in list.Rows)
		{
			r["Status"] = r["CheckStatus"].ToString().Trim() == "B" && r["LastCheckUser"].ToString().Trim() != strUserCode
				? "正在由" + r["LastCheckUser"] + "批改" : (r["Flag"].ToString().Trim() == "D" ? "部分批改" : "等待批改");
			r["CheckURL"] = "CheckInfoing.aspx?PaperID=" + r["PaperID"] + "&UserCode=" + Server.UrlEncode(r["UserCode"].ToString());
		}
		labCount.Text = list.Rows.Count.ToString();
		DataGridInfo.DataSource = list.DefaultView;
		DataGridInfo.DataBind();
	}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>批改试卷</title>
</head>
<body>
<% if (strTip != "") Response.Write("<script>alert('" + strTip + "')</" + "script>"); %>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="3" width="100%">
<tr><td><b>待批改试卷</b>&nbsp;（共 <asp:Label id="labCount" runat="server">0</asp:Label> 份）</td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BorderWidth="1">
<HeaderStyle BackColor="#E0EEF8" />
<Columns>
<asp:BoundColumn DataField="ExamName" HeaderText="试卷名称" />
<asp:BoundColumn DataField="SubjectName" HeaderText="考试科目" />
<asp:BoundColumn DataField="UserCode" HeaderText="准考证号" />
<asp:BoundColumn DataField="UserName" HeaderText="考生姓名" />
<asp:BoundColumn DataField="Status" HeaderText="批改状态" />
<asp:HyperLinkColumn HeaderText="批改" Text="批改试卷" DataNavigateUrlField="CheckURL" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
