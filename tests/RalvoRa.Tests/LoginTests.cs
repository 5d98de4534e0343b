/*
 * Drives the running site through Browser and checks each outcome in the returned HTML and
 * directly in PostgreSQL through Db. Each test starts a fresh Browser, so no cookie carries over.
 * Tests that change userinfo or restrict undo the change in a finally block. The login-log tests
 * compare a count taken before and after one login, which holds only because the assembly turns
 * off parallel test runs.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace RalvoRa.Tests
{
	/// <summary>The start (Index.htm → FrmLogin), the installer's run and the login's rules.</summary>
	public class LoginTests
	{
		private static string SiteDir => System.Environment.GetEnvironmentVariable("SITE_DIR");

		/// <summary>
		/// Wraps the text in % for LIKE; the cast to long matches PostgreSQL's count(*), which
		/// comes back as a bigint.
		/// </summary>
		private static long Logins(string text) => (long)Db.Scalar("select count(*) from sysloginfo where logdisp like @t", ("t", "%" + text + "%"));

		[Fact]
		public async Task IndexLeadsToTheLoginForm()
		{
			var b = new Browser();
			Page index = await b.Get("Index.htm");
			Assert.Contains("FrmLogin.aspx", index.Html);
			Page login = await b.Get("FrmLogin.aspx");
			Assert.True(login.Fields.ContainsKey("txtUserCode"));
			Assert.True(login.Fields.ContainsKey("txtUserPwd"));
			Assert.Contains("name=\"ImgButLog\"", login.Html);
			Assert.Contains("function OpenMainFrm", login.Html);
		}

		[Fact]
		public void InstallerRestoredTheDatabaseAndWroteStrConn()
		{
			Assert.Contains($"database={System.Environment.GetEnvironmentVariable("DB_NAME") ?? "ExamV3"};uid=sa;pwd=sa", File.ReadAllText(Path.Combine(SiteDir, "Web.config")));
			Assert.True(File.Exists(Path.Combine(SiteDir, "bin", "RalvoRa.dll")));
			Assert.Equal("admin", Db.Scalar("select usercode from userinfo where usercode='admin'")?.ToString());
		}

		[Fact]
		public async Task AdminLogsInAndTheLoginIsLogged()
		{
			long before = Logins("登陆成功");
			var b = new Browser();
			Page answer = await b.Login("admin");
			Assert.Contains("OpenMainFrm('FrmSysMain.htm')", answer.Html);
			Assert.Equal("admin", b.Cookies.GetCookies(new System.Uri(Browser.Site))["ExamUserCode"]?.Value);
			Assert.Equal(before + 1, Logins("登陆成功"));
		}

		[Fact]
		public async Task WrongPasswordIsRefused()
		{
			var b = new Browser();
			Page answer = await b.Login("admin", "123456");
			Assert.Contains("用户名称或密码错误", answer.Html);
			Assert.Null(b.Cookies.GetCookies(new System.Uri(Browser.Site))["ExamUserCode"]);
		}

		[Fact]
		public async Task ABarredUserIsRefusedAndLogged()
		{
			long before = Logins("登陆失败");
			// The finally block puts flag A back so later logins as test are not refused.
			Db.Execute("update userinfo set flag='B' where usercode='test'");
			try
			{
				Page answer = await new Browser().Login("test");
				Assert.Contains("此准用户已被禁止使用", answer.Html);
				Assert.DoesNotContain("OpenMainFrm(", answer.Html);
				Assert.Equal(before + 1, Logins("登陆失败"));
			}
			finally { Db.Execute("update userinfo set flag='A' where usercode='test'"); }
		}

		[Fact]
		public async Task AnIpRangeWithoutThisMachineRefusesAUserButNotTheSysManager()
		{
			// The finally block empties the whole restrict table, not only the row added here.
			Db.Execute("insert into restrict (startset, endset, flag) values ('10.0.0.1', '10.0.0.255', 'A')");
			try
			{
				Assert.Contains("您的IP被拒绝访问", (await new Browser().Login("test")).Html);
				Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await new Browser().Login("admin")).Html);
			}
			finally { Db.Execute("delete from restrict"); }
		}

		[Fact]
		public async Task ATimeWindowThatBarsNowRefusesAUser()
		{
			// The window runs from an hour before now to an hour after, sent as yyyy-MM-dd
			// HH:mm:ss text, so the login falls inside it.
			Db.Execute("insert into restrict (startset, endset, flag) values (@s, @e, 'B')",
				("s", System.DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss")), ("e", System.DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss")));
			try { Assert.Contains("此时间段系统管理员已设置拒绝访问", (await new Browser().Login("test")).Html); }
			finally { Db.Execute("delete from restrict"); }
		}
	}
}
