/*
 * Renders a printable exam paper chosen by the numeric ID request value. Page_Load requires the
 * ExamUserCode cookie, looks up the user's AddPaper power and, on the first request when
 * objFun.CheckInfo returns "Yes", loads up to ten section titles from SysParmInfo into the labels
 * A to J. If the power is "Y", ShowPaperInfo reads the paper's '#'-separated per-section counts,
 * scores, notes and question ID lists. For each section whose count is not "0" it numbers the
 * section, rewrites its title label as a heading and calls one Show*Rubric method to bind that
 * section's grid. The field intTmp carries the number of shown sections from ShowPaperInfo to
 * ShowHeadInfo, so the score table header can only be built after ShowPaperInfo has run, and the
 * page then asks the browser to confirm printing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.OleDb;
using System.Data.SqlClient;
using RalvoRa;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// 浏览试卷详细页面。
	/// </summary>
	public class PrintWebPaperInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labHeadInfo;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTime;
		/// <summary>
		/// The ten title labels A to J hold plain section names after LoadRubricTypeInfo, and
		/// ShowPaperInfo then replaces each shown one with full heading HTML that embeds that name.
		/// </summary>
		protected System.Web.UI.WebControls.Label labATitle;
        /// <summary>
        /// Each grid is bound by one Show*Rubric method and is made visible only by that method, so
        /// a section with a zero count leaves its grid in the markup's default state.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGridA;
		protected System.Web.UI.WebControls.Label labBTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridB;
		protected System.Web.UI.WebControls.Label labCTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridC;
		protected System.Web.UI.WebControls.Label labDTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridD;
		protected System.Web.UI.WebControls.Label labETitle;
        protected System.Web.UI.WebControls.DataGrid DataGridE;
		protected System.Web.UI.WebControls.Label labFTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridF;
		protected System.Web.UI.WebControls.Label labGTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridG;
		protected System.Web.UI.WebControls.Label labHTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridH;
		protected System.Web.UI.WebControls.Label labITitle;
        protected System.Web.UI.WebControls.DataGrid DatagridI;
		protected System.Web.UI.WebControls.Label labJTitle;
        protected System.Web.UI.WebControls.DataGrid DataGridJ;

		/// <summary>
		/// These cookies are read in Page_Load and their values are URL-decoded in place. A
		/// myUserStyle value of "Y" sends every prompt, alert and heading text through
		/// objFun.ConvertGBBig.
		/// </summary>
		private HttpCookie myUserCode=null,myUserName=null,myUserSex=null;
		private HttpCookie myDeptID = null,myUserStyle=null;
		/// <summary>
		/// Shared helper used for the power lookup, the CheckInfo gate and the ConvertGBBig text
		/// conversion.
		/// </summary>
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Parsed from the ID request value and concatenated as an integer into the paper query in
		/// ShowPaperInfo.
		/// </summary>
		private int intPaperID=0;
		/// <summary>
		/// Defaults to "N", so any lookup result other than exactly "Y" keeps the paper hidden and
		/// shows the "no permission" alert instead.
		/// </summary>
		private string strPower="N";
		/// <summary>
		/// Count of sections shown so far. ShowPaperInfo increments it before building each shown
		/// heading, so it is both the ordinal passed to FunHao and, at the end, the number of
		/// columns ShowHeadInfo emits. The loops in the Show*Rubric methods declare a local intTmp
		/// that shadows this field and leave it unchanged.
		/// </summary>
		protected int intTmp=0;

		/// <summary>
		/// Runs on every request, including postbacks. The cookie check and the ID parse happen
		/// every time, but rendering happens only on the first request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=Request.Cookies["ExamUserSex"];
			// A missing or empty user code sends the top-level window to Index.htm and closes this
			// one. Response.End stops the response, and the return keeps the rest of the method
			// from running if execution continues.
			if((myUserCode==null) || (myUserCode.Value==""))               
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				// The other four cookies are dereferenced without their own null checks, so they
				// must arrive together with ExamUserCode.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// Single quotes in the user code are doubled before the code is placed inside the
				// SQL string literal. GetValues is given the query and the column name to read.
				strPower=objFun.GetValues("select AddPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddPaper");
				// The ID value must be present and numeric: Convert.ToInt32 throws on anything
				// else, and this parse runs on postbacks too.
				intPaperID=Convert.ToInt32(Request["ID"].ToString());

				// Titles, grids and the header are built only on the first request. A postback
				// leaves them to view state and writes no new scripts.
				if(!IsPostBack)
				{
					// Anything other than an exact "Yes" from CheckInfo writes only an alert, and
					// no titles or paper are loaded.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Titles are loaded before the power check because ShowPaperInfo reads the
						// plain names back from these labels when it builds its headings.
						LoadRubricTypeInfo();
						if(strPower=="Y")
						{
							// ShowPaperInfo must run before ShowHeadInfo, because ShowHeadInfo
							// uses the intTmp count that ShowPaperInfo sets.
							ShowPaperInfo();
							// Builds a two-row grading table. The first row has a label cell, one
							// bold numeral cell per shown section, then total and scorer cells.
							// The second row has a score label cell and blank cells for hand
							// marking. With three shown sections, each row has 1 + 3 + 2 = 6
							// cells.
							labHeadInfo.Text="<TABLE  cellSpacing=0 cellPadding=4 align='center' border='1' bordercolordark='#ffffff' bordercolorlight='#000000'>";
							labHeadInfo.Text=labHeadInfo.Text+"<tr><td width=60 align='center'><b>题号</b></td>"+ShowHeadInfo("A")+"<td width=100 align='center'><b>合计</b></td><td width=100 align='center'><b>统分人</b></td></tr>";
							labHeadInfo.Text=labHeadInfo.Text+"<tr><td width=60 align='center'><b>得分</b></td>"+ShowHeadInfo("B")+"<td width=100 align='center'>&nbsp; &nbsp;</td><td width=100 align='center'>&nbsp; &nbsp;</td></tr>";
							labHeadInfo.Text=labHeadInfo.Text+"</table>";
                            // A one-second delay lets the page render before the confirm dialog.
                            // Accepting it calls window.print, and the style "Y" branch only
                            // converts the prompt text.
                            if (myUserStyle.Value == "Y")
                              {

                                  Response.Write("<script>setTimeout(function(){ if (confirm('" + objFun.ConvertGBBig("确定要打印试卷吗") + "？')) { window.print();} },1000)</script>");
							}
							else
							{
								Response.Write("<script>setTimeout(function(){ if (confirm('确定要打印试卷吗？')) { window.print();} },1000)</script>");
							}
						}
						else
						{
							// Users without the AddPaper power get only an alert. The titles are
							// already loaded, but no grid is bound.
							if(myUserStyle.Value=="Y")
							{
								Response.Write("<script>alert('"+objFun.ConvertGBBig("试卷管理权限未开放")+"！')</script>");
							}
							else
							{
								Response.Write("<script>alert('试卷管理权限未开放！')</script>");
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns one 60-pixel cell per shown section, numbered 1 through intTmp. A flag of "A"
		/// gives the bold Chinese numeral for that position, and any other flag gives an empty
		/// spacer cell. With intTmp = 2 and "A", the result is the cells for 一 and 二. With intTmp =
		/// 0, it is an empty string.
		/// </summary>
		private string ShowHeadInfo(string strFlag)
		{
			string strTmp="";
			for(int i=1;i<=intTmp;i++)
			{
				// Only positions 1 to 10 have a case, which matches the ten sections ShowPaperInfo
				// can count. A higher value would add no cell.
				switch(i)
				{
					case 1:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>一</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 2:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>二</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 3:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>三</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 4:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>四</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 5:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>五</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 6:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>六</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 7:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>七</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 8:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>八</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 9:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>九</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
					case 10:
						if(strFlag=="A")
						{
							strTmp=strTmp+"<td width=60 align='center'><b>十</b></td>";
						}
						else
						{
							strTmp=strTmp+"<td width=60 align='center'>&nbsp; &nbsp;</td>";
						}
						break;
				}
			}
			return strTmp;
		}

		/// <summary>
		/// Maps a section ordinal from 1 to 10 to its Chinese numeral followed by the enumeration
		/// comma, for example 3 gives "三、". Any other value gives an empty string, so the heading
		/// then starts directly with the title.
		/// </summary>
		private string FunHao(int intTmpHao)
		{
			string strTmp="";
			switch(intTmpHao)
			{
				case 1:
					strTmp="一、";
					break;
				case 2:
					strTmp="二、";
					break;
				case 3:
					strTmp="三、";
					break;
				case 4:
					strTmp="四、";
					break;
				case 5:
					strTmp="五、";
					break;
				case 6:
					strTmp="六、";
					break;
				case 7:
					strTmp="七、";
					break;
				case 8:
					strTmp="八、";
					break;
				case 9:
					strTmp="九、";
					break;
				case 10:
					strTmp="十、";
					break;
			}
			return strTmp;
		}

		/// <summary>
		/// Reads the configured section names in ParmValue order and assigns the n-th row to the
		/// n-th title label, A through J. Rows beyond the tenth are read but ignored. Labels with
		/// no row, or whose row is blank, fall back to built-in default names, so the headings
		/// always have a name.
		/// </summary>
		private void LoadRubricTypeInfo()
		{
            // Zero-based index of the current row, which selects the label to fill.
            int intPioError = 0;
			string sqlSTR;
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			objConn.Open();
            sqlSTR = "select ParmName from SysParmInfo where ParmMemo='RubricType' order by ParmValue";
			SqlCommand objCmd=new SqlCommand(sqlSTR,objConn);
			// CloseConnection ties the connection's lifetime to the reader, so closing the reader
			// at the end also releases the connection.
			SqlDataReader objReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while(objReader.Read())
			{
				switch(intPioError)
				{
					case 0:
						labATitle.Text=objReader["ParmName"].ToString();
						break;
					case 1:
						labBTitle.Text=objReader["ParmName"].ToString();
						break;
					case 2:
						labCTitle.Text=objReader["ParmName"].ToString();
						break;
					case 3:
						labDTitle.Text=objReader["ParmName"].ToString();
						break;
					case 4:
						labETitle.Text=objReader["ParmName"].ToString();
						break;
					case 5:
						labFTitle.Text=objReader["ParmName"].ToString();
						break;
					case 6:
						labGTitle.Text=objReader["ParmName"].ToString();
						break;
					case 7:
						labHTitle.Text=objReader["ParmName"].ToString();
						break;
					case 8:
						labITitle.Text=objReader["ParmName"].ToString();
						break;
					case 9:
						labJTitle.Text=objReader["ParmName"].ToString();
						break;
				}
				intPioError=intPioError+1;
			}
			// The defaults are applied only after trimming, so a row whose name is only whitespace
			// also gets the default. The order of defaults matches the label order A to J that
			// ShowPaperInfo pairs with its question lists.
			if(labATitle.Text.Trim()=="")
			{
				labATitle.Text="单选题";
			}
			if(labBTitle.Text.Trim()=="")
			{
				labBTitle.Text="多选题";
			}
			if(labCTitle.Text.Trim()=="")
			{
				labCTitle.Text="判断题";
			}
			if(labDTitle.Text.Trim()=="")
			{
				labDTitle.Text="填空题";
			}
			if(labETitle.Text.Trim()=="")
			{
				labETitle.Text="简答题";
			}
			if(labFTitle.Text.Trim()=="")
			{
				labFTitle.Text="作文题";
			}
			if(labGTitle.Text.Trim()=="")
			{
				labGTitle.Text="论述题";
			}
			if(labHTitle.Text.Trim()=="")
			{
				labHTitle.Text="分析题";
			}
			if(labITitle.Text.Trim()=="")
			{
				labITitle.Text="操作题";
			}
			if(labJTitle.Text.Trim()=="")
			{
				labJTitle.Text="综合题";
			}
			
			objReader.Close();
			objConn.Close();
		}

		/// <summary>
		/// Loads one paper and its question ID lists, then lays out every section whose count is
		/// not "0". It fills the exam name, subject, total score and time labels and leaves each
		/// chosen grid bound. If no paper row is found, all values stay empty and only a "no data
		/// found" alert is written.
		/// </summary>
		private void ShowPaperInfo()
		{
			string strDSN="",strConn="";
			string strData1="",strData2="";			
			string strRubricS="",strRubricD="",strRubricB="",strRubricF="";
			string strRubricA="",strRubricC="",strRubricT="",strRubricAN="";
			string strRubricO="",strRubricJ="";
			
			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];

			SqlConnection objConn=new SqlConnection(strDSN);
			objConn.Open();

			// Joins PaperInfo to PaperData on the paper ID. The ten Rubric* columns each hold a
			// '#'-separated list of RubricInfo IDs for one section.
			SqlCommand objCmd=new SqlCommand("select a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ  from PaperInfo a ,PaperData b where a.ID=b.PaperID and a.ID="+intPaperID+"",objConn);
			SqlDataReader objReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first matching row is used. If there is no row, every string stays empty,
			// which the Length test below turns into the "not found" alert.
			if(objReader.Read())
			{
				labExamName.Text=objReader["ExamName"].ToString();
				labSubject.Text=objReader["SubjectName"].ToString();
				labFen.Text=objReader["PaperFen"].ToString();
				labTime.Text=objReader["ExamTime"].ToString();	
				// strConn is reused here to hold the RubricDist value and is not a connection
				// string.
				strConn=objReader["RubricDist"].ToString();
				strData1=objReader["FenDist"].ToString();
				strData2=objReader["MemoDist"].ToString();
				strRubricS=objReader["RubricS"].ToString();
				strRubricD=objReader["RubricD"].ToString();
				strRubricB=objReader["RubricB"].ToString();
				strRubricF=objReader["RubricF"].ToString();
				strRubricA=objReader["RubricA"].ToString();
				strRubricC=objReader["RubricC"].ToString();
				strRubricT=objReader["RubricT"].ToString();
				strRubricAN=objReader["RubricAN"].ToString();
				strRubricO=objReader["RubricO"].ToString();
				strRubricJ=objReader["RubricJ"].ToString();
			}
			objConn.Close();

			// Index k of these three arrays describes section k (A=0 … J=9): question count,
			// per-question score and note. For example, RubricDist "5#3#0#…" gives section A 5
			// questions and section B 3, and section C is skipped.
			string[] strNumArr=strConn.Split('#');
			string[] strDataInfoArr1=strData1.Split('#');
			string[] strDataInfoArr2=strData2.Split('#');
			
			// An empty RubricDist splits into a single element, which is how the missing-row case
			// reaches the alert. When the test passes, indexes 0 to 9 are read directly, so
			// RubricDist must have ten fields, and FenDist and MemoDist need an entry at each
			// shown index.
			if(strNumArr.Length>1)
			{
				// intTmp is incremented before the heading is built, so sections are numbered
				// among the shown ones only. If A is "0" and B is "5", B is headed "一、".
				if(strNumArr[0]!="0")
				{
					intTmp=intTmp+1;
					labATitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						// The heading is a small grader/score box followed by the ordinal, the
						// title text already held in the label, the red question count and
						// per-question score, and the note. In this branch every fixed phrase and
						// the title pass through ConvertGBBig, while the counts, scores and note
						// are inserted unchanged.
						labATitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labATitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[0]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[0]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[0]+")<br><br>";
					}
					else
					{
						labATitle.Text="<TABLE  cellSpacing=0 cellPadding=4 border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labATitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[0]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[0]+"</font>分,说明:"+strDataInfoArr2[0]+")<br><br>";
					}
					// Section A's questions come from the RubricS list.
					ShowSRubric(strRubricS);
				}
				if(strNumArr[1]!="0")
				{
					intTmp=intTmp+1;
					labBTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labBTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labBTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[1]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[1]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[1]+")<br><br>";
					}
					else
					{
						labBTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labBTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[1]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[1]+"</font>分),说明:"+strDataInfoArr2[1]+")<br><br>";
					}
					ShowDRubric(strRubricD);
				}
				if(strNumArr[2]!="0")
				{
					intTmp=intTmp+1;
					labCTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labCTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labCTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[2]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[2]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[2]+")<br><br>";
					}
					else
					{
						labCTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labCTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[2]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[2]+"</font>分),说明:"+strDataInfoArr2[2]+")<br><br>";
					}
					ShowBRubric(strRubricB);
				}
				if(strNumArr[3]!="0")
				{
					intTmp=intTmp+1;
					labDTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labDTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labDTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[3]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[3]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[3]+")<br><br>";						
					}
					else
					{
						labDTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labDTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[3]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[3]+"</font>分),说明:"+strDataInfoArr2[3]+")<br><br>";
					}
					ShowFRubric(strRubricF);
				}
				if(strNumArr[4]!="0")
				{
					intTmp=intTmp+1;
					labETitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labETitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labETitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[4]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[4]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[4]+")<br><br>";
					}
					else
					{
						labETitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labETitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[4]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[4]+"</font>分),说明:"+strDataInfoArr2[4]+")<br><br>";
					}
					ShowARubric(strRubricA);
				}
				if(strNumArr[5]!="0")
				{
					intTmp=intTmp+1;
					labFTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labFTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labFTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[5]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[5]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[5]+")<br><br>";
					}
					else
					{
						labFTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labFTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[5]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[5]+"</font>分),说明:"+strDataInfoArr2[5]+")<br><br>";
					}
					ShowCRubric(strRubricC);
				}
				if(strNumArr[6]!="0")
				{
					intTmp=intTmp+1;
					labGTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labGTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labGTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[6]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[6]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[6]+")<br><br>";						
					}
					else
					{
						labGTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labGTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[6]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[6]+"</font>分),说明:"+strDataInfoArr2[6]+")<br><br>";
					}
					ShowTRubric(strRubricT);
				}
				if(strNumArr[7]!="0")
				{
					intTmp=intTmp+1;
					labHTitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labHTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labHTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[7]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[7]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[7]+")<br><br>";						
					}
					else
					{
						labHTitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labHTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[7]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[7]+"</font>分),说明:"+strDataInfoArr2[7]+")<br><br>";
					}
					ShowANRubric(strRubricAN);
				}
				if(strNumArr[8]!="0")
				{
					intTmp=intTmp+1;
					labITitle.Visible=true;
                    if (myUserStyle.Value == "Y")
					{
						labITitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+objFun.ConvertGBBig(labITitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strNumArr[8]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strDataInfoArr1[8]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strDataInfoArr2[8]+")<br><br>";						
					}
					else
					{
						labITitle.Text="<TABLE  cellSpacing=0 cellPadding=4  border='1' bordercolordark='#ffffff' bordercolorlight='#000000'><tr><td width=80 align='center'><b>评分人</b></td><td width=60 align='center'><b>得分</b></td></tr><tr><td width=80 align='center'>&nbsp; &nbsp;</td><td width=60 align='center'>&nbsp; &nbsp;</td></tr></table><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labITitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strNumArr[8]+"</font>题,每题<font color='#ff0000'>"+strDataInfoArr1[8]+"</font>分),说明:"+strDataInfoArr2[8]+")<br><br>";
					}
					ShowORubric(strRubricO);
				}
				// Section J's heading has no grader/score box and no ConvertGBBig branch, and its
				// count and scores use a different field format.
				if(strNumArr[9]!="0")
				{
					intTmp=intTmp+1;
					labJTitle.Visible=true;
					// The outer test has already excluded an exact "0", so this branch is taken
					// only when the count is "0" padded with whitespace. It then writes fixed zero
					// values.
					if(strNumArr[9].ToString().Trim()=="0")
					{
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labJTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>0 </font>题,每题<font color='#ff0000'>0</font>分),说明:"+strDataInfoArr2[9]+")<br><br>";						
					}
					else
					{
						// Section J's count is the number of '_'-separated parts, and its scores
						// are shown per blank with '_' turned into " /". RubricDist entry "a_b_c"
						// shows 3, and FenDist entry "1_2" shows "1 /2".
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmp)+labJTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+Convert.ToString(strNumArr[9].ToString().Split('_').Length)+"</font>题,每题每空<font color='#ff0000'>"+strDataInfoArr1[9].Replace("_"," /")+"</font>分),说明:"+strDataInfoArr2[9]+")<br><br>";						
					}
					ShowJRubric(strRubricJ);
				}
			}
			else
			{
                // Reached when RubricDist has fewer than two fields, including when no paper row
                // was found. No grid is made visible.
                if (myUserStyle.Value == "Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('没有找到相关数据！')</script>");	
				}
			}
		}

		/// <summary>
		/// Section A (choice options). It builds a WHERE clause matching any ID in the '#' list,
		/// fills a DataSet, binds grid A, then prefixes each item's title with its 1-based position
		/// and appends up to six lettered options to labChooseDataA. Attachment and video names
		/// longer than six characters become links.
		/// </summary>
		private void ShowSRubric(string strRubric)
		{
			DataGridA.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName from RubricInfo ";
			string strWhere="";

			// Split always returns at least one element, so an empty list gives a single condition
			// ID = '' and only rows with that ID are returned.
			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						// The first ID starts the WHERE clause and each further ID adds an OR
						// term, with quotes doubled inside the literal. "12#15" gives where
						// ID='12' or ID='15'.
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			// The adapter's Fill opens the closed connection itself and closes it again
			// afterwards, so no explicit Open is needed here.
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"SRubric");
			DataGridA.DataSource =  objData.Tables["SRubric"].DefaultView;
			DataGridA.DataBind();
			// The default view is not sorted or filtered here, so grid item n lines up with table
			// row n. The loop's intTmp is a local that shadows the section counter field.
			for(int intTmp=0;intTmp<DataGridA.Items.Count;intTmp++)
			{
				i=i+1;
				// Options are '#'-separated in OptionAnswer. Indexes 0 to 5 are read
				// unconditionally, so the value must hold at least six fields, even if some are
				// empty.
				string[] strInfos=objData.Tables["SRubric"].Rows[intTmp]["OptionAnswer"].ToString().Split('#');
				Label labADataTitle=(Label)DataGridA.Items[intTmp].FindControl("labADataTitle");
				Label labAFileName=(Label)DataGridA.Items[intTmp].FindControl("labAFileName");
				Label labAVodFile=(Label)DataGridA.Items[intTmp].FindControl("labAVodFile");
                labADataTitle.Text = i.ToString() + "、" + labADataTitle.Text.ToString();
				Label labChooseDataA=(Label)DataGridA.Items[intTmp].FindControl("labChooseDataA");
	
				// An empty option is skipped. Otherwise the option gets a line break and the
				// letter "A、" unless its trimmed first two characters already read "A " / "a ",
				// "A、" / "a、" or "A." / "a.". For example, "A. red" is kept as is and "red"
				// becomes "A、red". Texts shorter than two characters are always prefixed.
				if(strInfos[0].Trim()!="")
				{
					if(strInfos[0].Trim().Length>=2)
					{
						if(strInfos[0].Trim().Substring(0,2)!="A " && strInfos[0].Trim().Substring(0,2)!="a " && strInfos[0].Trim().Substring(0,2)!="A、" && strInfos[0].Trim().Substring(0,2)!="a、" && strInfos[0].Trim().Substring(0,2)!="A." && strInfos[0].Trim().Substring(0,2)!="a.")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+strInfos[0];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[0];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+strInfos[0];
					}
				}
				if(strInfos[1].Trim()!="")
				{					
					if(strInfos[1].Trim().Length>=2)
					{
						if(strInfos[1].Trim().Substring(0,2)!="B " && strInfos[1].Trim().Substring(0,2)!="b " && strInfos[1].Trim().Substring(0,2)!="B、" && strInfos[1].Trim().Substring(0,2)!="b、" && strInfos[1].Trim().Substring(0,2)!="B." && strInfos[1].Trim().Substring(0,2)!="b.")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+strInfos[1];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[1];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+strInfos[1];
					}
				}
				if(strInfos[2].Trim()!="")
				{					
					if(strInfos[2].Trim().Length>=2)
					{
						if(strInfos[2].Trim().Substring(0,2)!="C " && strInfos[2].Trim().Substring(0,2)!="c " && strInfos[2].Trim().Substring(0,2)!="C、" && strInfos[2].Trim().Substring(0,2)!="c、" && strInfos[2].Trim().Substring(0,2)!="C." && strInfos[2].Trim().Substring(0,2)!="c.")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+strInfos[2];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[2];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+strInfos[2];
					}
				}
				if(strInfos[3].Trim()!="")
				{					
					if(strInfos[3].Trim().Length>=2)
					{
						if(strInfos[3].Trim().Substring(0,2)!="D " && strInfos[3].Trim().Substring(0,2)!="d " && strInfos[3].Trim().Substring(0,2)!="D." && strInfos[3].Trim().Substring(0,2)!="d." && strInfos[3].Trim().Substring(0,2)!="D、" && strInfos[3].Trim().Substring(0,2)!="d、")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+strInfos[3];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[3];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+strInfos[3];
					}
				}
				if(strInfos[4].Trim()!="")
				{
					if(strInfos[4].Trim().Length>=2)
					{
						if(strInfos[4].Trim().Substring(0,2)!="E " && strInfos[4].Trim().Substring(0,2)!="e " && strInfos[4].Trim().Substring(0,2)!="E." && strInfos[4].Trim().Substring(0,2)!="e." && strInfos[4].Trim().Substring(0,2)!="E、" && strInfos[4].Trim().Substring(0,2)!="e、")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+strInfos[4];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[4];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+strInfos[4];
					}
				}
				if(strInfos[5].Trim()!="")
				{
					if(strInfos[5].Trim().Length>=2)
					{
						if(strInfos[5].Trim().Substring(0,2)!="F " && strInfos[5].Trim().Substring(0,2)!="f " && strInfos[5].Trim().Substring(0,2)!="F." && strInfos[5].Trim().Substring(0,2)!="f." && strInfos[5].Trim().Substring(0,2)!="F、" && strInfos[5].Trim().Substring(0,2)!="f、")
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+strInfos[5];
						}
						else
						{
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+strInfos[5];
						}
					}
					else
					{
						labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+strInfos[5];
					}
				}
				// Names of six characters or fewer are left as plain text. Longer names become a
				// link to FrmDownLoad.aspx with the name HTML-encoded in the query.
				if(labAFileName.Text.Length>6)
				{
					labAFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labAFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				// The video name is escaped for a JavaScript string first and for an HTML
				// attribute second, because the browser decodes the attribute before running the
				// onclick script.
				if(labAVodFile.Text.Length>6)
				{
					labAVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labAVodFile.Text))+"')\">在线播放</a>";
				}
			}
			objConn.Close();
			objData.Clear();
		}


		/// <summary>
		/// Section B (multiple-choice options). It binds grid B to the listed questions and lays
		/// out options like ShowSRubric, with its own prefix rules for each option letter.
		/// </summary>
		private void ShowDRubric(string strRubric)
		{
			DataGridB.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"DRubric");
			DataGridB.DataSource =  objData.Tables["DRubric"].DefaultView;
			DataGridB.DataBind();
			for(int intTmp=0;intTmp<DataGridB.Items.Count;intTmp++)
			{
				i=i+1;
				string[] strInfos=objData.Tables["DRubric"].Rows[intTmp]["OptionAnswer"].ToString().Split('#');
				Label labBDataTitle=(Label)DataGridB.Items[intTmp].FindControl("labBDataTitle");
				Label labBVodFile=(Label)DataGridB.Items[intTmp].FindControl("labBVodFile");
				Label labBFileName=(Label)DataGridB.Items[intTmp].FindControl("labBFileName");
                labBDataTitle.Text = i.ToString() + "、" + labBDataTitle.Text.ToString();
				Label labChooseDataB=(Label)DataGridB.Items[intTmp].FindControl("labChooseDataB");
				if(strInfos[0].Trim()!="")
				{
					// Here the prefix check applies only to options longer than two characters, so
					// a two-character option such as "A." still gets an "A、" prefix.
					if(strInfos[0].Trim().Length>2)
					{
						if(strInfos[0].Trim().Substring(0,2)!="A " && strInfos[0].Trim().Substring(0,2)!="a " && strInfos[0].Trim().Substring(0,2)!="A、" && strInfos[0].Trim().Substring(0,2)!="a、" && strInfos[0].Trim().Substring(0,2)!="A." && strInfos[0].Trim().Substring(0,2)!="a.")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>A、"+strInfos[0];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[0];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>A、"+strInfos[0];
					}
				}
				if(strInfos[1].Trim()!="")
				{					
					if(strInfos[1].Trim().Length>2)
					{
						if(strInfos[1].Trim().Substring(0,2)!="B " && strInfos[1].Trim().Substring(0,2)!="b " && strInfos[1].Trim().Substring(0,2)!="B、" && strInfos[1].Trim().Substring(0,2)!="b、" && strInfos[1].Trim().Substring(0,2)!="B." && strInfos[1].Trim().Substring(0,2)!="b.")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>B、"+strInfos[1];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[1];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>B、"+strInfos[1];
					}
				}
				if(strInfos[2].Trim()!="")
				{					
					if(strInfos[2].Trim().Length>2)
					{
						if(strInfos[2].Trim().Substring(0,1)!="C" || strInfos[2].Trim().Substring(0,1)!="c")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>C、"+strInfos[2];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[2];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>C、"+strInfos[2];
					}
				}
				if(strInfos[3].Trim()!="")
				{					
					if(strInfos[3].Trim().Length>2)
					{
						if(strInfos[3].Trim().Substring(0,1)!="D" || strInfos[3].Trim().Substring(0,1)!="d")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>D、"+strInfos[3];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[3];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>D、"+strInfos[3];
					}
				}
				if(strInfos[4].Trim()!="")
				{
					if(strInfos[4].Trim().Length>2)
					{
						if(strInfos[4].Trim().Substring(0,1)!="E" || strInfos[4].Trim().Substring(0,1)!="e")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>E、"+strInfos[4];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[4];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>E、"+strInfos[4];
					}
				}
				if(strInfos[5].Trim()!="")
				{
					if(strInfos[5].Trim().Length>2)
					{
						if(strInfos[5].Trim().Substring(0,1)!="F" || strInfos[5].Trim().Substring(0,1)!="f")
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>F、"+strInfos[5];
						}
						else
						{
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+strInfos[5];
						}
					}
					else
					{
						labChooseDataB.Text=labChooseDataB.Text+"<br>F、"+strInfos[5];
					}
				}
				// Attachment and video links follow the same six-character threshold and encoding
				// as in ShowSRubric.
				if(labBFileName.Text.Length>6)
				{
					labBFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labBFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labBVodFile.Text.Length>6)
				{
					labBVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labBVodFile.Text))+"')\">在线播放</a>";
				}
			}
			objConn.Close();
			objData.Clear();
		}

		/// <summary>
		/// Section C. It binds grid C to the listed questions, numbers each title and gives every
		/// item the same fixed two-line choice text instead of reading OptionAnswer.
		/// </summary>
		private void ShowBRubric(string strRubric)
		{
			DataGridC.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"BRubric");
			DataGridC.DataSource =  objData.Tables["BRubric"].DefaultView;
			DataGridC.DataBind();
			for(int intTmp=0;intTmp<DataGridC.Items.Count;intTmp++)
			{
				i=i+1;
				Label labCDataTitle=(Label)DataGridC.Items[intTmp].FindControl("labCDataTitle");
				labCDataTitle.Text=i.ToString()+"、"+labCDataTitle.Text.ToString();
				Label labCFileName=(Label)DataGridC.Items[intTmp].FindControl("labCFileName");
				Label labCVodFile=(Label)DataGridC.Items[intTmp].FindControl("labCVodFile");
				// Attachment and video labels become links only when their text is longer than six
				// characters.
				if(labCFileName.Text.Length>6)
				{
					labCFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labCFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labCVodFile.Text.Length>6)
				{
					labCVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labCVodFile.Text))+"')\">在线播放</a>";
				}
				Label labChooseDataC=(Label)DataGridC.Items[intTmp].FindControl("labChooseDataC");
                // The fixed text starts with a line break, so the two choices appear under the
                // title.
                labChooseDataC.Text = "<br>正确<br>错误";

			}
			objConn.Close();
			objData.Clear();
		}

		/// <summary>
		/// Section D (fill-in-the-blank). It binds grid D and, for each item, counts the blanks in
		/// the title to draw that many answer lines beneath it.
		/// </summary>
		private void ShowFRubric(string strRubric)
		{
			DataGridD.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"FRubric");
			DataGridD.DataSource =  objData.Tables["FRubric"].DefaultView;
			DataGridD.DataBind();
            for (int intTmp = 0; intTmp < DataGridD.Items.Count; intTmp++)
            {
                string[] strInfos1;
			    i=i+1;
				Label labDDataTitle=(Label)DataGridD.Items[intTmp].FindControl("labDDataTitle");
			    Label labChooseDataD=(Label)DataGridD.Items[intTmp].FindControl("labChooseDataD");
				Label labDFileName=(Label)DataGridD.Items[intTmp].FindControl("labDFileName");
				Label labDVodFile=(Label)DataGridD.Items[intTmp].FindControl("labDVodFile");

                // Each run of three underscores becomes a single full-width '＃' so that a
                // single-character Split can count blanks. The part count minus one is the number
                // of blanks. "a___b___c" splits into 3 parts and gets two answer lines. A
                // six-underscore run counts as two blanks.
                string strDis = labDDataTitle.Text.ToString();
                strDis = strDis.Replace("___", "＃");
				strInfos1=strDis.Split('＃');
				// Titles with more than six blanks (eight or more parts) match no case, so
				// labChooseDataD keeps its bound text. A title without blanks gets an empty answer
				// area.
				switch(strInfos1.Length)
				{
					case 0:
						break;
					case 1:
						labChooseDataD.Text="";
						break;
					case 2:
						labChooseDataD.Text="___________";
						break;
					case 3:
						labChooseDataD.Text="___________、___________";
						break;
					case 4:
						labChooseDataD.Text="___________、___________、___________";
						break;
					case 5:
						labChooseDataD.Text="___________、___________、___________、___________";
						break;
					case 6:
						labChooseDataD.Text="___________、___________、___________、___________、___________";
						break;
					case 7:
						labChooseDataD.Text="___________、___________、___________、___________、___________、___________";
						break;
				}
                // Numbering is added only after the blank count, so the number prefix cannot
                // affect the split.
                labDDataTitle.Text = i.ToString() + "、" + labDDataTitle.Text.ToString();
				if(labDFileName.Text.Length>6)
				{
					labDFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labDFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labDVodFile.Text.Length>6)
				{
					labDVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labDVodFile.Text))+"')\">在线播放</a>";
				}
			}
			objConn.Close();
			objData.Clear();
		}

		/// <summary>
		/// Section E. It binds grid E, numbers each title, links attachment and video names longer
		/// than six characters, and gives every item a fixed "答：" label followed by ten line breaks
		/// as writing space.
		/// </summary>
		private void ShowARubric(string strRubric)
		{
			DataGridE.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"ARubric");
			DataGridE.DataSource =  objData.Tables["ARubric"].DefaultView;
			DataGridE.DataBind();
			for(int intTmp=0;intTmp<DataGridE.Items.Count;intTmp++)
			{
				i=i+1;
				Label labEDataTitle=(Label)DataGridE.Items[intTmp].FindControl("labEDataTitle");
				labEDataTitle.Text=i.ToString()+"、"+labEDataTitle.Text.ToString();
				Label labEFileName=(Label)DataGridE.Items[intTmp].FindControl("labEFileName");
				Label labEVodFile=(Label)DataGridE.Items[intTmp].FindControl("labEVodFile");
				if(labEFileName.Text.Length>6)
				{
					labEFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labEFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labEVodFile.Text.Length>6)
				{
					labEVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labEVodFile.Text))+"')\">在线播放</a>";
				}
				Label labChooseDataE=(Label)DataGridE.Items[intTmp].FindControl("labChooseDataE");
                labChooseDataE.Text = "答：<br><br><br><br><br><br><br><br><br><br>";
			}
			objConn.Close();
			objData.Clear();
		}
		

		/// <summary>
		/// Section F. It uses the same layout as ShowARubric on grid F, but the fixed writing space
		/// is headed "正文：".
		/// </summary>
		private void ShowCRubric(string strRubric)
		{
			DataGridF.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"CRubric");
			DataGridF.DataSource =  objData.Tables["CRubric"].DefaultView;
			DataGridF.DataBind();
			for(int intTmp=0;intTmp<DataGridF.Items.Count;intTmp++)
			{
				i=i+1;
				Label labFDataTitle=(Label)DataGridF.Items[intTmp].FindControl("labFDataTitle");
				labFDataTitle.Text=i.ToString()+"、"+labFDataTitle.Text.ToString();
				Label labFFileName=(Label)DataGridF.Items[intTmp].FindControl("labFFileName");
				Label labFVodFile=(Label)DataGridF.Items[intTmp].FindControl("labFVodFile");
				if(labFFileName.Text.Length>6)
				{
					labFFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labFFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labFVodFile.Text.Length>6)
				{
					labFVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labFVodFile.Text))+"')\">在线播放</a>";
				}
				Label labChooseDataF=(Label)DataGridF.Items[intTmp].FindControl("labChooseDataF");
                labChooseDataF.Text = "正文：<br><br><br><br><br><br><br><br><br><br>";
			}
			objConn.Close();
			objData.Clear();
		}		

		/// <summary>
		/// Section G. It uses the same layout as ShowARubric on grid G, with the "答：" writing
		/// space.
		/// </summary>
		private void ShowTRubric(string strRubric)
		{
			DataGridG.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"TRubric");
			DataGridG.DataSource =  objData.Tables["TRubric"].DefaultView;
			DataGridG.DataBind();
			for(int intTmp=0;intTmp<DataGridG.Items.Count;intTmp++)
			{
				i=i+1;
				Label labGDataTitle=(Label)DataGridG.Items[intTmp].FindControl("labGDataTitle");
				labGDataTitle.Text=i.ToString()+"、"+labGDataTitle.Text.ToString();
				Label labGFileName=(Label)DataGridG.Items[intTmp].FindControl("labGFileName");
				Label labGVodFile=(Label)DataGridG.Items[intTmp].FindControl("labGVodFile");
				if(labGFileName.Text.Length>6)
				{
					labGFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labGFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labGVodFile.Text.Length>6)
				{
					labGVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labGVodFile.Text))+"')\">在线播放</a>";
				}
				Label labChooseDataG=(Label)DataGridG.Items[intTmp].FindControl("labChooseDataG");
                labChooseDataG.Text = "答：<br><br><br><br><br><br><br><br><br><br>";
			}
			objConn.Close();
			objData.Clear();
		}
		
		/// <summary>
		/// Section H. It uses the same layout as ShowARubric on grid H, with the "答：" writing
		/// space.
		/// </summary>
		private void ShowANRubric(string strRubric)
		{
			DataGridH.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"ANRubric");
			DataGridH.DataSource =  objData.Tables["ANRubric"].DefaultView;
			DataGridH.DataBind();
			for(int intTmp=0;intTmp<DataGridH.Items.Count;intTmp++)
			{
				i=i+1;
				Label labHDataTitle=(Label)DataGridH.Items[intTmp].FindControl("labHDataTitle");
				labHDataTitle.Text=i.ToString()+"、"+labHDataTitle.Text.ToString();
				Label labHFileName=(Label)DataGridH.Items[intTmp].FindControl("labHFileName");
				Label labHVodFile=(Label)DataGridH.Items[intTmp].FindControl("labHVodFile");
				if(labHFileName.Text.Length>6)
				{
					labHFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labHFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labHVodFile.Text.Length>6)
				{
					labHVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labHVodFile.Text))+"')\">在线播放</a>";
				}
				Label labChooseDataH=(Label)DataGridH.Items[intTmp].FindControl("labChooseDataH");
                labChooseDataH.Text = "答：<br><br><br><br><br><br><br><br><br><br>";
			}
			objConn.Close();
			objData.Clear();
		}


		/// <summary>
		/// Section I, on the grid named DatagridI. It numbers each title and turns three labels
		/// into links: labIAnswer and labIFileName go to the download page, and labIVodFile goes to
		/// the ShowVodInfo player. No fixed answer space is added.
		/// </summary>
		private void ShowORubric(string strRubric)
		{
			DatagridI.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"IRubric");
			DatagridI.DataSource =  objData.Tables["IRubric"].DefaultView;
			DatagridI.DataBind();
			for(int intTmp=0;intTmp<DatagridI.Items.Count;intTmp++)
			{
				i=i+1;
				Label labIDataTitle=(Label)DatagridI.Items[intTmp].FindControl("labIDataTitle");
				labIDataTitle.Text=i.ToString()+"、"+labIDataTitle.Text.ToString();
				Label labIFileName=(Label)DatagridI.Items[intTmp].FindControl("labIFileName");
				Label labIVodFile=(Label)DatagridI.Items[intTmp].FindControl("labIVodFile");
				// labIAnswer follows the same six-character rule as the attachment label but is
				// linked with its own caption.
				Label labIAnswer=(Label)DatagridI.Items[intTmp].FindControl("labIAnswer");
				if(labIAnswer.Text.Length>6)
				{
					labIAnswer.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labIAnswer.Text)+"' target='_blank'>下载原题</a>";
				}				
				if(labIFileName.Text.Length>6)
				{
					labIFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labIFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labIVodFile.Text.Length>6)
				{
					labIVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labIVodFile.Text))+"')\">在线播放</a>";
				}
			}
			objConn.Close();
			objData.Clear();
		}
		
		/// <summary>
		/// Section J. It binds grid J, numbers each title, links attachment and video names longer
		/// than six characters, and fills labJAnswer with twelve line breaks as blank answer space.
		/// </summary>
		private void ShowJRubric(string strRubric)
		{
			DataGridJ.Visible=true;
			int i=0;
		
			string strDSN="";
			string strRead="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName  from RubricInfo ";
			string strWhere="";

			string[] strArr=strRubric.Split('#');;
			if(strArr.Length>0)
			{
				for(int j=0;j<strArr.Length;j++)
				{
					if(strWhere.Length<=0)
					{
						strWhere=" where ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
					else
					{
						strWhere=strWhere+" or ID='"+strArr[j].ToString().Replace("'","''")+"'";
					}
				}
			}

			strDSN=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strDSN);
			
			SqlDataAdapter objAdapter=new SqlDataAdapter(strRead+strWhere,objConn);
			DataSet objData=new DataSet();
			objAdapter.Fill(objData,"JRubric");
			DataGridJ.DataSource =  objData.Tables["JRubric"].DefaultView;
			DataGridJ.DataBind();
			for(int intTmp=0;intTmp<DataGridJ.Items.Count;intTmp++)
			{
				i=i+1;
				Label labJDataTitle=(Label)DataGridJ.Items[intTmp].FindControl("labJDataTitle");
				labJDataTitle.Text=i.ToString()+"、"+labJDataTitle.Text.ToString();
				Label labJFileName=(Label)DataGridJ.Items[intTmp].FindControl("labJFileName");
				Label labJVodFile=(Label)DataGridJ.Items[intTmp].FindControl("labJVodFile");
				if(labJFileName.Text.Length>6)
				{
					labJFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labJFileName.Text)+"' target='_blank'>查看附件</a>";
				}
				if(labJVodFile.Text.Length>6)
				{
					labJVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labJVodFile.Text))+"')\">在线播放</a>";
				}
				Label labJAnswer=(Label)DataGridJ.Items[intTmp].FindControl("labJAnswer");
                labJAnswer.Text = "<br><br><br><br><br><br><br><br><br><br><br><br>";
			}
			objConn.Close();
			objData.Clear();
		}

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load is attached to the
        /// Load event before the page lifecycle raises it.
        /// </summary>
        override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Page_Load runs only because it is attached here. The page is not set up to bind it
		/// automatically by name.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
