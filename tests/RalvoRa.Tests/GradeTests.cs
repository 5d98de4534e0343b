/*
 * Integration tests that drive the grade pages through a logged-in Browser against a shared
 * database seeded with a sample exam that the user test has taken. Tests that write data either
 * read id marks of the touched tables first and pass them to Db.DeleteRowsAfter in a finally
 * block, or save and then restore the columns they overwrite. CopySampleExam clones the sample
 * paper with its paperdata, examuser and checkpaper rows under a new exam name. SecondSubjectExams
 * builds on it to add a subject whose name contains 计算机基础, with one copy under that subject and
 * one under both. ChooseComputerBasics posts a list page back with 计算机基础 chosen, and several tests
 * use it to check that the subject filter matches whole subject names rather than substrings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The grade pages (GradeInfo): results, analysis, ranking, archive, study credits.
	/// They rest on the sample exam of ExamV3.Grade.sql: 计算机基础样例考试, taken by test (30 of 40 points).</summary>
	public class GradeTests
	{
		/// <summary>
		/// Every lookup of the sample paper goes through this exam name, so it must equal the
		/// examname of the seeded paperinfo row.
		/// </summary>
		private const string SampleExam = "计算机基础样例考试";

		// ---------------------------------------------------------------- helpers of this area

		private static readonly string[] Tables = { "paperinfo", "paperdata", "examuser", "checkpaper", "gradearchivefile", "sysloginfo", "combsendinfo" };

		/// <summary>
		/// Read again on each access. Copies always take the name their caller passes, so this
		/// query keeps finding the seeded paper as long as no copy reuses SampleExam.
		/// </summary>
		private static int SamplePaper => Convert.ToInt32(Db.Scalar("select id from paperinfo where examname=@n", ("n", SampleExam)));

		/// <summary>A copy of the sample exam as another paper, with test's paper, answers and result; returns its id.</summary>
		private static int CopySampleExam(string name)
		{
			// The sample id is read before the insert because the insert itself adds a paperinfo
			// row.
			int sample = SamplePaper;
			// Copies every listed column of the sample paper except examname, which becomes @n; id
			// is left out so the database assigns a new one.
			Db.Execute("insert into paperinfo (outputtype,subjectname,examname,paperfen,examtime,paperstarttime,paperendtime,ischeck,paperstatus,rubrictypename,lastjoin,memberfen,flag,rubricdist,fendist,memodist,inputman,paperdiff,loredist,checkman,inputtime) " +
				"select outputtype,subjectname,@n,paperfen,examtime,paperstarttime,paperendtime,ischeck,paperstatus,rubrictypename,lastjoin,memberfen,flag,rubricdist,fendist,memodist,inputman,paperdiff,loredist,checkman,inputtime from paperinfo where id=@s", ("n", name), ("s", sample));
			// The new paper's id is taken as the largest id, so this relies on the insert above
			// being the newest paperinfo row.
			int id = Convert.ToInt32(Db.Scalar("select max(id) from paperinfo"));
			// The sample's answer-sheet rows are copied and pointed at the new paper id.
			Db.Execute("insert into paperdata (paperid,usercode,rubrics,rubricd,rubricb,rubricf,rubrica,rubricc,rubrict,rubrican,rubrico,rubricj,sortinfo) select @p,usercode,rubrics,rubricd,rubricb,rubricf,rubrica,rubricc,rubrict,rubrican,rubrico,rubricj,sortinfo from paperdata where paperid=@s", ("p", id), ("s", sample));
			// The examuser results are copied with both paperid and examname changed, so the list
			// pages show the copy under its own name.
			Db.Execute("insert into examuser (examtype,flag,issave,paperid,usercode,examname,subject,getcountfen,starttime,endtime,lastdate,loginip,joinexamnum,getoldcountfen) select examtype,flag,issave,@p,usercode,@n,subject,getcountfen,starttime,endtime,lastdate,loginip,joinexamnum,getoldcountfen from examuser where paperid=@s", ("p", id), ("n", name), ("s", sample));
			// The checkpaper rows are copied too; one test later deletes them to make a result
			// that has no answer sheet.
			Db.Execute("insert into checkpaper (paperid,usercode,rubricswrite,rubricsfen,rubricsok,checkusers,rubricbwrite,rubricbfen,rubricbok,checkuserb,checkstatus,lastcheckuser) select @p,usercode,rubricswrite,rubricsfen,rubricsok,checkusers,rubricbwrite,rubricbfen,rubricbok,checkuserb,checkstatus,lastcheckuser from checkpaper where paperid=@s", ("p", id), ("s", sample));
			return id;
		}

		/// <summary>A second subject, 计算机基础进阶, whose name holds 计算机基础, with copies of the sample exam under it alone (进阶科目考试)
		/// and under both (两科目考试: a paper's subjects are joined by 、); returns their ids. Marks must include subjectinfo.</summary>
		private static (int nested, int both) SecondSubjectExams()
		{
			// The new subject's name begins with 计算机基础, so a filter that matched substrings would
			// wrongly pick it up when 计算机基础 is chosen.
			Db.Execute("insert into subjectinfo (subjectname,creatusername,creattime,editusername,editusercode,browusername,browusercode) values ('计算机基础进阶','系统管理员',now(),',系统管理员,',',admin,',',所有人员',',所有人员')");
			int nested = CopySampleExam("进阶科目考试"), both = CopySampleExam("两科目考试");
			// The CASE gives the nested copy only '计算机基础进阶' and the other copy '计算机基础进阶、计算机基础',
			// the two subjects joined by 、.
			Db.Execute("update paperinfo set subjectname=case id when @a then '计算机基础进阶' else '计算机基础进阶、计算机基础' end where id in (@a,@b)", ("a", nested), ("b", both));
			// examuser.subject is set from the paper so that filters on either table see the same
			// subjects.
			Db.Execute("update examuser set subject=(select subjectname from paperinfo where paperinfo.id=examuser.paperid) where paperid in (@a,@b)", ("a", nested), ("b", both));
			return (nested, both);
		}

		/// <summary>The list page posted back with 计算机基础 chosen in its DDLSubject.</summary>
		private static async Task<Page> ChooseComputerBasics(Browser b, Page list)
		{
			// The pattern requires the option text to be exactly 计算机基础 followed by </option>, so
			// the 计算机基础进阶 option is never matched; group 1 is its numeric value.
			string subject = Regex.Match(list.Html, "<option[^>]*value=\"(\\d+)\">计算机基础</option>").Groups[1].Value;
			// Fails here if the option is absent, instead of posting an empty choice.
			Assert.NotEqual("", subject);
			// Posts the page back as a DDLSubject event with the captured value selected.
			return await b.Event(list, "DDLSubject", new Dictionary<string, string> { ["DDLSubject"] = subject });
		}

		// ---------------------------------------------------------------- jobs

		[Fact]
		public async Task QueryResults_ListViewPrintAndAnalyseTheExaminee()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("GradeInfo/QueryGradeList.aspx");
			int paper = SamplePaper;
			// Row picks out the list row that contains test's view link for the sample paper.
			string row = list.Row("LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test");
			// 30 is test's score on the seeded sample exam.
			Assert.Contains(">30<", row);
			Assert.Contains("ShowGradeInfo('" + paper + "','test')", row);

			// UserName is escaped because it holds non-ASCII text.
			Page look = await b.Get("GradeInfo/LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"));
			Assert.Contains("计算机中央处理器的英文简称是", look.Html);
			Assert.Contains(SampleExam, look.Html);
			Page print = await b.Get("GradeInfo/PrintUserGrade.aspx?PaperID=" + paper + "&UserCode=test");
			Assert.Contains("测试考生", print.Html);
			Assert.Contains("30", print.Html);
			// CountNum carries test's total of 30 to the analysis page.
			Page an = await b.Get("GradeInfo/LookAnGrade.aspx?PaperID=" + paper + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生") + "&CountNum=30");
			Assert.Contains("计算机硬件", an.Html);

			// another examinee who names test sees none of test's answers
			var stu = await Browser.LoggedIn("stu01");
			// The same URLs requested by stu01 must show neither the question text nor the
			// analysis.
			Assert.DoesNotContain("计算机中央处理器的英文简称是", (await stu.Get("GradeInfo/LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"))).Html);
			Assert.DoesNotContain("计算机硬件", (await stu.Get("GradeInfo/LookAnGrade.aspx?PaperID=" + paper + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生") + "&CountNum=30")).Html);

			// the analysis counts the grader's 加减分 of a 简答题 as the paper and the total do: 计算机软件 10 + (6 +2)
			var marks = Db.MaxIds(Tables);
			try
			{
				int copy = CopySampleExam("简答加分考试");
				// The copy's fendist is replaced so that its analysis has a 计算机软件 total of 20, as
				// asserted below.
				Db.Execute("update paperinfo set fendist='10#0#10#0#10#0#0#0#0#0' where id=@p", ("p", copy));
				// rubrica holds the id of the short-answer question followed by '#'; || is
				// concatenation in the database's SQL.
				Db.Execute("update paperdata set rubrica=(select id from rubricinfo where rubrictitle='简述操作系统的主要功能。')||'#' where paperid=@p", ("p", copy));
				// The grader gave 6 and a further +2, each value ending with '|'.
				Db.Execute("update checkpaper set rubricafen='6|',rubricuserafen='+2|' where paperid=@p", ("p", copy));
				// CountNum=38 is the sample's 30 plus the short answer's 6 and +2.
				an = await b.Get("GradeInfo/LookAnGrade.aspx?PaperID=" + copy + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生") + "&CountNum=38");
				Assert.Contains("计算机软件</font>：总分20.0&nbsp;&nbsp;得分18.0", an.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }

			// choosing 计算机基础 lists none of the results of 计算机基础进阶, a subject whose name holds it, but those of a paper of both
			marks = Db.MaxIds(Tables.Append("subjectinfo"));
			try
			{
				var (other, both) = SecondSubjectExams();
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				Page chosen = await ChooseComputerBasics(b, list);
				Assert.Contains("LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test", chosen.Html);
				Assert.Contains("LookUserPaper.aspx?PaperID=" + both + "&UserCode=test", chosen.Html);
				// The copy filed under 计算机基础进阶 alone must be missing from the filtered list.
				Assert.DoesNotContain("LookUserPaper.aspx?PaperID=" + other + "&UserCode=test", chosen.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task QueryResults_ExportAndBackup()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("GradeInfo/QueryGradeList.aspx");
			// The export postback answers with a page that calls ShowExpInfo().
			Page exp = await b.Post(list, "ImgExp");
			Assert.Contains("ShowExpInfo()", exp.Html);
			// The exported file is fetched through FrmDownLoad and must hold test's result.
			Page file = await b.Get("FrmDownLoad.aspx?FileName=ExpGradeInfo.csv");
			Assert.Contains("test", file.Html);
			// With every filter empty, the backup page still links to ExamRec.csv.
			Page back = await b.Get("GradeInfo/BackExcel.aspx?SubjectID=&DeptID=0&SDate=&EDate=");
			Assert.Contains("FileName=ExamRec.csv", back.Html);
			// The two dates lie 30 days either side of today, in yyyy-MM-dd form.
			string from = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd"), to = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd");
			await b.Get($"GradeInfo/BackExcel.aspx?SubjectID={Uri.EscapeDataString("--所有科目--")}&DeptID=0&SDate={from}&EDate={to}");   // what the page sends for 所有科目
			Assert.Contains(SampleExam, await b.Download("ExamRec.csv"));   // a paper that runs within the dates
			Assert.Contains("FileName=", (await b.Get("GradeInfo/BackTxt.aspx?SubjectID=&DeptID=0&SDate=&EDate=")).Html);

			// the backups of the results of 计算机基础 (the subject chosen) leave out those of 计算机基础进阶 only, not a paper of both
			var marks = Db.MaxIds(Tables.Append("subjectinfo"));
			try
			{
				// Only the rows added matter here; the returned ids are not needed.
				SecondSubjectExams();
				// Both backup pages, CSV and text, are held to the same subject rule.
				foreach (var (page, rec) in new[] { ("BackExcel.aspx", "ExamRec.csv"), ("BackTxt.aspx", "ExamRec.txt") })
				{
					await b.Get("GradeInfo/" + page + "?SubjectID=" + Uri.EscapeDataString("计算机基础") + "&DeptID=0&SDate=&EDate=");
					string text = await b.Download(rec);
					Assert.Contains(SampleExam, text);
					Assert.Contains("两科目考试", text);
					Assert.DoesNotContain("进阶科目考试", text);
				}
			}
			finally { Db.DeleteRowsAfter(marks); }

			// an exam from 08:30 to 17:45 (33300 seconds) lists and exports, its time as the paper's 60 minutes
			int paper = SamplePaper;
			// test's start and end times are saved before they are overwritten, so the finally
			// block can restore them.
			var times = (Db.Scalar("select starttime from examuser where paperid=@p and usercode='test'", ("p", paper)), Db.Scalar("select endtime from examuser where paperid=@p and usercode='test'", ("p", paper)));
			try
			{
				// 08:30 to 17:45 is 9 h 15 min, 33300 seconds, yet both the list and the export
				// must show the paper's 60 minutes.
				Db.Execute("update examuser set starttime='08:30:00',endtime='17:45:00' where paperid=@p and usercode='test'", ("p", paper));
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				Assert.Contains(">60分<", list.Row("LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test"));
				await b.Post(list, "ImgExp");
				// The commas on both sides make this match a whole CSV field.
				Assert.Contains(",60分,", await b.Download("ExpGradeInfo.csv"));
			}
			finally { Db.Execute("update examuser set starttime=@s,endtime=@e where paperid=@p and usercode='test'", ("s", times.Item1), ("e", times.Item2), ("p", paper)); }
		}

		[Fact]
		public async Task QueryResults_SendTheResultBySms()
		{
			// combsendinfo is among the marked tables, so the message row the page writes is
			// covered by the cleanup.
			var marks = Db.MaxIds(Tables);
			try
			{
				// test needs a number on file for the page to send to; the finally block clears
				// it.
				Db.Execute("update userinfo set handcombno='13900000000' where usercode='test'");
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("GradeInfo/QueryGradeList.aspx");
				string row = list.Row("LookUserPaper.aspx?PaperID=" + SamplePaper + "&UserCode=test");
				// NameIn finds the checkbox's field name within the row; "on" is the value a
				// ticked box posts.
				list.Fields[Page.NameIn(row, "CheckBoxSelect")] = "on";
				await b.Event(list, "LBSend");
				// Exactly one message must go to that number, and its text must hold the score 30.
				Assert.Equal(1L, Db.Scalar("select count(*) from combsendinfo where getinfonumber='13900000000' and getinfotxt like '%30%'"));
			}
			finally { Db.Execute("update userinfo set handcombno='' where usercode='test'"); Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task QueryResults_ArchiveTheSelectedResult()
		{
			var marks = Db.MaxIds(Tables);
			// The ids of examrubricinfo before the test, comma-joined; an empty table gives "",
			// since the aggregate of no rows is null.
			var rubrics = Db.Scalar("select string_agg(id::text, ',') from examrubricinfo")?.ToString() ?? "";
			try
			{
				// A copy is archived so the sample result itself stays in place.
				int paper = CopySampleExam("归档测试考试");
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("GradeInfo/QueryGradeList.aspx");
				string row = list.Row("LookUserPaper.aspx?PaperID=" + paper + "&UserCode=test");
				list.Fields[Page.NameIn(row, "CheckBoxSelect")] = "on";
				list.Fields["DDLArchiveFolder"] = Db.Scalar("select id from gradefolder where foldername='样例成绩档案柜'").ToString();
				// LBDel archives the ticked result into the chosen folder and must take it off
				// examuser.
				await b.Event(list, "LBDel");
				Assert.Equal(1L, Db.Scalar("select count(*) from gradearchivefile where examname='归档测试考试' and usercode='test'"));
				Assert.Equal(0L, Db.Scalar("select count(*) from examuser where paperid=@p", ("p", paper)));

				int other = CopySampleExam("归档日期外考试");   // 归档所有 archives only the results within the dates
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				list.Fields["DDLArchiveFolder"] = Db.Scalar("select id from gradefolder where foldername='样例成绩档案柜'").ToString();
				list.Fields["DDLQuery"] = "a.ExamName"; list.Fields["txtQuery"] = "归档日期外考试";
				// A date range long past that excludes the copy's result, so archiving by query
				// must leave it in examuser.
				list.Fields["txtStartDate"] = "2000-01-01"; list.Fields["txtEndDate"] = "2000-12-31";
				await b.Event(list, "LBSelect");
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@p", ("p", other)));

				int all = CopySampleExam("归档所有考试");   // 归档所有 keeps the exam's date and the paper's questions
				// The archive row must keep this lastdate rather than the time of archiving.
				Db.Execute("update examuser set lastdate='2021-03-04' where paperid=@p", ("p", all));
				// examrubricinfo rows added since the snapshot are removed before archiving; the
				// guard skips this when the snapshot is empty, since not in () is not valid SQL.
				if (rubrics != "") Db.Execute($"delete from examrubricinfo where id not in ({rubrics})");
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				list.Fields["DDLArchiveFolder"] = Db.Scalar("select id from gradefolder where foldername='样例成绩档案柜'").ToString();
				list.Fields["DDLQuery"] = "a.ExamName"; list.Fields["txtQuery"] = "归档所有考试";
				await b.Event(list, "LBSelect");
				Assert.Equal(1L, Db.Scalar("select count(*) from gradearchivefile where examname='归档所有考试' and lastdate='2021-03-04'"));
				string id = Db.Scalar("select id from gradearchivefile where examname='归档所有考试'").ToString();
				// The archived paper must still show the text of its question.
				Assert.Contains("CPU是计算机的核心部件", (await b.Get("GradeInfo/LookArchiveUserPaper.aspx?ID=" + id + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"))).Html);

				int blank = CopySampleExam("无答卷考试");   // a result without an answer sheet is neither archived nor deleted
				// Removing the checkpaper rows leaves the result without an answer sheet.
				Db.Execute("delete from checkpaper where paperid=@p", ("p", blank));
				string folder = Db.Scalar("select id from gradefolder where foldername='样例成绩档案柜'").ToString();
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				list.Fields[Page.NameIn(list.Row("LookUserPaper.aspx?PaperID=" + blank + "&UserCode=test"), "CheckBoxSelect")] = "on";
				list.Fields["DDLArchiveFolder"] = folder;
				await b.Event(list, "LBDel");
				// Ticking it and archiving leaves its examuser row in place.
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@p", ("p", blank)));
				list = await b.Get("GradeInfo/QueryGradeList.aspx");
				list.Fields["DDLArchiveFolder"] = folder;
				list.Fields["DDLQuery"] = "a.ExamName"; list.Fields["txtQuery"] = "无答卷考试";
				await b.Event(list, "LBSelect");
				Assert.Equal(1L, Db.Scalar("select count(*) from examuser where paperid=@p", ("p", blank)));
				// Archiving by query leaves its answer rows in place as well.
				Assert.Equal(1L, Db.Scalar("select count(*) from paperdata where paperid=@p", ("p", blank)));
			}
			finally
			{
				Db.DeleteRowsAfter(marks);
				// Run again because archiving during the test may have added examrubricinfo rows.
				if (rubrics != "") Db.Execute($"delete from examrubricinfo where id not in ({rubrics})");
			}
		}

		[Fact]
		public async Task AnalyseExam_ChartReportsAndQuestionAnalysis()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			int paper = SamplePaper;
			Page list = await b.Get("GradeInfo/ANExamList.aspx");
			// The exam's row is found by its ShowANExamInfo call and must link to both reports.
			string row = list.Row("ShowANExamInfo('" + paper + "')");
			Assert.Contains("CountReport.aspx", row);
			Assert.Contains("FrmLoreNameANList.aspx", row);

			Page chart = await b.Get("GradeInfo/ShowANExamInfo.aspx?PaperID=" + paper);
			Assert.Contains("labCountType", chart.Html);
			// Posting DDLType as "F" switches the chart page to its score analysis.
			Page scores = await b.Event(chart, "DDLType", new Dictionary<string, string> { ["DDLType"] = "F" });
			Assert.Contains("分绩分析", scores.Html);

			Assert.Contains("计算机基础样例考试", (await b.Get("GradeInfo/CountReport.aspx?DeptID=1&DeptName=" + Uri.EscapeDataString("总公司") + "&Level=C&PaperID=" + paper)).Html);
			Assert.Contains("测试考生", (await b.Get("GradeInfo/FrmLoreNameANList.aspx?DeptID=1&ExamName=x&Level=C&PaperID=" + paper)).Html);
			Assert.Contains("计算机中央处理器的英文简称是", (await b.Get("GradeInfo/FrmRubricList.aspx?ExamName=x&PaperID=" + paper)).Html);

			// choosing 计算机基础 lists none of the exams of 计算机基础进阶, a subject whose name holds it, but a paper of both
			var marks = Db.MaxIds(Tables.Append("subjectinfo"));
			try
			{
				// Here other is the copy under 计算机基础进阶 alone and both the copy under both
				// subjects.
				var (other, both) = SecondSubjectExams();
				list = await b.Get("GradeInfo/ANExamList.aspx");
				Page chosen = await ChooseComputerBasics(b, list);
				Assert.Contains("ShowANExamInfo('" + paper + "')", chosen.Html);
				Assert.Contains("ShowANExamInfo('" + both + "')", chosen.Html);
				Assert.DoesNotContain("ShowANExamInfo('" + other + "')", chosen.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		[Fact]
		public async Task RankScores_ExamineeRankedFirstInTheSubject()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("GradeInfo/GradeSortList.aspx");
			Page ranked = await ChooseComputerBasics(b, list);
			string row = ranked.Row(SampleExam);
			Assert.Contains("测试考生", row);
			// Each ranked row carries its rank in a labSort_n element.
			Assert.Matches(@"labSort_\d+"">\d+<", row);
			Assert.Contains("labSort_0\">1<", ranked.Html);   // ranks count from 1 down the sorted list
			var scores = Scores(ranked);
			Assert.Equal(scores.OrderByDescending(s => s), scores);   // highest first, as a ranking is read
			// Ticking CheckBoxDesc and querying again must give the same scores in ascending
			// order.
			ranked.Fields["CheckBoxDesc"] = "on";                      // 从低到高
			Assert.Equal(scores.OrderBy(s => s), Scores(await b.Post(ranked, "ImgButQuery")));

			// the ranking of 计算机基础 leaves out the results of 计算机基础进阶 only, not those of a paper of both
			var marks = Db.MaxIds(Tables.Append("subjectinfo"));
			try
			{
				SecondSubjectExams();
				ranked = await ChooseComputerBasics(b, await b.Get("GradeInfo/GradeSortList.aspx"));
				// The paper of both subjects must show in the 计算机基础 ranking, while the copy under
				// 计算机基础进阶 alone must not.
				Assert.Contains("两科目考试", ranked.Html);
				Assert.DoesNotContain("进阶科目考试", ranked.Html);
			}
			finally { Db.DeleteRowsAfter(marks); }
		}

		/// <summary>The 总分 column of the ranking, top to bottom.</summary>
		private static List<double> Scores(Page p) =>
			Regex.Matches(p.Html, @"<td>计算机基础</td><td>([\d.]+)</td>").Select(m => double.Parse(m.Groups[1].Value)).ToList();

		[Fact]
		public async Task GradeArchive_ListHistoryPaperAndBackup()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("GradeInfo/GradeArchiveList.aspx");
			// The seeded archive row must link to test's history and to its own archived paper by
			// id.
			string row = list.Row("计算机基础归档样例");
			Assert.Contains("LookUserHistory.aspx?UserCode=test", row);
			string id = Db.Scalar("select id from gradearchivefile where examname='计算机基础归档样例'").ToString();
			Assert.Contains("LookArchiveUserPaper.aspx?ID=" + id, row);

			Page history = await b.Get("GradeInfo/LookUserHistory.aspx?UserCode=test");
			Assert.Contains("计算机基础归档样例", history.Html);
			Page paper = await b.Get("GradeInfo/LookArchiveUserPaper.aspx?ID=" + id + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"));
			Assert.Contains("计算机中央处理器的英文简称是", paper.Html);
			// The current largest id is kept, so the question inserted next takes rubric + 1 and
			// DeleteRowsAfter removes it afterwards.
			long rubric = Db.MaxId("examrubricinfo");
			try
			{
				// an archived short answer's markup is shown as typed
				Db.Execute("insert into examrubricinfo(id,subjectid,rubrictype,rubrictitle,okanswer,okmemo) values(@r,1,'E','归档简答题','','')", ("r", rubric + 1));
				// The archive row is pointed at the new question, id followed by '#', with typed
				// markup as the answer and 5 points, each value ending with '|'.
				Db.Execute("update gradearchivefile set rubricdist='2#0#0#0#1#0#0#0#0#0',rubrica=@r,rubricawrite='我的<b>答案</b>|',rubricafen='5|' where id=@i", ("r", (rubric + 1) + "#"), ("i", Convert.ToInt32(id)));
				// The markup must come back HTML-encoded, not as tags.
				Assert.Contains("我的&lt;b&gt;答案&lt;/b&gt;", (await b.Get("GradeInfo/LookArchiveUserPaper.aspx?ID=" + id + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"))).Html);
			}
			finally
			{
				// The archive row's fields are set back to fixed values, so later tests see the
				// seeded state.
				Db.Execute("update gradearchivefile set rubricdist='2#0#0#0#0#0#0#0#0#0',rubrica='',rubricawrite='',rubricafen='' where id=@i", ("i", Convert.ToInt32(id)));
				Db.DeleteRowsAfter(("examrubricinfo", rubric));
			}
			var stu = await Browser.LoggedIn("stu01");
			// stu01 asking for test's history or archived paper must see neither.
			Assert.DoesNotContain("计算机基础归档样例", (await stu.Get("GradeInfo/LookUserHistory.aspx?UserCode=test")).Html);
			Assert.DoesNotContain("计算机中央处理器的英文简称是", (await stu.Get("GradeInfo/LookArchiveUserPaper.aspx?ID=" + id + "&UserCode=test&UserName=" + Uri.EscapeDataString("测试考生"))).Html);
			string folder = Db.Scalar("select id from gradefolder where foldername='样例成绩档案柜'").ToString();
			// Both folder backups answer with a download link; the text one names
			// ExamFolderRec.txt.
			Assert.Contains("FileName=", (await b.Get("GradeInfo/BackFolderExcel.aspx?FolderID=" + folder)).Html);
			Assert.Contains("FileName=ExamFolderRec.txt", (await b.Get("GradeInfo/BackFolderTxt.aspx?FolderID=" + folder)).Html);
		}

		[Fact]
		public async Task StudyCredits_ManagerListAndExamineesOwnList()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page list = await b.Get("GradeInfo/ManagStudyFen.aspx");
			// A date range wide enough to take in every credit in the table.
			list.Fields["txtStartDate"] = "2000-01-01"; list.Fields["txtEndDate"] = "2099-12-31";
			Page found = await b.Post(list, "ImgButQuery");
			string row = found.Row("ShowExamGrade('test'");
			object sum = Db.Scalar("select sum(studyfen) from userstudyfen where usercode='test'");
			Assert.Contains(">" + Convert.ToDouble(sum) + "<", row);

			// A user code made of HTML special characters must be echoed encoded between 〖 and 〗.
			Assert.Contains("〖R&amp;D&lt;1&gt;〗", (await b.Get("GradeInfo/FrmUserStudyFenList.aspx?UserCode=" + Uri.EscapeDataString("R&D<1>") + "&StartDate=2000-01-01&EndDate=2099-12-31")).Html);

			var t = await Browser.LoggedInUnchecked("test");
			// An empty UserCode asks for the examinee's own list, which must include test's
			// earliest credit by id.
			Page own = await t.Get("GradeInfo/FrmUserStudyFenList.aspx?UserCode=&StartDate=2000-01-01&EndDate=2099-12-31");
			Assert.Contains(Db.Scalar("select examstudyname from userstudyfen where usercode='test' order by id limit 1").ToString(), own.Html);
		}

		// ---------------------------------------------------------------- rules the jobs rest on

		[Fact]
		public async Task QueryResults_ClosedToExaminees()
		{
			var t = await Browser.LoggedInUnchecked("test");
			Page p = await t.Get("GradeInfo/QueryGradeList.aspx");
			// Examinees get the notice that the query is not open and no links to papers.
			Assert.Contains("成绩查询权限未开放", p.Html);
			Assert.DoesNotContain("LookUserPaper.aspx", p.Html);
		}

		[Fact]
		public async Task StudyCredits_ExamineeSeesOnlyOwnCredits()
		{
			var t = await Browser.LoggedInUnchecked("test");
			// test asks for admin's credits, but the page must name test instead.
			Page p = await t.Get("GradeInfo/FrmUserStudyFenList.aspx?UserCode=admin&StartDate=2000-01-01&EndDate=2099-12-31");
			Assert.Contains("〖test〗", p.Html);
		}

		[Fact]
		public async Task GradeArchive_RowsOfFoldersNotEditableCannotBeTicked()
		{
			try
			{
				// editusercode is a comma-wrapped list of codes; with only ',nobody,' admin cannot
				// edit the folder.
				Db.Execute("update gradefolder set editusercode=',nobody,' where foldername='样例成绩档案柜'");
				var b = await Browser.LoggedInUnchecked("admin");
				Page list = await b.Get("GradeInfo/GradeArchiveList.aspx");
				string row = list.Row("计算机基础归档样例");
				// The pattern takes either the checkbox input or a disabled span around it, and
				// that tag must carry disabled.
				Assert.Matches("disabled", Regex.Match(row, "<input[^>]*CheckBoxSelect[^>]*>|<span[^>]*disabled[^>]*>").Value);
				Db.Execute("update gradefolder set editusercode=',admin01,' where foldername='样例成绩档案柜'");   // another user whose code begins with admin's
				row = (await b.Get("GradeInfo/GradeArchiveList.aspx")).Row("计算机基础归档样例");
				Assert.Matches("disabled", Regex.Match(row, "<input[^>]*CheckBoxSelect[^>]*>|<span[^>]*disabled[^>]*>").Value);
			}
			finally { Db.Execute("update gradefolder set editusercode=',admin,' where foldername='样例成绩档案柜'"); }
		}
	}
}
