/*
 * Shows one user's profile and archived exam results on a page. Page_Load picks the user code,
 * then ShowUserInfo fills the profile labels and ShowGradeInfo builds the grade table. Both
 * methods read the shared strUserCode field, so it must be set before they run. Each method opens
 * and closes its own database connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// LookUserHistory 的摘要说明。
	/// </summary>
	public class LookUserHistory : System.Web.UI.Page
	{
		//控件变量声明
		protected System.Web.UI.WebControls.Label labUserCode;
		protected System.Web.UI.WebControls.Label labUserName;
		protected System.Web.UI.WebControls.Label labUserSex;
		protected System.Web.UI.WebControls.Label labUserDept;
		protected System.Web.UI.WebControls.Label labUserWorker;
		protected System.Web.UI.WebControls.Label labDate;
		protected System.Web.UI.WebControls.Label labGradeList;
		protected System.Web.UI.WebControls.Label labUserHand;

		//用户账号
		string strUserCode="";
		PublicFun objFun=new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			//参数获取 用户代码
			strUserCode = objFun.CheckString(Request["UserCode"].ToString());
			// When the level cookie is missing or equals "A", the query-string code is thrown away
			// and the ExamUserCode cookie is used, so such users only see their own records; with
			// no code cookie the code becomes empty.
			if (Request.Cookies["ExamUserLevel"] == null || Request.Cookies["ExamUserLevel"].Value == "A")//考生(及未登录者)只能查看自己的成绩
				strUserCode = Request.Cookies["ExamUserCode"] == null ? "" : objFun.CheckString(Server.UrlDecode(Request.Cookies["ExamUserCode"].Value));
			//显示日期
			labDate.Text = System.DateTime.Now.ToLongDateString();
			//显示用户信息
			ShowUserInfo();
			//显示考试成绩
			ShowGradeInfo();
		}

		//显示用户信息
		void ShowUserInfo()
		{
			//建立连接
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();

			string strSQL="select a.UserCode,a.UserName,a.UserSex,b.DeptName,a.Worker,a.HandCombNO from UserInfo a,DeptInfo b where a.DeptID=b.ID and a.UserCode=@UserCode";
			SqlCommand myCom = new SqlCommand(strSQL,myConn);
			myCom.Parameters.AddWithValue("@UserCode", strUserCode.Trim());
			// CloseConnection makes closing the reader also close the connection.
			SqlDataReader myReader = myCom.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first matching row is shown. If no user matches, the labels keep whatever
			// text they already had.
			if(myReader.Read())
			{
				// Database values are HTML-encoded because the label renders its text as markup.
				labUserCode.Text=HttpUtility.HtmlEncode(myReader["UserCode"].ToString());
				labUserName.Text=HttpUtility.HtmlEncode(myReader["UserName"].ToString());
				labUserSex.Text=HttpUtility.HtmlEncode(myReader["UserSex"].ToString());
				labUserDept.Text=HttpUtility.HtmlEncode(myReader["DeptName"].ToString());
				labUserWorker.Text=HttpUtility.HtmlEncode(myReader["Worker"].ToString());
				labUserHand.Text=HttpUtility.HtmlEncode(myReader["HandCombNO"].ToString());
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}

		//显示考试记录
		void ShowGradeInfo()
		{
			string strDT="";	//考试时间
			//建立连接
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();

			string strSQL="select UserCode,UserName,ID,SubjectName,ExamName,InputTime,LastDate,GetCountFen from GradeArchiveFile where UserCode=@UserCode order by ID";
			SqlCommand myCom = new SqlCommand(strSQL,myConn);
			myCom.Parameters.AddWithValue("@UserCode", strUserCode.Trim());
			SqlDataReader myReader = myCom.ExecuteReader(CommandBehavior.CloseConnection);
			// Each archived record, in ID order, adds one table row to labGradeList. The text is
			// appended to what the label already held.
			while(myReader.Read())
			{
				labGradeList.Text=labGradeList.Text+"<tr>";
				// Each query value is URL-encoded on its own, and the whole href is then
				// attribute-encoded when it is written into the anchor.
				string strHref="LookArchiveUserPaper.aspx?ID="+Server.UrlEncode(myReader["ID"].ToString())+"&UserCode="+Server.UrlEncode(myReader["UserCode"].ToString())+"&UserName="+Server.UrlEncode(myReader["UserName"].ToString());
				labGradeList.Text=labGradeList.Text+"<td><a href='"+HttpUtility.HtmlAttributeEncode(strHref)+"' target=_blank>"+HttpUtility.HtmlEncode(myReader["ExamName"].ToString())+"</a></td>";

				labGradeList.Text=labGradeList.Text+"<td>"+HttpUtility.HtmlEncode(myReader["SubjectName"].ToString())+"</td>";

				// A DBNull LastDate turns into "" through ToString, so the date falls back to
				// InputTime. For example, a null LastDate with InputTime 2020-03-05 shows the long
				// date for 2020-03-05.
				if(myReader["LastDate"].ToString()=="")
					strDT=Convert.ToDateTime(myReader["InputTime"]).ToLongDateString();
				else
					strDT=Convert.ToDateTime(myReader["LastDate"]).ToLongDateString();
				labGradeList.Text=labGradeList.Text+"<td width='120' align='center'>"+strDT+"</td>";

				// The score is shown with the 分 suffix appended.
				labGradeList.Text=labGradeList.Text+"<td width='80' align='center'>"+HttpUtility.HtmlEncode(myReader["GetCountFen"].ToString())+"分</td>";

				labGradeList.Text=labGradeList.Text+"<td>&nbsp;</td>";
				labGradeList.Text=labGradeList.Text+"</tr>";
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs.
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
