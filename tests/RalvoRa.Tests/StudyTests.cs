/*
 * Drives the study module end to end through a logged-in Browser that fetches pages, posts forms
 * and fires postback events, then checks both the returned HTML and the database rows through Db.
 * The fixture ids for the category, courseware category, textbook and plan are looked up by name
 * from seeded rows each time they are read. Several tests change rows that belong to the shared
 * examinee "test" or the seeded plan, so they save what they touch and put it back in finally
 * blocks. The study-time tests hinge on studyuser.lastdate: it is pushed far into the past so the
 * ten-minute anti-cheat check passes, and the saved values are restored afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>StudyInfo: e-textbooks, courseware, study tasks (time and credit), their categories and progress.</summary>
	public class StudyTests
	{
		/// <summary>
		/// Each of these four properties runs its query on every read and is not cached, so all
		/// tests depend on these exact seeded names being present.
		/// </summary>
		private static int SubjectType => Db.Int("select id from typelist where typename='计算机基础教材' and flag='SubjectType'");
		private static int LessionType => Db.Int("select id from typelist where typename='计算机基础课件' and flag='LessionType'");
		private static int Book => Db.Int("select id from bookinfo where subjectname='计算机应用基础'");
		private static int Plan => Db.Int("select id from studyplaninfo where planname='计算机应用基础学习'");

		// ------------------------------------------------------------------ readers

		[Fact]
		public async Task ExamineeReadsAnETextbook()
		{
			// Follows the reader's path as a browser would: menu link, frameset, category tree,
			// textbook list, reader frame, chapter tree, section page. Each step asserts the link
			// that leads to the next step.
			Browser b = await Browser.LoggedIn("test");
			Assert.Contains("href=StudyInfo/ShowSubjectTypeFrame.htm", (await b.Get("FrmMenu.aspx")).Html);
			Page frames = await b.Get("StudyInfo/ShowSubjectTypeFrame.htm");
			Assert.Contains("name=\"SysMenuLeft\" src=\"ShowSubjectTypeTree.aspx\"", frames.Html);
			Page tree = await b.Get("StudyInfo/ShowSubjectTypeTree.aspx");
			Assert.Contains("href=\"ShowSubjectList.aspx?ID=" + SubjectType + "\" target=\"SysMenuMain\"", tree.Html);
			Page list = await b.Get("StudyInfo/ShowSubjectList.aspx?ID=" + SubjectType);
			Assert.Contains("FrmShowSubjectInfo.aspx?SubjectID=" + Book, list.Html);
			Page reader = await b.Get("StudyInfo/FrmShowSubjectInfo.aspx?SubjectID=" + Book);
			Assert.Contains("BookTree.aspx?SubjectID=" + Book, reader.Html);
			Assert.Contains("name=\"BookmainFrame\"", reader.Html);
			Page chapters = await b.Get("StudyInfo/BookTree.aspx?SubjectID=" + Book);
			int section = Db.Int("select id from bookitem where itemname='1.1 计算机的组成'");
			// In the tree's HTML the ampersand in the link is encoded as &amp;, while the request
			// in the next step uses a plain &.
			Assert.Contains("BookDoc.aspx?SubjectID=" + Book + "&amp;ID=" + section, chapters.Html);
			Page doc = await b.Get("StudyInfo/BookDoc.aspx?SubjectID=" + Book + "&ID=" + section);
			Assert.Contains("第一章 计算机概述→1.1 计算机的组成", doc.Html);
			Assert.Contains("运算器、控制器", doc.Html);
			// ID=0 asks for the document with no section chosen, and the check expects the
			// textbook's introduction text there.
			Assert.Contains("计算机应用基础简介", (await b.Get("StudyInfo/BookDoc.aspx?SubjectID=" + Book + "&ID=0")).Html);
		}

		[Fact]
		public async Task ExamineeWatchesCourseware()
		{
			// This is the same seeded courseware whose file name the next test changes and then
			// restores.
			int lession = Db.Int("select id from lessioninfo where lessionname='计算机入门视频'");
			Browser b = await Browser.LoggedIn("test");
			Assert.Contains("href=StudyInfo/ShowLessionTypeFrame.htm", (await b.Get("FrmMenu.aspx")).Html);
			Assert.Contains("ShowLessionList.aspx?ID=" + LessionType, (await b.Get("StudyInfo/ShowLessionTypeTree.aspx")).Html);
			Page list = await b.Get("StudyInfo/ShowLessionList.aspx?ID=" + LessionType);
			Assert.Contains("FrmShowLessionInfo.aspx?ID=" + lession, list.Html);
			Page info = await b.Get("StudyInfo/FrmShowLessionInfo.aspx?ID=" + lession);
			// With the seeded .wmv file, the info page embeds the FrmShowMD player and links the
			// FrmShowMDAll variant for the same file.
			Assert.Contains("src=\"FrmShowMD.aspx?strName=SampleLession.wmv\"", info.Html);
			Assert.Contains("FrmShowMDAll.aspx?strName=SampleLession.wmv", info.Html);
			Assert.Contains("../PublicFile/SampleLession.wmv", (await b.Get("StudyInfo/FrmShowMD.aspx?strName=SampleLession.wmv")).Html);
			Assert.Contains("../PublicFile/SampleLession.wmv", (await b.Get("StudyInfo/FrmShowMDAll.aspx?strName=SampleLession.wmv")).Html);
			// The names a.rm and a.swf appear in no seeded row. These checks only look for the
			// ../PublicFile path that each player page builds from its strName query value.
			Assert.Contains("../PublicFile/a.rm", (await b.Get("StudyInfo/FrmShowRA.aspx?strName=a.rm")).Html);
			Assert.Contains("../PublicFile/a.swf", (await b.Get("StudyInfo/FrmShowSWAll.aspx?strName=a.swf")).Html);
		}

		[Fact]
		public async Task TheCoursewareFileTypeChoosesThePlayer()
		{
			int lession = Db.Int("select id from lessioninfo where lessionname='计算机入门视频'");
			// The finally block puts back SampleLession.wmv, because ExamineeWatchesCourseware
			// expects that exact file name on this row.
			try
			{
				Browser b = await Browser.LoggedIn("test");
				// Changing only the extension to .rm makes the info page switch its embedded
				// player from FrmShowMD to FrmShowRA.
				Db.Execute("update lessioninfo set lessioncustfile='x.rm' where id=@i", ("i", lession));
				Assert.Contains("src=\"FrmShowRA.aspx?strName=x.rm\"", (await b.Get("StudyInfo/FrmShowLessionInfo.aspx?ID=" + lession)).Html);
				Db.Execute("update lessioninfo set lessioncustfile='x.swf' where id=@i", ("i", lession));
				// The .swf case is checked through the study-mode page FrmShowLessionInfoStudy
				// with PlanID=0, where the player switches to FrmShowSW.
				Assert.Contains("src=\"FrmShowSW.aspx?strName=x.swf\"", (await b.Get("StudyInfo/FrmShowLessionInfoStudy.aspx?DocID=" + lession + "&PlanID=0")).Html);
			}
			finally { Db.Execute("update lessioninfo set lessioncustfile='SampleLession.wmv' where id=@i", ("i", lession)); }
		}

		// ------------------------------------------------------------------ study tasks: time and credit

		private static void ResetStudy() =>
			Db.Execute("update studyuser set counttime=0, lastdate='1900-01-01', loginip='' where usercode='test' and planid=@p;delete from userstudyfen where usercode='test' and formid=@p", ("p", Plan));

		/// <summary>The examinee's study rows and their last study times (the anti-cheat check reads the latest of them).</summary>
		private static string LastDates() =>
			(string)Db.Scalar("select coalesce(string_agg(id || '=' || coalesce(to_char(lastdate, 'YYYY-MM-DD HH24:MI:SS'), ''), ';'), '') from studyuser where usercode='test'");

		/// <summary>
		/// Parses the "id=date;id=date" string built by LastDates and writes each date back. An
		/// empty date becomes NULL through nullif, so a row that had no date ends up with none
		/// again. For example, "7=2000-01-01 00:00:00;9=" restores row 7's timestamp and clears row
		/// 9. Splitting on '=' gives exactly two parts, because the date format contains no '='.
		/// </summary>
		private static void RestoreLastDates(string saved)
		{
			foreach (string pair in saved.Split(';', System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				Db.Execute("update studyuser set lastdate=cast(nullif(@d,'') as timestamp) where id=@i", ("d", kv[1]), ("i", int.Parse(kv[0])));
			}
		}

		[Fact]
		public async Task ExamineeStudiesATaskAndGetsTheCredit()
		{
			// Saves the dates of every one of the examinee's study rows before they are
			// overwritten, so the finally block can restore them.
			string last = LastDates();
			try
			{
				// Moves every row of the user, and not only this plan's row, back to the year
				// 2000, because the anti-cheat check reads the latest date across all of the
				// user's rows.
				Db.Execute("update studyuser set lastdate='2000-01-01' where usercode='test'");
				Browser b = await Browser.LoggedIn("test");
				Assert.Contains("href=StudyInfo/FrmStudyList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				Page list = await b.Get("StudyInfo/FrmStudyList.aspx");
				Assert.Contains("ShowSStudyDocInfo.aspx?PlanID=" + Plan + "&DocID=" + Book, list.Html);
				Page viewer = await b.Get("StudyInfo/ShowSStudyDocInfo.aspx?PlanID=" + Plan + "&DocID=" + Book);
				Assert.Contains("FrmUpdateTime.aspx?PlanID=" + Plan + "&amp;DocID=" + Book + "&amp;TypeID=A", viewer.Html);
				Assert.Contains("FrmShowSubjectStudyInfo.aspx?DocID=" + Book, viewer.Html);
				Assert.Contains("BookTree.aspx?SubjectID=" + Book, (await b.Get("StudyInfo/FrmShowSubjectStudyInfo.aspx?DocID=" + Book)).Html);
				// The 64 stored minutes are what the timer page shows as 1 hour 4 minutes. This
				// value must be written before the page is opened.
				Db.Execute("update studyuser set counttime=64 where usercode='test' and planid=@p", ("p", Plan));   // studied before
				Page timer = await b.Get("StudyInfo/FrmUpdateTime.aspx?PlanID=" + Plan + "&DocID=" + Book + "&TypeID=A");
				Assert.Contains("1小时4分", timer.Html);
				await Task.Delay(61000);   // the page's timer posts the whole minutes the frame has been open; the server takes no more
				// A passedtime of 1 raises the stored total from 64 to 65 minutes. That exceeds
				// the plan's one-hour requirement (30 minutes shows as 50.00% in
				// AdminFollowsAndExportsTheProgress), so a credit row is written.
				Page updated = await b.Post(timer, "update", new Dictionary<string, string> { ["passedtime"] = "1" }, imageButton: false);
				Assert.Contains("1小时5分", updated.Html);
				Assert.Equal(65.0, System.Convert.ToDouble(Db.Scalar("select counttime from studyuser where usercode='test' and planid=@p", ("p", Plan))));
				// The credit of 2 comes from the seeded plan and is recorded as a study ('S') row.
				Assert.Equal(2.0, System.Convert.ToDouble(Db.Scalar("select studyfen from userstudyfen where usercode='test' and formid=@p and examorstudy='S'", ("p", Plan))));
			}
			finally
			{
				// ResetStudy sets this plan's lastdate to 1900. RestoreLastDates must run after
				// it, or that row would keep 1900 instead of its saved value.
				ResetStudy();
				RestoreLastDates(last);
			}
		}

		[Fact]
		public async Task NoCreditBeforeTheRequiredTimeAndNoSecondUpdateWithinTenMinutes()
		{
			string last = LastDates();
			try
			{
				// As in the previous test, all of the user's dates are moved back so the first
				// post passes the ten-minute check.
				Db.Execute("update studyuser set lastdate='2000-01-01' where usercode='test'");
				Browser b = await Browser.LoggedIn("test");
				Db.Execute("update studyuser set counttime=30 where usercode='test' and planid=@p", ("p", Plan));   // studied before
				Page timer = await b.Get("StudyInfo/FrmUpdateTime.aspx?PlanID=" + Plan + "&DocID=" + Book + "&TypeID=A");
				// A passedtime of 0 keeps the total at 30 minutes, which is below the hour the
				// plan requires, so no credit row of any kind exists yet.
				Page updated = await b.Post(timer, "update", new Dictionary<string, string> { ["passedtime"] = "0" }, imageButton: false);
				Assert.Contains("0小时30分", updated.Html);
				Assert.Equal(0, Db.Long("select count(*) from userstudyfen where usercode='test' and formid=@p", ("p", Plan)));
				// The first post set lastdate to the current time, so this immediate second post
				// is refused with the anti-cheat message. Its passedtime of 40 is not added, and
				// the stored total stays at 30.
				Page again = await b.Post(updated, "update", new Dictionary<string, string> { ["passedtime"] = "40" }, imageButton: false);
				Assert.Contains("请认真学习,不要作弊", again.Html);
				Assert.Equal(30.0, System.Convert.ToDouble(Db.Scalar("select counttime from studyuser where usercode='test' and planid=@p", ("p", Plan))));
			}
			finally
			{
				ResetStudy();
				RestoreLastDates(last);
			}
		}

		[Fact]
		public async Task TheCreditIsAwardedOnce()
		{
			string last = LastDates();
			try
			{
				Db.Execute("update studyuser set lastdate='2000-01-01' where usercode='test'");
				// an exam credit of a paper with the plan's number does not stand for the plan's credit
				Db.Execute("insert into userstudyfen (usercode,formid,examstudyname,studyfen,inputdate,examorstudy) values ('test',@p,'同号试卷',1,now(),'E')", ("p", Plan));
				Browser b = await Browser.LoggedIn("test");
				Db.Execute("update studyuser set counttime=60 where usercode='test' and planid=@p", ("p", Plan));   // studied before
				Page timer = await b.Get("StudyInfo/FrmUpdateTime.aspx?PlanID=" + Plan + "&DocID=" + Book + "&TypeID=A");
				// Starting at 60 minutes, this first post meets the requirement, writes the 'S'
				// credit and sets lastdate to the current time.
				await b.Post(timer, "update", new Dictionary<string, string> { ["passedtime"] = "0" }, imageButton: false);
				// Setting this plan's lastdate back one hour lets the second post pass the
				// ten-minute check. Because of that, only the award-once rule can stop a second
				// credit row.
				Db.Execute("update studyuser set lastdate=now() - interval '1 hour' where usercode='test' and planid=@p", ("p", Plan));
				Assert.DoesNotContain("不要作弊", (await b.Post(timer, "update", new Dictionary<string, string> { ["passedtime"] = "0" }, imageButton: false)).Html);
				Assert.Equal(60.0, System.Convert.ToDouble(Db.Scalar("select counttime from studyuser where usercode='test' and planid=@p", ("p", Plan))));
				// Only 'S' rows are counted, so the 'E' row inserted above neither blocks the
				// award nor counts toward the single study credit.
				Assert.Equal(1, Db.Long("select count(*) from userstudyfen where usercode='test' and formid=@p and examorstudy='S'", ("p", Plan)));
			}
			finally
			{
				ResetStudy();
				RestoreLastDates(last);
			}
		}

		// ------------------------------------------------------------------ planning and following tasks

		[Fact]
		public async Task AdminPlansAStudyTaskForTheExaminee()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page plans = await admin.Get("StudyInfo/PlanList.aspx");
				Assert.Contains("EditInfo('" + Plan + "','Y')", plans.Html);
				Page edit = await admin.Get("StudyInfo/EditStudyPlanInfo.aspx?ID=0");
				// Firing the first item of RBLStudyType selects study type A. That postback fills
				// the category list with textbook categories, which is why the textbook category
				// name appears.
				edit = await admin.Event(edit, "RBLStudyType$0", new Dictionary<string, string> { ["RBLStudyType"] = "A", ["txtusername"] = "test", ["txtname"] = "测试考生" });
				Assert.Contains("计算机基础教材", edit.Html);
				Page saved = await admin.Post(edit, "ImgButEdit", new Dictionary<string, string>
				{
					["txtPlanName"] = "测试学习任务", ["txtLongTime"] = "2", ["txtStudyFen"] = "3", ["DDLType"] = SubjectType.ToString(), ["DDLStudyDoc"] = Book.ToString(),
					["txtStartDate"] = "2020-01-01", ["txtEndDate"] = "2099-01-01", ["DDLStartH"] = "08", ["DDLStartM"] = "30", ["DDLEndH"] = "18", ["DDLEndM"] = "45", ["txtusername"] = "test", ["txtname"] = "测试考生"
				});
				Assert.Contains("提交学习计划任务操作成功", saved.Html);
				int id = Db.Int("select id from studyplaninfo where planname='测试学习任务'");
				// The assigned users are stored as a comma-wrapped list, here ",test,".
				Assert.Equal(",test,", Db.Scalar("select studyusercode from studyplaninfo where id=@i", ("i", id)));
				Assert.Equal(1, Db.Long("select count(*) from studyuser where planid=@i and usercode='test'", ("i", id)));
				// Saving also writes one systip row for the examinee that points at this plan
				// through formtable and formid.
				Assert.Equal(1, Db.Long("select count(*) from systip where formtable='StudyPlanInfo' and formid=@i and getnumber='test'", ("i", id)));
				Browser test = await Browser.LoggedIn("test");
				Assert.Contains("ShowSStudyDocInfo.aspx?PlanID=" + id, (await test.Get("StudyInfo/FrmStudyList.aspx")).Html);
				// Reassigning to the all-users value must create a studyuser row for every user
				// whose flag is 'A', which the next query checks by looking for none missing.
				await admin.Post(await admin.Get("StudyInfo/EditStudyPlanInfo.aspx?ID=" + id), "ImgButEdit", new Dictionary<string, string> { ["txtusername"] = "所有人员", ["txtname"] = "所有人员" });
				Assert.Equal(0, Db.Long("select count(*) from userinfo u where flag='A' and not exists(select 1 from studyuser s where s.planid=@i and s.usercode=u.usercode)", ("i", id)));   // every user has the task
				Assert.Equal("2020-01-01 08:30 2099-01-01 18:45", Db.Scalar("select to_char(planstarttime,'YYYY-MM-DD HH24:MI') || ' ' || to_char(planendtime,'YYYY-MM-DD HH24:MI') from studyplaninfo where id=@i", ("i", id)));   // the edit keeps the hours
				// Switching back to "test" alone must remove the other users' rows, so the only
				// usercode left for this plan is "test".
				await admin.Post(await admin.Get("StudyInfo/EditStudyPlanInfo.aspx?ID=" + id), "ImgButEdit", new Dictionary<string, string> { ["txtusername"] = "test", ["txtname"] = "测试考生" });
				Assert.Equal("test", Db.Scalar("select string_agg(usercode, ',' order by usercode) from studyuser where planid=@i", ("i", id)));

				plans = await admin.Get("StudyInfo/PlanList.aspx");
				// NameIn finds the name of the CheckBoxSelect control in the plan's row. Ticking
				// it and firing LBDel deletes the plan together with its studyuser rows.
				await admin.Event(plans, "LBDel", new Dictionary<string, string> { [Page.NameIn(plans.Row("测试学习任务"), "CheckBoxSelect")] = "on" });
				Assert.Equal(0, Db.Long("select count(*) from studyplaninfo where id=@i", ("i", id)));
				Assert.Equal(0, Db.Long("select count(*) from studyuser where planid=@i", ("i", id)));
			}
			finally
			{
				// The systip rows are removed first, because their subquery finds the plan id
				// through studyplaninfo, and that row is deleted last.
				Db.Execute("delete from systip where formtable='StudyPlanInfo' and formid in (select id from studyplaninfo where planname='测试学习任务')");
				Db.Execute("delete from studyuser where planname='测试学习任务'");
				Db.Execute("delete from studyplaninfo where planname='测试学习任务'");
			}
		}

		[Fact]
		public async Task AUserWithoutTextPowersCannotPlanTasks()
		{
			Browser b = await Browser.LoggedIn("test");
			// The user "test" lacks these powers. The list and the edit page both show a refusal,
			// and the edit page renders no ImgButEdit save button.
			Assert.Contains("学习任务管理权限未开放", (await b.Get("StudyInfo/PlanList.aspx")).Html);
			Page edit = await b.Get("StudyInfo/EditStudyPlanInfo.aspx?ID=0");
			Assert.Contains("制定学习计划任务权限未开放", edit.Html);
			Assert.DoesNotContain("name=\"ImgButEdit\"", edit.Html);
		}

		[Fact]
		public async Task AdminFollowsAndExportsTheProgress()
		{
			try
			{
				// Storing 30 minutes against the seeded 60-minute plan gives 50.00%, which the
				// progress row, the CSV and the text export must all show.
				Db.Execute("update studyuser set counttime=30 where usercode='test' and planid=@p", ("p", Plan));
				Browser admin = await Browser.LoggedIn("admin");
				Page progress = await admin.Get("StudyInfo/FrmUserStudying.aspx");
				Assert.Contains("50.00%", progress.Row("计算机应用基础学习"));
				Assert.Contains("BackExcel.aspx?DeptID=0", progress.Html);
				// Posting ImgExp only answers with a script calling ShowExpInfo. The export pages
				// are then fetched directly by department, with DeptID=0.
				Assert.Contains("<script>ShowExpInfo()</script>", (await admin.Post(progress, "ImgExp")).Html);
				Page excel = await admin.Get("StudyInfo/BackExcel.aspx?DeptID=0");
				Assert.Contains("FrmDownLoad.aspx?FileName=StudyingRec.csv", excel.Html);
				Assert.Contains("计算机应用基础学习,50.00%,", await admin.Download("StudyingRec.csv"));   // 30 minutes of a 1-hour task
				Page txt = await admin.Get("StudyInfo/BackTxt.aspx?DeptID=0");
				Assert.Contains("FrmDownLoad.aspx?FileName=StudyingRec.txt", txt.Html);
				Assert.Contains("学习进度：50.00%", await admin.Download("StudyingRec.txt"));
			}
			finally { ResetStudy(); }
		}

		// ------------------------------------------------------------------ categories, textbooks and chapters

		[Fact]
		public async Task AdminAddsAndDeletesATextbookCategory()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page frames = await admin.Get("StudyInfo/SubjectManagTypeFrame.htm");
				Assert.Contains("name=\"SysMenuMain\" src=\"SubjectManagTypeEditInfo.aspx?ID=0\"", frames.Html);
				Page edit = await admin.Get("StudyInfo/SubjectManagTypeEditInfo.aspx?ID=0");
				Page added = await admin.Post(edit, "ImgButAdd", new Dictionary<string, string>
				{ ["txtNewTypeName"] = "测试教材体系", ["DDLNewUPType"] = SubjectType.ToString(), ["txtNBUserCode"] = "所有人员", ["txtNBUserName"] = "所有人员", ["txtNEUserCode"] = "admin", ["txtNEUserName"] = "系统管理员" });
				// After adding, the response reloads the left tree frame, so the new category
				// appears in SubjectManagTypeTree.
				Assert.Contains("window.parent.SysMenuLeft.location.href='SubjectManagTypeTree.aspx'", added.Html);
				int id = Db.Int("select id from typelist where typename='测试教材体系' and flag='SubjectType' and upid=@u", ("u", SubjectType));
				Assert.Contains("SubjectManagTypeEditInfo.aspx?ID=" + id, (await admin.Get("StudyInfo/SubjectManagTypeTree.aspx")).Html);
				Page mine = await admin.Get("StudyInfo/SubjectManagTypeEditInfo.aspx?ID=" + id);
				// On the new category's own page, txtUPTypeName holds its own name, and the child
				// added next posts this id as its parent.
				Assert.Equal("测试教材体系", mine.Fields["txtUPTypeName"]);
				await admin.Post(mine, "ImgButAdd", new Dictionary<string, string>
				{ ["txtNewTypeName"] = "测试下级体系", ["DDLNewUPType"] = id.ToString(), ["txtNBUserCode"] = "所有人员", ["txtNBUserName"] = "所有人员", ["txtNEUserCode"] = "admin", ["txtNEUserName"] = "系统管理员" });
				// Deletion is refused while a child category exists. The child is then removed
				// directly in the database, after which the same delete succeeds.
				Assert.Contains("此教材体系存在下级教材体系,无法删除", (await admin.Post(await admin.Get("StudyInfo/SubjectManagTypeEditInfo.aspx?ID=" + id), "ImgButDel")).Html);
				Assert.Equal(1, Db.Long("select count(*) from typelist where id=@i", ("i", id)));
				Db.Execute("delete from typelist where typename='测试下级体系' and upid=@i", ("i", id));
				await admin.Post(await admin.Get("StudyInfo/SubjectManagTypeEditInfo.aspx?ID=" + id), "ImgButDel");
				Assert.Equal(0, Db.Long("select count(*) from typelist where id=@i", ("i", id)));
			}
			finally { Db.Execute("delete from typelist where typename in ('测试教材体系','测试下级体系')"); }
		}

		[Fact]
		public async Task ACategoryWithTextbooksIsNotDeleted()
		{
			Browser admin = await Browser.LoggedIn("admin");
			Page edit = await admin.Get("StudyInfo/SubjectManagTypeEditInfo.aspx?ID=" + SubjectType);
			Page answer = await admin.Post(edit, "ImgButDel");
			// The seeded category still holds the seeded textbook, so deletion is refused and the
			// row stays.
			Assert.Contains("此教材体系存在教材,无法删除", answer.Html);
			Assert.Equal(1, Db.Long("select count(*) from typelist where id=@i", ("i", SubjectType)));
		}

		[Fact]
		public async Task AdminAddsATextbookAndItsChapters()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Assert.Contains("ManagSubjectList.aspx?ID=" + SubjectType, (await admin.Get("StudyInfo/SubjectTypeTree.aspx")).Html);
				Page list = await admin.Get("StudyInfo/ManagSubjectList.aspx?ID=" + SubjectType);
				Assert.Contains("FrmNewSubject.aspx?ID=" + Book, list.Html);
				Page add = await admin.Get("StudyInfo/FrmNewSubject.aspx?ID=0");
				Page saved = await admin.Post(add, "ImgButEdit", new Dictionary<string, string>
				{ ["txtTitle"] = "测试电子教材", ["DDLType"] = SubjectType.ToString(), ["txtSortInfo"] = "2", ["txtDate"] = "2024-01-01", ["txtDocMemo"] = "测试教材简介" });
				Assert.Contains("保存教材信息操作成功", saved.Html);
				int book = Db.Int("select id from bookinfo where subjectname='测试电子教材' and subjecttypeid=@t", ("t", SubjectType));

				list = await admin.Get("StudyInfo/ManagSubjectList.aspx?ID=" + SubjectType);
				Assert.Contains("FrmManagShowSubject.aspx?SubjectID=" + book, list.Html);
				Page frames = await admin.Get("StudyInfo/FrmManagShowSubject.aspx?SubjectID=" + book);
				Assert.Contains("SubjectShowTypeTree.aspx?SubjectID=" + book, frames.Html);
				Page chapter = await admin.Get("StudyInfo/ManagShowSubjectInfo.aspx?SubjectID=" + book + "&ID=0");
				// ID=0 adds the chapter at the top level, which the following query finds as
				// upid=0.
				Page added = await admin.Post(chapter, "ImgButAdd", new Dictionary<string, string> { ["txtNewItemName"] = "测试第一章", ["txtNewItemContent"] = "测试章节内容" });
				Assert.Contains("增加章节信息成功", added.Html);
				int item = Db.Int("select id from bookitem where subjectid=@b and itemname='测试第一章' and upid=0", ("b", book));
				Assert.Contains("ManagShowSubjectInfo.aspx?SubjectID=" + book + "&amp;ID=" + item, (await admin.Get("StudyInfo/SubjectShowTypeTree.aspx?SubjectID=" + book)).Html);
				chapter = await admin.Get("StudyInfo/ManagShowSubjectInfo.aspx?SubjectID=" + book + "&ID=" + item);
				Assert.Equal("测试第一章", chapter.Fields["txtItemName"]);
				// Only the content field is changed. The reader page BookDoc must then show the
				// new text for that chapter.
				await admin.Post(chapter, "ImgButEdit", new Dictionary<string, string> { ["txtItemContent"] = "改过的章节内容" });
				Assert.Contains("改过的章节内容", (await admin.Get("StudyInfo/BookDoc.aspx?SubjectID=" + book + "&ID=" + item)).Html);
				// a textbook that has chapters is not deleted
				list = await admin.Get("StudyInfo/ManagSubjectList.aspx?ID=" + SubjectType);
				// PostBackTargets lists the postback targets inside the row whose link carries the
				// new book's id. The first one containing LBDel is that row's delete link.
				Page refused = await admin.Event(list, Page.PostBackTargets(list.Row("FrmNewSubject.aspx?ID=" + book)).First(t => t.Contains("LBDel")));
				Assert.Contains("此教材中存在章节或题库信息,无法删除", refused.Html);
				Assert.Equal(1, Db.Long("select count(*) from bookinfo where id=@i", ("i", book)));
			}
			finally
			{
				// Chapters are deleted before the book, because their subquery finds the book id
				// by name.
				Db.Execute("delete from bookitem where subjectid in (select id from bookinfo where subjectname='测试电子教材')");
				Db.Execute("delete from bookinfo where subjectname='测试电子教材'");
			}
		}

		[Fact]
		public async Task ATextbookUsedByATaskIsNotDeleted()
		{
			Browser admin = await Browser.LoggedIn("admin");
			Page list = await admin.Get("StudyInfo/ManagSubjectList.aspx?ID=" + SubjectType);
			// The seeded textbook is referenced by the seeded plan, so deleting it is refused even
			// though the refusal path differs from the chapter case.
			Page answer = await admin.Event(list, Page.PostBackTargets(list.Row("FrmNewSubject.aspx?ID=" + Book)).First(t => t.Contains("LBDel")));
			Assert.Contains("此电子教材学习任务中有引用,无法删除", answer.Html);
			Assert.Equal(1, Db.Long("select count(*) from bookinfo where id=@i", ("i", Book)));
		}

		// ------------------------------------------------------------------ courseware categories and courseware

		[Fact]
		public async Task AdminAddsAndDeletesACoursewareCategory()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Assert.Contains("LessionManagTypeEditInfo.aspx?ID=" + LessionType, (await admin.Get("StudyInfo/LessionManagTypeTree.aspx")).Html);
				Page edit = await admin.Get("StudyInfo/LessionManagTypeEditInfo.aspx?ID=0");
				Page added = await admin.Post(edit, "ImgButAdd", new Dictionary<string, string>
				{ ["txtNewTypeName"] = "测试课件体系", ["txtNBUserCode"] = "所有人员", ["txtNBUserName"] = "所有人员", ["txtNEUserCode"] = "admin", ["txtNEUserName"] = "系统管理员" });
				Assert.Contains("LessionManagTypeTree.aspx", added.Html);
				int id = Db.Int("select id from typelist where typename='测试课件体系' and flag='LessionType'");
				// The browse user list is stored comma-wrapped, like studyusercode on plans.
				Assert.Equal(",所有人员,", Db.Scalar("select browusercode from typelist where id=@i", ("i", id)));
				Page mine = await admin.Get("StudyInfo/LessionManagTypeEditInfo.aspx?ID=" + id);
				// The new category holds no courseware, so this delete goes through and the row
				// disappears.
				await admin.Post(mine, "ImgButDel");
				Assert.Equal(0, Db.Long("select count(*) from typelist where id=@i", ("i", id)));
			}
			finally { Db.Execute("delete from typelist where typename='测试课件体系'"); }
		}

		[Fact]
		public async Task AdminUploadsCourseware()
		{
			// SITE_DIR is optional. When it is unset, the file-existence check and the file
			// cleanup are both skipped.
			string site = System.Environment.GetEnvironmentVariable("SITE_DIR");
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Assert.Contains("ManagLessionList.aspx?ID=" + LessionType, (await admin.Get("StudyInfo/LessionTypeTree.aspx")).Html);
				Page list = await admin.Get("StudyInfo/ManagLessionList.aspx?ID=" + LessionType);
				Assert.Contains("计算机入门视频", list.Html);
				Assert.Contains("FrmNewLession.aspx?ID=0", list.Html);
				Page add = await admin.Get("StudyInfo/FrmNewLession.aspx?ID=0");
				// The add page's address carries an UploadID parameter, and the multipart upload
				// is posted from this page.
				Assert.Contains("UploadID=", add.Url);
				string answer = await admin.Upload(add, "ImgButEdit", new Dictionary<string, string>
				{ ["txtLessionName"] = "测试课件", ["DDLType"] = LessionType.ToString(), ["txtSortInfo"] = "2" }, ("File1", "kejian.wmv", "视频"));
				Assert.Contains("保存课件信息操作成功", answer);
				string file = Db.Scalar("select lessioncustfile from lessioninfo where lessionname='测试课件' and lessiontypeid=@t", ("t", LessionType)).ToString();
				// The stored file name starts with the uploader's code and keeps the .wmv
				// extension, while lessionloadfile keeps the name the client sent.
				Assert.StartsWith("admin", file);
				Assert.EndsWith(".wmv", file);
				Assert.Equal("kejian.wmv", Db.Scalar("select lessionloadfile from lessioninfo where lessionname='测试课件'"));
				if (site != null) Assert.True(System.IO.File.Exists(System.IO.Path.Combine(site, "PublicFile", file)));
				Assert.Contains("测试课件", (await admin.Get("StudyInfo/ManagLessionList.aspx?ID=" + LessionType)).Html);
			}
			finally
			{
				if (site != null)
					foreach (var f in System.IO.Directory.GetFiles(System.IO.Path.Combine(site, "PublicFile"), "admin*.wmv")) System.IO.File.Delete(f);
				Db.Execute("delete from lessioninfo where lessionname='测试课件'");
			}
		}

		[Fact]
		public async Task AForbiddenCoursewareFileIsRefused()
		{
			Browser admin = await Browser.LoggedIn("admin");
			Page add = await admin.Get("StudyInfo/FrmNewLession.aspx?ID=0");
			string answer = await admin.Upload(add, "ImgButEdit", new Dictionary<string, string>
			{ ["txtLessionName"] = "测试非法课件", ["DDLType"] = LessionType.ToString(), ["txtSortInfo"] = "2" }, ("File1", "kejian.exe", "x"));
			// An .exe upload is refused with the invalid-file message, and no lessioninfo row is
			// created for it.
			Assert.Contains("电子课件文件非法,无法上传", answer);
			Assert.Equal(0, Db.Long("select count(*) from lessioninfo where lessionname='测试非法课件'"));
		}
	}
}
