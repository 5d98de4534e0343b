<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
// 自测模拟试卷：考生从正规题库中随机抽题，生成一份模拟(C)试卷，只分配给自己，然后在 TestExamList 中进入考场。
string strUserCode = "", strUserName = "";
SqlConnection Conn() { return new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]); }

void Page_Load(object sender, EventArgs e)
{
	HttpCookie c = Request.Cookies["ExamUserCode"], n = Request.Cookies["ExamUserName"];
	if (c == null || c.Value == "") { Response.Write("<scr" + "ipt>top.location.href='../Index.htm';</scr" + "ipt>"); Response.End(); return; }
	strUserCode = Server.UrlDecode(c.Value); strUserName = n == null ? "" : Server.UrlDecode(n.Value);
	if (!IsPostBack)
	{
		using (SqlConnection cn = Conn())
		{
			SqlDataAdapter da = new SqlDataAdapter("select ID,SubjectName from SubjectInfo where ID in (select DISTINCT SubjectID from RubricInfo where Flag='A') and (BrowUserCode like ',%所有人员%' or (','+BrowUserCode+',') like '%,'+@UserCode+',%' or (','+EditUserCode+',') like '%,'+@UserCode+',%') order by ID", cn);
			da.SelectCommand.Parameters.AddWithValue("@UserCode", strUserCode);
			DataSet ds = new DataSet(); da.Fill(ds, "S");
			DDLSubject.DataSource = ds.Tables["S"].DefaultView; DDLSubject.DataTextField = "SubjectName"; DDLSubject.DataValueField = "ID"; DDLSubject.DataBind();
		}
		txtExamName.Text = "模拟考试" + DateTime.Now.ToString("yyyyMMddHHmm");
	}
}

List<string> PickIDs(SqlConnection cn, string subjectID, string type, int num)
{
	List<string> ids = new List<string>();
	SqlCommand cmd = new SqlCommand("select ID from RubricInfo where Flag='A' and SubjectID=@SubjectID and RubricType=@Type and (IsDel is null or IsDel<>'Y')", cn);
	cmd.Parameters.AddWithValue("@SubjectID", Convert.ToInt32(subjectID));
	cmd.Parameters.AddWithValue("@Type", type);
	using (SqlDataReader dr = cmd.ExecuteReader()) while (dr.Read()) ids.Add(dr["ID"].ToString());
	Random rnd = new Random();
	for (int i = ids.Count - 1; i > 0; i--) { int j = rnd.Next(i + 1); string t = ids[i]; ids[i] = ids[j]; ids[j] = t; }
	if (ids.Count > num) ids.RemoveRange(num, ids.Count - num);
	return ids;
}

int Num(TextBox t) { int v; return int.TryParse(t.Text.Trim(), out v) && v >= 0 ? v : -1; }

