/*
 * Renders the header frame of the rubric section. Each load reads the login cookies and sends a
 * browser that has no ExamUserCode value back to Index.htm in the top window; otherwise it
 * URL-decodes the cookie values in place. On the first load only, it calls objFun.CheckInfo and
 * shows an alert unless that returns "Yes". When the check passes and the style cookie holds "Y",
 * four header images switch to alternate gifs: the edit tab gets the B image and the others get
 * the A image. Page_Load never changes ImgManagBook.
 */
namespace RalvoRa.RubricInfo {
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    
    /// <summary>
    /// EditRubricTop 的摘要说明。
    /// </summary>
    public class EditRubricTop : System.Web.UI.Page {
        /// <summary>
        /// These fields are reassigned on every load from the request's cookies, so they describe
        /// only the current request.
        /// </summary>
        private System.Web.HttpCookie myUserCode = null;
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        private PublicFun objFun = new PublicFun();
        protected System.Web.UI.WebControls.Image ImgQueryRubric;
        protected System.Web.UI.WebControls.Image ImgEditRubricInfo;
        protected System.Web.UI.WebControls.Image ImgCountRubric;
        protected System.Web.UI.WebControls.Image ImgManagRubric;
        protected System.Web.UI.WebControls.Image ImgManagBook;
        
        private void Page_Load(object sender, System.EventArgs e) {
            // Each new HttpCookie is replaced at once by the lookup result, so a field ends up
            // null when the browser did not send that cookie.
            myUserCode = new HttpCookie("ExamUserCode");
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            // 在此处放置用户代码以初始化页面
            if ((myUserCode == null)||(myUserCode.Value == ""))
            {
                // Setting top.location replaces the whole frameset. Response.End then ends the
                // response, so no page markup follows the script.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // The decoded values are written back into the cookie objects themselves, and
                // later comparisons such as the "Y" style test use the decoded text.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                // The images are set only on the first request. Postbacks do not reassign them
                // here.
                if (!IsPostBack)
                    if (objFun.CheckInfo() != "Yes")
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        // Only the exact value "Y" selects the alternate images. Any other value
                        // leaves the URLs set in the markup.
                        if (myUserStyle.Value == "Y")
                        {
							ImgQueryRubric.ImageUrl = "../image/BigImg/Head/QueryRubricA.gif";
							ImgEditRubricInfo.ImageUrl = "../image/BigImg/Head/EditRubricB.gif";
							ImgCountRubric.ImageUrl = "../image/BigImg/Head/CountRubricA.gif";
							ImgManagRubric.ImageUrl = "../image/BigImg/Head/ManagRubricA.gif";
						}
				    }
            }
        }
        
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit raises Init, so the handler is
        /// in place before Load fires.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
