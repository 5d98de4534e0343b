/*
 * Lists the exams assigned to the signed-in user in a paged grid and, for each row, shows either a
 * link into the timed exam window or a disabled status text. Page_Load reads the user cookies and
 * sends visitors without a user code back to Index.htm. On a first load it clears the user's
 * pending PaperInfo tips and stops before filling the grid once the number of ExamUser rows with
 * Flag 'B' reaches the cap. LoadInfo queries and binds the grid, and DataGridInfo_ItemDataBound
 * reads the bound cells by column index to decide each row's state. When the style cookie is "Y",
 * visible texts pass through objFun.ConvertGBBig.
 */
namespace RalvoRa.LineStudyExam
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

	/// <summary>
	/// ExamInfoList 的摘要说明。
	/// </summary>
	public class ExamInfoList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageStudy;	
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Image ImageExam;
		//===========
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// Shared helper for the raw SQL calls (ExecuteSql, GetValues) and the ConvertGBBig text
		/// conversion used throughout the page.
		/// </summary>
		PublicFun objFun=new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			  // The new cookie is replaced at once by the request's cookie, so each field is null
			  // whenever the browser did not send that cookie.
			  myUserCode=new HttpCookie("ExamUserCode");
			  myUserCode=Request.Cookies ["ExamUserCode"];

			  myUserName=new HttpCookie("ExamUserName");
			  myUserName=Request.Cookies ["ExamUserName"];

			  myDeptID=new HttpCookie("ExamDeptID");
			  myDeptID=Request.Cookies ["ExamDeptID"];

			  myUserStyle=new HttpCookie("ExamUserStyleInfo");
			  myUserStyle=Request.Cookies ["ExamUserStyleInfo"];

			  myUserSex=new HttpCookie("ExamUserSex");
			  myUserSex=Request.Cookies ["ExamUserSex"];
			  
				// Only ExamUserCode is checked here; the other four cookies are decoded below
				// without a null test.
				if (myUserCode==null || myUserCode.Value=="")
				{
					// The script moves the top frame to the index page, and Response.End stops all
					// further page processing.
					Response.Write ("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
					Response.End();
					return;
				}
				else
				{
					// The cookie values are stored URL-encoded, so they are decoded before use in
					// SQL and in comparisons such as the "Y" style check.
					myUserCode.Value =Server.UrlDecode(myUserCode.Value);
					myUserName.Value =Server.UrlDecode(myUserName.Value);
					myDeptID.Value =Server.UrlDecode(myDeptID.Value);
					myUserSex.Value =Server.UrlDecode(myUserSex.Value);
					myUserStyle.Value =Server.UrlDecode(myUserStyle.Value);
				}
	
			// Paging postbacks skip this block and rebind through DataGridInfo_PageIndexChanged
			// instead.
			if (!IsPostBack)
			{
                Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:10000001！联系电话：00000000000！')</script>");

                #region 限制考试人数

                // Removes this user's Systip rows tied to PaperInfo; single quotes are doubled so
                // the code stays inside the SQL literal.
                objFun.ExecuteSql("delete from Systip where GetNumber='" + myUserCode.Value.Replace("'", "''") + "' and FormTable='PaperInfo'");

                int CountNumber = 5;
				if (CountNumber!=0)
				{
					// Counts Flag 'B' rows of type 'A' across all users, and an empty result
					// counts as zero. With CountNumber 5 and five such rows, 5 >= 5, so the alert
					// shows and the return skips LoadInfo, leaving the grid unbound.
					string CountUser=objFun.GetValues("select Count(*) as CountNum from ExamUser where ExamType='A' and  Flag='B'","CountNum");
					if (CountUser.Trim()=="")
						CountUser="0";
					if (Convert.ToInt32(CountUser)>=CountNumber)
					{
						if (myUserStyle.Value=="Y")
						{
							Response.Write("<script>alert('"+objFun.ConvertGBBig("此版本同时考试人数有限制(" + CountNumber.ToString() + "人),请稍后再试")+"！')</script>");
							return;
						}
						else
						{
							Response.Write("<script>alert('此版本同时考试人数有限制(" + CountNumber.ToString() + "人),请稍后再试！')</script>");
							return;
						}
					}
				}

                #endregion

                // The column indexes must match the grid columns declared in the page markup, or
                // the wrong headers are converted.
                if (myUserStyle.Value=="Y")
				{
					ImageExam.ImageUrl="../image/BigImg/Head/OnLineExamB.gif";
					DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
					DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
					DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("考试名称");
					DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("考试科目");
					DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("考试总分");
					DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("考试时间(分)");
					DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("进入考场");
                    DataGridInfo.Columns[9].HeaderText = objFun.ConvertGBBig("注意事项");
				}

				LoadInfo();
				// A missing or empty ExamWarnShow parameter defaults to showing the notice.
				string WarnShow=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='ExamWarnShow'","ParmValue").Trim();
				if (WarnShow.Trim()=="")
					WarnShow="Y";

				// The session flag limits the automatic notice popup to once per session;
				// otherwise an empty script is registered under the same key.
				if (WarnShow.Trim()=="Y" && Session["IsShow"]==null)
				{
					Session["IsShow"]="Y";
					RegisterStartupScript("ShowScript","<script>ShowWarningInfo()</script>");
				}
				else
					RegisterStartupScript("ShowScript","");			
			}


		}
		/// <summary>
		/// Selects the user's papers with ExamUser Flag 'A', PaperInfo ISCheck 'no' and PaperStatus
		/// 'A', newest first. The user code goes in as a parameter, and Fill opens and closes the
		/// connection itself. The results are not cached, so every page change runs the query
		/// again.
		/// </summary>
		private void LoadInfo()
		{
			string SelectSql="select b.StudyPlanID,b.OutPutType,b.MemberFen,a.IsSave,a.Flag,a.PaperID,b.ExamName,b.SubjectName,b.PaperFen,b.ExamTime,b.PaperStartTime,b.PaperEndTime from ExamUser a ,PaperInfo b  where a.ExamType='A' and a.Flag='A' and a.UserCode=@UserCode and a.PaperID=b.ID and b.ISCheck='no' and b.PaperStatus='A' order by b.ID desc";
			string connectionString =ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection =new SqlConnection(connectionString);
			SqlDataAdapter myCommand =new SqlDataAdapter(SelectSql ,myConnection);
			myCommand.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value.Trim());
			DataSet ds =new DataSet();
			myCommand.Fill(ds, "ExamUser");
			DataGridInfo.DataSource=ds.Tables["ExamUser"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose(); 
			ds.Dispose(); 
			myConnection.Dispose();		
		
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the Load and grid handlers before base.OnInit, so they are
		/// attached before the events fire.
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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index must be set before rebinding, or the grid shows the old page.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1. They store oldValue and singleValue
			// on the grid, which the data rows' onmouseout scripts read back to restore the row
			// colour; both are white, so alternating rows look the same.
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 == 0)
				{ 
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			// Everything below applies only to data rows.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Names longer than 25 characters are cut, with the full text kept in a tooltip. A
				// 30-character name shows its first 25 characters plus "…". "&nbsp;" is what the
				// grid renders for an empty cell, and it is left as is.
				if (e.Item.Cells[1].Text.Length > 25) 
				{ 
					e.Item.Cells[1].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[1].Text)+"'>"+ Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,25))+ "…</a>"; 
				} 
				else if (e.Item.Cells[1].Text!="&nbsp;")
					e.Item.Cells[1].Text=Server.HtmlEncode(e.Item.Cells[1].Text);
				// The same truncation is applied to the subject at 10 characters.
				if (e.Item.Cells[2].Text.Length > 10) 
				{ 
					e.Item.Cells[2].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[2].Text)+"'>"+ Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,10))+ "…</a>"; 
				} 
				else if (e.Item.Cells[2].Text!="&nbsp;")
					e.Item.Cells[2].Text=Server.HtmlEncode(e.Item.Cells[2].Text);

				// The entry label sits in cell 6 and the notice label in cell 10. Both come from
				// the row template.
				Label labEnter=(Label)e.Item.Cells[6].FindControl("labEnter");
				Label labWarning=(Label)e.Item.Cells[10].FindControl("labWarning");
				// Status "B" (exam in progress) and "G" (exam error) disable entry. The tooltip
				// shows the validity window from cells 8 and 9.
				if (e.Item.Cells[7].Text == "B")
				{
					labEnter.Enabled=false;
					labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>正在考试中</a>";
					if (myUserStyle.Value=="Y")
						labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>"+objFun.ConvertGBBig("正在考试中")+"</a>";

				}
				if (e.Item.Cells[7].Text == "G")
				{
					labEnter.Enabled=false;
					labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>考试出现异常</a>";
					if (myUserStyle.Value=="Y")
						labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>"+objFun.ConvertGBBig("考试出现异常")+"</a>";

				}

				// The date-window and study-plan checks run only when cell 11 is "0".
				// Convert.ToDateTime parses the cell text with the server's current culture.
				if (e.Item.Cells[11].Text.Trim()=="0")
				{
					DateTime StartTime=Convert.ToDateTime(e.Item.Cells[8].Text);
					DateTime EndTime=Convert.ToDateTime(e.Item.Cells[9].Text);
					if (DateTime.Now < StartTime)
					{
						labEnter.Enabled=false;
						labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>考试时间未到</a>";
						if (myUserStyle.Value=="Y")
							labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>"+objFun.ConvertGBBig("考试时间未到")+"</a>";
					}
					
					// This check is independent of the one above, so its text replaces any earlier
					// text when both apply.
					if (DateTime.Now > EndTime)
					{
						labEnter.Enabled=false;
						labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>考试时间过期</a>";
						if (myUserStyle.Value=="Y")
							labEnter.Text="<a title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'>"+objFun.ConvertGBBig("考试时间过期")+"</a>";
					}

					// A nonzero study plan id in cell 13 requires the user's CountTime divided by
					// the plan's StudyLongTime*60 to reach 1. A 30-unit plan gives a divisor of
					// 1800, so a CountTime of 1200 gives 0.67 and entry stays disabled. An empty
					// result counts as 0.
					if (e.Item.Cells[13].Text.Trim().Replace("&nbsp;","") != "0")
					{
						string Value=objFun.GetValues("select c.CountTime/(a.StudyLongTime*60) as CountStudy from StudyPlanInfo a,StudyUser c  where c.UserCode='"+myUserCode.Value.Replace("'", "''")+"' and c.PlanID=a.ID and a.ID="+e.Item.Cells[13].Text,"CountStudy");
						if (Value.Trim()=="")
							Value="0";
						if (Convert.ToDouble(Value)<1)
						{
							labEnter.Enabled=false ;
							labEnter.Text="学习任务未完成";
						}
					}
					
				}
				// Only rows that passed every check get a live link. Cell 12 "Y" opens
				// JoinExam.aspx, and any other value opens JoinExamS.aspx. Cell 11 is passed as
				// LoadInfo and cell 0 as PaperID, and a confirm prompt comes before the fullscreen
				// window opens.
				if (labEnter.Enabled)
				{
					string v_page="";
					if (e.Item.Cells[12].Text.Trim()=="Y")
					{
						v_page="'JoinExam.aspx?LoadInfo="+e.Item.Cells[11].Text +"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
						labEnter.Text="<a href='#' title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'  onclick=\"javascript:{if(confirm('确定要进入考场计时开始考试？')) window.open("+v_page+");}\"><font color=red><B>进入考场</B></font></a>";
						if (myUserStyle.Value=="Y")
						{
							v_page="'JoinExam.aspx?LoadInfo="+e.Item.Cells[11].Text +"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
							labEnter.Text="<a href='#' title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"' onclick=\"javascript:{if(confirm('"+objFun.ConvertGBBig("确定要进入考场计时开始考试")+"？')) window.open("+v_page+");}\"><font color=red><B>"+objFun.ConvertGBBig("进入考场")+"</B></font></a>";
						}
					}
					else
					{
						v_page="'JoinExamS.aspx?LoadInfo="+e.Item.Cells[11].Text +"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
						labEnter.Text="<a href='#' title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"'  onclick=\"javascript:{if(confirm('确定要进入考场计时开始考试？')) window.open("+v_page+");}\"><font color=red><B>进入考场</B></font></a>";
						if (myUserStyle.Value=="Y")
						{
							v_page="'JoinExamS.aspx?LoadInfo="+e.Item.Cells[11].Text +"&ExamType=A&IsLook=N&PaperID="+e.Item.Cells[0].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
							labEnter.Text="<a href='#' title='试卷有效期："+e.Item.Cells[8].Text +"--"+ e.Item.Cells[9].Text+"' onclick=\"javascript:{if(confirm('"+objFun.ConvertGBBig("确定要进入考场计时开始考试")+"？')) window.open("+v_page+");}\"><font color=red><B>"+objFun.ConvertGBBig("进入考场")+"</B></font></a>";
						}
					}
				}
				// Every data row gets the notice link, whatever its entry state.
				labWarning.Text="<a href='#' title='单击查看考试注意事项' onclick=javascript:ShowWarningInfo()><font color='blue'>注意事项</font></a>";
			}
		}
	}
}
