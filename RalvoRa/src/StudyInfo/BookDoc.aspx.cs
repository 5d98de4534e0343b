/*
 * Shows either one knowledge item or a subject's introduction, but only to a visitor who carries
 * the ExamUserCode cookie. Page_Load reads the Exam* cookies. Without a user code, it sends the
 * browser back to Index.htm. Otherwise it URL-decodes the cookies, parses ID and SubjectID from
 * the request, and calls LoadInfo on the first request only. LoadInfo fills the title, content and
 * parent labels from BookItem when ID is non-zero, or from BookInfo when ID is zero.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// 知识内容
	/// </summary>
	public class BookDoc : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labUPID;
		protected System.Web.UI.WebControls.Label labBookTitle;
		protected System.Web.UI.WebControls.LinkButton LBPre;
		protected System.Web.UI.WebControls.LinkButton LBNext;
		protected System.Web.UI.WebControls.Label labContent;
		
		#region 示例程序中生成的代码
		// 注意: 下一位置是 ASP.NET Web 窗体设计器所必需的。
		//       请使用 Web 窗体设计器修改此文件。

		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		/// <summary>
		/// Used in LoadInfo to look up the parent item's name for the title prefix.
		/// </summary>
		private PublicFun objFun = new PublicFun();
        /// <summary>
        /// Zero selects the subject introduction in LoadInfo; any other value selects a BookItem
        /// row.
        /// </summary>
        private int strID=0;
		private int strSubjectID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced by the request's cookie of that name, which is null
			// when the browser did not send it.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			if(myUserCode==null || myUserCode.Value=="")
			{
				// The script moves the top frame to Index.htm and closes this window, and
				// Response.End stops the rest of the page from running.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			} 
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			
			    // Convert.ToInt32 throws on a non-numeric value, so both ID and SubjectID must be
			    // integers; ID=0 with SubjectID=5 shows subject 5's introduction.
			    strID=Convert.ToInt32(Request["ID"].ToString());
			    strSubjectID=Convert.ToInt32(Request["SubjectID"].ToString());
		
			    // On postback the labels are not reloaded and keep the text they had on the first
			    // request.
			    if(!IsPostBack)
			    {
				    LoadInfo();
			    }
	
			}
		}

		void LoadInfo()
		{
			string strConn="";
            strConn=ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection mycon;
			System.Data.SqlClient.SqlCommand mycmd;
			System.Data.SqlClient.SqlDataReader myReader;

            if(strID!=0)
			{
                strConn="";
                strConn=ConfigurationSettings.AppSettings["strConn"];
				mycon=new System.Data.SqlClient.SqlConnection(strConn);
				mycon.Open();
                mycmd=new System.Data.SqlClient.SqlCommand("select ItemName,ItemContent,UPID from BookItem where ID="+strID+" and SubjectID="+strSubjectID,mycon);
				
				// CloseConnection ties the connection's lifetime to the reader, so closing the
				// reader also closes mycon.
				myReader=mycmd.ExecuteReader(CommandBehavior.CloseConnection);
				// When no row matches, the labels keep their markup text and labUPID is left
				// unchanged.
				if(myReader.Read())
				{
					labContent.Text=myReader["ItemContent"].ToString();
					labBookTitle.Text=myReader["ItemName"].ToString();
					labUPID.Text=myReader["UPID"].ToString();
				}
				myReader.Close();
				mycmd.Dispose();
				mycon.Close();
				mycon.Dispose();

				// A UPID of "0" marks a top-level item; otherwise, with UPID 12 the title becomes
				// "<name of item 12>→<this item's name>".
				if(labUPID.Text!="0")
				    labBookTitle.Text=objFun.GetValues("select ItemName from  BookItem where ID="+labUPID.Text.Trim()+" and SubjectID="+strSubjectID,"ItemName")+"→"+labBookTitle.Text ;
			}
			else
			{
				strConn="";
				strConn=ConfigurationSettings.AppSettings["strConn"];
				mycon=new System.Data.SqlClient.SqlConnection(strConn);
				mycon.Open();
				mycmd=new System.Data.SqlClient.SqlCommand("select SubjectName,DocMemo from BookInfo where ID="+strSubjectID,mycon);
				myReader=mycmd.ExecuteReader(CommandBehavior.CloseConnection);
				if(myReader.Read())
				{
					labContent.Text=myReader["DocMemo"].ToString();
					// The subject name gets "简介" appended, marking the page as that subject's
					// introduction.
					labBookTitle.Text=myReader["SubjectName"].ToString()+"简介";
				}
				myReader.Close();
				mycmd.Dispose();
				mycon.Close();
				mycon.Dispose();
			}
		}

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
