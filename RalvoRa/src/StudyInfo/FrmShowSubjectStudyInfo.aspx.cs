/*
 * Parses the DocID request value into strSubjectID for the page markup. Because ToString() is
 * called on the raw value first, a request without DocID throws instead of yielding 0.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	/// <summary>
	/// 详细问题信息WEB页面
	/// </summary>
	public class FrmShowSubjectStudyInfo : System.Web.UI.Page
	{
		protected int strSubjectID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			strSubjectID=System.Convert.ToInt32(Request["DocID"].ToString());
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
