/*
 * Acts as a dialog page that hands a string back through window.returnValue. The first load sets
 * the value to empty, so closing the window without pressing Enter returns ''. ImgButEnter_Click
 * writes the escaped txtOptionAnswer value and closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.RubricInfo
{
	public class FrmEditInfo : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtOptionAnswer;
		protected System.Web.UI.WebControls.ImageButton ImgButEnter;
		protected System.Web.UI.WebControls.Label labTip;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				Response.Write("<script>");
				Response.Write(" window.returnValue='';");
				Response.Write("</script>");
			}
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButEnter.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEnter_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgButEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Write("<script>");
			// The value goes inside a single-quoted script literal, which is why it passes through
			// EncodeJsString first.
			Response.Write(" window.returnValue='" + EncodeJsString(this.txtOptionAnswer.Value) + "';");
			Response.Write(" window.close();");
			Response.Write("</script>");
		}

		private static string EncodeJsString(string s)
		{
			if (s == null) return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (char.IsLetterOrDigit(c) || c == ' ') sb.Append(c);
				else sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
	}
}
