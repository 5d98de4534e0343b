// Stand-in for the Code21cnChart chart component, written for this project: ChartA draws a bar
// chart and ChartB a share (pie-like) chart, both as HTML built from the labels and values passed in.
using System;
using System.Text;
using System.Web;

namespace Code21cnChart
{
	public class Chart
	{
		private static double[] Values(string[] parts)
		{
			double[] values = new double[parts.Length];
			for (int i = 0; i < parts.Length; i++) double.TryParse(parts[i], out values[i]);
			return values;
		}

		private static string[] Split(string list)
		{
			return (list ?? "").TrimEnd(',').Split(',');
		}

		/// <summary>Bars: labels and values as comma lists; left/top margins, bar width and gap, chart width and height.</summary>
		public string ChartA(string labels, string values, int left, int top, int barWidth, int gap, int width, int height, string style, string valueTitle, string labelTitle)
		{
			string[] names = Split(labels);
			double[] v = Values(Split(values));
			double max = 0;
			foreach (double d in v) max = Math.Max(max, d);
			StringBuilder html = new StringBuilder();
			html.AppendFormat("<table class=\"chart\" style=\"width:{0}px;height:{1}px\"><caption>{2} / {3}</caption><tr valign=\"bottom\">", width, height, HttpUtility.HtmlEncode(valueTitle), HttpUtility.HtmlEncode(labelTitle));
			for (int i = 0; i < v.Length; i++)
			{
				int h = max > 0 ? (int)(v[i] / max * (height - 40)) : 0;
				html.AppendFormat("<td align=\"center\">{0}<div style=\"width:{1}px;height:{2}px;background:#36c;margin:0 {3}px\"></div>{4}</td>", v[i], Math.Max(barWidth, 8), h, gap / 2, HttpUtility.HtmlEncode(i < names.Length ? names[i] : ""));
			}
			return html.Append("</tr></table>").ToString();
		}

		/// <summary>Shares: each label's part of the total, as a percentage with a proportional strip.</summary>
		public string ChartB(string labels, string values, int left, int top, int width, int height, string valueTitle, string labelTitle)
		{
			string[] names = Split(labels);
			double[] v = Values(Split(values));
			double total = 0;
			foreach (double d in v) total += d;
			StringBuilder html = new StringBuilder();
			html.AppendFormat("<table class=\"chart\" style=\"width:{0}px\"><caption>{1} / {2}</caption>", width + 160, HttpUtility.HtmlEncode(valueTitle), HttpUtility.HtmlEncode(labelTitle));
			for (int i = 0; i < v.Length; i++)
			{
				double share = total > 0 ? v[i] / total : 0;
				html.AppendFormat("<tr><td>{0}</td><td><div style=\"width:{1}px;height:12px;background:#c63\"></div></td><td>{2} ({3:0.0}%)</td></tr>", HttpUtility.HtmlEncode(i < names.Length ? names[i] : ""), (int)(share * width), v[i], share * 100);
			}
			return html.Append("</table>").ToString();
		}
	}
}
