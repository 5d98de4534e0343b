/*
 * Shows a candidate their graded paper and lets them redo only the questions still flagged as
 * unscored, then regrades and saves on submit. On the first request ShowPaperInfo reads the paper
 * layout, the stored per-question score lists and the question IDs. Each Show*Rubric method then
 * binds one DataGrid, hides every question whose stored score objFun.HasZeroFen does not flag, and
 * keeps the score list in a labTmp*Fen label. A postback with txtHideComm "EndExam" reads the old
 * answers and calls the Get*DataFen methods to rebuild answer strings, per-question scores and
 * PaperSumFen. It then merges the new scores into the stored lists and writes everything in one
 * SQL batch. "CheckExam" instead points to the next unanswered visible question. Grids A to H go
 * with the S, D, B, F, A, C, T and AN columns, lists and labels in that order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.LineStudyExam
{
	public class LookSelfPaper : System.Web.UI.Page
	{
		protected Label labExamName;
		protected Label labPaperStatus;
		protected Label labSubjectTip;
		protected Label labSubject;
		protected Label labFenTip;
		protected Label labFen;
		protected Label labTimeTip;
		protected Label labTime;
		protected Label labATitle;
		protected Label labAFen;
		protected DataGrid DataGridA;
		protected Label labNowSFen;
		protected Label labCheckRubricInfo;
		protected HtmlInputHidden StartTime;
		protected HtmlInputHidden EndTime;
		protected HtmlInputHidden SumTime;
		protected HtmlInputHidden txtHideComm;
		protected HtmlInputHidden txtHideEnter;
		protected Label labBTitle;
		protected Label labBFen;
		protected DataGrid DataGridB;
		protected Label labCTitle;
		protected Label labCFen;
		protected DataGrid DataGridC;
		protected Label labDTitle;
		protected Label labDFen;
		protected DataGrid DataGridD;
		protected Label labETitle;
		protected Label labEFen;
		protected Label labFTitle;
		protected Label labFFen;
		protected Label labGTitle;
		protected Label labGFen;
		protected Label labHTitle;
		protected Label labHFen;
		protected Label labITitle;
		protected Label labIFen;
		protected DataGrid DataGridI;
		protected DataGrid DataGridE;
		protected DataGrid DataGridF;
		protected DataGrid DataGridG;
		protected DataGrid DataGridH;
		protected HtmlInputHidden txtCheckID;
		protected Label labTmpBFen;
		protected Label labTmpSFen;
		protected Label labTmpDFen;
		protected Label labTmpFFen;
		protected Label labTmpAFen;
		protected Label labTmpCFen;
		protected Label labTmpTFen;
		protected Label labTmpANFen;
		protected Label labTmpOFen;
		protected Label labNowDFen;
		protected Label labNowBFen;
		protected Label labNowFFen;
		protected Label labNowAFen;
		protected Label labNowCFen;
		protected Label labNowTFen;
		protected Label labNowANFen;
		protected Label labNowOFen;

		/// <summary>
		/// Filled from the request cookies in Page_Load; only ExamUserCode is checked for null, so
		/// the other four must be sent whenever it is.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Paper ID taken from the PaperID request value on every request, postbacks included.
		/// </summary>
		private int intPaperID=0;
		/// <summary>
		/// Points earned by the objective questions regraded in the current EndExam postback;
		/// GetADataFen, GetBDataFen and GetCDataFen add to it, and the final batch adds it to
		/// ExamUser.GetCountFen.
		/// </summary>
		private double PaperSumFen=0;
		/// <summary>
		/// Each *WriteAnswer string gathers one '|'-terminated entry per grid row, e.g. "A|未填写|C|",
		/// and is stored as-is in CheckPaper; each *OKAnswer string collects the correct answers in
		/// the same row order.
		/// </summary>
		private string strSWriteAnswer="";
		private string strSOKAnswer="";
		private string strDWriteAnswer="";
		private string strDOKAnswer="";
		private string strBWriteAnswer="";
		private string strBOKAnswer="";
		private string strFWriteAnswer="";
		private string strFOKAnswer="";
		private string strCWriteAnswer="";
		private string strCOKAnswer="";
		private string strAWriteAnswer="";
		private string strAOKAnswer="";
		private string strTWriteAnswer="";
		private string strTOKAnswer="";
		private string strANWriteAnswer="";
		private string strANOKAnswer="";
		/// <summary>
		/// Previously saved answers split on '|' and indexed by grid row; GetDDataFen to
		/// GetHDataFen copy them for hidden rows, so they must be read before those methods run,
		/// and they stay null when no CheckPaper row exists.
		/// </summary>
		private string[] arrFOldWrite;
		private string[] arrAOldWrite;
		private string[] arrCOldWrite;
		private string[] arrTOldWrite;
		private string[] arrANOldWrite;
		
		/// <summary>
		/// Handles all three request kinds: the first load that lays out the paper, the EndExam
		/// submit and the CheckExam completeness check.
		/// </summary>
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
			// Without a user code cookie, the top window is sent to Index.htm and Response.End
			// stops the request.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Cookie values are URL-decoded in place before they are used in queries and
			// comparisons.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			
			// PaperID must be present and numeric; otherwise this line throws before any branch
			// runs.
			intPaperID=Convert.ToInt32(Request["PaperID"].ToString());
			if(!IsPostBack)
			{
				// The paper is laid out only when objFun.CheckInfo returns "Yes"; otherwise the
				// page writes just an alert and the grids stay unbound.
				if( objFun.CheckInfo()!="Yes" )
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
				}
				else
				{
					ShowPaperInfo();
				}
			}
			else
			{
				// The whole submit path sits in one try block, and the single ExecuteSql call
				// comes last, so an exception while building the batch saves nothing and runs the
				// catch script instead.
				if(txtHideComm.Value.Trim()=="EndExam")
				{
					string strSql="";
					// Quotes are doubled once here so strUserCode can be embedded in every UPDATE
					// built below.
					string strUserCode=myUserCode.Value.Replace("'","''");
					try
					{
						//读出已保存的答案,未重做的题保留原答案
						SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["strConn"]);
						myConn.Open();
						// Reads the old written answers of the fill-in and free-text sections
						// through parameters; only the first row is used.
						SqlCommand cmd=new SqlCommand("select RubricFWrite,RubricAWrite,RubricCWrite,RubricTWrite,RubricANWrite from CheckPaper where PaperID=@PaperID and UserCode=@UserCode",myConn);
						cmd.Parameters.AddWithValue("@PaperID",intPaperID);
						cmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
						SqlDataReader myReader=cmd.ExecuteReader(CommandBehavior.CloseConnection);
						if(myReader.Read())
						{
							arrFOldWrite=myReader["RubricFWrite"].ToString().Split('|');
							arrAOldWrite=myReader["RubricAWrite"].ToString().Split('|');
							arrCOldWrite=myReader["RubricCWrite"].ToString().Split('|');
							arrTOldWrite=myReader["RubricTWrite"].ToString().Split('|');
							arrANOldWrite=myReader["RubricANWrite"].ToString().Split('|');
						}
						myReader.Close();
						cmd.Dispose();
						myConn.Dispose();

						// The Visible flags tested here are the ones each Show*Rubric method set
						// on the first load, so sections that are not in the paper are skipped.
						if(DataGridA.Visible==true)
						{
							GetADataFen();
							int k2=-1;
							// Merge rule: labTmpSFen holds the stored scores and labNowSFen the
							// regraded ones, and only the entries HasZeroFen flags take the new
							// value. E.g. stored "5|0|5|" with only the middle flagged and new
							// "5|5|5|" gives "5|5|5|"; unflagged rows keep whatever they had
							// stored.
							string[] strTemp=labTmpSFen.Text.Trim().Split('|');
							string[] arrNFen=labNowSFen.Text.Trim().Split('|');
							if(strTemp.Length>0)
							{
								// The loops stop one short of Length because the trailing '|'
								// leaves an empty last element; the rebuild below restores the
								// trailing '|' by appending one after each entry.
								for(int i2=0;i2<strTemp.Length-1;i2++)
								{
									if(objFun.HasZeroFen(strTemp[i2]))
									{
										k2++;
										strTemp[i2]=arrNFen[i2];
									}
								}
								labTmpSFen.Text="";
								for(int i3=0;i3<strTemp.Length-1;i3++)
									labTmpSFen.Text+=strTemp[i3]+"|";
								// The first section assigns strSql and later ones append, and each
								// statement ends with ';' so they all run together in the final
								// batch.
								strSql="update CheckPaper set RubricSWrite='"+strSWriteAnswer.Replace("'","''")+"',RubricSFen='"+labTmpSFen.Text+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
							}
						}

						// Multi-choice grid B uses the D columns and the labTmpDFen and labNowDFen
						// labels; this merge must read labNowDFen before GetDDataFen clears it
						// further down.
						if(DataGridB.Visible==true)
						{
							GetBDataFen();
							int k3=-1;
							string[] strTemp1=labTmpDFen.Text.Trim().Split('|');
							string[] arrNFen1=labNowDFen.Text.Trim().Split('|');
							if(strTemp1.Length>0)
							{
								for(int i4=0;i4<strTemp1.Length-1;i4++)
								{
									if(objFun.HasZeroFen(strTemp1[i4]))
									{
										k3++;
										strTemp1[i4]=arrNFen1[i4];
									}
								}
								labTmpDFen.Text="";
								for(int j1=0;j1<strTemp1.Length-1;j1++)
									labTmpDFen.Text+=strTemp1[j1]+"|";
								strSql+="update CheckPaper set RubricDWrite='"+strDWriteAnswer.Replace("'","''")+"',RubricDFen='"+labTmpDFen.Text+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
							}
						}
							
						// Judgment grid C is saved to the B columns, using labTmpBFen and
						// labNowBFen.
						if(DataGridC.Visible==true)
						{
							GetCDataFen();
							int k1=-1;
							string[] strTemp11=labTmpBFen.Text.Trim().Split('|');
							string[] arrNFen11=labNowBFen.Text.Trim().Split('|');
							if(strTemp11.Length>0)
							{
								for(int j2=0;j2<strTemp11.Length-1;j2++)
								{
									if(objFun.HasZeroFen(strTemp11[j2]))
									{
										k1++;
										strTemp11[j2]=arrNFen11[j2];
									}
								}
								labTmpBFen.Text="";
								for(int j3=0;j3<strTemp11.Length-1;j3++)
									labTmpBFen.Text+=strTemp11[j3]+"|";
								strSql+="update CheckPaper set RubricBWrite='"+strBWriteAnswer.Replace("'","''")+"',RubricBFen='"+labTmpBFen.Text+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
							}
						}
						
						// Fill-in and free-text sections save only the written answer, and their
						// stored score lists are left unchanged here.
						if(DataGridD.Visible==true)
						{
							GetDDataFen();
							strSql+="update CheckPaper set RubricFWrite='"+strFWriteAnswer.Replace("'","''")+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
						}
						if(DataGridE.Visible==true)
						{
							GetEDataFen();
							strSql+="update CheckPaper set RubricAWrite='"+strAWriteAnswer.Replace("'","''")+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
						}
						if(DataGridF.Visible==true)
						{
							GetFDataFen();
							strSql+="update CheckPaper set RubricCWrite='"+strCWriteAnswer.Replace("'","''")+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
						}
						if(DataGridG.Visible==true)
						{
							GetGDataFen();
							strSql+="update CheckPaper set RubricTWrite='"+strTWriteAnswer.Replace("'","''")+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
						}
						if(DataGridH.Visible==true)
						{
							GetHDataFen();
							strSql+="update CheckPaper set RubricANWrite='"+strANWriteAnswer.Replace("'","''")+"' where PaperID="+intPaperID+" and UserCode='"+strUserCode+"';";
						}
						// The section updates and the ExamUser update run as one batch;
						// GetCountFen rises by PaperSumFen with two decimals, e.g. 7.5 as "7.50".
						// The written script then reloads the opening window and moves this one to
						// FrmWoringList.aspx.
						objFun.ExecuteSql(strSql+"update ExamUser set GetCountFen=GetCountFen+"+PaperSumFen.ToString("0.00")+" where UserCode='"+strUserCode.Trim()+"' and PaperID="+intPaperID+"");
						Response.Write("<script>window.opener.location.reload();window.location.href='FrmWoringList.aspx';</script>");
					}
					catch
					{
						// Any exception in the submit path writes a script that sends the top
						// window to index.htm, closes this window and points the opener at the
						// system error page.
						Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='../SysError.aspx';</script>");
					}
				}			
				//检测做题
				if(txtHideComm.Value.Trim()=="CheckExam")
				{
					// Each CheckExam click reports at most one unanswered visible question.
					// txtCheckID holds the row last reported, and only later rows are considered,
					// so repeated clicks walk forward. With rows 0 and 2 empty and txtCheckID
					// "-1", the first click reports (1) and stores "0", and the next reports (3)
					// and stores "2". The third finds nothing, resets to "-1" and moves on to the
					// next section.
					labCheckRubricInfo.Text="";
					int i3=0;
					string strID="0";
					try
					{
						if(DataGridA.Visible==true)
						{
							//单选题
							for(i3=0;i3<DataGridA.Items.Count;i3++)
							{
								RadioButtonList RBLData=(RadioButtonList)DataGridA.Items[i3].FindControl("RBLAData");
								if(RBLData.Visible==true && RBLData.SelectedIndex==-1 && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									// The reported number is the grid position plus one and counts
									// hidden rows, so it can differ from the running number shown
									// in the question title.
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="单选题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							// Reaching the end of a grid resets txtCheckID so the next section is
							// scanned from its first row.
							if(i3==DataGridA.Items.Count)
								txtCheckID.Value="-1";
						}

						if(DataGridB.Visible==true)
						{
							for(i3=0;i3<DataGridB.Items.Count;i3++)
							{
								CheckBoxList CBLData=(CheckBoxList)DataGridB.Items[i3].FindControl("CBLBData");
								if(CBLData.Visible==true && CBLData.SelectedIndex==-1 && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="多选题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridB.Items.Count)
								txtCheckID.Value="-1";
						}

						if(DataGridC.Visible==true)
						{
							//判断题
							for(i3=0;i3<DataGridC.Items.Count;i3++)
							{
								RadioButtonList RBLData=(RadioButtonList)DataGridC.Items[i3].FindControl("RBLCData");
								if(RBLData.SelectedIndex==-1 && RBLData.Visible==true && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="判断题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridC.Items.Count)
								txtCheckID.Value="-1";
						}

						// A fill-in question counts as unanswered only when its first box is
						// visible and all six boxes are blank after trimming.
						if(DataGridD.Visible==true)
						{
							//填空题
							for(i3=0;i3<DataGridD.Items.Count;i3++)
							{
								TextBox txtAnswerA=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerA");
								TextBox txtAnswerB=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerB");
								TextBox txtAnswerC=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerC");
								TextBox txtAnswerD=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerD");
								TextBox txtAnswerE=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerE");
								TextBox txtAnswerF=(TextBox)DataGridD.Items[i3].FindControl("txtDAnswerF");
								if(txtAnswerA.Visible==true && txtAnswerA.Text.Trim()=="" && txtAnswerB.Text.Trim()=="" && txtAnswerC.Text.Trim()=="" && txtAnswerD.Text.Trim()=="" && txtAnswerE.Text.Trim()=="" && txtAnswerF.Text.Trim()=="" && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="填空题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridD.Items.Count)
								txtCheckID.Value="-1";
						}

						// Rich-text answers count as unanswered when the editor value is blank
						// after trimming and the editor is visible.
						if(DataGridE.Visible==true)
						{
							//简答题
							for(i3=0;i3<DataGridE.Items.Count;i3++)
							{
								FredCK.FCKeditorV2.FCKeditor txtNData=(FredCK.FCKeditorV2.FCKeditor)DataGridE.Items[i3].FindControl("txtEAnswer");
								if(txtNData.Value.Trim()=="" && txtNData.Visible==true && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="简答题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridE.Items.Count)
								txtCheckID.Value="-1";
						}

						if(DataGridF.Visible==true)
						{
							//作文题
							for(i3=0;i3<DataGridF.Items.Count;i3++)
							{
								FredCK.FCKeditorV2.FCKeditor txtNData=(FredCK.FCKeditorV2.FCKeditor)DataGridF.Items[i3].FindControl("txtFAnswer");
								if(txtNData.Value.Trim()=="" && txtNData.Visible==true && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="作文题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridF.Items.Count)
								txtCheckID.Value="-1";
						}

						if(DataGridG.Visible==true)
						{
							//论述题
							for(i3=0;i3<DataGridG.Items.Count;i3++)
							{
								FredCK.FCKeditorV2.FCKeditor txtNData=(FredCK.FCKeditorV2.FCKeditor)DataGridG.Items[i3].FindControl("txtGAnswer");
								if(txtNData.Value.Trim()=="" && txtNData.Visible==true && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="论述题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridG.Items.Count)
								txtCheckID.Value="-1";
						}

						if(DataGridH.Visible==true)
						{
							//分析题
							for(i3=0;i3<DataGridH.Items.Count;i3++)
							{
								FredCK.FCKeditorV2.FCKeditor txtNData=(FredCK.FCKeditorV2.FCKeditor)DataGridH.Items[i3].FindControl("txtHAnswer");
								if(txtNData.Value.Trim()=="" && txtNData.Visible==true && txtCheckID.Value!=i3.ToString() && Convert.ToInt32(txtCheckID.Value)<i3)
								{
									strID=Convert.ToString(i3+1);
									labCheckRubricInfo.Text="分析题:第("+strID+")题未完成！";
									txtCheckID.Value=i3.ToString();
									return;
								}
							}
							if(i3==DataGridH.Items.Count)
								txtCheckID.Value="-1";
						}
						// The all-complete message appears only when no section returned early; an
						// exception such as a non-numeric txtCheckID leaves the message blank.
						if(labCheckRubricInfo.Text.Trim()=="")
							labCheckRubricInfo.Text="试卷全部完成！";
					}
					catch
					{

					}
				}
			}
		}

		/// <summary>
		/// Maps 1 to 9 to the Chinese numeral plus enumeration comma for section headings; any
		/// other value, including 10, gives an empty string, and this page has nine sections.
		/// </summary>
		private string FunHao(int intTmp)
		{
			string strRetStr="";
			switch(intTmp)
			{
				case 1:
					strRetStr="一、";
					break;
				case 2:
					strRetStr="二、";
					break;
				case 3:
					strRetStr="三、";
					break;
				case 4:
					strRetStr="四、";
					break;
				case 5:
					strRetStr="五、";
					break;
				case 6:
					strRetStr="六、";
					break;
				case 7:
					strRetStr="七、";
					break;
				case 8:
					strRetStr="八、";
					break;
				case 9:
					strRetStr="九、";
					break;
			}
			return strRetStr;
		}

		/// <summary>
		/// Loads the paper and this user's stored record, then lays out up to nine sections.
		/// RubricDist, FenDist, MemoDist and SortInfo are '#'-separated, with one entry per section
		/// in a fixed order. A RubricDist entry of "0" skips that section; FenDist gives the points
		/// per question, MemoDist the note in the heading and SortInfo the ORDER BY clause for that
		/// section's questions. tmpCount numbers only the sections shown, so with "5#0#10#..." the
		/// single-choice heading gets 一、 and the judgment heading 二、.
		/// </summary>
		private void ShowPaperInfo()
		{
			//显示试题内容信息
			string strAppStr="";
			string strDist="";
			string strDist2="";
			string strDist3="";
			string strDist4="";

			string strSQuesIDList="";
			string strSFenList="";
			string strDQuesIDList="";
			string strDFenList="";
			string strBQuesIDList="";
			string strBFenList="";
			string strFQuesIDList="";
			string strFFenList="";
			string strAQuesIDList="";
			string strAFenList="";
			string strCQuesIDList="";
			string strCFenList="";
			string strTQuesIDList="";
			string strTFenList="";
			string strANQuesIDList="";
			string strANFenList="";
			string strOQuesIDList="";
			string strOFenList="";
			strAppStr=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strAppStr);
			myConn.Open();
			// Joins PaperInfo, PaperData and CheckPaper for this user and paper; the user code is
			// passed as a parameter and the paper ID is an integer.
			SqlCommand cmd=new SqlCommand("select c.RubricSFen,c.RubricDFen,c.RubricBFen,c.RubricFFen,c.RubricAFen,c.RubricCFen,c.RubricTFen,c.RubricANFen,c.RubricOFen,b.SortInfo,a.PaperStatus,a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO  from PaperInfo a ,PaperData b,CheckPaper c where c.UserCode=b.UserCode and c.PaperID=a.ID and b.UserCode=@UserCode and a.ID=b.PaperID and a.ID="+intPaperID+"",myConn);
			cmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first row is read; with no row every string stays empty and the else branch
			// below shows the no-data alert.
			if(myReader.Read())
			{
				labExamName.Text=myReader["ExamName"].ToString();
				labSubject.Text=myReader["SubjectName"].ToString();
				labFen.Text=myReader["PaperFen"].ToString();
				labTime.Text=myReader["ExamTime"].ToString();
				strDist=myReader["RubricDist"].ToString();
				strDist2=myReader["FenDist"].ToString();
				strDist3=myReader["MemoDist"].ToString();
				strDist4=myReader["SortInfo"].ToString();
				labPaperStatus.Text=myReader["PaperStatus"].ToString();
				
				strSFenList=myReader["RubricSFen"].ToString();
				strDFenList=myReader["RubricDFen"].ToString();
				strBFenList=myReader["RubricBFen"].ToString();
				strFFenList=myReader["RubricFFen"].ToString();
				strAFenList=myReader["RubricAFen"].ToString();
				strCFenList=myReader["RubricCFen"].ToString();
				strTFenList=myReader["RubricTFen"].ToString();
				strANFenList=myReader["RubricANFen"].ToString();
				strOFenList=myReader["RubricOFen"].ToString();

				strSQuesIDList=myReader["RubricS"].ToString();
				strDQuesIDList=myReader["RubricD"].ToString();
				strBQuesIDList=myReader["RubricB"].ToString();
				strFQuesIDList=myReader["RubricF"].ToString();
				strAQuesIDList=myReader["RubricA"].ToString();
				strCQuesIDList=myReader["RubricC"].ToString();
				strTQuesIDList=myReader["RubricT"].ToString();
				strANQuesIDList=myReader["RubricAN"].ToString();
				strOQuesIDList=myReader["RubricO"].ToString();
			}
			myReader.Close();
			cmd.Dispose();
			myConn.Close();
			myConn.Dispose();

			//1.1显示单选题(A(20)|1#2#3#4#5(单选)|A|20,20,20)
			string[] aryRubricDist;
			string[] aryFenDist;
			string[] aryMemoDist;
			string[] arySortDist;
			int tmpCount=0;
			aryRubricDist=strDist.Split('#');
			aryFenDist=strDist2.Split('#');
			aryMemoDist=strDist3.Split('#');
			arySortDist=strDist4.Split('#');
			tmpCount=0;
			// An empty RubricDist splits into one element and falls to the alert; otherwise
			// indexes 0 to 8 of all four arrays are read, so each field needs at least nine
			// entries.
			if(aryRubricDist.Length>1)
			{
				//单选题
				if(aryRubricDist[0].ToString()!="0")
				{
					labATitle.Text="单选题";
					tmpCount++;
					labATitle.Visible=true;
					// When the style cookie is "Y", the heading text and the word for the note go
					// through objFun.ConvertGBBig; the note text from MemoDist is inserted
					// unconverted.
					if(myUserStyle.Value=="Y")
						labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labATitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[0]+")<br><br>";
					else
						labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labATitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[0]+")<br><br>";
					// labAFen keeps the points per question that GetADataFen awards for each
					// correct single-choice answer on submit.
					this.labAFen.Text=aryFenDist[0].Trim();
					
					// Single-choice IDs, the first sort clause and the S score list go to grid A.
					ShowSRubric(strSQuesIDList,arySortDist[0],strSFenList);				
				}		
				//多选题
				if(aryRubricDist[1].ToString()!="0")
				{
					labBTitle.Text="多选题";
					tmpCount++;
					labBTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labBTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[1]+")<br><br>";
					else
						labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labBTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[1]+")<br><br>";					
					this.labBFen.Text=aryFenDist[1].Trim();
					// Multi-choice uses the D lists and grid B; the judgment, fill-in,
					// short-answer, essay, discussion and analysis sections below follow the grid
					// mapping C to H.
					ShowDRubric(strDQuesIDList,arySortDist[1],strDFenList);			
				}			
				//判断题
				if(aryRubricDist[2].ToString()!="0")
				{
					labCTitle.Text="判断题";
					tmpCount++;
					labCTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labCTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[2]+")<br><br>";
					else
						labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labCTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[2]+")<br><br>";					
					this.labCFen.Text=aryFenDist[2].Trim();
					ShowBRubric(strBQuesIDList,arySortDist[2],strBFenList);			
				}			
				//填空题
				if(aryRubricDist[3].ToString()!="0")
				{
					labDTitle.Text="填空题";
					tmpCount++;
					labDTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labDTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[3]+")<br><br>";
					else
						labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labDTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[3]+")<br><br>";					
					this.labDFen.Text=aryFenDist[3].Trim();
					ShowFRubric(strFQuesIDList,arySortDist[3],strFFenList);
				}			
				//简答题
				if(aryRubricDist[4].ToString()!="0")
				{
					labETitle.Text="简答题";
					tmpCount++;
					labETitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labETitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[4]+")<br><br>";
					else
						labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labETitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[4]+")<br><br>";					
					this.labEFen.Text=aryFenDist[4].Trim();
					ShowARubric(strAQuesIDList,arySortDist[4],strAFenList);		
				}			
				//作文题
				if(aryRubricDist[5].ToString()!="0")
				{
					labFTitle.Text="作文题";
					tmpCount++;
					labFTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labFTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[5]+")<br><br>";
					else
						labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labFTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[5]+")<br><br>";					
					this.labFFen.Text=aryFenDist[5].Trim();
					ShowCRubric(strCQuesIDList,arySortDist[5],strCFenList);		
				}			
				//论述题
				if(aryRubricDist[6].ToString()!="0")
				{
					labGTitle.Text="论述题";
					tmpCount++;
					labGTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labGTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[6]+")<br><br>";
					else
						labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labGTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[6]+")<br><br>";						
					this.labGFen.Text=aryFenDist[6].Trim();
					ShowTRubric(strTQuesIDList,arySortDist[6],strTFenList);		
				}			
				//分析题
				if(aryRubricDist[7].ToString()!="0")
				{
					labHTitle.Text="分析题";
					tmpCount++;
					labHTitle.Visible=true;
					if(myUserStyle.Value=="Y")
						labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labHTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[7]+")<br><br>";
					else
						labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labHTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[7]+")<br><br>";					
					this.labHFen.Text=aryFenDist[7].Trim();
					ShowANRubric(strANQuesIDList,arySortDist[7],strANFenList);	
				}
				//其它题
				if(aryRubricDist[8].ToString()!="0")
				{
						// The ninth section fills its heading and points, but ShowORubric has an
						// empty body, so no questions are bound for it.
						labITitle.Text="单选题";
						tmpCount++;
						labITitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+objFun.ConvertGBBig(labITitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("说明")+":"+aryMemoDist[8]+")<br><br>";
						else
							labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(tmpCount).ToString()+labITitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:"+aryMemoDist[8]+")<br><br>";
					this.labIFen.Text=aryFenDist[8].Trim();
					ShowORubric(strOQuesIDList,arySortDist[8],strOFenList);	
				}
			}
			else
			{
				// Reached when RubricDist had no '#'; the alert text is converted for style "Y"
				// like the headings.
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");
				else
					Response.Write("<script>alert('没有找到相关数据！')</script>");
			}
		}

		/// <summary>
		/// Binds single-choice questions to DataGridA and prepares each row for a redo. The score
		/// list is kept in labTmpSFen for the EndExam merge. The '#'-separated IDs become an OR
		/// filter, e.g. "12#15" gives " where ID='12' or ID='15' order by " followed by strSort
		/// exactly as stored.
		/// </summary>
		private void ShowSRubric(string strRubric,string strSort,string strFen)
		{
			labTmpSFen.Text=strFen;
			DataGridA.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"SRubric");
			this.DataGridA.DataSource=myDataSet.Tables["SRubric"].DefaultView;
			this.DataGridA.DataBind();
			// Rows are matched to arySFen by position, so the score list must hold an entry for
			// every returned row in the same sort order.
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				string strTemp=myDataSet.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString();
				// OptionAnswer is split on '#' and indexes 0 to 5 are read, so it needs at least
				// six pieces; each non-blank piece becomes a radio item whose value is its letter
				// A to F, which GetADataFen compares with OKAnswer.
				string[] arrRelust=strTemp.Split('#');
				Label LabDataTitle=(Label)DataGridA.Items[i].FindControl("labADataTitle");
				Label LabFileName=(Label)DataGridA.Items[i].FindControl("labAFileName");
				Label LabVodFile=(Label)DataGridA.Items[i].FindControl("labAVodFile");
				RadioButtonList RBLData=(RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
				// Flagged rows stay visible and take the next running number, and all other rows
				// are hidden. E.g. scores "5|0|0|" with the last two flagged give visible rows 1
				// and 2, while the hidden first row gets the prefix 0.
				if(objFun.HasZeroFen(arySFen[i]))
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					RBLData.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(arrRelust[0].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[0],"A");
					RBLData.Items.Insert(0,itemTmp);
				}
				if(arrRelust[1].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[1],"B");
					RBLData.Items.Insert(1,itemTmp);
				}
				if(arrRelust[2].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[2],"C");
					RBLData.Items.Insert(2,itemTmp);
				}
				if(arrRelust[3].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[3],"D");
					RBLData.Items.Insert(3,itemTmp);
				}
				if(arrRelust[4].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[4],"E");
					RBLData.Items.Insert(4,itemTmp);
				}
				if(arrRelust[5].Trim()!="")
				{
					ListItem itemTmp=new ListItem(arrRelust[5],"F");
					RBLData.Items.Insert(5,itemTmp);
				}
				// Attachment and video names become a download link and a play button only when
				// the label text is longer than six characters.
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}
		/// <summary>
		/// Multi-choice questions in DataGridB, with stored scores in labTmpDFen and the same
		/// filter, visibility and numbering rules as ShowSRubric.
		/// </summary>
		private void ShowDRubric(string strRubric,string strSort,string strFen)
		{
			labTmpDFen.Text=strFen;
			DataGridB.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"BRubric");
			this.DataGridB.DataSource=myDataSet.Tables["BRubric"].DefaultView;
			this.DataGridB.DataBind();
			for(int i=0;i<DataGridB.Items.Count;i++)
			{
				string strTemp=myDataSet.Tables["BRubric"].Rows[i]["OptionAnswer"].ToString();
				string[] arrRelust=strTemp.Split('#');
				Label LabDataTitle=(Label)DataGridB.Items[i].FindControl("labBDataTitle");
				Label LabFileName=(Label)DataGridB.Items[i].FindControl("labBFileName");
				Label LabVodFile=(Label)DataGridB.Items[i].FindControl("labBVodFile");
				CheckBoxList CBLData=(CheckBoxList)DataGridB.Items[i].FindControl("CBLBData");
				// Options are added with their text as the value, so GetBDataFen derives letters
				// from item positions rather than from values.
				if(arrRelust[0].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[0]);
				}
				if(arrRelust[1].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[1]);
				}
				if(arrRelust[2].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[2]);
				}
				if(arrRelust[3].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[3]);
				}
				if(arrRelust[4].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[4]);
				}
				if(arrRelust[5].Trim()!="")
				{
					CBLData.Items.Add(arrRelust[5]);
				}
				// The visibility check runs after the options are added, so hidden rows still
				// carry their options.
				if(objFun.HasZeroFen(arySFen[i]))
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					CBLData.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Judgment questions in DataGridC, with stored scores in labTmpBFen; this method adds no
		/// items to RBLCData, and GetCDataFen reads its first two items as Y and N.
		/// </summary>
		private void ShowBRubric(string strRubric,string strSort,string strFen)
		{
			labTmpBFen.Text=strFen;
			DataGridC.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"CRubric");
			this.DataGridC.DataSource=myDataSet.Tables["CRubric"].DefaultView;
			this.DataGridC.DataBind();
			for(int i=0;i<DataGridC.Items.Count;i++)
			{
				string strTemp=myDataSet.Tables["CRubric"].Rows[i]["OptionAnswer"].ToString();
				string[] arrRelust=strTemp.Split('#');
				Label LabDataTitle=(Label)DataGridC.Items[i].FindControl("labCDataTitle");
				Label LabFileName=(Label)DataGridC.Items[i].FindControl("labCFileName");
				Label LabVodFile=(Label)DataGridC.Items[i].FindControl("labCVodFile");
				RadioButtonList RBLData=(RadioButtonList)DataGridC.Items[i].FindControl("RBLCData");
				if(objFun.HasZeroFen(arySFen[i]))
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					RBLData.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Fill-in questions in DataGridD, with stored scores in labTmpFFen; the number of answer
		/// boxes shown comes from the blanks in each title.
		/// </summary>
		private void ShowFRubric(string strRubric,string strSort,string strFen)
		{
			labTmpFFen.Text=strFen;
			DataGridD.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"DRubric");
			this.DataGridD.DataSource=myDataSet.Tables["DRubric"].DefaultView;
			this.DataGridD.DataBind();
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				string strTemp=myDataSet.Tables["DRubric"].Rows[i]["OptionAnswer"].ToString();
				string[] arrRelust=strTemp.Split('#');
				Label LabDataTitle=(Label)DataGridD.Items[i].FindControl("labDDataTitle");
				Label LabFileName=(Label)DataGridD.Items[i].FindControl("labDFileName");
				Label LabVodFile=(Label)DataGridD.Items[i].FindControl("labDVodFile");
				TextBox txtAnswerA=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerA");
				TextBox txtAnswerB=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerB");
				TextBox txtAnswerC=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerC");
				TextBox txtAnswerD=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerD");
				TextBox txtAnswerE=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerE");
				TextBox txtAnswerF=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerF");
				string tstAnswer=LabDataTitle.Text.ToString();
				// Each "___" in the title marks a blank; it is replaced by a full-width ＃ and
				// split, so n blanks give n+1 pieces and the first n boxes are shown, e.g.
				// "a___b___c" shows boxes A and B. More than six blanks match no case and leave
				// the boxes as the template set them.
				tstAnswer=tstAnswer.Replace("___","＃");
				string[] Kongge=tstAnswer.Split('＃');
				switch(Kongge.Length)
				{
					case 0:
						break;
					case 1:
						txtAnswerA.Visible=false;
						txtAnswerB.Visible=false;
						txtAnswerC.Visible=false;
						txtAnswerD.Visible=false;
						txtAnswerE.Visible=false;
						txtAnswerF.Visible=false;
						break;
					case 2:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=false;
						txtAnswerC.Visible=false;
						txtAnswerD.Visible=false;
						txtAnswerE.Visible=false;
						txtAnswerF.Visible=false;
						break;
					case 3:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=true;
						txtAnswerC.Visible=false;
						txtAnswerD.Visible=false;
						txtAnswerE.Visible=false;
						txtAnswerF.Visible=false;
						break;
					case 4:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=true;
						txtAnswerC.Visible=true;
						txtAnswerD.Visible=false;
						txtAnswerE.Visible=false;
						txtAnswerF.Visible=false;
						break;
					case 5:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=true;
						txtAnswerC.Visible=true;
						txtAnswerD.Visible=true;
						txtAnswerE.Visible=false;
						txtAnswerF.Visible=false;
						break;
					case 6:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=true;
						txtAnswerC.Visible=true;
						txtAnswerD.Visible=true;
						txtAnswerE.Visible=true;
						txtAnswerF.Visible=false;
						break;
					case 7:
						txtAnswerA.Visible=true;
						txtAnswerB.Visible=true;
						txtAnswerC.Visible=true;
						txtAnswerD.Visible=true;
						txtAnswerE.Visible=true;
						txtAnswerF.Visible=true;
						break;
				}
				// The blank-count switch runs first; rows not flagged then hide every box, and
				// GetDDataFen takes a hidden first box to mean the row was not redone.
				if(objFun.HasZeroFen(arySFen[i]))
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					txtAnswerA.Visible=false;
					txtAnswerB.Visible=false;
					txtAnswerC.Visible=false;
					txtAnswerD.Visible=false;
					txtAnswerE.Visible=false;
					txtAnswerF.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Short-answer questions in DataGridE, with stored scores in labTmpAFen and one rich-text
		/// editor per row.
		/// </summary>
		private void ShowARubric(string strRubric,string strSort,string strFen)
		{
			labTmpAFen.Text=strFen;
			DataGridE.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"ERubric");
			this.DataGridE.DataSource=myDataSet.Tables["ERubric"].DefaultView;
			this.DataGridE.DataBind();
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				Label LabDataTitle=(Label)DataGridE.Items[i].FindControl("labEDataTitle");
				Label LabFileName=(Label)DataGridE.Items[i].FindControl("labEFileName");
				Label LabVodFile=(Label)DataGridE.Items[i].FindControl("labEVodFile");
				FredCK.FCKeditorV2.FCKeditor txtEAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridE.Items[i].FindControl("txtEAnswer");
				// Unlike the choice sections, the free-text sections keep a row visible only when
				// its stored score is exactly "0" after trimming, so a score written as "0.0" is
				// hidden.
				if(arySFen[i].Trim()=="0")
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					txtEAnswer.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Essay questions in DataGridF, with stored scores in labTmpCFen and the same exact "0"
		/// visibility rule as ShowARubric.
		/// </summary>
		private void ShowCRubric(string strRubric,string strSort,string strFen)
		{
			labTmpCFen.Text=strFen;
			DataGridF.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"FRubric");
			this.DataGridF.DataSource=myDataSet.Tables["FRubric"].DefaultView;
			this.DataGridF.DataBind();
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				Label LabDataTitle=(Label)DataGridF.Items[i].FindControl("labFDataTitle");
				Label LabFileName=(Label)DataGridF.Items[i].FindControl("labFFileName");
				Label LabVodFile=(Label)DataGridF.Items[i].FindControl("labFVodFile");
				FredCK.FCKeditorV2.FCKeditor txtFAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridF.Items[i].FindControl("txtFAnswer");
				if(arySFen[i].Trim()=="0")
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					txtFAnswer.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Discussion questions in DataGridG, with stored scores in labTmpTFen and the exact "0"
		/// visibility rule.
		/// </summary>
		private void ShowTRubric(string strRubric,string strSort,string strFen)
		{
			labTmpTFen.Text=strFen;
			DataGridG.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"GRubric");
			this.DataGridG.DataSource=myDataSet.Tables["GRubric"].DefaultView;
			this.DataGridG.DataBind();
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				Label LabDataTitle=(Label)DataGridG.Items[i].FindControl("labGDataTitle");
				Label LabFileName=(Label)DataGridG.Items[i].FindControl("labGFileName");
				Label LabVodFile=(Label)DataGridG.Items[i].FindControl("labGVodFile");
				FredCK.FCKeditorV2.FCKeditor txtGAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridG.Items[i].FindControl("txtGAnswer");
				if(arySFen[i].Trim()=="0")
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					txtGAnswer.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Analysis questions in DataGridH, with stored scores in labTmpANFen and the exact "0"
		/// visibility rule.
		/// </summary>
		private void ShowANRubric(string strRubric,string strSort,string strFen)
		{
			labTmpANFen.Text=strFen;
			DataGridH.Visible=true;
			string tmpField="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo ";
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			string strFieldList="";
			string[] aryQuesID=strRubric.Split('#');
			string[] arySFen=strFen.Split('|');
			int DisFileID=0;
			if(aryQuesID.Length>0)
			{
				for(int i=0;i<aryQuesID.Length;i++)
				{
					if(strFieldList.Length<=0)
						strFieldList=" where ID='"+aryQuesID[i].Replace("'","''")+"'";
					else
						strFieldList=strFieldList+" or ID='"+aryQuesID[i].Replace("'","''")+"'";
				}
			}
			if(strFieldList.Trim()=="")
				strFieldList=" where ID=0";
			//生成顺序
			strFieldList=strFieldList+" order by "+strSort;
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myCommand=new SqlDataAdapter(tmpField+strFieldList,myConn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"HRubric");
			this.DataGridH.DataSource=myDataSet.Tables["HRubric"].DefaultView;
			this.DataGridH.DataBind();
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				Label LabDataTitle=(Label)DataGridH.Items[i].FindControl("labHDataTitle");
				Label LabFileName=(Label)DataGridH.Items[i].FindControl("labHFileName");
				Label LabVodFile=(Label)DataGridH.Items[i].FindControl("labHVodFile");
				FredCK.FCKeditorV2.FCKeditor txtHAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridH.Items[i].FindControl("txtHAnswer");
				if(arySFen[i].Trim()=="0")
				{
					DisFileID=DisFileID+1;
				}
				else
				{
					//不显示正确答案
					LabDataTitle.Visible=false;
					LabFileName.Visible=false;
					LabVodFile.Visible=false;
					txtHAnswer.Visible=false;
				}
				LabDataTitle.Text=DisFileID.ToString()+"、"+LabDataTitle.Text.ToString();
				if(LabFileName.Text.Length>6)
				{
					LabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+LabFileName.Text+"' target='_blank'>查看附件</a>";
				}
				if(LabVodFile.Text.Length>6)
				{
					LabVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+LabVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				}				
			}		
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();		
		}

		/// <summary>
		/// Takes the same arguments as the other Show methods but binds nothing.
		/// </summary>
		private void ShowORubric(string strRubric,string strSort,string strFen)
		{
		}

		/// <summary>
		/// Regrades single-choice rows. For a visible row, the selected index 0..5 is recorded as
		/// its letter; when the selected value equals the OKAnswer label, labAFen is added to both
		/// labNowSFen and PaperSumFen. No selection records 未填写 and 0. A hidden row records the
		/// correct answer and full points in labNowSFen without touching PaperSumFen, and the merge
		/// then keeps its stored score. E.g. with labAFen "2" and rows hidden, correct, unanswered,
		/// labNowSFen becomes "2|2|0|" and PaperSumFen rises by 2.
		/// </summary>
		private void GetADataFen()
		{
			labNowSFen.Text="";
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				// An exception in a row, such as a failed number conversion, appends 0 and 未填写 for
				// that row.
				try
				{
					Label labAData=(Label)DataGridA.Items[i].FindControl("labAOKAnswer");
					this.strSOKAnswer=this.strSOKAnswer+labAData.Text.Trim()+"|";
					RadioButtonList RBLData=(RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
					if(RBLData.Visible==true)
					{
						switch (RBLData.SelectedIndex)
						{
							case 0:
								{
									strSWriteAnswer=strSWriteAnswer+"A"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							case 1:
								{
									strSWriteAnswer=strSWriteAnswer+"B"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							case 2:
								{
									strSWriteAnswer=strSWriteAnswer+"C"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							case 3:
								{
									strSWriteAnswer=strSWriteAnswer+"D"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							case 4:
								{
									strSWriteAnswer=strSWriteAnswer+"E"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							case 5:
								{
									strSWriteAnswer=strSWriteAnswer+"F"+"|";
									if(labAData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
									{
										labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
										PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
									}
									else
										labNowSFen.Text=labNowSFen.Text+"0|";
									break;
								}
							default:
								{
									//未填
									labNowSFen.Text=labNowSFen.Text+"0|";
									this.strSWriteAnswer=this.strSWriteAnswer+"未填写"+"|";
									break;
								}
						}
					}
					else
					{
						//不是选择框直接加上答案
						labNowSFen.Text=labNowSFen.Text+labAFen.Text+"|";
						this.strSWriteAnswer=this.strSWriteAnswer+labAData.Text.Trim()+"|";						
					}
				}
				catch
				{
					labNowSFen.Text=labNowSFen.Text+"0|";
					strSWriteAnswer=strSWriteAnswer+"未填写"+"|";
				}

			}
		}

		/// <summary>
		/// Checked boxes give letters by position joined with '#', e.g. boxes 0 and 2 give "A#C". A
		/// row scores only when this string equals the OKAnswer text exactly, so the letter order
		/// and separators must match. No selection records 未填写 and compares an empty string with
		/// OKAnswer.
		/// </summary>
		private void GetBDataFen()
		{
			labNowDFen.Text="";
			for(int i=0;i<DataGridB.Items.Count;i++)
			{
				string strTemp="";
				Label labBData=(Label)DataGridB.Items[i].FindControl("labBOKAnswer");
				this.strDOKAnswer=this.strDOKAnswer+labBData.Text.Trim()+"|";
				CheckBoxList CBLData=(CheckBoxList)DataGridB.Items[i].FindControl("CBLBData");
				// Hidden rows record the correct answer and full points in labNowDFen without
				// adding to PaperSumFen.
				if(CBLData.Visible==true)
				{
					for(int tj=0;tj<CBLData.Items.Count;tj++)
					{
						if(CBLData.Items[tj].Selected==true)
						{
							switch (tj)
							{
								case 0:
								{
									strTemp=strTemp+"A"+"#";
									break;
								}
								case 1:
								{
									strTemp=strTemp+"B"+"#";
									break;
								}
								case 2:
								{
									strTemp=strTemp+"C"+"#";
									break;
								}
								case 3:
								{
									strTemp=strTemp+"D"+"#";
									break;
								}
								case 4:
								{
									strTemp=strTemp+"E"+"#";
									break;
								}
								case 5:
								{
									strTemp=strTemp+"F"+"#";
									break;
								}
							}
						}
					}
					if(strTemp.Length>0)
					{
						// Drops the trailing '#' left by the loop, so "A#C#" becomes "A#C".
						strTemp=strTemp.Substring(0,strTemp.Length-1);
						strDWriteAnswer=strDWriteAnswer+strTemp+"|";
					}
					else
						strDWriteAnswer=strDWriteAnswer+"未填写"+"|";

					if(labBData.Text.Trim()==strTemp.Trim())
					{
						labNowDFen.Text=labNowDFen.Text+labBFen.Text+"|";
						PaperSumFen=PaperSumFen+Convert.ToDouble(labBFen.Text.Trim());
					}
					else
						labNowDFen.Text=labNowDFen.Text+"0|";

				}
				else
				{
					//不是选择框直接加上答案
					labNowDFen.Text=labNowDFen.Text+labBFen.Text+"|";
					this.strDWriteAnswer=this.strDWriteAnswer+labBData.Text.Trim()+"|";						
				}
			}
		}

		/// <summary>
		/// Judgment rows record index 0 as Y and index 1 as N, and score when the selected item's
		/// value equals OKAnswer. Hidden rows get full points in labNowBFen, and PaperSumFen is
		/// left alone.
		/// </summary>
		private void GetCDataFen()
		{
			labNowBFen.Text="";
			for(int i=0;i<DataGridC.Items.Count;i++)
			{
				Label labCData=(Label)DataGridC.Items[i].FindControl("labCOKAnswer");
				this.strBOKAnswer=this.strBOKAnswer+labCData.Text.Trim()+"|";
				RadioButtonList RBLData=(RadioButtonList)DataGridC.Items[i].FindControl("RBLCData");
				if(RBLData.Visible==true)
				{
					switch (RBLData.SelectedIndex)
					{
						case 0:
							{
								strBWriteAnswer=strBWriteAnswer+"Y"+"|";
								if(labCData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
								{
									labNowBFen.Text=labNowBFen.Text+labCFen.Text+"|";
									PaperSumFen=PaperSumFen+Convert.ToDouble(labCFen.Text.Trim());
								}
								else
									labNowBFen.Text=labNowBFen.Text+"0|";
								break;
							}
						case 1:
							{
								strBWriteAnswer=strBWriteAnswer+"N"+"|";
								if(labCData.Text.Trim()==RBLData.SelectedItem.Value.Trim())
								{
									labNowBFen.Text=labNowBFen.Text+labCFen.Text+"|";
									PaperSumFen=PaperSumFen+Convert.ToDouble(labCFen.Text.Trim());
								}
								else
									labNowBFen.Text=labNowBFen.Text+"0|";
								break;
							}
						default:
							{
								strBWriteAnswer=strBWriteAnswer+"未填写"+"|";
								labNowBFen.Text=labNowBFen.Text+"0|";
								break;
							}
					}
				}
				else
				{
					//不是选择框直接加上答案
					labNowBFen.Text=labNowBFen.Text+labCFen.Text+"|";
					this.strBWriteAnswer=this.strBWriteAnswer+labCData.Text.Trim()+"|";						
				}
			}
		}

		/// <summary>
		/// Collects fill-in answers without scoring them. It clears labNowDFen, the label
		/// GetBDataFen fills, and writes nothing back, so EndExam merges the multi-choice scores
		/// before calling this.
		/// </summary>
		private void GetDDataFen()
		{
			labNowDFen.Text="";
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				Label labDData=(Label)DataGridD.Items[i].FindControl("labDOKAnswer");
				this.strFOKAnswer=this.strFOKAnswer+labDData.Text.Trim()+"|";
				TextBox txtAnswerA=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerA");
				TextBox txtAnswerB=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerB");
				TextBox txtAnswerC=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerC");
				TextBox txtAnswerD=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerD");
				TextBox txtAnswerE=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerE");
				TextBox txtAnswerF=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerF");
				string DefaultAns=labDData.Text.Trim();
				// The count of '#'-separated parts in the correct answer decides how many boxes
				// are read, up to six, rather than the number of boxes shown.
				string[] arrAns=DefaultAns.Split('#');
				// A visible first box means the row was redone; otherwise the old saved answer at
				// the same index is carried over, which needs arrFOldWrite to have an entry for
				// this row.
				if(txtAnswerA.Visible==true)
				{
					string strAnswer="";
					switch(arrAns.Length)
					{
						case 0:
							break;
						case 1:
							// Each box is trimmed and ', #, < and > are swapped for full-width
							// forms, so a box's text never adds a '#' and each box stays one part
							// of the answer.
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
						case 2:
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
						case 3:
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerC.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
						case 4:
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerC.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerD.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
						case 5:
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerC.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerD.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerE.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
						case 6:
							strAnswer=strAnswer+txtAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerC.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerD.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerE.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							strAnswer=strAnswer+txtAnswerF.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
							break;
					}

					// Traced: two parts with boxes "a<b" and "" give "a＜b##". That is not all
					// separators, so '|' becomes ｜ and the last '#' is dropped, recording "a＜b#".
					// All-blank boxes record 未填写.
					if(strAnswer.Replace("#","").Length>0)
					{
						strAnswer=strAnswer.Replace("|","｜");
						strAnswer=strAnswer.Substring(0,strAnswer.Length-1);
						strFWriteAnswer=strFWriteAnswer+strAnswer+"|";
					}
					else
						strFWriteAnswer=strFWriteAnswer+"未填写"+"|";
				}
				else
					this.strFWriteAnswer=this.strFWriteAnswer+arrFOldWrite[i]+"|";
			}
		}

		/// <summary>
		/// Short-answer editors record 未填写 when blank; other text has | and ' replaced with
		/// full-width forms. Hidden rows carry over arrAOldWrite at the same index, so the old list
		/// needs an entry for every row.
		/// </summary>
		private void GetEDataFen()
		{
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				Label labEData=(Label)DataGridE.Items[i].FindControl("labEOKAnswer");
				this.strAOKAnswer=this.strAOKAnswer+labEData.Text.Trim()+"|";			
				FredCK.FCKeditorV2.FCKeditor txtEAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridE.Items[i].FindControl("txtEAnswer");
				if(txtEAnswer.Visible==true)
				{
					if(txtEAnswer.Value.Trim()=="")
						strAWriteAnswer=strAWriteAnswer+"未填写|";
					else
						strAWriteAnswer=strAWriteAnswer+txtEAnswer.Value.Trim().Replace("|","｜").Replace("'","＇")+"|";
				}
				else
					this.strAWriteAnswer=this.strAWriteAnswer+arrAOldWrite[i]+"|";
			}
		}

		/// <summary>
		/// Essay editors follow the same rules as GetEDataFen, writing to strCWriteAnswer and
		/// carrying hidden rows over from arrCOldWrite.
		/// </summary>
		private void GetFDataFen()
		{
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				Label labFData=(Label)DataGridF.Items[i].FindControl("labFOKAnswer");
				this.strCOKAnswer=this.strCOKAnswer+labFData.Text.Trim()+"|";			
				FredCK.FCKeditorV2.FCKeditor txtFAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridF.Items[i].FindControl("txtFAnswer");
				if(txtFAnswer.Visible==true)
				{
					if(txtFAnswer.Value.Trim()=="")
						strCWriteAnswer=strCWriteAnswer+"未填写|";
					else
						strCWriteAnswer=strCWriteAnswer+txtFAnswer.Value.Trim().Replace("|","｜").Replace("'","＇")+"|";
				}
				else
					this.strCWriteAnswer=this.strCWriteAnswer+arrCOldWrite[i]+"|";
			}
		}

		/// <summary>
		/// Discussion editors follow the same rules, writing to strTWriteAnswer and carrying hidden
		/// rows over from arrTOldWrite.
		/// </summary>
		private void GetGDataFen()
		{
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				Label labGData=(Label)DataGridG.Items[i].FindControl("labGOKAnswer");
				this.strTOKAnswer=this.strTOKAnswer+labGData.Text.Trim()+"|";			
				FredCK.FCKeditorV2.FCKeditor txtGAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridG.Items[i].FindControl("txtGAnswer");
				if(txtGAnswer.Visible==true)
				{
					if(txtGAnswer.Value.Trim()=="")
						strTWriteAnswer=strTWriteAnswer+"未填写|";
					else
						strTWriteAnswer=strTWriteAnswer+txtGAnswer.Value.Trim().Replace("|","｜").Replace("'","＇")+"|";
				}
				else
					this.strTWriteAnswer=this.strTWriteAnswer+arrTOldWrite[i]+"|";
			}
		}

		/// <summary>
		/// Analysis editors follow the same rules, writing to strANWriteAnswer and carrying hidden
		/// rows over from arrANOldWrite.
		/// </summary>
		private void GetHDataFen()
		{
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				Label labHData=(Label)DataGridH.Items[i].FindControl("labHOKAnswer");
				this.strANOKAnswer=this.strANOKAnswer+labHData.Text.Trim()+"|";			
				FredCK.FCKeditorV2.FCKeditor txtHAnswer=(FredCK.FCKeditorV2.FCKeditor)DataGridH.Items[i].FindControl("txtHAnswer");
				if(txtHAnswer.Visible==true)
				{
					if(txtHAnswer.Value.Trim()=="")
						strANWriteAnswer=strANWriteAnswer+"未填写|";
					else
						strANWriteAnswer=strANWriteAnswer+txtHAnswer.Value.Trim().Replace("|","｜").Replace("'","＇")+"|";
				}
				else
					this.strANWriteAnswer=this.strANWriteAnswer+arrANOldWrite[i]+"|";
			}

		}

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs, so the
		/// handler is in place for every request.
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
