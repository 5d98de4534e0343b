/*
 * Shows one learner's questions of one type for one subject and topic so each can be marked for
 * repeated practice, and saves those marks to the learner's StudyHistory row. On the first request
 * Page_Load checks the login cookie and the licence, ShowPaperInfo binds the grid for RubricType
 * with the IDs from WriteY and WriteN, and the stored ID lists are loaded into labWriteY and
 * labWriteN. On postback the matching GetXDataFen rebuilds strUserWriteY and strUserWriteN from
 * the radio choices, and Page_Load splices them into the stored lists before an UPDATE.
 */
namespace RalvoRa.LineStudyExam
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

	/// <summary>
	/// FrmSetNextTask 的摘要说明。
	/// </summary>
	public class FrmSetNextTask : System.Web.UI.Page
	{
		
		#region 普通变量申明

		/// <summary>
		/// Login cookies read in Page_Load; only ExamUserCode is tested for presence, and the other
		/// four are URL-decoded without a null test, so they are expected whenever ExamUserCode is
		/// set.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;//用户类型(管理员:M,学员:U,教师:A)
		PublicFun objFun=new PublicFun();//公共函数类
		/// <summary>
		/// Comma-terminated ID lists built by a GetXDataFen method on postback, e.g. "3,17,"; they
		/// replace strWriteY/strWriteN inside the stored lists.
		/// </summary>
		private string strUserWriteN="";
		private string strUserWriteY="";
		/// <summary>
		/// Parsed from the SubjectID request value and placed unquoted in every StudyHistory WHERE
		/// clause.
		/// </summary>
		private int intSubjectID=0;
		string strLoreName="";
		/// <summary>
		/// One letter A to H choosing which grid, display method and StudyHistory column pair are
		/// used; compared after Trim.
		/// </summary>
		string strRubricType="";
		/// <summary>
		/// Comma-terminated ID lists taken from the request; an empty value is turned into a single
		/// space in Page_Load.
		/// </summary>
		string strWriteN="";
		string strWriteY="";
		string strSubjectName="";
 
		#endregion
		
		#region Web 窗体设计器生成的代码
		
		#region 页面定义
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labATitle;
		protected System.Web.UI.WebControls.Label labAFen;
		protected System.Web.UI.WebControls.DataGrid DataGridA;
		protected System.Web.UI.WebControls.Label labBTitle;
		protected System.Web.UI.WebControls.Label labBFen;
		protected System.Web.UI.WebControls.DataGrid DataGridB;
		protected System.Web.UI.WebControls.Label labWriteBY;
		protected System.Web.UI.WebControls.Label labCTitle;
		protected System.Web.UI.WebControls.Label labCFen;
		protected System.Web.UI.WebControls.DataGrid DataGridC;
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		/// <summary>
		/// Posted back from the page; the value "EndExam" makes the postback branch send the
		/// browser to TaskInfoList.aspx after saving.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;
		#endregion

		# region 选中的机选题
		/// <summary>
		/// Hold the StudyHistory ID lists for the chosen type, read on the first request; the
		/// postback UPDATE rewrites them by text replacement, so it relies on their text surviving
		/// the postback.
		/// </summary>
		protected System.Web.UI.WebControls.Label labWriteN;
		protected System.Web.UI.WebControls.Label labWriteY;		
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
		#endregion
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so Page_Load is attached before the base class raises
			// its init-time events.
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

		#region 页面Load函数
		/// <summary>
		/// Entry point for both request kinds: the first GET renders questions and loads stored
		/// lists, a postback collects marks and writes them back.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//读cookies变量
			myUserCode = new HttpCookie("ExamUserCode");
			// Request.Cookies returns null for a missing cookie, replacing the object built on the
			// line before; the null case is handled by the test below.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];   
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];   
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];   
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];   
			// No user code means no login: the script sends the top window to Index.htm and
			// Response.End stops the rest of the page.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are stored URL-encoded, so each is decoded once here before use in
				// queries.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value.ToString());
				myUserName.Value=Server.UrlDecode(myUserName.Value.ToString());
				myDeptID.Value=Server.UrlDecode(myDeptID.Value.ToString());
				myUserSex.Value=Server.UrlDecode(myUserSex.Value.ToString());
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value.ToString());
				// Request[...] searches query string, form, cookies and server variables;
				// Convert.ToInt32 throws if SubjectID is not numeric.
				intSubjectID=Convert.ToInt32(Request["SubjectID"].ToString());
				strLoreName=Server.UrlDecode(Request["LoreName"].ToString());
				strRubricType=Request["RubricType"].ToString();
				strSubjectName=Server.UrlDecode(Request["SubjectName"].ToString());
				strWriteY=Request["WriteY"].ToString();
				strWriteN=Request["WriteN"].ToString();
				// String.Replace throws on an empty search string, and the postback UPDATE calls
				// labWriteY.Text.Replace(strWriteY, ...), so an empty list becomes " ". Example:
				// WriteY empty and stored RubricYS empty gives labWriteY " ", and " ".Replace(" ",
				// "3,") saves "3,".
				if(strWriteY=="")
					strWriteY=" ";
				if(strWriteN=="")
					strWriteN=" ";
				// Grid setup and history lookup run only on the first request; on postback the
				// grids and labels come back from view state and only the save path runs.
				if (!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")//网络版无限制
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						// Returning here leaves every grid unbound and the stored lists unread, so
						// the page shows only the alert.
						return;
					}
					
					// Subject and topic names come from the request, so they are HTML-encoded
					// before being put into the heading.
					labExamName.Text="设置〖"+Server.HtmlEncode(strSubjectName)+"("+Server.HtmlEncode(strLoreName)+")〗重复练习试题";
					// Must run before the history reads below; on bad ID lists it writes an alert
					// and redirect script, but Page_Load still goes on to read the history.
					ShowPaperInfo();
					// Each letter reads its own column pair for the same user, subject and topic;
					// A uses RubricYS/RubricNS, and the postback UPDATE for grid A writes the same
					// pair.
					if(strRubricType.Trim()=="A")
					{
						// GetValues runs the query and returns the named column; string values are
						// quoted through SqlText, the subject ID is an int.
						labWriteY.Text=objFun.GetValues("select RubricYS from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYS");
						labWriteN.Text=objFun.GetValues("select RubricNS from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNS");
					}
					if(strRubricType.Trim()=="B")
					{
						labWriteY.Text=objFun.GetValues("select RubricYD from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYD");
						labWriteN.Text=objFun.GetValues("select RubricND from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricND");
					}
					if(strRubricType.Trim()=="C")
					{
						labWriteY.Text=objFun.GetValues("select RubricYB from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYB");
						labWriteN.Text=objFun.GetValues("select RubricNB from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNB");
					}
					if(strRubricType.Trim()=="D")
					{
						labWriteY.Text=objFun.GetValues("select RubricYF from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYF");
						labWriteN.Text=objFun.GetValues("select RubricNF from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNF");
					}
					if(strRubricType.Trim()=="E")
					{
						labWriteY.Text=objFun.GetValues("select RubricYA from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYA");
						labWriteN.Text=objFun.GetValues("select RubricNA from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNA");
					}
					if(strRubricType.Trim()=="F")
					{
						labWriteY.Text=objFun.GetValues("select RubricYC from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYC");
						labWriteN.Text=objFun.GetValues("select RubricNC from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNC");
					}
					// G maps to RubricYT/RubricNT and H to RubricYAN/RubricNAN; the postback
					// branch uses the same mapping for DataGridG and DataGridH.
					if(strRubricType.Trim()=="G")
					{
						labWriteY.Text=objFun.GetValues("select RubricYT from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYT");
						labWriteN.Text=objFun.GetValues("select RubricNT from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNT");
					}
					if(strRubricType.Trim()=="H")
					{
						labWriteY.Text=objFun.GetValues("select RubricYAN from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricYAN");
						labWriteN.Text=objFun.GetValues("select RubricNAN from StudyHistory where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'","RubricNAN");
					}
					// A blank label is set to " " so the later Replace on postback has text to
					// work on, as in the empty-history case traced above.
					if(labWriteY.Text=="")
						labWriteY.Text=" ";
					if(labWriteN.Text=="")
						labWriteN.Text=" ";
					
				}
				else
				{
					// Any exception from collecting marks or from the UPDATEs is swallowed here,
					// and the EndExam redirect below still runs.
					try
					{
						// Visible flags restored from view state show which grid ShowPaperInfo
						// bound on the first request; each block pairs one grid with its column
						// pair.
						if(DataGridA.Visible==true)
						{
							// Fills strUserWriteY/strUserWriteN, which the UPDATE below reads, so
							// it must run first.
							GetADataFen();
							// Swaps the request's list for the new one inside the stored list.
							// Example: stored RubricYS "1,2,3,", WriteY "1,2,", new list "1,"
							// gives "1,3,"; item 3, not on this page, is kept.
							objFun.ExecuteSql("update StudyHistory set RubricYS='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNS='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid B into RubricYD/RubricND.
						if(DataGridB.Visible==true)
						{
							GetBDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYD='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricND='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid C into RubricYB/RubricNB.
						if(DataGridC.Visible==true)
						{
							GetCDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYB='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNB='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid D into RubricYF/RubricNF.
						if(DataGridD.Visible==true)
						{
							GetDDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYF='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNF='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid E into RubricYA/RubricNA.
						if(DataGridE.Visible==true)
						{
							GetEDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYA='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNA='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid F into RubricYC/RubricNC.
						if(DataGridF.Visible==true)
						{
							GetFDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYC='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNC='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
						// Same save for grid G into RubricYT/RubricNT.
						if(DataGridG.Visible==true)
						{
							GetGDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYT='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNT='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");
						}
						// Same save for grid H into RubricYAN/RubricNAN.
						if(DataGridH.Visible==true)
						{
							GetHDataFen();
							objFun.ExecuteSql("update StudyHistory set RubricYAN='"+SqlText(labWriteY.Text.Replace(strWriteY,strUserWriteY))+"',RubricNAN='"+SqlText(labWriteN.Text.Replace(strWriteN,strUserWriteN))+"' where UserCode='"+SqlText(myUserCode.Value)+"' and SubjectID="+intSubjectID+" and LoreName='"+SqlText(strLoreName)+"'");

						}
					}
					catch{}
					// Runs after the save whether it succeeded or not, so the list page opens only
					// once the UPDATE has been attempted.
					if(txtHideComm.Value.Trim()=="EndExam")
						Response.Write("<script>window.location.href='TaskInfoList.aspx';</script>");

				}
			}
		}
		#endregion

		#region SQL文本转义
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL string literal; null
		/// becomes an empty string. Example: O'Neil becomes O''Neil.
		/// </summary>
		private string SqlText(string strValue)
		{
			if(strValue==null)
				return "";
			return strValue.Replace("'","''");
		}
		#endregion

		#region 检查试题编号列表
		/// <summary>
		/// Accepts only digits and commas, so the combined ID list can be pasted into an IN (...)
		/// clause. Returns true for an empty string; the caller tests for empty first.
		/// </summary>
		private bool IsIdList(string strValue)
		{
			foreach(char c in strValue)
			{
				if((c<'0' || c>'9') && c!=',')
					return false;
			}
			return true;
		}
		#endregion

		#region 显示题型
		/// <summary>
		/// Fills the eight type-title labels from SysParmInfo rows, matching by row position, not
		/// by ParmValue, and falls back to built-in names for any title left blank.
		/// </summary>
		private void LoadRubricTypeInfo()
		{
			int i=0;
			// Rows with ParmValue 'I' are left out; ordering by ParmValue makes the first row
			// label A, the second label B, and so on.
			string sql="select ParmName from SysParmInfo where ParmMemo='RubricType' and ParmValue<>'I' order by ParmValue";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(sql,myConn);
			// CloseConnection closes myConn when the reader is closed; the later explicit Close
			// and Dispose are then harmless repeats.
			SqlDataReader dr= myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(dr.Read())   
			{  
				// The counter i picks the label; rows past the eighth fall through the switch and
				// are ignored.
				switch(i)
				{
					case 0:
						labATitle.Text=dr["ParmName"].ToString();
						break;
					case 1:
						labBTitle.Text=dr["ParmName"].ToString();
						break;
					case 2:
						labCTitle.Text=dr["ParmName"].ToString();
						break;
					case 3:
						labDTitle.Text=dr["ParmName"].ToString();
						break;
					case 4:
						labETitle.Text=dr["ParmName"].ToString();
						break;
					case 5:
						labFTitle.Text=dr["ParmName"].ToString();
						break;
					case 6:
						labGTitle.Text=dr["ParmName"].ToString();
						break;
					case 7:
						labHTitle.Text=dr["ParmName"].ToString();
						break;
				}
				i++;
			}  
			// A type with no configured row (fewer than eight rows) keeps a blank title and is
			// given its default name here.
			if(labATitle.Text.Trim()=="")
				labATitle.Text="单选题";
			if(labBTitle.Text.Trim()=="")
				labBTitle.Text="多选题";
			if(labCTitle.Text.Trim()=="")
				labCTitle.Text="判断题";
			if(labDTitle.Text.Trim()=="")
				labDTitle.Text="填空题";
			if(labETitle.Text.Trim()=="")
				labETitle.Text="简答题";
			if(labFTitle.Text.Trim()=="")
				labFTitle.Text="作文题";
			if(labGTitle.Text.Trim()=="")
				labGTitle.Text="论述题";
			if(labHTitle.Text.Trim()=="")
				labHTitle.Text="分析题";
			dr.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
		
		}
		
		# endregion
			
		#region 显示试卷
		/// <summary>
		/// Builds the SQL ID list from WriteY and WriteN and shows only the grid for strRubricType;
		/// other grids keep their markup visibility.
		/// </summary>
		private void ShowPaperInfo()
		{
			LoadRubricTypeInfo();
			string strRubric=strWriteY.Replace(" ","")+strWriteN.Replace(" ","");
			// Empty or non-numeric input goes to the error branch, so only digits and commas reach
			// the IN clause.
			if(strRubric.Trim()!="" && IsIdList(strRubric))
			{
				// Drops the trailing comma, e.g. "3,7,12," becomes "3,7,12" for IN (3,7,12).
				strRubric=strRubric.Substring(0,strRubric.Length-1);
				// Only one letter can match; each branch wraps the title in HTML numbered "一、"
				// since one section is shown, then binds that type's grid.
				if(strRubricType.Trim()=="A")
				{
					labATitle.Visible=true;
					labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labATitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择一项正确的答案)<br><br>";
					ShowSRubric(strRubric);
				}
				if(strRubricType.Trim()=="B")
				{
					labBTitle.Visible=true;
					labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labBTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择多项正确的答案)<br><br>";
					ShowDRubric(strRubric);
				}
				if(strRubricType.Trim()=="C")
				{
					labCTitle.Visible=true;
					labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labCTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:选择一项正确的答案)<br><br>";
					ShowBRubric(strRubric);
				}
				if(strRubricType.Trim()=="D")
				{
					labDTitle.Visible=true;
					labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labDTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:每答对一空都可得分)<br><br>";
					ShowFRubric(strRubric);
				}
				if(strRubricType.Trim()=="E")
				{
					labETitle.Visible=true;
					labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labETitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
					ShowARubric(strRubric);
				}
				if(strRubricType.Trim()=="F")
				{
					labFTitle.Visible=true;
					labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labFTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
					ShowCRubric(strRubric);
				}
				if(strRubricType.Trim()=="G")
				{
					labGTitle.Visible=true;
					labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labGTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
					ShowTRubric(strRubric);
				}
				if(strRubricType.Trim()=="H")
				{
					labHTitle.Visible=true;
					labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、"+labHTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(说明:回答主题正确均可得分)<br><br>";
					ShowANRubric(strRubric);
				}
			}
			else
			{
				// Bad parameters: an alert, then a script that moves to TaskInfoList.aspx after
				// 500 ms so the alert can show first.
				Response.Write("<script>alert('对不起,参数不正确！')</script>");
				this.Page.Response.Write("<script>setTimeout(function(){window.location='TaskInfoList.aspx'},500)</script>");

				return;
			}
		}
		#endregion

		#region 显示单选题
		/// <summary>
		/// Binds single-choice questions into DataGridA, preselects each row's RBLSetS from WriteY,
		/// and fills each row's RBLAData with lettered options A to F from OptionAnswer.
		/// </summary>
		private void ShowSRubric(string strRubric)
		{
			DataGridA.Visible=true;
			int i=0;
			// strRubric has passed IsIdList, so only digits and commas reach this IN list; rows
			// come back in ID order.
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+") order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			// Fill opens and closes the connection itself, so myConn is never opened here.
			objCommand.Fill(objDataSet,"SRubric");
			DataGridA.DataSource = objDataSet.Tables["SRubric"].DefaultView;
			DataGridA.DataBind();

			// Grid item j is read with table row j, which holds because the grid binds the table's
			// default view in the same order.
			for(int j=0;j<DataGridA.Items.Count;j++)
			{
				string strOptionAnswer=objDataSet.Tables["SRubric"].Rows[j]["OptionAnswer"].ToString();
				// OptionAnswer holds the option texts joined by '#'; indexes 0 to 5 are read
				// below, so six parts (five '#') are expected.
				string[] strAnyAnswer=strOptionAnswer.Split('#');
				Label labAID=(Label)DataGridA.Items[j].FindControl("labAID");
				RadioButtonList RBLSetS=(RadioButtonList)DataGridA.Items[j].FindControl("RBLSetS");
				Image OKAnswer=(Image)DataGridA.Items[j].FindControl("ImgOKAnswerS");//显示正确答案
				OKAnswer.Visible=true;
				RBLSetS.SelectedIndex=-1;
				// Membership test on whole IDs: WriteY "3,17," becomes ",3,17,", and ID 7 searches
				// ",7," and misses while 17 finds ",17,". A leading comma is added, the trailing
				// one comes from the list.
				if((","+strWriteY.Replace(" ","")).IndexOf(","+labAID.Text.Trim()+",")>-1)
				{
					OKAnswer.ImageUrl="../image/WriteY.gif";
					// In-list questions get index 1 and the WriteY image, others index 0 and
					// WriteN; GetADataFen reads this list back on postback.
					RBLSetS.SelectedIndex=1;
				}
				else
				{
					OKAnswer.ImageUrl="../image/WriteN.gif";
					RBLSetS.SelectedIndex=0;
				}
				Label labADataTitle=(Label)DataGridA.Items[j].FindControl("labADataTitle");
				Label labADataFile=(Label)DataGridA.Items[j].FindControl("labAFileName");
				Label labADataVod=(Label)DataGridA.Items[j].FindControl("labAVodFile");
				RadioButtonList RBLAData=(RadioButtonList)DataGridA.Items[j].FindControl("RBLAData");
				// Display numbering starts at 1 in grid order, e.g. the third row's title becomes
				// "3、" plus its text.
				i=i+1;
				labADataTitle.Text=i.ToString()+"、"+labADataTitle.Text.ToString();
				// Blank options are skipped; the check is on the trimmed text but the prefix goes
				// on the untrimmed text.
				if(strAnyAnswer[0].Trim()!="")
				{
					// Texts of two or more characters get "A、" unless they already start with A or
					// a followed by a space, "、" or "."; shorter texts always get it. Example:
					// "Paris" becomes "A、Paris", "A. Paris" is kept.
					if(strAnyAnswer[0].Trim().Length>=2)
					{
						if(strAnyAnswer[0].Trim().Substring(0,2)!="A "&&strAnyAnswer[0].Trim().Substring(0,2)!="a "
							&&strAnyAnswer[0].Trim().Substring(0,2)!="A、"&&strAnyAnswer[0].Trim().Substring(0,2)!="a、"
							&&strAnyAnswer[0].Trim().Substring(0,2)!="A."&&strAnyAnswer[0].Trim().Substring(0,2)!="a.")
							strAnyAnswer[0]="A、"+strAnyAnswer[0];
					}
					else
						strAnyAnswer[0]="A、"+strAnyAnswer[0];
					
					// The item value is the bare letter, apart from the shown text.
					ListItem list0=new ListItem(strAnyAnswer[0],"A");
					RBLAData.Items.Insert(0,list0);
				}
				if(strAnyAnswer[1].Trim()!="")
				{
					if(strAnyAnswer[1].Trim().Length>=2)
					{
						if(strAnyAnswer[1].Trim().Substring(0,2)!="B "&&strAnyAnswer[1].Trim().Substring(0,2)!="b "
							&&strAnyAnswer[1].Trim().Substring(0,2)!="B、"&&strAnyAnswer[1].Trim().Substring(0,2)!="b、"
							&&strAnyAnswer[1].Trim().Substring(0,2)!="B."&&strAnyAnswer[1].Trim().Substring(0,2)!="b.")
							strAnyAnswer[1]="B、"+strAnyAnswer[1];
					}
					else
						strAnyAnswer[1]="B、"+strAnyAnswer[1];
					ListItem list1=new ListItem(strAnyAnswer[1],"B");
					// Inserting at a fixed position k relies on every earlier option being present
					// so the list already holds k items.
					RBLAData.Items.Insert(1,list1);
				}
				if(strAnyAnswer[2].Trim()!="")
				{
					if(strAnyAnswer[2].Trim().Length>=2)
					{
						if(strAnyAnswer[2].Trim().Substring(0,2)!="C "&&strAnyAnswer[2].Trim().Substring(0,2)!="c "
							&&strAnyAnswer[2].Trim().Substring(0,2)!="C、"&&strAnyAnswer[2].Trim().Substring(0,2)!="c、"
							&&strAnyAnswer[2].Trim().Substring(0,2)!="C."&&strAnyAnswer[2].Trim().Substring(0,2)!="c.")
							strAnyAnswer[2]="C、"+strAnyAnswer[2];
					}
					else
						strAnyAnswer[2]="C、"+strAnyAnswer[2];
					ListItem list2=new ListItem(strAnyAnswer[2],"C");
					RBLAData.Items.Insert(2,list2);
				}
				if(strAnyAnswer[3].Trim()!="")
				{
					if(strAnyAnswer[3].Trim().Length>=2)
					{
						if(strAnyAnswer[3].Trim().Substring(0,2)!="D "&&strAnyAnswer[3].Trim().Substring(0,2)!="d "
							&&strAnyAnswer[3].Trim().Substring(0,2)!="D."&&strAnyAnswer[3].Trim().Substring(0,2)!="d."
							&&strAnyAnswer[3].Trim().Substring(0,2)!="D、"&&strAnyAnswer[3].Trim().Substring(0,2)!="d、")
							strAnyAnswer[3]="D、"+strAnyAnswer[3];
					}
					else
						strAnyAnswer[3]="D、"+strAnyAnswer[3];
					ListItem list3=new ListItem(strAnyAnswer[3],"D");
					RBLAData.Items.Insert(3,list3);
				}
				if(strAnyAnswer[4].Trim()!="")
				{
					if(strAnyAnswer[4].Trim().Length>=2)
					{
						if(strAnyAnswer[4].Trim().Substring(0,2)!="E "&&strAnyAnswer[4].Trim().Substring(0,2)!="e "
							&&strAnyAnswer[4].Trim().Substring(0,2)!="E."&&strAnyAnswer[4].Trim().Substring(0,2)!="e."
							&&strAnyAnswer[4].Trim().Substring(0,2)!="E、"&&strAnyAnswer[4].Trim().Substring(0,2)!="e、")
							strAnyAnswer[4]="E、"+strAnyAnswer[4];
					}
					else
						strAnyAnswer[4]="E、"+strAnyAnswer[4];
					ListItem list4=new ListItem(strAnyAnswer[4],"E");
					RBLAData.Items.Insert(4,list4);
				}
				if(strAnyAnswer[5].Trim()!="")
				{
					if(strAnyAnswer[5].Trim().Length>=2)
					{
						if(strAnyAnswer[5].Trim().Substring(0,2)!="F "&&strAnyAnswer[5].Trim().Substring(0,2)!="f "
							&&strAnyAnswer[5].Trim().Substring(0,2)!="F."&&strAnyAnswer[5].Trim().Substring(0,2)!="f."
							&&strAnyAnswer[5].Trim().Substring(0,2)!="F、"&&strAnyAnswer[5].Trim().Substring(0,2)!="f、")
							strAnyAnswer[5]="F、"+strAnyAnswer[5];
					}
					else
						strAnyAnswer[5]="F、"+strAnyAnswer[5];
					ListItem list5=new ListItem(strAnyAnswer[5],"F");
					RBLAData.Items.Insert(5,list5);
				}
				
				// The attachment label's bound text becomes a download link only if longer than
				// six characters; shorter text is left as is.
				if(labADataFile.Text.Length>6)
					labADataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labADataFile.Text+"' target='_blank'>查看附件</a>";
				// A video name longer than six characters becomes a play button calling the
				// client-side ShowVodInfo with the name.
				if(labADataVod.Text.Length>6)
					labADataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labADataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
	
			}
			// The adapter, data set and connection are released after binding; the grid keeps its
			// rows in view state for postback.
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示多选题
		/// <summary>
		/// Multiple-choice version of ShowSRubric on DataGridB: same preselection via RBLSetD, but
		/// options go into a CheckBoxList by Add.
		/// </summary>
		private void ShowDRubric(string strRubric)
		{
			DataGridB.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"BRubric");
			DataGridB.DataSource = objDataSet.Tables["BRubric"].DefaultView;
			DataGridB.DataBind();
			for(int j=0;j<DataGridB.Items.Count;j++)
			{
				string strOptionAnswer=objDataSet.Tables["BRubric"].Rows[j]["OptionAnswer"].ToString();
				string[] strAnyAnswer=strOptionAnswer.Split('#');
				Image OKAnswer=(Image)DataGridB.Items[j].FindControl("ImgOKAnswerD");//显示正确答案
				OKAnswer.Visible=true;
				Label labBID=(Label)DataGridB.Items[j].FindControl("labBID");
				RadioButtonList RBLSetD=(RadioButtonList)DataGridB.Items[j].FindControl("RBLSetD");
				RBLSetD.SelectedIndex=-1;
				// Same whole-ID test as in ShowSRubric: ","+WriteY is searched for ","+ID+",".
				if((","+strWriteY.Replace(" ","")).IndexOf(","+labBID.Text.Trim()+",")>-1)
				{
					OKAnswer.ImageUrl="../image/WriteY.gif";
					RBLSetD.SelectedIndex=1;
				}
				else
				{
					OKAnswer.ImageUrl="../image/WriteN.gif";
					RBLSetD.SelectedIndex=0;
				}
				Label labBDataTitle=(Label)DataGridB.Items[j].FindControl("labBDataTitle");
				Label labBDataFile=(Label)DataGridB.Items[j].FindControl("labBFileName");
				Label labBDataVod=(Label)DataGridB.Items[j].FindControl("labBVodFile");
				CheckBoxList CBLBData=(CheckBoxList)DataGridB.Items[j].FindControl("CBLBData");
				if(strAnyAnswer[0].Trim()!="")
				{
					// Here the test is Length>2, so an option of exactly two characters always
					// gets the letter prefix, unlike the single-choice code.
					if(strAnyAnswer[0].Trim().Length>2)
					{
						if(strAnyAnswer[0].Trim().Substring(0,2)!="A "&&strAnyAnswer[0].Trim().Substring(0,2)!="a "
							&&strAnyAnswer[0].Trim().Substring(0,2)!="A、"&&strAnyAnswer[0].Trim().Substring(0,2)!="a、"
							&&strAnyAnswer[0].Trim().Substring(0,2)!="A."&&strAnyAnswer[0].Trim().Substring(0,2)!="a.")
							strAnyAnswer[0]="A、"+strAnyAnswer[0];
					}
					else
						strAnyAnswer[0]="A、"+strAnyAnswer[0];
					// Add with one string makes the item's value equal its shown text, prefix
					// included.
					CBLBData.Items.Add(strAnyAnswer[0]);
				}
				if(strAnyAnswer[1].Trim()!="")
				{
					if(strAnyAnswer[1].Trim().Length>2)
					{
						if(strAnyAnswer[1].Trim().Substring(0,2)!="B "&&strAnyAnswer[1].Trim().Substring(0,2)!="b "
							&&strAnyAnswer[1].Trim().Substring(0,2)!="B、"&&strAnyAnswer[1].Trim().Substring(0,2)!="b、"
							&&strAnyAnswer[1].Trim().Substring(0,2)!="B."&&strAnyAnswer[1].Trim().Substring(0,2)!="b.")
							strAnyAnswer[1]="B、"+strAnyAnswer[1];
					}
					else
						strAnyAnswer[1]="B、"+strAnyAnswer[1];
					CBLBData.Items.Add(strAnyAnswer[1]);
				}
				if(strAnyAnswer[2].Trim()!="")
				{
					if(strAnyAnswer[2].Trim().Length>2)
					{
						if(strAnyAnswer[2].Trim().Substring(0,2)!="C "&&strAnyAnswer[2].Trim().Substring(0,2)!="c "
							&&strAnyAnswer[2].Trim().Substring(0,2)!="C、"&&strAnyAnswer[2].Trim().Substring(0,2)!="c、"
							&&strAnyAnswer[2].Trim().Substring(0,2)!="C."&&strAnyAnswer[2].Trim().Substring(0,2)!="c.")
							strAnyAnswer[2]="C、"+strAnyAnswer[2];
					}
					else
						strAnyAnswer[2]="C、"+strAnyAnswer[2];
					CBLBData.Items.Add(strAnyAnswer[2]);
				}
				if(strAnyAnswer[3].Trim()!="")
				{
					if(strAnyAnswer[3].Trim().Length>2)
					{
						if(strAnyAnswer[3].Trim().Substring(0,2)!="D "&&strAnyAnswer[3].Trim().Substring(0,2)!="d "
							&&strAnyAnswer[3].Trim().Substring(0,2)!="D."&&strAnyAnswer[3].Trim().Substring(0,2)!="d."
							&&strAnyAnswer[3].Trim().Substring(0,2)!="D、"&&strAnyAnswer[3].Trim().Substring(0,2)!="d、")
							strAnyAnswer[3]="D、"+strAnyAnswer[3];
					}
					else
						strAnyAnswer[3]="D、"+strAnyAnswer[3];
					CBLBData.Items.Add(strAnyAnswer[3]);
				}
				if(strAnyAnswer[4].Trim()!="")
				{
					if(strAnyAnswer[4].Trim().Length>2)
					{
						if(strAnyAnswer[4].Trim().Substring(0,2)!="E "&&strAnyAnswer[4].Trim().Substring(0,2)!="e "
							&&strAnyAnswer[4].Trim().Substring(0,2)!="E."&&strAnyAnswer[4].Trim().Substring(0,2)!="e."
							&&strAnyAnswer[4].Trim().Substring(0,2)!="E、"&&strAnyAnswer[4].Trim().Substring(0,2)!="e、")
							strAnyAnswer[4]="E、"+strAnyAnswer[4];
					}
					else
						strAnyAnswer[4]="E、"+strAnyAnswer[4];
					CBLBData.Items.Add(strAnyAnswer[4]);
				}
				if(strAnyAnswer[5].Trim()!="")
				{
					if(strAnyAnswer[5].Trim().Length>2)
					{
						if(strAnyAnswer[5].Trim().Substring(0,2)!="F "&&strAnyAnswer[5].Trim().Substring(0,2)!="f "
							&&strAnyAnswer[5].Trim().Substring(0,2)!="F."&&strAnyAnswer[5].Trim().Substring(0,2)!="f."
							&&strAnyAnswer[5].Trim().Substring(0,2)!="F、"&&strAnyAnswer[5].Trim().Substring(0,2)!="f、")
							strAnyAnswer[5]="F、"+strAnyAnswer[5];
					}
					else
						strAnyAnswer[5]="F、"+strAnyAnswer[5];
					CBLBData.Items.Add(strAnyAnswer[5]);
				}
				// Numbering happens after the options are built here, but the resulting title is
				// the same as in ShowSRubric.
				i=i+1;
				labBDataTitle.Text=i.ToString()+"、"+labBDataTitle.Text.ToString();
				if(labBDataFile.Text.Length>6)
					labBDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labBDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labBDataVod.Text.Length>6)
					labBDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labBDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示判断题
		/// <summary>
		/// True/false version on DataGridC: only the mark list RBLSetB and its image are set; no
		/// answer options are built from OptionAnswer.
		/// </summary>
		private void ShowBRubric(string strRubric)
		{
			DataGridC.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"CRubric");
			DataGridC.DataSource = objDataSet.Tables["CRubric"].DefaultView;
			DataGridC.DataBind();
			for(int j=0;j<DataGridC.Items.Count;j++)
			{
				string strOptionAnswer=objDataSet.Tables["CRubric"].Rows[j]["OptionAnswer"].ToString();
				string[] strAnyAnswer=strOptionAnswer.Split('#');
				Image OKAnswer=(Image)DataGridC.Items[j].FindControl("ImgOKAnswerB");//显示正确答案
				OKAnswer.Visible=true;
				Label labCID=(Label)DataGridC.Items[j].FindControl("labCID");
				RadioButtonList RBLSetB=(RadioButtonList)DataGridC.Items[j].FindControl("RBLSetB");
				RBLSetB.SelectedIndex=-1;
				// Same whole-ID test against WriteY; index 1 for listed questions, 0 for others.
				if((","+strWriteY.Replace(" ","")).IndexOf(","+labCID.Text.Trim()+",")>-1)
				{
					RBLSetB.SelectedIndex=1;
					OKAnswer.ImageUrl="../image/WriteY.gif";
				}
				else
				{
					RBLSetB.SelectedIndex=0;
					OKAnswer.ImageUrl="../image/WriteN.gif";
				}
				Label labCDataTitle=(Label)DataGridC.Items[j].FindControl("labCDataTitle");
				Label labCDataFile=(Label)DataGridC.Items[j].FindControl("labCFileName");
				Label labCDataVod=(Label)DataGridC.Items[j].FindControl("labCVodFile");
				RadioButtonList RBLCData=(RadioButtonList)DataGridC.Items[j].FindControl("RBLCData");

				i=i+1;
				labCDataTitle.Text=i.ToString()+"、"+labCDataTitle.Text.ToString();
				if(labCDataFile.Text.Length>6)
					labCDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labCDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labCDataVod.Text.Length>6)
					labCDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labCDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示填空题
		/// <summary>
		/// Fill-in version on DataGridD: shows the correct answer under each question and sets
		/// RBLSetF to index 0 for every row, whatever WriteY holds.
		/// </summary>
		private void ShowFRubric(string strRubric)
		{
			DataGridD.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"DRubric");
			DataGridD.DataSource = objDataSet.Tables["DRubric"].DefaultView;
			DataGridD.DataBind();
			for(int j=0;j<DataGridD.Items.Count;j++)
			{
				// The control in grid D is named RBLSetF; GetDDataFen reads it by that name, so
				// both must change together.
				RadioButtonList RBLSetD=(RadioButtonList)DataGridD.Items[j].FindControl("RBLSetF");
				RBLSetD.SelectedIndex=-1;
				Label labDID=(Label)DataGridD.Items[j].FindControl("labDID");
				Label labDOKAnswer=(Label)DataGridD.Items[j].FindControl("labDOKAnswer");
				labDOKAnswer.Visible=true;
				// Blanks in the stored answer are '#'-separated; each '#' becomes spaces, so
				// "cat#dog" shows as the two answers apart.
				labDOKAnswer.Text="<br><br><font color=red>正确答案：</font>"+labDOKAnswer.Text.Trim().Replace("#","  &nbsp;&nbsp;");
				
				RBLSetD.SelectedIndex=-1;
				// Every row starts at index 0, so nothing from WriteY is reflected in this grid's
				// first view.
				RBLSetD.SelectedIndex=0;
				Label labDDataTitle=(Label)DataGridD.Items[j].FindControl("labDDataTitle");
				Label labDDataFile=(Label)DataGridD.Items[j].FindControl("labDFileName");
				Label labDDataVod=(Label)DataGridD.Items[j].FindControl("labDVodFile");
				i=i+1;
				labDDataTitle.Text=i.ToString()+"、"+labDDataTitle.Text.ToString();
				if(labDDataFile.Text.Length>6)
					labDDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labDDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labDDataVod.Text.Length>6)
					labDDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labDDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示简答题
		/// <summary>
		/// Short-answer version on DataGridE: shows the correct answer and sets RBLSetC to index 1
		/// for every row.
		/// </summary>
		private void ShowARubric(string strRubric)
		{
			DataGridE.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"ERubric");
			DataGridE.DataSource = objDataSet.Tables["ERubric"].DefaultView;
			DataGridE.DataBind();
			for(int j=0;j<DataGridE.Items.Count;j++)
			{
				RadioButtonList RBLSetC=(RadioButtonList)DataGridE.Items[j].FindControl("RBLSetC");
				RBLSetC.SelectedIndex=-1;
				Label labEID=(Label)DataGridE.Items[j].FindControl("labEID");
				Label labEOKAnswer=(Label)DataGridE.Items[j].FindControl("labEOKAnswer");
				labEOKAnswer.Visible=true;
				// The answer label's bound text is trimmed and placed after a red "correct answer"
				// heading; no '#' splitting for this type.
				labEOKAnswer.Text="<br><br><font color=red>正确答案：</font>"+labEOKAnswer.Text.Trim();
				RBLSetC.SelectedIndex=-1;
				// Index 1 for every row, unlike the fill-in grid's 0; GetEDataFen reads this list
				// back.
				RBLSetC.SelectedIndex=1;
				Label labEDataTitle=(Label)DataGridE.Items[j].FindControl("labEDataTitle");
				Label labEDataFile=(Label)DataGridE.Items[j].FindControl("labEFileName");
				Label labEDataVod=(Label)DataGridE.Items[j].FindControl("labEVodFile");
				
				i=i+1;
				labEDataTitle.Text=i.ToString()+"、"+labEDataTitle.Text.ToString();
				if(labEDataFile.Text.Length>6)
					labEDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labEDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labEDataVod.Text.Length>6)
					labEDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labEDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示作文题
		/// <summary>
		/// Essay version on DataGridF with the list named RBLSetA; same answer display and index 1
		/// default as ShowARubric.
		/// </summary>
		private void ShowCRubric(string strRubric)
		{
			DataGridF.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"FRubric");
			DataGridF.DataSource = objDataSet.Tables["FRubric"].DefaultView;
			DataGridF.DataBind();
			for(int j=0;j<DataGridF.Items.Count;j++)
			{
				// Grid F's list is RBLSetA, and GetFDataFen looks it up by that name.
				RadioButtonList RBLSetF=(RadioButtonList)DataGridF.Items[j].FindControl("RBLSetA");
				RBLSetF.SelectedIndex=-1;
				Label labFID=(Label)DataGridF.Items[j].FindControl("labFID");
				Label labFOKAnswer=(Label)DataGridF.Items[j].FindControl("labFOKAnswer");
				labFOKAnswer.Visible=true;
				labFOKAnswer.Text="<br><br><font color=red>正确答案：</font>"+labFOKAnswer.Text.Trim();
				
				RBLSetF.SelectedIndex=-1;
				RBLSetF.SelectedIndex=1;
				Label labFDataTitle=(Label)DataGridF.Items[j].FindControl("labFDataTitle");
				Label labFDataFile=(Label)DataGridF.Items[j].FindControl("labFFileName");
				Label labFDataVod=(Label)DataGridF.Items[j].FindControl("labFVodFile");
				
				i=i+1;
				labFDataTitle.Text=i.ToString()+"、"+labFDataTitle.Text.ToString();
				if(labFDataFile.Text.Length>6)
					labFDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labFDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labFDataVod.Text.Length>6)
					labFDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labFDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示论述题
		/// <summary>
		/// Essay-discussion version on DataGridG with the list RBLSetT; same pattern as
		/// ShowCRubric.
		/// </summary>
		private void ShowTRubric(string strRubric)
		{
			DataGridG.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"GRubric");
			DataGridG.DataSource = objDataSet.Tables["GRubric"].DefaultView;
			DataGridG.DataBind();
			for(int j=0;j<DataGridG.Items.Count;j++)
			{
				RadioButtonList RBLSetG=(RadioButtonList)DataGridG.Items[j].FindControl("RBLSetT");
				RBLSetG.SelectedIndex=-1;
				Label labGID=(Label)DataGridG.Items[j].FindControl("labGID");
				Label labGOKAnswer=(Label)DataGridG.Items[j].FindControl("labGOKAnswer");
				labGOKAnswer.Visible=true;
				labGOKAnswer.Text="<br><br><font color=red>正确答案：</font>"+labGOKAnswer.Text.Trim();
				
				RBLSetG.SelectedIndex=-1;
				// Index 1 for every row, read back by GetGDataFen.
				RBLSetG.SelectedIndex=1;
				Label labGDataTitle=(Label)DataGridG.Items[j].FindControl("labGDataTitle");
				Label labGDataFile=(Label)DataGridG.Items[j].FindControl("labGFileName");
				Label labGDataVod=(Label)DataGridG.Items[j].FindControl("labGVodFile");
				
				i=i+1;
				labGDataTitle.Text=i.ToString()+"、"+labGDataTitle.Text.ToString();
				if(labGDataFile.Text.Length>6)
					labGDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labGDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labGDataVod.Text.Length>6)
					labGDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labGDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion

		#region 显示分析题
		/// <summary>
		/// Analysis version on DataGridH with the list RBLSetAN; same pattern as ShowCRubric.
		/// </summary>
		private void ShowANRubric(string strRubric)
		{
			DataGridH.Visible=true;
			int i=0;
			string sql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer from RubricInfo where ID in("+strRubric+")  order by ID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand = new SqlDataAdapter(sql,myConn);
			DataSet objDataSet = new DataSet();
			objCommand.Fill(objDataSet,"HRubric");
			DataGridH.DataSource = objDataSet.Tables["HRubric"].DefaultView;
			DataGridH.DataBind();
			for(int j=0;j<DataGridH.Items.Count;j++)
			{
				RadioButtonList RBLSetH=(RadioButtonList)DataGridH.Items[j].FindControl("RBLSetAN");
				RBLSetH.SelectedIndex=-1;
				Label labHID=(Label)DataGridH.Items[j].FindControl("labHID");
				Label labHOKAnswer=(Label)DataGridH.Items[j].FindControl("labHOKAnswer");
				labHOKAnswer.Visible=true;
				labHOKAnswer.Text="<br><br><font color=red>正确答案：</font>"+labHOKAnswer.Text.Trim();
				
				RBLSetH.SelectedIndex=-1;
				// Index 1 for every row, read back by GetHDataFen.
				RBLSetH.SelectedIndex=1;
				Label labHDataTitle=(Label)DataGridH.Items[j].FindControl("labHDataTitle");
				Label labHDataFile=(Label)DataGridH.Items[j].FindControl("labHFileName");
				Label labHDataVod=(Label)DataGridH.Items[j].FindControl("labHVodFile");
				
				i=i+1;
				labHDataTitle.Text=i.ToString()+"、"+labHDataTitle.Text.ToString();
				if(labHDataFile.Text.Length>6)
					labHDataFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+labHDataFile.Text+"' target='_blank'>查看附件</a>";
				if(labHDataVod.Text.Length>6)
					labHDataVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+labHDataVod.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			objCommand.Dispose();
			objDataSet.Clear();
			objDataSet.Dispose();
			myConn.Dispose();
		}
		
		#endregion
		
		#region 获取单选题得分情况
		/// <summary>
		/// Rebuilds both lists from grid A's restored RBLSetS choices; the UPDATE in Page_Load then
		/// writes them into RubricYS/RubricNS.
		/// </summary>
		private void GetADataFen()
		{
			// Both lists are reset first, so each call reflects only the current grid.
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				// Only this method guards each row; a row whose lookup throws is left out of both
				// lists.
				try{
				Label labAID=(Label)DataGridA.Items[i].FindControl("labAID");
				RadioButtonList RBLSetS=(RadioButtonList)DataGridA.Items[i].FindControl("RBLSetS");
				// A row with no choice goes to strUserWriteN. Example: IDs 3 and 17, 3 chosen with
				// value "N" and 17 unchosen, give strUserWriteY "3," and strUserWriteN "17,".
				if(RBLSetS.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetS.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labAID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labAID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labAID.Text.Trim()+",";
				}
				catch
				{
				}
			}
		}
		#endregion
		
		#region 显示多选题得分情况
		/// <summary>
		/// Same collection for grid B's RBLSetD, without the per-row try; any exception goes to the
		/// catch in Page_Load.
		/// </summary>
		private void GetBDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridB.Items.Count;i++)
			{
				Label labBID=(Label)DataGridB.Items[i].FindControl("labBID");
				RadioButtonList RBLSetD=(RadioButtonList)DataGridB.Items[i].FindControl("RBLSetD");
				// Value "N" adds the ID to strUserWriteY, anything else or no choice adds it to
				// strUserWriteN, each with a trailing comma.
				if(RBLSetD.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetD.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labBID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labBID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labBID.Text.Trim()+",";
			}
		}
		#endregion
		
		#region 显示判断题得分情况
		/// <summary>
		/// Same collection for grid C's RBLSetB, feeding RubricYB/RubricNB.
		/// </summary>
		private void GetCDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridC.Items.Count;i++)
			{
				Label labCID=(Label)DataGridC.Items[i].FindControl("labCID");
				RadioButtonList RBLSetB=(RadioButtonList)DataGridC.Items[i].FindControl("RBLSetB");
				if(RBLSetB.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetB.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labCID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labCID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labCID.Text.Trim()+",";
			}
		}
		#endregion

		#region 显示填空题得分情况
		/// <summary>
		/// Same collection for grid D, reading the list named RBLSetF as set up in ShowFRubric.
		/// </summary>
		private void GetDDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				Label labDID=(Label)DataGridD.Items[i].FindControl("labDID");
				RadioButtonList RBLSetF=(RadioButtonList)DataGridD.Items[i].FindControl("RBLSetF");
				if(RBLSetF.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetF.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labDID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labDID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labDID.Text.Trim()+",";
			}

		}
		#endregion

		#region 获取简答题得分情况
		/// <summary>
		/// Same collection for grid E's RBLSetC, feeding RubricYA/RubricNA.
		/// </summary>
		private void GetEDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				Label labEID=(Label)DataGridE.Items[i].FindControl("labEID");
				RadioButtonList RBLSetC=(RadioButtonList)DataGridE.Items[i].FindControl("RBLSetC");
				if(RBLSetC.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetC.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labEID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labEID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labEID.Text.Trim()+",";
			}
		}
		#endregion
		
		#region 获取作文题得分情况
		/// <summary>
		/// Same collection for grid F, reading RBLSetA as set up in ShowCRubric.
		/// </summary>
		private void GetFDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				Label labFID=(Label)DataGridF.Items[i].FindControl("labFID");
				RadioButtonList RBLSetA=(RadioButtonList)DataGridF.Items[i].FindControl("RBLSetA");
				if(RBLSetA.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetA.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labFID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labFID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labFID.Text.Trim()+",";
			}
		}
		#endregion

		#region 获取论述题得分情况
		/// <summary>
		/// Same collection for grid G's RBLSetT, feeding RubricYT/RubricNT.
		/// </summary>
		private void GetGDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				Label labGID=(Label)DataGridG.Items[i].FindControl("labGID");
				RadioButtonList RBLSetT=(RadioButtonList)DataGridG.Items[i].FindControl("RBLSetT");
				if(RBLSetT.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetT.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labGID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labGID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labGID.Text.Trim()+",";
			}
		}
		#endregion

		#region 获取分析题得分情况
		/// <summary>
		/// Same collection for grid H's RBLSetAN, feeding RubricYAN/RubricNAN.
		/// </summary>
		private void GetHDataFen()
		{
			strUserWriteN="";
			strUserWriteY="";
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				Label labHID=(Label)DataGridH.Items[i].FindControl("labHID");
				RadioButtonList RBLSetAN=(RadioButtonList)DataGridH.Items[i].FindControl("RBLSetAN");
				if(RBLSetAN.SelectedIndex!=-1)
				{
					//正确
					if(RBLSetAN.SelectedItem.Value=="N")
						strUserWriteY=strUserWriteY+labHID.Text.Trim()+",";
					else
						strUserWriteN=strUserWriteN+labHID.Text.Trim()+",";
				}
				else
					strUserWriteN=strUserWriteN+labHID.Text.Trim()+",";
			}
		}
		#endregion

	}
}
