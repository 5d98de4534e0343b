/*
 * Tests the frameset shell, the menus, the notice strips, the login redirects, self-registration,
 * password reset, single sign-on, the user interface for other systems, the static pages, the
 * personal pages and the user pickers, each by Browser requests checked against the HTML and Db.
 * Md5Code reproduces the 20-character form in which userpwd is stored, and ValiCode builds the
 * single sign-on code from that form plus the OtherLoginKey read from the Web.config under
 * SITE_DIR, so those tests need that variable set. Tests that change the seeded test and admin
 * users put the values back in finally blocks, and the users they create are removed with
 * DeleteUser.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The shell (frameset, menu, top bar, notices), the root pages, the personal pages (Persion) and the user pickers (SysInfoSet).</summary>
	public class ShellTests
	{
		/// <summary>
		/// The tests restore the test user's password to this value, and the password-change test
		/// expects the old password 000000 to match it.
		/// </summary>
		private const string Pwd000000 = "670B14728AD9902AECBA";

		/// <summary>
		/// Convert.ToHexString gives upper-case hex, and only the first 20 of the 32 digits of the
		/// 16-byte MD5 are kept, which matches the length of the stored userpwd values.
		/// </summary>
		private static string Md5Code(string text) => System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).Substring(0, 20);

		/// <summary>The ValiCode that the other site sends for a user: from the user code and the shared OtherLoginKey of the staged Web.config.</summary>
		private static string ValiCode(string user)
		{
			// The key is taken from the Web.config text with a regular expression that matches the
			// quoted OtherLoginKey entry.
			string md5 = Md5Code(user + Regex.Match(File.ReadAllText(Path.Combine(System.Environment.GetEnvironmentVariable("SITE_DIR"), "Web.config")), "\"OtherLoginKey\" value=\"([^\"]+)\"").Groups[1].Value);
			// Joins digits 0–4 and 15–19 of the 20-digit hash into a 10-character code; the wrong
			// codes tried in the tests have the same length.
			return md5.Substring(0, 5) + md5.Substring(15, 5);
		}

		/// <summary>The value of the option shown as text in the select named name.</summary>
		private static string Option(Page page, string name, string text)
		{
			// The select is found by its escaped exact name. Singleline lets its options span
			// lines, and the lazy match stops at its own closing tag.
			Match sel = Regex.Match(page.Html, @"<select\b[^>]*name=""" + Regex.Escape(name) + @"""[^>]*>(.*?)</select>", RegexOptions.Singleline);
			// Whitespace around the option text is allowed, and the test fails with a message if
			// the option is missing. This lets forms be filled by visible text without depending
			// on seeded ids.
			Match opt = Regex.Match(sel.Groups[1].Value, @"<option[^>]*value=""([^""]*)""[^>]*>\s*" + Regex.Escape(text) + @"\s*</option>");
			Assert.True(opt.Success, "no option " + text + " in " + name);
			return opt.Groups[1].Value;
		}

		/// <summary>Removes a user made by a test with the rows the product adds for a new user (fixed papers, powers).</summary>
		private static void DeleteUser(string code)
		{
			// Deletes the user's rows from each listed table in turn.
			foreach (string t in new[] { "userinfo", "userpower", "examuser", "paperdata", "workexamuser", "workpaperdata" })
				Db.Execute("delete from " + t + " where usercode=@c", ("c", code));
		}

		/// <summary>
		/// Returns the first value as a string, or null when Scalar returns null.
		/// </summary>
		private static string Id(string sql, params (string, object)[] args) => Db.Scalar(sql, args)?.ToString();

		// ------------------------------------------------------------------ the shell

		[Fact]
		public async Task ExamineeGetsTheFramesetTheirMenuNameAndHomePage()
		{
			Browser b = await Browser.LoggedIn("test");
			Page frames = await b.Get("FrmSysMain.htm");
			Assert.Contains("src=\"FrmTop.aspx\"", frames.Html);
			Assert.Contains("src=\"FrmTip.aspx\"", frames.Html);
			Assert.Contains("src=\"FrmMenu.aspx\"", frames.Html);
			// The main frame starts on FrmCenter.aspx, which then sends each user to their own
			// home page.
			Assert.Matches("name=\"mainFrame\" src=\"FrmCenter.aspx\"", frames.Html);
			// The top bar shows the user's name and department joined by '·'.
			Assert.Contains("测试考生·总公司", (await b.Get("FrmTop.aspx")).Html);
			Assert.Contains("location.replace('FrmExamStudy.aspx')", (await b.Get("FrmCenter.aspx")).Html);
			Page menu = await b.Get("FrmMenu.aspx");
			Assert.Contains("个人信息", menu.Html);
			// The menu writes unquoted hrefs with two spaces before target, so the exact markup is
			// matched.
			Assert.Contains("href=Persion/EditPersionInfo.aspx  target='mainFrame'", menu.Html);
			Assert.Contains("href=Persion/ExamHistoryList.aspx", menu.Html);
			// The examinee's menu has no system administration group.
			Assert.DoesNotContain("系统管理", menu.Html);
			Assert.Contains("function menuChange", menu.Html);
		}

		[Fact]
		public async Task AdministratorSeesEveryMenuGroupAndTheAdminHome()
		{
			Browser b = await Browser.LoggedIn("admin");
			Page menu = await b.Get("FrmMenu.aspx");
			Assert.Contains("个人信息", menu.Html);
			Assert.Contains("系统管理", menu.Html);
			Assert.Contains("href=SysInfoSet/RegInfo.aspx", menu.Html);
			Assert.Contains("系统管理", (await b.Get("FrmSysMenu.aspx")).Html);
			// For admin, FrmCenter.aspx sends the main frame to FrmMain.aspx instead of the
			// examinee home.
			Assert.Contains("location.replace('FrmMain.aspx')", (await b.Get("FrmCenter.aspx")).Html);
			Assert.Contains("欢迎使用网上考试系统", (await b.Get("FrmMain.aspx")).Html);
		}

		[Fact]
		public async Task NoticeStripsShowTheUsersNotices()
		{
			// A notice addressed to the test user; formtable 'ShellTest' marks it so that the
			// finally block can delete exactly this row.
			Db.Execute("insert into systip (getnumber,formtable,formid,infotitle,infourl,formtype,flag,sendnumber) values ('test','ShellTest',0,'壳层测试通知','Persion/HelpInfoList.aspx','B','A','admin')");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Assert.Contains("壳层测试通知", (await b.Get("FrmTip.aspx")).Html);
				Page top = await b.Get("LoadMainTop.aspx");
				Assert.Contains("壳层测试通知", top.Html);
				Assert.Contains("target='mainFrame'", top.Html);
				// Notices are shown to their addressee only, so admin's strip does not list it.
				Assert.DoesNotContain("壳层测试通知", (await (await Browser.LoggedIn("admin")).Get("LoadMainTop.aspx")).Html);
			}
			finally { Db.Execute("delete from systip where formtable='ShellTest'"); }
		}

		[Fact]
		public async Task LoggedOutFramesAndSubfolderPagesLeadBackToTheLogin()
		{
			var b = new Browser();
			Assert.Contains("top.location.href='Index.htm'", (await b.Get("FrmMenu.aspx")).Html);
			Assert.Contains("top.location.href='Index.htm'", (await b.Get("Persion/StudyHistoryList.aspx")).Html);
			Assert.Contains("top.location.href='Index.htm'", (await b.Get("FrmTop.aspx")).Html);
			Assert.Contains("top.location.href='Index.htm'", (await b.Get("LoadMainTop.aspx")).Html);
			// The entry page in the subfolder ends, after redirects, at the root Index.htm, which
			// holds the login form.
			Page entry = await b.Get("Persion/Index.htm");
			Assert.Equal(Browser.Site + "Index.htm", entry.Url);
			Assert.Contains("FrmLogin.aspx", entry.Html);
			// an examinee who rewrites the user cookies of the login as the administrator's is not logged in any more
			Browser test = await Browser.LoggedIn("test");
			// Once the identity cookies of a valid login are replaced, pages must treat the
			// request as logged out.
			test.Cookies.Add(new System.Uri(Browser.Site), new System.Net.Cookie("ExamUserCode", "admin"));
			test.Cookies.Add(new System.Uri(Browser.Site), new System.Net.Cookie("ExamUserLevel", "C"));
			Assert.Contains("top.location.href='Index.htm'", (await test.Get("FrmMenu.aspx")).Html);
		}

		// ------------------------------------------------------------------ registration, password reset, single sign-on

		[Fact]
		public async Task SelfRegisteredUserLogsInAfterApproval()
		{
			try
			{
				var b = new Browser();
				Page reg = await b.Get("RegUserInfo.aspx");
				// The department and worker are picked by their shown text through Option.
				Page answer = await b.Post(reg, "ImgButDefault", new Dictionary<string, string>
				{
					["txtUserCode"] = "shellreg1", ["txtUserName"] = "注册考生", ["txtNewUserPwd"] = "abc123", ["txtRNewUserPwd"] = "abc123",
					["txtInputUnit"] = "2020-01-01", ["RBLUserSex"] = "女", ["DDLDept"] = Option(reg, "DDLDept", "总公司"), ["DDLWorker"] = Option(reg, "DDLWorker", "职员"),
				});
				Assert.Contains("注册用户操作成功,等待管理员的审核", answer.Html);
				// A self-registered user is stored with flag 'B' and the password in Md5Code form,
				// and cannot log in until the flag is set to 'A'.
				Assert.Equal("B", Id("select flag from userinfo where usercode='shellreg1'"));
				Assert.Equal(Md5Code("abc123"), Id("select userpwd from userinfo where usercode='shellreg1'"));
				Assert.Contains("此准用户已被禁止使用", (await new Browser().Login("shellreg1", "abc123")).Html);
				Db.Execute("update userinfo set flag='A' where usercode='shellreg1'");
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("shellreg1", "abc123")).Html);
				// a code and a name that hold "or" (zhuoran, Gordon) and a password with an apostrophe are kept as typed:
				// the user logs in with them, and 找回密码 finds the user by that name
				reg = await b.Get("RegUserInfo.aspx");
				await b.Post(reg, "ImgButDefault", new Dictionary<string, string>
				{
					["txtUserCode"] = "shellzhuoran", ["txtUserName"] = "Gordon", ["txtNewUserPwd"] = "it's9", ["txtRNewUserPwd"] = "it's9", ["txtHandComb"] = "13800002222",
					["txtInputUnit"] = "2020-01-01", ["RBLUserSex"] = "女", ["DDLDept"] = Option(reg, "DDLDept", "总公司"), ["DDLWorker"] = Option(reg, "DDLWorker", "职员"),
				});
				Db.Execute("update userinfo set flag='A' where usercode='shellzhuoran'");
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("shellzhuoran", "it's9")).Html);
				Assert.Equal("Gordon", Id("select username from userinfo where usercode='shellzhuoran'"));
				Page find = await b.Get("FrmFindPwd.aspx");
				// The reset finds the user from code, name, phone, department and worker together.
				Assert.Contains("您的密码已经初始化为：000000", (await b.Post(find, "ImgButEdit", new Dictionary<string, string>
				{
					["txtUserCode"] = "shellzhuoran", ["txtUserName"] = "Gordon", ["txtHandComb"] = "13800002222",
					["DDLDept"] = Option(find, "DDLDept", "总公司"), ["DDLWorker"] = Option(find, "DDLWorker", "职员"),
				})).Html);
			}
			finally { DeleteUser("shellreg1"); DeleteUser("shellzhuoran"); }
		}

		[Fact]
		public async Task RegistrationRefusesAnEmptyCodeAndUnequalPasswords()
		{
			var b = new Browser();
			Page reg = await b.Get("RegUserInfo.aspx");
			// The same values are posted twice. The first post is refused for the empty code;
			// after the code is filled in, the second is refused for the passwords that differ.
			var values = new Dictionary<string, string> { ["txtUserCode"] = "", ["txtUserName"] = "注册考生", ["txtNewUserPwd"] = "abc123", ["txtRNewUserPwd"] = "abc124" };
			Assert.Contains("准考证号不可以为空", (await b.Post(reg, "ImgButDefault", values)).Html);
			values["txtUserCode"] = "shellreg2";
			Assert.Contains("两次密码不一致", (await b.Post(reg, "ImgButDefault", values)).Html);
			// Neither refused post may leave a user row.
			Assert.Null(Db.Scalar("select usercode from userinfo where usercode='shellreg2'"));
		}

		[Fact]
		public async Task ForgottenPasswordIsResetTo000000()
		{
			// Gives the test user a different password and a phone number, so the reset has to
			// change it and can match on the phone.
			Db.Execute("update userinfo set userpwd=@p, handcombno='13800001111' where usercode='test'", ("p", Md5Code("secret9")));
			try
			{
				var b = new Browser();
				Page find = await b.Get("FrmFindPwd.aspx");
				Page answer = await b.Post(find, "ImgButEdit", new Dictionary<string, string>
				{
					["txtUserCode"] = "test", ["txtUserName"] = "测试考生", ["txtHandComb"] = "13800001111",
					["DDLDept"] = Option(find, "DDLDept", "总公司"), ["DDLWorker"] = Option(find, "DDLWorker", "职员"),
				});
				Assert.Contains("您的密码已经初始化为：000000", answer.Html);
				// After the reset the stored value equals Pwd000000.
				Assert.Equal(Pwd000000, Id("select userpwd from userinfo where usercode='test'"));
			}
			finally { Db.Execute("update userinfo set userpwd=@p, handcombno='' where usercode='test'", ("p", Pwd000000)); }
		}

		[Fact]
		public async Task PasswordResetRefusesDetailsThatDoNotMatch()
		{
			var b = new Browser();
			Page find = await b.Get("FrmFindPwd.aspx");
			Page answer = await b.Post(find, "ImgButEdit", new Dictionary<string, string>
			{
				["txtUserCode"] = "admin", ["txtUserName"] = "系统管理员", ["txtHandComb"] = "",
				["DDLDept"] = Option(find, "DDLDept", "总公司"), ["DDLWorker"] = Option(find, "DDLWorker", "管理员"),
			});
			Assert.Contains("无法取回密码", answer.Html);
		}

		[Fact]
		public async Task SingleSignOnWithTheRightCodeOpensTheShell()
		{
			var b = new Browser();
			Page answer = await b.Get("FrmOtherLogin.aspx?UserID=test&ValiCode=" + ValiCode("test"));
			Assert.Contains("OpenMainFrm('FrmSysMain.htm')", answer.Html);
			// A good code logs the user in by setting the ExamUserCode cookie for the site.
			Assert.Equal("test", b.Cookies.GetCookies(new System.Uri(Browser.Site))["ExamUserCode"]?.Value);
			Page refused = await new Browser().Get("FrmOtherLogin.aspx?UserID=test&ValiCode=0000000000");
			Assert.Contains("单点登录验证失败", refused.Html);
			// a code made from the user code alone, without the shared key, is refused too
			string md5 = Md5Code("admin");
			// The same digit selection applied to a hash of the user code alone must be refused,
			// so the check depends on the shared key.
			Assert.Contains("单点登录验证失败", (await new Browser().Get("FrmOtherLogin.aspx?UserID=admin&ValiCode=" + md5.Substring(0, 5) + md5.Substring(15, 5))).Html);
		}

		[Fact]
		public async Task AnotherSystemCreatesEditsAndDeletesAUser()
		{
			// Takes the first work paper with that name, and setting lastjoin 'Y' makes it the
			// paper a new user is enrolled in.
			int work = Db.Int("select min(id) from workpaperinfo where examname='计算机使用习惯测评'");
			Db.Execute("update workpaperinfo set lastjoin='Y' where id=@p", ("p", work));
			try
			{
				var b = new Browser();
				// a code that holds "or" is kept as the login reads it
				string q = "FrmRegOther.aspx?UserCode=shellextor&ValiCode=" + ValiCode("shellextor") + "&UserName=外部用户&UserPwd=password123&UserSex=男&UserDeptID=1&UserWorker=职员&IsNew=";
				// The wrong code is swapped into the otherwise valid query, and no user may be
				// created by it.
				Assert.Contains("ValiCode is Error", (await b.Get(q.Replace(ValiCode("shellextor"), "0000000000") + "Y")).Html);
				Assert.Null(Db.Scalar("select usercode from userinfo where usercode='shellextor'"));
				Assert.Contains("window.close()", (await b.Get(q + "Y")).Html);
				Assert.Equal("外部用户", Id("select username from userinfo where usercode='shellextor'"));
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("shellextor", "password123")).Html);
				// Exactly one workexamuser row ties the new user to the lastjoin paper.
				Assert.Equal(1L, Db.Long("select count(*) from workexamuser where usercode='shellextor' and paperid=@p", ("p", work)));
				// A second create for the same code is refused.
				Assert.Contains("Have UserCode", (await b.Get(q + "Y")).Html);
				// Only the name is changed in the query before the edit request.
				await b.Get(q.Replace("外部用户", "外部用户二") + "E");
				Assert.Equal("外部用户二", Id("select username from userinfo where usercode='shellextor'"));
				await b.Get(q + "D");
				Assert.Null(Db.Scalar("select usercode from userinfo where usercode='shellextor'"));
			}
			finally
			{
				// lastjoin is set back to 'N' before the user's rows are removed.
				Db.Execute("update workpaperinfo set lastjoin='N' where id=@p", ("p", work));
				DeleteUser("shellextor");
			}
		}

		// ------------------------------------------------------------------ static and utility pages

		[Fact]
		public async Task AboutOperationAndRegistrationPagesShowTheirInformation()
		{
			Browser b = await Browser.LoggedIn("test");
			Page about = await b.Get("FrmVersion.aspx");
			// The about page shows the version text without the warning text.
			Assert.Contains("产品版本:V3.0", about.Html);
			Assert.DoesNotContain("非法篡改", about.Html);
			Assert.Contains("系统操作说明", (await b.Get("FrmOpertionInfo.aspx")).Html);
			Page reg = await b.Get("SysInfoSet/RegInfo.aspx");
			Assert.DoesNotContain("非法篡改", reg.Html);
			// The registration page shows a textarea holding only digits.
			Assert.Matches("<textarea[^>]*name=\"txtNumber\"[^>]*>\\s*[0-9]+\\s*</textarea>", reg.Html);
		}

		[Fact]
		public async Task AnAttachmentDownloadsAndAVideoPlays()
		{
			var b = new Browser();
			// Downloads need no login, and the file's contents come back in the response.
			Page file = await b.Get("FrmDownLoad.aspx?FileName=SampleDoc.txt");
			Assert.Contains("计算机基础知识复习提纲", file.Html);
			Assert.Contains("文件不存在", (await b.Get("FrmDownLoad.aspx?FileName=NoSuchFile.txt")).Html);
			// A name reaching the parent folder through an encoded backslash gets the same answer
			// as a missing file.
			Assert.Contains("文件不存在", (await b.Get("FrmDownLoad.aspx?FileName=..%5CWeb.config")).Html);
			Page vod = await b.Get("FrmVodInfo.aspx?VodFile=Lesson1.mp4");
			// The video page points its player at the file inside PublicFile.
			Assert.Contains("src=\"PublicFile/Lesson1.mp4\"", vod.Html);
			Assert.Contains("提交试卷失败", (await b.Get("SysError.aspx")).Html);
		}

		// ------------------------------------------------------------------ examinee home and personal pages

		[Fact]
		public async Task ExamineeHomeListsAssignedExamsAndStudyPlans()
		{
			Browser b = await Browser.LoggedIn("test");
			Page home = await b.Get("FrmExamStudy.aspx");
			Assert.Contains("计算机基础知识考试", home.Html);
			Assert.Contains("进入考场", home.Html);
			// The exam link carries the paper id read from the database, with ExamType A and
			// IsLook N.
			Assert.Contains("LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID=" + Id("select id from paperinfo where examname='计算机基础知识考试'"), home.Html);
			Assert.Contains("计算机基础学习任务", home.Html);
			// The study plan's progress is shown as a percentage with two decimals.
			Assert.Contains("50.00%", home.Html);
			Assert.Contains("StudyInfo/ShowSStudyDocInfo.aspx?PlanID=", home.Html);
			Assert.Contains("function ShowWarningInfo", home.Html);
		}

		[Fact]
		public async Task ExamineeHomeRefusesToOpenWhenFiveExamsAreRunning()
		{
			// generate_series(1,5) creates five exam rows with flag 'B' and codes shellbusy1 to
			// shellbusy5; the shared examname lets the finally block delete them together.
			Db.Execute("insert into examuser (examtype,flag,paperid,usercode,examname) select 'A','B',0,'shellbusy'||g,'ShellBusy' from generate_series(1,5) g");
			try
			{
				Page home = await (await Browser.LoggedIn("test")).Get("FrmExamStudy.aspx");
				Assert.Contains("此版本同时考试人数有限制(5人)", home.Html);
				// With five running, the home page shows the limit message and none of the exams.
				Assert.DoesNotContain("计算机基础知识考试", home.Html);
			}
			finally { Db.Execute("delete from examuser where examname='ShellBusy'"); }
		}

		[Fact]
		public async Task ExamineeEditsTheProfile()
		{
			// inputunit is saved beforehand so that the finally block can put it back after the
			// form saves.
			object inputUnit = Db.Scalar("select inputunit from userinfo where usercode='test'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page edit = await b.Get("Persion/EditPersionInfo.aspx");
				Assert.Contains("测试考生", edit.Html);
				// Only the phone and the post are set; every other field is posted as rendered.
				Page answer = await b.Post(edit, "ImgButEdit", new Dictionary<string, string> { ["txtHandComb"] = "13912345678", ["txtUserGW"] = "测试岗位" });
				Assert.Contains("修改个人信息操作成功", answer.Html);
				Assert.Equal("13912345678", Id("select handcombno from userinfo where usercode='test'"));
				Assert.Equal("测试岗位", Id("select usergw from userinfo where usercode='test'"));
				// a changed name and sex stay when the form is opened and saved again in the same login
				await b.Post(edit, "ImgButEdit", new Dictionary<string, string> { ["txtUserName"] = "测试考生乙", ["RBLUserSex"] = "女" });
				edit = await b.Get("Persion/EditPersionInfo.aspx");
				Assert.Contains("修改个人信息操作成功", (await b.Post(edit, "ImgButEdit", new Dictionary<string, string> { ["txtHandComb"] = "13900000000" })).Html);
				Assert.Equal("测试考生乙", Id("select username from userinfo where usercode='test'"));
				Assert.Equal("女", Id("select usersex from userinfo where usercode='test'"));
			}
			finally { Db.Execute("update userinfo set handcombno='', usergw=null, userage=null, inputunit=@i, username='测试考生', usersex='男', styleinfo='N' where usercode='test'", ("i", inputUnit)); }
		}

		[Fact]
		public async Task ExamineeChangesThePasswordOnlyWithTheOldOne()
		{
			object inputUnit = Db.Scalar("select inputunit from userinfo where usercode='test'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page edit = await b.Get("Persion/EditPersionInfo.aspx");
				var values = new Dictionary<string, string> { ["txtUserOldPwd"] = "111111", ["txtUserPwd"] = "654321", ["txtRUserPwd"] = "654321" };
				// A wrong old password is refused, and the stored password stays the same.
				Assert.Contains("原始密码输入不正确", (await b.Post(edit, "ImgButEdit", values)).Html);
				Assert.Equal(Pwd000000, Id("select userpwd from userinfo where usercode='test'"));
				values["txtUserOldPwd"] = "000000";
				Assert.Contains("修改个人信息操作成功", (await b.Post(edit, "ImgButEdit", values)).Html);
				// A fresh login with the new password then succeeds.
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("test", "654321")).Html);
			}
			finally { Db.Execute("update userinfo set userpwd=@p, handcombno='', usergw=null, userage=null, inputunit=@i where usercode='test'", ("p", Pwd000000), ("i", inputUnit)); }
		}

		[Fact]
		public async Task ExamineeSeesTheirStudyPoints()
		{
			Page fen = await (await Browser.LoggedIn("test")).Get("Persion/FrmStudyFen.aspx");
			Assert.Contains("计算机基础期中考试", fen.Html);
			Assert.Contains("计算机基础学习任务", fen.Html);
			// The total must equal the sum of the test user's studyfen rows exactly, and be the
			// whole text of the labCountFen element.
			Assert.Contains("id=\"labCountFen\">" + Id("select sum(studyfen) from userstudyfen where usercode='test'") + "<", fen.Html);
		}

		[Fact]
		public async Task ExamineeSeesResultsAndTheGradedPaper()
		{
			// With lookpaper 'Y', the results list links to the graded paper; the next test checks
			// the list without it.
			Db.Execute("update userpower set lookpaper='Y' where usercode='test'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page exams = await b.Get("Persion/ExamHistoryList.aspx");
				string examId = Id("select id from paperinfo where examname='计算机基础期中考试'");
				Assert.Contains("LookSelfPaper.aspx?PaperID=" + examId, exams.Html);
				// The score is followed by a green pass mark or a red fail mark, with the markup
				// matched exactly.
				Assert.Contains("30<font color=green>(通过)</font>", exams.Html);
				Page practice = await b.Get("Persion/StudyHistoryList.aspx");
				Assert.Contains("计算机基础自测练习", practice.Html);
				Assert.Contains("20<font color=red>(未通过)</font>", practice.Html);
				Page paper = await b.Get("Persion/LookSelfPaper.aspx?PaperID=" + examId);
				Assert.Contains("计算机基础期中考试", paper.Html);
				Assert.Contains("CPU是计算机的核心部件。", paper.Html);
				Assert.Contains("考生答案:</FONT>1024", paper.Html);
				Assert.Contains("具体得分:</FONT>10", paper.Html);
				// a wrong fill-in is saved as 0.00: 零分试题 shows it, 得分试题 does not
				Db.Execute("update checkpaper set rubricffen='10|0.00' where usercode='test' and paperid=" + examId);
				paper = await b.Get("Persion/LookSelfPaper.aspx?PaperID=" + examId);
				// RBLShow$2 posts the third item of the view list, which shows zero-score
				// questions, while RBLShow$1 shows questions that scored.
				Assert.Contains("计算机硬件由运算器", (await b.Event(paper, "RBLShow$2", new Dictionary<string, string> { ["RBLShow"] = "2" })).Html);
				Assert.DoesNotContain("计算机硬件由运算器", (await b.Event(paper, "RBLShow$1", new Dictionary<string, string> { ["RBLShow"] = "1" })).Html);
			}
			finally { Db.Execute("update userpower set lookpaper='N' where usercode='test'"); Db.Execute("update checkpaper set rubricffen='10|10' where usercode='test' and paperid=(select id from paperinfo where examname='计算机基础期中考试')"); }
		}

		[Fact]
		public async Task ResultsLinkToThePaperOnlyWhenAllowed()
		{
			Page exams = await (await Browser.LoggedIn("test")).Get("Persion/ExamHistoryList.aspx");
			Assert.Contains("计算机基础期中考试", exams.Html);
			// Without lookpaper the results list has no link to the paper.
			Assert.DoesNotContain("LookSelfPaper.aspx", exams.Html);
		}

		[Fact]
		public async Task ExamineeFollowsStudyTaskProgress()
		{
			Browser b = await Browser.LoggedIn("test");
			Page list = await b.Get("Persion/StudyingList.aspx");
			string planId = Id("select id from studyplaninfo where planname='计算机基础学习任务'");
			// The list links each plan through ShowInfo with the plan's id.
			Assert.Contains("ShowInfo('" + planId + "')", list.Html);
			Assert.Contains("50.00%", list.Html);
			Page plan = await b.Get("Persion/ShowStudyPlanInfo.aspx?ID=" + planId);
			Assert.Contains("计算机基础学习任务", plan.Html);
			Assert.Contains("计算机基础教程", plan.Html);
			// The plan page names the course and the examinee taking it.
			Assert.Contains("测试考生", plan.Html);
		}

		[Fact]
		public async Task HelpMessageIsSentReadAnsweredAndDeleted()
		{
			try
			{
				Browser test = await Browser.LoggedIn("test");
				Page add = await test.Get("Persion/AddHelpSysUser.aspx?UserCode=&TitleInfo=");
				// A help message goes to admin as a formtype 'A' row, and a formtype 'B' notice
				// row points at the inbox through formid.
				Page sent = await test.Post(add, "ImgButSend", new Dictionary<string, string> { ["txtTitleInfo"] = "壳层求助", ["txtContentInfo"] = "无法进入考场" });
				Assert.Contains("发送信息成功", sent.Html);
				string id = Id("select id from systip where formtype='A' and infotitle='壳层求助' and getnumber='admin'");
				Assert.NotNull(id);
				Assert.Equal("Persion/HelpInfoList.aspx", Id("select infourl from systip where formtype='B' and formid=" + id));

				Browser admin = await Browser.LoggedIn("admin");
				Page inbox = await admin.Get("Persion/HelpInfoList.aspx");
				Assert.Contains("ShowHelpInfo('" + id + "')", inbox.Html);
				Page read = await admin.Get("Persion/ShowHelpInfo.aspx?ID=" + id);
				Assert.Contains("无法进入考场", read.Html);
				// Opening the message sets its flag to 'B'.
				Assert.Equal("B", Id("select flag from systip where id=" + id));
				Page reply = await admin.Post(read, "ImgButRep");
				Assert.Contains("Re:壳层求助", reply.Html);
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("admin")).Html);

				inbox = await admin.Get("Persion/HelpInfoList.aspx");
				// The negative lookaheads keep the match inside a single tr, so the checkbox found
				// is in the same row as this message's link.
				Match row = Regex.Match(inbox.Html, "<tr[^>]*>(?:(?!</tr>).)*name=\"([^\"]*CheckBoxSelect)\"(?:(?!</tr>).)*ShowHelpInfo\\('" + id + "'\\)", RegexOptions.Singleline);
				Assert.True(row.Success);
				string box = row.Groups[1].Value;
				// The delete is posted with no button and with __EVENTTARGET set to LBDel, as the
				// link's script would post it.
				await admin.Post(inbox, null, new Dictionary<string, string> { [box] = "on", ["__EVENTTARGET"] = "LBDel", ["__EVENTARGUMENT"] = "" });
				Assert.Null(Db.Scalar("select id from systip where id=" + id));

				// the answer reaches an examinee whose code holds "or" or "and" (zhuoran)
				Db.Execute("insert into userinfo (usercode,username,userpwd,usersex,deptid,worker,userlevel,sysmanager,flag,styleinfo,usermember) values ('shellzhuoran','壳层考生',@p,'男',1,'职员','A','N','A','N',1)", ("p", Pwd000000));
				Browser zhuoran = await Browser.LoggedIn("shellzhuoran");
				await zhuoran.Post(await zhuoran.Get("Persion/AddHelpSysUser.aspx?UserCode=&TitleInfo="), "ImgButSend", new Dictionary<string, string> { ["txtTitleInfo"] = "壳层求助二", ["txtContentInfo"] = "无法交卷" });
				string id2 = Id("select id from systip where formtype='A' and infotitle='壳层求助二' and getnumber='admin'");
				reply = await admin.Post(await admin.Get("Persion/ShowHelpInfo.aspx?ID=" + id2), "ImgButRep");
				Assert.Contains("发送信息成功", (await admin.Post(reply, "ImgButSend", new Dictionary<string, string> { ["txtContentInfo"] = "请重新登录" })).Html);
				Assert.NotNull(Db.Scalar("select id from systip where formtype='A' and infotitle='Re:壳层求助二' and getnumber='shellzhuoran'"));
			}
			finally
			{
				// Deletes the help messages by title, plus the notice rows sent by either examinee
				// or addressed to the inserted one.
				Db.Execute("delete from systip where infotitle like '%壳层求助%' or (formtable='SysTip' and (sendnumber in ('test','shellzhuoran') or getnumber='shellzhuoran'))");
				DeleteUser("shellzhuoran");
			}
		}

		// ------------------------------------------------------------------ user pickers

		[Fact]
		public async Task AdministratorPicksTheEditorsOfASubject()
		{
			string subject = Id("select id from subjectinfo where subjectname='计算机基础'");
			try
			{
				Browser b = await Browser.LoggedIn("admin");
				Page set = await b.Get("SysInfoSet/FrmSetBrowEditUser.aspx?ID=" + subject + "&Flag=E");
				Assert.Contains("设置编辑人员", set.Html);
				// The editor field holds codes ending in a comma, while the stored list also
				// begins with one.
				Assert.Equal("admin,", set.Fields["txtusername"]);
				Page picker = await b.Get("SysInfoSet/FrmSelectUser.aspx?strFlag=M");
				// The multi-user picker shows the code in brackets before the name, and the
				// single-user picker shows the name alone.
				Assert.Contains("<option value='test'>[test]测试考生</option>", picker.Html);
				Assert.Contains("<option value=\"test\">测试考生</option>", (await b.Get("SysInfoSet/FrmSelectOneUser.aspx?strFlag=O")).Html);
				// The save stores both lists with a comma added at the front.
				await b.Post(set, "ImgButAdd", new Dictionary<string, string> { ["txtusername"] = "admin,test,", ["txtname"] = "系统管理员,测试考生," });
				Assert.Equal(",admin,test,", Id("select editusercode from subjectinfo where id=" + subject));
				Assert.Equal(",系统管理员,测试考生,", Id("select editusername from subjectinfo where id=" + subject));
			}
			finally { Db.Execute("update subjectinfo set editusercode=',admin,', editusername=',系统管理员,' where subjectname='计算机基础'"); }
		}

		[Fact]
		public async Task SavingWithoutAnyChosenUserIsRefused()
		{
			string subject = Id("select id from subjectinfo where subjectname='计算机基础'");
			Browser b = await Browser.LoggedIn("admin");
			// Flag=B opens the browse-user setting for the same subject.
			Page set = await b.Get("SysInfoSet/FrmSetBrowEditUser.aspx?ID=" + subject + "&Flag=B");
			Page answer = await b.Post(set, "ImgButAdd", new Dictionary<string, string> { ["txtusername"] = "", ["txtname"] = "" });
			Assert.Contains("请选择人员信息", answer.Html);
			// The refused save leaves the browse list at its seeded value.
			Assert.Equal(",所有人员", Id("select browusercode from subjectinfo where id=" + subject));
		}
	}
}
