/*
 * Lets a logged-in marker grade the subjective sections of one examinee's paper, chosen by the
 * PaperID and UserCode query values. On the first request, Page_Load checks the marker's cookies
 * and per-section permissions. It then takes a soft lock by setting CheckPaper.CheckStatus to 'B',
 * with the marker as LastCheckUser. ShowUserAnswer loads the saved answers and scores into
 * index-aligned arrays, and ShowPaperInfo then renders each permitted section through its
 * Show*Rubric method, which also sums the already-saved scores. On submit, ImgButDefault_Click
 * validates the visible grids, writes scores and marker names, recomputes the examinee's total and
 * releases the lock; ImgReturn_Click releases it when leaving without submitting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace RalvoRa.CheckPaper
{
	/// <summary>
	/// Code-behind page; all state lives in instance fields rebuilt on every request, except
	/// control values and ViewState["GetCountFen"], which survive postbacks.
	/// </summary>
	public class CheckInfoing : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.WebControls.Label labETitle;
		protected System.Web.UI.WebControls.DataGrid DataGridE;
		protected System.Web.UI.WebControls.Label labFTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridF;
		protected System.Web.UI.WebControls.Label labGTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridG;
		protected System.Web.UI.WebControls.Label labHTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridH;
		/// <summary>
		/// Submit button; its Visible value also tells ImgReturn_Click whether this marker holds
		/// the lock, because Page_Load hides it when another marker is grading.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		/// <summary>
		/// Page-level label, separate from the per-row controls named "labFFen" that ShowCRubric
		/// and ImgButDefault_Click look up inside DataGridF items.
		/// </summary>
		protected System.Web.UI.WebControls.Label labFFen;
		protected System.Web.UI.WebControls.DataGrid DataGridI;
	
		protected System.Web.UI.WebControls.Label labFen;
	
		protected System.Web.UI.WebControls.Label labDistFen;
		/// <summary>
		/// Shows the sum of previously saved scores for the displayed sections; its text survives
		/// the postback and is subtracted from the new total at submit.
		/// </summary>
		protected System.Web.UI.WebControls.Label labCheckFen;
		protected System.Web.UI.WebControls.Label labDTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridD;
		protected System.Web.UI.WebControls.ImageButton ImgReturn;
		protected System.Web.UI.WebControls.Label labJTitle;
		protected System.Web.UI.WebControls.Label labITitle;
		protected System.Web.UI.WebControls.DataGrid DataGridJ;

		//考生答案
		string[] strFAnswer;
		/// <summary>
		/// Like strFAnswer, each answer array is one section's CheckPaper text split on '|', so
		/// element i belongs to row i of that section's grid; the arrays stay null when
		/// ShowUserAnswer finds no row.
		/// </summary>
		string[] strAAnswer;
		string[] strCAnswer;
		string[] strTAnswer;
		string[] strANAnswer;
		string[] strOAnswer;
		string[] strJAnswer;

		//老师批改分数
		string[] strFFen;
		/// <summary>
		/// Previously saved scores per section, split on '|' and aligned with grid rows; an empty
		/// element means that question has no saved score yet.
		/// </summary>
		string[] strAFen;
		string[] strCFen;
		string[] strTFen;
		string[] strANFen;
		string[] strOFen;
		string[] strJFen;
		
		/// <summary>
		/// Filled from the request in Page_Load; each is null when the browser did not send that
		/// cookie.
		/// </summary>
		HttpCookie  myUserCode=null;
		HttpCookie  myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie  myDeptID=null;
		HttpCookie  myUserStyle=null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Paper being graded, parsed from the PaperID query value and concatenated as a number
		/// into most SQL here.
		/// </summary>
		int intPaperID=0;
		/// <summary>
		/// Examinee whose paper is graded (the UserCode query value), distinct from the marker
		/// identified by the ExamUserCode cookie.
		/// </summary>
		string strUserCode="";

		//批改权限
		string strTmpF="";
		/// <summary>
		/// Per-section grading permissions read from UserPower; "Y" lets ShowPaperInfo show that
		/// section, and all stay "" when the marker has no UserPower row, so no section appears.
		/// </summary>
		string strTmpA="";
		string strTmpC="";
		string strTmpT="";
		string strTmpAN="";
		string strTmpO="";
		string strTmpJ="";

		/// <summary>
		/// Running sum of the saved scores for every row rendered by the Show*Rubric methods;
		/// Page_Load copies it into labCheckFen.
		/// </summary>
		double dblGetCheckFen=0;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				// The new HttpCookie is discarded at once; the variable ends up holding the
				// request's cookie or null.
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
	
				// Only the user-code cookie is checked for absence; the four decodes below assume
				// the other cookies exist, and a missing one throws into the catch and becomes an
				// alert.
				if(myUserCode == null || myUserCode.Value=="")
				{
					// Without a login cookie, the top frame is sent to Index.htm and nothing else
					// runs.
					Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
					return;
				}
				else
				{
					myUserCode.Value = Server.UrlDecode(myUserCode.Value);
					myUserName.Value = Server.UrlDecode(myUserName.Value);
					myDeptID.Value = Server.UrlDecode(myDeptID.Value);
					myUserSex.Value = Server.UrlDecode(myUserSex.Value);
					myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				}
	
				// Both query values are required; a missing or non-numeric PaperID throws into the
				// catch below.
				intPaperID=Convert.ToInt32(Request["PaperID"].ToString());
				strUserCode=Server.UrlDecode(Request["UserCode"].ToString());
				

				//检查当前考生是否有试卷批改的权利
				{
					// The permission lookup runs on every request, before the postback check, and
					// is keyed by the marker's cookie code, not by the examinee.
					string strConn = "";
					strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection objConn = new SqlConnection(strConn);
					objConn.Open();
					SqlCommand objCmd = new SqlCommand("select CheckRubricJ,CheckRubricF,CheckRubricO,CheckRubricC,CheckRubricT,CheckRubricA,CheckRubricAN "+
						" from UserPower where UserCode=@UserCode",objConn);
					objCmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
					SqlDataReader objRs =objCmd.ExecuteReader(CommandBehavior.CloseConnection);
					if(objRs.Read())
					{
						strTmpF=objRs["CheckRubricF"].ToString();
						strTmpA=objRs["CheckRubricA"].ToString();
						strTmpC=objRs["CheckRubricC"].ToString();
						strTmpT=objRs["CheckRubricT"].ToString();
						strTmpAN=objRs["CheckRubricAN"].ToString();
						strTmpO=objRs["CheckRubricO"].ToString();
						strTmpJ=objRs["CheckRubricJ"].ToString();
					}
					objRs.Close();
					objCmd.Dispose();
					objConn.Close();
					objConn.Dispose();
				}

				// Everything below runs only on the first request; on postbacks the grids and
				// labels are restored from view state and the click handlers do the work.
				if (!IsPostBack)
				{
					//检查控制批改的正确性
					if(objFun.GetValues("select CheckStatus from CheckPaper where LastCheckUser<>'"+SqlText(myUserCode.Value)+"' and UserCode='"+SqlText(strUserCode.Trim())+"' and PaperID="+intPaperID,"CheckStatus")=="B")
					{
						// The query matches only when another marker set the lock ('B') and is the
						// LastCheckUser, so the same marker can reopen a paper they locked. Hiding
						// the submit button also makes ImgReturn_Click leave the other marker's
						// lock alone.
						Response.Write("<script>alert('此份试卷其它老师正在批改，请稍后再试！')</script>");
						//禁用提交按钮
						ImgButDefault.Visible=false;
						return;
					}
					// Default total; ShowPaperInfo replaces it with the examinee's stored
					// GetCountFen when its query finds a row.
					ViewState["GetCountFen"]="0";
	
					//检查当前版本是否授权
					string strCheck=objFun.CheckInfo();
					// If objFun.CheckInfo does not return "Yes", loading stops here, before the
					// lock is taken.
					if(strCheck!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;  
					}
	
					// Must run before ShowPaperInfo, which builds each section header from the
					// title text this sets.
					LoadRubricTypeInfo();
					
					// Returning false from the confirm dialog cancels the image button's postback,
					// so nothing is submitted.
					ImgButDefault.Attributes.Add("onclick","javascript:{if(confirm('确定批改无误,提交吗？')==false) return false;}");
	
					// A "Y" style cookie passes the visible labels and the confirm text through
					// objFun.ConvertGBBig.
					if(myUserStyle.Value=="Y")
					{
						labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
						labFenTip.Text=objFun.ConvertGBBig(labFenTip.Text);
						labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
						ImgButDefault.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定批改无误,提交吗")+"？')==false) return false;}");
					}

					// Takes the lock for this marker before the answers are shown; it is released
					// to 'A' by a successful submit or by ImgReturn_Click.
					objFun.ExecuteSql("update CheckPaper set CheckStatus='B',LastCheckUser='"+SqlText(myUserCode.Value)+"'  where UserCode='"+SqlText(strUserCode.Trim())+"' and PaperID="+intPaperID);
					//显示批改内容
					ShowUserAnswer();

					//显示标题等信息
					ShowPaperInfo();
	
					// Read after ShowPaperInfo because the Show*Rubric methods it calls are what
					// add to dblGetCheckFen.
					labCheckFen.Text=dblGetCheckFen.ToString();
				}
	

			}
			catch(Exception eb)
			{
				// Any failure in loading surfaces only as a browser alert carrying the exception
				// message.
				Response.Write("<script>alert('"+eb.Message+"')</script>");
			}
		}
		
		/// <summary>
		/// Reads PaperInfo.RubricTypeName, a '#'-separated title list, and uses positions 3 to 9 as
		/// the titles of sections D to J; positions 0 to 2 are skipped. For example,
		/// "x#y#z#Blanks#Short" sets labDTitle to "Blanks" and labETitle to "Short", and the other
		/// five fall back to the default titles below. With no row, or fewer fields, the defaults
		/// also apply.
		/// </summary>
		private void LoadRubricTypeInfo()
		{
			//大类类型信息
			string strRubricTypeName="";

			string strSearch="";
			strSearch="select RubricTypeName "+
				" from PaperInfo where ID='"+intPaperID+"'";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			objConn.Open();
			SqlCommand objCmd = new SqlCommand(strSearch,objConn);
			SqlDataReader objRs=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if(objRs.Read())
			{
				strRubricTypeName=objRs["RubricTypeName"].ToString();

				string[] strRubricType=strRubricTypeName.Split('#');
				for(int i=0;i<strRubricType.Length;i++)
				{
					switch (i)
					{
						case 0:
							break;
						case 1:
							break;
						case 2:
							break;
						case 3:
							labDTitle.Text=strRubricType[i].Trim();
							break;
						case 4:
							labETitle.Text=strRubricType[i].Trim();
							break;
						case 5:
							labFTitle.Text=strRubricType[i].Trim();
							break;
						case 6:
							labGTitle.Text=strRubricType[i].Trim();
							break;
						case 7:
							labHTitle.Text=strRubricType[i].Trim();
							break;
						case 8:
							labITitle.Text=strRubricType[i].Trim();
							break;
						case 9:
							labJTitle.Text=strRubricType[i].Trim();
							break;
						default:
							break;
					}
				}
			}
			// Defaults run after the loop so that any empty or missing title still gets a section
			// name.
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
			if(labITitle.Text.Trim()=="")
				labITitle.Text="操作题";
			if(labJTitle.Text.Trim()=="")
				labJTitle.Text="综合题";

			objRs.Close();
			objCmd.Dispose();
			objConn.Close();
			objConn.Dispose();

		}

		/// <summary>
		/// Loads the examinee's CheckPaper row and splits every answer and score column on '|'. For
		/// example, "3|2.5||" gives ["3","2.5","",""], and the trailing '|' written by the submit
		/// handler adds an empty last element that no grid row uses. Must run before ShowPaperInfo,
		/// whose Show*Rubric methods index these arrays by grid row.
		/// </summary>
		private void ShowUserAnswer()
		{
			try
			{
				//连接数据库
				string strConn="";
				strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				//建一个SqlConnection类
				SqlConnection objConn = new SqlConnection(strConn);
				//建立并打开数据库连接
				objConn.Open();
				//建一个SqlCommand对象
				SqlCommand objCmd = new SqlCommand();
				SqlDataReader objRs;

				// The examinee code is passed as a parameter; PaperID is already an integer, so
				// concatenating it yields a plain number.
				objCmd=new SqlCommand("select * from "+"[CheckPaper]"+" where UserCode=@UserCode and PaperID="+intPaperID,objConn);
				objCmd.Parameters.AddWithValue("@UserCode",strUserCode.Trim());
				objRs=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
	
				//如果从数据库中检索到了记录
				if (objRs.Read()==true)
				{
					//填空题学生答案
				
					strFAnswer=objRs["RubricFWrite"].ToString().Trim().Split('|');

					//简答题学生答案
					strAAnswer=objRs["RubricAWrite"].ToString().Trim().Split('|');

					//作文题学生答案
					strCAnswer=objRs["RubricCWrite"].ToString().Trim().Split('|');

					//论述题学生答案
					strTAnswer=objRs["RubricTWrite"].ToString().Trim().Split('|');
						
					//分析题学生答案
					strANAnswer=objRs["RubricANWrite"].ToString().Trim().Split('|');

					//操作题学生答案
					strOAnswer=objRs["RubricOWrite"].ToString().Trim().Split('|');

					//综合题学生答案
					strJAnswer=objRs["RubricJWrite"].ToString().Trim().Split('|');
					
					
					//填空题老师批改
					strFFen=objRs["RubricFFen"].ToString().Trim().Split('|');
					
					//简答题老师批改
					strAFen=objRs["RubricAFen"].ToString().Trim().Split('|');

					//作文题老师批改
					strCFen=objRs["RubricCFen"].ToString().Trim().Split('|');

					//论述题老师批改
					strTFen=objRs["RubricTFen"].ToString().Trim().Split('|');
						
					//分析题老师批改
					strANFen=objRs["RubricANFen"].ToString().Trim().Split('|');

					//操作题老师批改
					strOFen=objRs["RubricOFen"].ToString().Trim().Split('|');

					//综合题老师批改
					strJFen=objRs["RubricJFen"].ToString().Trim().Split('|');
					
				}
				else
				{
					// No CheckPaper row leaves every answer and score array null, so each grid row
					// later stops at its first array access inside its own try/catch.
					Response.Write("<script>alert('此考生没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");
					return;
				}
	
				objRs.Close();
				objCmd.Dispose();
				objConn.Close();
				objConn.Dispose();
			}
			catch(Exception eb)
			{
				Response.Write("<script>alert('"+eb.Message+"')</script>");
			}
	
		}
		/// <summary>
		/// Turns the running count of displayed sections (1 to 10) into a Chinese numeral prefix;
		/// any other value gives "". Sections are numbered in display order, so if D is skipped and
		/// E shown, E gets the first numeral.
		/// </summary>
		private string FunHao (int intTmp)
		{
			string strTmp="";
			switch(intTmp)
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
		//SQL字符串中的单引号转义
		private string SqlText(string strTmp)
		{
			if(strTmp==null)
				return strTmp;
			return strTmp.Replace("'","''");
		}
		/// <summary>
		/// One joined query over PaperInfo, PaperData, ExamUser and CheckPaper gives the paper's
		/// '#'-separated per-section lists. RubricDist holds question counts, FenDist points per
		/// question, MemoDist notes and SortInfo ORDER BY expressions, and each RubricX column
		/// lists the question IDs of one section. In every list, index 3 to 9 belongs to sections D
		/// to J.
		/// </summary>
		private void ShowPaperInfo()
		{
			try
			{
				string strConn="";
				strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];

				string strRubricDist="";
				string[] strRubric;//题目数

				string strFenDist="";
				string[] strFen;//分数

			
				string strMemoDist="";
				string[] strMemoRule;//说明规则

				string strSortInfo="";
				string[] strSort;//排序规则
					
				string strFRubric="";
				string strARubric="";
				string strCRubric="";
				string strTRubric="";
				string strANRubric="";
				string strORubric="";
				string strJRubric="";
	
				SqlConnection objConn=new SqlConnection(strConn);
				objConn.Open();
	
				SqlCommand objCmd=new SqlCommand("select c.GetCountFen,b.SortInfo,a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,"+
					"a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,"+
					"b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ "+
					" from PaperInfo a ,PaperData b,ExamUser c ,CheckPaper d where d.PaperID=a.ID and d.UserCode=c.UserCode and " +
					" c.PaperID=b.PaperID and c.UserCode=b.UserCode "+
					" and a.ID=b.PaperID and b.UserCode=@UserCode and a.ID="+intPaperID,objConn);
				objCmd.Parameters.AddWithValue("@UserCode",strUserCode.Trim());
				SqlDataReader objRs=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
				if(objRs.Read())
				{
					strRubricDist=objRs["RubricDist"].ToString();
					strFenDist=objRs["FenDist"].ToString();
					strMemoDist=objRs["MemoDist"].ToString();
						
					strSortInfo =objRs["SortInfo"].ToString();

					strFRubric=objRs["RubricF"].ToString();
					strARubric=objRs["RubricA"].ToString();
					strCRubric=objRs["RubricC"].ToString();
					strTRubric=objRs["RubricT"].ToString();
					strANRubric=objRs["RubricAN"].ToString();
					strORubric=objRs["RubricO"].ToString();
					strJRubric=objRs["RubricJ"].ToString();
						
					labExamName.Text=objRs["ExamName"].ToString();
					labSubject.Text=objRs["SubjectName"].ToString();
					labFen.Text=objRs["PaperFen"].ToString();
					labTime.Text=objRs["ExamTime"].ToString();
					labDistFen.Text=strFenDist;

					// Stores the examinee's current total; the submit handler re-reads it from
					// ExamUser anyway before computing the new total.
					ViewState["GetCountFen"]=objRs["GetCountFen"].ToString();
				}
				objRs.Close();
				objCmd.Dispose();
				objConn.Close();
				objConn.Dispose();
	
				// With no row, every list is "", which splits into a single element, so the
				// Length>1 test below fails and the "no data" alert is shown.
				strRubric=strRubricDist.Split('#');
				strFen=strFenDist.Split('#');
				strMemoRule=strMemoDist.Split('#');
				strSort=strSortInfo.Split('#');
				int intTmpTitle=0;

				//填空题书写
				if(strRubric.Length>1)
				{
					//判断填空题是否要批改
					string strCFDrubric=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckDRubric'","ParmValue").Trim();
					// The fill-in section also needs the system parameter IsCheckDRubric to be
					// "Y". The code assumes at least ten '#' fields; a shorter list throws
					// IndexOutOfRangeException, which the catch turns into an alert.
					if( (strCFDrubric.Trim()=="Y" ) && (strRubric[3]!="0") && (strTmpF=="Y"))
					{
						// Counts only the sections actually shown, so FunHao numbers them without
						// gaps.
						intTmpTitle++;
						labDTitle.Visible=true;
						// The header combines numeral, title, count, points and note; for example,
						// count "5" and points "2" render as 共5题,每题2分 in red.
						if(myUserStyle.Value=="Y")
							labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labDTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[3]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[3]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[3]+")<br><br>";
						else
							labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labDTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[3]+"</font>题,每题<font color='#ff0000'>"+strFen[3]+"</font>分),说明:"+strMemoRule[3]+")<br><br>";

						// Fills DataGridD from the F question IDs; the points string becomes each
						// row's maximum at submit.
						ShowFRubric(strFRubric,strFen[3],strSort[3]);
					}
	
					//简答题书写
					if( (strRubric[4]!="0") && (strTmpA=="Y"))
					{
						// Unlike the fill-in and comprehensive sections, short answer needs no
						// system parameter, only a non-zero count and the A permission.
						intTmpTitle++;
						labETitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labETitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[4]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[4]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[4]+")<br><br>";
						else
							labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labETitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[4]+"</font>题,每题<font color='#ff0000'>"+strFen[4]+"</font>分),说明:"+strMemoRule[4]+")<br><br>";

						// Short-answer questions go to DataGridE, paired with the A answer and
						// score arrays.
						ShowARubric(strARubric,strFen[4],strSort[4]);
					}	
	
					//作文题书写
					if( (strRubric[5]!="0") && (strTmpC=="Y"))
					{
						intTmpTitle++;
						labFTitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labFTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[5]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[5]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[5]+")<br><br>";
						else
							labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labFTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[5]+"</font>题,每题<font color='#ff0000'>"+strFen[5]+"</font>分),说明:"+strMemoRule[5]+")<br><br>";

						// Essay questions go to DataGridF, paired with the C arrays.
						ShowCRubric(strCRubric,strFen[5],strSort[5]);
					}

					//论述题书写
					if( (strRubric[6]!="0") && (strTmpT=="Y"))
					{
						intTmpTitle++;
						labGTitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labGTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[6]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[6]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[6]+")<br><br>";
						else
							labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labGTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[6]+"</font>题,每题<font color='#ff0000'>"+strFen[6]+"</font>分),说明:"+strMemoRule[6]+")<br><br>";

						// Discussion questions go to DataGridG, paired with the T arrays.
						ShowTRubric(strTRubric,strFen[6],strSort[6]);
					}

					//分析题书写
					if( (strRubric[7]!="0") && (strTmpAN=="Y"))
					{
						intTmpTitle++;
						labHTitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labHTitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[7]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[7]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[7]+")<br><br>";
						else
							labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labHTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[7]+"</font>题,每题<font color='#ff0000'>"+strFen[7]+"</font>分),说明:"+strMemoRule[7]+")<br><br>";

						// Analysis questions go to DataGridH, paired with the AN arrays.
						ShowANRubric(strANRubric,strFen[7],strSort[7]);
					}
	
					//操作题书写
					if( (strRubric[8]!="0") && (strTmpO=="Y"))
					{
						intTmpTitle++;
						labITitle.Visible=true;
						if(myUserStyle.Value=="Y")
							labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+objFun.ConvertGBBig(labITitle.Text)+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strRubric[8]+"</font>"+objFun.ConvertGBBig("题,每题")+
								"<font color='#ff0000'>"+strFen[8]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strMemoRule[8]+")<br><br>";
						else
							labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labITitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strRubric[8]+"</font>题,每题<font color='#ff0000'>"+strFen[8]+"</font>分),说明:"+strMemoRule[8]+")<br><br>";

						// Operation questions go to DataGridI, paired with the O arrays.
						ShowORubric(strORubric,strFen[8],strSort[8]);
					}
					//判断综合题是否要批改
					string strCJDrubric=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckJRubric'","ParmValue").Trim();
					// The comprehensive section also needs the system parameter IsCheckJRubric to
					// be "Y".
					if( (strCJDrubric.Trim()=="Y" ) &&(strRubric[9]!="0") && (strTmpJ=="Y"))
					{
						intTmpTitle++;
						labJTitle.Visible=true;
						if(strRubric[9].ToString().Trim()=="0")
						{
							labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labJTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								"共<font color='#ff0000'>0 </font>题,每题<font color='#ff0000'>0</font>分),说明:"+strMemoRule[9]+")<br><br>";
						}
						else
						{
							// The count is the number of '_' parts in field 9, and the points show
							// with '_' turned into " /". For example, "a_b" counts 2 and points
							// "3_2" show as "3 /2".
							labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(intTmpTitle)+labJTitle.Text+"</b>&nbsp;&nbsp;&nbsp;&nbsp;("+
								"共<font color='#ff0000'>"+Convert.ToString(strRubric[9].ToString().Split('_').Length)+"</font>题,每题每空<font color='#ff0000'>"+strFen[9].Replace("_"," /")+"</font>分),说明:"+strMemoRule[9]+")<br><br>";
						}
						// The whole '_' points list goes to ShowJRubric; the submit handler splits
						// it again and takes the element at each row's index.
						ShowJRubric(strJRubric,strFen[9],strSort[9]);
					}
				}
				else
				{
					// Reached when RubricDist has one field or none; the message is converted when
					// the style cookie is "Y".
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");
					else
						Response.Write("<script>alert('没有找到相关数据！')</script>");
					return;
				}
			}
			catch(Exception eb)
			{
				Response.Write("<script>alert('"+eb.Message+"')</script>");
			}
		}
	
		/// <summary>
		/// Fill-in rendering; the other Show*Rubric methods follow the same steps. Build WHERE
		/// ID='a' or ID='b' from the '#' ID list, append the section's SortInfo text as the ORDER
		/// BY, bind, then decorate each row. Row i is paired with strFAnswer[i] and strFFen[i], so
		/// the ORDER BY must give the order in which the answers were stored.
		/// </summary>
		private void ShowFRubric(string strRubric,string strFen,string strSort)
		{
			DataGridD.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			// SqlDataAdapter.Fill opens and closes the connection itself when it is closed, so no
			// explicit Open is needed.
			objCmd.Fill(objDs,"FRubric");

			DataGridD.DataSource = objDs.Tables["FRubric"].DefaultView;
			DataGridD.DataBind();
	
			// Each row has its own try/catch: a failure, such as fewer stored answers than rows,
			// leaves that row partly filled, and the loop moves on to the next row.
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridD.Items[i].FindControl("labDDataTitle");
					// Prefixes the question text with its 1-based position in the grid.
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridD.Items[i].FindControl("labDFileName");
					Label myLabVodFileName=(Label)DataGridD.Items[i].FindControl("labDVodFile");
					// Text longer than 6 characters is taken as a real file name and turned into a
					// download link; shorter values stay as they are.
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";
					//答案的显示
					Label myLabOKDAnswer=(Label)DataGridD.Items[i].FindControl("labOKDAnswer");
	
					// The reference answer's '#' separators become full-width commas, then
					// adjacent pairs are removed. The pair replace runs first, so "a##b" becomes
					// "a，，b" and then "ab", and a run of three leaves one comma.
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("#","，");
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("#","，");
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("，，","");
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("，，，","");
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("，，，，","");
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace("，，，，，","");

					// ":/" in the reference answer marks alternatives and is shown as 或者.
					myLabOKDAnswer.Text=myLabOKDAnswer.Text.Replace(":/","或者");
	
					Label myLabUserAnswer=(Label)DataGridD.Items[i].FindControl("labDUserAnswer");
					// The examinee's text is HTML-encoded before the same comma clean-up, so it
					// cannot inject markup.
					myLabUserAnswer.Text=Server.HtmlEncode(strFAnswer[i].Replace("#","，"));
					myLabUserAnswer.Text=myLabUserAnswer.Text.Replace("，，","");
					myLabUserAnswer.Text=myLabUserAnswer.Text.Replace("，，，","");
					myLabUserAnswer.Text=myLabUserAnswer.Text.Replace("，，，，","");
					myLabUserAnswer.Text=myLabUserAnswer.Text.Replace("，，，，，","");

					TextBox myTxtFen=(TextBox)DataGridD.Items[i].FindControl("txtDFen");
					// Prefills the score box with the saved score, and only non-empty saved scores
					// are added to the running total; a non-numeric one throws and is absorbed by
					// the row's catch.
					myTxtFen.Text=strFFen[i].Trim();
					if (strFFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strFFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridD.Items[i].FindControl("labDFen");
					// Per-question points; the submit handler reads this label back as the row's
					// maximum.
					myLabFen.Text=strFen;

				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Short answer follows the ShowFRubric steps on DataGridE with the A arrays, and adds
		/// keyword highlighting against the reference answer.
		/// </summary>
		private void ShowARubric(string strRubric,string strFen,string strSort)
		{
			DataGridE.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"ARubric");

			DataGridE.DataSource = objDs.Tables["ARubric"].DefaultView;
			DataGridE.DataBind();
	
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridE.Items[i].FindControl("labEDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridE.Items[i].FindControl("labEFileName");
					Label myLabVodFileName=(Label)DataGridE.Items[i].FindControl("labEVodFile");
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";

					Label myLabUserAnswer=(Label)DataGridE.Items[i].FindControl("labEUserAnswer");
					TextBox myTxtFen=(TextBox)DataGridE.Items[i].FindControl("txtEFen");
					// Encoding escapes all markup; the encoded <br/> is then restored so stored
					// line breaks still render.
					myLabUserAnswer.Text=Server.HtmlEncode(strAAnswer[i]).Replace("&lt;br/&gt;","<br/>");
					myTxtFen.Text=strAFen[i].Trim();
					if (strAFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strAFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridE.Items[i].FindControl("labEFen");
					myLabFen.Text=strFen;
			
					//与考虑预期结果相比较关键字变色
					Label myLabOKEAnswer=(Label)DataGridE.Items[i].FindControl("labOKEAnswer");
					// Each comma-separated keyword of the reference answer is wrapped in blue
					// wherever it appears in the answer. An empty keyword, including an empty
					// reference answer, makes String.Replace throw; the row's catch absorbs it,
					// and by then the row's other fields are already set.
					string[] strAnswerRubric=myLabOKEAnswer.Text.Split(',');
					for(int j=0;j<strAnswerRubric.Length;j++)
						myLabUserAnswer.Text=myLabUserAnswer.Text.Replace(strAnswerRubric[j].Trim(),"<font color='blue'>"+strAnswerRubric[j].Trim()+"</font>");
				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Essay follows the ShowFRubric steps on DataGridF with the C arrays; it adds a character
		/// count and has no keyword highlighting.
		/// </summary>
		private void ShowCRubric(string strRubric,string strFen,string strSort)
		{
			DataGridF.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"CRubric");

			DataGridF.DataSource = objDs.Tables["CRubric"].DefaultView;
			DataGridF.DataBind();
	
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridF.Items[i].FindControl("labFDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridF.Items[i].FindControl("labFFileName");
					Label myLabVodFileName=(Label)DataGridF.Items[i].FindControl("labFVodFile");
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";

					Label myLabUserAnswer=(Label)DataGridF.Items[i].FindControl("labFUserAnswer");
					TextBox myTxtFen=(TextBox)DataGridF.Items[i].FindControl("txtFFen");
					// The count is the length of objFun.RemoveHTML applied to the raw answer,
					// shown ahead of the encoded text.
					myLabUserAnswer.Text="<font color='#0000ff'>作文总字数：("+objFun.RemoveHTML(strCAnswer[i]).Length.ToString()+")</font><br>"+Server.HtmlEncode(strCAnswer[i]).Replace("&lt;br/&gt;","<br/>");
					myTxtFen.Text=strCFen[i].Trim();
					if (strCFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strCFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridF.Items[i].FindControl("labFFen");
					myLabFen.Text=strFen;

				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Discussion follows the ShowARubric steps on DataGridG with the T arrays, including
		/// keyword highlighting.
		/// </summary>
		private void ShowTRubric(string strRubric,string strFen,string strSort)
		{
			DataGridG.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"TRubric");

			DataGridG.DataSource = objDs.Tables["TRubric"].DefaultView;
			DataGridG.DataBind();
	
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridG.Items[i].FindControl("labGDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridG.Items[i].FindControl("labGFileName");
					Label myLabVodFileName=(Label)DataGridG.Items[i].FindControl("labGVodFile");
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";
					Label myLabUserAnswer=(Label)DataGridG.Items[i].FindControl("labGUserAnswer");
					TextBox myTxtFen=(TextBox)DataGridG.Items[i].FindControl("txtGFen");
					myLabUserAnswer.Text=Server.HtmlEncode(strTAnswer[i]).Replace("&lt;br/&gt;","<br/>");
					myTxtFen.Text=strTFen[i].Trim();
					if (strTFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strTFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridG.Items[i].FindControl("labGFen");
					myLabFen.Text=strFen;

					//与考虑预期结果相比较关键字变色
					Label myLabOKGAnswer=(Label)DataGridG.Items[i].FindControl("labOKGAnswer");
					// Same keyword highlighting as ShowARubric, including its empty-keyword
					// behaviour.
					string[] strAnswerRubric=myLabOKGAnswer.Text.Split(',');
					for(int j=0;j<strAnswerRubric.Length;j++)
						myLabUserAnswer.Text=myLabUserAnswer.Text.Replace(strAnswerRubric[j].Trim(),"<font color='blue'>"+strAnswerRubric[j].Trim()+"</font>");
	
				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Analysis follows the ShowARubric steps on DataGridH with the AN arrays, including
		/// keyword highlighting.
		/// </summary>
		private void ShowANRubric(string strRubric,string strFen,string strSort)
		{
			DataGridH.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"ANRubric");

			DataGridH.DataSource = objDs.Tables["ANRubric"].DefaultView;
			DataGridH.DataBind();
	
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridH.Items[i].FindControl("labHDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridH.Items[i].FindControl("labHFileName");
					Label myLabVodFileName=(Label)DataGridH.Items[i].FindControl("labHVodFile");
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";
					Label myLabUserAnswer=(Label)DataGridH.Items[i].FindControl("labHUserAnswer");
					TextBox myTxtFen=(TextBox)DataGridH.Items[i].FindControl("txtHFen");
					myLabUserAnswer.Text=Server.HtmlEncode(strANAnswer[i]).Replace("&lt;br/&gt;","<br/>");
					myTxtFen.Text=strANFen[i].Trim();
					if (strANFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strANFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridH.Items[i].FindControl("labHFen");
					myLabFen.Text=strFen;
			
					//与考虑预期结果相比较关键字变色
					Label myLabOKHAnswer=(Label)DataGridH.Items[i].FindControl("labOKHAnswer");
					string[] strAnswerRubric=myLabOKHAnswer.Text.Split(',');
					for(int j=0;j<strAnswerRubric.Length;j++)
						myLabUserAnswer.Text=myLabUserAnswer.Text.Replace(strAnswerRubric[j].Trim(),"<font color='blue'>"+strAnswerRubric[j].Trim()+"</font>");
		
				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Operation follows the ShowFRubric steps on DataGridI with the O arrays; answers,
		/// question files and reference answers are file names shown as download links.
		/// </summary>
		private void ShowORubric(string strRubric,string strFen,string strSort)
		{
			DataGridI.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"IRubric");

			DataGridI.DataSource = objDs.Tables["IRubric"].DefaultView;
			DataGridI.DataBind();
	
			for(int i=0;i<DataGridI.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridI.Items[i].FindControl("labIDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridI.Items[i].FindControl("labIFileName");
					Label myLabVodFileName=(Label)DataGridI.Items[i].FindControl("labIVodFile");
					Label myLabIAnswer=(Label)DataGridI.Items[i].FindControl("labIAnswer");
					Label myLabOKAnswer=(Label)DataGridI.Items[i].FindControl("labOKIAnswer");
					// The question-file and answer-file labels use the same longer-than-6 test as
					// attachments to decide whether to become links.
					if(myLabIAnswer.Text.Length>6)
						myLabIAnswer.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabIAnswer.Text+"' target='_blank'>下载原题</a>";
					if(myLabOKAnswer.Text.Length>6)
						myLabOKAnswer.Text="<a href='../FrmDownLoad.aspx?FileName="+myLabOKAnswer.Text+"' target='_blank'>下载答案</a>";
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";
	
					Label myLabUserAnswer=(Label)DataGridI.Items[i].FindControl("labIUserAnswer");
					// A stored answer longer than 6 characters is treated as an uploaded file
					// name; otherwise the row shows 未填写.
					if(strOAnswer[i].Trim().Length>6)
						myLabUserAnswer.Text="<a href='../FrmDownLoad.aspx?FileName="+strOAnswer[i] +"' target='_blank'>查看考生答案</a>";
					else
						myLabUserAnswer.Text="未填写";
					TextBox myTxtFen=(TextBox)DataGridI.Items[i].FindControl("txtIFen");
					myTxtFen.Text=strOFen[i].Trim();
					if (strOFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strOFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridI.Items[i].FindControl("labIFen");
					myLabFen.Text=strFen;

				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}
		/// <summary>
		/// Comprehensive follows the ShowFRubric steps on DataGridJ with the J arrays. Every row's
		/// points label gets the full '_'-separated list rather than a single value.
		/// </summary>
		private void ShowJRubric(string strRubric,string strFen,string strSort)
		{
			DataGridJ.Visible=true;
			int intTmpCount=0;

			string strTitle="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,"+
				"VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";

			//解析题目
			string[] strTmpRubric=strRubric.Split('#');
			if (strTmpRubric.Length>0)
			{
				for(int i=0;i<strTmpRubric.Length;i++)
					if(strWhere.Length<=0)
						strWhere=" where ID='"+strTmpRubric[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strTmpRubric[i]+"'";
			}
			strWhere=strWhere+" order by "+ strSort;

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objCmd = new SqlDataAdapter(strTitle+strWhere, objConn);
			DataSet objDs=new DataSet();
			objCmd.Fill(objDs,"JRubric");

			DataGridJ.DataSource = objDs.Tables["JRubric"].DefaultView;
			DataGridJ.DataBind();
	
			for(int i=0;i<DataGridJ.Items.Count;i++)
			{
				try
				{
					intTmpCount++;
					Label myLabTitle=(Label)DataGridJ.Items[i].FindControl("labJDataTitle");
					myLabTitle.Text=intTmpCount.ToString()+"、"+myLabTitle.Text.ToString();

					Label myLabFileName=(Label)DataGridJ.Items[i].FindControl("labJFileName");
					Label myLabVodFileName=(Label)DataGridJ.Items[i].FindControl("labJVodFile");
					if(myLabFileName.Text.Length>6)
						myLabFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLabFileName.Text+"' target='_blank'>查看附件</a>";
					if(myLabVodFileName.Text.Length>6)
						myLabVodFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('"+myLabVodFileName.Text+"')>在线播放</a>";

					Label myLabUserAnswer=(Label)DataGridJ.Items[i].FindControl("labJUserAnswer");
					TextBox myTxtFen=(TextBox)DataGridJ.Items[i].FindControl("txtJFen");
					myLabUserAnswer.Text=Server.HtmlEncode(strJAnswer[i]).Replace("&lt;br/&gt;","<br/>");
					myTxtFen.Text=strJFen[i].Trim();
					if (strJFen[i].Trim().Length>0)
						dblGetCheckFen=dblGetCheckFen+Convert.ToDouble(strJFen[i].Trim());

					//添加分数
					Label myLabFen=(Label)DataGridJ.Items[i].FindControl("labJFen");
					// The submit handler splits this list on '_' and takes the element matching
					// the row index.
					myLabFen.Text=strFen;

				}
				catch
				{
				}

			}

			objCmd.Dispose();
			objDs.Clear();
			objDs.Dispose();
			objConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the click handlers before base.OnInit, so
		/// they are in place when those events fire.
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
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.ImgReturn.Click += new System.Web.UI.ImageClickEventHandler(this.ImgReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion

		/// <summary>
		/// Validates every visible grid in order D to J and stops at the first bad row, then writes
		/// all sections at once. Nothing is written unless every shown row passes.
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//老师姓名
			string FUserName="还未批改";
			// 还未批改 is the same literal the completion query looks for; a section's name changes
			// only when at least one of its rows passes validation.
			string EUserName="还未批改";
			string CUserName="还未批改";
			string TUserName="还未批改";
			string ANUserName="还未批改";
			string OUserName="还未批改";
			string JUserName="还未批改";
	
			//题目分数
			string FRubicFen="";
			string ERubicFen="";
			string CRubicFen="";
			string TRubicFen="";
			string ANRubicFen="";
			string ORubicFen="";
			string JRubicFen="";
	
			string UserAnswerFen="";
			string UserAnswerTRubricFen="";
			string UserAnswerANRubricFen="";

			// Shared by all sections; once set, strMemo is also set, so the remaining sections are
			// skipped.
			bool bolFlag=false;  
			string strMemo="";//检查批改正确性的提示

			// Sum of the new scores from all validated rows, including the +/- adjustments for the
			// sections that have them.
			double dblCheckFen=0;//检查每条问题老师批改分数的正确性，同时求考生的得分的数量
	
			double dblMaxScore=0;//所批改题目每条的合理分数
			double dblUserScore=0;//老师实际批改的分数

			//---------------------------检查批改的正确性----------------
			//判断填空题
			if(DataGridD.Visible==true)
			{
				// A fill-in row fails if its score is empty or not a number, or lies outside 0 to
				// the points in labDFen; with points 2, an entry of 2.5 is rejected.
				for (int i=0;i<DataGridD.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridD.Items[i].FindControl("labDFen");
					TextBox myTxtFen=(TextBox)DataGridD.Items[i].FindControl("txtDFen");

					if(myTxtFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="填空题未批改完成或非法批改！";
						break;
					}
					// Records the marker's name as the checker of this section.
					FUserName=myUserName.Value.Trim();
					// Scores are joined with a trailing '|', for example "2|1.5|", the format
					// ShowUserAnswer splits on reload.
					FRubicFen=FRubicFen+myTxtFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}

			//判断简答题
			if(DataGridE.Visible==true && strMemo.Trim()=="")
			{
				// Short answer combines a base score with a +/- adjustment; an empty base is taken
				// as 0, but the adjustment box must be filled.
				for (int i=0;i<DataGridE.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridE.Items[i].FindControl("labEFen");
					TextBox myTxtFen=(TextBox)DataGridE.Items[i].FindControl("txtEFen");
					TextBox myTxtUserFen=(TextBox)DataGridE.Items[i].FindControl("txtUserEFen");
					DropDownList myDDLUserFen=(DropDownList)DataGridE.Items[i].FindControl("DDLUserEFen");

					if(myTxtFen.Text.Trim()=="")
						myTxtFen.Text="0";

					if(myTxtFen.Text.Trim()=="" || myTxtUserFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						// With base 3, "-" and adjustment 1, the row scores 2, and that result is
						// what must lie within 0 to the points.
						if(myDDLUserFen.SelectedItem.Value=="+")
							dblUserScore=dblUserScore+Convert.ToDouble(myTxtUserFen.Text.Trim());
						else
							dblUserScore=dblUserScore-Convert.ToDouble(myTxtUserFen.Text.Trim());

						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="简答题未批改完成或非法批改！";
						break;
					}
					EUserName=myUserName.Value.Trim();
					// The base scores and the signed adjustments are stored in separate columns,
					// for example "3|" and "-1|".
					ERubicFen=ERubicFen+myTxtFen.Text.Trim()+"|";
					UserAnswerFen=UserAnswerFen+myDDLUserFen.SelectedItem.Value+myTxtUserFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
			
			//判断作文题
			if(DataGridF.Visible==true && strMemo.Trim()=="")
			{
				// Essay rows are validated like fill-in rows, against the labFFen points of each
				// DataGridF item.
				for (int i=0;i<DataGridF.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridF.Items[i].FindControl("labFFen");
					TextBox myTxtFen=(TextBox)DataGridF.Items[i].FindControl("txtFFen");

					if(myTxtFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="作文题未批改完成或非法批改！";
						break;
					}
					CUserName=myUserName.Value.Trim();
					CRubicFen=CRubicFen+myTxtFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
					
			//判断论述题
			if(DataGridG.Visible==true && strMemo.Trim()=="")
			{
				// Discussion rows use the same base plus adjustment rule as short answer.
				for (int i=0;i<DataGridG.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridG.Items[i].FindControl("labGFen");
					TextBox myTxtFen=(TextBox)DataGridG.Items[i].FindControl("txtGFen");
					TextBox myTxtUserFen=(TextBox)DataGridG.Items[i].FindControl("txtUserGFen");
					DropDownList myDDLUserFen=(DropDownList)DataGridG.Items[i].FindControl("DDLUserGFen");

					if(myTxtFen.Text.Trim()=="")
						myTxtFen.Text="0";

					if(myTxtFen.Text.Trim()=="" || myTxtUserFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						if(myDDLUserFen.SelectedItem.Value=="+")
							dblUserScore=dblUserScore+Convert.ToDouble(myTxtUserFen.Text.Trim());
						else
							dblUserScore=dblUserScore-Convert.ToDouble(myTxtUserFen.Text.Trim());

						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="论述题未批改完成或非法批改！";
						break;
					}
					TUserName=myUserName.Value.Trim();
					TRubicFen=TRubicFen+myTxtFen.Text.Trim()+"|";
					UserAnswerTRubricFen=UserAnswerTRubricFen+myDDLUserFen.SelectedItem.Value+myTxtUserFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
	
			//判断分析题
			if(DataGridH.Visible==true && strMemo.Trim()=="")
			{
				// Analysis rows use the same base plus adjustment rule as short answer.
				for (int i=0;i<DataGridH.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridH.Items[i].FindControl("labHFen");
					TextBox myTxtFen=(TextBox)DataGridH.Items[i].FindControl("txtHFen");
					TextBox myTxtUserFen=(TextBox)DataGridH.Items[i].FindControl("txtUserHFen");
					DropDownList myDDLUserFen=(DropDownList)DataGridH.Items[i].FindControl("DDLUserHFen");

					if(myTxtFen.Text.Trim()=="")
						myTxtFen.Text="0";

					if(myTxtFen.Text.Trim()=="" || myTxtUserFen.Text.Trim()=="")
						bolFlag=true;				

					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						if(myDDLUserFen.SelectedItem.Value=="+")
							dblUserScore=dblUserScore+Convert.ToDouble(myTxtUserFen.Text.Trim());
						else
							dblUserScore=dblUserScore-Convert.ToDouble(myTxtUserFen.Text.Trim());

						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="分析题未批改完成或非法批改！";
						break;
					}
					ANUserName=myUserName.Value.Trim();
					ANRubicFen=ANRubicFen+myTxtFen.Text.Trim()+"|";
					UserAnswerANRubricFen=UserAnswerANRubricFen+myDDLUserFen.SelectedItem.Value+myTxtUserFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
	
			//判断操作题
			if(DataGridI.Visible==true && strMemo.Trim()=="")
			{
				// Operation rows are validated like fill-in rows.
				for (int i=0;i<DataGridI.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridI.Items[i].FindControl("labIFen");
					TextBox myTxtFen=(TextBox)DataGridI.Items[i].FindControl("txtIFen");

					if(myTxtFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						dblMaxScore=Convert.ToDouble(myLabFen.Text.Trim());
					}
					catch
					{
						bolFlag=true;				
					}
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="操作题未批改完成或非法批改！";
						break;
					}
					OUserName=myUserName.Value.Trim();
					ORubicFen=ORubicFen+myTxtFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
	
			//判断综合题
			if(DataGridJ.Visible==true && strMemo.Trim()=="")
			{
				// The comprehensive maximum is the points of one blank times the number of blanks
				// in the question text.
				for (int i=0;i<DataGridJ.Items.Count;i++)
				{
					Label myLabFen=(Label)DataGridJ.Items[i].FindControl("labJFen");
					Label myLabTitle=(Label)DataGridJ.Items[i].FindControl("labJDataTitle");
					// Blanks are runs of "___"; the text is split on them and the number of parts
					// minus one is the blank count. For "A ___ and ___ ." that gives 3 parts and
					// so 2 blanks; with points "3_2", row 0 may score at most 3×2=6.
					string[] strTitleRC=myLabTitle.Text.Replace("___","〓").Split('〓');

					string[] strTmpFen=myLabFen.Text.Trim().Split('_');

					TextBox myTxtFen=(TextBox)DataGridJ.Items[i].FindControl("txtJFen");

					if(myTxtFen.Text.Trim()=="")
						bolFlag=true;				
					try
					{
						dblUserScore=Convert.ToDouble(myTxtFen.Text.Trim());
						// Row i takes element i of the '_' points list; a row beyond the list's
						// length throws and counts as a failed row.
						dblMaxScore=Convert.ToDouble(Convert.ToDouble(strTmpFen[i])*(strTitleRC.Length-1));
					}
					catch
					{
						bolFlag=true;				
					}
					if(dblUserScore<0 || dblUserScore>dblMaxScore)
						bolFlag=true;				
					if(bolFlag)
					{
						strMemo="综合题未批改完成或非法批改！";
						break;
					}

					JUserName=myUserName.Value.Trim();
					JRubicFen=JRubicFen+myTxtFen.Text.Trim()+"|";
					dblCheckFen=dblCheckFen+dblUserScore;
				}
			}
	

			//---------------------------检查批改的正确性----------------

			if(bolFlag)
			{
				// Shows only the first failing section's message and writes nothing.
				Response.Write("<script>alert('"+strMemo+"')</script>");	
				return;
			}

			//更新数据库
			string strUpdate="";
			string strUpdateExamUser="";

			string strUpdateF="";
			string strUpdateFUser="";

			string strUpdateE="";

			string strUpdateC="";

			string strUpdateT="";
	
			string strUpdateAN="";

			string strUpdateO="";

			string strUpdateJ="";

			// A section's columns are added to the update only when at least one of its scores
			// passed validation, so hidden or empty sections keep their stored values.
			if(FRubicFen!="")
				strUpdateF=",CheckUserF='"+SqlText(FUserName)+"',RubricFFen='"+FRubicFen+"'";
			if(ERubicFen!="")
				strUpdateE=",CheckUserA='"+SqlText(EUserName)+"',RubricAFen='"+ERubicFen+"',RubricUserAFen='"+UserAnswerFen+"'";
			if(CRubicFen!="")
				strUpdateC=",CheckUserC='"+SqlText(CUserName)+"',RubricCFen='"+CRubicFen+"'";
			if(TRubicFen!="")
				strUpdateT=",CheckUserT='"+SqlText(TUserName)+"',RubricTFen='"+TRubicFen+"',RubricUserTFen='"+UserAnswerTRubricFen+"'";
			if(ANRubicFen!="")
				strUpdateAN=",CheckUserAN='"+SqlText(ANUserName)+"',RubricANFen='"+ANRubicFen+"',RubricUserANFen='"+UserAnswerANRubricFen+"'";
			if(ORubicFen!="")
				strUpdateO=",CheckUserO='"+SqlText(OUserName)+"',RubricOFen='"+ORubicFen+"'";
			if(JRubicFen!="")
				strUpdateJ=",CheckUserJ='"+SqlText(JUserName)+"',RubricJFen='"+JRubicFen+"'";
	
			// Setting UserCode to its own value gives a SET clause that each optional fragment can
			// extend with a leading comma.
			strUpdate="Update "+"[CheckPaper]"+" set UserCode='"+SqlText(strUserCode)+"'";
			strUpdate=strUpdate+strUpdateF+strUpdateE+strUpdateC+strUpdateT+strUpdateAN+strUpdateO+strUpdateJ;
			strUpdate=strUpdate+" where PaperID="+intPaperID+" and UserCode='"+SqlText(strUserCode)+"'";
	
			// Re-reads the examinee's current stored total instead of trusting the value kept in
			// ViewState.
			ViewState["GetCountFen"]=objFun.GetValues("select GetCountFen from ExamUser where UserCode='"+SqlText(strUserCode)+"' and PaperID="+intPaperID,"GetCountFen");

			// The new total is the stored total plus the new scores; the old scores in labCheckFen
			// are subtracted below. For example, stored 50 including 8 from these sections, plus
			// new scores of 10, gives 50+10−8 = 52.
			dblCheckFen=Convert.ToDouble(ViewState["GetCountFen"].ToString())+dblCheckFen;
			// Runs before the completion check so that check sees the checker names just written.
			objFun.ExecuteSql(strUpdate);
			
			//检测考生的试卷是否全部批改完成
			if(objFun.GetValues("select UserCode from "+"[CheckPaper]"+" where (CheckUserF='还未批改' or CheckUserA='还未批改' or "+ 
				" CheckUserC='还未批改' or "+
				" CheckUserT='还未批改' or "+ 
				" CheckUserAN='还未批改' or "+ 
				" CheckUserO='还未批改' or "+ 
				" CheckUserJ='还未批改') and PaperID="+intPaperID+" and UserCode='"+SqlText(strUserCode)+"'","UserCode")=="")
			{
				//说明批改完成
				strUpdateExamUser="update ExamUser set Flag='E',GetCountFen="+dblCheckFen+"-"+Convert.ToDouble(labCheckFen.Text.Trim())+
					" where PaperID="+intPaperID+" and UserCode='"+SqlText(strUserCode)+"'";
				// The same final total, computed in code, decides the study points.
				double dblTmpCountFenTmp=dblCheckFen-Convert.ToDouble(labCheckFen.Text.Trim());//获取考试总分

				UpdateUserStudyFen(dblTmpCountFenTmp);
			}
			else
			{
				// At least one section is still unchecked, so Flag 'D' records a partial result
				// with the same total formula.
				strUpdateExamUser="update ExamUser set Flag='D',GetCountFen="+dblCheckFen+"-"+Convert.ToDouble(labCheckFen.Text.Trim())+
					" where PaperID="+intPaperID+" and UserCode='"+SqlText(strUserCode)+"'";
			}
			//关闭检查批改是否正确性的标签
			strUpdateFUser=";update CheckPaper set CheckStatus='A'  where UserCode='"+SqlText(strUserCode.Trim())+"' and PaperID="+intPaperID;

			// The ExamUser update and the release of the lock to 'A' are sent as one ';'-joined
			// batch before returning to the list page.
			try
			{
				objFun.ExecuteSql(strUpdateExamUser+strUpdateFUser);
				Response.Redirect("CheckPaperList.aspx" );
			}
			catch
			{
				// A failed batch shows a message (converted for the "Y" style) and leaves the
				// marker on the page.
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("提交批改试卷失败")+"！')</script>");
				else
					Response.Write("<script>alert('提交批改试卷失败！')</script>");
			}
		}
		//更新考生的学习考试积分
		private void UpdateUserStudyFen(double dblTmpCountFenTmp)
		{
			// Finds the GradeReule row of this paper whose MinValue to MaxValue range, inclusive
			// at both ends, contains the final total. For example, a total of 52 matches a 50 to
			// 59 range. No match gives 0 points, and a non-integer StudyFen throws.
			int intTotalScore=0;

			string strFen=objFun.GetValues("select StudyFen from GradeReule where PaperID="+intPaperID+" and ("+dblTmpCountFenTmp+">=MinValue  and "+dblTmpCountFenTmp+"<=MaxValue)","StudyFen");
			if(strFen.Trim()=="")
				strFen="0";
			intTotalScore=Convert.ToInt32(strFen);

			//添加或者更新积分表
			string strTestName=labExamName.Text.Trim();
			// Delete then insert keeps a single exam ('E') points row per examinee and paper, so a
			// later submission replaces the earlier points.
			objFun.ExecuteSql("delete  UserStudyFen where UserCode='"+SqlText(strUserCode)+"' and FormID="+intPaperID+" and ExamOrStudy='E'"+
				";insert into UserStudyFen(UserCode,ExamStudyName,StudyFen,InputDate,FormID,ExamOrStudy) values('"+SqlText(strUserCode)+"','"+SqlText(strTestName)+"','"+intTotalScore+
				"','"+DateTime.Now.ToShortDateString()+"','"+intPaperID+"','E')");
		}


		/// <summary>
		/// The lock is released only when the submit button is visible, so leaving a paper that
		/// another marker holds does not clear that marker's lock.
		/// </summary>
		private void ImgReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//老师退出批改（非正常方式）
			if(this.ImgButDefault.Visible==true)
				objFun.ExecuteSql("update CheckPaper set CheckStatus='A'  where UserCode='"+SqlText(strUserCode.Trim())+"' and PaperID="+intPaperID);
			Response.Redirect("CheckPaperList.aspx" );
		}
	}
}
