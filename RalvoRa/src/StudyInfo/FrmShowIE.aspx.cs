/*
 * Reverses the HtmlEncode that FrmShowLessionInfo applies to strName, then redirects to that file
 * in PublicFile one folder up, where FrmNewLession saves uploads. A missing strName throws.
 */
using System;

namespace RalvoRa.StudyInfo
{
	public class FrmShowIE : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strName=Server.HtmlDecode(Request["strName"].ToString());
			Response.Redirect("../PublicFile/"+strName);
		}

		#region Web Form Designer generated code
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
