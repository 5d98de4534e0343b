using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;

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
	}
}
