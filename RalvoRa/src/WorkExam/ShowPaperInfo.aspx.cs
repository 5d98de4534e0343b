/*
 * Shows one WorkPaperInfo record, chosen by the ID query value, as read-only labels. Page_Load
 * reads the Exam* login cookies, sends a visitor without ExamUserCode back to Index.htm, and
 * decodes the cookie values. On the first request only, it then passes the objFun.CheckInfo gate
 * before LoadInfo fills the labels. Postbacks repeat the cookie and ID steps but skip the gate and
 * the load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.WorkExam
{
	/// <summary>
	/// PaperInfo 的摘要说明。
	/// </summary>
	public class ShowPaperInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labExamNameTip;
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubjectName;
		protected System.Web.UI.WebControls.Label labRubricDistTip;
		protected System.Web.UI.WebControls.Label labRubricDist;
		protected System.Web.UI.WebControls.Label labMemoDistTip;
		protected System.Web.UI.WebControls.Label labMemoDist;
		protected System.Web.UI.WebControls.Label labExamTimeTip;
		protected System.Web.UI.WebControls.Label labExamTime;
		protected System.Web.UI.WebControls.Label labPaperStartTimeTip;
		protected System.Web.UI.WebControls.Label labPaperStartTime;
		protected System.Web.UI.WebControls.Label labPaperEndTime;
		protected System.Web.UI.WebControls.Label labInputManTip;
		protected System.Web.UI.WebControls.Label labInputMan;
		protected System.Web.UI.WebControls.Label labInputTimeTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;

		//定义Cookie
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		//定义公共方法类
		private PublicFun objFun = new PublicFun();
		private string intID="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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

			// Request["ID"] goes through Convert.ToInt32 first, so a missing ID becomes "0" and
			// non-numeric text throws before any SQL is built; for example "?ID=12" yields "12".
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			// An absent or empty ExamUserCode cookie counts as not logged in: the script sends the
			// top frame to Index.htm and closes this window, and Response.End stops the request so
			// nothing below runs.
			if(myUserCode==null || myUserCode.Value == "")   
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				if (!IsPostBack)
				{
					//检查是否授权
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					else
						LoadInfo();
				}
			}
		}
		/// <summary>
		/// The reader is opened with CommandBehavior.CloseConnection, so closing it also closes
		/// objConn; the later Close and Dispose calls only finish the cleanup.
		/// </summary>
		private void LoadInfo()
		{
			string strsql="";

			//执行SQL语句
			string myConnString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(myConnString);
			objConn.Open();

			strsql="select * from WorkPaperInfo where ID=" + intID;
	
			SqlCommand objCmd=new SqlCommand(strsql, objConn);
			SqlDataReader myDataReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first matching row is read; when no row matches, the labels keep their
			// markup text.
			if (myDataReader.Read())
			{
				labSubjectName.Text=myDataReader["SubjectName"].ToString();
				labExamName.Text=myDataReader["ExamName"].ToString();

				string[] strArr,strArr1;
				// RubricDist and MemoDist are '#'-separated values of which only the first part is
				// shown, so "25#..." displays 25 in red. Split always returns at least one
				// element, so index 0 exists even without a '#'.
				strArr=myDataReader["RubricDist"].ToString().Split('#');
				strArr1=myDataReader["MemoDist"].ToString().Split('#');

				labRubricDist.Text="测评试题:<font color='red'>" + strArr[0].ToString() + "</font>道";
				labMemoDist.Text="测评试题:" + strArr1[0].ToString();

				labPaperStartTime.Text=myDataReader["PaperStartTime"].ToString();
				labPaperEndTime.Text=myDataReader["PaperEndTime"].ToString();
				labInputMan.Text=myDataReader["InputMan"].ToString();
				// The stored value is turned into text and parsed back into a DateTime, so both
				// steps and the short date format follow the server's current culture.
				labInputTime.Text=Convert.ToDateTime(myDataReader["InputTime"].ToString()).ToShortDateString();
			}
			myDataReader.Close();
			objCmd.Dispose();
			objConn.Close();
			objConn.Dispose();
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
