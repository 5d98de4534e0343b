/*
 * Handles application-level events for the web app. At the start of each request, the ExamUserSign
 * cookie is compared with a signature computed from the request's cookies. If the signature is
 * missing or does not match, the user cookies are dropped. The other event handlers are empty.
 */
using System; 
using System.ComponentModel; 
using System.Web; 
using System.Web.SessionState;
 
namespace RalvoRa 
{ 
	/// <summary>
	/// 该类用于完成整个 Web 应用程序的应用程序级事件。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary> 
		/// 必要的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			//用户信息Cookie须与登录时的签名相符，否则按未登录处理
			HttpCookie mySign=Request.Cookies["ExamUserSign"];
			// This runs before page code, so a missing or mismatched signature leaves pages seeing
			// no user cookies. The removal changes only this request's cookie collection, not the
			// cookies the browser holds.
			if(mySign==null || mySign.Value!=new PublicFun().SignUser(Request.Cookies))
				foreach(string strName in PublicFun.UserCookies)
					Request.Cookies.Remove(strName);
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
