/*
 * Shows one examinee's result for one paper, broken down by knowledge point. Page_Load reads login
 * cookies and query-string values, then loads the paper's metadata and the marked answer sheet in
 * a single joined query. For each of ten question types it calls GetRubricID, which returns that
 * type's question IDs in the configured order. Then, for every knowledge point, it asks RubricInfo
 * which of those questions belong to it. It adds up the full marks and the earned marks (plus
 * manual adjustments for three types) and writes one line per knowledge point into labLoreInfo.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RalvoRa;
using System.Management;
using System.Data.SqlClient;


namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// Page code-behind; its controls are bound from the matching .aspx markup by the field names
	/// below.
	/// </summary>
	public class LookAnGrade : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labNumberNO;
		protected System.Web.UI.WebControls.Label labUserName;
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labGrade;
		/// <summary>
		/// The labels ending in Tip, plus labLoreInfo and labTip, start with caption text from the
		/// markup, which Page_Load may convert in place.
		/// </summary>
		protected System.Web.UI.WebControls.Label labLoreInfoTip;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.Label labUserNameTip;
		protected System.Web.UI.WebControls.Label labExamNameTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labGradeTip;
		protected System.Web.UI.WebControls.Label labLoreInfo;
		protected System.Web.UI.WebControls.Label labTip;

		/// <summary>
		/// Login cookies read on each request; each holds the request's cookie of that name, or
		/// null when the browser sent none.
		/// </summary>
		HttpCookie myUserCode=null,myUserName=null,myUserSex=null;
		HttpCookie myDeptID =null,myUserStyle=null;
		/// <summary>
		/// Helper for the licence check, string conversion and input checking used throughout
		/// Page_Load.
		/// </summary>
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Wired to Load by InitializeComponent; does all the work on the first request and nothing
		/// on postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			// Request.Cookies returns null for a missing cookie, so the object created on the line
			// above is replaced either way.
			myUserCode=Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

            // Only the user-code cookie is tested here; the decoding below expects the name,
            // department, sex and style cookies to be present as well.
            if (myUserCode == null || myUserCode.Value == "")            
            {
                // Sends the top-level frame to Index.htm and closes this window; Response.End
                // stops the rest of the page from running.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");            
                Response.End();
            }
            else
            {
                //解码用户信息
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                // Cookie values are stored URL-encoded, so they are decoded in place before any
                // comparison such as the style check below.
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

				if (!IsPostBack)
				{
					// The analysis runs only when CheckInfo returns exactly "Yes"; otherwise just
					// an alert is written and the labels keep their markup text.
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");					
					else
					{
						// Style "Y" passes only the caption labels through ConvertGBBig; data
						// values filled in later are not converted.
						if (myUserStyle.Value=="Y")
						{
							labUserCodeTip.Text=objFun.ConvertGBBig(labUserCodeTip.Text);
							labUserNameTip.Text=objFun.ConvertGBBig(labUserNameTip.Text);

							labExamNameTip.Text=objFun.ConvertGBBig(labExamNameTip.Text);
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);

							labGradeTip.Text=objFun.ConvertGBBig(labGradeTip.Text);

							labLoreInfo.Text=objFun.ConvertGBBig(labLoreInfo.Text);
							labTip.Text=objFun.ConvertGBBig(labTip.Text);
						}
						string strSQL="",strRubricDist="",strSort="",strLoreDist="",strFenDist="";
						// Going through Convert.ToInt32 means only integer text gets past this
						// line (a missing PaperID becomes 0, non-numeric text throws), and the
						// result is then concatenated into the SQL below.
						string strPaperID=objFun.CheckString(Convert.ToInt32(Request["PaperID"]).ToString());
						// Request["UserCode"] must be present, since ToString on a missing value
						// throws.
						string strUserCode=objFun.CheckString(Request["UserCode"].ToString());
						// Needs the ExamUserLevel cookie; level "A" replaces the query-string user
						// code with the logged-in one.
						if(Request.Cookies["ExamUserLevel"].Value=="A")//考生只能查看自己的成绩
							strUserCode=objFun.CheckString(myUserCode.Value);
						string strUserName=objFun.CheckString(Request["UserName"].ToString());
						string strCountNum=objFun.CheckString(Request["CountNum"].ToString());
						string strRubricS="",strRubricD="",strRubricB="",strRubricF="",strRubricA="",strRubricC="";
						string strRubricT="",strRubricAN="",strRubricO="",strRubricJ="";
						string strRubricSFen="",strRubricDFen="",strRubricBFen="",strRubricFFen="",strRubricAFen="",strRubricCFen="";
						string strRubricTFen="",strRubricANFen="",strRubricOFen="",strRubricJFen="",strRubricJOK="";
						string strRubricUserAFen="",strRubricUserTFen="",strRubricUserANFen="";//人工判分(加减分)
						
						// Code, name and grade come straight from the query string and are
						// HTML-encoded for display; the grade is not recomputed from the marks
						// below.
						labNumberNO.Text=Server.HtmlEncode(strUserCode);
						labUserName.Text=Server.HtmlEncode(strUserName);
						labGrade.Text=Server.HtmlEncode(strCountNum)+"分";


						// The join links PaperInfo, CheckPaper and PaperData on paper ID and user
						// code; only the first matching row is read.
						strSQL="select c.SortInfo,a.ExamName,a.SubjectName,a.LoreDist,a.RubricDist,a.FenDist,b.RubricSFen,c.RubricS,c.RubricD,c.RubricB,c.RubricF,c.RubricA,c.RubricC,c.RubricT,c.RubricAN,c.RubricO,c.RubricJ,";
						strSQL+="b.RubricSFen,b.RubricDFen,b.RubricBFen,b.RubricFFen,b.RubricAFen,b.RubricCFen,b.RubricTFen,b.RubricANFen,b.RubricOFen,b.RubricJFen,b.RubricJOK,b.RubricUserAFen,b.RubricUserTFen,b.RubricUserANFen";
						strSQL+=" from PaperInfo a,CheckPaper b,PaperData c where a.ID=b.PaperID and b.PaperID=c.PaperID and b.UserCode=c.UserCode and b.UserCode=@UserCode and a.ID="+strPaperID.Trim();

						string connStr;
						connStr=ConfigurationSettings.AppSettings["strConn"];
						SqlConnection myConnection=new SqlConnection(connStr);
						myConnection.Open();
						SqlCommand mySqlCommand=new SqlCommand(strSQL, myConnection);
						// The user code is passed as a parameter, while the paper ID is already
						// numeric text from the Convert.ToInt32 step.
						mySqlCommand.Parameters.AddWithValue("@UserCode",strUserCode.Trim());
						// CloseConnection makes closing the reader also close myConnection.
						SqlDataReader myDataReader2=mySqlCommand.ExecuteReader(CommandBehavior.CloseConnection);


						// No row means no saved marking record for this user and paper, so an
						// alert is written and the method returns before any analysis.
						if (myDataReader2.Read())//加载试卷标题名称
						{
							labExamName.Text=myDataReader2["ExamName"].ToString();
							labSubject.Text=myDataReader2["SubjectName"].ToString();

							strSort=myDataReader2["SortInfo"].ToString();							
							strLoreDist=myDataReader2["LoreDist"].ToString();
							strRubricDist=myDataReader2["RubricDist"].ToString();
							strFenDist=myDataReader2["FenDist"].ToString();

							strRubricSFen=myDataReader2["RubricSFen"].ToString();
							strRubricDFen=myDataReader2["RubricDFen"].ToString();
							strRubricBFen=myDataReader2["RubricBFen"].ToString();
							strRubricFFen=myDataReader2["RubricFFen"].ToString();
							strRubricAFen=myDataReader2["RubricAFen"].ToString();
							strRubricCFen=myDataReader2["RubricCFen"].ToString();
							strRubricTFen=myDataReader2["RubricTFen"].ToString();
							strRubricANFen=myDataReader2["RubricANFen"].ToString();
							strRubricOFen=myDataReader2["RubricOFen"].ToString();
							strRubricJFen=myDataReader2["RubricJFen"].ToString();

							strRubricS=myDataReader2["RubricS"].ToString();
							strRubricD=myDataReader2["RubricD"].ToString();
							strRubricB=myDataReader2["RubricB"].ToString();
							strRubricF=myDataReader2["RubricF"].ToString();
							strRubricA=myDataReader2["RubricA"].ToString();
							strRubricC=myDataReader2["RubricC"].ToString();
							strRubricT=myDataReader2["RubricT"].ToString();
							strRubricAN=myDataReader2["RubricAN"].ToString();
							strRubricO=myDataReader2["RubricO"].ToString();
							strRubricJ=myDataReader2["RubricJ"].ToString();
							strRubricJOK=myDataReader2["RubricJOK"].ToString();
							strRubricUserAFen=myDataReader2["RubricUserAFen"].ToString();
							strRubricUserTFen=myDataReader2["RubricUserTFen"].ToString();
							strRubricUserANFen=myDataReader2["RubricUserANFen"].ToString();
							myDataReader2.Close();
							mySqlCommand.Dispose();
							myConnection.Close();
							myConnection.Dispose();
						}
						else
						{
							Response.Write("<script>alert('没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");

							myDataReader2.Close();
							mySqlCommand.Dispose();
							myConnection.Close();
							myConnection.Dispose();

							return;
						}
						// Splitting the same string three times gives three independent arrays of
						// equal length. The first keeps the knowledge-point names, and the other
						// two are overwritten in the loop as per-point full-mark and earned-mark
						// totals.
						string[] strLoreDists=strLoreDist.Split('#');
						string[] strLoreSumDist=strLoreDist.Split('#');
						string[] strLoreCountDist=strLoreDist.Split('#');

						string[] strRubricDists=strRubricDist.Split('#');

						// FenDist positions 0 to 9 give the full marks per question for types S,
						// D, B, F, A, C, T, AN, O and J in that order; position 9 is itself split
						// on '_' per question further down.
						string[] strFenDists=strFenDist.Split('#');

                        // Each earned-mark string is split on '|'. Position S lines up with the
                        // S-th ID of the matching ordered ID list, so both lists are indexed by
                        // the same loop variable.
                        string[] strSFen = strRubricSFen.Split('|');
                        string[] strDFen = strRubricDFen.Split('|');
                        string[] strBFen = strRubricBFen.Split('|');
                        string[] strFFen = strRubricFFen.Split('|');
                        string[] strAFen = strRubricAFen.Split('|');
                        string[] strCFen = strRubricCFen.Split('|');
                        string[] strTFen = strRubricTFen.Split('|');
                        string[] strANFen = strRubricANFen.Split('|');
                        string[] strOFen = strRubricOFen.Split('|');
                        string[] strJFen = strRubricJFen.Split('|');

                        string[] strJOK = strRubricJOK.Split('|');
                        string[] strUserAFen = strRubricUserAFen.Split('|');
                        string[] strUserTFen = strRubricUserTFen.Split('|');
                        string[] strUserANFen = strRubricUserANFen.Split('|');

						// SortInfo must hold at least ten '#'-separated ORDER BY expressions, one
						// per type, or the indexing below throws outside the try block.
						string[] strSorts=strSort.Split('#');

						// GetRubricID returns IDs with a trailing '#', so each split has an empty
						// last element; for example "12#5#" gives ["12","5",""], and an empty
						// result gives [""] with length 1.
						string strSRubricID=GetRubricID(strRubricS,strSorts[0].Trim());
						string[] strSRubricIDs=strSRubricID.Split('#');

						string strDRubricID=GetRubricID(strRubricD,strSorts[1].Trim());
						string[] strDRubricIDs=strDRubricID.Split('#');

						string strBRubricID=GetRubricID(strRubricB,strSorts[2].Trim());
						string[] strBRubricIDs=strBRubricID.Split('#');

						string strFRubricID=GetRubricID(strRubricF,strSorts[3].Trim());
						string[] strFRubricIDs=strFRubricID.Split('#');

						string strARubricID=GetRubricID(strRubricA,strSorts[4].Trim());
						string[] strARubricIDs=strARubricID.Split('#');

						string strCRubricID=GetRubricID(strRubricC,strSorts[5].Trim());
						string[] strCRubricIDs=strCRubricID.Split('#');

						string strTRubricID=GetRubricID(strRubricT,strSorts[6].Trim());
						string[] strTRubricIDs=strTRubricID.Split('#');

						string strANRubricID=GetRubricID(strRubricAN,strSorts[7].Trim());
						string[] strANRubricIDs=strANRubricID.Split('#');

						string strORubricID=GetRubricID(strRubricO,strSorts[8].Trim());
						string[] strORubricIDs=strORubricID.Split('#');

						string strJRubricID=GetRubricID(strRubricJ,strSorts[9].Trim());
						string[] strJRubricIDs=strJRubricID.Split('#');

						// A fresh connection for the per-point queries. One command is reused, and
						// each reader is closed before the next ExecuteReader because the
						// connection can have only one open reader at a time.
						connStr=ConfigurationSettings.AppSettings["strConn"];
						myConnection=new SqlConnection(connStr);
						myConnection.Open();
						mySqlCommand=new SqlCommand();
						mySqlCommand.Connection=myConnection;
						SqlDataReader myDataReader3=null;
						double totalRubricScore=0.00,totalRubricFen=0.00;

						try
						{
							// One pass per knowledge point, scanning all ten question types and
							// testing each question against this point's name.
							for (int i=0;i<strLoreDists.Length;i++)
							{
								// Resets both totals for this point, replacing the name text the
								// split left there.
								strLoreSumDist[i]="0";
								strLoreCountDist[i]="0";

								// @LoreName is set once per knowledge point and reused by every
								// question query in this pass.
								mySqlCommand.Parameters.Clear();
								mySqlCommand.Parameters.AddWithValue("@LoreName",strLoreDists[i].Trim());

								// Length greater than 1 means GetRubricID returned at least one
								// ID. This type walks the whole array and skips blanks, while the
								// other types stop at Length-1 to drop the trailing empty element.
								if (strSRubricIDs.Length>1)
								{
									for (int S=0;S<strSRubricIDs.Length;S++)
									{
										if (strSRubricIDs[S].Trim()!="")
										{
											// A row comes back only when the question ID exists
											// and is tagged with the current knowledge point.
											mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strSRubricIDs[S].Trim();
											myDataReader3=mySqlCommand.ExecuteReader();

											if (myDataReader3.Read())
											{
												// Full marks grow by the type's per-question value
												// even when nothing was earned. Earned marks grow
												// only when the stored per-question mark is
												// non-blank; for example, FenDist[0]="2" and
												// strSFen=["2","0"] over two matching questions give
												// a total of 4.0 and earned 2.0.
												totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[0]);
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
												if (strSFen[S].Trim()!="")
													totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strSFen[S]);
	
												// The totals are kept as strings formatted "0.0", so
												// each addition is rounded to one decimal place
												// before the next is parsed back.
												strLoreSumDist[i]=totalRubricScore.ToString("0.0");
												strLoreCountDist[i]=totalRubricFen.ToString("0.0");
											}
											myDataReader3.Close();
										}
									}
								}
						
								// Same pattern as above for the D type, using FenDist position 1
								// and strDFen.
								if (strDRubricIDs.Length>1)
								{
									for (int S=0;S<strDRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strDRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[1]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strDFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strDFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strBRubricIDs.Length>1)
								{
									for (int S=0;S<strBRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strBRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[2]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strBFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strBFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strFRubricIDs.Length>1)
								{
									for (int S=0;S<strFRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strFRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[3]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strFFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strFFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strARubricIDs.Length>1)
								{
									for (int S=0;S<strARubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strARubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[4]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strAFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strAFen[S]);
											// A manual adjustment for this A question is added on
											// top of the earned mark; the length check lets the
											// adjustment list be shorter than the ID list.
											if (S<strUserAFen.Length && strUserAFen[S].Trim()!="")//人工判分
												totalRubricFen=totalRubricFen+Convert.ToDouble(strUserAFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strCRubricIDs.Length>1)
								{
									for (int S=0;S<strCRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strCRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[5]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strCFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strCFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strTRubricIDs.Length>1)
								{
									for (int S=0;S<strTRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strTRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[6]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strTFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strTFen[S]);
											// Manual adjustment for T questions, handled the same
											// way as for type A.
											if (S<strUserTFen.Length && strUserTFen[S].Trim()!="")//人工判分
												totalRubricFen=totalRubricFen+Convert.ToDouble(strUserTFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strANRubricIDs.Length>1)
								{
									for (int S=0;S<strANRubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strANRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[7]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strANFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strANFen[S]);
											// Manual adjustment for AN questions, handled the same
											// way as for type A.
											if (S<strUserANFen.Length && strUserANFen[S].Trim()!="")//人工判分
												totalRubricFen=totalRubricFen+Convert.ToDouble(strUserANFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}

								if (strORubricIDs.Length>1)
								{
									for (int S=0;S<strORubricIDs.Length-1;S++)
									{
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strORubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(strFenDists[8]);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strOFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strOFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}
								
								if (strJRubricIDs.Length>1)
								{
									// For J questions the per-question value comes from
									// '_'-separated parts of FenDist position 9, indexed by S.
									string[] strOKScores=strFenDists[9].Split('_');
									for (int S=0;S<strJRubricIDs.Length-1;S++)
									{
						
										mySqlCommand.CommandText="select ID from RubricInfo where LoreName=@LoreName and ID="+strJRubricIDs[S].Trim();
										myDataReader3=mySqlCommand.ExecuteReader();

										if (myDataReader3.Read())
										{
											// The full mark is the per-question value times the
											// number of '#'-separated parts in strJOK[S]; for
											// example, "2" and "a#b#c" add 6.0.
											totalRubricScore=Convert.ToDouble(strLoreSumDist[i])+Convert.ToDouble(Convert.ToDouble(strOKScores[S])*strJOK[S].Split('#').Length);
											totalRubricFen=Convert.ToDouble(strLoreCountDist[i]);
											if (strJFen[S].Trim()!="")
												totalRubricFen=Convert.ToDouble(strLoreCountDist[i])+Convert.ToDouble(strJFen[S]);

											strLoreSumDist[i]=totalRubricScore.ToString("0.0");
											strLoreCountDist[i]=totalRubricFen.ToString("0.0");
										}

										myDataReader3.Close();
									}
								}
							}

							myConnection.Close();
							myConnection.Dispose();
						}
						catch
						{
							Response.Write("<script>alert('可能因部分试题未批改，分析时可能存在不准确！')</script>");
						}
						finally
						{
							// Runs after success or failure so the last reader and the connection
							// are released; closing a SqlConnection again after the try body
							// closed it is allowed.
							if (myDataReader3!=null)
								myDataReader3.Close();
							myConnection.Close();
							myConnection.Dispose();
						}

						// Appends one line per knowledge point after labLoreInfo's existing
						// caption, with the name in blue followed by its full-mark and earned-mark
						// totals.
						for (int i=0;i<strLoreDists.Length;i++)
						{
							labLoreInfo.Text=labLoreInfo.Text+"<font color='blue'>"+strLoreDists[i]+"</font>：总分"+strLoreSumDist[i]+"&nbsp;&nbsp;得分"+strLoreCountDist[i]+"<br><br>";
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes a '#'-separated ID list and returns the IDs that exist in RubricInfo, ordered by
		/// strSort, each followed by '#'. For example, "7#3#" with strSort "ID desc" runs "...where
		/// ID&lt;&gt;0 and (ID=7 or ID=3) order by ID desc" and returns "7#3#". Input without a '#'
		/// returns "" without querying, and duplicate IDs come back once.
		/// </summary>
		private string GetRubricID(string strRubricDist,string strSort)
		{
			string strSQL="",strRubricID="";
			string[] strRubricDists=strRubricDist.Split('#');
			if (strRubricDists.Length>1)
			{
				strSQL="select ID from RubricInfo where ID<>0";
				for (int i=0;i<strRubricDists.Length;i++)
				{
					// Blank entries, such as the one after a trailing '#', add nothing to the
					// condition.
					if (strRubricDists[i].Trim()!="")
						if (i==0)
							strSQL=strSQL+" and (ID="+strRubricDists[i].Trim();
						else
							strSQL=strSQL+" or ID="+strRubricDists[i].Trim();
				}
				// Closes the parenthesis opened by the first ID and appends the type's ORDER BY
				// expression taken from SortInfo.
				strSQL=strSQL+") order by "+strSort;

				string connStr;
				connStr=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection=new SqlConnection(connStr);
				myConnection.Open();
				SqlCommand mySqlCommand=new SqlCommand(strSQL, myConnection);
				// CloseConnection ties the connection's lifetime to the reader.
				SqlDataReader myDataReader2=mySqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
				while(myDataReader2.Read())
				{
					// Each row's ID is followed by '#', giving the trailing separator that callers
					// rely on when they stop at Length-1.
					strRubricID=strRubricID+myDataReader2["ID"].ToString()+"#";
				}
				myDataReader2.Close();
				myConnection.Close();
				myConnection.Dispose();
			}
			
			return strRubricID;
		}
		#region Web 窗体设计器生成的代码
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
