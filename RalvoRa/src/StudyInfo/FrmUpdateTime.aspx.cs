/*
 * Shows a learner's total study time for one plan, along with the name of the lesson or book, and
 * adds time reported by the browser when the button is clicked. User identity comes from
 * URL-encoded cookies, and PlanID, DocID and TypeID come from the request. The first load stores a
 * start tick count in ViewState. The click handler caps the reported minutes by the time elapsed
 * since that tick and refuses the update if the user's newest LastDate is under ten minutes old.
 * It then re-reads the total and awards the plan's score once the required hours are reached.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Configuration;
	/// <summary>
	/// 显示时间
	/// </summary>
	public class FrmUpdateTime : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labLessionName;
		protected System.Web.UI.WebControls.Label labStudyTime;
		protected System.Web.UI.WebControls.Button update;
		protected string strReUserName="";
		protected string strReUserCode="";

		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// Filled from the request on every load, postbacks included, so the click handler can use
		/// them.
		/// </summary>
		private int strPlanID=0;
		private int strDocID=0;
		private string strTypeID="A";

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Without a user-code cookie, the script sends the top frame to Index.htm and
			// Response.End stops any further processing.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are stored URL-encoded, so they are decoded here before being used
				// in queries or shown.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				strPlanID=System.Convert.ToInt32(Request["PlanID"].ToString());
				strDocID=System.Convert.ToInt32(Request["DocID"].ToString());
				strTypeID=Request["TypeID"].ToString();

				if(!IsPostBack)
				{
					// A TypeID of "B" reads the name from LessionInfo; any other value reads it
					// from BookInfo.
					if(strTypeID=="B")
						labLessionName.Text=objFun.GetValues("select LessionName from LessionInfo where ID="+strDocID,"LessionName");
					else
						labLessionName.Text=objFun.GetValues("select SubjectName from BookInfo where ID="+strDocID,"SubjectName");

					int intTmpUseTime=0;
					string strTmpUserTime=objFun.GetValues("select CountTime from StudyUser where UserCode='"+SqlEscape(myUserCode.Value)+"' and PlanID="+strPlanID+"","CountTime");
					// No StudyUser row yields an empty string, which is shown as zero time.
					if(strTmpUserTime.Trim()=="")
						strTmpUserTime="0";
					intTmpUseTime=System.Convert.ToInt32(strTmpUserTime);
					if(intTmpUseTime==0)
						labStudyTime.Text="0小时0分";
					else
					{
						// CountTime is stored in minutes, so 135 is shown as 2小时15分.
						labStudyTime.Text=System.Convert.ToInt32(intTmpUseTime/60)+"小时";
						labStudyTime.Text=labStudyTime.Text+System.Convert.ToInt32(intTmpUseTime%60)+"分";
					}

					// Removes the study-plan tips addressed to this user for this plan, because
					// the user has now opened it.
					objFun.ExecuteSql("Delete from Systip where GetNumber='"+SqlEscape(myUserCode.Value)+"' and FormTable='StudyPlanInfo' and FormID="+strPlanID+"");
					// Kept in ViewState so it survives postbacks and limits how much time a click
					// can add.
					ViewState["StartTicks"]=System.DateTime.Now.Ticks;
				}
			}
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
			this.update.Click += new System.EventHandler(this.update_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void update_Click(object sender, System.EventArgs e)
		{
			string strHost;
			// Prefers the forwarded client address and falls back to REMOTE_ADDR.
			strHost=System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
			if(strHost=="" || strHost==null)	
				strHost=System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);

			// Newest LastDate across all of this user's plans, not just the current one.
			string strMaxDate=objFun.GetValues("select top 1 LastDate from StudyUser where UserCode='"+SqlEscape(myUserCode.Value)+"' order by LastDate desc","LastDate");
			string strUseTime=Request.Form["passedtime"].Trim();
			double dblUseTime;
			// Text that cannot be parsed counts as 0 minutes.
			if(!double.TryParse(strUseTime,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out dblUseTime))
				dblUseTime=0;
			double dblMaxTime=0;
			// If StartTicks is missing, the limit stays 0, so any positive reported time is cut to
			// 0.
			if(ViewState["StartTicks"]!=null)
				dblMaxTime=System.DateTime.Now.Subtract(new System.DateTime((long)ViewState["StartTicks"])).TotalMinutes;
			// The negated comparison also turns NaN into 0.
			if(!(dblUseTime>=0))
				dblUseTime=0;
			// Reporting 30 minutes after 12.7 real minutes gives floor(12.7) = 12; a value under
			// the limit, such as 5.5, is kept as it is.
			if(dblUseTime>dblMaxTime)
				dblUseTime=System.Math.Floor(dblMaxTime);
			// Invariant culture keeps '.' as the decimal separator inside the SQL text.
			strUseTime=dblUseTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
			if(strMaxDate.Trim()=="")
			{
				objFun.ExecuteSql("update StudyUser set CountTime=CountTime+"+strUseTime+",LoginIP='"+SqlEscape(strHost)+"',LastDate='"+System.DateTime.Now.ToString()+"' where UserCode='"+SqlEscape(myUserCode.Value)+"' and PlanID="+strPlanID+"");
			}
			else
			{
				// With a last update at 10:00 and the time now 10:05, 09:55 >= 10:00 is false, so
				// the alert is shown and nothing is saved or refreshed.
				if(System.DateTime.Now.AddMinutes(-10)>=System.Convert.ToDateTime(strMaxDate))
				{
					objFun.ExecuteSql("update StudyUser set CountTime=CountTime+"+strUseTime+",LoginIP='"+SqlEscape(strHost)+"',LastDate='"+System.DateTime.Now.ToString()+"' where UserCode='"+SqlEscape(myUserCode.Value)+"' and PlanID="+strPlanID+"");
				}
				else
				{
					Response.Write("<script>alert('请认真学习,不要作弊！')</script>");
					return;
				}
			}

			int intTmpUseTime=0;
			// Re-reads the stored total so the label and the score check reflect the update just
			// made.
			string strTmpUserTime=objFun.GetValues("select CountTime from StudyUser where UserCode='"+SqlEscape(myUserCode.Value)+"' and PlanID="+strPlanID+"","CountTime");
			if(strTmpUserTime.Trim()=="")
				strTmpUserTime="0";
			intTmpUseTime=System.Convert.ToInt32(strTmpUserTime);
			if(intTmpUseTime==0)
				labStudyTime.Text="0小时0分";
			else
			{
				labStudyTime.Text=System.Convert.ToInt32(intTmpUseTime/60)+"小时";
				labStudyTime.Text=labStudyTime.Text+System.Convert.ToInt32(intTmpUseTime%60)+"分";
			}
			
			UpdateUserStudyFen(intTmpUseTime);
		}

		/// <summary>
		/// 更新学科成绩
		/// </summary>
		/// <param name="intTmpUseTime"></param>
		private void UpdateUserStudyFen(int intTmpUseTime)
		{
			//学习计划总时间
			double intStudyLongTime=0;
			//设置达到分数
			int intStudyFen=0;
			//学科名称
			string strPlanName="";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myConn=new System.Data.SqlClient.SqlConnection(strConn);
			myConn.Open();
			System.Data.SqlClient.SqlCommand myCommand=new System.Data.SqlClient.SqlCommand("select PlanName,StudyLongTime,StudyFen from StudyPlanInfo where ID="+strPlanID+"",myConn);
			// CloseConnection makes closing the reader close myConn as well.
			System.Data.SqlClient.SqlDataReader MyReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			// When no plan row exists, the required time stays 0, so any total qualifies with a
			// score of 0 and an empty plan name.
			if(MyReader.Read())
			{
				// StudyLongTime is in hours; multiplying by 60 compares it with CountTime minutes,
				// so 2 becomes 120.
				intStudyLongTime=System.Convert.ToDouble(MyReader["StudyLongTime"].ToString())*60;
				intStudyFen=System.Convert.ToInt32(MyReader["StudyFen"].ToString());
				strPlanName=MyReader["PlanName"].ToString();
			}
			MyReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();

			if(System.Convert.ToDouble(intTmpUseTime)>=intStudyLongTime)
			{
				// The insert runs only when no 'S' row exists for this user and plan, so the score
				// is recorded once.
				if(objFun.GetValues("select ID from UserStudyFen where UserCode='"+SqlEscape(myUserCode.Value)+"' and FormID="+strPlanID+" and ExamOrStudy='S'","ID")=="")
				{
					objFun.ExecuteSql("insert into UserStudyFen(UserCode,ExamStudyName,StudyFen,InputDate,FormID,ExamOrStudy) values('"+SqlEscape(myUserCode.Value)+"','"+SqlEscape(strPlanName)+"','"+intStudyFen+"','"+System.DateTime.Now.ToShortDateString()+"','"+strPlanID+"','S')");
				}
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string strValue)
		{
			// Null becomes an empty string; each single quote is doubled so it stays inside the
			// quoted SQL literal.
			return strValue==null ? "" : strValue.Replace("'","''");
		}
	}
}
