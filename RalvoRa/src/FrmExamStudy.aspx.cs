/*
 * Builds a signed-in candidate's home page from two grids: the exams they may enter and the study
 * plans assigned to them. Page_Load reads the login cookies and sends the browser to Index.htm
 * when the user code is missing. On first load it clears this user's paper notices and stops
 * before binding anything once the ongoing-exam count reaches the limit. Otherwise it binds both
 * grids and may queue the warning popup. The paging handlers rerun the loaders, and each
 * ItemDataBound handler rewrites cells by index into progress text, date ranges and links gated by
 * dates, status flags and study completion.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
namespace RalvoRa
{
	/// <summary>
	/// FrmExamStudy 的摘要说明。
	/// </summary>
	public class FrmExamStudy : System.Web.UI.Page 
	{
		/// <summary>
		/// Login cookies filled in Page_Load; their values are URL-decoded in place there, so every
		/// later read of myUserCode.Value, in both loaders and the exam row handler, sees the
		/// decoded text.
		/// </summary>
		private HttpCookie myUserCode=null; //UserCode
		private HttpCookie myUserName=null; //UserName
		private HttpCookie myUserSex=null; //UserSex
		private HttpCookie myDeptID=null; //DeptID
		private HttpCookie myUserStyle=null; //UserStyle
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Study plan grid; its rows are reformatted in DataGridStudy_ItemDataBound, which
		/// addresses cells by position.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DataGridStudy;
		/// <summary>
		/// Exam grid; DataGridExam_ItemDataBound reads cells 0 to 13 by position, so the column
		/// order here must match those indexes.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DataGridExam;

		private void Page_Load(object sender, System.EventArgs e)
		{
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

			// A missing or empty user code cookie is treated as not signed in: the script replaces
			// the top frame with Index.htm and Response.End stops the page.
			if (myUserCode == null || myUserCode.Value == "")
			{
			
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
			
				myUserCode.Value=Server.UrlDecode(myUserCode.Value); 
				myUserName.Value=Server.UrlDecode(myUserName.Value); 
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

				// Everything below runs only on the first request; postbacks such as paging rebind
				// through their own handlers instead.
				if (!IsPostBack)
				{
					Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:10000001！联系电话：13800000000！')</script>");



                    //消息提示
                    objFun.ExecuteSql("delete from Systip where GetNumber='"+myUserCode.Value.Replace("'", "''")+"' and FormTable='PaperInfo'");
                    //检查在线考试人数
                    int countCheck = 5;
                    // Counts exam rows with ExamType A and Flag B against countCheck. At 5 or
                    // more, for example, the alert is written and the method returns before either
                    // grid is bound, so the user sees empty lists.
                    if (countCheck != 0)
                    {
                        string RecActStr;
                        RecActStr = objFun.GetValues("select Count(*) as CountNum from ExamUser where ExamType='A' and  Flag='B'", "CountNum");
                        if (RecActStr.Trim() == "") RecActStr = "0";
                        if (Convert.ToInt32(RecActStr) >= countCheck)
                        {
                            // The same message is produced two ways; when the style cookie is Y
                            // the text first passes through objFun.ConvertGBBig.
                            if (myUserStyle.Value == "Y")
                            {
                                Response.Write("<script>alert('" + objFun.ConvertGBBig("此版本同时考试人数有限制(" + countCheck.ToString() + "人),请稍后再试") + "！')</script>");
                                return;
                            }
                            else
                            {
                                Response.Write("<script>alert('此版本同时考试人数有限制(" + countCheck.ToString() + "人),请稍后再试！')</script>");
                                return;
                            }
                        }
                    }

                    //关卡－可考列表
					LoadExamInfo();
					LoadStudyInfo();
                    //弹窗提示信息
                    string ExamWarnShowStr = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='ExamWarnShow'", "ParmValue").Trim();
                    // An empty ExamWarnShow parameter counts as Y, so the popup is on unless the
                    // parameter is set to something else.
                    if (ExamWarnShowStr.Trim() == "") ExamWarnShowStr = "Y";
                    // Session["IsShow"] limits the automatic ShowWarningInfo popup to the first
                    // eligible load in a session; later loads register an empty script under the
                    // same key.
                    if (ExamWarnShowStr.Trim() == "Y" && Session["IsShow"] == null)
                    {
                        Session["IsShow"] = "Y";
                        Page.RegisterStartupScript("ShowScript", "<script>ShowWarningInfo()</script>");
                    }
                    else
                        Page.RegisterStartupScript("ShowScript", "");
				}
			}
		}

		/// <summary>
		/// Loads papers assigned to this user with ExamType A and Flag A, unchecked and with
		/// PaperStatus A, newest paper first. Binding raises DataGridExam_ItemDataBound for each
		/// row.
		/// </summary>
		private void LoadExamInfo()
		{
			string sqlstr="select b.StudyPlanID,b.OutPutType,b.SubjectName,a.IsSave,a.Flag,a.PaperID,b.ExamName,b.PaperFen,b.ExamTime,b.PaperStartTime,b.PaperEndTime from ExamUser a ,PaperInfo b  where a.ExamType='A' and a.Flag='A' and a.UserCode=@UserCode and a.PaperID=b.ID and b.ISCheck='no' and b.PaperStatus='A' order by b.ID desc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objDataAdapter=new SqlDataAdapter(sqlstr,objConn);
			objDataAdapter.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value.Trim());
			DataSet objDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed before
			// the Dispose calls below.
			objDataAdapter.Fill(objDataSet,"StudyPlanInfo");
			DataGridExam.DataSource=objDataSet.Tables["StudyPlanInfo"].DefaultView;
			DataGridExam.DataBind();
			objDataAdapter.Dispose();
			objDataSet.Dispose();
			objConn.Dispose();
		}

		/// <summary>
		/// Loads every study plan joined to this user through StudyUser, with the creator's name
		/// from UserInfo, newest plan first.
		/// </summary>
		private void LoadStudyInfo()
		{
			string sqlstr="";
			// CountStudy is CountTime divided by StudyLongTime. The row handler computes its own
			// percentage from the raw cells instead.
			sqlstr="select a.PlanStartTime,a.PlanEndTime,c.CountTime,a.StudyLongTime,c.CountTime/a.StudyLongTime as CountStudy,a.StudyDocID,a.StudyType,a.ID,a.PlanName,a.StudyLongTime,b.UserName,a.InputTime from StudyPlanInfo a,UserInfo b,StudyUser c  where c.UserCode=@UserCode and c.PlanID=a.ID and a.InputMan=b.UserCode ";
            sqlstr += "   order by a.ID desc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objDataAdapter=new SqlDataAdapter(sqlstr,objConn);
			objDataAdapter.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value);
			DataSet objDataSet=new DataSet();
			objDataAdapter.Fill(objDataSet,"StudyPlanInfo");
			DataGridStudy.DataSource=objDataSet.Tables["StudyPlanInfo"].DefaultView;
			DataGridStudy.DataBind();
			objDataAdapter.Dispose();
			objDataSet.Dispose();
			objConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the grid handlers and Page_Load
		/// are attached before the Load event fires.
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
			this.DataGridStudy.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridStudy_PageIndexChanged);
			this.DataGridStudy.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridStudy_ItemDataBound);
			this.DataGridExam.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridExam_PageIndexChanged);
			this.DataGridExam.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridExam_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rows with ItemIndex -1 (header and footer) set the grid's oldValue and singleValue
		/// attributes, which the rows' onmouseout script reads back. Both are white, so every row
		/// returns to white after hover.
		/// </summary>
		private void DataGridStudy_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标跟随
			if (e.Item.ItemIndex != -1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 ==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridStudy').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridStudy').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridStudy.Attributes.Add("oldValue","#FFFFFF");
				DataGridStudy.Attributes.Add("singleValue","#FFFFFF");
			}
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				double o1=Convert.ToDouble(e.Item.Cells[8].Text.Trim());
				double o2= Convert.ToDouble(e.Item.Cells[9].Text.Trim());
				double xxx=o1/60/o2*100;
				if (o1>= o2*60)
					e.Item.Cells[1].Text="<font color=green>"+xxx.ToString("0.00") +"%</font>";
				else
					e.Item.Cells[1].Text="<font color=red>"+xxx.ToString("0.00") +"%</font>";

				e.Item.Cells[2].Text=e.Item.Cells[2].Text+"小时";
				e.Item.Cells[4].Text=e.Item.Cells[10].Text+"--"+e.Item.Cells[11].Text;
				Label labTitleInfo=(Label)e.Item.Cells[1].FindControl("labTitleInfo");
				// The title is HTML-encoded once here, and strtitlestr keeps that encoded form for
				// the tooltip of the link built below.
				labTitleInfo.Text=Server.HtmlEncode(labTitleInfo.Text);
				string strtitlestr=labTitleInfo.Text.Trim();
				// Cells 10 and 11 are the plan's start and end times. Outside that window the
				// label is disabled and gets a tooltip-only anchor, so the link branches below are
				// skipped.
				DateTime DateBeginTime=Convert.ToDateTime(e.Item.Cells[10].Text);
				DateTime DateEndTime=Convert.ToDateTime(e.Item.Cells[11].Text);
                if (DateTime.Now < DateBeginTime)
                {
                    labTitleInfo.Enabled = false;
                    labTitleInfo.Text = "<a title='学习有效期：" + e.Item.Cells[10].Text + "--" + e.Item.Cells[11].Text + "'>" + labTitleInfo.Text + "</a>";
                }
                if (DateTime.Now > DateEndTime)
                {
                    labTitleInfo.Enabled = false;
                    labTitleInfo.Text = "<a title='学习有效期：" + e.Item.Cells[10].Text + "--" + e.Item.Cells[11].Text + "'>" + labTitleInfo.Text + "</a>";
                }

                // An enabled row links to ShowSStudyDocInfo.aspx when cell 6 is A and to
                // ShowLStudyDocInfo.aspx otherwise, passing the plan ID from cell 5 and the
                // document ID from cell 7.
                if (labTitleInfo.Enabled && e.Item.Cells[6].Text.Trim() == "A")
                    labTitleInfo.Text = "<a href='StudyInfo/ShowSStudyDocInfo.aspx?PlanID=" + e.Item.Cells[5].Text + "&DocID=" + e.Item.Cells[7].Text + "' title='" + strtitlestr + "'>" + labTitleInfo.Text + "</a>";
                else
                    if (labTitleInfo.Enabled)
                        labTitleInfo.Text = "<a href='StudyInfo/ShowLStudyDocInfo.aspx?PlanID=" + e.Item.Cells[5].Text + "&DocID=" + e.Item.Cells[7].Text + "' title='" + strtitlestr + "'>" + labTitleInfo.Text + "</a>";
			}
		}				
		private void DataGridStudy_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging requeries the database rather than reusing view state, because the grid's
			// data source is not kept between requests.
			DataGridStudy.CurrentPageIndex=e.NewPageIndex;
			LoadStudyInfo();		
		}

		private void DataGridExam_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标跟随
			if (e.Item.ItemIndex != -1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 ==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridExam').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridExam').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridExam.Attributes.Add("oldValue","#FFFFFF");
				DataGridExam.Attributes.Add("singleValue","#FFFFFF");
			}
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				e.Item.Cells[10].Text=e.Item.Cells[6].Text+"--"+e.Item.Cells[7].Text;
				// Empty grid cells render as "&nbsp;", so they are left alone to avoid encoding
				// the entity. Longer names are cut, e.g. a 25-character name shows its first 20
				// characters plus "…", with the full name as the tooltip.
				if (e.Item.Cells[1].Text.Length>20)
					e.Item.Cells[1].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[1].Text)+"'>"+Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0, 20))+"…</a>";
				else if (e.Item.Cells[1].Text!="&nbsp;")
					e.Item.Cells[1].Text=Server.HtmlEncode(e.Item.Cells[1].Text);
				e.Item.Cells[3].Text=e.Item.Cells[3].Text+"分钟";
				Label labEnter=(Label)e.Item.Cells[4].FindControl("labEnter");
                Label labWarning = (Label)e.Item.Cells[8].FindControl("labWarning");

                // Cell 5 holds the user's exam flag: B marks an exam in progress and G an abnormal
                // one; either one disables entry.
                if (e.Item.Cells[5].Text == "B")
                {
                    labEnter.Enabled = false;
                    labEnter.Text = "<a title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'>正在考试中</a>";
                }
                if (e.Item.Cells[5].Text == "G")
                {
                    labEnter.Enabled = false;
                    labEnter.Text = "<a title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'>考试出现异常</a>";
                }

                // Date and study checks run only when cell 12 is "0". Each failing check
                // overwrites labEnter.Text, so the last one to fail decides what the row shows;
                // for example, an expired exam with unfinished study ends up showing the study
                // message.
                if (e.Item.Cells[12].Text.Trim() == "0")
                {
                    DateTime DateBeginTime = Convert.ToDateTime(e.Item.Cells[6].Text);
                    DateTime DateEndTime = Convert.ToDateTime(e.Item.Cells[7].Text);
                    if (System.DateTime.Now < DateBeginTime)
                    {
                        labEnter.Enabled = false;
                        labEnter.Text = "<a title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'>考试时间未到</a>";
                    }
                    if (System.DateTime.Now > DateEndTime)
                    {
                        labEnter.Enabled = false;
                        labEnter.Text = "<a title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'>考试时间过期</a>";
                    }
                    // A non-zero cell 13 is used as the linked study plan ID. The ratio
                    // CountTime/(StudyLongTime*60) must reach 1, e.g. CountTime 90 with
                    // StudyLongTime 2 gives 0.75 and blocks entry.
                    if (e.Item.Cells[13].Text.Trim().Replace("&nbsp;", "") != "0")
                    {
                        string OverTime = objFun.GetValues("select c.CountTime/(a.StudyLongTime*60) as CountStudy from StudyPlanInfo a,StudyUser c  where c.UserCode='" + myUserCode.Value.Replace("'", "''") + "' and c.PlanID=a.ID and a.ID=" + e.Item.Cells[13].Text, "CountStudy");
                        if (OverTime.Trim() == "") OverTime = "0";
                        if (Convert.ToDouble(OverTime) < 1)
                        {
                            labEnter.Enabled = false;
                            labEnter.Text = "学习任务未完成";
                        }
                    }
                }


				// Only rows that passed every check get the entry link; the click asks for
				// confirmation and then opens the exam window with LoadInfo from cell 9 and
				// PaperID from cell 0.
				if (labEnter.Enabled)
				{
					string OpenWindow="";
					// Cell 11 equal to Y chooses JoinExam.aspx; any other value chooses
					// JoinExamS.aspx with the same window settings.
					if (e.Item.Cells[11].Text.Trim() == "Y")
					{
						OpenWindow="'LineStudyExam/JoinExam.aspx?LoadInfo="+e.Item.Cells[9].Text+"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
                        labEnter.Text = "<a href='#' title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'  onclick=\"javascript:{if(confirm('确定要进入考场计时开始考试？')) window.open(" + OpenWindow + ");}\"><font color=red><B>进入考场</B></font></a>";
					}
					else
					{
						OpenWindow="'LineStudyExam/JoinExamS.aspx?LoadInfo="+e.Item.Cells[9].Text+"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
                        labEnter.Text = "<a href='#' title='试卷有效期：" + e.Item.Cells[6].Text + "--" + e.Item.Cells[7].Text + "'  onclick=\"javascript:{if(confirm('确定要进入考场计时开始考试？')) window.open(" + OpenWindow + ");}\"><font color=red><B>进入考场</B></font></a>";
					}
				}
                // Every data row gets this link, which calls the same ShowWarningInfo function
                // that Page_Load may run automatically.
                labWarning.Text = "<a href='#' title='单击查看考试注意事项' onclick=javascript:ShowWarningInfo()><font color='blue'>注意事项</font></a>";
            }
		}		
		private void DataGridExam_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridExam.CurrentPageIndex=e.NewPageIndex;
			LoadExamInfo();		
		}
	}
}
