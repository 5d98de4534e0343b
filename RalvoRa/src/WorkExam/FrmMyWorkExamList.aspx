<%@ Page language="c#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
// 我的测评：当前考生被分配的测评试卷；未参加(A)的进入 JoinWorkExam，已交卷(C)的查看 LookSelfMyWorkExam。
void Page_Load(object sender, EventArgs e)
{
	HttpCookie c = Request.Cookies["ExamUserCode"];
	if (c == null || c.Value == "") { Response.Write("<scr" + "ipt>top.location.href='../Index.htm';</scr" + "ipt>"); Response.End(); return; }
	using (SqlConnection cn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]))
	{
		SqlDataAdapter da = new SqlDataAdapter("select a.PaperID,a.ExamName,a.SubjectName,ROUND(a.GetCountFen,2) as GetCountFen,a.Flag,b.PaperStartTime,b.PaperEndTime from WorkExamUser a,WorkPaperInfo b where a.PaperID=b.ID and a.UserCode=@UserCode order by a.PaperID desc", cn);
		da.SelectCommand.Parameters.AddWithValue("@UserCode", Server.UrlDecode(c.Value));
		DataSet ds = new DataSet(); da.Fill(ds, "W");
		DataGridInfo.DataSource = ds.Tables["W"].DefaultView; DataGridInfo.DataBind();
		labTip.Text = ds.Tables["W"].Rows.Count == 0 ? "目前没有分配给您的测评。" : "";
	}
}
protected string Action(object paperID, object flag, object start, object end)
{
	string f = Convert.ToString(flag).Trim(), id = Convert.ToString(paperID);
	if (f == "C") return "<a href='LookSelfMyWorkExam.aspx?PaperID=" + id + "'>查看结果</a>";
	if (f != "A") return "正在测评或已停考";
	if (start != DBNull.Value && DateTime.Now < Convert.ToDateTime(start)) return "测评时间未到";
	if (end != DBNull.Value && DateTime.Now > Convert.ToDateTime(end)) return "测评时间已过";
	return "<a href='#' onclick=\"if(confirm('确定要开始测评吗？')) window.open('JoinWorkExam.aspx?PaperID=" + id + "','JoinWorkExam','fullscreen=1,scrollbars=yes');return false;\"><font color=red>参加测评</font></a>";
}
</script>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>我的测评</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellpadding="3">
<tr><td><b>我的测评</b> <asp:Label id="labTip" runat="server"></asp:Label></td></tr>
<tr><td>
<asp:DataGrid id="DataGridInfo" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1" CellPadding="3">
 <Columns>
  <asp:BoundColumn DataField="ExamName" HeaderText="测评名称"></asp:BoundColumn>
  <asp:BoundColumn DataField="SubjectName" HeaderText="测评科目"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperStartTime" HeaderText="开始时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="PaperEndTime" HeaderText="结束时间"></asp:BoundColumn>
  <asp:BoundColumn DataField="GetCountFen" HeaderText="得分"></asp:BoundColumn>
  <asp:TemplateColumn HeaderText="操作"><ItemTemplate><%# Action(DataBinder.Eval(Container.DataItem,"PaperID"),DataBinder.Eval(Container.DataItem,"Flag"),DataBinder.Eval(Container.DataItem,"PaperStartTime"),DataBinder.Eval(Container.DataItem,"PaperEndTime")) %></ItemTemplate></asp:TemplateColumn>
 </Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
