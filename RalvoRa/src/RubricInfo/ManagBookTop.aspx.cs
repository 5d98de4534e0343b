/*
 * Shows the header for the book section. It sends visitors without a user code cookie to
 * Index.htm. On the first request it runs objFun.CheckInfo, and only when that returns "Yes" and
 * the style cookie is "Y" does it point the five header images at their BigImg files. ImgManagBook
 * gets the "B" image while the other four get "A". With any other style value, the images keep the
 * URLs from the markup.
 */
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
	///        Summary description for ManagBookTop.
	/// </summary>
	public class ManagBookTop : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgQueryRubric;
		protected System.Web.UI.WebControls.Image ImgEditRubricInfo;
		protected System.Web.UI.WebControls.Image ImgCountRubric;
		protected System.Web.UI.WebControls.Image ImgManagRubric;
		protected System.Web.UI.WebControls.Image ImgManagBook;
        
		/// <summary>
		/// Read from the request cookies; of these, only the user code and the style value affect
		/// what this page does.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();
        
		private void Page_Load(object sender, System.EventArgs e)
		{
			//get the user information
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			//if get nothing ,remaind to login
			if(myUserCode==null || myUserCode.Value=="")
			{
				// With no user code the script sends the top window to Index.htm and closes this
				// one, and Response.End stops the page.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			
			// Decoding comes before the style comparison because the cookie values arrive
			// URL-encoded.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
            
			if(IsPostBack==false)
			{
				//安全证书检查
				if(objFun.CheckInfo()!="Yes")
				{
					// Any result other than "Yes" only writes this alert script and leaves every
					// image unchanged.
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
				}
				else
				{
					if(myUserStyle.Value=="Y")
					{
						// The image URLs are set only on the first request; ImageUrl is kept in
						// view state, so postbacks do not need to repeat this.
						ImgQueryRubric.ImageUrl="../image/BigImg/Head/QueryRubricA.gif";
						ImgEditRubricInfo.ImageUrl="../image/BigImg/Head/EditRubricA.gif";
						ImgCountRubric.ImageUrl="../image/BigImg/Head/CountRubricA.gif";
						ImgManagBook.ImageUrl="../image/BigImg/Head/ManagBookB.gif";
						ImgManagRubric.ImageUrl="../image/BigImg/Head/ManagRubricA.gif";
					}
				}
			}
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
