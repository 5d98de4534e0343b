/*
 * Shows one item chosen by the ID query value. After the login cookie check, the first request
 * runs objFun.CheckInfo, converts the caption labels when the style is "Y", adds one to the item's
 * ReadNum, and fills the data labels through LoadInfo. The count is raised before LoadInfo reads
 * it, so an item stored with ReadNum 5 is shown as 6. The attachment, courseware and video links
 * appear only when the matching file name is non-empty.
 */
namespace RalvoRa.RubricInfo
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Data.SqlClient;
	/// <summary>
	///        Summary description for ShowItemInfo.
	/// </summary>
	public class ShowItemInfo : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label labTip;
        protected System.Web.UI.WebControls.Label labTitleInfoTip;
        protected System.Web.UI.WebControls.Label labTitleInfo;
        protected System.Web.UI.WebControls.Label labContentInfoTip;
        protected System.Web.UI.WebControls.Label labContentInfo;
        protected System.Web.UI.WebControls.Label labItemFileNameTip;
        protected System.Web.UI.WebControls.Label labItemFileName;
        protected System.Web.UI.WebControls.Label labTextFileNameTip;
        protected System.Web.UI.WebControls.Label labTextFileName;
        protected System.Web.UI.WebControls.Label labVodFileNameTip;
        protected System.Web.UI.WebControls.Label labVodFileName;
        protected System.Web.UI.WebControls.Label labReadNumTip;
        protected System.Web.UI.WebControls.Label labReadNum;
        protected System.Web.UI.WebControls.Label labUserNameTip;
        protected System.Web.UI.WebControls.Label labUserName;
        protected System.Web.UI.WebControls.Label labInputTimeTip;
        protected System.Web.UI.WebControls.Label labInputTime;
        protected System.Web.UI.WebControls.ImageButton ImgButClose;
        
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();

        /// <summary>
        /// The item ID as text; it stays "0" until Page_Load sets it, and it is joined directly
        /// into both SQL statements.
        /// </summary>
        private string intID="0";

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
            
			// Convert.ToInt32 turns a missing ID into 0 and throws FormatException on non-numeric
			// text, so objFun.CheckString receives only an integer's digits. This runs before the
			// login check.
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			//if get nothing ,remaind to login
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			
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
					// Any result other than "Yes" writes only this alert, which skips both the
					// read count and LoadInfo and leaves the labels as they are in the markup.
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
				}
				else
				{
					if(myUserStyle.Value=="Y")
					{
                        ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif";

                        // Only the fixed caption labels go through objFun.ConvertGBBig; the data
                        // labels are filled afterwards by LoadInfo.
                        labTip.Text=objFun.ConvertGBBig(labTip.Text);
                        labTitleInfoTip.Text=objFun.ConvertGBBig(labTitleInfoTip.Text);
                        labContentInfoTip.Text=objFun.ConvertGBBig(labContentInfoTip.Text);
                        labItemFileNameTip.Text=objFun.ConvertGBBig(labItemFileNameTip.Text);
                        labTextFileNameTip.Text=objFun.ConvertGBBig(labTextFileNameTip.Text);
                        labVodFileNameTip.Text=objFun.ConvertGBBig(labVodFileNameTip.Text);
                        labReadNumTip.Text=objFun.ConvertGBBig(labReadNumTip.Text);
                        labUserNameTip.Text=objFun.ConvertGBBig(labUserNameTip.Text);
                        labInputTimeTip.Text=objFun.ConvertGBBig(labInputTimeTip.Text);
					}
                    // This runs only on the first request, so postbacks from this page do not
                    // raise the count again.
                    objFun.ExecuteSql("update ItemInfo set ReadNum=ReadNum+1 where ID="+intID);
					LoadInfo();
				}
			}
		}
        /// <summary>
        /// Reads the item joined to UserInfo on InputMan = UserCode. When no row matches, for
        /// example an unknown ID or an input user missing from UserInfo, every data label keeps its
        /// markup text.
        /// </summary>
        private void LoadInfo()
        {
            string strSql;
            string strConn;
            strConn=ConfigurationSettings.AppSettings["strConn"];
            SqlConnection myCn=new SqlConnection(strConn);
            myCn.Open();
            strSql="select a.TitleInfo,a.ContentInfo,a.ItemFileName,a.TextFileName,a.VodFileName,a.ReadNum,b.UserName,a.InputTime from ItemInfo a,UserInfo b where b.UserCode=a.InputMan and a.ID="+intID;
            SqlCommand myCm=new SqlCommand(strSql,myCn);
            SqlDataReader myCr=myCm.ExecuteReader(CommandBehavior.CloseConnection);
            if(myCr.Read())
            {
                // Stored values are HTML-encoded so any markup in them shows as plain text.
                labTitleInfo.Text=Server.HtmlEncode(myCr["TitleInfo"].ToString());
                labContentInfo.Text=Server.HtmlEncode(myCr["ContentInfo"].ToString());
                labReadNum.Text=Server.HtmlEncode(myCr["ReadNum"].ToString());
                labUserName.Text=Server.HtmlEncode(myCr["UserName"].ToString());
                labInputTime.Text=Server.HtmlEncode(myCr["InputTime"].ToString());
                // DBNull.ToString() returns "", so both a null and an empty file name leave the
                // link label unset.
                if(myCr["ItemFileName"].ToString()!="")
                {
                    // The file name is URL-encoded into the FrmDownLoad.aspx query string, and the
                    // link opens in a new window.
                    labItemFileName.Text="<a href='../FrmDownLoad.aspx?FileName="+Server.UrlEncode(myCr["ItemFileName"].ToString())+"' target='_blank'>查看附件</a>";
                }
                if(myCr["TextFileName"].ToString()!="")
                {
                    labTextFileName.Text="<a href='../FrmDownLoad.aspx?FileName="+Server.UrlEncode(myCr["TextFileName"].ToString())+"' target='_blank'>查看课件</a>";
                }
                if(myCr["VodFileName"].ToString()!="")
                {
                    // The name is first escaped for a single-quoted JavaScript string and then
                    // HTML-encoded, because the browser HTML-decodes the onclick attribute before
                    // running it; this way the script receives exactly the JsStringEncode output.
                    labVodFileName.Text="<a href='#' onclick=\"javascript:ShowVodInfo('"+Server.HtmlEncode(JsStringEncode(myCr["VodFileName"].ToString()))+"')\">在线播放</a>";
                }
            }
            myCr.Close();
            myCn.Close();
            myCn.Dispose();
        }

        /// <summary>
        /// The backslash is escaped first so the backslashes added later for quotes and line breaks
        /// are not doubled again; for example, a\b'c becomes a\\b\'c, and a line feed becomes \n.
        /// </summary>
        private static string JsStringEncode(string strValue)
        {
            return strValue.Replace("\\","\\\\").Replace("'","\\'").Replace("\r","\\r").Replace("\n","\\n");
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
