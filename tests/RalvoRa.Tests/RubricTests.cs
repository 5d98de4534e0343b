/*
 * Drives the question-bank pages under RubricInfo and the permission pages under PowerInfo through
 * a Browser, then checks the returned HTML and the rows Db reads back. The helpers at the top
 * create a throwaway teacher with its own department and userpower row, find checkbox names inside
 * rendered rows, and fire a row's own postback link. PowerPage followed by RowCommand grants a
 * power the way an administrator does in the browser, and later tests log in as the teacher to see
 * that power take effect. Tests that write data undo it in finally blocks, so the seeded subject
 * 1, the admin user and the test user stay as the other tests expect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The question bank (RubricInfo) and the permission pages (PowerInfo).</summary>
	public class RubricTests
	{
		/// <summary>
		/// The pages answer with this message where a save is refused in this build, so the tests
		/// that post those forms assert the message instead of a changed row, and they need no
		/// cleanup.
		/// </summary>
		private const string Notice = "此版本为试用，此功能暂未开放";
		/// <summary>
		/// A fixed user code: AddTeacher inserts rows under it without checking for existing ones,
		/// so every AddTeacher call is paired with DropTeacher in a finally block.
		/// </summary>
		private const string Teacher = "rbt_teacher";

		// ---------------------------------------------------------------- helpers of this area

		/// <summary>A teacher (level B) in a department of its own, with the powers named; returns the department's id.</summary>
		private static int AddTeacher(params string[] powers)
		{
			// The new department's id is read back with max(id) straight after the insert, which
			// assumes nothing else inserts into deptinfo between the two statements.
			Db.Execute("insert into deptinfo (deptname,upid,sortinfo) values ('题库测试部',0,99)");
			int dept = Convert.ToInt32(Db.Scalar("select max(id) from deptinfo"));
			// The stored password value is the same one ShellTests keeps as Pwd000000. Level 'B'
			// and flag 'A' give an active teacher account that Browser.LoggedInUnchecked can sign
			// in.
			Db.Execute("insert into userinfo (usercode,username,userpwd,usersex,deptid,worker,userphoto,userlevel,sysmanager,flag,styleinfo,handcombno,usermember,userfen,racingfen) " +
				"values (@c,'题库教师','670B14728AD9902AECBA','男',@d,'教师','','B','N','A','N','',1,0,0)", ("c", Teacher), ("d", dept));
			// Both paper lists start empty, so the range test can expect the saved list to hold
			// exactly its one paper id.
			Db.Execute("insert into userpower (usercode,lookpaperid,checkpaperid) values (@c,'','')", ("c", Teacher));
			// Each power name is spliced into the SQL as a column name, so it must be an existing
			// userpower column; AddTeacher("addrubric"), for example, runs "set addrubric='Y'".
			// With no names given, the row keeps only what the insert set.
			foreach (string p in powers) Db.Execute($"update userpower set {p}='Y' where usercode=@c", ("c", Teacher));
			return dept;
		}

		/// <summary>
		/// Deletes by the fixed code and by the department name, so departments left behind under
		/// that name by an interrupted run are removed as well.
		/// </summary>
		private static void DropTeacher()
		{
			Db.Execute("delete from userpower where usercode=@c", ("c", Teacher));
			Db.Execute("delete from userinfo where usercode=@c", ("c", Teacher));
			Db.Execute("delete from deptinfo where deptname='题库测试部'");
		}

		/// <summary>
		/// Yields null rather than throwing when Scalar returns null; the tests compare the result
		/// with 'Y' or with a comma-wrapped id list.
		/// </summary>
		private static string Power(string column) => Db.Scalar($"select {column} from userpower where usercode=@c", ("c", Teacher))?.ToString();

		/// <summary>The name and the value a browser posts for the checkbox whose name ends with the id.</summary>
		private static (string, string) Box(string html, string id)
		{
			// The id is put into the pattern unescaped. A '.' in it matches any character, so
			// "CBLFlag.0" matches a name such as "CBLFlag$0". A literal '$' has to be escaped by
			// the caller, as the range test does. Only the first matching tag is used.
			string tag = Regex.Match(html, "<input[^>]*name=\"[^\"]*" + id + "\"[^>]*>").Value;
			// A checkbox with no value attribute is posted as "on" by browsers under the HTML
			// standard, so that is the fallback.
			return (Page.Attr(tag, "name"), Page.Attr(tag, "value") ?? "on");
		}

		/// <summary>
		/// The quote inside __doPostBack may be rendered raw or as the entity &amp;#39; or
		/// &amp;#039;, so all three forms are accepted. The capture stops at the next quote or
		/// '&amp;'. If there is no call, the result is "".
		/// </summary>
		private static string PostBackTarget(string html) => Regex.Match(html, @"__doPostBack\((?:'|&#39;|&#039;)([^'&]+)").Groups[1].Value;

		/// <summary>Ticks (or clears) the row's boxes and clicks the row's command link.</summary>
		private static Task<Page> RowCommand(Browser b, Page p, string rowText, Dictionary<string, bool> boxes)
		{
			string row = p.Row(rowText);
			foreach (var kv in boxes)
			{
				// The box name is looked up inside the row only, so a box with the same id in
				// another row is never touched.
				string name = Page.NameIn(row, kv.Key);
				Assert.NotEqual("", name);
				// An unticked box is left out of the post entirely rather than sent with an empty
				// value, which is what a browser does.
				if (kv.Value) p.Fields[name] = "on"; else p.Fields.Remove(name);
			}
			// The postback target comes from the same row's link, so the command saves this row's
			// boxes.
			return b.Event(p, PostBackTarget(row));
		}

		/// <summary>The PowerInfo page showing only the teacher (its department picked in DDLDept).</summary>
		private static async Task<Page> PowerPage(Browser b, string page, int dept)
		{
			Page p = await b.Get("PowerInfo/" + page);
			// The department is picked by posting DDLDept's own change event from the page just
			// fetched, with the department id as the chosen value.
			return await b.Event(p, "DDLDept", new Dictionary<string, string> { ["DDLDept"] = dept.ToString() });
		}

		/// <summary>
		/// If the title is missing, Scalar's null goes through Convert.ToInt32 as 0 instead of
		/// throwing, and a later assertion then fails on id 0. Titles are expected to be unique.
		/// </summary>
		private static int RubricId(string title) => Convert.ToInt32(Db.Scalar("select id from rubricinfo where rubrictitle=@t", ("t", title)));

		private static int AddRubric(string title, string isCheck = "No", string isDel = "N")
		{
			// Inserts a single-choice question (type 'A') under subject 1, with its options joined
			// by '#' and answer 'A'. Its id is then read back by title.
			Db.Execute("insert into rubricinfo (subjectid,rubrictype,rubrictitle,lorename,difficulty,optionanswer,okanswer,okmemo,isshare,ischeck,rubricfilename,vodfilename,flag,isuse,rndnumber,creattime,creatnumberno,isdel) " +
				"values (1,'A',@t,'计算机硬件','C','甲#乙#丙#丁','A','','A',@c,'','','A','N',0,now(),'admin',@d)", ("t", title), ("c", isCheck), ("d", isDel));
			return RubricId(title);
		}

		// ---------------------------------------------------------------- jobs

		[Fact]
		public async Task AdminBrowsesTheBankBySubjectLoreAndTypeAndViewsAQuestion()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			// QueryRubricInfo is only a frameset. The test checks that it names mainBookFrame and
			// the tree page, then fetches each frame's page directly.
			Page frames = await b.Get("RubricInfo/QueryRubricInfo.aspx");
			Assert.Contains("name=\"mainBookFrame\"", frames.Html);
			Assert.Contains("FrmSubjectTree.aspx", frames.Html);
			Page tree = await b.Get("RubricInfo/FrmSubjectTree.aspx");
			Assert.Contains("计算机基础", tree.Html);
			// The tree's hrefs carry '&amp;' between parameters, so the matched query is
			// HTML-decoded before it is requested. Any LoreID is accepted, while SubjectID 1 and
			// TypeID A are fixed.
			string link = System.Net.WebUtility.HtmlDecode(Regex.Match(tree.Html, "href=\"(FrmQueryRubricInfo.aspx\\?SubjectID=1&amp;LoreID=\\d+&amp;TypeID=A)\"").Groups[1].Value);
			Assert.NotEqual("", link);
			Assert.Contains("mainBookFrame", tree.Html);

			Page list = await b.Get("RubricInfo/" + link);
			Assert.Contains("单选题", list.Html);
			// The list opened from the TypeID=A node shows single-choice questions only.
			Assert.DoesNotContain("多选题", list.Html);   // the type picked in the tree

			int id = RubricId("计算机中央处理器的英文简称是（ ）。");
			// A search posts ImgButQuery with the column in DDLQuery and the text in txtQuery, and
			// then expects the CPU question while excluding another seeded question.
			Page found = await b.Post(list, "ImgButQuery", new Dictionary<string, string> { ["DDLQuery"] = "a.RubricTitle", ["txtQuery"] = "中央处理器" });
			Assert.Contains($"ShowRubricInfo('{id}')", found.Html);
			Assert.DoesNotContain("下列设备中属于输入设备", found.Html);

			// 题目题型 searched by the name the lists and the tree show (填空题) finds the questions of that type
			int fill = RubricId("计算机硬件由运算器、___、存储器、输入设备和___组成。");
			// LoreID=0 and TypeID=0 open the unfiltered list. The search text is the displayed
			// type name, not the letter code stored in rubrictype.
			Page fills = await b.Post(await b.Get("RubricInfo/FrmQueryRubricInfo.aspx?SubjectID=1&LoreID=0&TypeID=0"), "ImgButQuery",
				new Dictionary<string, string> { ["DDLQuery"] = "a.RubricType", ["txtQuery"] = "填空题" });
			Assert.Contains($"ShowRubricInfo('{fill}')", fills.Html);
			Assert.DoesNotContain($"ShowRubricInfo('{id}')", fills.Html);

			// The detail page shows the question text, its answer text and its lore name.
			Page show = await b.Get($"RubricInfo/ShowRubricInfo.aspx?ID={id}");
			Assert.Contains("计算机中央处理器的英文简称", show.Html);
			Assert.Contains("CPU", show.Html);
			Assert.Contains("计算机硬件", show.Html);
		}

		[Fact]
		public async Task AdminOpensAQuestionInTheEditorAndSavingAnswersTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			// EditRubricInfo.aspx is a frameset whose tree frame is FrmEditSubjectTree.aspx.
			Assert.Contains("FrmEditSubjectTree.aspx", (await b.Get("RubricInfo/EditRubricInfo.aspx")).Html);
			Page tree = await b.Get("RubricInfo/FrmEditSubjectTree.aspx");
			Assert.Contains("FrmEditRubricInfo.aspx?SubjectID=1", tree.Html);
			Page list = await b.Get("RubricInfo/FrmEditRubricInfo.aspx?SubjectID=1&LoreID=0&TypeID=B");
			int id = RubricId("下列属于存储设备的有（ ）。");
			// Each row's editor link carries the question id and the flag 'Y'.
			Assert.Contains($"EditRubricInfo('{id}','Y')", list.Html);
			Assert.Contains("添加试题", list.Html);

			// 题目题型 searched by the name the list shows (填空题) finds the questions of that type
			int fill = RubricId("计算机硬件由运算器、___、存储器、输入设备和___组成。");
			Page fills = await b.Post(await b.Get("RubricInfo/FrmEditRubricInfo.aspx?SubjectID=1&LoreID=0&TypeID=0"), "ImgButQuery",
				new Dictionary<string, string> { ["DDLQuery"] = "a.RubricType", ["txtQuery"] = "填空题" });
			Assert.Contains($"EditRubricInfo('{fill}','Y')", fills.Html);
			Assert.DoesNotContain($"EditRubricInfo('{id}','Y')", fills.Html);

			Page editor = await b.Get($"RubricInfo/EditRubricDataInfo.aspx?ID={id}");
			// Reading the editor's txtRubricDocB field shows that the form is filled from the
			// stored question.
			Assert.Equal("下列属于存储设备的有（ ）。", editor.Fields["txtRubricDocB"]);
			Assert.Contains("value=\"硬盘\"", editor.Html);
			// Saving is refused with the trial notice, so the seeded question is left as it was.
			Page saved = await b.Post(editor, "ImgButEdit");
			Assert.Contains(Notice, saved.Html);

			Page dialog = await b.Get("RubricInfo/FrmEditInfo.aspx");
			// The answer dialog hands the typed text back to its opener through window.returnValue
			// in the response script.
			Page back = await b.Post(dialog, "ImgButEnter", new Dictionary<string, string> { ["txtOptionAnswer"] = "参考答案" });
			Assert.Contains("window.returnValue='参考答案'", back.Html);
		}

		[Fact]
		public async Task AdminDisablesEnablesApprovesAndDeletesSelectedQuestions()
		{
			// The highest log id is recorded here and handed to Db.DeleteRowsAfter at the end,
			// together with the added question's id.
			long log = Db.MaxId("sysloginfo");
			// Starts with ischeck 'Yes' so that LBCheck has an unapproved question to act on.
			int id = AddRubric("题库管理测试题（ ）。", isCheck: "Yes");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Assert.Contains("FrmManagSubjectTree.aspx", (await b.Get("RubricInfo/ManagRubricInfo.aspx")).Html);
				Assert.Contains("FrmManagRubricInfo.aspx?SubjectID=1", (await b.Get("RubricInfo/FrmManagSubjectTree.aspx")).Html);
				string url = "RubricInfo/FrmManagRubricInfo.aspx?SubjectID=1&LoreID=0&TypeID=0";
				// Finds the selection checkbox in the row that holds this question's
				// ShowRubricInfo link.
				string Select(Page p) => Page.NameIn(p.Row($"ShowRubricInfo('{id}')"), "CheckBoxSelect");
				// Reloads the list before each command, so the checkbox name and the page state
				// come from the grid as the previous command left it.
				async Task<Page> Apply(string link) { Page p = await b.Get(url); return await b.Event(p, link, new Dictionary<string, string> { [Select(p)] = "on" }); }

				await Apply("LBNotUse");
				// LBNotUse sets isdel to 'Y', and LBUse turns it back to 'N'.
				Assert.Equal("Y", Db.Scalar("select isdel from rubricinfo where id=@i", ("i", id)));
				await Apply("LBUse");
				Assert.Equal("N", Db.Scalar("select isdel from rubricinfo where id=@i", ("i", id)));
				Page approved = await Apply("LBCheck");
				// The test expects approval to change ischeck from 'Yes' to 'No' while the row
				// then shows 已审核.
				Assert.Equal("No", Db.Scalar("select ischeck from rubricinfo where id=@i", ("i", id)));
				Assert.Contains("已审核", approved.Row($"ShowRubricInfo('{id}')"));
				// 题目题型 searched by the name the list shows (填空题) finds the questions of that type
				int fill = RubricId("计算机硬件由运算器、___、存储器、输入设备和___组成。");
				Page fills = await b.Post(await b.Get(url), "ImgButQuery", new Dictionary<string, string> { ["DDLQuery"] = "a.RubricType", ["txtQuery"] = "填空题" });
				Assert.Contains($"ShowRubricInfo('{fill}')", fills.Html);
				Assert.DoesNotContain($"ShowRubricInfo('{id}')", fills.Html);
				await Apply("LBDel");
				// count(*) comes back as a long, so the expected value is written 0L.
				Assert.Equal(0L, Db.Scalar("select count(*) from rubricinfo where id=@i", ("i", id)));
			}
			finally { Db.Execute("delete from rubricinfo where id=@i", ("i", id)); Db.DeleteRowsAfter(("sysloginfo", log)); }
		}

		[Fact]
		public async Task BulkOperationsPreviewTheQuestionsAndExecutingAnswersTheTrialNotice()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page p = await b.Get("RubricInfo/FrmMoreOpertionRubric.aspx");
			// Choosing the subject posts DDLSubject's change event, which fills the page's lists
			// for subject 1.
			p = await b.Event(p, "DDLSubject", new Dictionary<string, string> { ["DDLSubject"] = "1" });
			// Takes the first CBLFlag item; the '.' in the id matches the separator character in
			// its rendered name.
			var (flag, flagValue) = Box(p.Html, "CBLFlag.0");
			Page shown = await b.Post(p, "ImgShowRubric", new Dictionary<string, string>
			{
				["DDLOpertion"] = "B", [flag] = flagValue, ["DDLRubricType"] = "A", ["DDLLoreName"] = "0"
			});
			// The pattern keeps the match on one line, so the seeded question's text must be on
			// the same line as the txtRubricDoc element.
			Assert.Matches("id=\"txtRubricDoc\"[^\n]*下列设备中属于输入设备", shown.Html);
			// Running the bulk operation is refused with the trial notice, so no question changes.
			Assert.Contains(Notice, (await b.Post(shown, "ImgButEdit")).Html);
		}

		[Fact]
		public async Task StatisticsCountTheQuestionsOfASubjectAndDrawItsCharts()
		{
			var b = await Browser.LoggedInUnchecked("admin");
			Page count = await b.Get("RubricInfo/CountRubricInfo.aspx");
			// The expected count is read from the database, so the test follows whatever seed data
			// subject 1 has.
			long n = (long)Db.Scalar("select count(*) from rubricinfo where subjectid=1");
			Assert.Contains("计算机基础", count.Html);
			// Wrapping the number in '>' and '<' requires it to be the whole text of an element,
			// so a longer number containing it does not match.
			Assert.Contains($">{n}<", count.Html);
			Assert.Contains("ShowRubricCountInfo('1')", count.Html);
			Assert.Contains("function ShowRubricCountInfo", count.Html);

			Page chart = await b.Get("RubricInfo/ShowRubricCountInfo.aspx?ID=1");
			Assert.Contains("单选题", chart.Html);
			// DDLType 'B' switches the chart to counts by lore, which the seeded lore 计算机软件
			// appears in; RBLImgType 'B' then redraws it as a different chart type.
			Page lore = await b.Event(chart, "DDLType", new Dictionary<string, string> { ["DDLType"] = "B" });
			Assert.Contains("计算机软件", lore.Html);
			Page pie = await b.Event(lore, "RBLImgType", new Dictionary<string, string> { ["RBLImgType"] = "B" });
			Assert.Contains("计算机软件", pie.Html);
		}

		[Fact]
		public async Task AdminAddsAChapterThenASectionWithAFileAndReadsIt()
		{
			// Three highest ids are recorded so that the log rows, the chapter and the section
			// this test adds can be deleted afterwards.
			long log = Db.MaxId("sysloginfo"), items = Db.MaxId("subjectitem"), sections = Db.MaxId("iteminfo");
			string saved = null;
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Assert.Contains("FrmBookTree.aspx", (await b.Get("RubricInfo/ManagBook.aspx")).Html);
				Page tree = await b.Get("RubricInfo/FrmBookTree.aspx");
				Assert.Contains("第一章 计算机概述", tree.Html);

				Page chapters = await b.Get("RubricInfo/FrmBookInfo.aspx?SubjectID=1");
				// A chapter is added by posting txtItemName with ImgButAdd. The test then reads
				// the new chapter's id by name and expects the HTML-decoded list to link to its
				// section page.
				chapters = await b.Post(chapters, "ImgButAdd", new Dictionary<string, string> { ["txtItemName"] = "第九章 测试章节" });
				Assert.Contains("第九章 测试章节", chapters.Html);
				int chapter = Convert.ToInt32(Db.Scalar("select id from subjectitem where itemname='第九章 测试章节'"));
				Assert.Contains($"FrmItemInfo.aspx?SubjectID=1&ItemID={chapter}", System.Net.WebUtility.HtmlDecode(chapters.Html));

				Page sectionList = await b.Get($"RubricInfo/FrmItemInfo.aspx?SubjectID=1&ItemID={chapter}");
				// A new section is opened with ID 0 and the chapter's id.
				Assert.Contains($"EditItemInfo('0','{chapter}','Y')", sectionList.Html);
				Page editor = await b.Get($"RubricInfo/EditItemDataInfo.aspx?ID=0&ItemID={chapter}");
				// Posts the section form as an upload. ItemFile carries a text file, while
				// TextFile and VodFile are sent empty, as a browser sends file inputs left blank.
				string answer = await b.Upload(editor, "ImgButEdit", new Dictionary<string, string> { ["txtItemTitle"] = "9.1 测试小节", ["txtItemDoc"] = "小节的内容" },
					("ItemFile", "note.txt", "附件内容"), ("TextFile", "", null), ("VodFile", "", null));
				Assert.Contains("添加书籍小节操作成功", answer);
				// The id and the file name are fetched together by joining them with '|' in SQL
				// and splitting afterwards; the name the server gives the file keeps the .txt
				// extension.
				var row = Db.Scalar("select id || '|' || itemfilename from iteminfo where itemid=@i", ("i", chapter)).ToString().Split('|');
				saved = row[1];
				Assert.EndsWith(".txt", saved);

				Page list = await b.Get($"RubricInfo/FrmItemInfo.aspx?SubjectID=1&ItemID={chapter}");
				Assert.Contains("9.1 测试小节", list.Html);
				Assert.Contains($"ShowItemInfo('{row[0]}')", list.Html);
				Page show = await b.Get($"RubricInfo/ShowItemInfo.aspx?ID={row[0]}");
				Assert.Contains("小节的内容", show.Html);
				// The section page links the stored file through FrmDownLoad.aspx under its saved
				// name.
				Assert.Contains("FrmDownLoad.aspx?FileName=" + saved, show.Html);
				Assert.Equal(2, Convert.ToInt32(Db.Scalar("select readnum from iteminfo where id=@i", ("i", int.Parse(row[0])))));

				// the file deleted in the editor stays deleted when the section is saved afterwards
				Page edit = await b.Event(await b.Get($"RubricInfo/EditItemDataInfo.aspx?ID={row[0]}&ItemID={chapter}"), "LBDelItemFileName");
				Assert.Contains("修改书籍小节操作成功", await b.Upload(edit, "ImgButEdit", new Dictionary<string, string>(), ("ItemFile", "", null), ("TextFile", "", null), ("VodFile", "", null)));
				// The stored file name must now be "", so the save does not bring back the name
				// the editor had loaded.
				Assert.Equal("", Db.Scalar("select itemfilename from iteminfo where id=@i", ("i", int.Parse(row[0]))));
			}
			finally
			{
				string dir = Environment.GetEnvironmentVariable("SITE_DIR");
				// The uploaded file is removed from PublicFile under SITE_DIR only when both its
				// name and that directory are known.
				if (saved != null && dir != null) File.Delete(Path.Combine(dir, "PublicFile", saved));
				Db.DeleteRowsAfter(("sysloginfo", log), ("subjectitem", items), ("iteminfo", sections));
			}
		}

		[Theory]
		[InlineData("ManagRubricInfo.aspx", "CBAddRubric", "addrubric")]
		[InlineData("ManagBookInfo.aspx", "CBManagText", "managtext")]
		[InlineData("ManagSubjectInfo.aspx", "CBAddSubject", "addsubject")]
		[InlineData("ManagPaperInfo.aspx", "CBCheckPaper", "checkpaper", "審核试卷")]
		[InlineData("ManagLookPaper.aspx", "CBLookPaper", "lookpaper")]
		[InlineData("ManagCheckPaper.aspx", "CBRubricJ", "checkrubricj")]
		[InlineData("ManagLookExam.aspx", "CBLookExam", "managexam")]
		[InlineData("ManagNewsInfo.aspx", "CBManagNews", "managnews")]
		[InlineData("ManagForumInfo.aspx", "CBAddForum", "addforum")]
		[InlineData("ManagPollInfo.aspx", "CBManagPoll", "managpoll")]
		[InlineData("ManagUser.aspx", "CBManagMenu", "managmenu")]
		public async Task AdminGrantsAPowerOnItsPermissionPage(string page, string box, string column, string heading = null)
		{
			long log = Db.MaxId("sysloginfo");
			// The department id lets PowerPage narrow the grid to the teacher.
			int dept = AddTeacher();
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page p = await PowerPage(b, page, dept);
				Assert.Contains(Teacher, p.Html);
				// Ticks just the one box in the teacher's row and clicks that row's save link.
				Page saved = await RowCommand(b, p, Teacher, new Dictionary<string, bool> { [box] = true });
				Assert.Contains("权限设定成功", saved.Html);
				Assert.Equal("Y", Power(column));
				// Either order of 'checked' and the box name within one tag is accepted, so the
				// re-rendered row must show the box ticked.
				Assert.Matches("checked[^>]*" + box + "|" + box + "[^>]*checked", saved.Row(Teacher));

				if (heading != null)
				{
					// shown in traditional characters, the box stands under its own heading
					Db.Execute("update userinfo set styleinfo='Y' where usercode='admin'");
					try
					{
						Page shown = await PowerPage(await Browser.LoggedInUnchecked("admin"), page, dept);
						string row = shown.Row(Teacher);
						// Counting '<td' before the box name includes the box's own cell, so
						// subtracting one gives a zero-based column; a box in the third cell
						// counts 3 and gives 2.
						int cell = Regex.Matches(row.Substring(0, row.IndexOf(box)), "<td").Count - 1;
						// Singleline lets '.*?' cross line breaks, and the lazy match stops at the
						// first '</tr>', which is the grid's heading row.
						string head = Regex.Match(shown.Html, "id=\"DataGridInfo\".*?</tr>", RegexOptions.Singleline).Value;
						// The heading cell at the same index must hold exactly the expected text,
						// with nothing else inside the td.
						Assert.Equal(heading, Regex.Matches(head, "<td[^>]*>(.*?)</td>")[cell].Groups[1].Value);
					}
					finally { Db.Execute("update userinfo set styleinfo='N' where usercode='admin'"); }
				}
			}
			finally { DropTeacher(); Db.DeleteRowsAfter(("sysloginfo", log)); }
		}

		[Fact]
		public async Task TheQuestionPowersGrantedAreHonouredByTheQuestionPages()
		{
			long log = Db.MaxId("sysloginfo");
			int dept = AddTeacher();
			try
			{
				// The teacher's browser signs in before any power is granted and is reused
				// afterwards, so the grant has to take effect within the same login.
				var t = await Browser.LoggedInUnchecked(Teacher);
				Assert.Contains("题库编辑权限未开放", (await t.Get("RubricInfo/FrmEditRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0")).Html);

				var b = await Browser.LoggedInUnchecked("admin");
				Page p = await PowerPage(b, "ManagRubricInfo.aspx", dept);
				// Both boxes are ticked in one save of the teacher's row.
				await RowCommand(b, p, Teacher, new Dictionary<string, bool> { ["CBAddRubric"] = true, ["CBCheckRubric"] = true });
				// editusercode is a comma-terminated list of codes, and the teacher is appended to
				// subject 1's list in that form.
				Db.Execute("update subjectinfo set editusercode=editusercode || @c || ',' where id=1", ("c", Teacher));

				Page list = await t.Get("RubricInfo/FrmEditRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0");
				Assert.DoesNotContain("题库编辑权限未开放", list.Html);
				Assert.Contains("ShowRubricInfo('", list.Html);
				Page manage = await t.Get("RubricInfo/FrmManagRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0");
				// With the check power, the management page renders the LBCheck command.
				Assert.Contains("id=\"LBCheck\"", manage.Html);
			}
			finally
			{
				// Removes exactly the appended "code," entry, which leaves the rest of subject 1's
				// editor list as it was.
				Db.Execute("update subjectinfo set editusercode=replace(editusercode, @c || ',', '') where id=1", ("c", Teacher));
				DropTeacher(); Db.DeleteRowsAfter(("sysloginfo", log));
			}
		}

		[Fact]
		public async Task TheBookPowerGrantedIsHonouredWhenAddingAChapter()
		{
			long log = Db.MaxId("sysloginfo"), items = Db.MaxId("subjectitem");
			int dept = AddTeacher();
			try
			{
				var t = await Browser.LoggedInUnchecked(Teacher);
				Page chapters = await t.Get("RubricInfo/FrmBookInfo.aspx?SubjectID=1");
				// Without the power the post is refused, and the count check confirms that no
				// chapter row was written.
				Assert.Contains("添加书籍权限未开放", (await t.Post(chapters, "ImgButAdd", new Dictionary<string, string> { ["txtItemName"] = "教师章节" })).Html);
				Assert.Equal(0L, Db.Scalar("select count(*) from subjectitem where itemname='教师章节'"));

				var b = await Browser.LoggedInUnchecked("admin");
				// The power is granted through the CBAddText box on ManagBookInfo.aspx, and only
				// that box is ticked.
				await RowCommand(b, await PowerPage(b, "ManagBookInfo.aspx", dept), Teacher, new Dictionary<string, bool> { ["CBAddText"] = true });
				chapters = await t.Get("RubricInfo/FrmBookInfo.aspx?SubjectID=1");
				Page added = await t.Post(chapters, "ImgButAdd", new Dictionary<string, string> { ["txtItemName"] = "教师章节" });
				Assert.Contains("教师章节", added.Html);
				Assert.DoesNotContain("第一章 计算机概述", added.Html);   // others' chapters are hidden without ManagText
			}
			finally { DropTeacher(); Db.DeleteRowsAfter(("sysloginfo", log), ("subjectitem", items)); }
		}

		[Fact]
		public async Task TheLookingAndGradingRangesAreSavedAsPaperLists()
		{
			Db.Execute("insert into paperinfo (examname,subjectname,paperfen,examtime,flag,inputman,inputtime) values ('题库范围测试卷','计算机基础',100,60,'A','admin',now())");
			// The paper id is read back with max(id) straight after the insert.
			int paper = Convert.ToInt32(Db.Scalar("select max(id) from paperinfo"));
			Db.Execute("insert into examuser (paperid,usercode,examname,flag) values (@p,@u,'题库范围测试卷','A')", ("p", paper), ("u", Teacher));   // the user being set sat it
			// The returned department id is not needed, because the range pages take the user code
			// from the query string.
			AddTeacher();
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				foreach (var (page, column) in new[] { ("FrmSetLookPaper.aspx", "lookpaperid"), ("FrmSetCheckPaper.aspx", "checkpaperid") })
				{
					Page p = await b.Get($"PowerInfo/{page}?UserCode={Teacher}");
					Assert.Contains("题库范围测试卷", p.Html);
					// The label text finds the checkbox's id, and the id finds its name. The '$'
					// characters in the name are escaped because Box puts its id into a regular
					// expression unescaped.
					string label = Regex.Match(p.Html, "<label for=\"([^\"]+)\">题库范围测试卷").Groups[1].Value;
					var (box, value) = Box(p.Html, Regex.Match(p.Html, "id=\"" + label + "\"[^>]*name=\"([^\"]+)\"").Groups[1].Value.Replace("$", "\\$"));
					Page saved = await b.Post(p, "ImgButDefault", new Dictionary<string, string> { [box] = value });
					Assert.Contains("范围操作成功", saved.Html);
					// A saved range is a list with commas on both sides, such as ",7," for paper
					// 7.
					Assert.Equal($",{paper},", Power(column));
				}
			}
			finally
			{
				// The teacher's rows are removed before the exam row and the paper that were
				// inserted for this test.
				DropTeacher();
				Db.Execute("delete from examuser where paperid=@p", ("p", paper));
				Db.Execute("delete from paperinfo where id=@p", ("p", paper));
			}
		}

		// ---------------------------------------------------------------- rules

		[Fact]
		public async Task PagesSendAVisitorWithoutLoginBackToTheStart()
		{
			// A Browser with no login cookies gets only the redirect script and none of the
			// subject data.
			Page p = await new Browser().Get("RubricInfo/CountRubricInfo.aspx");
			Assert.Contains("top.location.href='Index.htm'", p.Html);
			Assert.DoesNotContain("计算机基础", p.Html);
		}

		[Fact]
		public async Task AUserWithoutThePermissionPowerSeesNobodyOnThePermissionPages()
		{
			// The teacher holds a question power but not the permission power, and the test user's
			// checkpaperid is set to ',1,' so that any change to it would show.
			int dept = AddTeacher("addrubric");
			Db.Execute("update userpower set checkpaperid=',1,' where usercode='test'");
			try
			{
				var t = await Browser.LoggedInUnchecked(Teacher);
				Page p = await t.Get("PowerInfo/ManagRubricInfo.aspx");
				Assert.Contains("权限管理权限未开放", p.Html);
				Assert.DoesNotContain("系统管理员", p.Html);
				// nor can it change anybody's powers with the page's buttons
				await t.Event(await t.Get("PowerInfo/ManagLookPaper.aspx"), "LBSetLook");
				Assert.Equal("N", Db.Scalar("select lookpaper from userpower where usercode='test'"));
				await t.Post(await t.Get("PowerInfo/FrmSetCheckPaper.aspx?UserCode=test"), "ImgButDefault");
				Assert.Equal(",1,", Db.Scalar("select checkpaperid from userpower where usercode='test'"));
			}
			finally { DropTeacher(); Db.Execute("update userpower set checkpaperid='',lookpaper='N' where usercode='test'"); }
		}

		[Fact]
		public async Task AUserWithoutQuestionPowersIsRefusedTheManagementAndBulkPages()
		{
			// The teacher has no powers at all.
			AddTeacher();
			try
			{
				var t = await Browser.LoggedInUnchecked(Teacher);
				Page manage = await t.Get("RubricInfo/FrmManagRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0");
				Assert.Contains("题库管理权限未开放", manage.Html);
				Assert.DoesNotContain("ShowRubricInfo('", manage.Html);
				Assert.DoesNotContain("id=\"LBCheck\"", manage.Html);
				// The bulk page refuses the user before it lists anything.
				Assert.Contains("添加或管理题库权限未开放", (await t.Get("RubricInfo/FrmMoreOpertionRubric.aspx")).Html);
			}
			finally { DropTeacher(); }
		}

		[Fact]
		public async Task SubjectsHiddenFromAUserStayOutOfItsTreeAndCounts()
		{
			// A subject visible only to admin, as both its edit list and its browse list hold only
			// admin.
			Db.Execute("insert into subjectinfo (subjectname,creatusername,creattime,editusername,editusercode,browusername,browusercode) values ('题库隐藏科目','系统管理员',now(),',系统管理员,',',admin,',',系统管理员,',',admin,')");
			int subject = Convert.ToInt32(Db.Scalar("select max(id) from subjectinfo"));
			// A 隐藏知识点 parameter names the subject's id.
			Db.Execute("insert into sysparminfo (parmname,parmvalue,parmmemo) values ('隐藏知识点',@s,'LoreInfo')", ("s", subject.ToString()));
			AddTeacher();
			try
			{
				var t = await Browser.LoggedInUnchecked(Teacher);
				Page tree = await t.Get("RubricInfo/FrmSubjectTree.aspx");
				Assert.Contains("计算机基础", tree.Html);
				Assert.DoesNotContain("题库隐藏科目", tree.Html);
				// The same tree still lists the subject for admin.
				Assert.Contains("题库隐藏科目", (await (await Browser.LoggedInUnchecked("admin")).Get("RubricInfo/FrmSubjectTree.aspx")).Html);
			}
			finally
			{
				DropTeacher();
				// Every row under that parameter name is deleted, not only the one this test
				// added.
				Db.Execute("delete from sysparminfo where parmname='隐藏知识点'");
				Db.Execute("delete from subjectinfo where id=@s", ("s", subject));
			}
		}

		[Fact]
		public async Task ASectionFileOfAForbiddenTypeIsRefused()
		{
			long sections = Db.MaxId("iteminfo");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				int chapter = Convert.ToInt32(Db.Scalar("select id from subjectitem where itemname='第一章 计算机概述'"));
				Page editor = await b.Get($"RubricInfo/EditItemDataInfo.aspx?ID=0&ItemID={chapter}");
				// The .aspx upload and the .xml upload are both refused with the same message, and
				// the count check confirms that no section row was written for either.
				string answer = await b.Upload(editor, "ImgButEdit", new Dictionary<string, string> { ["txtItemTitle"] = "非法附件", ["txtItemDoc"] = "内容" },
					("ItemFile", "evil.aspx", "<%@ Page %>"), ("TextFile", "", null), ("VodFile", "", null));
				Assert.Contains("附件文件非法,无法上传", answer);
				Assert.Contains("附件文件非法,无法上传", await b.Upload(editor, "ImgButEdit", new Dictionary<string, string> { ["txtItemTitle"] = "非法附件", ["txtItemDoc"] = "内容" },
					("ItemFile", "note.xml", "<x/>"), ("TextFile", "", null), ("VodFile", "", null)));
				Assert.Equal(0L, Db.Scalar("select count(*) from iteminfo where titleinfo='非法附件'"));
			}
			finally { Db.DeleteRowsAfter(("iteminfo", sections)); }
		}

		[Fact]
		public async Task SavingASystemManagersRowKeepsItsDisabledPermissionPower()
		{
			long log = Db.MaxId("sysloginfo");
			try
			{
				var b = await Browser.LoggedInUnchecked("admin");
				Page p = await b.Get("PowerInfo/ManagUser.aspx");
				// Finds admin's row by the code appearing as the whole text of a cell.
				string row = p.Row(">admin<");
				Assert.Matches("disabled[^>]*CBManagPower|CBManagPower[^>]*disabled", row);
				// The field is removed from the fetched page, and RowCommand is then called with
				// no boxes, so every other field is posted as the page rendered it.
				p.Fields.Remove(Page.NameIn(row, "CBManagPower"));   // a browser does not post a disabled box
				await RowCommand(b, p, ">admin<", new Dictionary<string, bool>());
				// After the save, the admin account must still hold managpower 'Y'.
				Assert.Equal("Y", Db.Scalar("select managpower from userpower where usercode='admin'"));
			}
			finally
			{
				// Sets admin's five management columns back to 'Y' in case the save changed any of
				// them.
				Db.Execute("update userpower set managpower='Y',managuser='Y',managmenu='Y',managsysset='Y',managfolder='Y' where usercode='admin'");
				Db.DeleteRowsAfter(("sysloginfo", log));
			}
		}
	}
}
