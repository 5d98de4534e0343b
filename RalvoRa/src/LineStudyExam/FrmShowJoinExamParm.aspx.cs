/*
 * Serves the page where a signed-in examinee sees an exam paper's details and the time window for
 * taking it. Page_Load reads the examinee's identity from URL-encoded cookies and the paper id
 * from the request. When there is no user code cookie, it sends the browser back to Index.htm. On
 * the first request ShowPaperInfo loads the paper, works out how many minutes remain, and stores
 * the start time, projected end time and remaining minutes in hidden inputs. On every request
 * EditUserStatus then records the client IP, the date and the current time on the examinee's
 * ExamUser row.
 */
namespace RalvoRa.LineStudyExam
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// FrmShowJoinExamParm 的摘要说明。
	/// </summary>
	public class FrmShowJoinExamParm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labUserCode;
		/// <summary>
		/// StartTime holds the clock time the page was served, and EndTime holds that time plus the
		/// remaining minutes, both as long time strings.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
		/// <summary>
		/// SumTime holds the minutes left for this examinee. EditUserStatus reads it back as an
		/// integer on postback, so it must stay a whole number.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.WebControls.Label labShowUserName;
		protected System.Web.UI.WebControls.Label labShowUserSex;
		protected System.Web.UI.WebControls.Label labShowDeptName;
		
		/// <summary>
		/// Each cookie field holds one URL-encoded identity value of the examinee, decoded in place
		/// by Page_Load.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myDeptName = null;
		private HttpCookie myUserStyle = null;
		private PublicFun  objFun = new PublicFun();

		protected int intPaperID=0;
		protected string strExamType="";
		protected string strStartTime=null;
		protected string strEndTime=null;
		protected string strSumTime=null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new System.Web.HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];

			myUserName = new System.Web.HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];

			myDeptID = new System.Web.HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];

			myDeptName = new System.Web.HttpCookie("ExamDeptName");
			myDeptName = Request.Cookies["ExamDeptName"];

			myUserStyle = new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new System.Web.HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];

			// Response.End stops the page here, so nothing below runs without a user code.
			if(myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{	
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myDeptName.Value = Server.UrlDecode(myDeptName.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				
				// PaperID must be present and numeric. A missing or non-integer value throws
				// before anything is shown.
				intPaperID = Convert.ToInt32(Request["PaperID"].ToString());
				strExamType = objFun.CheckString(Request["ExamType"].ToString());
				
				// Paper details and hidden timer values are filled only on the first request. A
				// postback keeps what the form sent back and only refreshes the status row.
				if(!IsPostBack)
				{
					labUserCode.Text = myUserCode.Value;
					labShowUserName.Text = myUserName.Value;
					labShowUserSex.Text = myUserSex.Value;
					labShowDeptName.Text = myDeptName.Value;
					
					ShowPaperInfo();

					//编辑用户在服务器上的状态
					EditUserStatus();
				}
				else
				{
					EditUserStatus();
				}
			}
		}
		
		private void EditUserStatus()
		{
			string strSql="";

			//开始时间
			strStartTime = ((HtmlInputControl)StartTime).Value.Trim();
			this.strStartTime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

			//已用考试时间
			int intExamTime =0;
			int intSumTime=0;
			int d=0;
			intExamTime = Convert.ToInt32(labTime.Text.Trim());
			intSumTime = Convert.ToInt32(((HtmlInputControl)SumTime).Value.Trim());
			d = intExamTime - intSumTime;
			strEndTime = Convert.ToDateTime(((HtmlInputControl)StartTime).Value.Trim()).AddMinutes(d).ToLongTimeString(); 

			// A proxy-forwarded address is preferred, with REMOTE_ADDR used when that header is
			// empty or absent.
			string strIP = Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
			if(strIP == "" || strIP == null) 
				strIP = Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);

			//结束时间
			this.strEndTime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
	
			// The EndTime written is the current clock as H:M:S without zero padding, so 9:05:03
			// is stored as "9:5:3". Single quotes in the IP and user code are doubled before being
			// placed in the SQL text.
			strSql = "update ExamUser set LastDate='" + DateTime.Now.ToShortDateString() + "',LoginIP='" + strIP.Replace("'", "''") + "',EndTime='" + strEndTime + "' where UserCode='" + myUserCode.Value.Trim().Replace("'", "''") + "' and PaperID=" + intPaperID ;
			objFun.ExecuteSql(strSql);
		}
		
		private void ShowPaperInfo()
		{
			string strConn="",strSql="";
			strConn = ConfigurationSettings.AppSettings["strConn"];

			SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();

			strSql = "select ExamName,SubjectName,PaperFen,ExamTime from PaperInfo where ID=" + intPaperID;
			SqlCommand myComm = new SqlCommand(strSql,myConn);
			// CloseConnection means closing the reader also closes myConn. The explicit Close and
			// Dispose calls below still run.
			SqlDataReader myDr = myComm.ExecuteReader(CommandBehavior.CloseConnection);

			if(myDr.Read())
			{
				labExamName.Text = myDr["ExamName"].ToString();
				labSubject.Text = myDr["SubjectName"].ToString();
				labFen.Text = myDr["PaperFen"].ToString();
				labTime.Text = myDr["ExamTime"].ToString();
				
				int a = 0;
				string strEndTime="";
				string strStartTime="";
				a = Convert.ToInt32(myDr["ExamTime"].ToString().Trim());

				// An empty stored EndTime means no earlier time is recorded for this examinee and
				// paper, so the full exam length is offered.
				strEndTime = objFun.GetValues("select EndTime from ExamUser where UserCode='" + myUserCode.Value.Replace("'", "''") + "' and PaperID=" + intPaperID,"EndTime");
				if(strEndTime.Trim() == "")
				{
					((HtmlInputControl)SumTime).Value = myDr["ExamTime"].ToString();
				}
				else
				{
					strStartTime = objFun.GetValues("select StartTime from ExamUser where UserCode='" + myUserCode.Value.Replace("'", "''") + "' and PaperID=" + intPaperID,"StartTime");
					// Both values are times of day, so Convert.ToDateTime puts them on the same
					// date. A negative span means the session crossed midnight, and adding a day
					// corrects it: start 23:50 and end 00:10 give -23:40, plus 24h is 20 minutes.
					TimeSpan t = Convert.ToDateTime(strEndTime)-Convert.ToDateTime(strStartTime);
					if (t < TimeSpan.Zero) t = t.Add(TimeSpan.FromDays(1));
					// b truncates to whole minutes used. When it reaches the exam length a, the
					// full length is offered again. Otherwise a-b is offered, so 90 and 20 give
					// 70.
					int b = (int)t.TotalMinutes;
					if ( b >= a )
					{
						((HtmlInputControl)SumTime).Value = myDr["ExamTime"].ToString();
					}
					else
					{
						((HtmlInputControl)SumTime).Value = Convert.ToString(a-b);
					}
				}
				((HtmlInputControl)StartTime).Value = DateTime.Now.ToLongTimeString();

				// The projected finish stored in EndTime is now plus the remaining minutes held in
				// SumTime.
				strStartTime = ((HtmlInputControl)StartTime).Value;
				((HtmlInputControl)EndTime).Value = DateTime.Now.AddMinutes(Convert.ToDouble(((HtmlInputControl)SumTime).Value)).ToLongTimeString(); 
			}
			else
			{
				// When no paper row matches, the browser shows an alert and closes the window. The
				// reader and connection are still closed below.
				Response.Write("<script>alert('对不起，没有读取到相关数据！');window.close();</script>");
			}
			myDr.Close();
			myComm.Dispose();
			myConn.Close();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before the base class raises
		/// Init.
		/// </summary>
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
