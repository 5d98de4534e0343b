/*
 * Integration tests that drive the web application's typing-test (ZiExam) and evaluation
 * (WorkExam) pages through a Browser helper and check the results in the database through Db. Each
 * test logs in, fetches pages, posts their forms or postback events, and then asserts on the
 * returned HTML and on table rows. Every test records the highest row ids, or copies the rows it
 * may touch into backup tables with ExamHelp.Save, before it starts. A finally block then deletes
 * the newer rows or restores the copies, so the shared database ends as it began even when an
 * assertion fails. The tests rely on accounts and seeded data already present, such as the
 * evaluation named 计算机使用习惯测评.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>Typing tests (ZiExam) and evaluations (WorkExam).</summary>
	public class WorkTests
	{
		/// <summary>
		/// Passage the type-A typing window serves: the window shows its first character 计, and
		/// tests hand in all of it or a prefix of it to drive speed and accuracy.
		/// </summary>
		private const string TypingText = "计算机是一种能够按照程序运行，自动、高速处理海量数据的现代化智能电子设备。";

		/// <summary>Opens the typing window from ExamInput as the examinee test; returns the browser, the window and the ZiGradeInfo id.</summary>
		private static async Task<(Browser, Page, string)> StartTyping(string type, string worker = "职员")
		{
			var b = new Browser();
			await b.Login("test");
			Page input = await b.Get("ZiExam/ExamInput.aspx");
			// Clicks the ImgDefault image button with job, age 30 and exam type; the response
			// carries the link to the timed typing window.
			Page opened = await b.Post(input, "ImgDefault", new Dictionary<string, string> { ["DDLWorker"] = worker, ["txtAgeInfo"] = "30", ["RBLType"] = type });
			// Group 1 is the zigradeinfo id created for this sitting and group 2 the exam time;
			// the type is spliced in unescaped, which works for the plain letters A and B used
			// here.
			Match m = Regex.Match(opened.Html, @"JoinExam\.aspx\?ID=(\d+)&ExamType=" + type + @"&ExamTime=(\d+)");
			Assert.True(m.Success, "no typing window opened");
			// m.Value is the relative JoinExam link, so it is fetched under ZiExam/ to open the
			// window itself.
			return (b, await b.Get("ZiExam/" + m.Value), m.Groups[1].Value);
		}

		/// <summary>Hands the typed text in after typing for the given number of seconds (the page times it from its opening).</summary>
		private static async Task<Page> HandIn(Browser b, Page window, string typed, int seconds = 1)
		{
			// The page measures speed from its own opening, so waiting here sets the elapsed time,
			// e.g. 1 character after 4 seconds gives 15 a minute.
			await Task.Delay(seconds * 1000);
			// No button is named; txtHideComm=EndExam is the hidden command the window treats as
			// finishing the exam.
			return await b.Post(window, null, new Dictionary<string, string> { ["txtWriteDoc"] = typed, ["txtHideComm"] = "EndExam" });
		}

		private static async Task Typing(System.Func<Task> body)
		{
			// Rows above this id are the ones the body creates; the finally removes them whether
			// the body passes or throws.
			long grade = Db.MaxId("zigradeinfo");
			try { await body(); }
			finally { Db.Execute("delete from zigradeinfo where id>@i", ("i", grade)); }
		}

		[Fact]
		public async Task TypingTestIsTakenAndPassed()
		{
			await Typing(async () =>
			{
				var (b, window, id) = await StartTyping("A");
				// The window's value field holds the first character of TypingText, which shows
				// the type-A passage was served.
				Assert.Contains("value=\"计\"", window.Html);
				Page done = await HandIn(b, window, TypingText);
				Assert.Contains("恭喜,打字考试顺利通过", done.Html);
				// The full passage after one second is both fast and fully correct, so the row is
				// marked Y with 100 percent right.
				Assert.Equal("Y", Db.Scalar("select ispass from zigradeinfo where id=@i", ("i", int.Parse(id))));
				Assert.Equal(100.0, System.Convert.ToDouble(Db.Scalar("select rightnum from zigradeinfo where id=@i", ("i", int.Parse(id)))));
			});
		}

		[Fact]
		public async Task TypingTextsAreAddedAndListed()
		{
			// Snapshot of the highest rubric id so the finally deletes only texts added by this
			// test.
			long before = Db.MaxId("zirubricinfo");
			try
			{
				var b = new Browser();
				await b.Login("admin");
				Page list = await b.Get("ZiExam/RubricList.aspx");
				Assert.Contains("EditRubricInfo(", list.Html);
				Page edit = await b.Get("ZiExam/EditZiRubric.aspx?ID=0");
				// CBLFlag$0 is the first checkbox of the flag list, ticked with A so the new text
				// counts for assessments.
				Page saved = await b.Post(edit, "ImgButEdit", new Dictionary<string, string> { ["txtRubricDoc"] = "新的打字练习文章内容", ["CBLFlag$0"] = "A" });
				Assert.Contains("添加打字试题操作成功", saved.Html);
				Assert.Contains("新的打字练习文章内容", (await b.Get("ZiExam/RubricList.aspx")).Html);
			}
			finally { Db.Execute("delete from zirubricinfo where id>@i", ("i", before)); }
		}

		[Fact]
		public async Task TypingStandardsAndParametersAreSet()
		{
			long stand = Db.MaxId("zistandinfo");
			// Copies every zisetinfo row ("1=1") to t_work_zs before the parameter page changes
			// them; the finally copies them back.
			ExamHelp.Save("zisetinfo", "1=1", "t_work_zs");
			try
			{
				var b = new Browser();
				await b.Login("admin");
				Page std = await b.Get("ZiExam/StandSet.aspx");
				await b.Post(std, "ImgButEdit", new Dictionary<string, string> { ["txtWorker"] = "教师", ["txtAgeStart"] = "20", ["txtAgeEnd"] = "50", ["txtLevelName"] = "合格", ["txtPassNum"] = "25", ["txtFenValue"] = "100" });
				Assert.Equal(25.0, System.Convert.ToDouble(Db.Scalar("select passnum from zistandinfo where worker='教师'")));
				Page parm = await b.Get("ZiExam/ParmSet.aspx");
				// The seeded exam time must still be 10 for the later check on 15 to show the post
				// changed it.
				Assert.Equal("10", parm.Fields["txtTime"]);
				await b.Post(parm, "ImgButEdit", new Dictionary<string, string> { ["txtTime"] = "15", ["txtJoinNum"] = "3" });
				Assert.Equal(15, System.Convert.ToInt32(Db.Scalar("select examtime from zisetinfo")));
			}
			finally
			{
				Db.Execute("delete from zistandinfo where id>@i", ("i", stand));
				ExamHelp.Restore("zisetinfo", "1=1", "t_work_zs");
			}
		}

		[Fact]
		public async Task TypingResultsAreListedDeletedAndBackedUp()
		{
			await Typing(async () =>
			{
				// A passed result is inserted directly so the list, backup and delete pages have a
				// row to show without taking a test.
				Db.Execute("insert into zigradeinfo(usercode,username,worker,ageinfo,fenvalue,resultfen,ispass,examdate,examtype,rightnum) values('test','测试考生','职员','30',25,'100','Y',now(),'A',100)");
				long id = Db.MaxId("zigradeinfo");
				var b = new Browser();
				await b.Login("admin");
				Page backup = await b.Get("ZiExam/BackExcel.aspx");
				Assert.Contains("FrmDownLoad.aspx?FileName=ZiExamRec.csv", backup.Html);
				Assert.Contains("FrmDownLoad.aspx?FileName=ZiExamRec.txt", (await b.Get("ZiExam/BackTxt.aspx")).Html);
				Page list = await b.Get("ZiExam/GradeList.aspx");
				Assert.Contains("通过", list.Html);
				string box = ExamHelp.Names(list, "CheckBoxSelect")[0];
				// Sets __EVENTTARGET to LBDel, the ASP.NET way of firing the delete link button,
				// with the first row's checkbox ticked.
				await b.Post(list, null, new Dictionary<string, string> { [box] = "on", ["__EVENTTARGET"] = "LBDel", ["__EVENTARGUMENT"] = "" });
				// The inserted row is gone, which shows the ticked box maps to it and LBDel
				// deletes by selection.
				Assert.Equal(0L, (long)Db.Scalar("select count(*) from zigradeinfo where id=@i", ("i", (int)id)));
			});
		}

		[Fact]
		public async Task EvaluationPaperIsCreatedAndAssigned()
		{
			// Three snapshots: papers and system tips are deleted above their ids, and log rows
			// above log are dropped at the end.
			long paper = Db.MaxId("workpaperinfo"), tip = Db.MaxId("systip"), log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("admin");
				Page list = await b.Get("WorkExam/FrmWorkPaperList.aspx");
				Assert.Contains("计算机使用习惯测评", list.Html);
				Page add = await b.Get("WorkExam/AddPaperInfo.aspx?ID=0");
				// Paper basics reused for each postback; __EVENTTARGET=LBChooseA makes the post
				// open the question chooser instead of saving.
				var basics = new Dictionary<string, string>
				{
					["txtExamName"] = "新建测评", ["txtSubjectName"] = "计算机基础", ["txtSubjectID"] = "1", ["txtLoreName"] = "计算机软件",
					["txtLoreValue"] = "计算机软件", ["txtRubricASum"] = "1", ["__EVENTTARGET"] = "LBChooseA", ["__EVENTARGUMENT"] = "",
				};
				Page choose = await b.Post(add, null, basics);
				Assert.Contains("ChooseRubricInfo.aspx", choose.Url);
				Assert.Contains("遇到不会用的软件功能", choose.Html);
				// Ticks the first listed question and confirms; the add page then returns with the
				// option text filled into txtRubricDocAA.
				Page back = await b.Post(choose, "ImgButEnter", new Dictionary<string, string> { [ExamHelp.Names(choose, "CheckBoxSelect")[0]] = "on" });
				Assert.Contains("AddPaperInfo.aspx", back.Url);
				Assert.NotEqual("", back.Fields["txtRubricDocAA"]);
				// Posting the basics again from the returned page reopens the chooser, and the
				// picked question's row must be checked.
				Assert.Contains("checked", (await b.Post(back, null, basics)).Row("遇到不会用的软件功能"));   // choosing again shows the pick ticked
				string today = System.DateTime.Now.ToString("yyyy-MM-dd"), later = System.DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
				// ImgButNext saves the paper with a window from today to seven days later; the id
				// is then read back by its name.
				Page reule = await b.Post(back, "ImgButNext", new Dictionary<string, string> { ["txtSubjectName"] = "计算机基础", ["txtSubjectID"] = "1", ["txtLoreName"] = "计算机软件", ["txtLoreValue"] = "计算机软件", ["txtStartDate"] = today, ["txtEndDate"] = later });
				Assert.Contains("AddWorkExamReule.aspx", reule.Url);
				int p = Db.Int("select id from workpaperinfo where examname='新建测评'");
				// One grade band, 0 to 10 points named 合格, which the single question's top score
				// of 10 falls into.
				reule = await b.Post(reule, "ImgButSave", new Dictionary<string, string> { ["txtGradeDMin"] = "0", ["txtGradeDMax"] = "10", ["txtResultName"] = "合格" });
				Assert.Contains("合格", reule.Html);
				Page join = await b.Post(reule, "ImgBugNext");
				Assert.Contains("AddJoinManA.aspx", join.Url);
				// Moves user test into the selected list; flag A and a tip linking to the user's
				// evaluation list follow on finishing.
				join = await b.Post(join, null, new Dictionary<string, string> { ["LBSelect"] = "test", ["butOneSelect"] = "1" });
				Page done = await b.Post(join, "ImgBugNext");
				Assert.Equal("A", Db.Scalar("select flag from workexamuser where usercode='test' and paperid=@p", ("p", p)));
				Assert.Equal("WorkExam/FrmMyWorkExamList.aspx", Db.Scalar("select infourl from systip where getnumber='test' and formid=@p and formtable='WorkPaperInfo'", ("p", p)));
				Page show = await b.Get("WorkExam/ShowPaperInfo.aspx?ID=" + p);
				Assert.Contains("新建测评", show.Html);

				// the new evaluation is taken (first option: 10 points), and both result pages show it
				var t = new Browser();
				await t.Login("test");
				Page exam = await t.Get("WorkExam/JoinWorkExam.aspx?PaperID=" + p);
				string q = ExamHelp.Names(exam, "RBLAData")[0];
				// Captures the value attribute of the first radio button carrying that question's
				// name, i.e. its first option.
				string first = Regex.Match(exam.Html, @"name=""" + Regex.Escape(q) + @"""[^>]*value=""([^""]*)""").Groups[1].Value;
				await t.Post(exam, null, new Dictionary<string, string> { [q] = first, ["txtHideComm"] = "EndExam" });
				// The first option scores 10, so the total is 10 and falls in the 0 to 10 band,
				// shown as 合格 to the examinee.
				Assert.Equal(10.0, System.Convert.ToDouble(Db.Scalar("select getcountfen from workexamuser where usercode='test' and paperid=@p", ("p", p))));
				Assert.Contains("合格", (await t.Get("WorkExam/LookSelfMyWorkExam.aspx?PaperID=" + p)).Html);
				// The admin's view of the same paper shows the per-user score after the bold
				// label.
				Assert.Contains("具体得分:</FONT>10", (await b.Get($"WorkExam/LookUserPaper.aspx?PaperID={p}&UserCode=test")).Html);
			}
			finally
			{
				// Child rows keyed by paperid are cleared before the papers, tips and logs, all by
				// the snapshots taken above.
				foreach (var t in new[] { "workexamuser", "workpaperdata", "workgradereule", "workcheckpaper" })
					Db.Execute($"delete from {t} where paperid>@p", ("p", paper));
				Db.Execute("delete from workpaperinfo where id>@p", ("p", paper));
				Db.Execute("delete from systip where id>@p", ("p", tip));
				ExamHelp.DropLogs(log);
			}
		}

		[Fact]
		public async Task EvaluationQuestionBankIsKept()
		{
			// Snapshots of question and log ids; the finally deletes the new question and the log
			// rows it caused.
			long before = Db.MaxId("workrubric"), log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("admin");
				Page frames = await b.Get("WorkExam/FrmWorkRubricList.aspx");
				Assert.Contains("name=\"mainBookFrame\"", frames.Html);
				Page tree = await b.Get("WorkExam/FrmManagSubjectTree.aspx");
				Assert.Contains("FrmManagRubricInfo.aspx?SubjectID=", tree.Html);
				Page edit = await b.Get("WorkExam/EditRubricDataInfo.aspx?ID=0");
				// Postback from the subject dropdown reloads the page so its knowledge-point list
				// holds 计算机软件 for subject 1.
				edit = await b.Post(edit, null, new Dictionary<string, string> { ["DDLSubject"] = "1", ["__EVENTTARGET"] = "DDLSubject", ["__EVENTARGUMENT"] = "" });
				Assert.Contains("计算机软件", edit.Html);
				// Three options with scores 10, 5 and 0; options D to F are left blank.
				var v = new Dictionary<string, string>
				{
					["txtRubricDocA"] = "您每天使用电脑的时间是（ ）。", ["txtRubricDocAA"] = "8小时以上", ["txtRubricDocAB"] = "2到8小时", ["txtRubricDocAC"] = "2小时以下",
					["txtRubricDocAD"] = "", ["txtRubricDocAE"] = "", ["txtRubricDocAF"] = "", ["txtOKAnswerAFen"] = "10", ["txtOKAnswerBFen"] = "5", ["txtOKAnswerCFen"] = "0",
				};
				await b.Post(edit, "ImgButEdit", v);
				// The new question's id is found by its title prefix, since the save page does not
				// return it.
				int id = Db.Int("select id from workrubric where rubrictitle like '您每天使用电脑的时间%'");
				Page list = await b.Get("WorkExam/FrmManagRubricInfo.aspx?SubjectID=1&LoreID=0&TypeID=0");
				Assert.Contains($"ShowRubricInfo('{id}')", list.Html);
				Assert.Contains("8小时以上", (await b.Get("WorkExam/ShowRubricInfo.aspx?ID=" + id)).Html);
			}
			finally
			{
				Db.Execute("delete from workrubric where id>@i", ("i", before));
				ExamHelp.DropLogs(log);
			}
		}

		private static async Task WithEvaluation(System.Func<int, Task> body)
		{
			// The seeded evaluation's id; w selects only test's rows for it, which are backed up
			// and restored around the body.
			int p = Db.Int("select id from workpaperinfo where examname='计算机使用习惯测评'");
			string w = "usercode='test' and paperid=" + p;
			long log = Db.MaxId("sysloginfo");
			ExamHelp.Save("workexamuser", w, "t_work_eu"); ExamHelp.Save("workcheckpaper", w, "t_work_cp");
			try { await body(p); }
			finally
			{
				ExamHelp.Restore("workexamuser", w, "t_work_eu"); ExamHelp.Restore("workcheckpaper", w, "t_work_cp");
				ExamHelp.DropLogs(log);
			}
		}

		[Fact]
		public async Task EvaluationIsTakenAndItsResultSeen()
		{
			await WithEvaluation(async p =>
			{
				var b = new Browser();
				await b.Login("test");
				Page mine = await b.Get("WorkExam/FrmMyWorkExamList.aspx");
				Assert.Contains("JoinWorkExam.aspx?PaperID=" + p, mine.Html);
				Page exam = await b.Get("WorkExam/JoinWorkExam.aspx?PaperID=" + p);
				var q = ExamHelp.Names(exam, "RBLAData");
				// The seeded evaluation has exactly two questions, so q[0] and q[1] are its radio
				// groups.
				Assert.Equal(2, q.Count);
				var opts = Regex.Matches(exam.Html, @"name=""" + Regex.Escape(q[1]) + @"""[^>]*value=""([^""]*)""");
				// first option of the first question (10) and second option of the second (6)
				var firstOpts = Regex.Matches(exam.Html, @"name=""" + Regex.Escape(q[0]) + @"""[^>]*value=""([^""]*)""");
				// Picks 10 on the first question and 6 on the second, handing in with the EndExam
				// command.
				Page done = await b.Post(exam, null, new Dictionary<string, string> { [q[0]] = firstOpts[0].Groups[1].Value, [q[1]] = opts[1].Groups[1].Value, ["txtHideComm"] = "EndExam" });
				Assert.Contains("FrmMyWorkExamList.aspx", done.Html);
				// 10 + 6 = 16 is the stored total, which the result page names 优秀.
				Assert.Equal(16.0, System.Convert.ToDouble(Db.Scalar("select getcountfen from workexamuser where usercode='test' and paperid=@p", ("p", p))));
				// Per-question scores are stored in question order, each followed by a bar: 10 and
				// 6 give "10|6|".
				Assert.Equal("10|6|", Db.Scalar("select rubricsfen from workcheckpaper where usercode='test' and paperid=@p", ("p", p)));
				mine = await b.Get("WorkExam/FrmMyWorkExamList.aspx");
				Assert.Contains("LookSelfMyWorkExam.aspx?PaperID=" + p, mine.Html);
				Page result = await b.Get("WorkExam/LookSelfMyWorkExam.aspx?PaperID=" + p);
				Assert.Contains("优秀", result.Html);
			});
		}

		[Fact]
		public async Task EvaluationResultsAreQueriedAndAPaperViewed()
		{
			await WithEvaluation(async p =>
			{
				// Flag C and a total of 8 mark the attempt as finished without taking it, with
				// answers C and B scoring 0 and 6.
				Db.Execute("update workexamuser set flag='C',getcountfen=8 where usercode='test' and paperid=@p", ("p", p));
				Db.Execute("insert into workcheckpaper(paperid,usercode,rubricswrite,rubricsfen) values(@p,'test','C|B|','0|6|')", ("p", p));
				var b = new Browser();
				await b.Login("admin");
				Page grades = await b.Get("WorkExam/FrmWorkGradeList.aspx");
				Assert.Contains($"LookUserPaper.aspx?PaperID={p}&UserCode=test", grades.Html);
				Page paper = await b.Get($"WorkExam/LookUserPaper.aspx?PaperID={p}&UserCode=test");
				// A total of 8 is shown as 一般 on the seeded evaluation.
				Assert.Contains("一般", paper.Html);
				Assert.Contains("遇到不会用的软件功能", paper.Html);
				// The same link opened as stu01 does not show the paper's question text.
				Assert.DoesNotContain("遇到不会用的软件功能", (await (await Browser.LoggedIn("stu01")).Get($"WorkExam/LookUserPaper.aspx?PaperID={p}&UserCode=test")).Html);

				// choosing 计算机基础 lists none of the results of 计算机基础进阶, a subject whose name holds it
				Db.Execute("update workexamuser set subjectname='计算机基础进阶' where usercode='test' and paperid=@p", ("p", p));
				// Filtering by subject 1 must drop that row, so the filter matches the whole name,
				// not a substring.
				Assert.DoesNotContain($"LookUserPaper.aspx?PaperID={p}&UserCode=test", (await b.Event(grades, "DDLSubject", new Dictionary<string, string> { ["DDLSubject"] = "1" })).Html);
			});
		}

		// ---- rules the jobs rest on

		[Fact]
		public async Task TypingTooSlowFailsTheStandard()
		{
			await Typing(async () =>
			{
				var (b, window, id) = await StartTyping("A");
				// One character in four seconds is 1 / (4/60) = 15 a minute, below 职员's 20, so the
				// verdict is N.
				Page done = await HandIn(b, window, TypingText.Substring(0, 1), 4);   // 15 a minute, below 职员's 20
				Assert.Contains("很遗憾,打字考试未能通过", done.Html);
				Assert.Equal("N", Db.Scalar("select ispass from zigradeinfo where id=@i", ("i", int.Parse(id))));
			});
		}

		[Fact]
		public async Task TypingAccuracyCountsOnlyMatchingCharacters()
		{
			await Typing(async () =>
			{
				var (b, window, id) = await StartTyping("A");
				// An X replaces the first character, so 19 of the 20 typed match: 19 / 20 = 95
				// percent.
				string typed = "X" + TypingText.Substring(1, 19);   // 20 typed, 19 right
				await HandIn(b, window, typed);
				Assert.Equal(95.0, System.Convert.ToDouble(Db.Scalar("select rightnum from zigradeinfo where id=@i", ("i", int.Parse(id)))));
			});
		}

		[Fact]
		public async Task PracticeTypingLeavesNoResult()
		{
			await Typing(async () =>
			{
				// Type B is practice; its window serves a different passage starting with 学.
				var (b, window, id) = await StartTyping("B");
				Assert.Contains("value=\"学\"", window.Html);
				await HandIn(b, window, "学习使用键盘");
				// Even with the id from the practice link, no result row with that id exists after
				// handing in.
				Assert.Equal(0L, (long)Db.Scalar("select count(*) from zigradeinfo where id=@i", ("i", int.Parse(id))));
			});
		}

		[Fact]
		public async Task TypingAssessmentsAreLimitedToTheAllowedAttempts()
		{
			ExamHelp.Save("zisetinfo", "1=1", "t_work_zs2");
			try
			{
				// With zero allowed attempts the start page refuses instead of opening a typing
				// window.
				Db.Execute("update zisetinfo set joinnum=0");
				var b = new Browser();
				await b.Login("test");
				Page input = await b.Get("ZiExam/ExamInput.aspx");
				Page refused = await b.Post(input, "ImgDefault", new Dictionary<string, string> { ["DDLWorker"] = "职员", ["txtAgeInfo"] = "30", ["RBLType"] = "A" });
				Assert.Contains("考核次数已超出", refused.Html);
			}
			finally { ExamHelp.Restore("zisetinfo", "1=1", "t_work_zs2"); }
		}

		[Fact]
		public async Task AJobWithoutAStandardGetsNoVerdict()
		{
			await Typing(async () =>
			{
				// The window is opened as 管理员; the row's job is then changed to one with no
				// standard.
				var (b, window, id) = await StartTyping("A", "管理员");
				Db.Execute("update zigradeinfo set worker='无此岗位' where id=@i", ("i", int.Parse(id)));
				// Reopens the window for the same id so the hand-in is timed from a fresh page
				// load after the change.
				window = await b.Get($"ZiExam/JoinExam.aspx?ID={id}&ExamType=A&ExamTime=10");
				Page done = await HandIn(b, window, TypingText);
				Assert.Contains("考核标准未设置", done.Html);
				// With no matching standard the row is marked Z rather than Y or N.
				Assert.Equal("Z", Db.Scalar("select ispass from zigradeinfo where id=@i", ("i", int.Parse(id))));
			});
		}

		[Fact]
		public async Task AnEvaluationCanBeTakenOnlyOnce()
		{
			await WithEvaluation(async p =>
			{
				// Flag C marks test's attempt as finished, so the exam page refuses and renders no
				// question radio groups.
				Db.Execute("update workexamuser set flag='C' where usercode='test' and paperid=@p", ("p", p));
				var b = new Browser();
				await b.Login("test");
				Page exam = await b.Get("WorkExam/JoinWorkExam.aspx?PaperID=" + p);
				Assert.Contains("已经交卷或停考", exam.Html);
				Assert.Empty(ExamHelp.Names(exam, "RBLAData"));
			});
		}
	}
}
