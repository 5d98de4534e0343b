/*
 * Shows and saves the typing-exam settings: the exam window's start and end date and time, the
 * allowed duration and the join count. Every request reads the user's ManagRubric right from
 * UserPower so that the save handler can check it on postback. The first load fills the form from
 * ZiSetInfo, or falls back to defaults when no duration is stored. Saving replaces the settings
 * table's contents with a single row built from the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// ParmSet 的摘要说明。
	/// </summary>
	public class ParmSet : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageRubric;
		protected System.Web.UI.WebControls.Image ImageStand;
		protected System.Web.UI.WebControls.Image ImageGrade;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.DropDownList DDLStartH;
		protected System.Web.UI.WebControls.DropDownList DDLStartM;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList DDLEndH;
		protected System.Web.UI.WebControls.DropDownList DDLEndM;
		protected System.Web.UI.WebControls.TextBox txtTime;
		protected System.Web.UI.WebControls.Image ImageParmSet;
		protected System.Web.UI.WebControls.TextBox txtJoinNum;


		/// <summary>
		/// The user code cookie is required. The other cookies are decoded without a null check, so
		/// they must be present too.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断用户是否已登陆
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			if (myUserCode == null || myUserCode.Value =="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// The right is looked up on every request, postbacks included, because each new
				// page instance starts it at N and ImgButEdit_Click reads it.
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagRubric");

				if(!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes" )
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						//显示设置参数
						string strConn = "";
						strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						SqlConnection myConn = new SqlConnection(strConn);
						myConn.Open();
						SqlCommand myCmd=new SqlCommand("select * from ZiSetInfo",myConn);
						SqlDataReader dr=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
						// Only the first settings row is read, which matches the single row the
						// save handler leaves.
						if (dr.Read())
						{
							txtTime.Text=dr["ExamTime"].ToString();
							txtStartDate.Text=Convert.ToDateTime(dr["ExamStart"]).ToShortDateString();
							txtEndDate.Text=Convert.ToDateTime(dr["ExamEnd"]).ToShortDateString();
							txtJoinNum.Text=dr["JoinNum"].ToString();

							// The hour is matched through Hour.ToString(), so hour items need
							// unpadded values such as 8. The minute is the two characters after
							// the first colon of the stored value's string form, such as 05 from
							// 8:05:00, so minute items need two digits.
							DDLStartH.Items.FindByValue(Convert.ToDateTime(dr["ExamStart"]).Hour.ToString()).Selected=true;
							DDLStartM.Items.FindByValue(dr["ExamStart"].ToString().Substring(dr["ExamStart"].ToString().IndexOf(":") + 1,2)).Selected=true;
							DDLEndH.Items.FindByValue(Convert.ToDateTime(dr["ExamEnd"]).Hour.ToString()).Selected=true;
							DDLEndM.Items.FindByValue(dr["ExamEnd"].ToString().Substring(dr["ExamEnd"].ToString().IndexOf(":") + 1,2)).Selected=true;
						}
						dr.Close();
						myCmd.Dispose();
						myConn.Close();
						myConn.Dispose();

						// An empty duration, including when no settings row exists, means
						// defaults: 5 minutes, today until tomorrow, and a join count of 1.
						if (txtTime.Text.Trim()=="" )
						{
							txtTime.Text="5"; 
							txtStartDate.Text=DateTime.Now.ToShortDateString() ;
							txtEndDate.Text=DateTime.Now.AddDays(1).ToShortDateString() ;
							txtJoinNum.Text="1";
						}
					}
				}
			}
		}

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		//权限信息
		string strManagPower="N";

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//重设系统参数
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Checks run in order: the right must be Y, a duration must be given, and both dates
			// must parse with the start not after the end. Only the dates are compared here, not
			// the chosen hours and minutes.
			DateTime dtStart,dtEnd;
			if (strManagPower!="Y")
				Response.Write("<script>alert('试题总管理权限未开放！')</script>");
			else if(txtTime.Text.Trim()=="")
				Response.Write("<script>alert('请输入考试时间时长！')</script>");
			else if (!DateTime.TryParse(txtStartDate.Text,out dtStart) || !DateTime.TryParse(txtEndDate.Text,out dtEnd) || dtStart>dtEnd)
				Response.Write("<script>alert('考试结束时间不能早于起始时间！')</script>");
			else
			{
				//考试开始结束时间设置
				string StartTime=txtStartDate.Text.Trim()+" " + DDLStartH.SelectedItem.Value + ":" + DDLStartM.SelectedItem.Value ;
				// Each bound is the date text, a space, then the selected hour and minute joined
				// by a colon.
				string EndTime=txtEndDate.Text.Trim()+" " + DDLEndH.SelectedItem.Value + ":" + DDLEndM.SelectedItem.Value ;
					
				//开始保存考试规则参数
				objFun.ExecuteSql("delete from ZiSetInfo;insert into ZiSetInfo(ExamStart,ExamEnd,ExamTime,JoinNum) values('"+ StartTime.Replace("'","''") + "','" + EndTime.Replace("'","''") + "','" + txtTime.Text.Trim().Replace("'","''") + "','" + txtJoinNum.Text.Trim().Replace("'","''") + "')");
				// The delete and insert above run as one batch, leaving ZiSetInfo with only the
				// newly saved row that Page_Load reads.
				Response.Write("<script>alert('打字考试参数设置成功！')</script>");
			}
		}
	}
}
