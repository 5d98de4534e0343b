using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RalvoRa.Tests
{
	/// <summary>A page as the browser got it: its address, its HTML and its form's fields.</summary>
	public class Page
	{
		public string Url, Html;
		public Dictionary<string, string> Fields = new Dictionary<string, string>();

		public Page(string url, string html)
		{
			Url = url; Html = html;
			foreach (Match m in Regex.Matches(html, @"<input\b(?:[^>""']|""[^""]*""|'[^']*')*>", RegexOptions.IgnoreCase))
			{
				string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
				if (name == null || type == "submit" || type == "image" || type == "button") continue;
				if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, @"\bchecked\b", RegexOptions.IgnoreCase)) continue;
				Fields[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
			}
			foreach (Match m in Regex.Matches(html, @"<select\b[^>]*name=""([^""]+)""[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				Match opt = Regex.Match(m.Groups[2].Value, @"<option[^>]*selected[^>]*value=""([^""]*)""", RegexOptions.IgnoreCase);
				if (!opt.Success) opt = Regex.Match(m.Groups[2].Value, @"<option[^>]*value=""([^""]*)""", RegexOptions.IgnoreCase);
				if (opt.Success) Fields[m.Groups[1].Value] = WebUtility.HtmlDecode(opt.Groups[1].Value);
			}
			foreach (Match m in Regex.Matches(html, @"<textarea\b[^>]*name=""([^""]+)""[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
				Fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
		}

		public static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
			return !m.Success ? null : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
		}

		/// <summary>The grid row (from its &lt;tr to the next) that shows the text: the last one that does.</summary>
		public string Row(string text) => Html.Split("<tr").Last(r => r.Contains(text));

		/// <summary>The form name of the control whose id ends with id, in the html (a page's or a row's).</summary>
		public static string NameIn(string html, string id) => Regex.Match(html, "name=\"([^\"]*" + id + ")\"").Groups[1].Value;

		/// <summary>The postback targets (__doPostBack first argument) in the html, in order.</summary>
		public static List<string> PostBackTargets(string html) =>
			Regex.Matches(html, @"__doPostBack\((?:'|&#39;|&#039;|&quot;)([^'&""]+)").Select(m => m.Groups[1].Value).ToList();
	}

	/// <summary>A browser on the running site: keeps cookies, gets pages, posts their forms back.</summary>
	public class Browser
	{
		public static readonly string Site = System.Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
		public readonly CookieContainer Cookies = new CookieContainer();
		private readonly HttpClient http;

		public Browser()
		{
			http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new System.Uri(Site), Timeout = System.TimeSpan.FromMinutes(3) };
		}

		public async Task<Page> Get(string path)
		{
			HttpResponseMessage r = await http.GetAsync(path);
			return new Page(r.RequestMessage.RequestUri.ToString(), await r.Content.ReadAsStringAsync());
		}

		/// <summary>A new browser logged in as the user; asserts the login opened the main frame.</summary>
		public static async Task<Browser> LoggedIn(string user)
		{
			var b = new Browser();
			Assert.Contains("OpenMainFrm('FrmSysMain.htm')", (await b.Login(user)).Html);
			return b;
		}

		/// <summary>A new browser logged in as the user, without looking at the login's answer.</summary>
		public static async Task<Browser> LoggedInUnchecked(string user) { var b = new Browser(); await b.Login(user); return b; }

		/// <summary>Posts the page's form back as a click on the button (an image button posts its x/y).</summary>
		public async Task<Page> Post(Page page, string button, Dictionary<string, string> values = null, bool imageButton = true)
		{
			var form = new Dictionary<string, string>(page.Fields);
			if (values != null) foreach (var kv in values) form[kv.Key] = kv.Value;
			if (button != null)
			{
				if (imageButton) { form[button + ".x"] = "5"; form[button + ".y"] = "5"; }
				else form[button] = "1";
			}
			HttpResponseMessage r = await http.PostAsync(page.Url, new FormUrlEncodedContent(form));
			return new Page(r.RequestMessage.RequestUri.ToString(), await r.Content.ReadAsStringAsync());
		}

		/// <summary>Logs in through FrmLogin as a user does and returns the answer.</summary>
		public async Task<Page> Login(string user, string password = "000000")
		{
			Page login = await Get("FrmLogin.aspx");
			return await Post(login, "ImgButLog", new Dictionary<string, string> { ["txtUserCode"] = user, ["txtUserPwd"] = password });
		}

		/// <summary>Posts the page back as the postback event of a control (LinkButton, AutoPostBack list, grid command, tree node).</summary>
		public Task<Page> Event(Page page, string target, Dictionary<string, string> values = null, string argument = "")
		{
			var v = values ?? new Dictionary<string, string>();
			v["__EVENTTARGET"] = target; v["__EVENTARGUMENT"] = argument;
			return Post(page, null, v);
		}

		/// <summary>A file the site wrote into PublicFile (an export), fetched through FrmDownLoad as its link does, read as GB2312.</summary>
		public async Task<string> Download(string fileName)
		{
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
			return System.Text.Encoding.GetEncoding("GB2312").GetString(await http.GetByteArrayAsync("FrmDownLoad.aspx?FileName=" + fileName));
		}

		/// <summary>Posts the page's form as multipart/form-data (a browser's upload) as a click on the image button (none: a script's submit), with the files in the given order.</summary>
		public async Task<string> Upload(Page page, string button, Dictionary<string, string> values, params (string name, string file, string text)[] files)
		{
			var fields = new Dictionary<string, string>(page.Fields);
			foreach (var kv in values) fields[kv.Key] = kv.Value;
			if (button != null) { fields[button + ".x"] = "5"; fields[button + ".y"] = "5"; }
			var form = new MultipartFormDataContent();
			foreach (var kv in fields)
			{
				var c = new StringContent(kv.Value); c.Headers.ContentType = null;
				c.Headers.Add("Content-Disposition", $"form-data; name=\"{kv.Key}\"");
				form.Add(c);
			}
			foreach (var (name, file, text) in files)
			{
				var c = new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text ?? ""));
				c.Headers.Add("Content-Disposition", $"form-data; name=\"{name}\"; filename=\"{file}\"");
				c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
				form.Add(c);
			}
			using var upload = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
			return await (await upload.PostAsync(page.Url, form)).Content.ReadAsStringAsync();
		}
	}

	/// <summary>The restored database, read and set up directly in PostgreSQL behind the SQL Server stand-in.</summary>
	public static class Db
	{
		private static NpgsqlConnection Open()
		{
			var c = new NpgsqlConnection((System.Environment.GetEnvironmentVariable("PG_CONN") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres") + ";Database=" + (System.Environment.GetEnvironmentVariable("DB_NAME") ?? "ExamV3").ToLower());
			c.Open();
			return c;
		}

		public static object Scalar(string sql, params (string, object)[] args)
		{
			using var c = Open();
			using var cmd = new NpgsqlCommand(sql, c);
			foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
			return cmd.ExecuteScalar();
		}

		public static int Execute(string sql, params (string, object)[] args)
		{
			using var c = Open();
			using var cmd = new NpgsqlCommand(sql, c);
			foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
			return cmd.ExecuteNonQuery();
		}

		/// <summary>The query's single value as an int (an id, a count).</summary>
		public static int Int(string sql, params (string, object)[] args) => System.Convert.ToInt32(Scalar(sql, args));

		/// <summary>The query's single value as a long (a count, an id).</summary>
		public static long Long(string sql, params (string, object)[] args) => System.Convert.ToInt64(Scalar(sql, args));

		/// <summary>The highest id of the table (0 when empty): the mark to delete the rows added after it.</summary>
		public static long MaxId(string table) => System.Convert.ToInt64(Scalar("select coalesce(max(id),0) from " + table));

		/// <summary>The highest id of each table, in the order given.</summary>
		public static Dictionary<string, long> MaxIds(IEnumerable<string> tables) => tables.ToDictionary(t => t, t => MaxId(t));

		/// <summary>Deletes the rows added since the marks (log rows the pages write, rows a test added), table by table in order.</summary>
		public static void DeleteRowsAfter(params (string table, long mark)[] marks)
		{
			foreach (var (t, m) in marks) Execute($"delete from {t} where id > @m", ("m", m));
		}

		/// <summary>Deletes the rows added since the marks of MaxIds, table by table in order.</summary>
		public static void DeleteRowsAfter(Dictionary<string, long> marks) => DeleteRowsAfter(marks.Select(kv => (kv.Key, kv.Value)).ToArray());
	}
}
