/*
 * Chooses the page to load in the centre of the frame set from the URL-decoded "ExamUserLevel"
 * cookie and exposes it through the protected strMainURL field for the page markup to render.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RalvoRa
{
	/// <summary>
	/// FrmCenter 的摘要说明。
	/// </summary>
	public class FrmCenter : System.Web.UI.Page
	{
		HttpCookie myUserLevel=null;
		protected string strMainURL="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A placeholder cookie stands in when the browser sent none, so reading Value below
			// does not throw on a missing cookie.
			myUserLevel=new HttpCookie("ExamUserLevel"); 
			if(Request.Cookies["ExamUserLevel"]!=null)
				myUserLevel=Request.Cookies["ExamUserLevel"];
			myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);

			// Only the exact value "A" selects the exam-study page; any other value, including an
			// empty or missing cookie, selects FrmMain.aspx.
			if(myUserLevel.Value=="A")//考生
				strMainURL="FrmExamStudy.aspx";
			else
				strMainURL="FrmMain.aspx";
			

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