void ButSave_Click(object sender, EventArgs e)
{
	int nA = Num(txtNumA), nB = Num(txtNumB), nC = Num(txtNumC), fen = Num(txtFen), time = Num(txtTime);
	if (DDLSubject.SelectedItem == null || txtExamName.Text.Trim() == "" || nA < 0 || nB < 0 || nC < 0 || fen <= 0 || time <= 0 || nA + nB + nC == 0)
	{ labTip.Text = "请选择科目，填写试卷名称，题数和分值、时间须为正整数！"; return; }
	using (SqlConnection cn = Conn())
	{
		cn.Open();
		List<string> a = PickIDs(cn, DDLSubject.SelectedValue, "A", nA), b = PickIDs(cn, DDLSubject.SelectedValue, "B", nB), cc = PickIDs(cn, DDLSubject.SelectedValue, "C", nC);
		if (a.Count + b.Count + cc.Count == 0) { labTip.Text = "该科目题库中没有可用的试题！"; return; }
		string dist = a.Count + "#" + b.Count + "#" + cc.Count + "#0#0#0#0#0#0#0";
		string fenDist = fen + "#" + fen + "#" + fen + "#0#0#0#0#0#0#0";
		SqlCommand cmd = new SqlCommand("SET NOCOUNT ON;insert into PaperInfo(StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime) values(0,'Y',@SubjectName,@ExamName,@PaperFen,@ExamTime,@Start,@End,'No','C','单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A',@Dist,@FenDist,'#########',@InputMan,'C','','',@Start);SELECT @@IDENTITY as ID", cn);
		cmd.Parameters.AddWithValue("@SubjectName", DDLSubject.SelectedItem.Text);
		cmd.Parameters.AddWithValue("@ExamName", txtExamName.Text.Trim());
		cmd.Parameters.AddWithValue("@PaperFen", (double)(fen * (a.Count + b.Count + cc.Count)));
		cmd.Parameters.AddWithValue("@ExamTime", time);
		cmd.Parameters.AddWithValue("@Start", DateTime.Now);
		cmd.Parameters.AddWithValue("@End", DateTime.Now.AddDays(30));
		cmd.Parameters.AddWithValue("@Dist", dist);
		cmd.Parameters.AddWithValue("@FenDist", fenDist);
		cmd.Parameters.AddWithValue("@InputMan", strUserName);
		int paperID = Convert.ToInt32(cmd.ExecuteScalar());
		SqlCommand ins = new SqlCommand("insert into PaperDataTmp(PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ) values(@PaperID,@S,@D,@B,'','','','','','','');" +
			"insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) values(@PaperID,@UserCode,@S,@D,@B,'','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID');" +
			"insert into ExamUser(ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,JoinExamNum,GetOldCountFen) values('C','A','0',@PaperID,@UserCode,@ExamName,@SubjectName,0,0,0);" +
			"insert into SysLogInfo(LogDisp,EditUser,EditDate) values(@Log,@UserName,@Now)", cn);
		ins.Parameters.AddWithValue("@PaperID", paperID);
		ins.Parameters.AddWithValue("@S", string.Join("#", a.ToArray()));
		ins.Parameters.AddWithValue("@D", string.Join("#", b.ToArray()));
		ins.Parameters.AddWithValue("@B", string.Join("#", cc.ToArray()));
		ins.Parameters.AddWithValue("@UserCode", strUserCode);
		ins.Parameters.AddWithValue("@ExamName", txtExamName.Text.Trim());
		ins.Parameters.AddWithValue("@SubjectName", DDLSubject.SelectedItem.Text);
		ins.Parameters.AddWithValue("@Log", "创建[" + txtExamName.Text.Trim() + "]模拟试卷！");
		ins.Parameters.AddWithValue("@UserName", strUserName);
		ins.Parameters.AddWithValue("@Now", DateTime.Now.ToString());
		ins.ExecuteNonQuery();
	}
	Response.Redirect("TestExamList.aspx");
}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新建模拟试卷</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4">
<tr><td colspan="2"><b>新建模拟试卷</b>（从正规题库中随机抽题）</td></tr>
<tr><td>考试科目：</td><td><asp:DropDownList id="DDLSubject" runat="server"></asp:DropDownList></td></tr>
<tr><td>试卷名称：</td><td><asp:TextBox id="txtExamName" runat="server" Width="240"></asp:TextBox></td></tr>
<tr><td>单选题数：</td><td><asp:TextBox id="txtNumA" runat="server" Width="60">2</asp:TextBox></td></tr>
<tr><td>多选题数：</td><td><asp:TextBox id="txtNumB" runat="server" Width="60">1</asp:TextBox></td></tr>
<tr><td>判断题数：</td><td><asp:TextBox id="txtNumC" runat="server" Width="60">1</asp:TextBox></td></tr>
<tr><td>每题分值：</td><td><asp:TextBox id="txtFen" runat="server" Width="60">25</asp:TextBox></td></tr>
<tr><td>考试时间(分)：</td><td><asp:TextBox id="txtTime" runat="server" Width="60">30</asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="ButSave" runat="server" Text="生成试卷" OnClick="ButSave_Click"></asp:Button> <a href="TestExamList.aspx">返回</a> <asp:Label id="labTip" runat="server" ForeColor="Red"></asp:Label></td></tr>
</table>
</form>
</body>
</html>
