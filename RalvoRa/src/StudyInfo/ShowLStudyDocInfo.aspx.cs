/*
 * Reads the training document id and plan id from the request on every load and keeps them in
 * protected fields, where the page markup can read them.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	///培训课件教材详细资料浏览
	/// </summary>
	public class ShowLStudyDocInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgLookInof;
		protected int strDocID=0;
		protected int strPlanID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request["DocID"] is null when the key is missing, so ToString throws; a value that
			// is not an integer makes Convert.ToInt32 throw, so both ids are required on every
			// request.
			strDocID=Convert.ToInt32(Request["DocID"].ToString());
			strPlanID=Convert.ToInt32(Request["PlanID"].ToString());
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
