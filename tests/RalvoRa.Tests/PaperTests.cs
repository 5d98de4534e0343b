/*
 * Drives the paper pages end to end through a logged-in Browser and checks the results with Db
 * queries on the tables involved. Nearly every test that writes data records the highest IDs in
 * Tables with Db.MaxIds first, and in its finally block deletes the rows added after those marks,
 * so each test starts from the seeded data again. AddPaper writes a ready-made paper straight into
 * the database for tests that only need one to exist. RandomPaperByType and AssignTest walk the
 * web wizard instead: the first form, the rule page, the examinee page, then generation.
 * Examinee-side checks log in again as test and read the exam list, exam pages or stored scores.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The paper pages (PaperInfo): building papers, review, management, printing, templates.</summary>
	public class PaperTests
	{
		private const string Notice = "此版本为试用，此功能暂未开放";

		// ---------------------------------------------------------------- helpers of this area

		private static readonly string[] Tables = { "paperinfo", "paperdata", "paperdatatmp", "examuser", "systip", "sysloginfo", "paperrule", "gradereule", "checkpaper", "templatepaper", "joinexamtemp", "combsendinfo", "userstudyfen" };

		/// <summary>A published paper of one single-choice question (question 1) taken by nobody yet, with test as examinee.</summary>
		private static int AddPaper(string name, string isCheck = "No", string checkMan = "")
		{
			// The ten '#'-separated fields follow the type order in rubrictypename, so rubricdist
			// '1#0#…' asks for one question of the first type and fendist gives it 10 points,
			// matching paperfen 10. The window opened a day ago and closes in seven days, so the
			// paper is open while the test runs. ischeck and checkman come from the arguments; the
			// review tests pass "Yes" and a checker.
			Db.Execute("insert into paperinfo (studyplanid,outputtype,subjectname,examname,paperfen,examtime,paperstarttime,paperendtime,ischeck,paperstatus,rubrictypename,lastjoin,memberfen,flag,rubricdist,fendist,memodist,inputman,paperdiff,loredist,checkman,inputtime) " +
				"values (0,'Y','计算机基础',@n,10,30,now()-interval '1 day',now()+interval '7 day',@c,'A','单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','1#0#0#0#0#0#0#0#0#0','10#0#0#0#0#0#0#0#0#0','#########','系统管理员','C','计算机硬件#计算机软件',@m,now())",
				("n", name), ("c", isCheck), ("m", checkMan));
			// Taking max(id) assumes the insert just made holds the highest id, so nothing else
			// may insert into paperinfo in between.
			int id = Convert.ToInt32(Db.Scalar("select max(id) from paperinfo"));
			// paperdatatmp holds the paper's question pool: '1#' in the single-choice column and
			// the other nine columns empty.
			Db.Execute("insert into paperdatatmp (paperid,rubrics,rubricd,rubricb,rubricf,rubrica,rubricc,rubrict,rubrican,rubrico,rubricj) values (@p,'1#','','','','','','','','','')", ("p", id));
			// paperdata is test's own copy of the paper, with the same single question and ten
			// 'ID' sort entries, one per type.
			Db.Execute("insert into paperdata (paperid,usercode,rubrics,rubricd,rubricb,rubricf,rubrica,rubricc,rubrict,rubrican,rubrico,rubricj,sortinfo) values (@p,'test','1#','','','','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID')", ("p", id));
			// Without this examuser row test would not be an examinee of the paper; the score
			// starts at 0.
			Db.Execute("insert into examuser (usercode,paperid,examname,subject,getcountfen,examtype,flag) values ('test',@p,@n,'计算机基础',0,'A','A')", ("p", id), ("n", name));
			return id;
		}

		/// <summary>The first-step form of both paper builders, filled for subject 1 with the counts given (type letter → count).</summary>
		private static Dictionary<string, string> PaperForm(string name, Dictionary<string, int> counts)
		{
			// hidSubjectID is the hidden subject field that RandomPaper_NeedsASubject blanks.
			// Knowledge points are joined by a comma.
			var v = new Dictionary<string, string> { ["txtExamName"] = name, ["hidSubjectID"] = "1", ["txtLoreName"] = "计算机硬件,计算机软件", ["txtExamTime"] = "30" };
			// Each type letter gets a count field and a fixed 10 points per question, so {A:1,
			// C:1} yields txtSumA=1, txtFenA=10, txtSumC=1, txtFenC=10. An empty dictionary leaves
			// only the four base fields.
			foreach (var kv in counts) { v["txtSum" + kv.Key] = kv.Value.ToString(); v["txtFen" + kv.Key] = "10"; }
			return v;
		}

		/// <summary>Builds a random paper of subject 1 through RndAddPaper (with more form values, if given) and AddPaperRubricWhere with the default rule (按题型随机抽题); returns AddJoinMan.</summary>
		private static async Task<Page> RandomPaperByType(Browser b, string name, Dictionary<string, int> counts, Dictionary<string, string> more = null)
		{
			Page first = await b.Get("PaperInfo/RndAddPaper.aspx?ID=0");
			var form = PaperForm(name, counts);
			// Extra values are merged last, so they override any field of the same name that
			// PaperForm set.
			if (more != null) foreach (var kv in more) form[kv.Key] = kv.Value;
			Page rules = await b.Post(first, "ImgButNext", form, imageButton: false);
			// The rule page's URL shows the first step was accepted; a refused form stays on
			// RndAddPaper.
			Assert.Contains("AddPaperRubricWhere.aspx", rules.Url);
			// RBLCustName "A" keeps the default rule. The custom-rule test posts "B" together with
			// its own rule fields instead.
			Page join = await b.Post(rules, "ImgBugNext", new Dictionary<string, string> { ["RBLCustName"] = "A" });
			Assert.Contains("AddJoinMan.aspx", join.Url);
			return join;
		}

		/// <summary>On AddJoinMan/AddJoinManA: moves test to the chosen list and generates the paper in the mode given.</summary>
		private static async Task<Page> AssignTest(Browser b, Page join, string mode)
		{
			// LBSelect is the list of examinees on offer. butOneSelect moves the chosen value into
			// LBSelected.
			Assert.Contains("LBSelect", join.Html);
			Page p = await b.Post(join, "butOneSelect", new Dictionary<string, string> { ["LBSelect"] = "test" }, imageButton: false);
			// Singleline lets .*? span the select's lines, and the lazy match stops at the first
			// </select>, so only the chosen list is searched.
			Assert.Contains("value=\"test\"", Regex.Match(p.Html, "<select[^>]*LBSelected.*?</select>", RegexOptions.Singleline).Value);
			// The mode goes into the page's own fields before the final post. The tests use "A"
			// and "C".
			p.Fields["RBLExamType"] = mode;
			return await b.Post(p, "ImgBugNext");
		}

		// ---------------------------------------------------------------- jobs

		[Fact]
		public async Task RandomPaper_RulesDrawQuestions_AndTheExamineeGetsTheExam()
		{
			// Marks taken before any write; every row added past them is removed in finally, even
			// when an assert fails.
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page join = await RandomPaperByType(b, "随机组卷测试", new Dictionary<string, int> { ["A"] = 1, ["C"] = 1 });
				int id = Convert.ToInt32(Db.Scalar("select id from paperinfo where examname='随机组卷测试'"));
				// A fills the first slot and C the third, following the type order in
				// rubrictypename, so one question of each gives 1#0#1#0….
				Assert.Equal("1#0#1#0#0#0#0#0#0#0", Db.Scalar("select rubricdist from paperinfo where id=@i", ("i", id)));
				Page done = await AssignTest(b, join, "C");
				Assert.Contains("考试试卷生成成功", done.Html);

				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@i and usercode='test'", ("i", id)));
				// A missing row becomes "" rather than null, so the pattern assert below fails
				// with a message instead of throwing.
				string rubricS = Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='test'", ("i", id))?.ToString() ?? "";
				string rubricB = Db.Scalar("select rubricb from paperdata where paperid=@i and usercode='test'", ("i", id))?.ToString() ?? "";
				// Exactly one question ID followed by '#', which is how each type column lists its
				// questions.
				Assert.Matches(@"^\d+#$", rubricS);   // one single-choice question drawn
				Assert.Matches(@"^\d+#$", rubricB);   // one true/false question drawn

				// A second session as the examinee confirms the generated paper is offered to
				// test.
				var t = await Browser.LoggedInUnchecked("test");
				Page list = await t.Get("LineStudyExam/ExamInfoList.aspx");
				Assert.Contains("随机组卷测试", list.Html);

				// more single-choice questions asked than the bank holds (1 and 2): the examinee gets those there are
				Page few = await RandomPaperByType(b, "题数不足测试", new Dictionary<string, int> { ["A"] = 3 });
				Assert.Contains("考试试卷生成成功", (await AssignTest(b, few, "C")).Html);
				// Either order is accepted because the draw is random; what matters is both IDs
				// appear once and no third is invented.
				Assert.Matches(@"^(1#2#|2#1#)$", Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='test'", ("i", Db.Int("select id from paperinfo where examname='题数不足测试'"))).ToString());

				// two custom 50% single-choice rules on 计算机硬件 (questions 1 and 2): the first draws both, the second finds none left
				Page custom = await b.Post(await b.Get("PaperInfo/RndAddPaper.aspx?ID=0"), "ImgButNext", PaperForm("自定义规则测试", new Dictionary<string, int> { ["A"] = 4 }), imageButton: false);
				var rule = new Dictionary<string, string> { ["RBLCustName"] = "B", ["DDLRubricType"] = "A", ["DDLLoreName"] = "计算机硬件", ["txtValue"] = "50" };
				// The same rule is posted twice; the first takes questions 1 and 2, leaving
				// nothing for the second.
				custom = await b.Post(await b.Post(custom, "ImgbutAddCust", rule), "ImgbutAddCust", rule);
				// Running out of questions under the second rule still lets the wizard go on to
				// the examinee page.
				Assert.Contains("AddJoinMan.aspx", (await b.Post(custom, "ImgBugNext")).Url);
				// The paper's pool in paperdatatmp must hold each question once, with no repeat
				// added by the second rule.
				Assert.Matches(@"^(1#2#|2#1#)$", Db.Scalar("select rubrics from paperdatatmp where paperid=@i", ("i", Db.Int("select id from paperinfo where examname='自定义规则测试'"))).ToString());
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task RandomPaper_ByTypeWithTheSameQuestionsIsTakenAndScored()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// Two single-choice questions from a bank of exactly two means both are always
				// drawn.
				Page join = await RandomPaperByType(b, "按题型组卷测试", new Dictionary<string, int> { ["A"] = 2 });
				Assert.Contains("考试试卷生成成功", (await AssignTest(b, join, "A")).Html);
				int id = Db.Int("select id from paperinfo where examname='按题型组卷测试'");
				Assert.Matches(@"^(1#2#|2#1#)$", Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='test'", ("i", id)).ToString());

				var t = await Browser.LoggedInUnchecked("test");
				Page exam = await t.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={id}");
				// Names returns the radio-group names in page order, so index 0 is question 1 and
				// index 1 is question 2.
				var single = ExamHelp.Names(exam, "RBLAData");   // questions 1 (answer A) and 2 (answer B), in ID order
				// Posting with no button but txtHideComm=EndExam hands the paper in. Both answers
				// are A, so only question 1 is right.
				await t.Post(exam, null, new Dictionary<string, string> { [single[0]] = "A", [single[1]] = "A", ["txtHideComm"] = "EndExam" });
				// One right answer at 10 points and one wrong at 0 gives 10.
				Assert.Equal(10.0, Convert.ToDouble(Db.Scalar("select getcountfen from examuser where paperid=@i and usercode='test'", ("i", id))));
				// rubricsfen lists each single-choice question's score in paper order, each
				// followed by '|'.
				Assert.Equal("10|0|", Db.Scalar("select rubricsfen from checkpaper where paperid=@i and usercode='test'", ("i", id)));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task RandomPaper_ComprehensiveQuestionsPickedInThePopupAreScoredPerBlank()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				// The min and max ids are taken as the two comprehensive questions the popup lists
				// below.
				int j1 = Db.Int("select min(id) from rubricinfo where rubrictype='J'"), j2 = Db.Int("select max(id) from rubricinfo where rubrictype='J'");
				var b = await Browser.LoggedInUnchecked("admin");
				// LoreName is escaped because it holds a comma and non-ASCII text.
				Page popup = await b.Get("PaperInfo/FrmShowSelectTypeJ.aspx?SubjectID=1&LoreName=" + Uri.EscapeDataString("计算机硬件,计算机软件") + "&ExamType=A&ReadOther=0");
				// Row returns the row's HTML holding the given text. labSumF's number is that
				// question's blank count.
				Assert.Equal("2", Regex.Match(popup.Row("断电后数据会丢失"), "labSumF[^>]*>(\\d+)<").Groups[1].Value);   // blanks of each question
				Assert.Equal("3", Regex.Match(popup.Row("Windows属于"), "labSumF[^>]*>(\\d+)<").Groups[1].Value);
				// what the popup's 确定 hands back: the IDs, how many, and each one's score per blank
				var picked = new Dictionary<string, string> { ["txtRubricJ"] = $"{j1}#{j2}#", ["txtSumJ"] = "2", ["txtFenJ"] = "2_3" };
				// No counts are given, so every type field except the J values in picked stays
				// unset.
				Page join = await RandomPaperByType(b, "综合题试卷测试", new Dictionary<string, int>(), picked);
				int id = Db.Int("select id from paperinfo where examname='综合题试卷测试'");
				// For this type the tenth slot holds the picked IDs joined by '_' instead of a
				// count.
				Assert.Equal($"0#0#0#0#0#0#0#0#0#{j1}_{j2}", Db.Scalar("select rubricdist from paperinfo where id=@i", ("i", id)));
				Assert.Equal("0#0#0#0#0#0#0#0#0#2_3", Db.Scalar("select fendist from paperinfo where id=@i", ("i", id)));
				Assert.Equal(13.0, Convert.ToDouble(Db.Scalar("select paperfen from paperinfo where id=@i", ("i", id))));   // 2 blanks × 2 + 3 blanks × 3
				Page show = await b.Get("PaperInfo/ShowPaperInfo.aspx?ID=" + id);
				Assert.Contains("综合题:<font color='red'>2</font>道", show.Html);
				// The show page lists the per-blank scores separated by " /".
				Assert.Contains("每题分值分布2 /3", show.Html);

				Assert.Contains("考试试卷生成成功", (await AssignTest(b, join, "A")).Html);
				// The examinee's comprehensive column equals the picked IDs in the order they were
				// picked.
				Assert.Equal($"{j1}#{j2}#", Db.Scalar("select rubricj from paperdata where paperid=@i and usercode='test'", ("i", id)));
				var t = await Browser.LoggedInUnchecked("test");
				Page exam = await t.Get($"LineStudyExam/JoinExam.aspx?LoadInfo=0&ExamType=A&IsLook=N&PaperID={id}");
				var boxes = ExamHelp.Names(exam, "txtJAnswer");
				// Blanks within one answer are separated by '#': two for the first question and
				// three for the second.
				await t.Post(exam, null, new Dictionary<string, string> { [boxes[0]] = "CPU#内存", [boxes[1]] = "系统#应用#应用", ["txtHideComm"] = "EndExam" });
				Assert.Equal("4.00|6.00|", Db.Scalar("select rubricjfen from checkpaper where paperid=@i and usercode='test'", ("i", id)));   // the wrong third blank costs its 3 points
				// The paper total is the sum of the per-question scores, 4.00 + 6.00 = 10.
				Assert.Equal(10.0, Convert.ToDouble(Db.Scalar("select getcountfen from examuser where paperid=@i and usercode='test'", ("i", id))));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task HandPickedPaper_EveryTypeIsTakenOneAtATimeGradedAndShown()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// One question of every type, A through J, each at the 10 points PaperForm sets (J
				// is overridden below).
				var form = PaperForm("十种题型测试", new Dictionary<string, int> { ["A"] = 1, ["B"] = 1, ["C"] = 1, ["D"] = 1, ["E"] = 1, ["F"] = 1, ["G"] = 1, ["H"] = 1, ["I"] = 1, ["J"] = 1 });
				form["DDLOutPutType"] = "N"; form["txtFenJ"] = "2";   // 逐题显示 before the 选题 picks, not set again at the save
				// Every type except A is filled in advance with its lowest active (flag 'A')
				// question ID plus '#'. A is left for the chooser page.
				foreach (char x in "BCDEFGHIJ") form["txtRubric" + x] = Db.Int("select min(id) from rubricinfo where rubrictype=@t and flag='A'", ("t", x.ToString())) + "#";
				// LBChooseA opens the chooser for single-choice questions and carries the filled
				// form along with it.
				Page choose = await b.Event(await b.Get("PaperInfo/CustomAddPaper.aspx?ID=0&New=1"), "LBChooseA", form);
				choose.Fields[Page.NameIn(choose.Row("计算机中央处理器的英文简称是"), "CheckBoxSelect")] = "on";
				// ImgButEnter returns the pick to CustomAddPaper; ImgButNext then saves the paper
				// and moves to choosing examinees.
				Page join = await b.Post(await b.Post(choose, "ImgButEnter"), "ImgButNext", imageButton: false);
				int id = Db.Int("select id from paperinfo where examname='十种题型测试'");
				Assert.Equal(94.0, Convert.ToDouble(Db.Scalar("select paperfen from paperinfo where id=@i", ("i", id))));   // nine questions × 10 + 2 blanks × 2
				await AssignTest(b, join, "A");

				var t = await Browser.LoggedInUnchecked("test");
				Assert.Contains("JoinExamS.aspx", (await t.Get("LineStudyExam/ExamInfoList.aspx")).Row("十种题型测试"));   // offered one question at a time
				// This page shows one question at a time; each post below answers the current
				// question and moves on.
				Page q = await t.Get($"LineStudyExam/FrmShowJoinExamRubric.aspx?PaperID={id}&ExamType=A");
				// 单选 多选 判断 填空 简答 作文 论述 分析 操作 (a file) 综合, a question a page
				var answers = new[] { ("RBLData", "A"), ("CBLData$0", "A"), ("RBLData", "Y"), ("txtDAnswerA", "1024"), ("txtAnswer", "处理器管理"), ("txtAnswer", "我的<b>作文</b>"), ("txtAnswer", "资源共享"), ("txtAnswer", "内存不足"), ("UPFile", null), ("txtAnswer", "CPU#硬盘") };
				// Every answer field sits under DataGridInfo$ctl01$, the grid's single row.
				// txtSubPaper "1" goes with each post, and only the last post carries EndExam.
				for (int i = 0; i < answers.Length; i++)
				{
					var v = new Dictionary<string, string> { ["txtSubPaper"] = "1", ["txtHideComm"] = i == 9 ? "EndExam" : "" };
					// The operation question is answered with a file upload, not a form value. The
					// reply becomes the next page under the same URL, and continue skips the
					// ordinary post.
					if (i == 8) { q = new Page(q.Url, await t.Upload(q, null, v, ("DataGridInfo$ctl01$UPFile", "姓名.doc", "测试考生"))); continue; }
					v["DataGridInfo$ctl01$" + answers[i].Item1] = answers[i].Item2;
					q = await t.Post(q, null, v);
				}
				Assert.Equal("2.00|", Db.Scalar("select rubricjfen from checkpaper where paperid=@i and usercode='test'", ("i", id)));   // CPU right, 硬盘 wrong
				// Flag D is set on hand-in while the written answers still wait for grading.
				Assert.Equal("D", Db.Scalar("select flag from examuser where paperid=@i and usercode='test'", ("i", id)));   // waits for grading

				Page check = await b.Get($"CheckPaper/CheckInfoing.aspx?PaperID={id}&UserCode=test");
				// The essay's tags come back HTML-encoded, so the markup is shown as text rather
				// than rendered.
				Assert.Contains("我的&lt;b&gt;作文&lt;/b&gt;", check.Html);   // an answer's markup is shown as typed
				var scores = new Dictionary<string, string>();
				// NameIn finds each score box's full field name in the grading page. The five
				// grades add up to 8+7+6+5+9 = 35.
				foreach (var (x, f) in new[] { ("E", "8"), ("F", "7"), ("G", "6"), ("H", "5"), ("I", "9") }) scores[Page.NameIn(check.Html, "txt" + x + "Fen")] = f;
				await b.Post(check, "ImgButDefault", scores);
				// Grading moves the flag from D to E.
				Assert.Equal("E", Db.Scalar("select flag from examuser where paperid=@i and usercode='test'", ("i", id)));
				Assert.Equal(67.0, Convert.ToDouble(Db.Scalar("select getcountfen from examuser where paperid=@i and usercode='test'", ("i", id))));   // 30 + 2 on handing in, 35 graded

				// Newlines are stripped because '.' does not cross them without Singleline. Each
				// pattern then checks order: heading, question, answer, then score.
				Assert.Matches("十、综合题.*断电后数据会丢失.*CPU#硬盘.*2\\.00", (await t.Get("Persion/LookSelfPaper.aspx?PaperID=" + id)).Html.Replace("\n", ""));
				Assert.Matches("十、综合题.*断电后数据会丢失", (await b.Get("PaperInfo/PrintWebPaperInfo.aspx?ID=" + id)).Html.Replace("\n", ""));
				// each part's heading stands above its own question
				Assert.Matches("九、操作题.*在Word中新建.*十、综合题.*断电后数据会丢失", (await b.Get("PaperInfo/PrintWebAnswerInfo.aspx?ID=" + id)).Html.Replace("\n", ""));
				// The grading view also encodes the essay and keeps each part's heading before its
				// own question.
				Assert.Matches("我的&lt;b&gt;作文&lt;/b&gt;.*九、操作题.*在Word中新建.*十、综合题.*断电后数据会丢失", (await b.Get($"GradeInfo/LookUserPaper.aspx?PaperID={id}&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"))).Html.Replace("\n", ""));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task HandPickedPaper_ChosenQuestionsBecomeTheExamineesPaper()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				// The subject picker shows both the subject and its knowledge points.
				Page subjects = await b.Get("PaperInfo/FrmChooseSubject.aspx");
				Assert.Contains("计算机基础", subjects.Html);
				Assert.Contains("计算机硬件", subjects.Html);
				Assert.Contains("ChooseOK", (await b.Get("PaperInfo/FrmChooseLore.aspx")).Html);

				Page first = await b.Get("PaperInfo/CustomAddPaper.aspx?ID=0&New=1");
				// Firing LBChooseA posts the first-step form and leads to ChooseRubricInfo with
				// that subject's questions.
				Page choose = await b.Event(first, "LBChooseA", PaperForm("人工组卷测试", new Dictionary<string, int> { ["A"] = 1 }));
				Assert.Contains("ChooseRubricInfo.aspx", choose.Url);
				Assert.Contains("计算机中央处理器的英文简称是", choose.Html);

				// NameIn takes the checkbox's full name from that question's row, so the tick
				// lands on the right question.
				string box = Page.NameIn(choose.Row("计算机中央处理器的英文简称是"), "CheckBoxSelect");
				choose.Fields[box] = "on";
				Page back = await b.Post(choose, "ImgButEnter");
				Assert.Contains("CustomAddPaper.aspx", back.Url);
				// The return trip keeps what was typed before going to the chooser.
				Assert.Equal("人工组卷测试", back.Fields["txtExamName"]);
				// The tick on question 1 comes back as "1#" in the single-choice field.
				Assert.Equal("1#", back.Fields["txtRubricA"]);

				Page join = await b.Post(back, "ImgButNext", imageButton: false);
				// The hand-picked path leads to AddJoinManA, while the random path leads to
				// AddJoinMan; AssignTest handles both.
				Assert.Contains("AddJoinManA.aspx", join.Url);
				int id = Convert.ToInt32(Db.Scalar("select id from paperinfo where examname='人工组卷测试'"));
				await AssignTest(b, join, "A");
				// A hand-picked paper gives the examinee exactly the picked question.
				Assert.Equal("1#", Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='test'", ("i", id)));
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@i and usercode='test'", ("i", id)));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task PaperReview_CheckerApprovesTheWaitingPaper()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				// ischeck "Yes" with admin as checker puts the paper in admin's review list.
				int id = AddPaper("待审核试卷测试", "Yes", "admin");
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("PaperInfo/CheckPaperList.aspx");
				string row = list.Row("待审核试卷测试");
				// The row's link opens the paper through a ShowPaperInfo('id') call, which ties
				// the row to this paper.
				Assert.Contains("ShowPaperInfo('" + id + "')", row);
				Assert.Contains("待审核试卷测试", (await b.Get("PaperInfo/ShowPaperInfo.aspx?ID=" + id)).Html);

				list.Fields[Page.NameIn(row, "CheckBoxSelect")] = "on";
				// LBCheck approves every ticked row. Approval sets ischeck back to "No", which
				// takes the paper off the list.
				Page after = await b.Event(list, "LBCheck");
				Assert.Equal("No", Db.Scalar("select ischeck from paperinfo where id=@i", ("i", id)));
				Assert.DoesNotContain("待审核试卷测试", after.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task ManagePapers_ListViewAndDeleteThePaper()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				int id = AddPaper("试卷管理测试");
				// A second paper is moved to 计算机基础进阶, whose name contains 计算机基础, to show the
				// subject filter matches the exact name.
				Db.Execute("update paperinfo set subjectname='计算机基础进阶' where id=@i", ("i", AddPaper("进阶科目试卷")));
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("PaperInfo/ManagPaperList.aspx");
				string row = list.Row("试卷管理测试");
				Assert.Contains("PrintWebPaperInfo.aspx?ID=" + id, row);
				Assert.Contains("AddJoinExamUser('" + id + "'", row);

				// choosing 计算机基础 lists no paper of 计算机基础进阶, a subject whose name holds it
				Page chosen = await b.Event(list, "DDLSubject", new Dictionary<string, string> { ["DDLSubject"] = "1" });
				Assert.Contains("试卷管理测试", chosen.Html);
				Assert.DoesNotContain("进阶科目试卷", chosen.Html);

				// The tick is set on the original list page, not on the filtered one.
				list.Fields[Page.NameIn(row, "CheckBoxSelect")] = "on";
				Page after = await b.Event(list, "LBDel");
				// Deleting the paper also deletes its examuser rows.
				Assert.Equal(0L, Db.Scalar("select count(*) from paperinfo where id=@i", ("i", id)));
				Assert.Equal(0L, Db.Scalar("select count(*) from examuser where paperid=@i", ("i", id)));
				Assert.DoesNotContain("试卷管理测试", after.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task ManagePapers_LateExamineeIsAdded()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				int id = AddPaper("补录人员测试");
				// Dropping the seeded examinee rows leaves the paper with nobody, as a late
				// addition expects.
				Db.Execute("delete from examuser where paperid=@i", ("i", id));
				Db.Execute("delete from paperdata where paperid=@i", ("i", id));
				var b = await Browser.LoggedInUnchecked("admin");
				Page p = await b.Get("PaperInfo/FrmLastAddExamUser.aspx?ID=" + id + "&ExamName=" + Uri.EscapeDataString("补录人员测试"));
				// The late examinee's name, display name and mode are posted together.
				Page done = await b.Post(p, "ImgBugNext", new Dictionary<string, string> { ["txtusername"] = "test", ["txtname"] = "测试考生", ["RBLExamType"] = "A" });
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@i and usercode='test'", ("i", id)));
				// In mode A the late examinee gets the paper's pool, "1#", as it stands.
				Assert.Equal("1#", Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='test'", ("i", id)));

				// 模拟考试 draws the late examinee's own questions, also when the paper asks more than the bank holds (1 and 2)
				Db.Execute("update paperinfo set rubricdist='3#0#0#0#0#0#0#0#0#0' where id=@i", ("i", id));
				p = await b.Get("PaperInfo/FrmLastAddExamUser.aspx?ID=" + id + "&ExamName=" + Uri.EscapeDataString("补录人员测试"));
				await b.Post(p, "ImgBugNext", new Dictionary<string, string> { ["txtusername"] = "stu01", ["txtname"] = "示例考生", ["RBLExamType"] = "C" });
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@i and usercode='stu01'", ("i", id)));
				// In mode C the examinee gets both bank questions in either order, with no repeat.
				Assert.Matches(@"^(1#2#|2#1#)$", Db.Scalar("select rubrics from paperdata where paperid=@i and usercode='stu01'", ("i", id)).ToString());
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task ManagePapers_MakeUpPaperIsGenerated()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				int id = AddPaper("补考测试");
				// Flag E with a score of 0 marks test as graded and failed, which the make-up
				// needs.
				Db.Execute("update examuser set flag='E',getcountfen=0 where paperid=@i", ("i", id));
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("PaperInfo/ManagPaperList.aspx");
				// Takes the postback target of the row's LBExam link. The quote may appear raw or
				// as either HTML-encoded apostrophe, so capturing stops at a quote or '&'.
				string target = Regex.Match(list.Row("补考测试"), @"__doPostBack\((?:'|&#39;|&#039;)([^'&]+LBExam)").Groups[1].Value;
				// An empty capture would mean the row has no make-up link.
				Assert.NotEqual("", target);
				await b.Event(list, target);
				// The make-up paper takes the original name plus （补考） in full-width brackets.
				Assert.Equal(1L, Db.Scalar("select count(*) from paperinfo where examname='补考测试（补考）'"));
				// the examinee who failed finds the make-up among the exams to take
				var t = await Browser.LoggedInUnchecked("test");
				Assert.Contains("补考测试（补考）", (await t.Get("LineStudyExam/ExamInfoList.aspx")).Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task PrintPaper_PaperAndAnswerKey()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				int id = AddPaper("打印试卷测试");
				var b = await Browser.LoggedInUnchecked("admin");
				Page paper = await b.Get("PaperInfo/PrintWebPaperInfo.aspx?ID=" + id);
				Assert.Contains("计算机中央处理器的英文简称是", paper.Html);
				// The printed paper contains the question text and the text of its options.
				Assert.Contains("CPU", paper.Html);
				Page answer = await b.Get("PaperInfo/PrintWebAnswerInfo.aspx?ID=" + id);
				Assert.Contains("计算机中央处理器的英文简称是", answer.Html);
				// labOKAAnswer_0 is the first single-choice question's answer label in the key.
				Assert.Contains("labOKAAnswer_0\">A<", answer.Html);   // question 1's answer
				Assert.Contains("打印试卷测试", answer.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task PaperTemplate_AddedFromTheListAndShown()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("PaperInfo/TemplPaperList.aspx");
				Assert.Contains("计算机基础标准模板", list.Html);
				Page edit = await b.Get("PaperInfo/EditTempInfo.aspx?ID=0");
				// Two single-choice questions at 10 points each make the 20-point total.
				await b.Post(edit, "ImgDefault", new Dictionary<string, string> { ["txtTempName"] = "模板测试", ["txtPaperSumFen"] = "20", ["txtExamTime"] = "30", ["txtRubricASum"] = "2", ["txtRubricAFen"] = "10" });
				// Scalar gives null when no row matches, so NotNull shows the template was saved.
				object id = Db.Scalar("select id from templatepaper where templatename='模板测试'");
				Assert.NotNull(id);
				Page show = await b.Get("PaperInfo/ShowTempInfo.aspx?ID=" + id);
				Assert.Contains("模板测试", show.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task ExamineeTemplate_AddedAndOfferedWhenAssigning()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Assert.Contains("总公司全员", (await b.Get("PaperInfo/FrmJoinExamUser.aspx")).Html);
				Page edit = await b.Get("PaperInfo/EditJoinExamTempInfo.aspx?ID=0");
				// The department row's txtJoinUser box holds how many examinees that department
				// supplies.
				string box = Page.NameIn(edit.Row("总公司"), "txtJoinUser");
				// The total of 2 equals the one department's 2, so the template is accepted and
				// stored as "2#".
				await b.Post(edit, "ImgDefault", new Dictionary<string, string> { ["txtTempName"] = "人员模板测试", ["txtUserSumFen"] = "2", [box] = "2" });
				Assert.Equal("2#", Db.Scalar("select userdist from joinexamtemp where templatename='人员模板测试'")?.ToString());
				int id = AddPaper("人员模板使用测试");
				// The hand-picked examinee page for this paper should offer the new template.
				Page join = await b.Get("PaperInfo/AddJoinManA.aspx?ID=" + id + "&ExamType=A");
				Assert.Contains("人员模板测试", join.Html);
				// the template takes all of 总公司's examinees (test and stu01): all are offered
				Page byTemplate = await b.Event(join, "RBLChoose", new Dictionary<string, string> { ["RBLChoose"] = "C" });
				string template = Db.Scalar("select id from joinexamtemp where templatename='人员模板测试'").ToString();
				Page offered = await b.Event(byTemplate, "DDLJoinTemp", new Dictionary<string, string> { ["DDLJoinTemp"] = template });
				// The closing quote after LBSelect keeps the pattern off LBSelected, so only the
				// offered list is read.
				string list = Regex.Match(offered.Html, "<select[^>]*LBSelect\"[^>]*>.*?</select>", RegexOptions.Singleline).Value;
				Assert.Contains("value=\"test\"", list);
				Assert.Contains("value=\"stu01\"", list);
				// test must appear exactly once in the offered list.
				Assert.Equal(1, Regex.Matches(list, "value=\"test\"").Count);   // each offered once
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		// ---------------------------------------------------------------- rules the jobs rest on

		[Fact]
		public async Task HandPickedPaper_WrongNumberOfPicksIsRefused()
		{
			// No marks or cleanup here; the refusal is the only expected result.
			var b = await Browser.LoggedInUnchecked("admin");
			Page first = await b.Get("PaperInfo/CustomAddPaper.aspx?ID=0&New=1");
			Page choose = await b.Event(first, "LBChooseA", PaperForm("选题数测试", new Dictionary<string, int> { ["A"] = 2 }));
			// Only one of the two required questions is ticked.
			choose.Fields[Page.NameIn(choose.Row("计算机中央处理器的英文简称是"), "CheckBoxSelect")] = "on";
			Page answer = await b.Post(choose, "ImgButEnter");
			Assert.Contains("请选足2道试题", answer.Html);
		}

		[Fact]
		public async Task RandomPaper_NeedsASubject()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page first = await b.Get("PaperInfo/RndAddPaper.aspx?ID=0");
				var form = PaperForm("无科目测试", new Dictionary<string, int> { ["A"] = 1 });
				// Blanking the hidden subject id leaves every other field valid, so the subject
				// check alone decides.
				form["hidSubjectID"] = "";
				Page answer = await b.Post(first, "ImgButNext", form, imageButton: false);
				Assert.Contains("请选择考试科目", answer.Html);
				// The refused form writes no paper.
				Assert.Equal(0L, Db.Scalar("select count(*) from paperinfo where examname='无科目测试'"));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task PaperReview_WithoutThePowerListsNothing()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				// test is named as checker, yet the list it sees must not show the paper.
				AddPaper("无权审核测试", "Yes", "test");
				var t = await Browser.LoggedInUnchecked("test");
				Page list = await t.Get("PaperInfo/CheckPaperList.aspx");
				Assert.DoesNotContain("无权审核测试", list.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task ExamineeTemplate_TotalMustMatchTheDepartments()
		{
			var marks = Db.MaxIds(Tables);
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page edit = await b.Get("PaperInfo/EditJoinExamTempInfo.aspx?ID=0");
				string box = Page.NameIn(edit.Row("总公司"), "txtJoinUser");
				// A total of 5 against a department sum of 1 is refused, and no template row is
				// written.
				Page answer = await b.Post(edit, "ImgDefault", new Dictionary<string, string> { ["txtTempName"] = "人数不符测试", ["txtUserSumFen"] = "5", [box] = "1" });
				Assert.Contains("参考人员总数与人员分布总数不符", answer.Html);
				Assert.Equal(0L, Db.Scalar("select count(*) from joinexamtemp where templatename='人数不符测试'"));
			}
			finally { Db.DeleteRowsAfter(marks); }
		}
	}
}
