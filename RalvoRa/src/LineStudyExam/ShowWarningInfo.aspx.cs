/*
 * Shows the exam notice page. Page_Load reads the login cookies and sends a visitor with no user
 * code back to Index.htm in the top frame. Otherwise it URL-decodes the cookie values in place. On
 * first load it runs the authorization check in objFun.CheckInfo and then fills labContentInfo
 * from the ExamEemo column of SysInfo. The title goes through objFun.ConvertGBBig when the style
 * cookie is "Y".
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.LineStudyExam
{
	public class ShowWarningInfo : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Label labTitleInfo;
		protected System.Web.UI.WebControls.Label labContentInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.myUserCode=new System.Web.HttpCookie("ExamUserCode");
			this.myUserCode=Request.Cookies["ExamUserCode"];
			this.myUserName=new System.Web.HttpCookie("ExamUserName");
			this.myUserName=Request.Cookies["ExamUserName"];
			this.myDeptID=new System.Web.HttpCookie("ExamDeptID");
			this.myDeptID=Request.Cookies["ExamDeptID"];
			this.myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			this.myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex=new System.Web.HttpCookie("ExamUserSex");
			this.myUserSex=Request.Cookies["ExamUserSex"];
			// A missing or empty user-code cookie counts as not logged in. Response.End stops the
			// page here, so none of the code below runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write ("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values arrive URL-encoded. Decoding them in place lets the "Y" style
				// comparison below see plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				labTitleInfo.Text="查看考试注意事项信息";
				if(!IsPostBack)
				{
					// Only the exact result "Yes" loads the content. Any other result shows the
					// alert and leaves labContentInfo empty.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// Only the title is converted. The notice text read below is shown as
						// stored.
						if(myUserStyle.Value=="Y")
							labTitleInfo.Text=objFun.ConvertGBBig(labTitleInfo.Text);
						labContentInfo.Text=objFun.GetValues("select ExamEemo from SysInfo","ExamEemo");
						// Swaps the stored quote sequences written with a full-width semicolon for
						// the real quote characters before display.
						labContentInfo.Text=labContentInfo.Text.Replace("&ldquo；","“").Replace("&rdquo；","”");
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Cookie references filled in Page_Load for the current request. They are null until then.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();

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
