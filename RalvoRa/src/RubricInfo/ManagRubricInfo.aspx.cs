namespace RalvoRa.RubricInfo
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	///        Summary description for ManagRubricInfo.
	/// </summary>
	public class ManagRubricInfo : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Image ImgQueryRubric;
        protected System.Web.UI.WebControls.Image ImgEditRubricInfo;
        protected System.Web.UI.WebControls.Image ImgCountRubric;
        protected System.Web.UI.WebControls.Image ImgManagRubric;
        protected System.Web.UI.WebControls.Image ImgManagBook;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
