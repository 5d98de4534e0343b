/*
 * Runs one timed quiz round for the user named in the request cookies. On every request Page_Load
 * reads the user's next level (points, question count, pass count, minutes) from RacingSetInfo, so
 * postbacks can use those values without storing them. The first load checks that enough questions
 * exist, logs the entry and calls ShowPaperInfo, which binds the questions into DataGridA and
 * writes the start and end times into hidden fields. Postbacks branch on txtHideComm. "EndExam"
 * scores the answers with GetADataFen and may raise the user's RacingFen. "CheckExam" points the
 * user at an unanswered question.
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
namespace RalvoRa.RacingInfo
{
	/// <summary>
	/// JoinRacing 的摘要说明。
	/// </summary>
	public class JoinRacing : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labPaperStatus;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labLevelTip;
		protected System.Web.UI.WebControls.Label labLevel;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.WebControls.DataGrid DataGridA;
		protected System.Web.UI.WebControls.Label labCheckRubricInfo;
		/// <summary>
		/// StartTime, EndTime and SumTime are hidden inputs filled by ShowPaperInfo, so their
		/// values reach the browser with the page.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		/// <summary>
		/// Holds the command for the current postback ("EndExam" or "CheckExam"), which Page_Load
		/// compares after trimming; any other value does nothing.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.WebControls.Label labRacingName;
		/// <summary>
		/// Holds the index of the last question reported as unanswered, or "-1" after a
		/// wrap-around, so each "CheckExam" moves on to the next one.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		protected string strStartTime=null;
		protected string strEndTime=null;
		protected string strSumTime=null;

        /// <summary>
        /// These defaults hold only until Page_Load overwrites them from the RacingSetInfo row on
        /// each request; strLevel ends as one of the letters A to E.
        /// </summary>
        private string strSubjectID = "0";
        private string strRacingFen = "0";
        private string strLevel = "E";
        private string strNum = "0";
        private string strSucc = "0";
        private string strTime = "0";
        ////其他变量
        private int intWriteSucc = 0;
        private string strSql = "";


		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
		/// becomes a''b; a null argument is returned as null.
		/// </summary>
		private static string SqlText(string strValue)
		{
			if (strValue==null)
				return strValue;
			return strValue.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode =new HttpCookie("ExamUserCode");
			// The cookie actually used is the one from the request, which is null when the browser
			// did not send it.
			myUserCode =Request.Cookies["ExamUserCode"];
			myUserName =new HttpCookie("ExamUserName");
			myUserName =Request.Cookies["ExamUserName"];
			myDeptID =new HttpCookie("ExamDeptID");
			myDeptID =Request.Cookies["ExamDeptID"];
			myUserStyle =new HttpCookie("ExamUserStyleInfo");
			myUserStyle =Request.Cookies["ExamUserStyleInfo"];
			myUserSex =new HttpCookie("ExamUserSex");
			myUserSex =Request.Cookies["ExamUserSex"];
			// Without a user code the page sends a script that sends the top window to Index.htm,
			// and Response.End stops the rest of the request.
			if (myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");	
				Response.End();
			}
			else
			{
				myUserCode.Value =Server.UrlDecode(myUserCode.Value);
				myUserName.Value =Server.UrlDecode(myUserName.Value);
				myDeptID.Value =Server.UrlDecode(myDeptID.Value);
				myUserSex.Value =Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value =Server.UrlDecode(myUserStyle.Value);

                // Convert.ToInt32 turns a missing SubjectID into 0 and throws on a non-number, so
                // strSubjectID holds digits before it is joined into SQL.
                strSubjectID = objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
                //竞赛级别及其奖励、通过题数、题数、时间取自用户当前可进入的级别(同FrmEnter),不取自请求
                SqlDataAdapter dadRacing = new SqlDataAdapter("select Top 1 a.* from RacingSetInfo a,UserInfo b where a.RacingFen>b.RacingFen and b.UserCode=@UserCode order by a.RacingFen asc", ConfigurationSettings.AppSettings["strConn"]);
                dadRacing.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value);
                DataTable dtRacing = new DataTable();
                dadRacing.Fill(dtRacing);
                strRacingFen = dtRacing.Rows[0]["RacingFen"].ToString();
                // Maps the level's name to the Difficulty letter used in RubricInfo, from E (容易)
                // to A (最难); an unknown name leaves the default "E".
                switch (dtRacing.Rows[0]["RacingName"].ToString().Trim())
                {
                    case "容易": { strLevel = "E"; break; }
                    case "较易": { strLevel = "D"; break; }
                    case "中等": { strLevel = "C"; break; }
                    case "较难": { strLevel = "B"; break; }
                    case "最难": { strLevel = "A"; break; }
                }
                strNum = dtRacing.Rows[0]["RacingNum"].ToString();
                strSucc = dtRacing.Rows[0]["RacingOK"].ToString();
                strTime = dtRacing.Rows[0]["RacingTime"].ToString();
				if (!IsPostBack)
				{
                    labSubject.Text = objFun.GetValues("select SubjectName from SubjectInfo where ID=" + strSubjectID, "SubjectName");

                    // Turns the letter back into the display name for labLevel, the reverse of the
                    // mapping above.
                    switch (strLevel.Trim())
                    {
                        case "A":
                            labLevel.Text = "最难";
                            break;
                        case "B":
                            labLevel.Text = "较难";
                            break;
                        case "C":
                            labLevel.Text = "中等";
                            break;
                        case "D":
                            labLevel.Text = "较易";
                            break;
                        case "E":
                            labLevel.Text = "容易";
                            break;
                    }

                    labTime.Text = strTime.Trim();

					// When objFun.CheckInfo() returns anything but "Yes", only an alert is written
					// and no questions are shown.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// A style cookie of "Y" passes the three tip labels through
						// objFun.ConvertGBBig before display.
						if(myUserStyle.Value=="Y")
						{
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labLevelTip.Text=objFun.ConvertGBBig(labLevelTip.Text);
							labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
						}

						strSql="select Count(*) as CountInfo from RubricInfo where ISCheck='No' and Flag='D' and Difficulty='"+ strLevel.Trim() +"' and (RubricType='A' or RubricType='B' or RubricType='C') and SubjectID="+ strSubjectID +"";
			
						// An empty result is treated as zero questions.
						string strCountInfo=objFun.GetValues(strSql,"CountInfo");
						if (strCountInfo.Trim()=="")
							strCountInfo="0";
						
						// The pool must be strictly larger than the level's question count. With
						// RacingNum 10, exactly 10 matching questions are not enough and the
						// window is closed.
						if(Convert.ToInt32(strCountInfo)>Convert.ToInt32(strNum))
						{
							strSql="insert into SysLogInfo(LogDisp,EditUser,EditDate) values('进入竞赛闯关比赛现场！','"+ SqlText(myUserName.Value) +"','"+ System.DateTime.Now.ToString() +"')";
							objFun.ExecuteSql(strSql);
							
							ShowPaperInfo();
						}
						else
							Response.Write("<script>alert('竞赛题库不足,无法进行竞赛！');window.close();</script>");
				
					}
				}
				else ////事件调用
				{	
					///交卷事件
					if (this.txtHideComm.Value.Trim()=="EndExam")
					{
						try
						{	
							// GetADataFen reads the answers from the grid rebuilt from view state,
							// so it needs the controls bound on the first load.
							GetADataFen();
							
							//用户竞赛经验值能否增加 但需要经过竞赛成功
							if(intWriteSucc>=Convert.ToInt32(strSucc.Trim()))
							{
                                // Adds the level's own RacingFen to the user's score. For example,
                                // a user at 30 passing the 50 level ends at 80, which moves the
                                // next lookup on to a higher level.
                                objFun.ExecuteSql("update UserInfo set RacingFen=RacingFen+" + Convert.ToInt32(strRacingFen.Trim()) + " where UserCode='" + SqlText(myUserCode.Value) + "'");
                                Response.Write("<script>alert('恭喜,竞赛闯关成功！')</script>");
							}
							else
								Response.Write("<script>alert('很遗憾,竞赛闯关失败！')</script>");
							
							Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='FrmEnter.aspx';</script>");
						}
						catch
						{
							// Any exception while scoring or updating sends the opener to the
							// error page instead of the result alert.
							Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='../SysError.aspx';</script>");
						}
					}

					///抽取信息
					if (this.txtHideComm.Value.Trim()=="CheckExam")
					{
						///题型为空
						this.labCheckRubricInfo.Text="";
						int i = 0;
						string k="0";
						try
						{
							///A类题
							if (this.DataGridA.Visible==true)
							{
								//A题提交作答
								for (i = 0; i < this.DataGridA.Items.Count; i++)
								{
									//得到选项列表
									RadioButtonList RBLAData = (RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
									CheckBoxList CBLAData = (CheckBoxList)DataGridA.Items[i].FindControl("CBLAData");
									// A question counts as unanswered when its visible list, radio
									// or checkbox, has no selection.
									if ((RBLAData.Visible==true && RBLAData.SelectedIndex==-1) || (CBLAData.Visible==true && CBLAData.SelectedIndex ==-1))
									{
										//让用户看得到就是下一道题 
										if (this.txtCheckID.Value!=i.ToString() && Convert.ToInt32(this.txtCheckID.Value)<i)
										{
											k=Convert.ToString(i+1);
											labCheckRubricInfo.Text="第("+ k +")题未完成！";
											this.txtCheckID.Value=i.ToString();
											return;
										}
									}
								}

								///转到第一个错误
								if (i==this.DataGridA.Items.Count)
								{
									this.txtCheckID.Value="-1";
									for (i = 0; i < this.DataGridA.Items.Count; i++)
									{
										RadioButtonList RBLFirst = (RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
										CheckBoxList CBLFirst = (CheckBoxList)DataGridA.Items[i].FindControl("CBLAData");
										if ((RBLFirst.Visible==true && RBLFirst.SelectedIndex==-1) || (CBLFirst.Visible==true && CBLFirst.SelectedIndex ==-1))
										{
											k=Convert.ToString(i+1);
											labCheckRubricInfo.Text="第("+ k +")题未完成！";
											this.txtCheckID.Value=i.ToString();
											return;
										}
									}
								}
							}

							///完全正确
							if (labCheckRubricInfo.Text.Trim()=="")
							{
								labCheckRubricInfo.Text="试卷全部完成！";
								return;
							}
						}
						catch
						{
						}
					}
				}
			}

		}

		//显示试卷内容
		private void ShowPaperInfo()
		{
			//显示试卷内容
			ShowSRubric();

			//考试时间
			int intTime=0;
			string strBeginTime="";

            // strTime is the level's duration in minutes; a non-numeric value throws here.
            intTime = Convert.ToInt32(strTime.Trim());

			///用做考试时间的计算
			SumTime.Value=strTime.ToString().Trim();

			///考试时间
			StartTime.Value =DateTime.Now.ToLongTimeString();
			strBeginTime=StartTime.Value;

			////结束时间
			EndTime.Value=DateTime.Now.AddMinutes( Convert.ToDouble(SumTime.Value) ).ToLongTimeString();
		}
		
		//显示A类题
		private void ShowSRubric()
		{
			///显示用户选择项
			DataGridA.Visible=true;

			int i = 0;
			// Takes the first RacingNum matching questions by ID, with the same filter as the
			// count check in Page_Load, so the count check guarantees there are enough rows.
			string strSqlWhere="Select top "+ strNum.Trim() +" ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,RubricType from RubricInfo where ";
			strSqlWhere = strSqlWhere +"ISCheck='No' and Flag='D' and Difficulty='"+ strLevel.Trim() +"' and (RubricType='A' or RubricType='B' or RubricType='C') and SubjectID="+ strSubjectID +" order by ID";

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objDataAdapter=new SqlDataAdapter(strSqlWhere,objConn);
			DataSet objDataSet=new DataSet(); 

			objDataAdapter.Fill(objDataSet,"SRubric");
			DataGridA.DataSource=objDataSet.Tables["SRubric"].DefaultView;
			DataGridA.DataBind();

			for (i=0;i<DataGridA.Items.Count;i++)
			{
				///得到相应文章
				String[] strArrElements =objDataSet.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString().Split('#');
				Label labRubricType=(Label)DataGridA.Items[i].FindControl("labRubricType");
				Label labADataTitle=(Label)DataGridA.Items[i].FindControl("labADataTitle");
				Label labAFileName=(Label)DataGridA.Items[i].FindControl("labAFileName");
				Label labAVodFile=(Label)DataGridA.Items[i].FindControl("labAVodFile");
				
				///加入序号
				labADataTitle.Text=(i+1).ToString()+"、"+labADataTitle.Text.ToString();
				
				//A题选项组数据加载
				RadioButtonList RBLAData=(RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
				CheckBoxList CBLAData=(CheckBoxList)DataGridA.Items[i].FindControl("CBLAData");

				///判断试题类型
				switch(labRubricType.Text.Trim())
				{
					// Single-choice options get the values A to F by position, and GetADataFen
					// compares the selected value with the stored answer.
					case "A": //单选题
						if (strArrElements[0].Trim()!="")
						{
							ListItem liOption1=new ListItem(strArrElements[0],"A");
							RBLAData.Items.Insert(0,liOption1);
						}
						if (strArrElements[1].Trim()!="")
						{
							ListItem liOption2=new ListItem(strArrElements[1],"B");
							RBLAData.Items.Insert(1,liOption2);
						}
						if (strArrElements[2].Trim()!="")
						{
							ListItem liOption3=new ListItem(strArrElements[2],"C");
							RBLAData.Items.Insert(2,liOption3);
						}
						if (strArrElements[3].Trim()!="")
						{
							ListItem liOption4=new ListItem(strArrElements[3],"D");
							RBLAData.Items.Insert(3,liOption4);
						}
						if (strArrElements[4].Trim()!="")
						{
							ListItem liOption5=new ListItem(strArrElements[4],"E");
							RBLAData.Items.Insert(4,liOption5);
						}
						if (strArrElements[5].Trim()!="")
						{
							ListItem liOption6=new ListItem(strArrElements[5],"F");
							RBLAData.Items.Insert(5,liOption6);
						}
						RBLAData.Visible =true;
						CBLAData.Visible=false;
						break;
					case "B": //多选题
						// Multi-choice items carry only their text; GetADataFen derives the
						// letters from each item's position in the list.
						if (strArrElements[0].Trim()!="")
							CBLAData.Items.Add(strArrElements[0]);
						if (strArrElements[1].Trim()!="")
							CBLAData.Items.Add(strArrElements[1]);
						if (strArrElements[2].Trim()!="")
							CBLAData.Items.Add(strArrElements[2]);
						if (strArrElements[3].Trim()!="")
							CBLAData.Items.Add(strArrElements[3]);
						if (strArrElements[4].Trim()!="")
							CBLAData.Items.Add(strArrElements[4]);
						if (strArrElements[5].Trim()!="")
							CBLAData.Items.Add(strArrElements[5]);
						RBLAData.Visible =false;
						CBLAData.Visible=true;
						break;
					case "C"://判断题
						// True/false questions always get the values Y and N, matched against the
						// stored answer in GetADataFen.
						ListItem liOption7=new ListItem("正确","Y");
						RBLAData.Items.Insert(0,liOption7);
						ListItem liOption8=new ListItem("错误","N");
						RBLAData.Items.Insert(1,liOption8);
						
						RBLAData.Visible =true;
						CBLAData.Visible=false;
						break;
				}

				///题目附件
				if (labAFileName.Text.Length>6)
					labAFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+ labAFileName.Text +"' target='_blank'>查看附件</a>"; 

				///视频附件
				if (labAVodFile.Text.Length>6)
					labAVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+ labAVodFile.Text+"')>在线播放</a>";
			}

			objDataAdapter.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			objConn.Dispose();
		}

		//取得A类题和B类题分数
		private void GetADataFen()
		{
			//取出原来题目索引
			for (int i = 0; i < this.DataGridA.Items.Count; i++)
			{
				try
				{
					//得到选项列表
					Label labRubricType=(Label)DataGridA.Items[i].FindControl("labRubricType");
					Label labAOKAnswer=(Label)DataGridA.Items[i].FindControl("labAOKAnswer");
					RadioButtonList RBLAData=(RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
					CheckBoxList CBLAData=(CheckBoxList)DataGridA.Items[i].FindControl("CBLAData");
					
					//选择题//判断题
					string strABData="";

					///判断试题类型 不同的则合并
					switch(labRubricType.Text.Trim())
					{
						// A correct single-choice answer needs a selection whose value equals the
						// trimmed OKAnswer label.
						case "A": //单选题
							if (RBLAData.SelectedIndex!=-1 && labAOKAnswer.Text.Trim()==RBLAData.SelectedItem.Value.Trim())
								intWriteSucc=intWriteSucc+1;
							break;
						case "B": //多选题
							strABData="";
					
							///得到多选题文本答案
							for (int j=0;j<CBLAData.Items.Count;j++)
							{
								if (CBLAData.Items[j].Selected==true)
								{
									switch(j)
									{
										case 0:
											strABData=strABData+"A"+"#";
											break;
										case 1:
											strABData=strABData+"B"+"#";
											break;
										case 2:
											strABData=strABData+"C"+"#";
											break;
										case 3:
											strABData=strABData+"D"+"#";
											break;
										case 4:
											strABData=strABData+"E"+"#";
											break;
										case 5:
											strABData=strABData+"F"+"#";
											break;
									}
								}
							}

							//去掉尾
							if (strABData.Length>0)
								strABData=strABData.Substring(0,strABData.Length-1);
							//判断答案
							if (labAOKAnswer.Text.Trim()==strABData.Trim())
								intWriteSucc=intWriteSucc+1;
							break;
						case "C"://判断题
							if (RBLAData.SelectedIndex!=-1 && labAOKAnswer.Text.Trim()==RBLAData.SelectedItem.Value.Trim())
								intWriteSucc=intWriteSucc+1;
							break;
					}
				}
				catch
				{
					// A failing row stops the scoring, so questions after it are not counted.
					break;
				}
			}
		}

        #region web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place when the Load event fires.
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
