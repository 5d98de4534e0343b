/*
 * Drives the system administration pages under ManagSys and the grading pages under CheckPaper end
 * to end through a Browser session, then checks both the returned HTML and the database rows the
 * pages wrote. Most tests log in as admin, load a page with Get, then send a Post or a postback
 * Event built from that loaded page, so each request carries the state of the page it came from.
 * Tests that change data first record a table's highest id or the prior values, then delete or
 * restore in finally, so the shared sample users (stu01, reg01, test) and the grading paper stay
 * as other tests expect them. Notice is the reply the trial edition gives to saves it does not
 * carry out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The system administration pages (ManagSys) and the grading of subjective answers (CheckPaper).</summary>
	public class ManagSysTests
	{
		/// <summary>
		/// Exact reply text for a blocked save; tests that post to such pages assert this text
		/// appears instead of checking any row.
		/// </summary>
		private const string Notice = "此版本为试用，此功能暂未开放";

		// ---------------------------------------------------------------- helpers of this area

		private static object One(string sql, params (string, object)[] args) => Db.Scalar(sql, args);

		/// <summary>Clicks the row's command link whose target ends with the given id (or the n-th command of the row).</summary>
		private static Task<Page> RowCommand(Browser b, Page p, string rowText, int index, Dictionary<string, string> values = null) =>
			b.Event(p, Page.PostBackTargets(p.Row(rowText))[index], values);

		/// <summary>
		/// Builds the form-field overrides from pairs; ToDictionary throws ArgumentException on a
		/// repeated key, so each field name can appear once per call.
		/// </summary>
		private static Dictionary<string, string> V(params (string k, string v)[] kv) => kv.ToDictionary(x => x.k, x => x.v);

		/// <summary>
		/// The grading paper is found by its exam name, and several tests use this id both to set
		/// up rows and to reset them in finally.
		/// </summary>
		private static int PaperId() => Convert.ToInt32(One("select id from paperinfo where examname='主观题批改示例'"));

		// ---------------------------------------------------------------- jobs

		[Fact]
		public async Task AdminApprovesAPendingUserWhoIsEnrolledInTheFixedPapers()
		{
			// The highest ids of the three tables the approval can write to are taken first, so
			// DeleteRowsAfter in finally removes only rows added above them.
			long log = Db.MaxId("sysloginfo"), eu = Db.MaxId("examuser"), pd = Db.MaxId("paperdata");
			int paper = PaperId();
			// lastjoin='Y' places the sample paper among those an approved user is enrolled in,
			// which the examuser count below depends on; it must be set before the approval click.
			Db.Execute("update paperinfo set lastjoin='Y' where id=@p", ("p", paper));
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("ManagSys/ManagUserList.aspx");
				Assert.Contains("href=\"CheckUser.aspx\"", list.Html);
				Page check = await b.Get("ManagSys/CheckUser.aspx");
				Assert.Contains("待审考生", check.Html);
				// The checkbox's generated control name is found inside reg01's row and ticked,
				// and LBUse is fired from the same page, so only reg01 is approved.
				Page done = await b.Event(check, "LBUse", V((Page.NameIn(check.Row("reg01"), "CheckBoxSelect"), "on")));
				// Approval sets the flag to A; finally puts back B, the pending value that keeps
				// reg01 listed on CheckUser for the other tests.
				Assert.Equal("A", One("select flag from userinfo where usercode='reg01'"));
				Assert.DoesNotContain("待审考生", done.Html);
				Assert.Equal(1L, One("select count(*) from examuser where usercode='reg01' and paperid=@p", ("p", paper)));
				// The log entry is matched by the bracketed user code in its text and counted only
				// above the recorded mark.
				Assert.Equal(1L, One("select count(*) from sysloginfo where id>@m and logdisp like '%[reg01]%'", ("m", log)));
			}
			finally
			{
				Db.Execute("update paperinfo set lastjoin='N' where id=@p", ("p", paper));
				Db.Execute("update userinfo set flag='B' where usercode='reg01'");
				// Rows from this run are removed from all three tables in one call.
				Db.DeleteRowsAfter(("sysloginfo", log), ("examuser", eu), ("paperdata", pd));
			}
		}

		[Fact]
		public async Task AdminDeletesAPendingUserAndItsPowers()
		{
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page check = await b.Get("ManagSys/CheckUser.aspx");
				// LBDel with reg01's box ticked must remove both the user row and its userpower
				// row, checked below.
				await b.Event(check, "LBDel", V((Page.NameIn(check.Row("reg01"), "CheckBoxSelect"), "on")));
				Assert.Equal(0L, One("select count(*) from userinfo where usercode='reg01'"));
				Assert.Equal(0L, One("select count(*) from userpower where usercode='reg01'"));
			}
			finally
			{
				// reg01 is re-created only when the page really deleted it, so a failed delete
				// does not leave a second row; it comes back pending (flag B) with an empty
				// userpower row.
				if (Convert.ToInt64(One("select count(*) from userinfo where usercode='reg01'")) == 0)
				{
					Db.Execute("insert into userinfo (usercode,username,userpwd,usersex,deptid,worker,userphoto,userlevel,sysmanager,flag,styleinfo,handcombno,usermember,userfen,racingfen,updatetime,inputunit) " +
						"values ('reg01','待审考生','670B14728AD9902AECBA','女',1,'职员','','A','N','B','N','13800000001',1,0,0,now(),now())");
					Db.Execute("insert into userpower (usercode,lookpaperid,checkpaperid) values ('reg01','','')");
				}
				// Only the log rows written by the delete are removed.
				Db.DeleteRowsAfter(("sysloginfo", log));
			}
		}

		[Fact]
		public async Task AdminBrowsesSearchesAndExportsTheUserList()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("ManagSys/ManagUserList.aspx");
			Assert.Contains("系统管理员", list.Html);
			Assert.Contains("示例考生", list.Html);
			Assert.Contains("EditUserInfo('", list.Html);
			Assert.Contains("function EditUserInfo", list.Html);
			// DDLQuery names the column searched and txtQuery the text; the admin row must drop
			// out of a name search for the sample prefix.
			Page found = await b.Post(list, "ImgButQuery", V(("DDLQuery", "a.UserName"), ("txtQuery", "示例")));
			Assert.Contains("stu01", found.Html);
			Assert.DoesNotContain("系统管理员", found.Html);
			Page examinees = await b.Post(list, "ImgButQuery", V(("DDLQuery", "UserLevel"), ("txtQuery", "考生")));   // the level as the list shows it
			Assert.Contains("stu01", examinees.Html);
			Assert.DoesNotContain("系统管理员", examinees.Html);
			// The export post answers with a script call that shows the export, not the file
			// itself; the download links are checked on the separate backup pages for department
			// 1.
			Page csv = await b.Post(list, "ImgButUserExp");
			Assert.Contains("ShowExpInfo()", csv.Html);
			Assert.Contains("BackUserExcel.aspx", list.Html);
			Assert.Contains("FrmDownLoad.aspx?FileName=UserRec.csv", (await b.Get("ManagSys/BackUserExcel.aspx?DeptID=1")).Html);
			Assert.Contains("FrmDownLoad.aspx?FileName=UserRec.txt", (await b.Get("ManagSys/BackUserTxt.aspx?DeptID=1")).Html);
		}

		[Fact]
		public async Task AdminOpensAUserChecksCodesAndSavingAnswersTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			// The edit page is addressed by the numeric row id, not by the user code.
			int id = Convert.ToInt32(One("select id from userinfo where usercode='stu01'"));
			Page edit = await b.Get($"ManagSys/AddUserInfo.aspx?ID={id}");
			Assert.Contains("value=\"stu01\"", edit.Html);
			Assert.Equal("示例考生", edit.Fields["txtUserName"]);
			Page blank = await b.Get("ManagSys/AddUserInfo.aspx");
			// Both code checks post from the same blank page with imageButton set to false, so
			// neither request sees the other's result.
			Page taken = await b.Post(blank, "butCheck", V(("txtUserCode", "stu01")), imageButton: false);
			Assert.Contains("准考证号已经存在", taken.Html);
			Page free = await b.Post(blank, "butCheck", V(("txtUserCode", "nobody99")), imageButton: false);
			Assert.Contains("准考证号不存在，可以注册", free.Html);
			// Saving an existing user only returns the trial notice; no row is checked here.
			Assert.Contains(Notice, (await b.Post(edit, "ImgButDefault")).Html);
		}

		[Fact]
		public async Task AdminQueuesAnSmsForChosenUsersWhenHandCombIsOn()
		{
			// The send-user link and SMS page depend on HandComb being 1; finally sets it back to
			// 0 and removes queued messages above the mark.
			long sms = Db.MaxId("combsendinfo");
			Db.Execute("update sysparminfo set parmvalue='1' where parmmemo='HandComb'");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Assert.Contains("ShowSendUser()", (await b.Get("ManagSys/ManagUserList.aspx")).Html);
				Page send = await b.Get("ManagSys/SendInfo.aspx");
				// The user code and name fields take comma-terminated lists, here holding a single
				// user.
				Page sent = await b.Post(send, "ImgButAdd", V(("txtusername", "stu01,"), ("txtname", "示例考生,"), ("txtSendDoc", "明天九点考试")));
				Assert.Contains("发送手机短信操作成功", sent.Html);
				// Only the message queued by this test is read, and its target number must be the
				// one expected for stu01.
				Assert.Equal("13800000002", One("select getinfonumber from combsendinfo where id>@m", ("m", sms)));
			}
			finally { Db.Execute("update sysparminfo set parmvalue='0' where parmmemo='HandComb'"); Db.DeleteRowsAfter(("combsendinfo", sms)); }
		}

		[Fact]
		public async Task HeadcountReportCountsUsersPerJobTitle()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("ManagSys/ManagUserList.aspx");
			// The report link is taken from the list page with its query string, then HTML-decoded
			// because the page writes ampersands as &amp;.
			string link = System.Net.WebUtility.HtmlDecode(Regex.Match(list.Html, "href='(FrmShowCountUser.aspx[^']*)'").Groups[1].Value);
			Page report = await b.Get("ManagSys/" + link);
			// The report must name the department and the job title it counts.
			Assert.Contains("总公司", report.Html);
			Assert.Contains("职员", report.Html);
		}

		[Fact]
		public async Task AdminBrowsesTheDepartmentTreeAndEditsAnswerTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page dept = await b.Get("ManagSys/ManagDept.aspx");
			Assert.Contains("总公司", dept.Html);
			// Pulls the postback argument of the 总公司 node out of the tree's script link; the
			// pattern accepts a quote written plainly or as &#39; and captures the dotted value
			// path between the quotes.
			string node = Regex.Match(dept.Html, @"TreeViewDept(?:'|&#39;),(?:'|&#39;)([\d.]+)(?:'|&#39;)\)""><span>总公司<").Groups[1].Value;
			// Selecting the node fills the edit fields with that department's data.
			Page picked = await b.Event(dept, "TreeViewDept", argument: node);
			Assert.Equal("总公司", picked.Fields["txtDeptName"]);
			// Adding a department from the selected node is answered with the trial notice.
			Assert.Contains(Notice, (await b.Post(picked, "ImgButAddDept", V(("txtAddName", "新部门")))).Html);
		}

		[Fact]
		public async Task AdminAddsRenamesAndDeletesAJobTitle()
		{
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// The new title is posted from a fresh GET of the page, and the reply lists the
				// added row.
				Page page = await b.Post(await b.Get("ManagSys/ManagWorker.aspx"), "ImgButAdd", V(("txtWorkName", "测试职务")));
				Assert.Contains("测试职务", page.Html);
				// Command 0 of the row switches it into edit mode.
				Page editing = await RowCommand(b, page, "测试职务", 0);
				// Finds the name of the text box holding the title in either attribute order: each
				// alternative captures the name in its own group, so the first successful group
				// after group 0 is taken.
				string box = Regex.Match(editing.Row("测试职务"), "name=\"([^\"]+)\"[^>]*value=\"测试职务\"|value=\"测试职务\"[^>]*name=\"([^\"]+)\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
				// In edit mode, command 0 of the same row saves, sent with the new text in that
				// box.
				Page renamed = await RowCommand(b, editing, "测试职务", 0, V((box, "测试职务二")));
				Assert.Equal(1L, One("select count(*) from sysparminfo where parmmemo='Worker' and parmname='测试职务二'"));
				// Command 1 of the renamed row deletes it.
				await RowCommand(b, renamed, "测试职务二", 1);
				Assert.Equal(0L, One("select count(*) from sysparminfo where parmmemo='Worker' and parmname like '测试职务%'"));
			}
			finally { Db.Execute("delete from sysparminfo where parmmemo='Worker' and parmname like '测试职务%'"); }
		}

		[Fact]
		public async Task AJobTitleHeldByUsersCannotBeDeleted()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page page = await b.Get("ManagSys/ManagWorker.aspx");
			// The angle brackets tie the match to a cell whose whole text is the title, not to
			// text that merely contains it.
			Page answer = await RowCommand(b, page, ">职员<", 1);
			Assert.Contains("此职务已经存在人员", answer.Html);
			Assert.Equal(1L, One("select count(*) from sysparminfo where parmmemo='Worker' and parmname='职员'"));
			// also from its row while that row is being edited
			Page editing = await RowCommand(b, page, ">职员<", 0);
			// While the row is being edited, the delete command is picked by its LBDel target
			// rather than by position.
			answer = await b.Event(editing, Page.PostBackTargets(editing.Row(">职员<")).First(t => t.Contains("LBDel")));
			Assert.Contains("此职务已经存在人员", answer.Html);
			Assert.Equal(1L, One("select count(*) from sysparminfo where parmmemo='Worker' and parmname='职员'"));
		}

		[Fact]
		public async Task AdminAddsAUserGroupAndOpensItsMemberPicker()
		{
			// Marks both tables so the new group and its log rows are removed in finally.
			long log = Db.MaxId("sysloginfo"), grp = Db.MaxId("usergroup");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Post(await b.Get("ManagSys/UserGroup.aspx"), "ImgButAdd", V(("txtUserGroupName", "测试组")));
				Assert.Equal(1L, One("select count(*) from usergroup where groupname='测试组'"));
				long id = Convert.ToInt64(One("select id from usergroup where groupname='测试组'"));
				// The id read back from the table must appear in the member-picker call, with G as
				// its type.
				Assert.Contains($"SetTypeUser('{id}','G')", page.Html);
				Assert.Contains("FrmSetBrowEditUser.aspx?ID=", page.Html);
				// Adding the same name again is answered with the already-exists message.
				Assert.Contains("已经存在", (await b.Post(page, "ImgButAdd", V(("txtUserGroupName", "测试组")))).Html);
			}
			finally { Db.DeleteRowsAfter(("sysloginfo", log), ("usergroup", grp)); }
		}

		[Fact]
		public async Task AdminAddsAMembershipLevelAndALevelInUseCannotBeDeleted()
		{
			long lvl = Db.MaxId("memberlevel");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Get("ManagSys/FrmMemberLevel.aspx");
				Assert.Contains("FrmMemberList.aspx", page.Html);
				// Posting ImgButEdit from the fresh page creates the level; its points value 50 is
				// read back from the table.
				Page added = await b.Post(page, "ImgButEdit", V(("txtLevelName", "测试级别"), ("txtLevelFen", "50"), ("DDLRemoveType", "B"), ("txtRemoveFen", "5")));
				Assert.Equal(50L, Convert.ToInt64(One("select levelfen from memberlevel where levelname='测试级别'")));
				// Command 1 of a row deletes; 普通会员 still has members in the sample data, so the
				// delete is refused.
				Page refused = await RowCommand(b, added, "普通会员", 1);
				Assert.Contains("此会员级别存在会员信息无法删除", refused.Html);
				// The new level has no members, so the same command removes it.
				await RowCommand(b, refused, "测试级别", 1);
				Assert.Equal(0L, One("select count(*) from memberlevel where levelname='测试级别'"));
			}
			finally { Db.DeleteRowsAfter(("memberlevel", lvl)); }
		}

		[Fact]
		public async Task AdminChangesAMembersLevelRechargesPointsAndExports()
		{
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("ManagSys/FrmMemberList.aspx");
				Assert.Contains("示例考生", list.Html);
				// Command 0 opens stu01's row for editing, the level dropdown's generated name is
				// read from that row, and command 0 again saves the chosen level id.
				Page editing = await RowCommand(b, list, "stu01", 0);
				string ddl = Page.NameIn(editing.Row("stu01"), "DDLMemberLevel");
				string high = One("select id from memberlevel where levelname='高级会员'").ToString();
				Page saved = await RowCommand(b, editing, "stu01", 0, V((ddl, high)));
				// finally resets userfen to 0, so the 100 here comes from the level change alone.
				Assert.Equal(100L, Convert.ToInt64(One("select userfen from userinfo where usercode='stu01'")));
				await RowCommand(b, saved, "stu01", 1);
				// Command 1 recharges the member, adding 100 points: 100 becomes 200.
				Assert.Equal(200L, Convert.ToInt64(One("select userfen from userinfo where usercode='stu01'")));
				Assert.Contains("ShowExpInfo()", (await b.Post(saved, "ImgButUserExp", V(("DDLQuery", "LevelName"), ("txtQuery", "高级")))).Html);
				string csv = await b.Download("ExpMemberInfo.csv");   // exported with the 会员级别 filter: only stu01 is 高级会员
				Assert.Contains("stu01,示例考生,", csv);
				Assert.DoesNotContain("test,测试考生,", csv);
				Assert.Contains("FrmDownLoad.aspx?FileName=UserLevelRec.csv", (await b.Get("ManagSys/BackUserLevelExcel.aspx?DeptID=1")).Html);
				Assert.Contains("FrmDownLoad.aspx?FileName=UserLevelRec.txt", (await b.Get("ManagSys/BackUserLevelTxt.aspx?DeptID=1")).Html);
			}
			finally
			{
				// Puts stu01 back to level 1 with no points, the state the points assertions above
				// start from.
				Db.Execute("update userinfo set usermember=1,userfen=0 where usercode='stu01'");
				Db.DeleteRowsAfter(("sysloginfo", log));
			}
		}

		[Fact]
		public async Task AdminAddsASubjectAndItsKnowledgePoints()
		{
			// Marks the three tables so the new subject, its knowledge points and log rows are
			// removed in finally.
			long log = Db.MaxId("sysloginfo"), subj = Db.MaxId("subjectinfo"), parm = Db.MaxId("sysparminfo");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Post(await b.Get("ManagSys/ManagSubjectInfo.aspx"), "ImgButAdd", V(("txtSubjectName", "测试科目")));
				long id = Convert.ToInt64(One("select id from subjectinfo where subjectname='测试科目'"));
				// The subject's id read from the table must be passed to the knowledge-point
				// script call.
				Assert.Contains($"SetLoreInfo('{id}')", page.Html);
				Assert.Contains("function SetLoreInfo", page.Html);
				Page lore = await b.Get($"ManagSys/SetLoreInfo.aspx?SubjectID={id}");
				await b.Post(lore, "ImgButAdd", V(("txtLoreName", "测试知识点")));
				// Knowledge points are sysparminfo rows of type LoreInfo whose parmvalue holds the
				// subject id as text.
				Assert.Equal(1L, One("select count(*) from sysparminfo where parmmemo='LoreInfo' and parmvalue=@v and parmname='测试知识点'", ("v", id.ToString())));
				long hardware = Convert.ToInt64(One("select count(*) from rubricinfo where lorename='计算机硬件'"));   // questions of 计算机基础
				// Adds a point named like one under the existing subject, but under the new
				// subject; the rename below must touch only this one.
				Page same = await b.Post(lore, "ImgButAdd", V(("txtLoreName", "计算机硬件")));
				Page editing = await RowCommand(b, same, "计算机硬件", 0);
				string box = Regex.Match(editing.Row("计算机硬件"), "name=\"([^\"]+)\"[^>]*value=\"计算机硬件\"|value=\"计算机硬件\"[^>]*name=\"([^\"]+)\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
				await RowCommand(b, editing, "计算机硬件", 0, V((box, "测试硬件")));
				Assert.Equal(1L, One("select count(*) from sysparminfo where parmmemo='LoreInfo' and parmvalue=@v and parmname='测试硬件'", ("v", id.ToString())));
				// The question count for the old name is unchanged, so questions of the other
				// subject were not renamed along with the new point.
				Assert.Equal(hardware, Convert.ToInt64(One("select count(*) from rubricinfo where lorename='计算机硬件'")));
			}
			finally { Db.Execute("update rubricinfo set lorename='计算机硬件' where lorename='测试硬件'"); Db.DeleteRowsAfter(("sysloginfo", log), ("subjectinfo", subj), ("sysparminfo", parm)); }
		}

		[Fact]
		public async Task ASubjectWithQuestionsCannotBeDeleted()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page page = await b.Get("ManagSys/ManagSubjectInfo.aspx");
			// The delete command is taken as the last postback target of the row, so the test does
			// not depend on how many commands come before it.
			Page answer = await RowCommand(b, page, "计算机基础", Page.PostBackTargets(page.Row("计算机基础")).Count - 1);
			Assert.Contains("此科目中存在试题,无法删除", answer.Html);
		}

		[Fact]
		public async Task AdminAddsAGradeArchiveCabinet()
		{
			long log = Db.MaxId("sysloginfo"), fold = Db.MaxId("gradefolder");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// Shared column list for the two direct inserts; each select takes the parent's id
				// as upid by looking the parent up by name.
				string cols = "insert into gradefolder (foldernumber,foldername,upid,browusercode,browusername,editusercode,editusername,inputuser,inputtime) select ";
				// Builds a child and grandchild under 成绩档案柜一 whose edit list holds only test, so
				// admin is not among their editors.
				Db.Execute(cols + "'T02','测试子柜',id,',所有人员,',',所有人员,',',test,',',测试考生,','系统管理员',now() from gradefolder where foldername='成绩档案柜一'");
				Db.Execute(cols + "'T03','测试孙柜',id,',所有人员,',',所有人员,',',test,',',测试考生,','系统管理员',now() from gradefolder where foldername='测试子柜'");
				Page page = await b.Get("ManagSys/ManagArchiveInfo.aspx");
				Assert.Contains("成绩档案柜一", page.Html);
				// A top-level cabinet with admin as editor; the stored code list is wrapped in
				// commas.
				Page added = await b.Post(page, "ImgButAdd", V(("txtMFolderNumber", "T01"), ("txtMFolderName", "测试档案柜"), ("txtMBusername", ""), ("txtMBname", ""), ("txtMCusername", "admin"), ("txtMCname", "系统管理员")));
				Assert.Equal(",admin,", One("select editusercode from gradefolder where foldername='测试档案柜'"));
				// a folder whose parent admin may not manage (so the parent list leaves it out) keeps its parent when saved
				string node = Regex.Match(added.Html, @"TreeViewFolder(?:'|&#39;),(?:'|&#39;)([\d.]+)(?:'|&#39;)\)""><span>测试孙柜<").Groups[1].Value;
				// Selects the grandchild in the tree and saves it unchanged; its upid must still
				// point to the child.
				await b.Post(await b.Event(added, "TreeViewFolder", argument: node), "ImgButEdit");
				Assert.Equal(One("select id from gradefolder where foldername='测试子柜'"), One("select upid from gradefolder where foldername='测试孙柜'"));
				// a sub-folder added under such a folder is saved under it, not at the top level
				string sub = Regex.Match(added.Html, @"TreeViewFolder(?:'|&#39;),(?:'|&#39;)([\d.]+)(?:'|&#39;)\)""><span>测试子柜<").Groups[1].Value;
				// Adds a sub-folder while the child is selected, posted from the page the tree
				// event returned.
				await b.Post(await b.Event(added, "TreeViewFolder", argument: sub), "ImgButCAdd", V(("txtCFolderNumber", "T04"), ("txtCFolderName", "测试新子柜"), ("txtCCusername", "admin"), ("txtCCname", "系统管理员")));
				Assert.Equal(One("select id from gradefolder where foldername='测试子柜'"), One("select upid from gradefolder where foldername='测试新子柜'"));
				// a folder that holds sub-folders is not deleted, so that they stay in the tree
				Page del = await b.Post(await b.Event(added, "TreeViewFolder", argument: sub), "ImgButDel");
				// The child holds the grandchild and the new sub-folder, so the delete is refused
				// and the row stays.
				Assert.Contains("档案柜中存在子档案柜,无法删除", del.Html);
				Assert.Equal(1L, One("select count(*) from gradefolder where foldername='测试子柜'"));
			}
			finally { Db.DeleteRowsAfter(("sysloginfo", log), ("gradefolder", fold)); }
		}

		[Fact]
		public async Task AnIpRangeSavedInManagIpKeepsOrdinaryUsersOutsideIt()
		{
			// restrict is a reserved word in SQL, so the table name is passed in double quotes
			// here and in every query on it.
			long log = Db.MaxId("sysloginfo"), res = Db.MaxId("\"restrict\"");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Get("ManagSys/ManagIP.aspx");
				await b.Post(page, "ImgButAdd", V(("txtStartIP", "10.0.0.1"), ("txtEndIP", "10.0.0.9")));
				Assert.Equal("10.0.0.9", One("select endset from \"restrict\" where id>@m", ("m", res)));
				// Fresh Browser instances log in without the admin session: test must not reach
				// the main frame, while admin still does.
				Page refused = await new Browser().Login("test");
				Assert.DoesNotContain("OpenMainFrm('FrmSysMain.htm')", refused.Html);
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("admin")).Html);
			}
			finally { Db.DeleteRowsAfter(("sysloginfo", log), ("\"restrict\"", res)); }
		}

		[Fact]
		public async Task AdminAddsAndDeletesALoginTimeWindow()
		{
			long log = Db.MaxId("sysloginfo"), res = Db.MaxId("\"restrict\"");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// The window is saved with flag B in the restrict table, counted above the mark.
				Page page = await b.Post(await b.Get("ManagSys/ManagTime.aspx"), "ImgButAdd",
					V(("txtStartDate", "2030-01-01"), ("DDLStartH", "08"), ("DDLStartM", "00"), ("txtEndDate", "2030-01-02"), ("DDLEndH", "18"), ("DDLEndM", "30")));
				Assert.Equal(1L, One("select count(*) from \"restrict\" where flag='B' and id>@m", ("m", res)));
				Assert.Contains("2030", page.Html);
				// Command 0 of the row deletes the window.
				await RowCommand(b, page, "2030", 0);
				Assert.Equal(0L, One("select count(*) from \"restrict\" where flag='B' and id>@m", ("m", res)));
				Page typo = await b.Post(page, "ImgButAdd", V(("txtStartDate", "2030-01-32"), ("txtEndDate", "2030-02-01")));   // a typed day that does not exist gets the alert
				Assert.Contains("起止时间不能大于结止时间", typo.Html);
				Page reversed = await b.Post(page, "ImgButAdd", V(("txtStartDate", "2030-01-01"), ("DDLStartH", "18"), ("DDLStartM", "00"), ("txtEndDate", "2030-01-01"), ("DDLEndH", "08"), ("DDLEndM", "00")));   // a same-day window that ends before it starts gets the alert
				Assert.Contains("起止时间不能大于结止时间", reversed.Html);
				// Neither refused post added a row.
				Assert.Equal(0L, One("select count(*) from \"restrict\" where flag='B' and id>@m", ("m", res)));
			}
			finally { Db.DeleteRowsAfter(("sysloginfo", log), ("\"restrict\"", res)); }
		}

		[Fact]
		public async Task AdminSavesTheExamInstructions()
		{
			// Keeps the current instructions so finally can write them back.
			string old = One("select exameemo from sysinfo").ToString();
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Get("ManagSys/ManagExamWarn.aspx");
				Assert.Contains("请在规定时间内独立完成考试", page.Html);
				// RBLShowType is stored as the ExamWarnShow parameter; finally sets it back to Y.
				Page saved = await b.Post(page, "ImgButEdit", V(("txtExamMemo", "请带好准考证。"), ("RBLShowType", "N")));
				Assert.Contains("保存考试注意事项操作成功", saved.Html);
				Assert.Equal("请带好准考证。", One("select exameemo from sysinfo"));
				Assert.Equal("N", One("select parmvalue from sysparminfo where parmmemo='ExamWarnShow'"));
			}
			finally
			{
				Db.Execute("update sysinfo set exameemo=@t", ("t", old));
				Db.Execute("update sysparminfo set parmvalue='Y' where parmmemo='ExamWarnShow'");
			}
		}

		[Fact]
		public async Task AdminRenamesAQuestionType()
		{
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Get("ManagSys/ManagRubricType.aspx");
				// Type E is the one edited through txtRubicE.
				Assert.Equal("简答题", page.Fields["txtRubicE"]);
				await b.Post(page, "ImgButDefault", V(("txtRubicE", "问答题")));
				Assert.Equal("问答题", One("select parmname from sysparminfo where parmmemo='RubricType' and parmvalue='E'"));
				// The count of ten type rows confirms the save renamed in place rather than adding
				// a row.
				Assert.Equal(10L, One("select count(*) from sysparminfo where parmmemo='RubricType'"));
			}
			finally { Db.Execute("update sysparminfo set parmname='简答题' where parmmemo='RubricType' and parmvalue='E'"); }
		}

		[Fact]
		public async Task TheSystemSwitchesShowTheStoredValuesAndSavingAnswersTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page page = await b.Get("ManagSys/ManagSetSys.aspx");
			// The page must show the stored switch values before any post.
			Assert.Equal("10", page.Fields["txtRubricStudySum"]);
			Assert.Equal("A", page.Fields["RBLLastExam"]);
			Assert.Equal("N", page.Fields["RBLDRubric"]);
			Assert.Contains(Notice, (await b.Post(page, "ImgButDefault")).Html);
		}

		[Fact]
		public async Task TheLogoPageRefusesUploadsInTheDemoEditionAndShowImgServesTheLogo()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			// Flag=T opens the logo page, which refuses uploads and offers no save button in this
			// edition.
			Page page = await b.Get("ManagSys/ManagLogo.aspx?Flag=T");
			Assert.Contains("您无权修改单位徽标", page.Html);
			Assert.DoesNotContain("name=\"ImgButEdit\"", page.Html);
			// A small image given as Base64, stored as the logo so that ShowImg has bytes to
			// return.
			byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
			Db.Execute("update sysinfo set syslog=@g", ("g", gif));
			try
			{
				// ShowImg is fetched with a plain HttpClient outside the logged-in session, and
				// only the first gif.Length bytes of the response are compared.
				using var http = new HttpClient();
				byte[] got = await http.GetByteArrayAsync(Browser.Site + "ManagSys/ShowImg.aspx?Flag=T");
				Assert.Equal(gif, got.Take(gif.Length).ToArray());
			}
			finally { Db.Execute("update sysinfo set syslog=null"); }
		}

		[Fact]
		public async Task AdminSearchesDeletesAndExportsTheSystemLog()
		{
			long log = Db.MaxId("sysloginfo");
			// A marker log row the search and delete below work on.
			Db.Execute("insert into sysloginfo (logdisp,edituser,editdate) values ('日志测试记录','系统管理员',now())");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page page = await b.Get("ManagSys/SysLogInfo.aspx");
				Page found = await b.Post(page, "ImgButQuery", V(("DDLQuery", "LogDisp"), ("txtQuery", "日志测试")));
				Assert.Contains("日志测试记录", found.Html);
				// Login entries must be filtered out by the text search.
				Assert.DoesNotContain("登陆成功", found.Html);
				// Ticks the marker row's checkbox by its generated name and deletes it.
				await b.Event(found, "LBDel", V((Page.NameIn(found.Row("日志测试记录"), "CheckBoxSelect"), "on")));
				Assert.Equal(0L, One("select count(*) from sysloginfo where logdisp='日志测试记录'"));
				Assert.Contains("FrmDownLoad.aspx?FileName=SysLogRec.csv", (await b.Get("ManagSys/BackExcel.aspx")).Html);
				Assert.Contains("FrmDownLoad.aspx?FileName=SysLogRec.txt", (await b.Get("ManagSys/BackTxt.aspx")).Html);
			}
			finally { Db.Execute("delete from sysloginfo where logdisp='日志测试记录'"); Db.DeleteRowsAfter(("sysloginfo", log)); }
		}

		[Fact]
		public async Task TheMenuEditorShowsTheMenusAndSavingAnswersTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page frames = await b.Get("ManagSys/SysMenuFrame.htm");
			Assert.Contains("name=\"SysMenuMain\"", frames.Html);
			Page tree = await b.Get("ManagSys/SysMenuTree.aspx");
			Assert.Contains("target=\"SysMenuMain\"", tree.Html);
			long child = Convert.ToInt64(One("select id from childmenu where menuurl='ManagSys/UserGroup.aspx'"));
			// The tree writes the ampersand encoded as &amp;, while the request below uses a plain
			// &.
			Assert.Contains($"ManagMenuInfo.aspx?Type=C&amp;ID={child}", tree.Html);
			Page info = await b.Get($"ManagSys/ManagMenuInfo.aspx?Type=C&ID={child}");
			// The child menu's form is filled with its stored URL.
			Assert.Equal("ManagSys/UserGroup.aspx", info.Fields["txtChildMenuURL"]);
			Assert.Contains(Notice, (await b.Post(info, "ImgButEditChild")).Html);
			Assert.Contains("SaveImg('", (await b.Get("ManagSys/FrmChooseICO.aspx")).Html);
		}

		[Fact]
		public async Task ATeacherGradesASubmittedPaperFromTheList()
		{
			long fen = Db.MaxId("userstudyfen");
			int paper = PaperId();
			try
			{
				Db.Execute("insert into userstudyfen(usercode,formid,examstudyname,studyfen,inputdate,examorstudy) values('stu01',@p,'学习计划',5,now(),'S')", ("p", paper));   // a study-plan credit whose plan ID equals the paper's
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("CheckPaper/CheckPaperList.aspx");
				// Finds stu01's grading link for this paper on the list; an empty capture means
				// the row was not listed.
				string link = System.Net.WebUtility.HtmlDecode(Regex.Match(list.Html, "href=\"(CheckInfoing.aspx\\?PaperID=" + paper + "&amp;UserCode=stu01)\"").Groups[1].Value);
				Assert.NotEqual("", link);
				Page check = await b.Get("CheckPaper/" + link);
				Assert.Contains("处理器管理", check.Html);
				// Opening the paper marks it B, in grading, before any score is posted.
				Assert.Equal("B", One("select checkstatus from checkpaper where usercode='stu01' and paperid=@p", ("p", paper)));
				string box = Page.NameIn(check.Html, "txtEFen");
				// txtEFen is the score box for the type E answer, found by its generated name in
				// the page.
				Page done = await b.Post(check, "ImgButDefault", V((box, "8")));
				// Scores are stored as a list ending in |, here one score of 8.
				Assert.Equal("8|", One("select rubricafen from checkpaper where usercode='stu01' and paperid=@p", ("p", paper)));
				Assert.Equal("A", One("select checkstatus from checkpaper where usercode='stu01' and paperid=@p", ("p", paper)));
				// The exam row moves from C to E and its total becomes the single score, 8.
				Assert.Equal("E", One("select flag from examuser where usercode='stu01' and paperid=@p", ("p", paper)));
				Assert.Equal(8.0, Convert.ToDouble(One("select getcountfen from examuser where usercode='stu01' and paperid=@p", ("p", paper))));
				Assert.Equal(1L, One("select count(*) from userstudyfen where usercode='stu01' and formid=@p and examorstudy='E'", ("p", paper)));   // the examinee's credit, not the grader's
				Assert.Equal(0L, One("select count(*) from userstudyfen where usercode='admin' and formid=@p", ("p", paper)));
				Assert.Equal(1L, One("select count(*) from userstudyfen where usercode='stu01' and formid=@p and examorstudy='S'", ("p", paper)));   // the study credit is kept
				// A graded paper leaves the list.
				Assert.DoesNotContain("stu01", (await b.Get("CheckPaper/CheckPaperList.aspx")).Html);
			}
			finally
			{
				// Puts the grading row back to ungraded and the exam back to C with no total, the
				// state the grading tests start from.
				Db.Execute("update checkpaper set rubricafen='',checkusera='还未批改',checkstatus='A',lastcheckuser='',rubricuserafen=null where usercode='stu01' and paperid=@p", ("p", paper));
				Db.Execute("update examuser set flag='C',getcountfen=0 where usercode='stu01' and paperid=@p", ("p", paper));
				Db.DeleteRowsAfter(("userstudyfen", fen));
			}
		}

		// ---------------------------------------------------------------- rules

		[Fact]
		public async Task AScoreAboveTheQuestionsMaximumIsRefused()
		{
			int paper = PaperId();
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page check = await b.Get($"CheckPaper/CheckInfoing.aspx?PaperID={paper}&UserCode=stu01");
				// 11 is over the question's maximum, so the post is refused and the exam stays at
				// C.
				Page answer = await b.Post(check, "ImgButDefault", V((Page.NameIn(check.Html, "txtEFen"), "11")));
				Assert.Contains("简答题未批改完成或非法批改", answer.Html);
				Assert.Equal("C", One("select flag from examuser where usercode='stu01' and paperid=@p", ("p", paper)));
			}
			finally { Db.Execute("update checkpaper set checkstatus='A',lastcheckuser='' where usercode='stu01' and paperid=@p", ("p", paper)); }
		}

		[Fact]
		public async Task APaperBeingGradedByAnotherTeacherIsLocked()
		{
			int paper = PaperId();
			// Records another grader as working on the paper before admin opens it.
			Db.Execute("update checkpaper set checkstatus='B',lastcheckuser='someone' where usercode='stu01' and paperid=@p", ("p", paper));
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page check = await b.Get($"CheckPaper/CheckInfoing.aspx?PaperID={paper}&UserCode=stu01");
				Assert.Contains("此份试卷其它老师正在批改", check.Html);
				// The locked page offers no save button.
				Assert.DoesNotContain("name=\"ImgButDefault\"", check.Html);
			}
			finally { Db.Execute("update checkpaper set checkstatus='A',lastcheckuser='' where usercode='stu01' and paperid=@p", ("p", paper)); }
		}

		[Fact]
		public async Task AUserWithoutThePowerSeesNoUsers()
		{
			// test lacks both the user-management and grading powers, so neither list shows any
			// rows.
			var b = await Browser.LoggedInUnchecked("test");
			Page list = await b.Get("ManagSys/ManagUserList.aspx");
			Assert.Contains("用户管理权限未开放", list.Html);
			Assert.DoesNotContain("系统管理员", list.Html);
			Page grading = await b.Get("CheckPaper/CheckPaperList.aspx");
			Assert.Contains("批改试卷权限未开放", grading.Html);
			Assert.DoesNotContain("stu01", grading.Html);
		}
	}
}
