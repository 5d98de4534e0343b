/*
 * Shows one candidate's archived exam paper with the candidate's answers, scores and grading
 * status. Page_Load checks the login cookies and query values, then on the first request runs
 * three steps in a fixed order. LoadRubricTypeInfo fills the section title labels. ShowUserAnswer
 * loads the candidate's '|'-separated answers, scores and grader names into shared fields.
 * ShowPaperInfo reads the paper layout and, for each question type with a nonzero count, writes a
 * numbered header and calls the matching Show*Rubric method. Each of those methods binds one
 * DataGrid from ExamRubricInfo and pairs its i-th row with the i-th entry of the shared answer and
 * score arrays.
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
using System.Data.SqlClient;


namespace RalvoRa.GradeInfo
{
	public class LookArchiveUserPaper : System.Web.UI.Page
	{
		/// <summary>
		/// These controls are matched by name to the page markup; each section has a title label
		/// and a DataGrid, and ShowPaperInfo sets a section's label and grid visible only when the
		/// paper has a nonzero question count for that type.
		/// </summary>
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
		/// <summary>
		/// Receives the GetCountFen column of the archive row as plain text in ShowPaperInfo.
		/// </summary>
		protected System.Web.UI.WebControls.Label labCountFen;
		protected System.Web.UI.WebControls.Label labATitle;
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
		protected System.Web.UI.WebControls.Label labJTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridJ;
		protected System.Web.UI.WebControls.Label labITitle;
		protected System.Web.UI.WebControls.DataGrid DataGridI;

		/// <summary>
		/// Filled from Request.Cookies in Page_Load, where their values are URL-decoded in place;
		/// myUserStyle is read again later by ShowPaperInfo to choose between header variants.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		/// <summary>
		/// Shared helper instance whose CheckString, CheckInfo, ConvertGBBig and RemoveHTML methods
		/// are called throughout the page.
		/// </summary>
		PublicFun objFun=new PublicFun();

		//参数变量
		int intPaperID=0;
		string strUserCode="";
		/// <summary>
		/// Each strXCheck starts as the not-graded text (还未批改); ShowUserAnswer replaces it when the
		/// matching CheckUserX column holds anything else, and ShowPaperInfo embeds it at the end
		/// of that section's header.
		/// </summary>
		string strUserName="" , strSCheck = "还未批改" , strDCheck = "还未批改" , strBCheck = "还未批改" , strFCheck = "还未批改",strACheck = "还未批改",strCCheck = "还未批改",strTCheck = "还未批改",strANCheck = "还未批改",strOCheck = "还未批改",strJCheck = "还未批改";
		//考生答案类
		string[] strSAnswer,strDAnswer,strBAnswer,strFAnswer,strAAnswer,strCAnswer,strTAnswer,strANAnswer,strOAnswer,strJAnswer;
		//考生填写的分值
		string[] strUserAFen,strUserTFen,strUserANFen;
		//试题的默认分值
		string[] strSFen,strDFen,strBFen,strFFen,strAFen,strCFen,strTFen,strANFen,strOFen,strJFen;

		/// <summary>
		/// Runs on every request, but the database work happens only on the first one and only
		/// after the login cookie and the licence check pass.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced at once by the request's own cookie, so the variable
			// is null when the browser did not send that cookie.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Only ExamUserCode is tested; the other four cookies are decoded below without a null
			// test, so they must be present whenever ExamUserCode is.
			if(myUserCode==null || myUserCode.Value=="")
			{
				// The script sends the top-level window to Index.htm; Response.End stops the
				// request, so nothing below runs for a visitor without a user code.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Decoding in place means later comparisons, such as myUserStyle.Value=="Y", see
				// the plain value rather than the URL-encoded one.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				//取得页面参数值
				intPaperID=Convert.ToInt32(Request["ID"].ToString());
				// The ID, UserCode and UserName query values must all be present, since ToString
				// on a missing one throws, and ID must parse as an integer for Convert.ToInt32.
				// The user code is passed through objFun.CheckString before use.
				strUserCode=objFun.CheckString(Request["UserCode"].ToString());
				// For level "A" the query's UserCode is overridden with the logged-in code, so
				// such a user sees only their own paper whatever the link says; the ExamUserLevel
				// cookie must exist here.
				if(Request.Cookies["ExamUserLevel"].Value=="A")//考生只能查看自己的试卷
					strUserCode=objFun.CheckString(myUserCode.Value);
				// strUserName is only displayed, inside the labExamName title built by
				// ShowPaperInfo.
				strUserName=objFun.CheckString(Request["UserName"].ToString());

				// Data is loaded only on the first request; a postback skips all of it. If
				// objFun.CheckInfo() returns anything other than "Yes", only an alert is written
				// and no section is filled.
				if(!IsPostBack)
				{
					//查看是否过期
					if( objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// Order matters. Titles must exist before ShowPaperInfo wraps them in
						// headers. ShowUserAnswer must run before ShowPaperInfo because the
						// Show*Rubric methods it calls index the answer arrays, and the headers
						// embed the strXCheck text.
						LoadRubricTypeInfo();							//读取题型类别
						//额外的变成文字
						if(myUserStyle.Value=="Y")
						{
							// With the style cookie set to "Y", the three fixed tip labels go
							// through objFun.ConvertGBBig, the same treatment ShowPaperInfo gives
							// the section headers.
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labFenTip.Text=objFun.ConvertGBBig(labFenTip.Text);
							labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
						}
						ShowUserAnswer();
						ShowPaperInfo();
					}
				}
			}
		}
		//加载题型信息
		private void LoadRubricTypeInfo()
		{
			// Counts the rows read so far and selects which title label receives the current row.
			int intN=0;
			// Rows arrive in ParmValue order with the 'I' entry left out; the n-th remaining row
			// names the n-th section, A through H.
			string strSql="select ParmName from SysParmInfo where ParmMemo='RubricType' and ParmValue<>'I' order by ParmValue";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			objConn.Open();
			SqlCommand objComm=new SqlCommand(strSql,objConn);
			// CloseConnection makes objRead.Close also close objConn, so the later Close and
			// Dispose calls only repeat that cleanup.
			SqlDataReader objRead=objComm.ExecuteReader(CommandBehavior.CloseConnection);
			while(objRead.Read())
			{
				// Only the first eight rows are used; any further row just advances intN.
				// labITitle and labJTitle are never set here and keep their markup text.
				switch (intN)  
				{
					case 0:
						labATitle.Text=objRead["ParmName"].ToString();
						break;
					case 1:
						labBTitle.Text=objRead["ParmName"].ToString();
						break;
					case 2:
						labCTitle.Text=objRead["ParmName"].ToString();
						break;
					case 3:
						labDTitle.Text=objRead["ParmName"].ToString();
						break;
					case 4:
						labETitle.Text=objRead["ParmName"].ToString();
						break;
					case 5:
						labFTitle.Text=objRead["ParmName"].ToString();
						break;
					case 6:
						labGTitle.Text=objRead["ParmName"].ToString();
						break;
					case 7:
						labHTitle.Text=objRead["ParmName"].ToString();
						break;
				}
				intN += 1;
			}
			// A label still blank after the reader, for example because fewer than eight rows came
			// back, falls back to a built-in name, such as 单选题 (single choice) for A.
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
				labFTitle.Text="写作题";
			if(labGTitle.Text.Trim()=="")
				labGTitle.Text="论述题";
			if(labHTitle.Text.Trim()=="")
				labHTitle.Text="分析题";

			objRead.Close ();
			objComm.Dispose();
			objConn.Close();
			objConn.Dispose();
		}
		//显示考生答案
		private void ShowUserAnswer()
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			objConn.Open();
			// The paper ID is concatenated as the int's text while the user code is bound as
			// @UserCode; only the first matching row is read.
			SqlCommand objComm=new SqlCommand("select * from GradeArchiveFile where UserCode=@UserCode and ID=" + intPaperID ,objConn);
			objComm.Parameters.AddWithValue("@UserCode",strUserCode.Trim ());
			SqlDataReader objRead=objComm.ExecuteReader(CommandBehavior.CloseConnection);
			// One archive row per user and paper holds every answer, score and grader column used
			// by the Show*Rubric methods.
			if(objRead.Read())
			{
				// Each column is one string with one entry per question, separated by '|', in the
				// same order as the rows the matching Show method binds. Example: RubricSWrite
				// "A|C|B" becomes {"A","C","B"}, so the second single-choice row shows "C". Trim
				// is applied before Split, so only the outer ends lose spaces.
				strSAnswer=objRead["RubricSWrite"].ToString().Trim().Split('|');
				strDAnswer=objRead["RubricDWrite"].ToString().Trim().Split('|');
				strBAnswer=objRead["RubricBWrite"].ToString().Trim().Split('|');
				strFAnswer=objRead["RubricFWrite"].ToString().Trim().Split('|');
				strAAnswer=objRead["RubricAWrite"].ToString().Trim().Split('|');
				strCAnswer=objRead["RubricCWrite"].ToString().Trim().Split('|');
				strTAnswer=objRead["RubricTWrite"].ToString().Trim().Split('|');
				strANAnswer=objRead["RubricANWrite"].ToString().Trim().Split('|');
				strOAnswer=objRead["RubricOWrite"].ToString().Trim().Split('|');
				strJAnswer=objRead["RubricJWrite"].ToString().Trim().Split('|');

				// Fen columns hold the score already given per question, in the same order; they
				// are shown as text and parsed only for types A, T and AN, where a manual score is
				// added.
				strSFen=objRead["RubricSFen"].ToString().Trim().Split('|');
				strDFen=objRead["RubricDFen"].ToString().Trim().Split('|');
				strBFen=objRead["RubricBFen"].ToString().Trim().Split('|');
				strFFen=objRead["RubricFFen"].ToString().Trim().Split('|');
				strAFen=objRead["RubricAFen"].ToString().Trim().Split('|');
				strCFen=objRead["RubricCFen"].ToString().Trim().Split('|');
				strTFen=objRead["RubricTFen"].ToString().Trim().Split('|');
				strANFen=objRead["RubricANFen"].ToString().Trim().Split('|');
				strOFen=objRead["RubricOFen"].ToString().Trim().Split('|');
				strJFen=objRead["RubricJFen"].ToString().Trim().Split('|');

				// Manual scores are kept only for archive types A, T and AN (grids E, G and H); an
				// empty column splits into a single empty entry, which those Show methods treat as
				// no manual scores.
				strUserAFen=objRead["RubricUserAFen"].ToString().Trim().Split('|');
				strUserTFen=objRead["RubricUserTFen"].ToString().Trim().Split('|');
				strUserANFen=objRead["RubricUserANFen"].ToString().Trim().Split('|');

				// Any value other than the exact not-graded text, an empty one included, counts as
				// graded and is shown in red as the grader. Example: CheckUserS "T01" gives
				// 已经批改(<font color=red>T01</font>).
				if(objRead["CheckUserS"].ToString().Trim()!="还未批改")
					strSCheck="已经批改(<font color=red>" + objRead["CheckUserS"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserD"].ToString().Trim()!="还未批改")
					strDCheck="已经批改(<font color=red>" + objRead["CheckUserD"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserB"].ToString().Trim()!="还未批改")
					strBCheck="已经批改(<font color=red>" + objRead["CheckUserB"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserF"].ToString().Trim()!="还未批改")
					strFCheck="已经批改(<font color=red>" + objRead["CheckUserF"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserA"].ToString().Trim()!="还未批改")
					strACheck="已经批改(<font color=red>" + objRead["CheckUserA"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserC"].ToString().Trim()!="还未批改")
					strCCheck="已经批改(<font color=red>" + objRead["CheckUserC"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserT"].ToString().Trim()!="还未批改")
					strTCheck="已经批改(<font color=red>" + objRead["CheckUserT"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserAN"].ToString().Trim()!="还未批改")
					strANCheck="已经批改(<font color=red>" + objRead["CheckUserAN"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserO"].ToString().Trim()!="还未批改")
					strOCheck="已经批改(<font color=red>" + objRead["CheckUserO"].ToString().Trim() + "</font>)";
				if(objRead["CheckUserJ"].ToString().Trim()!="还未批改")
					strJCheck="已经批改(<font color=red>" + objRead["CheckUserJ"].ToString().Trim() + "</font>)";

				// Cleanup is repeated in both branches because the reader is closed only here,
				// after all columns have been read.
				objRead.Close ();
				objComm.Dispose();
				objConn.Close();
				objConn.Dispose();
			}
			else
			{
				// With no archive row, an alert is written and every answer array stays null.
				// ShowPaperInfo then finds no row either, its layout string stays empty, and no
				// Show*Rubric method runs.
				Response.Write ("<script>alert('此考生没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");
				objRead.Close ();
				objComm.Dispose();
				objConn.Close();
				objConn.Dispose();
			}
		}
		//生成试卷标题
		private string FunHao(int intTmp)
		{
			// Returns an empty string for any number outside 1–10; ShowPaperInfo counts at most
			// ten sections, so every shown section gets a numeral.
			string strFunHao="";
			switch(intTmp)
			{
				case 1:
					strFunHao="一、";
					break;
				case 2:
					strFunHao="二、";
					break;
				case 3:
					strFunHao="三、";
					break;
				case 4:
					strFunHao="四、";
					break;
				case 5:
					strFunHao="五、";
					break;
				case 6:
					strFunHao="六、";
					break;
				case 7:
					strFunHao="七、";
					break;
				case 8:
					strFunHao="八、";
					break;
				case 9:
					strFunHao="九、";
					break;
				case 10:
					strFunHao="十、";
					break;
			}
			return strFunHao;
		}

		//显示试卷明细信息
		private void ShowPaperInfo()
		{
			//试卷信息变量
			string strRubricDist="",strFenDist="",strMemoDist="",strSortInfo="",strRubricS="",strRubricD="";
			// These locals receive the archived layout; they stay empty when no row is found,
			// which drives the not-found branch at the end.
			string strRubricB="",strRubricF="",strRubricA="",strRubricC="",strRubricT="",strRubricAN="",strRubricO="",strRubricJ="";
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			objConn.Open();
			// The same row ShowUserAnswer already read is fetched again here, this time for the
			// header and layout columns.
			SqlCommand objComm=new SqlCommand("select * from GradeArchiveFile  where UserCode=@UserCode and ID=" + intPaperID ,objConn);
			objComm.Parameters.AddWithValue("@UserCode",strUserCode.Trim ());
			SqlDataReader objRead=objComm.ExecuteReader(CommandBehavior.CloseConnection);
			// Without a row nothing is assigned, RubricDist stays empty, and its split below has
			// only one element.
			if(objRead.Read())
			{
				//取得表信息数据
				labExamName.Text="查看【" + strUserName + "】" + objRead["ExamName"].ToString() + "试卷";
				// Subject, total marks and exam time are copied to the labels as stored, with no
				// formatting.
				labSubject.Text=objRead["SubjectName"].ToString();
				labFen.Text=objRead["PaperFen"].ToString();
				labTime.Text=objRead["ExamTime"].ToString();
				//取得试卷信息
				strRubricDist=objRead["RubricDist"].ToString();
				// FenDist, MemoDist and SortInfo are '#'-separated lists parallel to RubricDist.
				// Position k of each gives the per-question score, the memo text and the ORDER BY
				// text for the same question type.
				strFenDist=objRead["FenDist"].ToString();
				strMemoDist=objRead["MemoDist"].ToString();
				strSortInfo=objRead["SortInfo"].ToString();
				// Each RubricX column is a '#'-separated list of ExamRubricInfo IDs for that type,
				// passed whole to the matching Show method.
				strRubricS=objRead["RubricS"].ToString();
				strRubricD=objRead["RubricD"].ToString();
				strRubricB=objRead["RubricB"].ToString();
				strRubricF=objRead["RubricF"].ToString();
				strRubricA=objRead["RubricA"].ToString();
				strRubricC=objRead["RubricC"].ToString();
				strRubricT=objRead["RubricT"].ToString();
				strRubricAN=objRead["RubricAN"].ToString();
				strRubricO=objRead["RubricO"].ToString();
				strRubricJ=objRead["RubricJ"].ToString();
				// The total is shown exactly as stored; this page does not add up the per-question
				// scores.
				labCountFen.Text=objRead["GetCountFen"].ToString();
			}
			objRead.Close ();
			objComm.Dispose();
			objConn.Close();
			objConn.Dispose();
			//把字符串分解成数组
			string[] strRDist=strRubricDist.Split('#');
			string[] strFDist=strFenDist.Split('#');
			string[] strMDist=strMemoDist.Split('#');
			string[] strSInfo=strSortInfo.Split('#');
			// Only sections that are actually shown get a number, so the numerals stay
			// consecutive. Example: RubricDist "5#0#10#0#0#0#0#0#0#0" shows single choice as 一、
			// and true/false as 二、, with sections B and D skipped.
			int intNnum;
			intNnum=0;
			//以下显示各种题型的标题和说明，并加载各自的试题题库
			if(strRDist.Length>1)
			{
				// A layout with more than one entry is read at indexes 0–9 without a length check,
				// so it must hold all ten. "0" hides a type, and the comparison is on the exact
				// text, so " 0" would still show the section.
				if(strRDist[0]!="0")
				{
					intNnum+=1;
					labATitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						// The header holds the numeral, title, count, per-question score, memo and
						// grading status. With style "Y" the title and fixed words go through
						// objFun.ConvertGBBig, while the numbers, memo and status are inserted
						// unchanged.
						labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labATitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color=\'#ff0000\'>" + strRDist[0] + "</font>"+objFun.ConvertGBBig("题,每题") + "<font color=\'#ff0000\'>" + strFDist[0] + "</font>"+objFun.ConvertGBBig("分,说明")+":"+ strMDist[0] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strSCheck + "</b><br><br>";
					}
					else
					{
						labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labATitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[0] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[0] + "</font>分,说明:"+ strMDist[0] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strSCheck + "</b><br><br>";
					}
					// strSInfo[0] becomes the ORDER BY text in ShowSRubric, and the row order it
					// yields must match the order of the '|' entries in strSAnswer and strSFen.
					ShowSRubric(strRubricS,strSInfo[0]);
				}
				if(strRDist[1]!="0")
				{
					intNnum+=1;
					labBTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labBTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[1] + "</font>" +objFun.ConvertGBBig("题,每题") +"<font color=\'#ff0000\'>" + strFDist[1] + "</font>"+objFun.ConvertGBBig("分,说明")+":"+ strMDist[1] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strDCheck + "</b><br><br>";
					}
					else
					{
						labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labBTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[1] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[1] + "</font>分),说明:"+ strMDist[1] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strDCheck + "</b><br><br>";
					}
					// Position 1 is archive type D (multiple choice), shown in grid B with
					// strDCheck as its status.
					ShowDRubric(strRubricD,strSInfo[1]);
				}
				if(strRDist[2]!="0")
				{
					intNnum+=1;
					labCTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labCTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[2] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[2] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[2] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strBCheck + "</b><br><br>";
					}
					else
					{
						labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labCTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[2] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[2] + "</font>分),说明:" + strMDist[2] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strBCheck + "</b><br><br>";
					}
					// Position 2 is archive type B (true/false), shown in grid C with strBCheck.
					ShowBRubric(strRubricB,strSInfo[2]);
				}
				if(strRDist[3]!="0")
				{
					intNnum+=1;
					labDTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labDTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[3] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[3] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[3] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strFCheck + "</b><br><br>";
					}
					else
					{
						labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labDTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[3] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[3] + "</font>分),说明:" + strMDist[3] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strFCheck + "</b><br><br>";
					}
					// Position 3 is archive type F (fill in the blank), shown in grid D with
					// strFCheck.
					ShowFRubric(strRubricF,strSInfo[3]);
				}
				if(strRDist[4]!="0")
				{
					intNnum+=1;
					labETitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labETitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[4] + "</font>" +objFun.ConvertGBBig("题,每题") + "<font color=\'#ff0000\'>" + strFDist[4] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[4] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strACheck + "</b><br><br>";
					}
					else
					{
						labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labETitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[4] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[4] + "</font>分),说明:" + strMDist[4] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strACheck + "</b><br><br>";
					}
					// Position 4 is archive type A, shown in grid E with strACheck; this grid also
					// adds manual scores.
					ShowARubric(strRubricA,strSInfo[4]);
				}
				if(strRDist[5]!="0")
				{
					intNnum+=1;
					labFTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labFTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[5] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[5] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[5] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strCCheck + "</b><br><br>";
					}
					else
					{
						labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labFTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[5] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[5] + "</font>分),说明:" + strMDist[5] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strCCheck + "</b><br><br>";
					}
					// Position 5 is archive type C (essay), shown in grid F with strCCheck.
					ShowCRubric(strRubricC,strSInfo[5]);
				}
				if(strRDist[6]!="0")
				{
					intNnum+=1;
					labGTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labGTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[6] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[6] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[6] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strTCheck + "</b><br><br>";
					}
					else
					{
						labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labGTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[6] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[6] + "</font>分),说明:" + strMDist[6] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strTCheck + "</b><br><br>";
					}
					// Position 6 is archive type T, shown in grid G with strTCheck and manual
					// scores.
					ShowTRubric(strRubricT,strSInfo[6]);
				}
				if(strRDist[7]!="0")
				{
					intNnum+=1;
					labHTitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labHTitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[7] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[7] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[7] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strANCheck + "</b><br><br>";
					}
					else
					{
						labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labHTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[7] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[7] + "</font>分),说明:" + strMDist[7] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strANCheck + "</b><br><br>";
					}
					// Position 7 is archive type AN, shown in grid H with strANCheck and manual
					// scores.
					ShowANRubric(strRubricAN,strSInfo[7]);
				}
				if(strRDist[8]!="0")
				{
					intNnum+=1;
					// Position 8 uses labITitle, which LoadRubricTypeInfo does not fill, so this
					// title comes only from the markup.
					labITitle.Visible=true;
					if(myUserStyle.Value=="Y")
					{
						labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + objFun.ConvertGBBig(labITitle.Text) +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共")+ "<font color=\'#ff0000\'>" + strRDist[8] + "</font>" +objFun.ConvertGBBig("题,每题")+ "<font color=\'#ff0000\'>" + strFDist[8] + "</font>"+objFun.ConvertGBBig("分,说明")+":" + strMDist[8] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strOCheck + "</b><br><br>";
					}
					else
					{
						labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labITitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" + strRDist[8] + "</font>题,每题<font color=\'#ff0000\'>" + strFDist[8] + "</font>分),说明:" + strMDist[8] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strOCheck + "</b><br><br>";
					}
					// Archive type O answers are file names, so ShowORubric shows links rather
					// than text.
					ShowORubric(strRubricO,strSInfo[8]);
				}
				if(strRDist[9]!="0")
				{
					intNnum+=1;
					labJTitle.Visible=true;
					// The outer test has already rejected an exact "0", so this branch runs only
					// for a value that trims to "0" but is not exactly "0", such as " 0".
					if( strRDist[9].ToString().Trim()=="0")
					{
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labJTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>0 </font>题,每题<font color=\'#ff0000\'>0</font>分),说明:" + strMDist[9] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strJCheck + "</b><br><br>";
					}
					else
					{
						// Here the count is the number of '_'-separated parts, and the score text
						// swaps '_' for " /". Example: count entry "2_3_1" shows 3, and score
						// entry "1_2" shows "1 /2". The style cookie is not consulted for this
						// section.
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intNnum) + labJTitle.Text +"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color=\'#ff0000\'>" +Convert.ToString (strRDist[9].ToString().Split ('_').Length)+ "</font>题,每题每空<font color=\'#ff0000\'>" + strFDist[9].Replace("_"," /")+"</font>分),说明:" + strMDist[9] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'#009900\'><b>" + strJCheck + "</b><br><br>";
					}
					ShowJRubric(strRubricJ,strSInfo[9]);
				}
			}
			else
			{
				// Reached when the archive row is missing or RubricDist contains no '#'; the alert
				// text follows the style cookie like the headers.
				if(myUserStyle.Value=="Y")
					Response.Write ("<script>alert('" + objFun.ConvertGBBig("没有找到相关数据") + "！')</script>");
				else
					Response.Write ("<script>alert('没有找到相关数据！')</script>");
			}
		}

		//显示单选题库
		private void ShowSRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridA.Visible=true;
			// Numbers the questions from 1 within this section only, independent of the section
			// numeral.
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				// Builds "where ID='a' or ID='b' ..." from the IDs. Example: "12#40" gives where
				// ID='12' or ID='40'. Display order comes only from strSort, not from this list.
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'"; 
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 
				}
			}
			// strSort is placed after ORDER BY unchanged, so it must be a valid ordering for
			// ExamRubricInfo.
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			// SqlDataAdapter.Fill opens and closes the connection itself, which is why objConn is
			// never opened in this method.
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"SRubric");
			DataGridA.DataSource=objDS.Tables["SRubric"].DefaultView;
			DataGridA.DataBind();
			// i2 indexes three lists in step: the grid items, the DataTable rows and the answer
			// and score arrays. The arrays need at least as many entries as rows returned, or
			// indexing throws.
			for(int i2=0; i2< DataGridA.Items.Count ; i2++)
			{
				intNum+=1;
				// OptionAnswer holds the options separated by '#'. Indexes 0–5 are read, so it
				// must split into at least six parts; blank parts are skipped.
				string[] strTmp=objDS.Tables["SRubric"].Rows[i2]["OptionAnswer"].ToString().Split ('#');
				Label labTitle=(Label)DataGridA.Items[i2].FindControl("labADataTitle");			//标题
				Label labFile=(Label)DataGridA.Items[i2].FindControl("labAFileName");			//附件
				Label labVod=(Label)DataGridA.Items[i2].FindControl("labAVodFile");			//视频文件
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labOption=(Label)DataGridA.Items[i2].FindControl("labChooseDataA");		//选择题选项
				// An option is appended unchanged when its first two characters already form a
				// letter label (A or a followed by a space, 、 or .); otherwise "A、" is put in
				// front. Example: "Paris" becomes <br>A、Paris, and "A.Paris" stays <br>A.Paris. An
				// option shorter than two characters always gets the prefix.
				if(strTmp[0].Trim ()!="")
					if (strTmp[0].Trim ().Length>=2)
						if ( strTmp[0].Trim().Substring(0,2)!="A " && strTmp[0].Trim().Substring(0,2)!="a " && strTmp[0].Trim().Substring(0,2)!="A、"  && strTmp[0].Trim().Substring(0,2)!="a、" && strTmp[0].Trim().Substring(0,2)!="A." && strTmp[0].Trim().Substring(0,2)!="a." )
							labOption.Text=labOption.Text + "<br>A、" + strTmp[0];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[0];
					else
						labOption.Text=labOption.Text + "<br>A、" + strTmp[0];
				if(strTmp[1].Trim ()!="")
					if(strTmp[1].Trim ().Length>=2)
						if ( strTmp[1].Trim().Substring(0,2)!="B " && strTmp[1].Trim().Substring(0,2)!="b " && strTmp[1].Trim().Substring(0,2)!="B、"  && strTmp[1].Trim().Substring(0,2)!="b、"  && strTmp[1].Trim().Substring(0,2)!="B."  && strTmp[1].Trim().Substring (0,2)!="b." )
							labOption.Text=labOption.Text + "<br>B、" + strTmp[1];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[1];
					else
						labOption.Text=labOption.Text + "<br>B、" + strTmp[1];
				if(strTmp[2].Trim ()!="")
					if(strTmp[2].Trim ().Length>=2)
						if ( strTmp[2].Trim().Substring(0,2)!="C " && strTmp[2].Trim().Substring(0,2)!="c " && strTmp[2].Trim().Substring(0,2)!="C、"  && strTmp[2].Trim().Substring(0,2)!="c、" && strTmp[2].Trim().Substring(0,2)!="C." && strTmp[2].Trim().Substring(0,2)!="c."  )
							labOption.Text=labOption.Text + "<br>C、" + strTmp[2];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[2];
					else
						labOption.Text=labOption.Text + "<br>C、" + strTmp[2];
				if(strTmp[3].Trim ()!="")
					if(strTmp[3].Trim ().Length>=2)
						if ( strTmp[3].Trim().Substring(0,2)!="D " && strTmp[3].Trim().Substring(0,2)!="d " && strTmp[3].Trim().Substring(0,2)!="D."  && strTmp[3].Trim().Substring(0,2)!="d." && strTmp[3].Trim().Substring(0,2)!="D、" && strTmp[3].Trim().Substring(0,2)!="d、" )
							labOption.Text=labOption.Text + "<br>D、" + strTmp[3];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[3];
					else
						labOption.Text=labOption.Text + "<br>D、" + strTmp[3];
				if(strTmp[4].Trim ()!="")
					if(strTmp[4].Trim ().Length>=2)
						if ( strTmp[4].Trim().Substring(0,2)!="E " && strTmp[4].Trim().Substring(0,2)!="e " && strTmp[4].Trim().Substring(0,2)!="E." && strTmp[4].Trim().Substring(0,2)!="e."  && strTmp[4].Trim().Substring(0,2)!="E、" && strTmp[4].Trim().Substring(0,2)!="e、" )
							labOption.Text=labOption.Text + "<br>E、" + strTmp[4];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[4];
					else
						labOption.Text=labOption.Text + "<br>E、" + strTmp[4];
				if(strTmp[5].Trim ()!="")
					if(strTmp[5].Trim ().Length>=2)
						if ( strTmp[5].Trim().Substring(0,2)!="F " && strTmp[5].Trim().Substring(0,2)!="f " && strTmp[5].Trim().Substring(0,2)!="F."  && strTmp[5].Trim().Substring(0,2)!="f." && strTmp[5].Trim().Substring (0,2)!="F、"  && strTmp[5].Trim().Substring(0,2)!="f、")
							labOption.Text=labOption.Text + "<br>F、" + strTmp[5];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[5];
					else
						labOption.Text=labOption.Text + "<br>F、" + strTmp[5];
				// Text longer than six characters is taken as a file name and turned into a link
				// to ../FrmDownLoad.aspx; shorter text is left as bound.
				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				// The video link calls the page's client-side ShowVodInfo with the stored file
				// name.
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";

				//显示考生答案
				Label labUserAnswer=(Label)DataGridA.Items[i2].FindControl("labAUserAnswer");
				Label labUserFen=(Label)DataGridA.Items[i2].FindControl("labAUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridA.Items[i2].FindControl("labAOKMemo");
				// The memo label is prefixed only when it has text, so an empty memo shows
				// nothing.
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				// The archived answer is shown as stored, and the archived score as text.
				labUserAnswer.Text =strSAnswer[i2] ;
				labUserFen.Text =strSFen[i2];
			}
			// objConn is only disposed because Fill already closed it.
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}

		//显示多选题库
		private void ShowDRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridB.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";

					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"DRubric");
			DataGridB.DataSource=objDS.Tables["DRubric"].DefaultView;
			DataGridB.DataBind();
			for(int i2=0; i2< DataGridB.Items.Count ; i2++)
			{
				intNum+=1;
				string[] strTmp=objDS.Tables["DRubric"].Rows[i2]["OptionAnswer"].ToString().Split ('#');
				Label labTitle=(Label)DataGridB.Items[i2].FindControl("labBDataTitle");			//标题
				Label labVod=(Label)DataGridB.Items[i2].FindControl("labBVodFile");			//视频文件
				Label labFile=(Label)DataGridB.Items[i2].FindControl("labBFileName");			//附件
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labOption=(Label)DataGridB.Items[i2].FindControl("labChooseDataB");		//选择题选项
				// The test here is longer than two characters, where ShowSRubric uses at least
				// two, so an option of exactly two characters, such as "B.", still gets the
				// prefix: <br>B、B.
				if(strTmp[0].Trim ()!="")
					if (strTmp[0].Trim ().Length>2)
						if ( strTmp[0].Trim().Substring(0,2)!="A " && strTmp[0].Trim().Substring(0,2)!="a " && strTmp[0].Trim().Substring(0,2)!="A、"  && strTmp[0].Trim().Substring(0,2)!="a、" && strTmp[0].Trim().Substring(0,2)!="A." && strTmp[0].Trim().Substring(0,2)!="a."  )
							labOption.Text=labOption.Text + "<br>A、" + strTmp[0];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[0];
					else
						labOption.Text=labOption.Text + "<br>A、" + strTmp[0];
				if(strTmp[1].Trim ()!="")
					if(strTmp[1].Trim ().Length>2)
						if ( strTmp[1].Trim().Substring(0,2)!="B " && strTmp[1].Trim().Substring(0,2)!="b " && strTmp[1].Trim().Substring(0,2)!="B、"  && strTmp[1].Trim().Substring(0,2)!="b、"  && strTmp[1].Trim().Substring(0,2)!="B."   && strTmp[1].Trim().Substring(0,2)!="b.")
							labOption.Text=labOption.Text + "<br>B、" + strTmp[1];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[1];
					else
						labOption.Text=labOption.Text + "<br>B、" + strTmp[1];
				if(strTmp[2].Trim ()!="")
					if(strTmp[2].Trim ().Length>2)
						if ( strTmp[2].Trim().Substring(0,2)!="C " && strTmp[2].Trim().Substring(0,2)!="c " && strTmp[2].Trim().Substring(0,2)!="C、"  && strTmp[2].Trim().Substring(0,2)!="c、" && strTmp[2].Trim().Substring(0,2)!="C." && strTmp[2].Trim().Substring(0,2)!="c.")
							labOption.Text=labOption.Text + "<br>C、" + strTmp[2];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[2];
					else
						labOption.Text=labOption.Text + "<br>C、" + strTmp[2];
				if(strTmp[3].Trim ()!="")
					if(strTmp[3].Trim ().Length>2)
						if ( strTmp[3].Trim().Substring(0,2)!="D " && strTmp[3].Trim().Substring(0,2)!="d " && strTmp[3].Trim().Substring(0,2)!="D." && strTmp[3].Trim().Substring(0,2)!="d." && strTmp[3].Trim().Substring(0,2)!="D、"  && strTmp[3].Trim().Substring(0,2)!="d、" )
							labOption.Text=labOption.Text + "<br>D、" + strTmp[3];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[3];
					else
						labOption.Text=labOption.Text + "<br>D、" + strTmp[3];
				if(strTmp[4].Trim ()!="")
					if(strTmp[4].Trim ().Length>2)
						if ( strTmp[4].Trim().Substring(0,2)!="E " && strTmp[4].Trim().Substring(0,2)!="e " && strTmp[4].Trim().Substring(0,2)!="E." && strTmp[4].Trim().Substring(0,2)!="e."  && strTmp[4].Trim().Substring(0,2)!="E、" && strTmp[4].Trim().Substring(0,2)!="e、" )
							labOption.Text=labOption.Text + "<br>E、" + strTmp[4];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[4];
					else
						labOption.Text=labOption.Text + "<br>E、" + strTmp[4];
				if(strTmp[5].Trim ()!="")
					if(strTmp[5].Trim ().Length>2)
						if ( strTmp[5].Trim().Substring(0,2)!="F " && strTmp[5].Trim().Substring(0,2)!="f " && strTmp[5].Trim().Substring(0,2)!="F."  && strTmp[5].Trim().Substring(0,2)!="f." && strTmp[5].Trim().Substring(0,2)!="F、"  && strTmp[5].Trim().Substring(0,2)!="f、")
							labOption.Text=labOption.Text + "<br>F、" + strTmp[5];
						else
							labOption.Text=labOption.Text + "<br>" + strTmp[5];
					else
						labOption.Text=labOption.Text + "<br>F、" + strTmp[5];
				//显示正确结果
				Label  labOKMemo=(Label)DataGridB.Items[i2].FindControl("labOKBAnswer");
				// Multiple-choice answers keep '#' between letters; removing it turns "A#C" into
				// "AC".
				labOKMemo.Text=labOKMemo.Text.Replace("#","");				

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示考生答案
				Label labUserAnswer=(Label)DataGridB.Items[i2].FindControl("labBUserAnswer");
				Label labUserFen=(Label)DataGridB.Items[i2].FindControl("labBUserFen");
				//显示正确答案
				Label labOKMemo2=(Label)DataGridB.Items[i2].FindControl("labBOKMemo");
				if(labOKMemo2.Text.Trim()!="")
					labOKMemo2.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo2.Text;
				// The candidate's answer has its '#' removed the same way, so both answers read as
				// letter strings.
				labUserAnswer.Text =strDAnswer[i2].Replace("#","");
				labUserFen.Text =strDFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示判断题
		private void ShowBRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridC.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"BRubric");
			DataGridC.DataSource=objDS.Tables["BRubric"].DefaultView;
			DataGridC.DataBind();
			for(int i2=0; i2< DataGridC.Items.Count ; i2++)
			{
				intNum +=1;
				Label labTitle=(Label)DataGridC.Items[i2].FindControl("labCDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridC.Items[i2].FindControl("labCFileName");			//附件
				Label labVod=(Label)DataGridC.Items[i2].FindControl("labCVodFile");			//视频文件
				Label labOption=(Label)DataGridC.Items[i2].FindControl("labChooseDataC");		//选择题选项
				// True/false questions always show the two fixed choices; OptionAnswer is not read
				// for this type.
				labOption.Text="<br>正确<br>错误";					
				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示正确答案
				Label labOKAnswer=(Label)DataGridC.Items[i2].FindControl("labOKCAnswer");
				// The stored correct answer must be "Y" or "N"; anything else shows 未知 (unknown).
				switch (labOKAnswer.Text.Trim ())
				{
					case "Y":
						labOKAnswer.Text ="正确";
						break;
					case "N":
						labOKAnswer.Text ="错误";
						break;
					default:
						labOKAnswer.Text ="未知";
						break;
				}
				//显示考生答案
				Label labUserAnswer=(Label)DataGridC.Items[i2].FindControl("labCUserAnswer");
				Label labUserFen=(Label)DataGridC.Items[i2].FindControl("labCUserFen");
				//显示正确答案
				Label labOKMemo2=(Label)DataGridC.Items[i2].FindControl("labCOKMemo");
				if(labOKMemo2.Text.Trim()!="")
					labOKMemo2.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo2.Text;
				// The candidate's entry is compared exactly, so "y" or " Y" shows 未填写 (not filled
				// in).
				switch (strBAnswer[i2])  
				{
					case "N":
						labUserAnswer.Text="错误";
						break;
					case "Y":
						labUserAnswer.Text="正确";
						break;
					default:
						labUserAnswer.Text="未填写";
						break;
				}
				labUserFen.Text =strBFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示填空题
		private void ShowFRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridD.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"FRubric");
			DataGridD.DataSource=objDS.Tables["FRubric"].DefaultView;
			DataGridD.DataBind();
			for(int i2=0; i2< DataGridD.Items.Count ; i2++)
			{
				//显示标题
				intNum+=1;
				Label labTitle=(Label)DataGridD.Items[i2].FindControl("labDDataTitle");			//标题
				Label labFile=(Label)DataGridD.Items[i2].FindControl("labDFileName");			//附件
				Label labVod=(Label)DataGridD.Items[i2].FindControl("labDVodFile");			//视频文件
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				//显示正确结果
				Label  labOKMemo=(Label)DataGridD.Items[i2].FindControl("labDOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示正确答案
				Label labOKAnswer=(Label)DataGridD.Items[i2].FindControl("labOKDAnswer");
				// In correct answers '#' separates blanks and ":/" separates accepted
				// alternatives, which becomes 或者 (or). Example: "3:/three#5" shows
				// "3或者three，&nbsp;&nbsp;&nbsp;5".
				labOKAnswer.Text =labOKAnswer.Text.Replace("#","，&nbsp;&nbsp;&nbsp;");
				labOKAnswer.Text =labOKAnswer.Text.Replace(":/","或者");

				//显示考生答案
				Label labUserAnswer=(Label)DataGridD.Items[i2].FindControl("labDUserAnswer");
				Label labUserFen=(Label)DataGridD.Items[i2].FindControl("labDUserFen");
				// '#' becomes a newline before encoding and the separator is added after it, so
				// the &nbsp; entities are not encoded while the candidate's text is. Example:
				// "3#<b>" shows "3，&nbsp;&nbsp;&nbsp;&lt;b&gt;".
				labUserAnswer.Text =Server.HtmlEncode(strFAnswer[i2].Replace("#","\n")).Replace("\n","，&nbsp;&nbsp;&nbsp;");
				labUserFen.Text =strFFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示问答题
		private void ShowARubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridE.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"ARubric");
			DataGridE.DataSource=objDS.Tables["ARubric"].DefaultView;
			DataGridE.DataBind();
			for(int i2=0; i2< DataGridE.Items.Count ; i2++)
			{
				//显示标题
				intNum+=1;
				Label labTitle=(Label)DataGridE.Items[i2].FindControl("labEDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridE.Items[i2].FindControl("labEFileName");			//附件
				Label labVod=(Label)DataGridE.Items[i2].FindControl("labEVodFile");			//视频文件

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";

				//显示考生答案
				Label labUserAnswer=(Label)DataGridE.Items[i2].FindControl("labEUserAnswer");
				Label labUserFen=(Label)DataGridE.Items[i2].FindControl("labEUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridE.Items[i2].FindControl("labEOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				// The answer is HTML-encoded, and then only the encoded <br/> is turned back into
				// a line break; any other markup shows as literal text.
				labUserAnswer.Text =Server.HtmlEncode(strAAnswer[i2]).Replace("&lt;br/&gt;","<br/>");
				labUserFen.Text =strAFen[i2];

				double fltFen;
				if(strUserAFen.Length >1)
				{
					if(strAFen[i2].Trim()=="") strAFen[i2]="0";
					if(strUserAFen[i2].Trim()=="") strUserAFen[i2]="0";
					fltFen=Convert.ToDouble(strAFen[i2]) + Convert.ToDouble(strUserAFen[i2]);
					labUserFen.Text =labUserFen.Text + "&nbsp;&nbsp;&nbsp;<font color=red>人工判分</font>" + strUserAFen[i2]+ "&nbsp;&nbsp;&nbsp;<font color=red><B>计：</b></font>" + fltFen.ToString("0.00");
				}
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}

		//显示作文题库
		private void ShowCRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridF.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"CRubric");
			DataGridF.DataSource=objDS.Tables["CRubric"].DefaultView;
			DataGridF.DataBind();
			for(int i2=0; i2< DataGridF.Items.Count ; i2++)
			{
				//显示标题
				intNum+=1;
				Label labTitle=(Label)DataGridF.Items[i2].FindControl("labFDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridF.Items[i2].FindControl("labFFileName");			//附件
				Label labVod=(Label)DataGridF.Items[i2].FindControl("labFVodFile");			//视频文件

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示考生答案
				Label labUserAnswer=(Label)DataGridF.Items[i2].FindControl("labFUserAnswer");
				Label labUserFen=(Label)DataGridF.Items[i2].FindControl("labFUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridF.Items[i2].FindControl("labFOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				// The count is the character length of the answer after objFun.RemoveHTML, taken
				// before encoding; the displayed text is then encoded like the other written
				// answers.
				labUserAnswer.Text ="<font color=\'#0000ff\'>作文总字数：(" + objFun.RemoveHTML(strCAnswer[i2]).Length.ToString() + ")</font><br>" + Server.HtmlEncode(strCAnswer[i2]).Replace("&lt;br/&gt;","<br/>");
				labUserFen.Text =strCFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}

		//显示名词解释题库
		private void ShowTRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridG.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"TRubric");
			DataGridG.DataSource=objDS.Tables["TRubric"].DefaultView;
			DataGridG.DataBind();
			for(int i2=0; i2< DataGridG.Items.Count ; i2++)
			{
				//显示标题
				intNum+=1;
				Label labTitle=(Label)DataGridG.Items[i2].FindControl("labGDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridG.Items[i2].FindControl("labGFileName");			//附件
				Label labVod=(Label)DataGridG.Items[i2].FindControl("labGVodFile");			//视频文件

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示考生答案
				Label labUserAnswer=(Label)DataGridG.Items[i2].FindControl("labGUserAnswer");
				Label labUserFen=(Label)DataGridG.Items[i2].FindControl("labGUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridG.Items[i2].FindControl("labGOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				// Encoded the same way as in ShowARubric, so only <br/> survives as markup.
				labUserAnswer.Text =Server.HtmlEncode(strTAnswer[i2]).Replace("&lt;br/&gt;","<br/>");
				labUserFen.Text =strTFen[i2];
				double fltFen;
				// Same manual-score rule as ShowARubric, using strTFen and strUserTFen; blank
				// entries are rewritten to "0" in those arrays.
				if(strUserTFen.Length >1)
				{
					if(strTFen[i2].Trim()=="") strTFen[i2]="0";
					if(strUserTFen[i2].Trim()=="") strUserTFen[i2]="0";
					fltFen=Convert.ToDouble(strTFen[i2]) + Convert.ToDouble(strUserTFen[i2]);
					labUserFen.Text =labUserFen.Text + "&nbsp;&nbsp;&nbsp;<font color=red>人工判分</font>" + strUserTFen[i2]+ "&nbsp;&nbsp;&nbsp;<font color=red><B>计：</b></font>" + fltFen.ToString("0.00");
				}
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示分析题
		private void ShowANRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridH.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"ANRubric");
			DataGridH.DataSource=objDS.Tables["ANRubric"].DefaultView;
			DataGridH.DataBind();
			for(int i2=0; i2< DataGridH.Items.Count ; i2++)
			{
				intNum+=1;
				Label labTitle=(Label)DataGridH.Items[i2].FindControl("labHDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridH.Items[i2].FindControl("labHFileName");			//附件
				Label labVod=(Label)DataGridH.Items[i2].FindControl("labHVodFile");			//视频文件

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示考生答案
				Label labUserAnswer=(Label)DataGridH.Items[i2].FindControl("labHUserAnswer");
				Label labUserFen=(Label)DataGridH.Items[i2].FindControl("labHUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridH.Items[i2].FindControl("labHOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				// Encoded the same way as the other written answers.
				labUserAnswer.Text =Server.HtmlEncode(strANAnswer[i2]).Replace("&lt;br/&gt;","<br/>");
				labUserFen.Text =strANFen[i2];
				double fltFen;
				// Same manual-score rule again, with strANFen and strUserANFen.
				if(strUserANFen.Length >1)
				{
					if(strANFen[i2].Trim()=="") strANFen[i2]="0";
					if(strUserANFen[i2].Trim()=="") strUserANFen[i2]="0";
					fltFen=Convert.ToDouble(strANFen[i2]) + Convert.ToDouble(strUserANFen[i2]);
					labUserFen.Text=labUserFen.Text + "&nbsp;&nbsp;&nbsp;<font color=red>人工判分</font>" + strUserANFen[i2]+ "&nbsp;&nbsp;&nbsp;<font color=red><B>计：</b></font>" + fltFen.ToString("0.00");
				}
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示操作题库
		private void ShowORubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridI.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"IRubric");
			DataGridI.DataSource=objDS.Tables["IRubric"].DefaultView;
			DataGridI.DataBind();
			for(int i2=0; i2< DataGridI.Items.Count ; i2++)
			{
				//显示标题
				intNum+=1;
				Label labTitle=(Label)DataGridI.Items[i2].FindControl("labIDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridI.Items[i2].FindControl("labIFileName");			//附件
				Label labVod=(Label)DataGridI.Items[i2].FindControl("labIVodFile");			//视频文件
				// Operation questions also carry a source file (labIAnswer) and an answer file
				// (labOKIAnswer), linked under the same longer-than-six-characters rule.
				Label labOPFile=(Label)DataGridI.Items[i2].FindControl("labIAnswer");			//原题文件
				Label labOKFile=(Label)DataGridI.Items[i2].FindControl("labOKIAnswer");			//试题答案文件
				if(labOPFile.Text.Length>6)
					labOPFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labOPFile.Text + "\' target=\'_blank\'>下载原题</a>" ;
				if(labOKFile.Text.Length>6)
					labOKFile.Text="<a href=\'../FrmDownLoad.aspx?FileName=" + labOKFile.Text + "\' target=\'_blank\'>下载答案</a>" ;
				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示正确答案
				Label labOKMemo=(Label)DataGridI.Items[i2].FindControl("labIOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;
				//显示考生答案
				Label labUserAnswer=(Label)DataGridI.Items[i2].FindControl("labIUserAnswer");
				Label labUserFen=(Label)DataGridI.Items[i2].FindControl("labIUserFen");
				// The candidate's answer for this type is a stored file name; trimmed text longer
				// than six characters becomes a download link, anything shorter shows 未填写.
				if(strOAnswer[i2].Trim().Length>6 )
					labUserAnswer.Text ="<a href=\'../FrmDownLoad.aspx?FileName=" + strOAnswer[i2] + "\' target=\'_blank\'>查看考生答案</a>";
				else
					labUserAnswer.Text ="未填写";
				// No manual score is added for this type; only the archived score is shown.
				labUserFen.Text =strOFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}
		//显示疑问题库
		private void ShowJRubric(string strRubric,string strSort)
		{
			//设置为可见
			DataGridJ.Visible=true;
			int intNum=0;
			//设置数据库连接SQL语句
			string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from ExamRubricInfo ";
			string strRubricIn="";
			//分解字符串
			string[] strRArr=strRubric.Split('#');
			int i;
			if (strRArr.Length >0) 
			{
				for(i=0;i<strRArr.Length ;i++)
				{
					if(strRubricIn.Length<=0) 
						strRubricIn =" where ID='"+ strRArr[i]+"'";
					else 
						strRubricIn +=" or ID='"+ strRArr[i]+"'"; 

				}
			}
			strRubricIn=strRubricIn + " order by " + strSort ;
			//读取登陆系统的信息
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objSDA=new SqlDataAdapter(strSql + strRubricIn ,objConn);
			DataSet objDS=new DataSet();
			objSDA.Fill(objDS,"JRubric");
			DataGridJ.DataSource=objDS.Tables["JRubric"].DefaultView;
			DataGridJ.DataBind();
			for(int i2=0; i2< DataGridJ.Items.Count ; i2++)
			{
				intNum +=1;
				Label labTitle=(Label)DataGridJ.Items[i2].FindControl("labJDataTitle");			//标题
				labTitle.Text=intNum.ToString() + "、" + labTitle.Text.ToString();
				Label labFile=(Label)DataGridJ.Items[i2].FindControl("labJFileName");			//附件
				Label labVod=(Label)DataGridJ.Items[i2].FindControl("labJVodFile");			//视频文件

				if(labFile.Text.Length>6)
					labFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'../FrmDownLoad.aspx?FileName=" + labFile.Text + "\' target=\'_blank\'>查看附件</a>" ;
				if(labVod.Text.Length>6)
					labVod.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color=\'red\'>注:</font><a href=\'#\' onclick=javascript:ShowVodInfo('" + labVod.Text + "')>在线播放</a>";
				//显示考生答案
				Label labUserAnswer=(Label)DataGridJ.Items[i2].FindControl("labJUserAnswer");
				Label labUserFen=(Label)DataGridJ.Items[i2].FindControl("labJUserFen");
				//显示正确答案
				Label labOKMemo=(Label)DataGridJ.Items[i2].FindControl("labJOKMemo");
				if(labOKMemo.Text.Trim()!="")
					labOKMemo.Text="<FONT color=\'red\'>答案说明:</FONT>" + labOKMemo.Text;

				// Same display as ShowARubric but without a manual-score total.
				labUserAnswer.Text =Server.HtmlEncode(strJAnswer[i2]).Replace("&lt;br/&gt;","<br/>");
				labUserFen.Text =strJFen[i2];
			}
			objSDA.Dispose();
			objDS.Clear ();
			objDS.Dispose();
			objConn.Dispose();
		}

		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
		/// is in place when the page raises Load.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
	}
}
