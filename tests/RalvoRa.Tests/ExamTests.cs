/*
 * End-to-end tests of the examinee and invigilator pages of the exam site. Each test drives a
 * logged-in Browser through the .aspx pages, then checks both the returned HTML and the rows the
 * pages wrote, read back through Db. ExamHelp finds the generated names of grid controls by
 * matching the page HTML, so a test can fill the right field without knowing the row prefix. It
 * also copies rows into a scratch table with Save so that Restore can put them back. Tests wrap
 * their changes in try/finally or WithPaper so that the shared test and admin accounts and the
 * seeded papers end as they began, and log rows written during a test are dropped by id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>Helpers of the Exam and Work tests: form field names inside grids, and saving/restoring rows.</summary>
	public static class ExamHelp
	{
		/// <summary>The distinct names of the form fields whose name ends with the given id (grid controls are named Grid$ctlNN$id).</summary>
		public static List<string> Names(Page p, string id) =>
			Regex.Matches(p.Html, @"<(?:input|select|textarea)\b[^>]*\bname=""([^""]*\$" + Regex.Escape(id) + @")""", RegexOptions.IgnoreCase)
				.Select(m => m.Groups[1].Value).Distinct().ToList();

		/// <summary>The names of the boxes of the CheckBoxLists named …$id, list by list: each list's boxes id$0, id$1, ….</summary>
		public static List<List<string>> Boxes(Page p, string id) =>
			Regex.Matches(p.Html, @"\bname=""([^""]*\$" + Regex.Escape(id) + @")\$(\d+)""")
				.Select(m => (list: m.Groups[1].Value, name: m.Groups[1].Value + "$" + m.Groups[2].Value))
				.GroupBy(x => x.list).Select(g => g.Select(x => x.name).Distinct().ToList()).ToList();

		/// <summary>Copies the rows of a table that match a condition, to put them back with Restore.</summary>
		public static void Save(string table, string where, string tag) =>
			Db.Execute($"drop table if exists {tag}; create table {tag} as select * from {table} where {where}");

		/// <summary>
		/// Puts back the rows copied by Save under the same tag. It first deletes every current row
		/// matching where, so rows the test changed or added are not left beside the copies, then
		/// inserts the copies and drops the tag table. It needs the same table, where and tag as
		/// the earlier Save; without that Save the tag table does not exist and the statement
		/// fails.
		/// </summary>
		public static void Restore(string table, string where, string tag) =>
			Db.Execute($"delete from {table} where {where}; insert into {table} select * from {tag}; drop table {tag}");

		/// <summary>Deletes the log rows written after the given id.</summary>
		public static void DropLogs(long after) => Db.Execute("delete from sysloginfo where id>@i", ("i", after));
	}

	/// <summary>Taking exams (one page and one question at a time), simulated exams, practice, wrong answers, study material,
	/// invigilation, practice monitoring and the knowledge racing.</summary>
	public class ExamTests
	{
		/// <summary>
		/// Looks up a seeded paper's id by its exact exam name; the tests use these paper names as
		/// fixed keys into the test data.
		/// </summary>
		private static int Paper(string name) => Db.Int("select id from paperinfo where examname=@n", ("n", name));

		private static object Cell(string sql, int paper) => Db.Scalar(sql, ("p", paper));

		/// <summary>Runs body with the test examinee's rows of the paper saved and put back afterwards.</summary>
		private static async Task WithPaper(int paper, System.Func<Task> body)
		{
			// Save and Restore take their filter as SQL text, so the paper id is written into the
			// string rather than bound as a parameter.
			string w = "usercode='test' and paperid=" + paper;
			// This is the log id before the body runs; DropLogs later deletes every row above it,
			// which removes the entries the pages write during the test.
			long log = Db.MaxId("sysloginfo");
			// The examuser and checkpaper rows are copied only for this examinee and paper. The
			// study credits are copied for every form of the examinee, because tests look them up
			// by formid, which the exam fills with the paper id.
			ExamHelp.Save("examuser", w, "t_exam_eu"); ExamHelp.Save("checkpaper", w, "t_exam_cp");
			ExamHelp.Save("userstudyfen", "usercode='test'", "t_exam_sf");
			// The finally block runs even when an assertion inside body throws, so a failing test
			// still puts the rows back before the next test sees them.
			try { await body(); }
			finally
			{
				// Each Restore drops its tag table, so the fixed tag names are free for the next
				// test. Two WithPaper calls must not run nested or at the same time, because they
				// share these tags and the inner Save would overwrite the outer copy.
				ExamHelp.Restore("examuser", w, "t_exam_eu"); ExamHelp.Restore("checkpaper", w, "t_exam_cp");
				ExamHelp.Restore("userstudyfen", "usercode='test'", "t_exam_sf");
				ExamHelp.DropLogs(log);
			}
		}

		/// <summary>
		/// Opens the one-page exam as the examinee "test" on a fresh Browser. ExamType defaults to
		/// "A", the type the formal-exam links in these tests carry. The browser is returned too,
		/// so the caller can post the page it got.
		/// </summary>
		private static async Task<(Browser, Page)> OpenExam(int paper, string type = "A")
		{
			var b = new Browser();
			await b.Login("test");
			return (b, await b.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType={type}&IsLook=N&PaperID={paper}"));
		}

		[Fact]
		public async Task FormalExamOnOnePageIsGradedAndStored()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				var b = new Browser();
				await b.Login("test");
				Page list = await b.Get("LineStudyExam/ExamInfoList.aspx");
				Assert.Contains("计算机基础正规考试", list.Html);
				// The list must link to the one-page JoinExam for this paper, with the same query
				// string the test then requests.
				Assert.Contains("JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID=" + p, list.Html);
				Page exam = await b.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
				// Entering the exam sets the examinee's row to flag B; the submit further down
				// moves it to E.
				Assert.Equal("B", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
				// The paper holds two single-choice questions. Their grid names differ only in the
				// row part, so Names returns both, and single[0] and single[1] are in page order.
				var single = ExamHelp.Names(exam, "RBLAData");
				Assert.Equal(2, single.Count);
				var v = new Dictionary<string, string>
				{
					[single[0]] = "A", [single[1]] = "A",                    // right, wrong
					[ExamHelp.Names(exam, "RBLCData")[0]] = "Y",              // right
					[ExamHelp.Names(exam, "txtDAnswerA")[0]] = "1024",        // right
					["txtHideComm"] = "EndExam",
				};
				// Boxes groups the boxes by list, so [0] is the first multiple-choice list; its
				// first three boxes are given A, B and C.
				var boxes = ExamHelp.Boxes(exam, "CBLBData")[0];
				v[boxes[0]] = "A"; v[boxes[1]] = "B"; v[boxes[2]] = "C";   // A#B#C, right
				// The post carries txtHideComm=EndExam, which hands in the paper; the reply sends
				// the browser on to the exam history list.
				Page done = await b.Post(exam, null, v);
				Assert.Contains("ExamHistoryList.aspx", done.Html);
				Assert.Equal("E", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
				// The total of 80 sums every question answered above, with only the second single
				// choice lost.
				Assert.Equal(80.0, System.Convert.ToDouble(Cell("select getcountfen from examuser where usercode='test' and paperid=@p", p)));
				// rubricsfen holds one score per single-choice question, each followed by '|': 20
				// for the right first answer and 0 for the wrong second one. rubricswrite records
				// both chosen "A"s in the same order.
				Assert.Equal("20|0|", Cell("select rubricsfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("A|A|", Cell("select rubricswrite from checkpaper where usercode='test' and paperid=@p", p));

				// a paper whose name holds an apostrophe is entered all the same
				Db.Execute("update examuser set flag='A' where usercode='test' and paperid=@p; update paperinfo set examname='计算机基础正规考试(Tom''s)' where id=@p", ("p", p));
				// The finally puts the plain name back even if an assertion fails, since other
				// tests find this paper through Paper by that name.
				try
				{
					exam = await b.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
					Assert.Equal(2, ExamHelp.Names(exam, "RBLAData").Count);
					Assert.Equal("B", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
					// Exactly one log row carries the name with its apostrophe, so the entry was
					// logged once and the quote reached the log whole.
					Assert.Equal(1L, Db.Scalar("select count(*) from sysloginfo where logdisp='参加[计算机基础正规考试(Tom''s)]正规考试！'"));
				}
				finally { Db.Execute("update paperinfo set examname='计算机基础正规考试' where id=@p", ("p", p)); }
			});
		}

		[Fact]
		public async Task FormalExamOneQuestionAtATime()
		{
			int p = Paper("计算机基础逐题考试");
			await WithPaper(p, async () =>
			{
				var b = new Browser();
				await b.Login("test");
				Page list = await b.Get("LineStudyExam/ExamInfoList.aspx");
				Assert.Contains("JoinExamS.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID=" + p, list.Html);
				// JoinExamS returns a frame set whose question frame loads FrmShowJoinExamRubric.
				// The test then requests the parameter frame and the question frame itself, as the
				// browser would.
				Page frames = await b.Get($"LineStudyExam/JoinExamS.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
				Assert.Contains($"FrmShowJoinExamRubric.aspx?PaperID={p}&ExamType=A", frames.Html);
				Page parm = await b.Get($"LineStudyExam/FrmShowJoinExamParm.aspx?PaperID={p}&ExamType=A");
				Assert.Contains("计算机基础逐题考试", parm.Html);
				Page q1 = await b.Get($"LineStudyExam/FrmShowJoinExamRubric.aspx?PaperID={p}&ExamType=A");
				Assert.Contains("计算机中央处理器", q1.Html);
				// An answer posted with txtSubPaper=1 moves on, so q2 shows the second question.
				Page q2 = await b.Post(q1, null, new Dictionary<string, string> { [ExamHelp.Names(q1, "RBLData")[0]] = "A", ["txtSubPaper"] = "1" });
				Assert.Contains("CPU是计算机的核心部件", q2.Html);
				// This rule exists only while the paper is handed in and graded; it is deleted
				// right after the submit, once the credit has been written.
				Db.Execute("insert into gradereule(studyfen,paperid,minvalue,maxvalue) values(3,@p,0,50)", ("p", p));   // 0-50 points earn 3
				// The same judgment question is answered twice, so only the last answer counts.
				q2 = await b.Post(q2, null, new Dictionary<string, string> { [ExamHelp.Names(q2, "RBLData")[0]] = "Y", ["txtSubPaper"] = "0" });   // right first, then changed to wrong
				// EndExam on the last question hands in the paper, and the reply closes the exam
				// window through top.self.close().
				Page end = await b.Post(q2, null, new Dictionary<string, string> { [ExamHelp.Names(q2, "RBLData")[0]] = "N", ["txtSubPaper"] = "1", ["txtHideComm"] = "EndExam" });
				Assert.Contains("top.self.close()", end.Html);
				Db.Execute("delete from gradereule where paperid=@p", ("p", p));
				Assert.Equal("3", Cell("select studyfen from userstudyfen where usercode='test' and formid=@p", p).ToString());
				Assert.Equal("E", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
				// Worked: the single choice scores 50 and the changed judgment answer 0, for a
				// total of 50. That lies inside the 0–50 rule, so userstudyfen got 3.
				Assert.Equal("50|", Cell("select rubricsfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("0|", Cell("select rubricbfen from checkpaper where usercode='test' and paperid=@p", p));
			});
		}

		[Fact]
		public async Task ReenteringTheOneQuestionExamChargesTheMemberPointsOnce()
		{
			int p = Paper("计算机基础逐题考试");
			// The examinee's member level and points are read first so that the outer finally can
			// put them back.
			int member = Db.Int("select usermember from userinfo where usercode='test'"), fen = Db.Int("select userfen from userinfo where usercode='test'");
			// A member level named 计件会员 with levelremove 'D' is created and given to the examinee
			// together with 100 points. The paper is set to cost 10 member points.
			Db.Execute("insert into memberlevel(levelname,levelfen,levelremove,removevalue) values('计件会员',0,'D',0)");
			Db.Execute("update userinfo set usermember=(select max(id) from memberlevel),userfen=100 where usercode='test'");
			Db.Execute("update paperinfo set memberfen=10 where id=@p", ("p", p));
			try
			{
				await WithPaper(p, async () =>
				{
					var b = new Browser();
					await b.Login("test");
					await b.Get($"LineStudyExam/JoinExamS.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
					await b.Get($"LineStudyExam/FrmShowJoinExamParm.aspx?PaperID={p}&ExamType=A");
					await b.Get($"LineStudyExam/FrmShowJoinExamRubric.aspx?PaperID={p}&ExamType=A");
					Db.Execute("update examuser set flag='A' where usercode='test' and paperid=@p", ("p", p));   // 正在考试 reset by the invigilator
					// Entering again after the reset leads on to the question frame. The points
					// are 90, that is 100 less 10, so the first entry was charged and the second
					// was not.
					Page again = await b.Get($"LineStudyExam/JoinExamS.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
					Assert.Contains("FrmShowJoinExamRubric.aspx", again.Html);
					Assert.Equal(90, Db.Int("select userfen from userinfo where usercode='test'"));
					// Here loginip is cleared as well and the points are set to 5, below the cost
					// of 10. Entry is then refused with 会员积分不足 and no question frame is linked.
					Db.Execute("update examuser set flag='A',loginip='' where usercode='test' and paperid=@p", ("p", p));
					Db.Execute("update userinfo set userfen=5 where usercode='test'");
					Page refused = await b.Get($"LineStudyExam/JoinExamS.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={p}");
					Assert.Contains("会员积分不足", refused.Html);
					Assert.DoesNotContain("FrmShowJoinExamRubric.aspx", refused.Html);
				});
			}
			finally
			{
				// This runs after WithPaper has restored the exam rows. It puts back the paper's
				// cost and the examinee's level and points, then deletes the added level.
				Db.Execute("update paperinfo set memberfen=0 where id=@p", ("p", p));
				Db.Execute("update userinfo set usermember=@m,userfen=@f where usercode='test'", ("m", member), ("f", fen));
				Db.Execute("delete from memberlevel where levelname='计件会员'");
			}
		}

		[Fact]
		public async Task AOneQuestionPaperSubmittedOnAFillInGrantsTheStudyCredit()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				// A rule granting 3 credits for any total from 0 to 100, so the credit must appear
				// whatever the answers score.
				Db.Execute("insert into gradereule(studyfen,paperid,minvalue,maxvalue) values(3,@p,0,100)", ("p", p));
				try
				{
					var b = new Browser();
					await b.Login("test");
					// Each post answers the single question on the page, always in grid row ctl01.
					// CBLData$0 is the first box of the multiple-choice list, and only the last
					// post, on the fill-in, carries EndExam.
					Page q = await b.Get($"LineStudyExam/FrmShowJoinExamRubric.aspx?PaperID={p}&ExamType=A");
					// 单选 单选 多选 判断 填空 (graded at once), handed in on the fill-in
					foreach (var (id, a, end) in new[] { ("RBLData", "A", ""), ("RBLData", "A", ""), ("CBLData$0", "A", ""), ("RBLData", "Y", ""), ("txtDAnswerA", "1024", "EndExam") })
						q = await b.Post(q, null, new Dictionary<string, string> { ["DataGridInfo$ctl01$" + id] = a, ["txtSubPaper"] = "1", ["txtHideComm"] = end });
					Assert.Equal("E", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
					// examorstudy='E' picks the credit row written by the exam. The ?. turns a
					// missing row into null, so the assertion fails instead of throwing.
					Assert.Equal("3", Cell("select studyfen from userstudyfen where usercode='test' and formid=@p and examorstudy='E'", p)?.ToString());
				}
				finally { Db.Execute("delete from gradereule where paperid=@p", ("p", p)); }
			});
		}

		[Fact]
		public async Task AFillInLeftForTheTeacherSendsTheOneQuestionPaperToGrading()
		{
			int p = Paper("计算机基础正规考试");
			// With this parameter on, fill-ins wait for manual grading; the finally sets it back
			// to N.
			Db.Execute("update sysparminfo set parmvalue='Y' where parmmemo='IsCheckDRubric'");   // 填空题人工批改
			try
			{
				await WithPaper(p, async () =>
				{
					var b = new Browser();
					await b.Login("test");
					Page q = await b.Get($"LineStudyExam/FrmShowJoinExamRubric.aspx?PaperID={p}&ExamType=A");
					// 单选 单选 多选 判断 填空, a question a page
					foreach (var (id, a, end) in new[] { ("RBLData", "A", ""), ("RBLData", "A", ""), ("CBLData$0", "A", ""), ("RBLData", "Y", ""), ("txtDAnswerA", "1024", "EndExam") })
						q = await b.Post(q, null, new Dictionary<string, string> { ["DataGridInfo$ctl01$" + id] = a, ["txtSubPaper"] = "1", ["txtHideComm"] = end });
					// With a fill-in left for a teacher, checkuserf reads 还未批改 and the paper stops
					// at flag D rather than E.
					Assert.Equal("还未批改", Cell("select checkuserf from checkpaper where usercode='test' and paperid=@p", p));
					Assert.Equal("D", Cell("select flag from examuser where usercode='test' and paperid=@p", p));   // waits for grading
				});
			}
			finally { Db.Execute("update sysparminfo set parmvalue='N' where parmmemo='IsCheckDRubric'"); }
		}

		[Fact]
		public async Task SimulatedExamIsMadeAndTaken()
		{
			// These ids are taken before the test so that the finally can delete everything above
			// them, which is the simulated paper and its rows.
			long paperBefore = Db.MaxId("paperinfo"), log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("test");
				Page list = await b.Get("LineStudyExam/TestExamList.aspx");
				// The add image button leads to AddTestPaper.aspx; ButSave is then posted as a
				// plain button (imageButton: false).
				Page add = await b.Post(list, "ImgButAddTestPaper");
				Assert.Contains("AddTestPaper.aspx", add.Url);
				Page made = await b.Post(add, "ButSave", new Dictionary<string, string> { ["txtExamName"] = "我的模拟", ["txtNumA"] = "2", ["txtNumB"] = "0", ["txtNumC"] = "1", ["txtFen"] = "10" }, imageButton: false);
				Assert.Contains("TestExamList.aspx", made.Url);
				Assert.Contains("我的模拟", made.Html);
				// A simulated paper is stored with paperstatus 'C' and entered with ExamType=C,
				// and two of its questions are single choice.
				int p = Db.Int("select id from paperinfo where examname='我的模拟' and paperstatus='C'");
				Assert.Contains($"JoinExam.aspx?LoadInfo=0&ExamType=C&IsLook=N&PaperID={p}", made.Html);
				Page exam = await b.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=C&IsLook=N&PaperID={p}");
				Assert.Equal(2, ExamHelp.Names(exam, "RBLAData").Count);
				// Handing in with no answers gives a total of 0, and the reply returns to
				// TestExamList.
				Page done = await b.Post(exam, null, new Dictionary<string, string> { ["txtHideComm"] = "EndExam" });
				Assert.Contains("TestExamList.aspx", done.Html);
				Assert.Equal("E", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
				Assert.Equal(0.0, System.Convert.ToDouble(Cell("select getcountfen from examuser where usercode='test' and paperid=@p", p)));
			}
			finally
			{
				// Rows in the tables keyed by paperid go first, then userstudyfen, which points at
				// the paper through formid, and paperinfo last.
				foreach (var t in new[] { "examuser", "paperdata", "paperdatatmp", "checkpaper" })
					Db.Execute($"delete from {t} where paperid>@p", ("p", paperBefore));
				Db.Execute("delete from userstudyfen where formid>@p", ("p", paperBefore));
				Db.Execute("delete from paperinfo where id>@p", ("p", paperBefore));
				ExamHelp.DropLogs(log);
			}
		}

		[Fact]
		public async Task PractiseByKnowledgePointWrongAnswersComeBackFirst()
		{
			// The examinee's studyhistory rows are copied because practice writes the wrong
			// answers there.
			ExamHelp.Save("studyhistory", "usercode='test'", "t_exam_sh");
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("test");
				Page task = await b.Get("LineStudyExam/TaskInfoList.aspx");
				// Posting DDLSubject together with __EVENTTARGET=DDLSubject reproduces the
				// dropdown's postback, which fills in the knowledge points of subject 1.
				task = await b.Post(task, null, new Dictionary<string, string> { ["DDLSubject"] = "1", ["__EVENTTARGET"] = "DDLSubject", ["__EVENTARGUMENT"] = "" });
				Assert.Contains("计算机硬件", task.Html);
				var none = new Dictionary<string, string> { ["DDLSubject"] = "0", ["__EVENTTARGET"] = "DDLSubject", ["__EVENTARGUMENT"] = "" };
				Assert.DoesNotContain("ImgClear", (await b.Post(task, null, none)).Html);   // no subject: no 清除 left to press
				// ImgDefault starts practice on 计算机硬件 with question type A. __EVENTTARGET is empty
				// so the post counts as the image button click, not the dropdown.
				Page study = await b.Post(task, "ImgDefault", new Dictionary<string, string> { ["DDLLoreName"] = "计算机硬件", ["DDLRubricType"] = "A", ["__EVENTTARGET"] = "" });
				Assert.Contains("JoinStudy.aspx", study.Url);
				var q = ExamHelp.Names(study, "RBLAData");
				Assert.Equal(3, q.Count);
				// 内存 RAM = A right, 输出设备 = A wrong, 断电丢失 = B right
				Page next = await b.Post(study, null, new Dictionary<string, string> { [q[0]] = "A", [q[1]] = "A", [q[2]] = "B", ["txtHideComm"] = "EndExam" });
				// After the submit the page moves on by script, so the next-task URL is read out
				// of window.location.href.
				string url = Regex.Match(next.Html, @"window.location.href='(FrmSetNextTask.aspx[^']*)'").Groups[1].Value;
				Assert.NotEqual("", url);
				int wrong = Db.Int("select id from rubricinfo where rubrictitle like '练习：下列属于输出设备%'");
				// rubricns holds question ids, each followed by a comma, and the id of the
				// question answered wrong must be among them.
				Assert.Contains(wrong + ",", Db.Scalar("select rubricns from studyhistory where usercode='test' and lorename='计算机硬件'")?.ToString());
				Page set = await b.Get("LineStudyExam/" + url);
				Assert.Contains("练习：下列属于输出设备", set.Html);
				Page back = await b.Post(set, null, new Dictionary<string, string> { ["txtHideComm"] = "EndExam" });
				Assert.Contains("TaskInfoList.aspx", back.Html);
				// The task list is opened afresh and the subject posted again before ImgDefault,
				// so the new practice is built from the stored history.
				task = await b.Post(await b.Get("LineStudyExam/TaskInfoList.aspx"), null, new Dictionary<string, string> { ["DDLSubject"] = "1", ["__EVENTTARGET"] = "DDLSubject", ["__EVENTARGUMENT"] = "" });
				Page again = await b.Post(task, "ImgDefault", new Dictionary<string, string> { ["__EVENTTARGET"] = "" });
				Assert.Contains("练习：下列属于输出设备", again.Html);      // the wrong one comes back,
				Assert.DoesNotContain("练习：内存", again.Html);            // the mastered ones do not
				Assert.Single(ExamHelp.Names(again, "RBLAData"));
			}
			finally
			{
				ExamHelp.Restore("studyhistory", "usercode='test'", "t_exam_sh");
				ExamHelp.DropLogs(log);
			}
		}

		[Fact]
		public async Task WrongAnswersOfAPracticePaperAreRedone()
		{
			int p = Paper("计算机基础在线练习");
			await WithPaper(p, async () =>
			{
				var b = new Browser();
				await b.Login("test");
				// The wrong-answer list links to LookSelfPaper for this paper because the seeded
				// answers hold a wrong one.
				Page list = await b.Get("LineStudyExam/FrmWoringList.aspx");
				Assert.Contains("LookSelfPaper.aspx?PaperID=" + p, list.Html);
				Page redo = await b.Get("LineStudyExam/LookSelfPaper.aspx?PaperID=" + p);
				var q = ExamHelp.Names(redo, "RBLAData");
				Assert.Single(q);
				Assert.Contains("下列设备中属于输入设备", redo.Html);
				Assert.DoesNotContain("计算机中央处理器", redo.Html);
				Page done = await b.Post(redo, null, new Dictionary<string, string> { [q[0]] = "B", ["txtHideComm"] = "EndExam" });
				// Answering it with B brings that question up to 50, so both single choices read
				// 50 and the total is 100.
				Assert.Equal("50|50|", Cell("select rubricsfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal(100.0, System.Convert.ToDouble(Cell("select getcountfen from examuser where usercode='test' and paperid=@p", p)));
				// The quote after the id keeps the link of a paper whose id only starts with the
				// same digits from matching.
				Assert.DoesNotContain("LookSelfPaper.aspx?PaperID=" + p + "'", (await b.Get("LineStudyExam/FrmWoringList.aspx")).Html);
			});
		}

		/// <summary>Runs body (inside WithPaper) with the practice paper given the sections dist/fen and the test examinee's question lists set, put back afterwards.</summary>
		private static async Task WithSections(int paper, string dist, string fen, string set, System.Func<Task> body)
		{
			// The paper row and the examinee's paperdata rows are copied before being changed; set
			// is SQL text for the SET clause. WithPaper runs inside, so its restores happen first
			// and these last.
			ExamHelp.Save("paperinfo", "id=" + paper, "t_exam_pi"); ExamHelp.Save("paperdata", "usercode='test' and paperid=" + paper, "t_exam_pd");
			try
			{
				// rubricdist and fendist are '#'-separated lists, one entry per section.
				Db.Execute("update paperinfo set rubricdist=@d,fendist=@f where id=@p", ("d", dist), ("f", fen), ("p", paper));
				Db.Execute("update paperdata set " + set + " where usercode='test' and paperid=@p", ("p", paper));
				await WithPaper(paper, body);
			}
			finally { ExamHelp.Restore("paperinfo", "id=" + paper, "t_exam_pi"); ExamHelp.Restore("paperdata", "usercode='test' and paperid=" + paper, "t_exam_pd"); }
		}

		[Fact]
		public async Task RedoKeepsTheAnswersOfTheQuestionsItDoesNotRedo()
		{
			int p = Paper("计算机基础在线练习");
			await WithSections(p, "2#0#0#1#1#0#0#0#0#0", "50#0#0#10#10#0#0#0#0#0",
				"rubricf=(select min(id) from rubricinfo where rubrictitle like '计算机硬件由运算器%')||'#',rubrica=(select min(id) from rubricinfo where rubrictitle='简述操作系统的主要功能。')||'#'", async () =>
			{
				// a fill-in and a short answer with some points: not offered again
				Db.Execute("update checkpaper set rubricfwrite='控制器#显示器|',rubricffen='5.00|',rubricawrite='文件管理|',rubricafen='2.00|' where usercode='test' and paperid=@p", ("p", p));
				var b = new Browser();
				await b.Login("test");
				Page redo = await b.Get("LineStudyExam/LookSelfPaper.aspx?PaperID=" + p);
				await b.Post(redo, null, new Dictionary<string, string> { [ExamHelp.Names(redo, "RBLAData")[0]] = "B", ["txtHideComm"] = "EndExam" });
				// Only the redone single choice changes; the fill-in and the short answer keep the
				// answers written before the redo.
				Assert.Equal("50|50|", Cell("select rubricsfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("控制器#显示器|", Cell("select rubricfwrite from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("文件管理|", Cell("select rubricawrite from checkpaper where usercode='test' and paperid=@p", p));
			});
		}

		[Fact]
		public async Task RedoOffersTheQuestionsScoredZeroPointZeroZero()
		{
			int p = Paper("计算机基础在线练习");
			await WithSections(p, "2#1#0#1#0#0#0#0#0#0", "50#20#0#10#0#0#0#0#0#0",
				"rubricd=(select min(id) from rubricinfo where rubrictitle='下列属于存储设备的有（ ）。')||'#',rubricf=(select min(id) from rubricinfo where rubrictitle='1KB等于___个字节。')||'#'", async () =>
			{
				// a wrong multiple choice (多选题答案区分顺序=N) and a wrong fill-in are saved as 0.00
				Db.Execute("update checkpaper set rubricsfen='50|50|',rubricdwrite='A#D|',rubricdfen='0.00|',rubricfwrite='1000|',rubricffen='0.00|' where usercode='test' and paperid=@p", ("p", p));
				var b = new Browser();
				await b.Login("test");
				Page redo = await b.Get("LineStudyExam/LookSelfPaper.aspx?PaperID=" + p);
				// Questions saved as 0.00 count as wrong: the fill-in is offered again (one
				// txtDAnswerA) and so is the multiple choice (one box list).
				Assert.Single(ExamHelp.Names(redo, "txtDAnswerA"));
				var boxes = Assert.Single(ExamHelp.Boxes(redo, "CBLBData"));
				// Here the box values are the option texts. Answered in full, the multiple
				// choice's stored score becomes 20 in place of 0.00.
				await b.Post(redo, null, new Dictionary<string, string> { [boxes[0]] = "硬盘", [boxes[1]] = "内存", [boxes[2]] = "U盘", ["txtHideComm"] = "EndExam" });
				Assert.Equal("20|", Cell("select rubricdfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal(70.0, System.Convert.ToDouble(Cell("select getcountfen from examuser where usercode='test' and paperid=@p", p)));
			});
		}

		[Fact]
		public async Task StudyMaterialIsBrowsedBySubjectChapterAndSection()
		{
			var b = new Browser();
			await b.Login("test");
			Page frames = await b.Get("LineStudyExam/StudyInfoList.aspx");
			Assert.Contains("name=\"mainStudyFrame\"", frames.Html);
			Assert.Contains("StudyTop.aspx", frames.Html);
			Page tree = await b.Get("LineStudyExam/FrmStudyTree.aspx");
			Assert.Contains("计算机基础", tree.Html);
			// The link may be written with & or &amp;, so both are accepted; the groups give the
			// subject id and the item id.
			var m = Regex.Match(tree.Html, @"FrmStudyItemInfo\.aspx\?SubjectID=(\d+)&(?:amp;)?ItemID=(\d+)");
			Assert.True(m.Success);
			Page chapters = await b.Get("LineStudyExam/FrmStudyInfo.aspx?SubjectID=" + m.Groups[1].Value + "&ItemID=0");
			Assert.Contains("FrmStudyItemInfo.aspx?SubjectID=" + m.Groups[1].Value, chapters.Html);
			Page items = await b.Get($"LineStudyExam/FrmStudyItemInfo.aspx?SubjectID={m.Groups[1].Value}&ItemID={m.Groups[2].Value}");
			Assert.Contains("ShowItemInfo('", items.Html);
			Assert.Contains("function ShowItemInfo", items.Html);
		}

		[Fact]
		public async Task InvigilatorListsPapersAndResetsAnExaminee()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				// The row is made a finished exam with 80 points so that the Flag=C list shows the
				// examinee.
				Db.Execute("update examuser set flag='E',getcountfen=80 where usercode='test' and paperid=@p", ("p", p));
				var b = new Browser();
				await b.Login("admin");
				Page list = await b.Get("OnlineExam/ExamList.aspx");
				Assert.Contains($"FrmLookExamUser.aspx?PaperID={p}&Flag=C", list.Html);
				Page users = await b.Get($"OnlineExam/FrmLookExamUser.aspx?PaperID={p}&Flag=C");
				Assert.Contains("test", users.Html);

				// choosing 计算机基础 lists and exports nothing of 计算机基础进阶, a subject whose name holds it
				try
				{
					// With the paper moved to 计算机基础进阶, choosing subject 1 must still list the
					// other 计算机基础 paper and leave this one out, which matching by name as a
					// substring would not.
					Db.Execute("update paperinfo set subjectname='计算机基础进阶' where id=@p;update examuser set subject='计算机基础进阶' where usercode='test' and paperid=@p", ("p", p));
					var chosen = new Dictionary<string, string> { ["DDLSubject"] = "1" };
					Page papers = await b.Event(await b.Get("OnlineExam/ExamList.aspx"), "DDLSubject", chosen);
					Assert.Contains($"FrmLookExamUser.aspx?PaperID={Paper("计算机基础逐题考试")}&", papers.Html);
					Assert.DoesNotContain($"FrmLookExamUser.aspx?PaperID={p}&", papers.Html);
					// Choosing the subject on the user list hides the examinee from both the page
					// and the exported CSV.
					Page none = await b.Event(users, "DDLSubject", chosen);
					Assert.DoesNotContain("测试考生", none.Html);
					await b.Post(none, "ImgButExp");
					Assert.DoesNotContain("测试考生", await b.Download("NoJoinExamUser.csv"));
				}
				finally { Db.Execute("update paperinfo set subjectname='计算机基础' where id=@p;update examuser set subject='计算机基础' where usercode='test' and paperid=@p", ("p", p)); }

				string box = ExamHelp.Names(users, "CheckBoxSelect")[0];
				// Ticking the examinee's box and firing LBSet resets the exam: the flag goes back
				// to A and the total to 0.
				Page reset = await b.Post(users, null, new Dictionary<string, string> { [box] = "on", ["__EVENTTARGET"] = "LBSet", ["__EVENTARGUMENT"] = "" });
				Assert.Equal("A", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
				Assert.Equal(0.0, System.Convert.ToDouble(Cell("select getcountfen from examuser where usercode='test' and paperid=@p", p)));
				Page print = await b.Get($"OnlineExam/PrintUserInfo.aspx?DeptID=1&SubjectID=1&SubjectName=计算机基础");
				Assert.Contains("计算机基础正规考试", print.Html);

				// the admission tickets of 计算机基础 leave out an exam of 计算机基础进阶
				try
				{
					Db.Execute("update examuser set subject='计算机基础进阶' where usercode='test' and paperid=@p", ("p", p));
					Assert.DoesNotContain("计算机基础正规考试", (await b.Get("OnlineExam/PrintUserInfo.aspx?DeptID=1&SubjectID=1&SubjectName=计算机基础")).Html);
				}
				finally { Db.Execute("update examuser set subject='计算机基础' where usercode='test' and paperid=@p", ("p", p)); }

				// the admission tickets of 总公司 take in the examinees of its branches, as the list above does
				long dept = Db.MaxId("deptinfo");
				try
				{
					// A branch under dept 1 is added and the examinee moved into it. The finally
					// moves the examinee back to dept 1 and deletes every dept above the saved id.
					Db.Execute("insert into deptinfo(deptname,upid,sortinfo) values('分公司',1,2)");
					Db.Execute("update userinfo set deptid=@d where usercode='test'", ("d", (int)Db.MaxId("deptinfo")));
					// Tickets for dept 1 with no subject still show the exam of the examinee now
					// in the branch.
					Assert.Contains("计算机基础正规考试", (await b.Get("OnlineExam/PrintUserInfo.aspx?DeptID=1&SubjectID=0&SubjectName=")).Html);
				}
				finally
				{
					Db.Execute("update userinfo set deptid=1 where usercode='test'");
					Db.Execute("delete from deptinfo where id>@d", ("d", dept));
				}
			});
		}

		[Fact]
		public async Task PracticeIsWatchedByKnowledgePoint()
		{
			var b = new Browser();
			await b.Login("admin");
			Page watch = await b.Get("OnlineExam/StudyList.aspx");
			// The admin's practice monitor shows the knowledge point and the examinee from the
			// seeded practice history.
			Assert.Contains("计算机硬件", watch.Html);
			Assert.Contains("测试考生", watch.Html);
		}

		[Fact]
		public async Task RacingIsEnteredAnsweredAndRanked()
		{
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("test");
				Page enter = await b.Get("RacingInfo/FrmEnter.aspx");
				Page chosen = await b.Post(enter, null, new Dictionary<string, string> { ["DDLSubject"] = "1", ["__EVENTTARGET"] = "DDLSubject", ["__EVENTARGUMENT"] = "" });
				// The lobby writes the entry link in a single-quoted script string with &amp;,
				// which is decoded before the link is used. Level=E is the 容易 level, the one
				// FrmSetRacing edits through its E fields.
				string url = Regex.Match(chosen.Html, @"'(JoinRacing\.aspx\?[^']*)'").Groups[1].Value.Replace("&amp;", "&");
				Assert.Contains("Level=E", url);
				Page race = await b.Get("RacingInfo/" + url);
				var q = ExamHelp.Names(race, "RBLAData");
				Assert.Equal(10, q.Count);
				var v = new Dictionary<string, string> { ["txtHideComm"] = "EndExam" };
				// These are the right answers in page order; all ten right gives a racingfen of
				// 100.
				string[] right = { "A", "A", "B", "A", "A", "B", "A", "B", "B", "A" };
				for (int i = 0; i < 10; i++) v[q[i]] = right[i];
				Page done = await b.Post(race, null, v);
				Assert.Contains("FrmEnter.aspx", done.Html);
				Assert.Equal(100, System.Convert.ToInt32(Db.Scalar("select racingfen from userinfo where usercode='test'")));
				Page ranked = await b.Get("RacingInfo/FrmEnter.aspx");
				Assert.Contains("测试考生", ranked.Html);
				// After passing, the ranking shows the examinee at the next level, 较易.
				Assert.Contains("较易", ranked.Html);
				// the lobby's old link (容易, already passed) enters the next level, 较易, whose bank is empty
				Page again = await b.Get("RacingInfo/" + url);
				Assert.Contains("竞赛题库不足", again.Html);
			}
			finally
			{
				Db.Execute("update userinfo set racingfen=0 where usercode='test'");
				ExamHelp.DropLogs(log);
			}
		}

		[Fact]
		public async Task RacingLevelsAreConfigured()
		{
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = new Browser();
				await b.Login("admin");
				Page set = await b.Get("RacingInfo/FrmSetRacing.aspx");
				// Fields holds the form's values; level E starts with 10 questions.
				Assert.Equal("10", set.Fields["txtRacingNumE"]);
				// Saving 8 questions with 5 needed to pass is read back from racingsetinfo; the
				// finally puts back 10 and 6.
				await b.Post(set, "ImgButDefault", new Dictionary<string, string> { ["txtRacingNumE"] = "8", ["txtRacingSuccE"] = "5" });
				Assert.Equal(8, System.Convert.ToInt32(Db.Scalar("select racingnum from racingsetinfo where racingname='容易'")));
			}
			finally
			{
				Db.Execute("update racingsetinfo set racingnum=10,racingok=6 where racingname='容易'");
				ExamHelp.DropLogs(log);
			}
		}

		// ---- rules the jobs rest on

		[Fact]
		public async Task ASubmittedFormalExamCannotBeEnteredAgain()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				// At flag E the page refuses with 已经交卷或停考 and renders no question fields.
				Db.Execute("update examuser set flag='E' where usercode='test' and paperid=@p", ("p", p));
				var (_, exam) = await OpenExam(p);
				Assert.Contains("已经交卷或停考", exam.Html);
				Assert.Empty(ExamHelp.Names(exam, "RBLAData"));
			});
		}

		[Fact]
		public async Task ReenteringAnExamKeepsOnlyTheTimeLeft()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				Db.Execute("update examuser set flag='A',starttime='2026-01-01 10:00:00',endtime='2026-01-01 10:50:00' where usercode='test' and paperid=@p", ("p", p));
				var (_, exam) = await OpenExam(p);
				// Worked: 10:00 to 10:50 uses 50 minutes and leaves 10; 23:50 to 0:10 uses 20 and
				// leaves 40. Both cases imply the same 60-minute total.
				Assert.Equal("10", exam.Fields["SumTime"]);
				// begun before midnight and left after it (the page stores times of day): 20 minutes used
				Db.Execute("update examuser set flag='A',starttime='23:50:00',endtime='0:10:00' where usercode='test' and paperid=@p", ("p", p));
				(_, exam) = await OpenExam(p);
				Assert.Equal("40", exam.Fields["SumTime"]);
			});
		}

		[Fact]
		public async Task AMultipleChoiceWithAMissingOptionScoresNothing()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				var (b, exam) = await OpenExam(p);
				var boxes = ExamHelp.Boxes(exam, "CBLBData")[0];
				// Only A and B of A#B#C are ticked. The partly right answer still scores 0 and is
				// stored as A#B.
				await b.Post(exam, null, new Dictionary<string, string> { [boxes[0]] = "A", [boxes[1]] = "B", ["txtHideComm"] = "EndExam" });
				Assert.Equal("0|", Cell("select rubricdfen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("A#B|", Cell("select rubricdwrite from checkpaper where usercode='test' and paperid=@p", p));
			});
		}

		[Fact]
		public async Task AWrongFillInAnswerScoresNothing()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				var (b, exam) = await OpenExam(p);
				// 1000 in place of 1024 is stored with a score of 0.00.
				await b.Post(exam, null, new Dictionary<string, string> { [ExamHelp.Names(exam, "txtDAnswerA")[0]] = "1000", ["txtHideComm"] = "EndExam" });
				Assert.Equal("0.00|", Cell("select rubricffen from checkpaper where usercode='test' and paperid=@p", p));
				Assert.Equal("1000|", Cell("select rubricfwrite from checkpaper where usercode='test' and paperid=@p", p));
			});
		}

		[Fact]
		public async Task AnAbandonedExamIsSettledByTheInvigilator()
		{
			int p = Paper("计算机基础正规考试");
			await WithPaper(p, async () =>
			{
				// Flag B, a start three hours ago and last activity a day ago mark the row as
				// abandoned. LBSelect settles such rows and sets E.
				Db.Execute("update examuser set flag='B',starttime=now()-interval '3 hours',lastdate=now()-interval '1 day' where usercode='test' and paperid=@p", ("p", p));
				var b = new Browser();
				await b.Login("admin");
				Page users = await b.Get($"OnlineExam/FrmLookExamUser.aspx?PaperID={p}&Flag=B");
				Assert.Contains("异常退出考场", users.Html);
				Page settled = await b.Post(users, null, new Dictionary<string, string> { ["__EVENTTARGET"] = "LBSelect", ["__EVENTARGUMENT"] = "" });
				Assert.Contains("统一结算成功", settled.Html);
				Assert.Equal("E", Cell("select flag from examuser where usercode='test' and paperid=@p", p));
			});
		}

		[Fact]
		public async Task ExamineesWhoHaveNotSatAreExported()
		{
			int p = Paper("计算机基础逐题考试");
			var b = new Browser();
			await b.Login("admin");
			Page users = await b.Get($"OnlineExam/FrmLookExamUser.aspx?PaperID={p}&Flag=A");
			// Exporting the Flag=A list makes the reply call ShowExpInfo. The CSV holds the code,
			// the name and the paper's name.
			Page exported = await b.Post(users, "ImgButExp");
			Assert.Contains("ShowExpInfo()", exported.Html);
			string text = await b.Download("NoJoinExamUser.csv");
			Assert.Contains("test,测试考生", text);
			Assert.Contains("计算机基础逐题考试", text);
		}
	}
}
