/*
 * Sends a short text message to one or more selected users. Page_Load reads the login cookies on
 * every request; if the user-code cookie is missing or empty, it sends the top window to Index.htm
 * and ends the response, otherwise it URL-decodes each cookie value in place. The add-button
 * handler reads a comma-separated list of user codes from the posted field txtusername and
 * validates the input. It then calls PublicFun.SendHandSet once per non-blank code, passing the
 * sender name that Page_Load already decoded.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

namespace RalvoRa.ManagSys
{
	public class SendInfo : System.Web.UI.Page
	{
		protected string strReUserName="";
		protected string strReUserCode="";


		protected System.Web.UI.WebControls.TextBox txtSendDoc;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Filled by Page_Load on each request and read later by the click handler, which runs
		/// after Load.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();

		protected override void OnInit(EventArgs e)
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
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			// The new HttpCookie is replaced at once by the request's cookie, which is null when
			// the browser did not send that name.
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			if( myUserCode == null || myUserCode.Value=="" )     
			{            
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");            
				// Response.End stops page processing, so no event handler runs for a request
				// without a user code.
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			}

		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string strUserCode = "";
            string strUserName = "";
            // txtusername holds user codes separated by commas, for example "u01,u02,".
            strUserCode = Request.Form["txtusername"].ToString();
            strUserName = Request.Form["txtname"].ToString();
            if (strUserCode == "")
            {
                Response.Write("<script>alert('请选择人员信息！')</script>");
                return;
            }

            // Length counts characters, not bytes, so a 100-character message passes and a
            // 101-character one is rejected.
            if (txtSendDoc.Text.Trim() == "" || txtSendDoc.Text.Trim().Length > 100)
            {
                Response.Write("<script>alert('短信内容不可以为空并在100个汉字以内！')</script>");
                return;
            }

            // Example: "a, b,,c" splits into "a", " b", "" and "c"; trimming and skipping the
            // blank entry sends three messages.
            string[] tUser = strUserCode.Split(',');
            for (int i = 0; i < tUser.Length; i++)
            {
                if (tUser[i].Trim() != "")
                {
                    objFun.SendHandSet(tUser[i].Trim(), txtSendDoc.Text.Trim(), myUserName.Value);
                }
            }
            // Written after the loop whatever the number of codes sent.
            Response.Write("<script>alert('发送手机短信操作成功！');window.close();</script>");

		}
	}
}
