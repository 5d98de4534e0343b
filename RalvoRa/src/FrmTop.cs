/*
 * Checks the login cookies for the top frame and builds strUserInfo, the user name and department
 * joined by a middle dot, for the page to show. The cookies are read into fields, and they are
 * URL-decoded only when the user code cookie exists. A missing or empty user code sends the top
 * frame to Index.htm and ends the response. Otherwise, on first load, the text is cut to 15
 * characters plus an ellipsis.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa
{
	/// <summary>
	/// FrmTop 的摘要说明。
	/// </summary>
	public class FrmTop : System.Web.UI.Page
	{
		#region 系统中使用的属性
		/// <summary>
		/// Filled from the request cookies of the same names; a field is null when that cookie was
		/// not sent.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myDeptName=null;
		private HttpCookie myWorker=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		#endregion
		private PublicFun objFun=new PublicFun();
		protected string strUserInfo="";
		#region 载入页面时
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptName=new HttpCookie("ExamDeptName");
			myDeptName=Request.Cookies["ExamDeptName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myWorker=new HttpCookie("ExamWorker");
			myWorker=Request.Cookies["ExamWorker"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// All decoding sits under the user code check, because without that cookie the page
			// redirects below and the other values are never read.
			if (myUserCode!=null)
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				if (myUserName!=null) myUserName.Value=Server.UrlDecode(myUserName.Value);
				if (myDeptID!=null) myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				if (myDeptName!=null) myDeptName.Value=Server.UrlDecode(myDeptName.Value);
				if (myWorker!=null) myWorker.Value=Server.UrlDecode(myWorker.Value);
				if (myUserLevel!=null) myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				if (myUserStyle!=null) myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			}
			if (myUserCode==null || myUserCode.Value=="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				if (!IsPostBack)
				{
					// Example: a 12-character name and a 5-character department give 18 characters
					// with the dot, so the first 15 are kept and … is appended.
					strUserInfo=myUserName.Value+"·"+myDeptName.Value;
					if (strUserInfo.Length>15)
						strUserInfo=strUserInfo.Substring(0,15)+"…";				
				}
			}
		}
		#endregion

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
