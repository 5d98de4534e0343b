/*
 * Serves one practice round of a single question type for the signed-in user and records which
 * questions were answered right or wrong. On the first request Page_Load checks the login cookie
 * and the license, then ShowPaperInfo builds an ID list from the user's StudyHistory row plus
 * fresh RubricInfo questions and binds it to the grid for that type, and ShowStudyHistory copies
 * the stored history into labels. On postback, the Get*DataFen method for each visible grid marks
 * the answers and fills the shared strUserWriteY and strUserWriteN lists. Those lists are then
 * written back to StudyHistory. When the hidden command field holds EndExam, the browser is sent
 * on to FrmSetNextTask with the lists.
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
	/// Web form class; ASP.NET binds the protected DataGrid, Label and hidden-input fields to
	/// same-named controls in the page markup, so a field renamed here must also be renamed there.
	/// </summary>
	public class JoinStudy : System.Web.UI.Page
	{		
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labATitle;
		protected System.Web.UI.WebControls.Label labAFen;
		protected System.Web.UI.WebControls.DataGrid DataGridA;
		protected System.Web.UI.WebControls.Label labBTitle;
		protected System.Web.UI.WebControls.Label labBFen;
		protected System.Web.UI.WebControls.DataGrid DataGridB;
		protected System.Web.UI.WebControls.Label labCTitle;
		protected System.Web.UI.WebControls.Label labCFen;
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		/// <summary>
		/// Of the hidden inputs, this class reads only txtHideComm: a postback carrying the value
		/// EndExam triggers the redirect at the end of Page_Load, after the answers have been
		/// stored.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;
		protected System.Web.UI.WebControls.DataGrid DataGridC;
		/// <summary>
		/// The labWrite*Y and labCountWrite*Y labels hold the stored comma-ended lists of correctly
		/// answered IDs for each question type, loaded by ShowStudyHistory on first display; label
		/// text is kept in view state by default across postbacks, which lets the postback branch
		/// append new IDs to the old list before saving.
		/// </summary>
		protected System.Web.UI.WebControls.Label labWriteSY;
		protected System.Web.UI.WebControls.Label labWriteBY;
		protected System.Web.UI.WebControls.Label labCountWriteSY;
		protected System.Web.UI.WebControls.Label labCountWriteBY;
		protected System.Web.UI.WebControls.Label labCountWriteFY;
		protected System.Web.UI.WebControls.Label labWriteFY;
		protected System.Web.UI.WebControls.Label labDTitle;
		protected System.Web.UI.WebControls.Label labDFen;
		protected System.Web.UI.WebControls.DataGrid DataGridD;
		protected System.Web.UI.WebControls.Label labETitle;
		protected System.Web.UI.WebControls.Label labEFen;
		protected System.Web.UI.WebControls.DataGrid DataGridE;
		protected System.Web.UI.WebControls.Label labFTitle;
		protected System.Web.UI.WebControls.Label labFFen;
		protected System.Web.UI.WebControls.DataGrid DataGridF;
		protected System.Web.UI.WebControls.Label labGTitle;
		protected System.Web.UI.WebControls.Label labGFen;
		protected System.Web.UI.WebControls.DataGrid DataGridG;
		protected System.Web.UI.WebControls.Label labHTitle;
		protected System.Web.UI.WebControls.Label labHFen;
		protected System.Web.UI.WebControls.DataGrid DataGridH;
		protected System.Web.UI.WebControls.Label labCountWriteDY;
		protected System.Web.UI.WebControls.Label labWriteDY;
		protected System.Web.UI.WebControls.Label labCountWriteCY;
		protected System.Web.UI.WebControls.Label labWriteCY;
		protected System.Web.UI.WebControls.Label labCountWriteAY;
		protected System.Web.UI.WebControls.Label labWriteAY;
		protected System.Web.UI.WebControls.Label labCountWriteTY;
		protected System.Web.UI.WebControls.Label labWriteTY;
		protected System.Web.UI.WebControls.Label labCountWriteANY;
		protected System.Web.UI.WebControls.Label labWriteANY;

		//声明Cookie
		HttpCookie myUserCode = null;
		/// <summary>
		/// All five cookies are read and URL-decoded in Page_Load; only the user code is tested for
		/// presence, and that code keys every StudyHistory query together with intSubjectID and
		/// strLoreName.
		/// </summary>
		HttpCookie myUserName = null;
		HttpCookie myUserSex = null;
		HttpCookie myDeptID = null;
		HttpCookie myUserStyle = null;
		/// <summary>
		/// Helper used for the license check (CheckInfo), for single-value lookups (GetValues,
		/// called with a query and a column name) and for running update and insert statements
		/// (ExecuteSql).
		/// </summary>
		PublicFun objFun = new PublicFun();
		//判断用户得分情况
		string strUserWriteN = "";
		/// <summary>
		/// strUserWriteY and strUserWriteN are comma-terminated question-ID lists such as "12,15,",
		/// for correct and for wrong answers; every Get*DataFen method clears both before refilling
		/// them, so after scoring they describe only the grid that was scored last.
		/// </summary>
		string strUserWriteY = "";
	
		//专业ID
		int intSubjectID = 0;
		//选择的科目
		string strLoreName = "";
		//习题的类型
		string strRubricType = "";
		//学科名
		string strSubjectName = "";

		/// <summary>
		/// Entry point for both first display and postback; the query values SubjectID, LoreName,
		/// RubricType and SubjectName must be present on every request, and SubjectID must parse as
		/// an integer.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//获取用户的信息
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle= Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			// A missing or empty user-code cookie means the visitor is not logged in: a script is
			// written that sends the top window to Index.htm and closes the current one, and
			// Response.End stops the page so nothing further runs.
			if (myUserCode==null || myUserCode.Value =="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				// The other four cookies must also exist at this point, since their Value is read
				// and decoded without a null check.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value =Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				
				//选择的专业
				intSubjectID = System.Convert.ToInt32(Request["SubjectID"].ToString());
				//选择的科目
				strLoreName = Server.UrlDecode(Request["LoreName"].ToString());				
				//习题的类型
				strRubricType = Request["RubricType"].ToString();
				//学科名
				strSubjectName = Server.UrlDecode(Request["SubjectName"].ToString());

				// First request: show the subject heading, choose and bind the questions, then
				// load the history labels; postbacks instead mark the answers and save them.
				if (!IsPostBack)
				{
                    //验证是否授权
                    if (objFun.CheckInfo() != "Yes")
                    {
                        // When the license check does not return Yes, an alert is written and the
                        // method returns before any question is loaded, so the page renders with
                        // no grid shown.
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
                        return;
                    }
					//显示考试的科目
					labExamName.Text = "练习科目："+Server.HtmlEncode(strSubjectName)+"("+ Server.HtmlEncode(strLoreName)+")";
					
					//加载习题信息
					ShowPaperInfo();

					// Runs after ShowPaperInfo and fills only the history labels, so it does not
					// disturb the grid; those label values are what the postback branch later
					// appends to.
					ShowStudyHistory();
				}
				else
				{
					// Grid visibility set by ShowPaperInfo survives the postback, so normally only
					// the block for the type being practised runs; the empty catch below swallows
					// any scoring or database error, and control still reaches the EndExam check.
					try
					{
						// Type A block: score the grid, then save. The correct list is appended to
						// the stored one, e.g. labWriteSY "3,5," plus strUserWriteY "7," stores
						// "3,5,7,", while the wrong list is replaced outright, so it holds only
						// this round's misses; the Count column receives the same appended value.
						if (DataGridA.Visible == true)
						{
							GetADataFen();
							// A non-empty UserCode back from GetValues means a history row already
							// exists for this user, subject and lore name, so it is updated;
							// otherwise a new row is inserted with this type's columns filled and
							// the other types' columns blank.
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYS='" + labWriteSY.Text + strUserWriteY + "',RubricNS='" + strUserWriteN + "',RubricCountYS='" + labCountWriteSY.Text + strUserWriteY + "',RubricCountNS='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYS,RubricYD,RubricYB,RubricNS,RubricNB,RubricND,RubricCountYS,RubricCountYD,RubricCountYB,RubricCountNS,RubricCountNB,RubricCountND) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','','','" + strUserWriteN + "','','','" + strUserWriteY + "','','','" + strUserWriteN + "','','')");
							}
						}
						// Each type letter has its own column suffix, the same mapping
						// ShowPaperInfo reads from: A to S, B to D, C to B, D to F, E to A, F to
						// C, G to T and H to AN; type B therefore writes the D-suffixed columns
						// and appends to labWriteDY.
						if (DataGridB.Visible == true)
						{
							GetBDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYD='" + labWriteDY.Text + strUserWriteY + "',RubricND='" + strUserWriteN + "',RubricCountYD='" + labCountWriteDY.Text + strUserWriteY + "',RubricCountND='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYS,RubricYD,RubricYB,RubricNS,RubricND,RubricNB,RubricCountYS,RubricCountYD,RubricCountYB,RubricCountNS,RubricCountNB,RubricCountND) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','','" + strUserWriteY + "','','','" + strUserWriteN + "','','','" + strUserWriteY + "','','','" + strUserWriteN + "','')");
							}
						}
						// Type C block writes the B-suffixed columns, appending the new correct
						// IDs to labWriteBY's stored list.
						if (DataGridC.Visible == true)
						{
							GetCDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYB='" + labWriteBY.Text + strUserWriteY + "',RubricNB='" + strUserWriteN + "',RubricCountYB='" + labCountWriteBY.Text + strUserWriteY + "',RubricCountNB='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYS,RubricYD,RubricYB,RubricNS,RubricND,RubricNB,RubricCountYS,RubricCountYD,RubricCountYB,RubricCountNS,RubricCountNB,RubricCountND) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','','','" + strUserWriteY + "','','','" + strUserWriteN + "','','','" + strUserWriteY + "','','','" + strUserWriteN + "')");
							}
						}
						// From type D onwards the insert names only the key columns and this
						// type's four columns rather than listing every type's columns.
						if (DataGridD.Visible == true)
						{
							GetDDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYF='" + labWriteFY.Text + strUserWriteY + "',RubricNF='" + strUserWriteN + "',RubricCountYF='" + labCountWriteFY.Text + strUserWriteY + "',RubricCountNF='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYF,RubricNF,RubricCountYF,RubricCountNF) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','" + strUserWriteN + "','" + strUserWriteY + "','" + strUserWriteN + "')");
							}
						}
						// GetEDataFen records every shown question as correct and leaves
						// strUserWriteN empty, so for type E the wrong-answer column is stored
						// empty after each round.
						if (DataGridE.Visible == true)
						{
							GetEDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYA='" + labWriteAY.Text + strUserWriteY + "',RubricNA='" + strUserWriteN + "',RubricCountYA='" + labCountWriteAY.Text + strUserWriteY + "',RubricCountNA='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYA,RubricNA,RubricCountYA,RubricCountNA) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','" + strUserWriteN + "','" + strUserWriteY + "','" + strUserWriteN + "')");
							}
						}
						// Type F block writes the C-suffixed columns, appending to labWriteCY.
						if (DataGridF.Visible == true)
						{
							GetFDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYC='" + labWriteCY.Text + strUserWriteY + "',RubricNC='" + strUserWriteN + "',RubricCountYC='" + labCountWriteCY.Text + strUserWriteY + "',RubricCountNC='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYC,RubricNC,RubricCountYC,RubricCountNC) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','" + strUserWriteN + "','" + strUserWriteY + "','" + strUserWriteN + "')");
							}
						}
						// Type G block writes the T-suffixed columns, appending to labWriteTY.
						if (DataGridG.Visible == true)
						{
							GetGDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYT='" + labWriteTY.Text + strUserWriteY + "',RubricNT='" + strUserWriteN + "',RubricCountYT='" + labCountWriteTY.Text + strUserWriteY + "',RubricCountNT='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYT,RubricNT,RubricCountYT,RubricCountNT) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','" + strUserWriteN + "','" + strUserWriteY + "','" + strUserWriteN + "')");
							}
						}
						// Type H block writes the AN-suffixed columns, appending to labWriteANY.
						if (DataGridH.Visible == true)
						{
							GetHDataFen();
							if(objFun.GetValues("select UserCode from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","UserCode") != "")
							{
								objFun.ExecuteSql("update StudyHistory set RubricYAN='" + labWriteANY.Text + strUserWriteY + "',RubricNAN='" + strUserWriteN + "',RubricCountYAN='" + labCountWriteANY.Text + strUserWriteY + "',RubricCountNAN='" + strUserWriteN + "' where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'");
							}
							else
							{
								objFun.ExecuteSql("insert into StudyHistory(UserCode,SubjectID,LoreName,RubricYAN,RubricNAN,RubricCountYAN,RubricCountNAN) values('" + SqlText(myUserCode.Value) + "'," + intSubjectID + ",'" + SqlText(strLoreName) + "','" + strUserWriteY + "','" + strUserWriteN + "','" + strUserWriteY + "','" + strUserWriteN + "')");
							}
						}
					}
					catch{}
					
					// Runs after the answers are saved; strWriteY and strWriteN carry the lists
					// from the last grid scored into the WriteY and WriteN query values, while
					// subject, lore and type names are URL-encoded for the query string.
					if (txtHideComm.Value.Trim() == "EndExam")
					{
						string strWriteY = strUserWriteY;
						string strWriteN = strUserWriteN;					

						Response.Write("<script>window.location.href='FrmSetNextTask.aspx?SubjectName="+Server.UrlEncode(strSubjectName)+"&SubjectID="+intSubjectID+"&LoreName="+ Server.UrlEncode(strLoreName)+"&RubricType="+ Server.UrlEncode(strRubricType) +"&WriteY="+ strWriteY +"&WriteN="+ strWriteN +"';</script>");	
					}
				}
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string strValue)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
			// it's becomes it''s; a null input is returned unchanged, and concatenating a null
			// string in C# yields an empty string.
			if (strValue == null)
				return strValue;
			return strValue.Replace("'","''");
		}

		//显示状态及分数详细信息
		private void ShowStudyHistory()
		{
			// Reads the user's StudyHistory row for this subject and lore name into the sixteen
			// history labels; when no row exists, the labels keep the text they have from the
			// markup.
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			conn.Open();
			SqlCommand cmd = new SqlCommand("select * from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'",conn);	
			SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.Default);			
			// Only the first matching row is read; the Count labels and the plain labels are
			// filled from separate columns, although the postback branch always writes both with
			// the same value.
			if (sdr.Read())
			{	
				labCountWriteSY.Text = sdr["RubricCountYS"].ToString();
				labCountWriteDY.Text = sdr["RubricCountYD"].ToString();
				labCountWriteBY.Text = sdr["RubricCountYB"].ToString();
				labCountWriteFY.Text = sdr["RubricCountYF"].ToString();
				labCountWriteCY.Text = sdr["RubricCountYC"].ToString();
				labCountWriteAY.Text = sdr["RubricCountYA"].ToString();
				labCountWriteTY.Text = sdr["RubricCountYT"].ToString();
				labCountWriteANY.Text = sdr["RubricCountYAN"].ToString();
				labWriteSY.Text = sdr["RubricYS"].ToString();
				labWriteDY.Text = sdr["RubricYD"].ToString();
				labWriteBY.Text = sdr["RubricYB"].ToString();
				labWriteFY.Text = sdr["RubricYF"].ToString();
				labWriteCY.Text = sdr["RubricYC"].ToString();
				labWriteAY.Text = sdr["RubricYA"].ToString();
				labWriteTY.Text = sdr["RubricYT"].ToString();
				labWriteANY.Text = sdr["RubricYAN"].ToString();
			}
			sdr.Close();
			cmd.Dispose();
			conn.Close();
			conn.Dispose();
		}

		//加载试题题型信息
		private void LoadRubricTypeInfo()
		{
			// Loads the display names of the question types: SysParmInfo rows with ParmMemo
			// RubricType, other than the one with ParmValue I, ordered by ParmValue, are counted
			// off so row 0 names type A through row 7 naming type H; any further rows are ignored.
			int i = 0;
			string strSQL = "select ParmName from SysParmInfo where ParmMemo='RubricType' and ParmValue<>'I' order by ParmValue";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			conn.Open();
			SqlCommand cmd = new SqlCommand(strSQL,conn);
			SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.SequentialAccess);	
			while (sdr.Read())
			{
				switch(i)
				{
					case 0:
						labATitle.Text = sdr["ParmName"].ToString();
						break;
					case 1:
						labBTitle.Text = sdr["ParmName"].ToString();
						break;
					case 2:
						labCTitle.Text = sdr["ParmName"].ToString();
						break;
					case 3:
						labDTitle.Text = sdr["ParmName"].ToString();
						break;
					case 4:
						labETitle.Text = sdr["ParmName"].ToString();
						break;
					case 5:
						labFTitle.Text = sdr["ParmName"].ToString();
						break;
					case 6:
						labGTitle.Text = sdr["ParmName"].ToString();
						break;
					case 7:
						labHTitle.Text = sdr["ParmName"].ToString();
						break;
					default:
						break;
				}
				i=i+1;
			}
			
			// A title still blank after the loop, because fewer than eight rows came back or a
			// stored name was empty, gets a built-in default name for its type.
			if (labATitle.Text.Trim()=="")
				labATitle.Text = "单选题";
			if (labBTitle.Text.Trim()=="")
				labBTitle.Text = "多选题";
			if (labCTitle.Text.Trim()=="")
				labCTitle.Text = "判断题";
			if (labDTitle.Text.Trim()=="")
				labDTitle.Text = "填空题";
			if (labETitle.Text.Trim()=="")
				labETitle.Text = "简答题";
			if (labFTitle.Text.Trim()=="")
				labFTitle.Text = "写作题";
			if (labGTitle.Text.Trim()=="")
				labGTitle.Text = "论述题";
			if (labHTitle.Text.Trim()=="")
				labHTitle.Text = "分析题";
			
			// The reader, command and connection are closed only after every label has been set.
			sdr.Close();
			cmd.Dispose();
			conn.Close();
			conn.Dispose();
		}

		//显示习题信息
		private void ShowPaperInfo()
		{
			// Builds the ID list for this round and shows the matching grid. Previously wrong
			// questions are repeated first; the rest of the quota is then filled with questions
			// not yet seen, and an alert is shown when nothing is left.
			string strConn = "";
			string strSQL = "";
			string RubricNID = "";
			string RubricYID = "";
			string RubricNIDs = "";
			string RubricYIDs = "";
			string AllCount = "";
			string RandCount = "";

			int QuestionSum = 10;

			// Picks the history columns for the requested type under the common aliases RubricN
			// and RubricY, with the same letter-to-suffix mapping the postback branch writes; an
			// unknown type reads type A's columns.
			switch(strRubricType.Trim())
			{
				case "A":
					strSQL = "select RubricNS as RubricN,RubricYS as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "B":
					strSQL = "select RubricND as RubricN,RubricYD as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "C":
					strSQL = "select RubricNB as RubricN,RubricYB as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "D":
					strSQL = "select RubricNF as RubricN,RubricYF as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "E":
					strSQL = "select RubricNA as RubricN,RubricYA as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "F":
					strSQL = "select RubricNC as RubricN,RubricYC as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "G":
					strSQL = "select RubricNT as RubricN,RubricYT as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				case "H":
					strSQL = "select RubricNAN as RubricN,RubricYAN as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
				default:
					strSQL = "select RubricNS as RubricN,RubricYS as RubricY from StudyHistory where UserCode='" + SqlText(myUserCode.Value) + "' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'";
					break;
			}
			
			strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			conn.Open();
			SqlCommand cmd = new SqlCommand(strSQL,conn);		
			SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.SequentialAccess);			
			// Without a history row both lists stay empty, so the whole quota is taken from new
			// questions.
			if (sdr.Read())
			{	
				RubricNID = sdr["RubricN"].ToString();
				RubricYID = sdr["RubricY"].ToString();
			}
			sdr.Close();
			cmd.Dispose();
			conn.Close();
			conn.Dispose();
			
			//取得题型试题总数
			AllCount = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='StudyRubricSum'","ParmValue").Trim();
			// The quota comes from the StudyRubricSum parameter and defaults to 10 when that value
			// is blank; a non-blank value must parse as a 16-bit integer.
			if (AllCount.Trim() == "")
				QuestionSum = 10;
			else
				QuestionSum = System.Convert.ToInt16(AllCount);

			// Each previously wrong ID is asked again and uses up one slot of the quota; e.g.
			// quota 10 and stored wrong list "4,9," give QuestionSum 8 and RubricNIDs "4,9,".
			// Blank entries, such as the one after the trailing comma, are skipped.
			if (RubricNID.Trim() != "")
			{
				string[] strRubricNID = RubricNID.Split(',');
				for(int i=0; i < strRubricNID.Length ;i++)
				{
					if (strRubricNID[i].Trim() != "")
					{
						QuestionSum = QuestionSum - 1;
						RubricNIDs += strRubricNID[i].Trim() + ",";
					}
				}
			}
			
			// Correctly answered IDs are not shown again; they only feed the exclusion list built
			// next.
			if (RubricYID.Trim() != "")
			{
				string[] strRubricYID = RubricYID.Split(',');
				for(int i=0; i < strRubricYID.Length ;i++)
				{
					if (strRubricYID[i].Trim() != "")
						RubricYIDs += strRubricYID[i].Trim() + ",";
				}
			}

			// Both lists end in a comma, so AllRecord is e.g. "4,9,12,15," and needs its last
			// character cut before use in SQL.
			string AllRecord = RubricNIDs + RubricYIDs;
			
			//学生还要答的习题数
			if (QuestionSum > 0)
			{
				// Reached only while quota remains: up to QuestionSum IDs of Flag 'B' questions
				// for this subject, lore name and type are fetched, at most 8 in the example
				// above.
				RandCount = "";
				string strSelectSQL = "select top " + QuestionSum + " ID from RubricInfo where Flag='B' and SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "' and RubricType='" + SqlText(strRubricType) + "'";
				
				// The exclusion is added only when the user has some correct answers; it then
				// removes both wrong and correct IDs, e.g. AllRecord "4,9,12," becomes "ID not
				// in(4,9,12)".
				if (RubricYIDs.Trim() != "")
					strSelectSQL = strSelectSQL + " and ID not in(" + AllRecord.Substring(0,AllRecord.Length-1) + ")";
				
				
				strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conns = new SqlConnection(strConn);
				conns.Open();
				SqlCommand cmds = new SqlCommand(strSelectSQL,conns);		
				SqlDataReader sdrs = cmds.ExecuteReader(CommandBehavior.SequentialAccess);			
				while(sdrs.Read())
				{	
					RandCount = RandCount + sdrs["ID"].ToString() + ",";
				}
				sdrs.Close();
				cmds.Dispose();
				conns.Close();
				conns.Dispose();	
			
				// New IDs are appended after the repeated wrong ones, and the combined list keeps
				// its trailing comma until it is trimmed below.
				RubricNIDs += RandCount;
			}

			// Type names must be loaded before the switch below, because each heading is built
			// around the name LoadRubricTypeInfo sets.
			LoadRubricTypeInfo();
			
			if(RubricNIDs.Trim() != "")
			{
				// Cut the trailing comma so the list fits the SQL IN clause of the Show*Rubric
				// methods, e.g. "4,9,21," becomes "4,9,21".
				RubricNIDs = RubricNIDs.Substring(0,RubricNIDs.Length-1);
				// Only the grid and heading for the requested type are made visible, and that
				// visibility is what the postback branch tests; a type letter outside A to H shows
				// nothing.
				switch (strRubricType.Trim())
				{
					case "A":
						labATitle.Visible = true;
						labATitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labATitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择一项正确的答案)<br><br>";
						ShowSRubric(RubricNIDs);										
						break;
					case "B":
						labBTitle.Visible = true;
						labBTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labBTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择多项正确的答案)<br><br>";
						ShowDRubric(RubricNIDs);										
						break;
					case "C":
						labCTitle.Visible = true;
						labCTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labCTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择一项正确的答案)<br><br>";
						ShowBRubric(RubricNIDs);										
						break;
					case "D":
						labDTitle.Visible = true;
						labDTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labDTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:每答对一空都可得分)<br><br>";
						ShowFRubric(RubricNIDs);
						break;
					case "E":
						labETitle.Visible = true;
						labETitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labETitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
						ShowARubric(RubricNIDs);										
						break;
					case "F":
						labFTitle.Visible = true;
						labFTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labFTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
						ShowCRubric(RubricNIDs);										
						break;
					case "G":
						labGTitle.Visible = true;
						labGTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labGTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
						ShowTRubric(RubricNIDs);										
						break;
					case "H":
						labHTitle.Visible = true;
						labHTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、" + labHTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
						ShowANRubric(RubricNIDs);										
						break;
					default:
						break;
				}
			}
			else
			{
				// Empty list means no wrong answers to repeat and no unseen question left: an
				// alert is shown, then after 500 ms the browser goes to TaskInfoList.aspx.
				Response.Write("<script>alert('在练习题库中，满足您选择条件的试题您已全部答完，请重新选择条件或清除练习记录！')</script>");
				Page.Response.Write("<script>setTimeout(function(){window.location='TaskInfoList.aspx'},500)</script>");
			}
		}

		//显示选择题
		private void ShowSRubric(string strRubric)
		{
			// Single-choice display: binds the listed questions to DataGridA, then builds each
			// row's radio options from OptionAnswer; grid item j is read against table row j
			// because the grid is bound directly to that table's default view.
			DataGridA.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo  where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad = new SqlDataAdapter(strSQL, conn); 
			DataSet ds = new DataSet();
			ad.Fill(ds,"SRubric");
			DataView dataView = ds.Tables["SRubric"].DefaultView;
			DataGridA.DataSource = dataView;
			DataGridA.DataBind();  

			for(int j=0; j < DataGridA.Items.Count;j++)
			{
				// Options are stored '#'-separated, with &nbsp; and <BR> removed first; indices 0
				// to 5 are read below, so six parts are expected, e.g. "Red#Blue#Green###" splits
				// into six parts with the last three empty.
				string OptionAnswer = ds.Tables["SRubric"].Rows[j]["OptionAnswer"].ToString().Replace("&nbsp;","").Replace("<BR>","");						
				string[] value = OptionAnswer.Split('#');
				//绑定题型
				Label labADataTitle = (Label) DataGridA.Items[j].FindControl("labADataTitle");
				Label labAFileName = (Label) DataGridA.Items[j].FindControl("labAFileName");
				Label labAVodFile = (Label) DataGridA.Items[j].FindControl("labAVodFile");
				RadioButtonList listA = (RadioButtonList)(DataGridA.Items[j].FindControl("RBLAData"));				
				// Question numbers run from 1 in display order and are prefixed to the bound
				// title, e.g. "3、".
				i=i+1;
				labADataTitle.Text = i.ToString() + "、" + labADataTitle.Text.ToString();					
				// A non-empty option keeps its text when it already starts with its letter, in
				// either case, followed by a space, 、 or a period; otherwise the letter and 、 are
				// prefixed, so "Red" becomes "A、Red", while "A.Red" stays unchanged and a
				// one-character option always gets the prefix.
				if (value[0].Trim() != "")
				{				
					if (value[0].Trim().Length >= 2)
					{
						if (value[0].Trim().Substring(0,2) != "A " && value[0].Trim().Substring(0,2) != "a ")
						{
							if (value[0].Trim().Substring(0,2) != "A、" && value[0].Trim().Substring(0,2) != "a、")
							{
								if (value[0].Trim().Substring(0,2) != "A." && value[0].Trim().Substring(0,2) != "a.")
									value[0] = "A、" + value[0];
							}
						}
					}
					else
						value[0] = "A、" + value[0];

					// The item's value is the bare letter, which GetADataFen compares with the
					// stored answer; display text and value are kept separate so the prefix never
					// affects marking.
					ListItem aListItem = new ListItem(value[0],"A");
					listA.Items.Insert(0,aListItem);
				}
				if (value[1].Trim() != "")
				{				
					if (value[1].Trim().Length >= 2)
					{
						if (value[1].Trim().Substring(0,2) != "B " && value[1].Trim().Substring(0,2) != "b ")
						{
							if (value[1].Trim().Substring(0,2) != "B、" && value[1].Trim().Substring(0,2) != "b、")
							{
								if (value[1].Trim().Substring(0,2) != "B." && value[1].Trim().Substring(0,2) != "b.")
									value[1] = "B、" + value[1];
							}
						}
					}
					else
						value[1] = "B、" + value[1];

					ListItem bListItem = new ListItem(value[1],"B");
					listA.Items.Insert(1,bListItem);
				}
				if (value[2].Trim() != "")
				{				
					if (value[2].Trim().Length >= 2)
					{
						if (value[2].Trim().Substring(0,2) != "C " && value[2].Trim().Substring(0,2) != "c ")
						{
							if (value[2].Trim().Substring(0,2) != "C、" && value[2].Trim().Substring(0,2) != "c、")
							{
								if (value[2].Trim().Substring(0,2) != "C." && value[2].Trim().Substring(0,2) != "c.")
									value[2] = "C、" + value[2];
							}
						}
					}
					else
						value[2] = "C、" + value[2];

					ListItem cListItem = new ListItem(value[2],"C");
					listA.Items.Insert(2,cListItem);
				}
				if (value[3].Trim() != "")
				{				
					if (value[3].Trim().Length >= 2)
					{
						if (value[3].Trim().Substring(0,2) != "D " && value[3].Trim().Substring(0,2) != "d " && value[3].Trim().Substring(0,2) != "D." && value[3].Trim().Substring(0,2) != "d." && value[3].Trim().Substring(0,2) != "D、" && value[3].Trim().Substring(0,2) != "d、")
							value[3] = "D、" + value[3];
					}
					else
						value[3] = "D、" + value[3];

					ListItem dListItem = new ListItem(value[3],"D");
					listA.Items.Insert(3,dListItem);
				}
				if (value[4].Trim() != "")
				{				
					if (value[4].Trim().Length >= 2)
					{
						if (value[4].Trim().Substring(0,2) != "E " && value[4].Trim().Substring(0,2) != "e " && value[4].Trim().Substring(0,2) != "E." && value[4].Trim().Substring(0,2) != "e." && value[4].Trim().Substring(0,2) != "E、" && value[4].Trim().Substring(0,2) != "e、")
							value[4] = "E、" + value[4];
					}
					else
						value[4] = "E、" + value[4];

					ListItem eListItem = new ListItem(value[4],"E");
					listA.Items.Insert(4,eListItem);
				}
				if (value[5].Trim() != "")
				{				
					if (value[5].Trim().Length >= 2)
					{
						if (value[5].Trim().Substring(0,2) != "F " && value[5].Trim().Substring(0,2) != "f " && value[5].Trim().Substring(0,2) != "F." && value[5].Trim().Substring(0,2) != "f." && value[5].Trim().Substring(0,2) != "F、" && value[5].Trim().Substring(0,2) != "f、")
							value[5] = "F、" + value[5];
					}
					else
						value[5] = "F、" + value[5];

					ListItem fListItem = new ListItem(value[5],"F");
					listA.Items.Insert(5,fListItem);
				}
				
				// Attachment text longer than six characters is treated as a file name and
				// replaced by a link to FrmDownLoad.aspx; shorter text is left as bound.
				if (labAFileName.Text.Length > 6)
					labAFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+ labAFileName.Text +"' target='_blank'>查看附件</a>";	

				// A video file name longer than six characters becomes a play button that calls
				// the page script ShowVodInfo with that name.
				if (labAVodFile.Text.Length > 6)
					labAVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labAVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			// The adapter opens and closes the connection itself during Fill, so only disposal is
			// needed here.
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}

		//显示多选题
		private void ShowDRubric(string strRubric)
		{
			// Multiple-choice display on DataGridB; options are added with Items.Add, so each
			// item's value equals its text, and GetBDataFen derives the letter from the item's
			// position instead.
			DataGridB.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo  where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad = new SqlDataAdapter(strSQL, conn); 
			DataSet ds = new DataSet();
			ad.Fill(ds,"BRubric");
			DataView dataView = ds.Tables["BRubric"].DefaultView;
			DataGridB.DataSource = dataView;
			DataGridB.DataBind();  
			for(int j=0; j < DataGridB.Items.Count;j++)
			{
				string OptionAnswer = ds.Tables["BRubric"].Rows[j]["OptionAnswer"].ToString().Replace("&nbsp;","").Replace("<BR>","");						
				string[] value = OptionAnswer.Split('#');
				//绑定题型
				Label labBDataTitle = (Label) DataGridB.Items[j].FindControl("labBDataTitle");
				Label labBFileName = (Label) DataGridB.Items[j].FindControl("labBFileName");
				Label labBVodFile = (Label) DataGridB.Items[j].FindControl("labBVodFile");
				CheckBoxList listB = (CheckBoxList)(DataGridB.Items[j].FindControl("CBLBData"));
				if (value[0].Trim()!="")
				{
					// The length test here is greater than two, so an option of exactly two
					// characters is always prefixed, unlike the single-choice rule.
					if (value[0].Trim().Length > 2)
					{
						if (value[0].Trim().Substring(0,2) != "A " && value[0].Trim().Substring(0,2) != "a ")
						{
							if (value[0].Trim().Substring(0,2) != "A、" && value[0].Trim().Substring(0,2) != "a、")
							{
								if (value[0].Trim().Substring(0,2) != "A." && value[0].Trim().Substring(0,2) != "a.")
									value[0] = "A、" + value[0];
							}
						}

					}
					else
						value[0] = "A、" + value[0];

					listB.Items.Add(value[0]);
				}
				if (value[1].Trim()!="")
				{
					if (value[1].Trim().Length > 2)
					{
						if (value[1].Trim().Substring(0,2) != "B " && value[1].Trim().Substring(0,2) != "b ")
						{
							if (value[1].Trim().Substring(0,2) != "B、" && value[1].Trim().Substring(0,2) != "b、")
							{
								if (value[1].Trim().Substring(0,2) != "B." && value[1].Trim().Substring(0,2) != "b.")
									value[1] = "B、" + value[1];
							}
						}

					}
					else
						value[1] = "B、" + value[1];

					listB.Items.Add(value[1]);
				}

				if (value[2].Trim()!="")
				{
					if (value[2].Trim().Length > 2)
					{
						if (value[2].Trim().Substring(0,2) != "C " && value[2].Trim().Substring(0,2) != "c ")
						{
							if (value[2].Trim().Substring(0,2) != "C、" && value[2].Trim().Substring(0,2) != "c、")
							{
								if (value[2].Trim().Substring(0,2) != "C." && value[2].Trim().Substring(0,2) != "c.")
									value[2] = "C、" + value[2];
							}
						}
					}
					else
						value[2] = "C、" + value[2];

					listB.Items.Add(value[2]);
				}

				if (value[3].Trim()!="")
				{
					if (value[3].Trim().Length > 2)
					{
						if (value[3].Trim().Substring(0,2) != "D " && value[3].Trim().Substring(0,2) != "d " && value[3].Trim().Substring(0,2) != "D." && value[3].Trim().Substring(0,2) != "d." && value[3].Trim().Substring(0,2) != "D、" && value[3].Trim().Substring(0,2) != "d、")
							value[3] = "D、" + value[3];
					}
					else
						value[3] = "D、" + value[3];

					listB.Items.Add(value[3]);
				}

				if (value[4].Trim()!="")
				{
					if (value[4].Trim().Length > 2)
					{
						if (value[4].Trim().Substring(0,2) != "E " && value[4].Trim().Substring(0,2) != "e " && value[4].Trim().Substring(0,2) != "E." && value[4].Trim().Substring(0,2) != "e." && value[4].Trim().Substring(0,2) != "E、" && value[4].Trim().Substring(0,2) != "e、")
							value[4] = "E、" + value[4];
					}
					else
						value[4] = "E、" + value[4];

					listB.Items.Add(value[4]);
				}
				
				if (value[5].Trim()!="")
				{
					if (value[5].Trim().Length > 2)
					{
						if (value[5].Trim().Substring(0,2) != "F " && value[5].Trim().Substring(0,2) != "f " && value[5].Trim().Substring(0,2) != "F." && value[5].Trim().Substring(0,2) != "f." && value[5].Trim().Substring(0,2) != "F、" && value[5].Trim().Substring(0,2) != "f、")
							value[5] = "F、" + value[5];
					}
					else
						value[5] = "F、" + value[5];

					listB.Items.Add(value[5]);
				}
				
				// Numbering is applied after the options, with the same 1-based count as the other
				// types.
				i=i+1;
				labBDataTitle.Text = i.ToString() + "、" + labBDataTitle.Text.ToString();

				if (labBFileName.Text.Length > 6)
					labBFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+ labBFileName.Text +"' target='_blank'>查看附件</a>";	

				if (labBVodFile.Text.Length > 6)
					labBVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labBVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}

		//显示判断题
		private void ShowBRubric(string strRubric)
		{
			// True/false display on DataGridC: binds the rows, numbers the titles and adds
			// attachment and video links; choices are not built from OptionAnswer here.
			DataGridC.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo  where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad = new SqlDataAdapter(strSQL, conn); 
			DataSet ds = new DataSet();
			ad.Fill(ds,"CRubric");
			DataView dataView = ds.Tables["CRubric"].DefaultView;
			DataGridC.DataSource = dataView;
			DataGridC.DataBind();  

			for(int j=0; j < DataGridC.Items.Count;j++)
			{
				string OptionAnswer = ds.Tables["CRubric"].Rows[j]["OptionAnswer"].ToString();						
				string[] value = OptionAnswer.Split('#');
				//绑定题型
				Label labCDataTitle = (Label) DataGridC.Items[j].FindControl("labCDataTitle");
				Label labCFileName = (Label) DataGridC.Items[j].FindControl("labCFileName");
				Label labCVodFile = (Label) DataGridC.Items[j].FindControl("labCVodFile");
				RadioButtonList listC = (RadioButtonList)(DataGridC.Items[j].FindControl("RBLCData"));
				
				i=i+1;
				labCDataTitle.Text = i.ToString() + "、" + labCDataTitle.Text.ToString();	
				
				if (labCFileName.Text.Length > 6)
					labCFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+ labCFileName.Text +"' target='_blank'>查看附件</a>";	

				if (labCVodFile.Text.Length > 6)
					labCVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labCVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}
		
		//显示填空题
		private void ShowFRubric(string strRubric)
		{
			try
			{
				// Fill-in display on DataGridD; any failure while binding or adjusting rows is
				// caught and reported with an alert saying the paper has badly formatted
				// questions.
				DataGridD.Visible = true;
				int i = 0;
				string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo  where ID in(" + strRubric + ")";
				string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn = new SqlConnection(strConn);
				SqlDataAdapter ad = new SqlDataAdapter(strSQL, conn); 
				DataSet ds = new DataSet();
				ad.Fill(ds,"FRubric");
				DataView dataView = ds.Tables["FRubric"].DefaultView;
				DataGridD.DataSource = dataView;
				DataGridD.DataBind(); 
				for(int j=0; j < DataGridD.Items.Count;j++)
				{
					i = i + 1;
					Label labDOKAnswer = (Label) DataGridD.Items[j].FindControl("labDOKAnswer");	
					Label labDDataTitle = (Label) DataGridD.Items[j].FindControl("labDDataTitle");	
					TextBox txtDAnswerA = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerA");	
					TextBox txtDAnswerB = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerB");	
					TextBox txtDAnswerC = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerC");	
					TextBox txtDAnswerD = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerD");	
					TextBox txtDAnswerE = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerE");	
					TextBox txtDAnswerF = (TextBox) DataGridD.Items[j].FindControl("txtDAnswerF");	
					Label labDFileName = (Label) DataGridD.Items[j].FindControl("labDFileName");	
					Label labDVodFile = (Label) DataGridD.Items[j].FindControl("labDVodFile");	

					// Blanks are counted by turning each "___" into a full-width ＃ and splitting:
					// parts equal blanks plus one, e.g. "The ___ is ___." gives 3 parts and shows
					// boxes A and B. A run of six underscores counts as two blanks.
					string strNum = labDDataTitle.Text.ToString();
					strNum=strNum.Replace("___","＃");
					string[] strArray = strNum.Split('＃');

					// Up to six blanks are supported: 7 parts shows all six boxes; with more
					// blanks the boxes keep whatever visibility the markup gives them.
					switch (strArray.Length)
					{
						case 0:
							break;
						case 1:
							txtDAnswerA.Visible = false;
							txtDAnswerB.Visible = false;
							txtDAnswerC.Visible = false;
							txtDAnswerD.Visible = false;
							txtDAnswerE.Visible = false;
							txtDAnswerF.Visible = false;
							break;
						case 2:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = false;
							txtDAnswerC.Visible = false;
							txtDAnswerD.Visible = false;
							txtDAnswerE.Visible = false;
							txtDAnswerF.Visible = false;
							break;
						case 3:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = true;
							txtDAnswerC.Visible = false;
							txtDAnswerD.Visible = false;
							txtDAnswerE.Visible = false;
							txtDAnswerF.Visible = false;
							break;
						case 4:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = true;
							txtDAnswerC.Visible = true;
							txtDAnswerD.Visible = false;
							txtDAnswerE.Visible = false;
							txtDAnswerF.Visible = false;
							break;
						case 5:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = true;
							txtDAnswerC.Visible = true;
							txtDAnswerD.Visible = true;
							txtDAnswerE.Visible = false;
							txtDAnswerF.Visible = false;
							break;
						case 6:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = true;
							txtDAnswerC.Visible = true;
							txtDAnswerD.Visible = true;
							txtDAnswerE.Visible = true;
							txtDAnswerF.Visible = false;
							break;
						case 7:
							txtDAnswerA.Visible = true;
							txtDAnswerB.Visible = true;
							txtDAnswerC.Visible = true;
							txtDAnswerD.Visible = true;
							txtDAnswerE.Visible = true;
							txtDAnswerF.Visible = true;
							break;
						default:
							break;
					}	
					
					// Pasting into the answer boxes is blocked in the browser by an onpaste
					// handler that returns false.
					txtDAnswerA.Attributes.Add("onpaste","return false");
					txtDAnswerB.Attributes.Add("onpaste","return false");
					txtDAnswerC.Attributes.Add("onpaste","return false");
					txtDAnswerD.Attributes.Add("onpaste","return false");
					txtDAnswerE.Attributes.Add("onpaste","return false");
					txtDAnswerF.Attributes.Add("onpaste","return false");
				
					// Adds the number and an anchor named D plus the zero-based row index, e.g.
					// "D0", which links on the page can jump to.
					labDDataTitle.Text = i + "、" + labDDataTitle.Text.ToString() +"<a name='D" + j + "'></a>";	

					// Fill-in and later types show attachments as an image button instead of the
					// red note text used by the choice types.
					if (labDFileName.Text.Length > 6)
						labDFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+ labDFileName.Text +"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";	

					if (labDVodFile.Text.Length > 6)
						labDVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#'  onclick=javascript:ShowVodInfo('" + labDVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
				}
				ad.Dispose();
				ds.Clear();
				ds.Dispose();
				conn.Dispose();	
			}
			catch
			{
				Response.Write("<script>alert('试卷显示不齐全，有错误格式的试题！');</script>");
			}
		}

		//显示简答题
		private void ShowARubric(string strRubric)
		{
			// Short-answer display on DataGridE: numbers each title, adds an anchor named E plus
			// the row index, and turns attachment and video names into links.
			DataGridE.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo  where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSQL, conn); 
			DataSet ds=new DataSet();
			ad.Fill(ds,"ARubric");
			DataView dataView = ds.Tables["ARubric"].DefaultView;
			DataGridE.DataSource = dataView;
			DataGridE.DataBind();  
			for(int j=0; j < DataGridE.Items.Count;j++)
			{	
				i=i+1;
				Label labEOKAnswer = (Label) DataGridE.Items[j].FindControl("labEOKAnswer");	
				Label labEDataTitle = (Label) DataGridE.Items[j].FindControl("labEDataTitle");	
				labEDataTitle.Text = i + "、" + labEDataTitle.Text.ToString() +"<a name='E" + j + "'></a>";	
				Label labEFileName = (Label) DataGridE.Items[j].FindControl("labEFileName");	
				Label labEVodFile = (Label) DataGridE.Items[j].FindControl("labEVodFile");	
				
				if (labEFileName.Text.Length > 6)
					labEFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+ labEFileName.Text +"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";	

				if (labEVodFile.Text.Length > 6)
					labEVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#'  onclick=javascript:ShowVodInfo('" + labEVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();
		}

		//显示写作题
		private void ShowCRubric(string strRubric)
		{
			// Writing display on DataGridF, built the same way with anchors named F plus the row
			// index.
			DataGridF.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo   where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSQL, conn); 
			DataSet ds=new DataSet();
			ad.Fill(ds,"CRubric");
			DataView dataView = ds.Tables["CRubric"].DefaultView;
			DataGridF.DataSource = dataView;
			DataGridF.DataBind();  
			for(int j=0; j < DataGridF.Items.Count;j++)
			{
				i=i+1;
				Label labFOKAnswer = (Label) DataGridF.Items[j].FindControl("labFOKAnswer");	
				Label labFDataTitle = (Label) DataGridF.Items[j].FindControl("labFDataTitle");	
				labFDataTitle.Text = i + "、" + labFDataTitle.Text.ToString() +"<a name='F" + j + "'></a>";	
				Label labFFileName = (Label) DataGridF.Items[j].FindControl("labFFileName");	
				Label labFVodFile = (Label) DataGridF.Items[j].FindControl("labFVodFile");	
				
				if (labFFileName.Text.Length > 6)
					labFFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+ labFFileName.Text +"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";	

				if (labFVodFile.Text.Length > 6)
					labFVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#'  onclick=javascript:ShowVodInfo('" + labFVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}

		//显示论述题
		private void ShowTRubric(string strRubric)
		{
			// Essay display on DataGridG, built the same way with anchors named G plus the row
			// index.
			DataGridG.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo   where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSQL, conn); 
			DataSet ds=new DataSet();
			ad.Fill(ds,"TRubric");
			DataView dataView = ds.Tables["TRubric"].DefaultView;
			DataGridG.DataSource = dataView;
			DataGridG.DataBind();  
			for(int j=0; j < DataGridG.Items.Count;j++)
			{
				i=i+1;
				Label labGOKAnswer = (Label) DataGridG.Items[j].FindControl("labGOKAnswer");	
				Label labGDataTitle = (Label) DataGridG.Items[j].FindControl("labGDataTitle");	
				labGDataTitle.Text = i + "、" + labGDataTitle.Text.ToString() +"<a name='G" + j + "'></a>";	
				Label labGFileName = (Label) DataGridG.Items[j].FindControl("labGFileName");	
				Label labGVodFile = (Label) DataGridG.Items[j].FindControl("labGVodFile");	
				
				if (labGFileName.Text.Length > 6)
					labGFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+ labGFileName.Text +"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";	

				if (labGVodFile.Text.Length > 6)
					labGVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#'  onclick=javascript:ShowVodInfo('" + labGVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}

		//显示分析题
		private void ShowANRubric(string strRubric)
		{
			// Analysis display on DataGridH, built the same way with anchors named H plus the row
			// index.
			DataGridH.Visible = true;
			int i = 0;
			string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer  from RubricInfo   where ID in(" + strRubric + ")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSQL, conn); 
			DataSet ds=new DataSet();
			ad.Fill(ds,"ANRubric");
			DataView dataView = ds.Tables["ANRubric"].DefaultView;
			DataGridH.DataSource = dataView;
			DataGridH.DataBind();  
			for(int j=0; j < DataGridH.Items.Count;j++)
			{
				i=i+1;
				Label labHOKAnswer = (Label) DataGridH.Items[j].FindControl("labHOKAnswer");	
				Label labHDataTitle = (Label) DataGridH.Items[j].FindControl("labHDataTitle");	
				labHDataTitle.Text = i + "、" + labHDataTitle.Text.ToString() +"<a name='H" + j + "'></a>";	
				Label labHFileName = (Label) DataGridH.Items[j].FindControl("labHFileName");	
				Label labHVodFile = (Label) DataGridH.Items[j].FindControl("labHVodFile");	
				
				if (labHFileName.Text.Length > 6)
					labHFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+ labHFileName.Text +"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";	

				if (labHVodFile.Text.Length > 6)
					labHVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#'  onclick=javascript:ShowVodInfo('" + labHVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";	
			}
			ad.Dispose();
			ds.Clear();
			ds.Dispose();
			conn.Dispose();	
		}

		//取得选择题分数
		private void GetADataFen()
		{
			// Marks the single-choice grid, clearing both shared lists first so they hold only
			// this grid's IDs.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				try
				{
					Label labAOKAnswer = (Label) DataGridA.Items[i].FindControl("labAOKAnswer");
					// The stored answer is normalised by removing <BR>, <br> and &nbsp; and
					// upper-casing, e.g. "c<br>" becomes "C"; the result is written back to the
					// label and reused in the tip.
					labAOKAnswer.Text = labAOKAnswer.Text.Replace("<BR>","").Replace("<br>","").Replace("&nbsp;","").ToUpper();
					Label labAOKAnswerTip = (Label) DataGridA.Items[i].FindControl("labAOKAnswerTip");
					Label labAID = (Label) DataGridA.Items[i].FindControl("labAID");	
					RadioButtonList RBLAData = (RadioButtonList) DataGridA.Items[i].FindControl("RBLAData");
					System.Web.UI.WebControls.Image ImgOKAnswerS = (System.Web.UI.WebControls.Image) DataGridA.Items[i].FindControl("ImgOKAnswerS");	
					// List and mark image are made visible before marking so the result image is
					// shown for each row.
					RBLAData.Visible = true;
					ImgOKAnswerS.Visible = true;

					if (RBLAData.Visible)
					{
						// An unanswered question counts as wrong, but its list stays enabled and
						// no correct-answer tip is shown.
						if (RBLAData.SelectedIndex != -1)
						{
							// Correct only when the selected item's letter value equals the
							// normalised answer, e.g. stored "c" and selection C match.
							if (labAOKAnswer.Text.Trim() == RBLAData.SelectedItem.Value.Trim())
							{
								strUserWriteY = strUserWriteY + labAID.Text.Trim() + ",";
								ImgOKAnswerS.ImageUrl = "../image/WriteY.gif";
							}
							else
							{
								strUserWriteN = strUserWriteN + labAID.Text.Trim() + ",";
								ImgOKAnswerS.ImageUrl = "../image/WriteN.gif";
							}
							// An answered row is locked so the choice cannot be changed on a later
							// postback, and the correct answer is revealed.
							RBLAData.Enabled=false;
							labAOKAnswerTip.Visible = true;
							labAOKAnswerTip.Text = "<font color=red>正确答案为：" + labAOKAnswer.Text + "</font>";		
						}
						else
						{
							strUserWriteN = strUserWriteN + labAID.Text.Trim() + ",";
							ImgOKAnswerS.ImageUrl = "../image/WriteN.gif";
						}
					}
				}
				catch{}
			}
		}

		//取得多选题分数
		private void GetBDataFen()
		{
			// Marks the multiple-choice grid, clearing the shared lists first.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridB.Items.Count;i++)
			{
				// Collects the checked letters in list order, e.g. boxes 0 and 2 checked give
				// "A#C#", cut to "A#C" for comparison.
				string KYesNo = "";

				Label labBID = (Label) DataGridB.Items[i].FindControl("labBID");	
				Label labBOKAnswer = (Label) DataGridB.Items[i].FindControl("labBOKAnswer");
				labBOKAnswer.Text = labBOKAnswer.Text.Replace("<BR>","").Replace("<br>","").Replace("&nbsp;","").ToUpper();			
				Label labBOKAnswerTip = (Label) DataGridB.Items[i].FindControl("labBOKAnswerTip");
				CheckBoxList CBLBData = (CheckBoxList) DataGridB.Items[i].FindControl("CBLBData");
				System.Web.UI.WebControls.Image ImgOKAnswerD = (System.Web.UI.WebControls.Image) DataGridB.Items[i].FindControl("ImgOKAnswerD");	
				CBLBData.Visible = true;
				ImgOKAnswerD.Visible = true;
				if (CBLBData.Visible)
				{
					for(int j=0;j<CBLBData.Items.Count;j++)
					{
						if (CBLBData.Items[j].Selected)
						{
							// The letter comes from the item's position, so it follows the order
							// in which ShowDRubric added the options.
							switch (j)
							{
								case 0:
									KYesNo = KYesNo + "A#";
									break;
								case 1:
									KYesNo = KYesNo + "B#";
									break;
								case 2:
									KYesNo = KYesNo + "C#";
									break;
								case 3:
									KYesNo = KYesNo + "D#";
									break;
								case 4:
									KYesNo = KYesNo + "E#";
									break;
								case 5:
									KYesNo = KYesNo + "F#";
									break;
								default:
									break;
							}
						}
					}
					// The comparison is exact and order-sensitive: a stored "a#c" normalises to
					// "A#C" and matches, but "C#A" would not.
					if(KYesNo.Length > 0)
					{								
						KYesNo = KYesNo.Substring(0,KYesNo.Length-1);
						if (labBOKAnswer.Text.Trim() == KYesNo.Trim())
						{
							strUserWriteY = strUserWriteY + labBID.Text.Trim() + ",";
							ImgOKAnswerD.ImageUrl = "../image/WriteY.gif";
						}
						else
						{
							strUserWriteN = strUserWriteN + labBID.Text.Trim() + ",";
							ImgOKAnswerD.ImageUrl = "../image/WriteN.gif";
						}
						
						// The tip shows the answer with '#' replaced by 、, e.g. "A、C".
						labBOKAnswerTip.Visible = true;
						labBOKAnswerTip.Text = "<font color=red>正确答案为：" + labBOKAnswer.Text.Replace('#','、') + "</font>";		
					}
					else
					{
						// No box checked counts as wrong, and no tip is shown.
						strUserWriteN = strUserWriteN + labBID.Text.Trim() + ",";
						ImgOKAnswerD.ImageUrl = "../image/WriteN.gif";
					}
				}
			}
		}

		//取得判断题分数
		private void GetCDataFen()
		{
			// Marks the true/false grid; the stored answer is compared with the selected value
			// after trimming, with no other normalisation.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridC.Items.Count;i++)
			{
				Label labCOKAnswer = (Label) DataGridC.Items[i].FindControl("labCOKAnswer");
				Label labCOKAnswerTip = (Label) DataGridC.Items[i].FindControl("labCOKAnswerTip");
				Label labCID = (Label) DataGridC.Items[i].FindControl("labCID");	
				RadioButtonList RBLCData = (RadioButtonList) DataGridC.Items[i].FindControl("RBLCData");
				System.Web.UI.WebControls.Image ImgOKAnswerB = (System.Web.UI.WebControls.Image) DataGridC.Items[i].FindControl("ImgOKAnswerB");	
				RBLCData.Visible = true;
				ImgOKAnswerB.Visible = true;
				if (RBLCData.Visible)
				{
					if (RBLCData.SelectedIndex != -1)
					{
						if (labCOKAnswer.Text.Trim() == RBLCData.SelectedItem.Value.Trim())
						{
							strUserWriteY = strUserWriteY + labCID.Text.Trim() + ",";
							ImgOKAnswerB.ImageUrl = "../image/WriteY.gif";
						}
						else
						{
							strUserWriteN = strUserWriteN + labCID.Text.Trim() + ",";
							ImgOKAnswerB.ImageUrl = "../image/WriteN.gif";
						}
						RBLCData.Enabled = false;
						labCOKAnswerTip.Visible = true;
						// In the tip, Y is shown as 对 and N as 错.
						labCOKAnswerTip.Text = "<font color=red>正确答案为：" + labCOKAnswer.Text.Replace("Y","对").Replace("N","错") + "</font>";		
					}					
					else
					{
						strUserWriteN = strUserWriteN + labCID.Text.Trim() + ",";
						ImgOKAnswerB.ImageUrl = "../image/WriteN.gif";
					}
				}
			}
		}

		//取得填空题分数
		private void GetDDataFen()
		{
			// Fill-in marking makes no comparison with the typed answers: each question ID goes
			// into the correct list, the mark image is hidden, and the reference answer is
			// revealed.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				//题目答案
				Label labDOKAnswer = (Label) DataGridD.Items[i].FindControl("labDOKAnswer");	
				Label labDOKAnswerTip = (Label) DataGridD.Items[i].FindControl("labDOKAnswerTip");	
				//题目ID
				Label labDID = (Label) DataGridD.Items[i].FindControl("labDID");	
				//得分图片
				System.Web.UI.WebControls.Image ImgOKAnswerF = (System.Web.UI.WebControls.Image) DataGridD.Items[i].FindControl("ImgOKAnswerF");
				ImgOKAnswerF.Visible = false;
				//用户答案
				TextBox txtDAnswerA = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerA");	
				TextBox txtDAnswerB = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerB");	
				TextBox txtDAnswerC = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerC");	
				TextBox txtDAnswerD = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerD");	
				TextBox txtDAnswerE = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerE");	
				TextBox txtDAnswerF = (TextBox) DataGridD.Items[i].FindControl("txtDAnswerF");	

				labDOKAnswer.Visible = true;
                // Separators in the reference answer become spacing, e.g. "Paris#Rome" shows as
                // "Paris  &nbsp;&nbsp;Rome" after the red label.
                labDOKAnswer.Text = "<font color=red>正确答案为：" + labDOKAnswer.Text.Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").Replace("#", "  &nbsp;&nbsp;") + "</font>";		
				strUserWriteY = strUserWriteY + labDID.Text.Trim() + ",";
			}
		}

		//取得简答题分数
		private void GetEDataFen()
		{
			// Short-answer marking reveals each reference answer and records every question as
			// correct; strUserWriteN stays empty.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				Label labEOKAnswer = (Label) DataGridE.Items[i].FindControl("labEOKAnswer");	
				Label labEID = (Label) DataGridE.Items[i].FindControl("labEID");	
				FredCK.FCKeditorV2.FCKeditor txtEAnswer =  (FredCK.FCKeditorV2.FCKeditor)(DataGridE.Items[i].FindControl("txtEAnswer")); 
				labEOKAnswer.Visible = true;
                labEOKAnswer.Text = "<font color=red>正确答案为：" + labEOKAnswer.Text + "</font>";		
				strUserWriteY = strUserWriteY + labEID.Text.Trim() + ",";
			}
		}

		//取得写作题分数
		private void GetFDataFen()
		{
			// Writing questions are handled like short answers: the reference answer is revealed
			// and each ID is recorded as correct.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				Label labFOKAnswer = (Label) DataGridF.Items[i].FindControl("labFOKAnswer");	
				Label labFID = (Label) DataGridF.Items[i].FindControl("labFID");	
				FredCK.FCKeditorV2.FCKeditor txtFAnswer =  (FredCK.FCKeditorV2.FCKeditor)(DataGridF.Items[i].FindControl("txtFAnswer")); 
				labFOKAnswer.Visible = true;
                labFOKAnswer.Text = "<font color=red>正确答案为：" + labFOKAnswer.Text + "</font>";		
				strUserWriteY = strUserWriteY + labFID.Text.Trim() + ",";
			}
		}

		//取得论述题分数
		private void GetGDataFen()
		{
			// Essay questions are handled like short answers: the reference answer is revealed and
			// each ID is recorded as correct.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				Label labGOKAnswer = (Label) DataGridG.Items[i].FindControl("labGOKAnswer");	
				Label labGID = (Label) DataGridG.Items[i].FindControl("labGID");	
				FredCK.FCKeditorV2.FCKeditor txtGAnswer =  (FredCK.FCKeditorV2.FCKeditor)(DataGridG.Items[i].FindControl("txtGAnswer")); 
				labGOKAnswer.Visible = true;
                labGOKAnswer.Text = "<font color=red>正确答案为：" + labGOKAnswer.Text + "</font>";		
				strUserWriteY = strUserWriteY + labGID.Text.Trim() + ",";
			}
		}

		//取得分析题分数
		private void GetHDataFen()
		{
			// Analysis questions are handled like short answers: the reference answer is revealed
			// and each ID is recorded as correct.
			strUserWriteN = "";
			strUserWriteY = "";
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				Label labHOKAnswer = (Label) DataGridH.Items[i].FindControl("labHOKAnswer");	
				Label labHID = (Label) DataGridH.Items[i].FindControl("labHID");	
				FredCK.FCKeditorV2.FCKeditor txtHAnswer =  (FredCK.FCKeditorV2.FCKeditor)(DataGridH.Items[i].FindControl("txtHAnswer")); 
				labHOKAnswer.Visible = true;
                labHOKAnswer.Text = "<font color=red>正确答案为：" + labHOKAnswer.Text + "</font>";		
				strUserWriteY = strUserWriteY + labHID.Text.Trim() + ",";
			}
		}

		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event; it runs here, before
		/// base.OnInit, so the handler is in place before Load is raised, and without it Page_Load
		/// would never run.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
	}
}
