/*
 * Runs one typing test for a signed-in candidate. On the first request it loads the candidate's
 * grade row by ID and picks a random passage for the exam type. It stores the start instant in
 * view state and lays the passage out as a grid of read-only one-character boxes. When the client
 * posts back with the hidden command set to EndExam, the typed text is compared position by
 * position with the passage. That comparison gives a per-minute speed and an accuracy percentage,
 * which are scored against the standard for the candidate's age and job and written back to the
 * grade row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Code21cnChart;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// JoinExam 的摘要说明。
	/// </summary>
	public class JoinExam : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labRacingName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labLevelTip;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.WebControls.Label labUserCode;
		protected System.Web.UI.WebControls.Label labUserName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label labWorker;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label labAgeInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;
		protected System.Web.UI.WebControls.Panel PanelShow;
		protected System.Web.UI.WebControls.Label labDoc;
		protected System.Web.UI.WebControls.TextBox txtWriteDoc;
		protected System.Web.UI.WebControls.Label labR;
		protected System.Web.UI.WebControls.Label labW;


		/// <summary>
		/// Every request needs the ExamUserCode cookie, and without it the browser is sent to
		/// Index.htm and the response ends. The other four cookies are decoded without a null
		/// check, so they must be present whenever the user code is.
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
				//获取传递的参数值
				strType = objFun.CheckString(Request["ExamType"].ToString());
				// Passing ID through Convert.ToInt32 makes the value later joined into SQL text an
				// integer. A non-numeric ID throws here, and a missing one becomes 0.
				strID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
				strTime = objFun.CheckString(Request["ExamTime"].ToString());

				if(!IsPostBack)
				{
					labTime.Text=strTime.Trim();
					if (objFun.CheckInfo()!="Yes" )
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						//显示参赛人员信息
						string strConn = "";
						strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						SqlConnection myConn = new SqlConnection(strConn);
						myConn.Open();
						// Only the first matching row is read. If none matches, the labels stay
						// blank, and labAgeInfo and labWorker are later used to find the scoring
						// standard.
						SqlCommand myCmd=new SqlCommand("select UserCode,UserName,Worker,AgeInfo from ZiGradeInfo where ID="+ strID,myConn);
						SqlDataReader dr=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
						if (dr.Read())
						{
							labUserCode.Text=dr["UserCode"].ToString();
							labUserName.Text=dr["UserName"].ToString();
							labAgeInfo.Text =dr["AgeInfo"].ToString();
							labWorker.Text=dr["Worker"].ToString();
						}
						dr.Close();
						myConn.Close();
						myConn.Dispose();

						// ShowPaperInfo must run before LoadShow, because it fills labDoc with the
						// passage that LoadShow lays out and that the postback reads back as the
						// answer key.
						ShowPaperInfo();
						LoadShow(labDoc.Text.Trim());
						txtWriteDoc.Attributes.Add("onpropertychange","javascript:WriteDocOK();");
					}
				}
				else
				{
					//判断操作标志
					string strDoc="";
					// The passage is read back from the label's text kept from the first load, so
					// it is the same passage the candidate saw.
					string strRubricDoc=labDoc.Text.Trim();
					// Only the EndExam command triggers scoring. Whatever the outcome, the finally
					// block deletes the grade row when the exam type is B.
					if (txtHideComm.Value.Trim()=="EndExam")
					{
						int intResult=0;
						double db=0;
						try
						{
							//计算每分钟的打字数和实际得分
							strDoc=txtWriteDoc.Text;

							// An answer that is blank after trimming skips scoring and is stored
							// with ResultFen 0 and IsPass Z.
							if (strDoc.Trim().Length>0)
							{
								// Extra input is cut to one character less than the passage, so
								// the loop below never indexes past it. For a 100-character
								// passage and 120 typed characters, 99 are compared.
								if (strDoc.Trim().Length>strRubricDoc.Trim().Length)
									strDoc=strDoc.Trim().Substring(0,strRubricDoc.Trim().Length-1);

								string strEndTime=DateTime.Now.ToLongTimeString();
								// Elapsed time comes from the DateTime that ShowPaperInfo put in
								// view state, not from the hidden StartTime field.
								TimeSpan tsSum=DateTime.Now-(DateTime)ViewState["ExamStartTime"];
								double intTime=tsSum.TotalMinutes;

								// Characters are compared by position only, so one skipped or
								// extra character shifts all later positions and they count as
								// wrong.
								for(int i=0;i<strDoc.Trim().Length;i++)
								{
									string strTemp=strRubricDoc.Trim().Substring(i,1);
									string strTemp2=strDoc.Trim().Substring(i,1);
									if (strRubricDoc.Trim().Substring(i,1)==strDoc.Trim().Substring(i,1))
										db=db+1;
								}

								// Convert.ToInt16 rounds the speed to a whole number. For example,
								// 150 matches in 2.5 minutes gives 60 per minute.
								if (db==0) intResult=0;
								else intResult=Convert.ToInt16(db/intTime);

								//计算正确率
								int SumSize=txtWriteDoc.Text.Length;
								// Accuracy divides matches by the untrimmed, uncut length of the
								// answer box, so 90 matches in 120 typed characters gives 75. The
								// format-and-parse step below keeps two decimals.
								double Per=0;
								if (SumSize!=0 && db!=0)
									Per=(db/SumSize)*100;

								Per=Convert.ToDouble(Per.ToString("0.00"));

								//显示考核分数
								string strPassNum = objFun.GetValues("select PassNum from ZiStandInfo where " + labAgeInfo.Text.Trim() + ">=AgeStart and AgeEnd>=" + labAgeInfo.Text.Trim() +" and Worker='"+ labWorker.Text.Trim().Replace("'","''") + "'","PassNum");
								// Both lookups use the same filter: the standard whose AgeStart to
								// AgeEnd range holds the candidate's age and whose Worker equals
								// the candidate's job.
								string strFenValue = objFun.GetValues("select FenValue from ZiStandInfo where " + labAgeInfo.Text.Trim() + ">=AgeStart and AgeEnd>=" + labAgeInfo.Text.Trim() +" and Worker='"+ labWorker.Text.Trim().Replace("'","''") + "'","FenValue");
								double decRet=0;
								if (strPassNum.Trim()=="")
								{
									objFun.ExecuteSql("update ZiGradeInfo set FenValue=" + intResult + ",IsPass='Z' where ID=" + strID);
									Response.Write("<script>alert('很遗憾,考核标准未设置,无法得知考试结果！')</script>");
								}
								else
								{
									// The score scales the speed by FenValue over PassNum and is
									// capped at 100. With FenValue 60 and PassNum 40, a speed of
									// 50 scores 75, while a speed of 80 would score 120 and is
									// capped.
									decRet=Convert.ToDouble(strFenValue)/Convert.ToDouble(strPassNum);
									decRet=decRet * Convert.ToDouble(intResult);
									if(decRet>100) decRet=100;

									// Passing depends only on the speed against PassNum, not on
									// the capped score or on accuracy.
									if( intResult>=Convert.ToInt16(strPassNum)) 
									{
										objFun.ExecuteSql("update ZiGradeInfo set RightNum='" + Per +"',ResultFen='"+ decRet.ToString("0.0") + "',FenValue=" + intResult + ",IsPass='Y' where ID=" + strID);
										Response.Write("<script>alert('恭喜,打字考试顺利通过(" + intResult.ToString() + "/分钟,总得分：" + decRet.ToString("0.0") +"),正确率：" + Per + "% ！')</script>");
									}
									else
									{
										objFun.ExecuteSql("update ZiGradeInfo set RightNum='" + Per +"',ResultFen='"+ decRet.ToString("0.0") + "',FenValue=" + intResult + ",IsPass='N' where ID=" + strID);
										Response.Write("<script>alert('很遗憾,打字考试未能通过(" + intResult.ToString() + "/分钟,总得分：" + decRet.ToString("0.0") + "),正确率：" + Per + "% ！')</script>");
									}
								}
							}
							else
							{
								objFun.ExecuteSql("update ZiGradeInfo set ResultFen='0',FenValue=" + intResult + ",IsPass='Z' where ID=" + strID);
								Response.Write("<script>alert('很遗憾,打字考试未能通过(0/分钟,总得分：0),正确率：0% ！')</script>");
							}
							//关闭
							if (strType.Trim()=="B")
								Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='ExamInput.aspx';</script>");
							else
								Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='ExamInput.aspx';</script>");
						}
						catch
						{
							// Any exception during scoring closes the window and sends the opener
							// to the system error page instead of ExamInput.aspx.
							Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='../SysError.aspx';</script>");
						}
						finally
						{
							//如果是随机抽取则删除试生成的试卷
							if (strType.Trim()=="B")	objFun.ExecuteSql("delete from ZiGradeInfo where ID=" + strID);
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
		protected string strStartTime=null;
		protected string strEndTime=null;
		protected string strSumTime=null;
		/// <summary>
		/// The exam type picks the passage and decides whether the grade row is deleted. strTime is
		/// the allowed duration in minutes.
		/// </summary>
		private string strType="";
		private string strID="0";
		private string strTime="";

		/// <summary>
		/// Picks one passage at random among the ZiRubricInfo rows whose Flag equals the exam type.
		/// At least one row must match, since Random.Next(0) returns 0 and an empty table has no
		/// Rows[0].
		/// </summary>
		private void ShowPaperInfo()
		{
			//抽取考试的文档
			string strConn = "";
			strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(strConn);
			SqlDataAdapter myCmd = new SqlDataAdapter("select RubricDoc from ZiRubricInfo where Flag=@Flag", myConn);
			myCmd.SelectCommand.Parameters.Add(new SqlParameter("@Flag", strType.Trim()));
			DataSet myData = new DataSet();
			myCmd.Fill(myData,"RubricInfo");

			int intRow=myData.Tables["RubricInfo"].Rows.Count;
			Random myRandNum = new Random();
			int intInfo = myRandNum.Next(intRow);
			labDoc.Text = myData.Tables["RubricInfo"].Rows[intInfo]["RubricDoc"].ToString().Trim();
			myCmd.Dispose();
			myData.Dispose();
			myConn.Dispose();

			//考试时间
			int iTime=0;
			string iHint="";

			// A non-numeric duration throws here, before any timing is stored.
			iTime=Convert.ToInt32(strTime.Trim());
			SumTime.Value=strTime.ToString().Trim(); //可以使用时长
			StartTime.Value=DateTime.Now.ToLongTimeString();
			// The exact start instant is kept in view state for the EndExam postback, while the
			// hidden fields carry only time strings to the client. For example, a 5-minute exam
			// started at 10:00:00 gets an end time of 10:05:00.
			ViewState["ExamStartTime"]=DateTime.Now;
			iHint=StartTime.Value;

			EndTime.Value=DateTime.Now.AddMinutes(Convert.ToDouble(SumTime.Value)).ToLongTimeString();
		}


		//载入打字窗口
		private void LoadShow(string strDoc)
		{
			// Lays the passage out 40 characters per row, with one read-only 20-pixel box per
			// character, and adds the table to PanelShow.
			HtmlTable newTable = new HtmlTable();
			newTable.ID = myUserCode.Value;
			newTable.Width = "100%";
			newTable.Border = 0;
			newTable.Align = "left";
			newTable.CellSpacing = 0;
			newTable.CellPadding = 0;
			newTable.BorderColor = "#ffffff";

			newTable.Style.Add("BORDER-COLLAPSE", "collapse");

			int intRow=0;
			// The row count is the length divided by 40, rounded up. 85 characters give 3 rows,
			// and the last row holds 5 boxes because positions past the end are skipped.
			if (strDoc.Length%40==0)
				intRow=strDoc.Length/40;
			else
				intRow=Convert.ToInt32(strDoc.Length/40)+1;

			for(int i=0;i<intRow;i++)
			{
				HtmlTableRow newTableRow = new HtmlTableRow();
				for(int j=0;j<40;j++)
				{
					if ( strDoc.Length > i*40 + j)
					{
						HtmlTableCell newTableCell = new HtmlTableCell();
						newTableCell.Width="20";
						newTableCell.Height="20";

						TextBox newText=new TextBox(); 
						// Each box ID is txtS plus the character's zero-based position in the
						// passage.
						newText.ID="txtS" + Convert.ToString((i*40 + j));
						newText.Text=strDoc.Substring(i*40 + j,1);
						newText.ForeColor=System.Drawing.Color.Black;
						newText.Width=20;
						newText.Height=20;
						newText.ReadOnly=true;
						newText.BackColor =Color.WhiteSmoke;

						newText.Style.Add("BORDER-RIGHT","#ffffff 1px solid"); 
						newText.Style.Add("BORDER-TOP","#ffffff 1px solid"); 
						newText.Style.Add("BORDER-LEFT","#ffffff 1px solid"); 
						newText.Style.Add("BORDER-BOTTOM","#ffffff 1px solid"); 
						newText.Style.Add("FONT-SIZE","16px"); 

						newTableCell.Controls.Add(newText);
						
						newTableRow.Cells.Add(newTableCell);
					}
				}
				newTable.Rows.Add(newTableRow);
			}
			PanelShow.Controls.Add(newTable);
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
