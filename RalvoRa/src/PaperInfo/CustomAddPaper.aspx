<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
// 人工组卷第一步：录入试卷基本信息，按题型到 ChooseRubricInfo.aspx 逐题挑选试题（综合题用 FrmShowSelectTypeJ.aspx），
// 保存试卷与所选试题（PaperDataTmp）后转到 AddJoinManA.aspx 选择参考人员。表单内容在选题期间保存在 Session 中。
int PaperID() { int id; if (Session["CustomPaperID"] != null && Request["New"] == null && PaperIDParam() == 0) return (int)Session["CustomPaperID"]; return PaperIDParam(); }
int PaperIDParam() { int id; return int.TryParse(Request["ID"], out id) ? id : 0; }
string[] Fields = new string[] { "txtExamName", "txtSubjectName", "txtLoreName", "txtExamTime", "txtStartTime", "txtEndTime" };
void Page_Load(object sender, EventArgs e)
{
	if (Cookie("ExamUserCode") == "") { Response.Write("<script language=javascript>top.location.href='../Index.htm';</" + "script>"); Response.End(); return; }
	if (IsPostBack) return;
	LoadLists();
	if (Request["New"] != null || PaperIDParam() > 0) ClearState();
	if (PaperIDParam() > 0)
	{
		LoadPaper(PaperIDParam());
		DataTable t = Table("select RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ from PaperDataTmp where PaperID=@ID", "@ID", PaperIDParam());
		if (t.Rows.Count > 0) for (int i = 0; i < Types.Length; i++) T("txtRubric" + Types[i]).Text = t.Rows[0][i].ToString();
		return;
	}
	Hashtable h = Session["CustomPaperForm"] as Hashtable;
	if (h != null)
	{
		foreach (string f in Fields) T(f).Text = (string)h[f];
		foreach (string x in Types) { T("txtSum" + x).Text = (string)h["txtSum" + x]; T("txtFen" + x).Text = (string)h["txtFen" + x]; T("txtMemo" + x).Text = (string)h["txtMemo" + x]; T("txtRubric" + x).Text = (string)h["txtRubric" + x]; }
		hidSubjectID.Value = (string)h["hidSubjectID"]; hidLoreList.Value = (string)h["hidLoreList"];
		Select(DDLExamType, (string)h["DDLExamType"]); Select(DDLPaperStatus, (string)h["DDLPaperStatus"]); Select(DDLPaperDiff, (string)h["DDLPaperDiff"]); Select(DDLCheckMan, (string)h["DDLCheckMan"]); Select(DDLOutPutType, (string)h["DDLOutPutType"]);
		CBIsRead.Checked = (string)h["CBIsRead"] == "Y";
	}
	foreach (string x in Types)
		if (Convert.ToString(Session["Choose" + x + "Rubric"]) != "") T("txtRubric" + x).Text = Convert.ToString(Session["Choose" + x + "Rubric"]);
}
void ClearState()
{
	Session.Remove("CustomPaperForm"); Session.Remove("CustomPaperID");
	foreach (string x in Types) Session.Remove("Choose" + x + "Rubric");
}
void Choose_Command(object sender, CommandEventArgs e)
{
	string x = e.CommandArgument.ToString();
	int n;
	if (hidSubjectID.Value.Trim() == "") { Alert("请先选择考试科目！"); return; }
	if (!int.TryParse(T("txtSum" + x).Text.Trim(), out n) || n <= 0) { Alert("请先输入该题型的题数！"); return; }
	Hashtable h = new Hashtable();
	foreach (string f in Fields) h[f] = T(f).Text;
	foreach (string t in Types) { h["txtSum" + t] = T("txtSum" + t).Text; h["txtFen" + t] = T("txtFen" + t).Text; h["txtMemo" + t] = T("txtMemo" + t).Text; h["txtRubric" + t] = T("txtRubric" + t).Text; Session["Choose" + t + "Rubric"] = T("txtRubric" + t).Text; }
	h["hidSubjectID"] = hidSubjectID.Value; h["hidLoreList"] = hidLoreList.Value;
	h["DDLExamType"] = DDLExamType.SelectedValue; h["DDLPaperStatus"] = DDLPaperStatus.SelectedValue; h["DDLPaperDiff"] = DDLPaperDiff.SelectedValue; h["DDLCheckMan"] = DDLCheckMan.SelectedValue; h["DDLOutPutType"] = DDLOutPutType.SelectedValue;
	h["CBIsRead"] = CBIsRead.Checked ? "Y" : "N";
	Session["CustomPaperForm"] = h;
	Session["CustomPaperID"] = PaperID();
	string names = "";
	foreach (string s in hidSubjectID.Value.Split(','))
	{
		int sid; if (!int.TryParse(s.Trim(), out sid)) continue;
		object o = Scalar("select SubjectName from SubjectInfo where ID=@ID", "@ID", sid);
		if (o != null) names += (names == "" ? "" : ",") + o.ToString();
	}
	string lore = txtLoreName.Text.Replace("，", ",").Replace("#", ",").Trim();
	Session["SubjectName"] = names; Session["SubjectID"] = hidSubjectID.Value.Trim();
	Session["LoreName"] = lore; Session["LoreValue"] = lore;
	Response.Redirect("ChooseRubricInfo.aspx?IsRead=" + (CBIsRead.Checked ? "1" : "0") + "&SubjectID=" + Server.UrlEncode(hidSubjectID.Value.Split(',')[0]) + "&SumNum=" + n + "&Diff=" + DDLPaperDiff.SelectedValue + "&PaperType=" + DDLExamType.SelectedValue + "&RubricType=" + x);
}
void ImgButNext_Click(object sender, EventArgs e)
{
	string[] lists = new string[Types.Length];
	for (int i = 0; i < Types.Length; i++)
	{
		int n; int.TryParse(T("txtSum" + Types[i]).Text.Trim(), out n);
		string ids = "", bad = "";
		foreach (string s in T("txtRubric" + Types[i]).Text.Split('#', ',')) { int v; if (s.Trim() == "") continue; if (int.TryParse(s.Trim(), out v)) ids += v + "#"; else bad = s; }
		if (bad != "" || (ids == "" ? 0 : ids.Split('#').Length - 1) != n) { Alert("[" + ((Label)FindControl("labType" + Types[i])).Text + "]已选试题数与题数不符！"); return; }
		lists[i] = ids;
	}
	int id = SavePaper(PaperID());
	if (id <= 0) return;
	Scalar("delete from PaperDataTmp where PaperID=@ID;insert into PaperDataTmp(PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ) values(@ID,@A,@B,@C,@D,@E,@F,@G,@H,@I,@J)",
		"@ID", id, "@A", lists[0], "@B", lists[1], "@C", lists[2], "@D", lists[3], "@E", lists[4], "@F", lists[5], "@G", lists[6], "@H", lists[7], "@I", lists[8], "@J", lists[9]);
	ClearState();
	Response.Redirect("AddJoinManA.aspx?ID=" + id + "&ExamType=" + DDLExamType.SelectedValue + "&ExamName=" + Server.UrlEncode(txtExamName.Text.Trim()));
}
string Conn() { return System.Configuration.ConfigurationSettings.AppSettings["strConn"]; }
string Cookie(string n) { HttpCookie c = Request.Cookies[n]; return c == null ? "" : Server.UrlDecode(c.Value); }
string[] Types = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
TextBox T(string n) { return (TextBox)FindControl(n); }
object Scalar(string sql, params object[] kv)
{
	using (SqlConnection c = new SqlConnection(Conn()))
	{
		SqlCommand cmd = new SqlCommand(sql, c);
		for (int i = 0; i + 1 < kv.Length; i += 2) cmd.Parameters.AddWithValue((string)kv[i], kv[i + 1] ?? "");
		c.Open();
		return cmd.ExecuteScalar();
	}
}
DataTable Table(string sql, params object[] kv)
{
	SqlDataAdapter da = new SqlDataAdapter(sql, Conn());
	for (int i = 0; i + 1 < kv.Length; i += 2) da.SelectCommand.Parameters.AddWithValue((string)kv[i], kv[i + 1] ?? "");
	DataTable t = new DataTable();
	da.Fill(t);
	return t;
}
void Alert(string s) { Response.Write("<script>alert('" + s + "')</" + "script>"); }
void LoadLists()
{
	DataTable t = Table("select ParmName,ParmValue from SysParmInfo where ParmMemo='RubricType' order by ParmValue");
	foreach (string x in Types)
	{
		Label l = (Label)FindControl("labType" + x);
		l.Text = "";
		foreach (DataRow r in t.Rows) if (r["ParmValue"].ToString().Trim() == x) l.Text = r["ParmName"].ToString();
	}
	DDLCheckMan.Items.Clear();
	DDLCheckMan.Items.Add(new ListItem("不需审核", ""));
	foreach (DataRow r in Table("select a.UserCode,b.UserName from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.CheckPaper='Y' order by a.UserCode").Rows)
		DDLCheckMan.Items.Add(new ListItem(r["UserName"].ToString() + "[" + r["UserCode"].ToString() + "]", r["UserCode"].ToString()));
	txtStartTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
	txtEndTime.Text = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm");
}
void LoadPaper(int id)
{
	DataTable t = Table("select * from PaperInfo where ID=@ID", "@ID", id);
	if (t.Rows.Count == 0) return;
	DataRow r = t.Rows[0];
	txtExamName.Text = r["ExamName"].ToString();
	txtSubjectName.Text = r["SubjectName"].ToString();
	string ids = "";
	foreach (string s in r["SubjectName"].ToString().Split('、'))
	{
		object o = Scalar("select ID from SubjectInfo where SubjectName=@N", "@N", s.Trim());
		if (o != null) ids += (ids == "" ? "" : ",") + o.ToString();
	}
	hidSubjectID.Value = ids;
	txtLoreName.Text = r["LoreDist"].ToString().Replace("#", ",");
	txtExamTime.Text = r["ExamTime"].ToString();
	if (r["PaperStartTime"] != DBNull.Value) txtStartTime.Text = Convert.ToDateTime(r["PaperStartTime"]).ToString("yyyy-MM-dd HH:mm");
	if (r["PaperEndTime"] != DBNull.Value) txtEndTime.Text = Convert.ToDateTime(r["PaperEndTime"]).ToString("yyyy-MM-dd HH:mm");
	Select(DDLPaperDiff, r["PaperDiff"].ToString());
	Select(DDLOutPutType, r["OutPutType"].ToString());
	Select(DDLPaperStatus, r["PaperStatus"].ToString());
	Select(DDLCheckMan, r["IsCheck"].ToString().Trim().ToLower() == "yes" ? r["CheckMan"].ToString() : "");
	string[] n = r["RubricDist"].ToString().Split('#'), f = r["FenDist"].ToString().Split('#'), m = r["MemoDist"].ToString().Split('#');
	for (int i = 0; i < Types.Length; i++)
	{
		T("txtSum" + Types[i]).Text = i < n.Length ? n[i] : "0";
		T("txtFen" + Types[i]).Text = i < f.Length ? f[i] : "0";
		T("txtMemo" + Types[i]).Text = i < m.Length ? m[i] : "";
	}
	if (n.Length > 9 && n[9] != "0") { T("txtSumJ").Text = n[9].Split('_').Length.ToString(); T("txtRubricJ").Text = n[9].Replace("_", "#") + "#"; }
}
void Select(DropDownList d, string v) { ListItem it = d.Items.FindByValue(v.Trim()); if (it != null) { d.ClearSelection(); it.Selected = true; } }
// Saves the PaperInfo row from the form (insert when id=0); returns the ID, or 0 after an alert.
int SavePaper(int id)
{
	if (txtExamName.Text.Trim() == "") { Alert("请输入考试名称！"); return 0; }
	string subjectNames = "", loreAll = "";
	foreach (string s in hidSubjectID.Value.Split(','))
	{
		int sid;
		if (!int.TryParse(s.Trim(), out sid)) continue;
		object o = Scalar("select SubjectName from SubjectInfo where ID=@ID", "@ID", sid);
		if (o == null) continue;
		subjectNames += (subjectNames == "" ? "" : "、") + o.ToString();
		foreach (DataRow r in Table("select ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@ID order by ID", "@ID", sid.ToString()).Rows)
			loreAll += (loreAll == "" ? "" : "#") + r["ParmName"].ToString();
	}
	if (subjectNames == "") { Alert("请选择考试科目！"); return 0; }
	string lore = "";
	foreach (string s in txtLoreName.Text.Split(',', '，', '#'))
		if (s.Trim() != "") lore += (lore == "" ? "" : "#") + s.Trim();
	if (lore == "") lore = loreAll;
	int examTime; DateTime start, end;
	if (!int.TryParse(txtExamTime.Text.Trim(), out examTime) || examTime <= 0) { Alert("请输入合法的考试时长！"); return 0; }
	if (!DateTime.TryParse(txtStartTime.Text.Trim(), out start) || !DateTime.TryParse(txtEndTime.Text.Trim(), out end) || end <= start) { Alert("请输入合法的试卷有效时间！"); return 0; }
	string rubricDist = "", fenDist = "", memoDist = "", typeNames = "";
	double paperFen = 0; int total = 0;
	for (int i = 0; i < Types.Length; i++)
	{
		int n; double f; string ids, fens, sep = i == 0 ? "" : "#";
		if (i == 9) { if (!RubricJ(out ids, out fens, ref paperFen, ref total)) return 0; rubricDist += sep + ids; fenDist += sep + fens; }
		else if (!int.TryParse(T("txtSum" + Types[i]).Text.Trim() == "" ? "0" : T("txtSum" + Types[i]).Text.Trim(), out n) || n < 0
			|| !double.TryParse(T("txtFen" + Types[i]).Text.Trim() == "" ? "0" : T("txtFen" + Types[i]).Text.Trim(), out f) || f < 0)
		{ Alert("请输入合法的题数和分值！"); return 0; }
		else { total += n; paperFen += n * f; rubricDist += sep + n; fenDist += sep + f; }
		memoDist += sep + T("txtMemo" + Types[i]).Text.Trim().Replace("#", "");
		typeNames += sep + ((Label)FindControl("labType" + Types[i])).Text;
	}
	if (total == 0) { Alert("请设置试卷的题型分布！"); return 0; }
	string checkMan = DDLCheckMan.SelectedValue;
	object[] p = new object[] { "@ExamName", txtExamName.Text.Trim(), "@SubjectName", subjectNames, "@PaperFen", paperFen, "@ExamTime", examTime,
		"@Start", start, "@End", end, "@IsCheck", checkMan == "" ? "No" : "Yes", "@Status", DDLPaperStatus.SelectedValue, "@TypeName", typeNames,
		"@Flag", DDLExamType.SelectedValue, "@RubricDist", rubricDist, "@FenDist", fenDist, "@MemoDist", memoDist, "@InputMan", Cookie("ExamUserName"),
		"@Diff", DDLPaperDiff.SelectedValue, "@OutPut", DDLOutPutType.SelectedValue, "@Lore", lore, "@CheckMan", checkMan, "@Now", DateTime.Now, "@ID", id };
	if (id == 0)
		id = Convert.ToInt32(Scalar("SET NOCOUNT ON;insert into PaperInfo(StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)"
			+ " values(0,@OutPut,@SubjectName,@ExamName,@PaperFen,@ExamTime,@Start,@End,@IsCheck,@Status,@TypeName,'N',0,@Flag,@RubricDist,@FenDist,@MemoDist,@InputMan,@Diff,@Lore,@CheckMan,@Now);SELECT @@IDENTITY", p));
	else
		Scalar("update PaperInfo set OutPutType=@OutPut,SubjectName=@SubjectName,ExamName=@ExamName,PaperFen=@PaperFen,ExamTime=@ExamTime,PaperStartTime=@Start,PaperEndTime=@End,IsCheck=@IsCheck,PaperStatus=@Status,RubricTypeName=@TypeName,Flag=@Flag,RubricDist=@RubricDist,FenDist=@FenDist,MemoDist=@MemoDist,PaperDiff=@Diff,LoreDist=@Lore,CheckMan=@CheckMan where ID=@ID", p);
	if (checkMan != "")
		Scalar("delete from SysTip where FormTable='PaperInfo' and FormID=@ID and GetNumber=@CheckMan;insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(@Title,'','PaperInfo/CheckPaperList.aspx','B',@Now,'A',@CheckMan,@Send,'PaperInfo',@ID)",
			"@Title", "试卷《" + txtExamName.Text.Trim() + "》待审核", "@Now", DateTime.Now.ToString(), "@CheckMan", checkMan, "@Send", Cookie("ExamUserCode"), "@ID", id);
	return id;
}
// 综合题（第十项）：RubricDist 为所选题号、FenDist 为各题每空分值，都以 _ 连接（未选为 0），如 ShowPaperInfo、AddJoinMan、JoinExam 所读；
// 每题在总分中计 空数（___）× 每空分值。Returns false after an alert.
bool RubricJ(out string ids, out string fens, ref double paperFen, ref int total)
{
	string[] id = T("txtRubricJ").Text.Split(new char[] { '#', ',', '_' }, StringSplitOptions.RemoveEmptyEntries), fen = T("txtFenJ").Text.Trim().Split('_');
	ids = id.Length == 0 ? "0" : string.Join("_", id); fens = id.Length == 0 ? "0" : T("txtFenJ").Text.Trim();
	for (int k = 0; k < id.Length; k++)
	{
		int rid; double f;
		if (fen.Length != id.Length || !int.TryParse(id[k].Trim(), out rid) || !double.TryParse(fen[k], out f) || f < 0) { Alert("请输入合法的题数和分值！"); return false; }
		paperFen += f * (Convert.ToString(Scalar("select RubricTitle from RubricInfo where ID=@ID", "@ID", rid)).Replace("___", "〓").Split('〓').Length - 1);
	}
	total += id.Length;
	return true;
}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>人工组卷</title>
<script type="text/javascript">
function ChooseJ() {
  window.open('FrmShowSelectTypeJ.aspx?SubjectID=' + encodeURIComponent(document.getElementById('hidSubjectID').value) + '&LoreName=' + encodeURIComponent(document.getElementById('txtLoreName').value || document.getElementById('hidLoreList').value.split('|').join(',')) + '&ExamType=' + document.getElementById('DDLExamType').value + '&ReadOther=' + (document.getElementById('CBIsRead').checked ? '0' : '1'), 'SelectTypeJ', 'width=700,height=500,scrollbars=yes,resizable=yes');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table border="0" cellpadding="4" cellspacing="0"><tr>
<td><a href="RndAddPaper.aspx?ID=0"><asp:Image id="ImageRndPaper" runat="server" ImageUrl="../image/Head/RandPaperA.gif" AlternateText="随机组卷" />随机组卷</a></td>
<td><a href="CustomAddPaper.aspx?ID=0&amp;New=1"><asp:Image id="ImageCustomPaper" runat="server" ImageUrl="../image/Head/UserPaperA.gif" AlternateText="人工组卷" />人工组卷</a></td>
<td><a href="CheckPaperList.aspx"><asp:Image id="ImageCheckPaper" runat="server" ImageUrl="../image/Head/CheckPaperA.gif" AlternateText="试卷审核" />试卷审核</a></td>
<td><a href="ManagPaperList.aspx"><asp:Image id="ImageManagPaper" runat="server" ImageUrl="../image/Head/ManagPaperA.gif" AlternateText="试卷管理" />试卷管理</a></td>
<td><a href="TemplPaperList.aspx"><asp:Image id="ImageTempletPaper" runat="server" ImageUrl="../image/Head/TempletPaperA.gif" AlternateText="试卷模板" />试卷模板</a></td>
<td><a href="FrmJoinExamUser.aspx"><asp:Image id="ImgRacingSet" runat="server" ImageUrl="../image/Head/JoinTempA.gif" AlternateText="参考人员模板" />参考人员模板</a></td>
</tr></table>
<table width="100%" border="0" cellpadding="3">
<tr><td colspan="2"><b>人工组卷 第一步：设置试卷信息并挑选试题</b></td></tr>
<tr><td align="right" width="18%">考试名称：</td><td><asp:TextBox id="txtExamName" runat="server" Width="300"></asp:TextBox></td></tr>
<tr><td align="right">考试科目：</td><td><asp:TextBox id="txtSubjectName" runat="server" Width="300" onkeydown="return false;"></asp:TextBox>
<input type="hidden" id="hidSubjectID" runat="server"><input type="hidden" id="hidLoreList" runat="server">
<a href="#" onclick="window.open('FrmChooseSubject.aspx','ChooseSubject','width=420,height=360,scrollbars=yes');return false;">选择科目</a></td></tr>
<tr><td align="right">知识点：</td><td><asp:TextBox id="txtLoreName" runat="server" Width="300"></asp:TextBox>
<a href="#" onclick="window.open('FrmChooseLore.aspx','ChooseLore','width=360,height=400,scrollbars=yes');return false;">选择知识点</a>（多个用逗号分隔，不填为科目的全部知识点）</td></tr>
<tr><td align="right">题库类型：</td><td><asp:DropDownList id="DDLExamType" runat="server"><asp:ListItem Value="A" Selected="True">正规题库</asp:ListItem><asp:ListItem Value="B">练习题库</asp:ListItem></asp:DropDownList>
<asp:CheckBox id="CBIsRead" runat="server" Checked="True" Text="包含共享试题"></asp:CheckBox></td></tr>
<tr><td align="right">试卷类型：</td><td><asp:DropDownList id="DDLPaperStatus" runat="server"><asp:ListItem Value="A" Selected="True">正规试卷</asp:ListItem><asp:ListItem Value="B">练习试卷</asp:ListItem><asp:ListItem Value="C">模拟试卷</asp:ListItem><asp:ListItem Value="D">竞赛试卷</asp:ListItem></asp:DropDownList>
难易程度：<asp:DropDownList id="DDLPaperDiff" runat="server"><asp:ListItem Value="A">难</asp:ListItem><asp:ListItem Value="B">较难</asp:ListItem><asp:ListItem Value="C" Selected="True">中等</asp:ListItem><asp:ListItem Value="D">较易</asp:ListItem><asp:ListItem Value="E">容易</asp:ListItem></asp:DropDownList></td></tr>
<tr><td align="right">考试时长：</td><td><asp:TextBox id="txtExamTime" runat="server" Width="60">60</asp:TextBox>分钟
显示方式：<asp:DropDownList id="DDLOutPutType" runat="server"><asp:ListItem Value="Y" Selected="True">整卷显示</asp:ListItem><asp:ListItem Value="N">逐题显示</asp:ListItem></asp:DropDownList></td></tr>
<tr><td align="right">有效时间：</td><td><asp:TextBox id="txtStartTime" runat="server" Width="130"></asp:TextBox> -- <asp:TextBox id="txtEndTime" runat="server" Width="130"></asp:TextBox></td></tr>
<tr><td align="right">审核人员：</td><td><asp:DropDownList id="DDLCheckMan" runat="server"></asp:DropDownList></td></tr>
<tr><td align="right" valign="top">题型分布：</td><td><table border="1" cellpadding="3" cellspacing="0">
<tr><td>题型</td><td>题数</td><td>每题分值</td><td>说明</td><td>已选试题编号</td><td></td></tr>
<tr><td><asp:Label id="labTypeA" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumA" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenA" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoA" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricA" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseA" runat="server" CommandArgument="A" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeB" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumB" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenB" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoB" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricB" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseB" runat="server" CommandArgument="B" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeC" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumC" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenC" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoC" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricC" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseC" runat="server" CommandArgument="C" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeD" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumD" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenD" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoD" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricD" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseD" runat="server" CommandArgument="D" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeE" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumE" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenE" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoE" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricE" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseE" runat="server" CommandArgument="E" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeF" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumF" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenF" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoF" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricF" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseF" runat="server" CommandArgument="F" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeG" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumG" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenG" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoG" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricG" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseG" runat="server" CommandArgument="G" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeH" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumH" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenH" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoH" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricH" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseH" runat="server" CommandArgument="H" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeI" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumI" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenI" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoI" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricI" runat="server" Width="120"></asp:TextBox></td><td><asp:LinkButton id="LBChooseI" runat="server" CommandArgument="I" OnCommand="Choose_Command">选题</asp:LinkButton></td></tr>
<tr><td><asp:Label id="labTypeJ" runat="server"></asp:Label></td><td><asp:TextBox id="txtSumJ" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtFenJ" runat="server" Width="50">0</asp:TextBox></td><td><asp:TextBox id="txtMemoJ" runat="server" Width="200"></asp:TextBox></td><td><asp:TextBox id="txtRubricJ" runat="server" Width="120" onkeydown="return false;"></asp:TextBox></td><td><a href="#" onclick="ChooseJ();return false;">选题</a></td></tr>
</table></td></tr>
<tr><td colspan="2" align="center"><asp:Button id="ImgButNext" runat="server" Text="下一步" OnClick="ImgButNext_Click"></asp:Button></td></tr>
</table>
</form>
</body>
</html>
