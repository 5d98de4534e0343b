/*
 * Drives the OnLineInter pages end to end (news, forum, surveys, polls, recommendations and the
 * picker) through Browser sessions logged in as test, admin or stu01. Each fact loads pages, posts
 * their forms or postback events, and checks both the returned HTML and the rows that SQL queries
 * read back afterwards. The facts rely on seeded rows found by fixed titles and on those accounts
 * having different rights. Facts that change seeded rows save the fields first and write them back
 * in finally, and facts that add rows delete them by title in finally, so later facts see the seed
 * data whatever the outcome. The Choice helper turns a visible list label into the posted name and
 * value, so answers can be chosen by their text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>OnLineInter: news, forum, surveys, polls, online recommendations and the user picker.</summary>
	public class InterTests
	{
		/// <summary>The form name and value of the check box or radio button labelled text (a CheckBoxList or RadioButtonList item).</summary>
		private static (string name, string value) Choice(string html, string text)
		{
			// The input tag must carry name before value, and its label must follow right after it
			// with only whitespace between; [^>]* keeps each part inside one tag, and Regex.Escape
			// makes the label text match literally. For example, <input type="radio" name="RBL$0"
			// value="1" /><label for="a">满意</label> yields ("RBL$0", "1").
			Match m = Regex.Match(html, "<input[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"[^>]*/?>\\s*<label[^>]*>" + Regex.Escape(text) + "</label>");
			// Fails here with the missing label in the message, rather than later with an empty
			// name.
			Assert.True(m.Success, "no choice " + text);
			return (m.Groups[1].Value, m.Groups[2].Value);
		}

		// ------------------------------------------------------------------ news

		[Fact]
		public async Task ExamineeReadsNewsAndComments()
		{
			// Looks up the seeded news by title; the read counters are saved so finally can put
			// them back after the page visits.
			int id = Db.Int("select id from newsinfo where titleinfo='关于开展计算机基础知识学习的通知'");
			object readUser = Db.Scalar("select readuser from newsinfo where id=@i", ("i", id)), browNum = Db.Scalar("select brownum from newsinfo where id=@i", ("i", id));
			try
			{
				Browser b = await Browser.LoggedIn("test");
				// The examinee's menu must link to the news list.
				Assert.Contains("href=OnLineInter/NewsInfoList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				Page list = await b.Get("OnLineInter/NewsInfoList.aspx");
				// The list opens news through a script call and window.open instead of a plain
				// link, so both the call with this id and the target page are checked.
				Assert.Contains("ShowNewsInfo('" + id + "')", list.Html);
				Assert.Contains("window.open('ShowNewsInfo.aspx?ID='", list.Html);
				Page news = await b.Get("OnLineInter/ShowNewsInfo.aspx?ID=" + id);
				Assert.Contains("请各位学员按时完成", news.Html);
				// Posts the news page's own form through ImgButSend with the comment box filled.
				Page sent = await b.Post(news, "ImgButSend", new Dictionary<string, string> { ["txtNewsForum"] = "测试评论一则" });
				Assert.Contains("测试评论一则", sent.Html);
				// The comment is stored under the display name of account test, the same name the
				// picker shows for it.
				Assert.Equal(1, Db.Long("select count(*) from newsforum where newsid=@i and contentinfo='测试评论一则' and inputuser='测试考生'", ("i", id)));
			}
			finally
			{
				// Removes every comment on this news, so facts counting its comments start from
				// zero.
				Db.Execute("delete from newsforum where newsid=@i", ("i", id));
				Db.Execute("update newsinfo set brownum=@b, readuser=@r where id=@i", ("b", browNum), ("r", readUser), ("i", id));
			}
		}

		/// <summary>
		/// A whitespace-only comment must be refused and must write nothing.
		/// </summary>
		[Fact]
		public async Task AnEmptyCommentIsRefused()
		{
			int id = Db.Int("select id from newsinfo where titleinfo='关于开展计算机基础知识学习的通知'");
			object readUser = Db.Scalar("select readuser from newsinfo where id=@i", ("i", id)), browNum = Db.Scalar("select brownum from newsinfo where id=@i", ("i", id));
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page news = await b.Get("OnLineInter/ShowNewsInfo.aspx?ID=" + id);
				Page sent = await b.Post(news, "ImgButSend", new Dictionary<string, string> { ["txtNewsForum"] = " " });
				Assert.Contains("请输入评论信息", sent.Html);
				// Counts all comments on the news, so this holds only while the seed has none for
				// it and the other fact cleans up its own.
				Assert.Equal(0, Db.Long("select count(*) from newsforum where newsid=@i", ("i", id)));
			}
			finally { Db.Execute("update newsinfo set brownum=@b, readuser=@r where id=@i", ("b", browNum), ("r", readUser), ("i", id)); }
		}

		[Fact]
		public async Task NewsForOthersIsNotListedToTheExaminee()
		{
			// Adds a checked news whose reader code list holds only admin, in the same
			// leading-comma form the publish fact later reads back.
			Db.Execute("insert into newsinfo (titleinfo,contentinfo,flag,inputuser,ischeck,istop,brownum,browusername,browusercode) values ('仅管理员可见的通知','x','N','系统管理员','Y','N',0,',系统管理员',',admin')");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				// The examinee's list must not show news that is not addressed to them, while the
				// admin's list does.
				Assert.DoesNotContain("仅管理员可见的通知", (await b.Get("OnLineInter/NewsInfoList.aspx")).Html);
				Browser admin = await Browser.LoggedIn("admin");
				Assert.Contains("仅管理员可见的通知", (await admin.Get("OnLineInter/NewsInfoList.aspx")).Html);
			}
			finally { Db.Execute("delete from newsinfo where titleinfo='仅管理员可见的通知'"); }
		}

		[Fact]
		public async Task AdminPublishesNewsWithAnAttachmentAndApprovesIt()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page list = await admin.Get("OnLineInter/NewsInfoList.aspx");
				// ID=0 on the add page means a new item.
				Assert.Contains("href=\"AddNewsInfo.aspx?ID=0\"", list.Html);
				Page add = await admin.Get("OnLineInter/AddNewsInfo.aspx?ID=0");
				var fields = new Dictionary<string, string>
				{
					["txtTitle"] = "测试新闻待审核", ["txtNewsContent"] = "测试新闻内容", ["txtusername"] = "test", ["txtname"] = "测试考生",
					["RBLCheck"] = "N", ["RBLFlag"] = "Y", ["RBLIsTop"] = "Y"
				};
				// An .xml attachment is refused with the illegal-attachment message.
				Assert.Contains("附件文件非法,无法上传", await admin.Upload(add, "ImgButDefault", fields, ("File1", "fujian.xml", "<x/>")));
				// refused for want of a title, the page keeps the readers picked, and sent again with a title goes to them
				Page noTitle = await admin.Post(add, "ImgButDefault", new Dictionary<string, string>(fields) { ["txtTitle"] = "" });
				// The missing title is reported.
				Assert.Contains("请输入新闻公告标题", noTitle.Html);
				// Sends the refused page again, now giving only the title and a .txt file; every
				// other field carries the value that page returned.
				string answer = await admin.Upload(noTitle, "ImgButDefault", new Dictionary<string, string> { ["txtTitle"] = "测试新闻待审核" }, ("File1", "fujian.txt", "附件内容"));
				Assert.Contains("提交新闻公告信息成功", answer);
				int id = Db.Int("select id from newsinfo where titleinfo='测试新闻待审核'");
				// RBLCheck N leaves the news unapproved and RBLIsTop Y pins it.
				Assert.Equal("N", Db.Scalar("select ischeck from newsinfo where id=@i", ("i", id)));
				Assert.Equal("Y", Db.Scalar("select istop from newsinfo where id=@i", ("i", id)));
				// The reader code "test" is stored with a leading comma.
				Assert.Equal(",test", Db.Scalar("select browusercode from newsinfo where id=@i", ("i", id)));
				Assert.EndsWith(".txt", Db.Scalar("select filename from newsinfo where id=@i", ("i", id)).ToString());
				// Unapproved news leaves a pending-task row that points at the approval page.
				Assert.Equal("OnLineInter/ManagNews.aspx", Db.Scalar("select infourl from systip where formtable='NewsInfo' and formid=@i", ("i", id)));

				Browser test = await Browser.LoggedIn("test");
				// Until approved, the news stays hidden even from its own reader.
				Assert.DoesNotContain("测试新闻待审核", (await test.Get("OnLineInter/NewsInfoList.aspx")).Html);

				Page audit = await admin.Get("OnLineInter/ManagNews.aspx");
				// Fires the first postback target in this news's row on the approval grid, which
				// the next checks show to be the approve action.
				Page done = await admin.Event(audit, Page.PostBackTargets(audit.Row("测试新闻待审核"))[0]);
				Assert.Contains("审核新闻公告信息成功", done.Html);
				Assert.Equal("Y", Db.Scalar("select ischeck from newsinfo where id=@i", ("i", id)));
				// Approval removes the pending-task row.
				Assert.Equal(0, Db.Long("select count(*) from systip where formtable='NewsInfo' and formid=@i", ("i", id)));
				Assert.Contains("测试新闻待审核", (await test.Get("OnLineInter/NewsInfoList.aspx")).Html);
				// The stored attachment shows as a download link to the reader.
				Assert.Contains("FrmDownLoad.aspx?FileName=", (await test.Get("OnLineInter/ShowNewsInfo.aspx?ID=" + id)).Html);

				// the author unpins it, then deletes it again, with its attachment
				Page edit = await admin.Get("OnLineInter/AddNewsInfo.aspx?ID=" + id);
				// The edit page comes back filled from the stored row.
				Assert.Equal("测试新闻待审核", edit.Fields["txtTitle"]);
				Assert.Equal("Y", edit.Fields["RBLIsTop"]);
				// An empty File1 part keeps the multipart form complete without sending a new
				// file.
				await admin.Upload(edit, "ImgButDefault", new Dictionary<string, string> { ["RBLIsTop"] = "N" }, ("File1", "", ""));
				Assert.Equal("N", Db.Scalar("select istop from newsinfo where id=@i", ("i", id)));
				// ImgButDel is posted from the same edit page that was loaded before the save.
				Assert.Contains("删除新闻公告信息成功", (await admin.Post(edit, "ImgButDel")).Html);
				Assert.Equal(0, Db.Long("select count(*) from newsinfo where id=@i", ("i", id)));
			}
			finally
			{
				// Pending-task rows go first, because their subquery finds the news ids by title.
				Db.Execute("delete from systip where formtable='NewsInfo' and formid in (select id from newsinfo where titleinfo='测试新闻待审核')");
				Db.Execute("delete from newsinfo where titleinfo='测试新闻待审核'");
				// Removes log rows naming the test news.
				Db.Execute("delete from sysloginfo where logdisp like '%测试新闻待审核%'");
			}
		}

		/// <summary>
		/// Account test lacks the add-news right: the page shows the refusal and renders no save
		/// button, and the approval page refuses too.
		/// </summary>
		[Fact]
		public async Task AUserWithoutAddNewsCannotPublish()
		{
			Browser b = await Browser.LoggedIn("test");
			Page add = await b.Get("OnLineInter/AddNewsInfo.aspx?ID=0");
			Assert.Contains("添加新闻管理权限未开放", add.Html);
			Assert.DoesNotContain("name=\"ImgButDefault\"", add.Html);
			Assert.Contains("新闻审核权限未开放", (await b.Get("OnLineInter/ManagNews.aspx")).Html);
		}

		// ------------------------------------------------------------------ forum

		[Fact]
		public async Task ExamineePostsATopicRepliesEditsAndDeletesIt()
		{
			// All forum facts work in the seeded board found by this name.
			int type = Db.Int("select id from forumtype where typename='学习交流'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Assert.Contains("href=OnLineInter/ForumInfoList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				Assert.Contains("ListForumInfo.aspx?TypeID=" + type, (await b.Get("OnLineInter/ForumInfoList.aspx")).Html);
				Page board = await b.Get("OnLineInter/ListForumInfo.aspx?TypeID=" + type);
				Assert.Contains("AddForumInfo('" + type + "')", board.Html);
				// AddForumInfo takes the board id as its ID.
				Page add = await b.Get("OnLineInter/AddForumInfo.aspx?ID=" + type);
				Page added = await b.Post(add, "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "测试主题", ["txtContent"] = "测试主题内容" });
				// After saving, the popup reloads the page that opened it.
				Assert.Contains("window.opener.location.reload()", added.Html);
				// upid=0 marks a top-level topic; replies carry the topic id in upid.
				int topic = Db.Int("select id from forumlist where titleinfo='测试主题' and typeid=@t and upid=0 and inputuser='测试考生'", ("t", type));

				board = await b.Get("OnLineInter/ListForumInfo.aspx?TypeID=" + type);
				Assert.Contains("ShowForumInfo.aspx?UPID=" + type + "&ID=" + topic, board.Html);
				Page show = await b.Get("OnLineInter/ShowForumInfo.aspx?UPID=" + type + "&ID=" + topic);
				Assert.Contains("测试主题内容", show.Html);
				Db.Execute("update forumlist set updatetime='2000-01-01' where id=@t", ("t", topic));   // an old topic, listed below the others
				// Posts a reply from the topic page, which should lift the old topic back above
				// the seeded welcome topic on the board.
				show = await b.Post(show, "ImgButAdd", new Dictionary<string, string> { ["txtRestoreTitle"] = "测试回复", ["txtRestoreContent"] = "测试回复内容" });
				int reply = Db.Int("select id from forumlist where upid=@t and titleinfo='测试回复'", ("t", topic));
				board = await b.Get("OnLineInter/ListForumInfo.aspx?TypeID=" + type);
				// Both titles sit on the board page, so their order gives the listing order.
				Assert.True(board.Html.IndexOf("测试主题") < board.Html.IndexOf("欢迎来到学习交流版块"), "the replied topic is not listed first");

				// edit one's own reply: the grid's edit link fills the form, the add button saves it
				Page edit = await b.Event(show, Page.PostBackTargets(show.Row("测试回复内容")).First(t => t.Contains("LBEditChild")));
				Assert.Equal("测试回复", edit.Fields["txtRestoreTitle"]);
				// The same add button now saves over the reply, which the next check reads by the
				// reply's own id.
				await b.Post(edit, "ImgButAdd", new Dictionary<string, string> { ["txtRestoreTitle"] = "测试回复改", ["txtRestoreContent"] = "改过的回复" });
				Assert.Equal("改过的回复", Db.Scalar("select contentinfo from forumlist where id=@i", ("i", reply)));

				// The author of a reply gets its delete link.
				Assert.Contains("DelForumInfo.aspx?TypeID=" + type + "&ID=" + reply, (await b.Get("OnLineInter/ShowForumInfo.aspx?UPID=" + type + "&ID=" + topic)).Html);
				// Deleting by GET on the topic's id must also take its replies, so rows with the
				// topic id or with it as upid are counted together.
				Assert.Contains("删除信息成功", (await b.Get("OnLineInter/DelForumInfo.aspx?TypeID=" + type + "&ID=" + topic)).Html);
				Assert.Equal(0, Db.Long("select count(*) from forumlist where id=@a or upid=@a", ("a", topic)));
			}
			finally { Db.Execute("delete from forumlist where titleinfo like '测试%'"); }
		}

		/// <summary>
		/// Viewing a topic should give no edit, delete or set-top controls to a non-author, while
		/// the admin gets delete and set-top; readnum is saved because the visits may change it.
		/// </summary>
		[Fact]
		public async Task OnlyTheAuthorGetsEditAndDeleteLinks()
		{
			int type = Db.Int("select id from forumtype where typename='学习交流'");
			int topic = Db.Int("select id from forumlist where titleinfo='欢迎来到学习交流版块'");
			int read = Db.Int("select readnum from forumlist where id=@i", ("i", topic));
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page show = await b.Get("OnLineInter/ShowForumInfo.aspx?UPID=" + type + "&ID=" + topic);
				Assert.Contains("欢迎大家在这里交流学习心得", show.Html);
				Assert.DoesNotContain("DelForumInfo.aspx", show.Html);
				Assert.DoesNotContain("LBEditMain", show.Html);
				Assert.DoesNotContain("name=\"ImgButSetTop\"", show.Html);
				Browser admin = await Browser.LoggedIn("admin");
				show = await admin.Get("OnLineInter/ShowForumInfo.aspx?UPID=" + type + "&ID=" + topic);
				Assert.Contains("DelForumInfo.aspx?TypeID=" + type + "&ID=" + topic, show.Html);
				Assert.Contains("name=\"ImgButSetTop\"", show.Html);
			}
			finally { Db.Execute("update forumlist set readnum=@r where id=@i", ("r", read), ("i", topic)); }
		}

		/// <summary>
		/// Admin creates a board with test as moderator, the moderator sees it, a third account is
		/// refused deletion, and the admin deletes it.
		/// </summary>
		[Fact]
		public async Task AdminCreatesABoardWithAModeratorAndDeletesIt()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page types = await admin.Get("OnLineInter/ForumType.aspx");
				// The board list opens new boards through EditTypeInfo with ID 0.
				Assert.Contains("EditTypeInfo('0','Y')", types.Html);
				Assert.Contains("window.open('EditType.aspx?ID='", types.Html);
				Page edit = await admin.Get("OnLineInter/EditType.aspx?ID=0");
				Page saved = await admin.Post(edit, "ImgButAdd", new Dictionary<string, string>
				{ ["txtTypeName"] = "测试版块", ["txtTypeInfo"] = "测试版块说明", ["txtmusername"] = "test", ["txtmname"] = "测试考生", ["RBLIsAnony"] = "N" });
				Assert.Contains("window.opener.location.reload()", saved.Html);
				// The board stores the moderator's account code, not the display name.
				int id = Db.Int("select id from forumtype where typename='测试版块' and manager='test'");
				// The forum list shows the moderator's display name.
				Assert.Contains("测试考生", (await admin.Get("OnLineInter/ForumInfoList.aspx")).Html);
				// the moderator sees the board in the board administration list
				Browser test = await Browser.LoggedIn("test");
				// The moderator sees the new board in the board administration list.
				Assert.Contains("EditTypeInfo('" + id + "','Y')", (await test.Get("OnLineInter/ForumType.aspx")).Html);

				edit = await admin.Get("OnLineInter/EditType.aspx?ID=" + id);
				// the moderator may edit it; a user who is neither its moderator nor a forum administrator can't delete it
				Assert.Equal("测试版块", (await test.Get("OnLineInter/EditType.aspx?ID=" + id)).Fields["txtTypeName"]);
				// stu01 posts the form loaded by the admin's session, so the refusal comes from
				// the poster's rights and not from the page's contents.
				Assert.Contains("论坛版块管理权限未开放", (await (await Browser.LoggedIn("stu01")).Post(edit, "ImgButDel")).Html);
				// The refused delete leaves the board in place.
				Assert.Equal(1, Db.Long("select count(*) from forumtype where id=@i", ("i", id)));
				Assert.Equal("测试版块", edit.Fields["txtTypeName"]);
				Assert.Equal("test", edit.Fields["txtmusername"]);
				// The same form posted by the admin deletes it.
				await admin.Post(edit, "ImgButDel");
				Assert.Equal(0, Db.Long("select count(*) from forumtype where id=@i", ("i", id)));
			}
			finally { Db.Execute("delete from forumtype where typename='测试版块'"); }
		}

		/// <summary>
		/// Saving a board with empty moderator fields is refused and no row is written.
		/// </summary>
		[Fact]
		public async Task ABoardNeedsAModerator()
		{
			Browser admin = await Browser.LoggedIn("admin");
			Page edit = await admin.Get("OnLineInter/EditType.aspx?ID=0");
			Page saved = await admin.Post(edit, "ImgButAdd", new Dictionary<string, string> { ["txtTypeName"] = "测试无版主版块", ["txtmusername"] = "", ["txtmname"] = "" });
			Assert.Contains("请选择版块版主", saved.Html);
			Assert.Equal(0, Db.Long("select count(*) from forumtype where typename='测试无版主版块'"));
		}

		// ------------------------------------------------------------------ surveys

		[Fact]
		public async Task ExamineeAnswersASurveyAndSeesTheResult()
		{
			// The survey facts use this seeded survey, whose answer rows are all removed in
			// finally.
			int dc = Db.Int("select id from onlinedc where titleinfo='学习系统使用情况调查'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Assert.Contains("href=OnLineInter/FrmDCUserList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				Page list = await b.Get("OnLineInter/FrmDCUserList.aspx");
				Assert.Contains("LookQuestInfo('" + dc + "')", list.Html);
				Page quest = await b.Get("OnLineInter/LookQuestInfo.aspx?ID=" + dc);
				// One radio item and one check box item are chosen by their labels.
				var radio = Choice(quest.Html, "满意");
				var check = Choice(quest.Html, "电子教材");
				Page result = await b.Post(quest, "ImgButAdd", new Dictionary<string, string> { [radio.name] = radio.value, [check.name] = check.value });
				// A successful vote ends on the result page.
				Assert.Contains("LookResult.aspx", result.Url);
				// One vote at 100.00% holds only when no other answers exist for this survey.
				Assert.Contains("满意&nbsp;&nbsp;<font color=red>(共:1票 占100.00%)", result.Html);
				// One answer row is stored for each item answered.
				Assert.Equal(2, Db.Long("select count(*) from dcuser where dcid=@d and chooseusercode='test'", ("d", dc)));
				// The answer of the highest-id item is stored with a trailing '#'.
				Assert.Equal("1#", Db.Scalar("select choosevalue from dcuser where dcid=@d and chooseusercode='test' and itemid=(select max(id) from dcitem where dcid=@d)", ("d", dc)));
				// a second vote is refused
				Page again = await b.Post(quest, "ImgButAdd", new Dictionary<string, string> { [radio.name] = radio.value, [check.name] = check.value });
				Assert.Contains("您已经投票，无法再进行投票", again.Html);
				Assert.Equal(2, Db.Long("select count(*) from dcuser where dcid=@d", ("d", dc)));
			}
			finally { Db.Execute("delete from dcuser where dcid=@d", ("d", dc)); }
		}

		[Fact]
		public async Task ASurveyWithAnUnansweredItemIsRefused()
		{
			int dc = Db.Int("select id from onlinedc where titleinfo='学习系统使用情况调查'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page quest = await b.Get("OnLineInter/LookQuestInfo.aspx?ID=" + dc);
				// Answers only the field whose name holds RBLAData, leaving the other item empty.
				Page answer = await b.Post(quest, "ImgButAdd", new Dictionary<string, string> { [Page.NameIn(quest.Html, "RBLAData")] = "0" });
				Assert.Contains("投票选项有未选择项", answer.Html);
				Assert.Equal(0, Db.Long("select count(*) from dcuser where dcid=@d", ("d", dc)));
			}
			finally { Db.Execute("delete from dcuser where dcid=@d", ("d", dc)); }
		}

		[Fact]
		public async Task AdminCreatesASurveySetsItsItemsStartsAndDeletesIt()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page manage = await admin.Get("OnLineInter/FrmOnlineDCMList.aspx");
				// New surveys open through EditPollInfo with ID 0.
				Assert.Contains("EditPollInfo('0','Y')", manage.Html);
				Page add = await admin.Get("OnLineInter/NewQuestInfo.aspx?ID=0");
				// refused for want of an end date, the page keeps the members picked, and sent again with a date goes to them
				Page noDate = await admin.Post(add, "ImgButAdd", new Dictionary<string, string>
				{ ["txtTitleInfo"] = "测试调查", ["txtEndDate"] = "", ["txtusername"] = "test", ["txtname"] = "测试考生" });
				Assert.Contains("请输入结束日期", noDate.Html);
				// Posts the refused page again with the title and an end date.
				Page saved = await admin.Post(noDate, "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "测试调查", ["txtEndDate"] = "2099-01-01" });
				Assert.Contains("提交在线调查操作成功", saved.Html);
				// A new survey is stored with status A.
				int id = Db.Int("select id from onlinedc where titleinfo='测试调查' and status='A'");
				// Member codes are stored wrapped in commas on both sides, unlike the news reader
				// codes.
				Assert.Equal(",test,", Db.Scalar("select dcusercode from onlinedc where id=@i", ("i", id)));

				manage = await admin.Get("OnLineInter/FrmOnlineDCMList.aspx");
				Assert.Contains("EditItemInfo('" + id + "')", manage.Html);
				Page items = await admin.Get("OnLineInter/FrmEditItemInfo.aspx?ID=" + id);
				// Each <P> paragraph is one item: title, // options split by #, // a type word,
				// then 。。; the line ending 单 is stored with issing N and the one ending 多 with Y.
				Page set = await admin.Post(items, "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "<P>测试题目//甲#乙#丙//单。。</P><P>测试多选//子#丑//多。。</P>" });
				Assert.Contains("批量添加调查选项操作成功", set.Html);
				Assert.Equal("N", Db.Scalar("select issing from dcitem where dcid=@i and itemtitle='测试题目'", ("i", id)));
				Assert.Equal("Y", Db.Scalar("select issing from dcitem where dcid=@i and itemtitle='测试多选'", ("i", id)));
				// A third part of 可 is rejected with the item title named in the message.
				Page bad = await admin.Post(await admin.Get("OnLineInter/FrmEditItemInfo.aspx?ID=" + id), "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "<P>测试题目//甲#乙//可。。</P>" });
				Assert.Contains("测试题目格式不正确", bad.Html);
				Assert.Equal(2, Db.Long("select count(*) from dcitem where dcid=@i", ("i", id)));   // a refused line keeps the items

				manage = await admin.Get("OnLineInter/FrmOnlineDCMList.aspx");
				// Fires LBStart in the survey's row; starting moves status from A to B.
				await admin.Event(manage, Page.PostBackTargets(manage.Row("测试调查")).First(t => t.Contains("LBStart")));
				Assert.Equal("B", Db.Scalar("select status from onlinedc where id=@i", ("i", id)));
				// Once started, the survey is listed to its member.
				Assert.Contains("LookQuestInfo('" + id + "')", (await (await Browser.LoggedIn("test")).Get("OnLineInter/FrmDCUserList.aspx")).Html);

				manage = await admin.Get("OnLineInter/FrmOnlineDCMList.aspx");
				// Ticks the survey's row check box and fires LBDel; the survey and its items must
				// both go.
				await admin.Event(manage, "LBDel", new Dictionary<string, string> { [Page.NameIn(manage.Row("测试调查"), "CheckBoxSelect")] = "on" });
				Assert.Equal(0, Db.Long("select count(*) from onlinedc where id=@i", ("i", id)));
				Assert.Equal(0, Db.Long("select count(*) from dcitem where dcid=@i", ("i", id)));
			}
			finally
			{
				// Items are deleted before their survey, because the subquery finds them through
				// the survey title.
				Db.Execute("delete from dcitem where dcid in (select id from onlinedc where titleinfo='测试调查')");
				Db.Execute("delete from onlinedc where titleinfo='测试调查'");
				// Removes the log entry written by the delete.
				Db.Execute("delete from sysloginfo where logdisp='删除在线调查信息！'");
			}
		}

		[Fact]
		public async Task ASurveyWithoutItemsCannotStartAndBadItemLinesAreRefused()
		{
			// Inserts a not-yet-started survey for all users that has no items.
			Db.Execute("insert into onlinedc (status,endtime,titleinfo,creatuser,dcusercode,dcusername,isanyuser,islook,isip) values ('A','2099-01-01','测试空调查','系统管理员',',所有人员,',',所有人员,','N','Y','N')");
			try
			{
				int id = Db.Int("select id from onlinedc where titleinfo='测试空调查'");
				Browser admin = await Browser.LoggedIn("admin");
				Page items = await admin.Get("OnLineInter/FrmEditItemInfo.aspx?ID=" + id);
				// A rejected item line must leave the survey empty.
				Page bad = await admin.Post(items, "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "<P>测试题目//甲#乙//可。。</P>" });
				Assert.Contains("测试题目格式不正确", bad.Html);
				Page manage = await admin.Get("OnLineInter/FrmOnlineDCMList.aspx");
				// Starting a survey with no items is refused and its status stays A.
				Page start = await admin.Event(manage, Page.PostBackTargets(manage.Row("测试空调查")).First(t => t.Contains("LBStart")));
				Assert.Contains("在线调查选项未输入，无法开启调查", start.Html);
				Assert.Equal("A", Db.Scalar("select status from onlinedc where id=@i", ("i", id)));
			}
			finally { Db.Execute("delete from onlinedc where titleinfo='测试空调查'"); }
		}

		[Fact]
		public async Task ExamineeHasNoSurveyAdministration()
		{
			// The examinee's survey list shows no management icon, and the management page refuses
			// them without listing the seeded survey.
			Browser b = await Browser.LoggedIn("test");
			Page list = await b.Get("OnLineInter/FrmDCUserList.aspx");
			Assert.DoesNotContain("PollManageA.gif", list.Html);
			Page manage = await b.Get("OnLineInter/FrmOnlineDCMList.aspx");
			Assert.Contains("在线调查管理权限未开放", manage.Html);
			Assert.DoesNotContain("学习系统使用情况调查", manage.Html);
		}

		// ------------------------------------------------------------------ polls (PollInfoList / PollInfoManag, on the surveys' tables)

		[Fact]
		public async Task APollMadeWithNewIsStartedListedAndOpened()
		{
			// Polls use the same new and item pages as surveys, and are started on their own
			// management page.
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page manage = await admin.Get("OnLineInter/PollInfoManag.aspx");
				// Decoded first, so an entity-encoded form of the call still matches.
				Assert.Contains("EditPollInfo('0','Y')", System.Net.WebUtility.HtmlDecode(manage.Html));   // 新建 opens NewQuestInfo.aspx?ID=0
				Page add = await admin.Get("OnLineInter/NewQuestInfo.aspx?ID=0");
				await admin.Post(add, "ImgButAdd", new Dictionary<string, string>
				{ ["txtTitleInfo"] = "测试投票", ["txtEndDate"] = "2099-01-01", ["txtusername"] = "所有人员", ["txtname"] = "所有人员" });
				int id = Db.Int("select id from onlinedc where titleinfo='测试投票'");
				manage = await admin.Get("OnLineInter/PollInfoManag.aspx");   // 开启 before its options are set is refused
				Assert.Contains("在线调查选项未输入，无法开启调查", (await admin.Event(manage, Page.PostBackTargets(manage.Row("测试投票")).First(t => t.Contains("LBStart")))).Html);
				Assert.Equal("A", Db.Scalar("select status from onlinedc where id=@i", ("i", id)));
				// Gives the poll one single-choice item.
				await admin.Post(await admin.Get("OnLineInter/FrmEditItemInfo.aspx?ID=" + id), "ImgButAdd", new Dictionary<string, string> { ["txtTitleInfo"] = "<P>投票题目//甲#乙//单。。</P>" });

				Browser b = await Browser.LoggedIn("test");
				Assert.Contains("href=OnLineInter/PollInfoList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				// A poll that has not been started is not listed to the examinee.
				Assert.DoesNotContain("测试投票", (await b.Get("OnLineInter/PollInfoList.aspx")).Html);
				manage = await admin.Get("OnLineInter/PollInfoManag.aspx");
				await admin.Event(manage, Page.PostBackTargets(manage.Row("测试投票")).First(t => t.Contains("LBStart")));
				Assert.Equal("B", Db.Scalar("select status from onlinedc where id=@i", ("i", id)));
				Page list = await b.Get("OnLineInter/PollInfoList.aspx");
				// Only the poll's own row is searched for its open call.
				Assert.Contains("LookQuestInfo('" + id + "')", list.Row("测试投票"));
				Page poll = await b.Get("OnLineInter/LookQuestInfo.aspx?ID=" + id);
				Assert.Contains("测试投票", poll.Html);
				Assert.Contains("投票题目", poll.Html);
			}
			finally
			{
				Db.Execute("delete from dcitem where dcid in (select id from onlinedc where titleinfo='测试投票')");
				Db.Execute("delete from onlinedc where titleinfo='测试投票'");
			}
		}

		// ------------------------------------------------------------------ online recommendations (ZXTC)

		[Fact]
		public async Task ExamineeVotesForACandidateAndSeesTheChart()
		{
			// The recommendation facts use this seeded item; finally clears its votes and voters.
			int id = Db.Int("select id from zxtcinfo where titleinfo='推荐本季度学习标兵'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Db.Execute("update zxtcinfo set allowusercode=',atest,' where id=@i", ("i", id));   // only another user, whose code ends in test, may vote
				// When the allowed list does not hold test, the vote button is missing.
				Assert.DoesNotContain("name=\"ImgButAdd\"", (await b.Get("OnLineInter/LookZXTCInfo.aspx?ID=" + id)).Html);
				// Opens the recommendation to everyone again.
				Db.Execute("update zxtcinfo set allowusercode=',所有人员,' where id=@i", ("i", id));
				Assert.Contains("href=OnLineInter/ZXTCTPList.aspx", (await b.Get("FrmMenu.aspx")).Html);
				Page list = await b.Get("OnLineInter/ZXTCTPList.aspx");
				Assert.Contains("LookZXTCInfo.aspx?ID=" + id, list.Html);
				Page vote = await b.Get("OnLineInter/LookZXTCInfo.aspx?ID=" + id);
				var lisi = Choice(vote.Html, "李四");
				Page voted = await b.Post(vote, "ImgButAdd", new Dictionary<string, string> { [lisi.name] = lisi.value });
				Assert.Contains("投票操作成功", voted.Html);
				// The vote adds one to the chosen candidate's count.
				Assert.Equal(1, Db.Int("select sumnum from zxtcitem where upid=@i and itemname='李四'", ("i", id)));
				await b.Post(vote, "ImgButAdd", new Dictionary<string, string> { [lisi.name] = lisi.value });   // the same form sent again
				// Resending does not count a second vote.
				Assert.Equal(1, Db.Int("select sumnum from zxtcitem where upid=@i and itemname='李四'", ("i", id)));
				// The voter's code is recorded with a trailing comma.
				Assert.Contains("test,", Db.Scalar("select recorduser from zxtcinfo where id=@i", ("i", id)).ToString());
				// After voting, the button is no longer shown to this voter.
				Assert.DoesNotContain("name=\"ImgButAdd\"", (await b.Get("OnLineInter/LookZXTCInfo.aspx?ID=" + id)).Html);
			}
			finally
			{
				// Resets the allowed list too, in case the fact stopped while it was narrowed.
				Db.Execute("update zxtcinfo set recorduser='', lostuser='', inputip='', inputtime=null, allowusercode=',所有人员,' where id=@i", ("i", id));
				Db.Execute("update zxtcitem set sumnum=0, recorduser='' where upid=@i", ("i", id));
			}
		}

		[Fact]
		public async Task MoreVotesThanAllowedAreRefused()
		{
			int id = Db.Int("select id from zxtcinfo where titleinfo='推荐本季度学习标兵'");
			try
			{
				Browser b = await Browser.LoggedIn("test");
				Page vote = await b.Get("OnLineInter/LookZXTCInfo.aspx?ID=" + id);
				// Sends two candidates at once, looking up each label's field twice.
				Page voted = await b.Post(vote, "ImgButAdd", new Dictionary<string, string> { [Choice(vote.Html, "张三").name] = Choice(vote.Html, "张三").value, [Choice(vote.Html, "李四").name] = Choice(vote.Html, "李四").value });
				// The seeded limit of one choice is reported and no vote is counted.
				Assert.Contains("最多只允许同时选择1个", voted.Html);
				Assert.Equal(0, Db.Int("select sum(sumnum) from zxtcitem where upid=@i", ("i", id)));
			}
			finally
			{
				Db.Execute("update zxtcinfo set recorduser='', lostuser='', inputip='', inputtime=null where id=@i", ("i", id));
				Db.Execute("update zxtcitem set sumnum=0, recorduser='' where upid=@i", ("i", id));
			}
		}

		[Fact]
		public async Task AdminCreatesARecommendationAndFollowsIt()
		{
			try
			{
				Browser admin = await Browser.LoggedIn("admin");
				Page manage = await admin.Get("OnLineInter/ZXTCGLList.aspx");
				// ImgButAdd on the management list leads to the new-item page with ID 0.
				Page add = await admin.Post(manage, "ImgButAdd");
				Assert.Contains("NewZXTCInfo.aspx?ID=0", add.Url);
				// Candidate names and codes are comma-separated lists of the same length, giving
				// two candidates here.
				Page saved = await admin.Post(add, "ImgButOutput", new Dictionary<string, string>
				{
					["txtTitleInfo"] = "测试推荐", ["txtItemName"] = "甲,乙", ["txtItemCode"] = "甲,乙", ["txtAllowNum"] = "1",
					["txtusername"] = "所有人员", ["txtname"] = "所有人员", ["txtStartDate"] = "2020-01-01", ["txtEndDate"] = "2099-01-01"
				});
				Assert.Contains("ZXTCGLList.aspx", saved.Url);
				// A saved recommendation is stored with flag B.
				int id = Db.Int("select id from zxtcinfo where titleinfo='测试推荐' and flag='B'");
				Assert.Equal(2, Db.Long("select count(*) from zxtcitem where upid=@i", ("i", id)));
				Assert.Contains("ShowZXTCInfo.aspx?ID=" + id, saved.Html);

				// test votes, the administrator sees the count and who voted
				Browser test = await Browser.LoggedIn("test");
				Page vote = await test.Get("OnLineInter/LookZXTCInfo.aspx?ID=" + id);
				await test.Post(vote, "ImgButAdd", new Dictionary<string, string> { [Choice(vote.Html, "乙").name] = Choice(vote.Html, "乙").value });
				Page result = await admin.Get("OnLineInter/ShowZXTCInfo.aspx?ID=" + id);
				Assert.Contains("ShowZXTCXXInfo.aspx?ID=" + id, result.Html);
				// Whitespace before each tag is removed so the name cell and count cell sit next
				// to each other whatever the layout.
				Assert.Matches("乙</td><td>1</td>", Regex.Replace(result.Html, @"\s*<", "<"));
				// The voter detail page names who voted.
				Assert.Contains("测试考生", (await admin.Get("OnLineInter/ShowZXTCXXInfo.aspx?ID=" + id)).Html);

				// reset the votes (重新开始), then delete it
				manage = await admin.Get("OnLineInter/ZXTCGLList.aspx");
				// LBReStart in the item's row sets every candidate's count back to zero.
				await admin.Event(manage, Page.PostBackTargets(manage.Row("测试推荐")).First(t => t.Contains("LBReStart")));
				Assert.Equal(0, Db.Int("select sum(sumnum) from zxtcitem where upid=@i", ("i", id)));
				manage = await admin.Get("OnLineInter/ZXTCGLList.aspx");
				// Ticks the row's check box and fires LBDel to delete it.
				await admin.Event(manage, "LBDel", new Dictionary<string, string> { [Page.NameIn(manage.Row("测试推荐"), "CheckBoxSelect")] = "on" });
				Assert.Equal(0, Db.Long("select count(*) from zxtcinfo where id=@i", ("i", id)));
			}
			finally
			{
				// Candidates are removed before their recommendation, since the subquery finds
				// them by its title.
				Db.Execute("delete from zxtcitem where upid in (select id from zxtcinfo where titleinfo='测试推荐')");
				Db.Execute("delete from zxtcinfo where titleinfo='测试推荐'");
			}
		}

		[Fact]
		public async Task ExamineeCannotAdministerRecommendations()
		{
			// Without the right, the management page lists nothing and its add button does not
			// lead to the new-item page.
			Browser b = await Browser.LoggedIn("test");
			Page manage = await b.Get("OnLineInter/ZXTCGLList.aspx");
			Assert.Contains("在线推荐管理权限未开放", manage.Html);
			Assert.DoesNotContain("推荐本季度学习标兵", manage.Html);
			Page add = await b.Post(manage, "ImgButAdd");
			Assert.DoesNotContain("NewZXTCInfo.aspx", add.Url);
		}

		// ------------------------------------------------------------------ user and department picker

		[Fact]
		public async Task ThePickerListsUsersOrDepartmentsForTheOpener()
		{
			Browser admin = await Browser.LoggedIn("admin");
			// Flag B lists users; Code and Name name the opener's fields that SelectOK fills.
			Page users = await admin.Get("OnLineInter/FrmSelectItem.aspx?Flag=B&Code=txtusername&Name=txtname");
			Assert.Contains("<option value=\"test\">测试考生</option>", users.Html);
			Assert.Contains("function SelectOK", users.Html);
			// Flag C lists departments only, so no user option appears.
			Page depts = await admin.Get("OnLineInter/FrmSelectItem.aspx?Flag=C&Code=txtItemCode&Name=txtItemName");
			Assert.Contains("总公司</option>", depts.Html);
			Assert.DoesNotContain("<option value=\"test\">", depts.Html);
		}
	}
}
