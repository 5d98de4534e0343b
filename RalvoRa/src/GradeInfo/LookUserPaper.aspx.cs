/*
 * Shows one examinee's graded paper section by section, with the answers given, the correct
 * answers and the scores. Page_Load checks the login cookie and resolves the paper and examinee.
 * On first load it calls LoadRubricTypeInfo for section titles, then ShowUserAnswer to fill the
 * per-type answer and score arrays, then ShowPaperInfo. ShowPaperInfo numbers the non-empty
 * sections and calls one Show*Rubric method for each. Those methods bind a DataGrid and copy array
 * entry i into grid row i. Section positions 0 to 9 pair field letters S, D, B, F, A, C, T, AN, O
 * and J with grids and titles A to J.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace RalvoRa.GradeInfo
{
	public class LookUserPaper : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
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
		protected System.Web.UI.WebControls.DataGrid DataGridI;
		protected System.Web.UI.WebControls.Label labJTitle;
		protected System.Web.UI.WebControls.Label labITitle;
		protected System.Web.UI.WebControls.DataGrid DataGridJ;
		#region "Purpose"
		/// <summary>
		/// These cookies are read from the request in Page_Load, and their values are URL-decoded
		/// in place before use.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		/// <summary>
		/// Shared helper used for CheckString, CheckInfo, ConvertGBBig and RemoveHTML.
		/// </summary>
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// intPaperID comes from Convert.ToInt32 and is concatenated into SQL text as a number.
		/// strUserCode is always sent as a parameter. strUserName is only displayed in the page
		/// title.
		/// </summary>
		private int intPaperID=0;
		private string strUserCode="";
		private string strUserName="";
		/// <summary>
		/// Each array holds one examinee answer per question of a section, split from a
		/// '|'-separated CheckPaper column by ShowUserAnswer. The arrays stay null when no
		/// CheckPaper row exists.
		/// </summary>
		private string[] strSAnswer = null;
		private string[] strDAnswer = null;
		private string[] strBAnswer = null;
		private string[] strFAnswer = null;
		private string[] strAAnswer = null;
		private string[] strCAnswer = null;
		private string[] strTAnswer = null;
		private string[] strANAnswer = null;
		private string[] strOAnswer = null;
		private string[] strJAnswer = null;

		/// <summary>
		/// Manual scores are kept for only the A, T and AN types. The matching Show method adds
		/// them to the automatic score when the array has more than one entry.
		/// </summary>
		private string[] strUserAFen=null;
		private string[] strUserTFen=null;
		private string[] strUserANFen=null;

		/// <summary>
		/// Automatic per-question scores, aligned by index with the answer arrays above.
		/// </summary>
		private string[] strSFen=null;
		private string[] strDFen=null;
		private string[] strBFen=null;
		private string[] strFFen=null;
		private string[] strAFen=null;
		private string[] strCFen=null;
		private string[] strTFen=null;
		private string[] strANFen=null;
		private string[] strOFen=null;
		private string[] strJFen=null;

		/// <summary>
		/// Grading status for each type, shown at the end of the section header. The default means
		/// "not graded yet". ShowUserAnswer replaces it with "graded" plus the CheckUser value when
		/// CheckPaper holds anything else.
		/// </summary>
		private string strSCheck="还未批改";
		private string strDCheck="还未批改";
		private string strBCheck="还未批改";
		private string strFCheck="还未批改";
		private string strACheck="还未批改";
		private string strCCheck="还未批改";
		private string strTCheck="还未批改";
		private string strANCheck="还未批改";
		private string strOCheck="还未批改";
		private string strJCheck="还未批改";
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{	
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
			// A missing or empty ExamUserCode cookie means no login. The script sends the top
			// window to Index.htm, and Response.End stops the page so nothing below runs.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// PaperID must parse as an integer; Convert.ToInt32 throws on other text.
				intPaperID=System.Convert.ToInt32(Request["PaperID"].ToString());
				strUserCode=objFun.CheckString(Request["UserCode"].ToString());
				// For level "A", the UserCode from the request is discarded in favour of the
				// logged-in code. For every other level, the request decides which examinee's
				// paper is shown.
				if(Request.Cookies["ExamUserLevel"].Value=="A")//考生只能查看自己的试卷
					strUserCode=objFun.CheckString(myUserCode.Value);
				strUserName=objFun.CheckString(Request["UserName"].ToString());
				
				// The paper is built only on the first request; a postback reloads nothing here.
				if (!IsPostBack)
				{
					// CheckInfo must return exactly "Yes" for the paper to be rendered; otherwise
					// the page writes only an alert.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write ("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// The order matters. Titles must be set before ShowPaperInfo prefixes them
						// with numbers. ShowUserAnswer must fill the answer and score arrays
						// before ShowPaperInfo's section methods index into them.
						this.LoadRubricTypeInfo();
						// With style "Y", the three fixed caption labels go through ConvertGBBig.
						// Section captions are converted separately inside ShowPaperInfo.
						if (myUserStyle.Value=="Y")
						{
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labFenTip.Text=objFun.ConvertGBBig(labFenTip.Text);
							labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
						}
						this.ShowUserAnswer();
						this.ShowPaperInfo();
					}
				}
			}
		}
		#region 载入题型信息
		/// <summary>
		/// Sets the ten section titles from the paper's RubricTypeName, a '#'-separated list in
		/// section order. Entries after the tenth fall outside the switch and are ignored. Any
		/// title still blank afterwards gets its built-in default. Example: "Choice#Multi##" sets A
		/// to "Choice" and B to "Multi". C and D receive empty text and then their defaults, while
		/// E to J keep their existing text, or their defaults if that is blank.
		/// </summary>
		private void LoadRubricTypeInfo()
		{
			// The integer paper ID is compared as a quoted string literal.
			string strSQL="select RubricTypeName  from PaperInfo where ID='"+intPaperID+"'";
			string strConn=System.Configuration.ConfigurationSettings .AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myComm=new SqlCommand(strSQL,myConn);
			SqlDataReader myData=myComm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			if (myData.Read())
			{
				string[] strArray=myData["RubricTypeName"].ToString().Split('#');
				for(int i=0;i<strArray.Length;i++)
				{
					switch(i)
					{
						case 0:
							labATitle.Text=strArray[i].Trim();
							break;
						case 1:
							labBTitle.Text=strArray[i].Trim();
							break;
						case 2:
							labCTitle.Text=strArray[i].Trim();
							break;
						case 3:
							labDTitle.Text=strArray[i].Trim();
							break;
						case 4:
							labETitle.Text=strArray[i].Trim();
							break;
						case 5:
							labFTitle.Text=strArray[i].Trim();
							break;
						case 6:
							labGTitle.Text=strArray[i].Trim();
							break;
						case 7:
							labHTitle.Text=strArray[i].Trim();
							break;
						case 8:
							labITitle.Text=strArray[i].Trim();
							break;
						case 9:
							labJTitle.Text=strArray[i].Trim();
							break;
					}
				}
			}
			// These defaults apply even when no PaperInfo row was found, so every section still
			// has a caption.
			if (labATitle.Text.Trim()=="")
				labATitle.Text="单选题";
			if (labBTitle.Text.Trim()=="")
				labBTitle.Text="多选题"; 
			if (labCTitle.Text.Trim()=="")
				labCTitle.Text="判断题";
			if (labDTitle.Text.Trim()=="")
				labDTitle.Text="填空题";
			if (labETitle.Text.Trim()=="")
				labETitle.Text="简答题"; 
			if (labFTitle.Text.Trim()=="")
				labFTitle.Text="作文题"; 
			if (labGTitle.Text.Trim()=="")
				labGTitle.Text="论述题"; 
			if (labHTitle.Text.Trim()=="")
				labHTitle.Text="分析题"; 
			if (labITitle.Text.Trim()=="")
				labITitle.Text="操作题"; 
			if (labJTitle.Text.Trim()=="")
				labJTitle.Text="综合题"; 
			// Closing the reader also closes myConn because of CloseConnection; the explicit Close
			// and Dispose then release it.
			myData.Close();
			myComm.Dispose();
			myConn.Close();
			myConn.Dispose();
		}
		#endregion
		#region 显示考生的作答情况
		/// <summary>
		/// Loads the one CheckPaper row for this examinee and paper, and splits each per-type
		/// column on '|'. Entry i of an array belongs to the question shown in row i of that
		/// section's grid. Example: RubricSWrite "A|C|B" gives ["A","C","B"], so the second
		/// single-choice row shows "C".
		/// </summary>
		private void ShowUserAnswer()
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];		
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			// The paper ID is inlined as an integer, while the user code travels as @UserCode.
			SqlCommand myComm=new SqlCommand("select * from CheckPaper where UserCode=@UserCode and PaperID="+intPaperID,myConn);
			myComm.Parameters.Add(new SqlParameter("@UserCode",strUserCode.Trim()));
			SqlDataReader myData=myComm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			if (myData.Read())
			{
				strSAnswer=myData["RubricSWrite"].ToString().Trim().Split('|');
				strDAnswer=myData["RubricDWrite"].ToString().Trim().Split('|');
				strBAnswer=myData["RubricBWrite"].ToString().Trim().Split('|');
				strFAnswer=myData["RubricFWrite"].ToString().Trim().Split('|');
				strAAnswer=myData["RubricAWrite"].ToString().Trim().Split('|');
				strCAnswer=myData["RubricCWrite"].ToString().Trim().Split('|');
				strTAnswer=myData["RubricTWrite"].ToString().Trim().Split('|');
				strANAnswer=myData["RubricANWrite"].ToString().Trim().Split('|');
				strOAnswer=myData["RubricOWrite"].ToString().Trim().Split('|');
				strJAnswer=myData["RubricJWrite"].ToString().Trim().Split('|');

				// Score columns use the same '|' layout as the answer columns, so an answer and
				// its score share an index.
				strSFen=myData["RubricSFen"].ToString().Trim().Split('|');
				strDFen=myData["RubricDFen"].ToString().Trim().Split('|');
				strBFen=myData["RubricBFen"].ToString().Trim().Split('|');
				strFFen=myData["RubricFFen"].ToString().Trim().Split('|');
				strAFen=myData["RubricAFen"].ToString().Trim().Split('|');
				strCFen=myData["RubricCFen"].ToString().Trim().Split('|');
				strTFen=myData["RubricTFen"].ToString().Trim().Split('|');
				strANFen=myData["RubricANFen"].ToString().Trim().Split('|');
				strOFen=myData["RubricOFen"].ToString().Trim().Split('|');
				strJFen=myData["RubricJFen"].ToString().Trim().Split('|');

				// An empty manual-score column splits into the one-element array [""]. The Show
				// methods take a length of 1 to mean that no manual scores exist.
				strUserAFen=myData["RubricUserAFen"].ToString().Trim().Split('|');
				strUserTFen=myData["RubricUserTFen"].ToString().Trim().Split('|');
				strUserANFen=myData["RubricUserANFen"].ToString().Trim().Split('|');
				// Any CheckUser value other than the "not graded yet" text counts as graded, and
				// that value is shown in red. For example, "grader1" becomes "已经批改(<font
				// color=red>grader1</font>)".
				if (myData["CheckUserS"].ToString().Trim()!="还未批改")
					strSCheck="已经批改(<font color=red>"+myData["CheckUserS"].ToString().Trim()+"</font>)";
				if (myData["CheckUserD"].ToString().Trim()!="还未批改")
					strDCheck="已经批改(<font color=red>"+myData["CheckUserD"].ToString().Trim()+"</font>)";
				if (myData["CheckUserB"].ToString().Trim()!="还未批改")
					strBCheck="已经批改(<font color=red>"+myData["CheckUserB"].ToString().Trim()+"</font>)";
				if (myData["CheckUserF"].ToString().Trim()!="还未批改")
					strFCheck="已经批改(<font color=red>"+myData["CheckUserF"].ToString().Trim()+"</font>)";
				if (myData["CheckUserA"].ToString().Trim()!="还未批改")
					strACheck="已经批改(<font color=red>"+myData["CheckUserA"].ToString().Trim()+"</font>)";
				if (myData["CheckUserC"].ToString().Trim()!="还未批改")
					strCCheck="已经批改(<font color=red>"+myData["CheckUserC"].ToString().Trim()+"</font>)";
				if (myData["CheckUserT"].ToString().Trim()!="还未批改")
					strTCheck="已经批改(<font color=red>"+myData["CheckUserT"].ToString().Trim()+"</font>)";
				if (myData["CheckUserAN"].ToString().Trim()!="还未批改")
					strANCheck="已经批改(<font color=red>"+myData["CheckUserAN"].ToString().Trim()+"</font>)";
				if (myData["CheckUserO"].ToString().Trim()!="还未批改")
					strOCheck="已经批改(<font color=red>"+myData["CheckUserO"].ToString().Trim()+"</font>)";
				if (myData["CheckUserJ"].ToString().Trim()!="还未批改")
					strJCheck="已经批改(<font color=red>"+myData["CheckUserJ"].ToString().Trim()+"</font>)";
				
				myData.Close();
				myComm.Dispose();
				myConn.Close();
				myConn.Dispose();
			}
			else
			{
				// Without a row the arrays stay null. The alert says the examinee left without
				// saving, so no detailed grading record exists.
				Response.Write("<script>alert('此考生没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");
				myData.Close();
				myComm.Dispose();
				myConn.Close();
				myConn.Dispose();
			}
		}
		#endregion
		#region 大题序号符号转换
		/// <summary>
		/// Turns a 1-based count of shown sections into a Chinese ordinal followed by '、' (1 gives
		/// "一、", 10 gives "十、"). Any other value yields an empty string, leaving that section
		/// unnumbered.
		/// </summary>
		private string FunHao(int intTmp)
		{
			string strHao="";
			switch(intTmp)
			{
				case 1:
					strHao="一、";
					break;
				case 2:
					strHao="二、";
					break;
				case 3:
					strHao="三、";
					break;
				case 4:
					strHao="四、";
					break;
				case 5:
					strHao="五、";
					break;
				case 6:
					strHao="六、";
					break;
				case 7:
					strHao="七、";
					break;
				case 8:
					strHao="八、";
					break;
				case 9:
					strHao="九、";
					break;
				case 10:
					strHao="十、";
					break;
			}
			return strHao;
		}
		#endregion
		#region 查看考试试卷
		/// <summary>
		/// Reads the paper layout and this examinee's question lists, then renders every section
		/// whose question count is not "0". RubricDist (counts), FenDist (points per question),
		/// MemoDist (notes) and SortInfo (ORDER BY text) are '#'-lists indexed by section position
		/// 0 to 9. RubricS to RubricJ hold each section's '#'-separated question IDs.
		/// </summary>
		private void ShowPaperInfo()
		{
			string strRubricDist="";
			string strFenDist="";
			string strMemoDist="";
			string strSortInfo="";
			string strRubricS="";
			string strRubricD="";
			string strRubricB="";
			string strRubricF="";
			string strRubricA="";
			string strRubricC="";
			string strRubricT="";
			string strRubricAN="";
			string strRubricO="";
			string strRubricJ="";

			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			// The join needs matching ExamUser, PaperData and CheckPaper rows for this user and
			// paper. If any is missing, no row is read and every layout string stays empty.
			SqlCommand myComm=new SqlCommand("select c.GetCountFen,b.SortInfo,a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ "+
				" from PaperInfo a ,PaperData b,ExamUser c,CheckPaper d where d.PaperID=a.ID and d.UserCode=c.UserCode and c.PaperID=b.PaperID and c.UserCode=b.UserCode and a.ID=b.PaperID " +				
				" and b.UserCode=@UserCode and a.ID="+intPaperID ,myConn);
			myComm.Parameters.Add(new SqlParameter("@UserCode",strUserCode.Trim()));
			SqlDataReader myData=myComm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			if (myData.Read())
			{
				// The header uses the name passed in the request, not a name read from the
				// database.
				labExamName.Text="查看【"+strUserName+"】"+myData["ExamName"].ToString()+"试卷";
				labSubject.Text=myData["SubjectName"].ToString();
				labFen.Text=myData["PaperFen"].ToString();
				labTime.Text=myData["ExamTime"].ToString();
				strRubricDist=myData["RubricDist"].ToString();
				strFenDist=myData["FenDist"].ToString();
				strMemoDist=myData["MemoDist"].ToString();
				strSortInfo=myData["SortInfo"].ToString();
				strRubricS=myData["RubricS"].ToString();
				strRubricD=myData["RubricD"].ToString();
				strRubricB=myData["RubricB"].ToString();
				strRubricF=myData["RubricF"].ToString();
				strRubricA=myData["RubricA"].ToString();
				strRubricC=myData["RubricC"].ToString();
				strRubricT=myData["RubricT"].ToString();
				strRubricAN=myData["RubricAN"].ToString();
				strRubricO=myData["RubricO"].ToString();
				strRubricJ=myData["RubricJ"].ToString();

				labCountFen.Text=myData["GetCountFen"].ToString();
			}
			myConn.Close();
			myConn.Dispose();
			
			// An empty RubricDist splits into [""], whose length of 1 sends control to the "no
			// data" alert at the end. A real layout needs ten entries, because positions 0 to 9
			// are read directly, and FenDist, MemoDist and SortInfo need the same count.
			string[] strADist=strRubricDist.Split('#');
			string[] strAFenDist=strFenDist.Split('#');
			string[] strAMemoDist=strMemoDist.Split('#');
			string[] strASort=strSortInfo.Split('#');

			// k counts only the sections actually shown, so numbering has no gaps. If position 0
			// has "0" questions and position 1 has 5, position 1 is headed "一、".
			int k=0;
			if (strADist.Length>1)
			{
				// Position 0 (single choice) uses title A, grid A, strSCheck, and the S answer and
				// score arrays.
				if (strADist[0]!="0")
				{
					k=k+1;
					// The header is built as: bold ordinal and title, then in parentheses the
					// count, points per question and note, then the grading status in green. With
					// style "Y" the fixed Chinese words pass through ConvertGBBig, but the note
					// from MemoDist is inserted unchanged.
					labATitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labATitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labATitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[0]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[0]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[0]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strSCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labATitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labATitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+"共"+"<font color='#ff0000'>"+strADist[0]+"</font>"+"题,每题"+"<font color='#ff0000'>"+strAFenDist[0]+"</font>"+"分,说明"+":"+strAMemoDist[0]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strSCheck+"</b>"+"<br><br>";
					}
					
					// strASort[0] becomes the ORDER BY text. It must produce the same order the
					// answers were saved in CheckPaper, or row i will not match strSAnswer[i].
					this.ShowSRubric(strRubricS,strASort[0]);
				}
				// Position 1 (multiple choice) uses title B, grid B, strDCheck and the D arrays.
				if (strADist[1]!="0")
				{
					k=k+1;
					labBTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labBTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labBTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[1]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[1]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[1]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strDCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labBTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labBTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[1]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[1]+"</font>分),说明:"+strAMemoDist[1]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strDCheck+"</b>"+"<br><br>";
					}
					this.ShowDRubric(strRubricD,strASort[1]);
				}
				// Position 2 (true/false) uses title C, grid C, strBCheck and the B arrays.
				if (strADist[2]!="0")
				{
					k=k+1;
					labCTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labCTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labCTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[2]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[2]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[2]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strBCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labCTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labCTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[2]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[2]+"</font>分),说明:"+strAMemoDist[2]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strBCheck+"</b>"+"<br><br>";
					}
					this.ShowBRubric(strRubricB,strASort[2]);
				}
				// Position 3 (fill in the blank) uses title D, grid D, strFCheck and the F arrays.
				if (strADist[3]!="0")
				{
					k=k+1;
					labDTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labDTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labDTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[3]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[3]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[3]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strFCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labDTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labDTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[3]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[3]+"</font>分),说明:"+strAMemoDist[3]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strFCheck+"</b>"+"<br><br>";
					}
					this.ShowFRubric(strRubricF,strASort[3]);
				}
				// Position 4 (short answer) uses title E, grid E, strACheck and the A arrays,
				// including manual scores.
				if (strADist[4]!="0")
				{
					k=k+1;
					labETitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labETitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labETitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[4]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[4]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[4]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strACheck+"</b>"+"<br><br>";
					}
					else
					{	
						labETitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labETitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[4]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[4]+"</font>分),说明:"+strAMemoDist[4]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strACheck+"</b>"+"<br><br>";
					}
					this.ShowARubric(strRubricA,strASort[4]);
				}
				// Position 5 (composition) uses title F, grid F, strCCheck and the C arrays.
				if (strADist[5]!="0")
				{
					k=k+1;
					labFTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labFTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labFTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[5]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[5]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[5]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strCCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labFTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labFTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[5]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[5]+"</font>分),说明:"+strAMemoDist[5]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strCCheck+"</b>"+"<br><br>";
					}
					this.ShowCRubric(strRubricC,strASort[5]);
				}
				// Position 6 (discussion) uses title G, grid G, strTCheck and the T arrays,
				// including manual scores.
				if (strADist[6]!="0")
				{
					k=k+1;
					labGTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labGTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labGTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[6]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[6]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[6]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strTCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labGTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labGTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[6]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[6]+"</font>分),说明:"+strAMemoDist[6]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strTCheck+"</b>"+"<br><br>";
					}
					this.ShowTRubric(strRubricT,strASort[6]);
				}
				// Position 7 (analysis) uses title H, grid H, strANCheck and the AN arrays,
				// including manual scores.
				if (strADist[7]!="0")
				{
					k=k+1;
					labHTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labHTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labHTitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[7]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[7]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[7]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strANCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labHTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labHTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[7]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[7]+"</font>分),说明:"+strAMemoDist[7]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strANCheck+"</b>"+"<br><br>";
					}
					this.ShowANRubric(strRubricAN,strASort[7]);
				}
				// Position 8 (operation) uses title I, grid I, strOCheck and the O arrays.
				if (strADist[8]!="0")
				{
					k=k+1;
					labITitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{
						labITitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+objFun.ConvertGBBig(labITitle.Text)+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+strADist[8]+"</font>"+objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+strAFenDist[8]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+strAMemoDist[8]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strOCheck+"</b>"+"<br><br>";
					}
					else
					{	
						labITitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labITitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[8]+"</font>题,每题<font color='#ff0000'>"+strAFenDist[8]+"</font>分),说明:"+strAMemoDist[8]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strOCheck+"</b>"+"<br><br>";
					}
					this.ShowORubric(strRubricO,strASort[8]);
				}
				// Position 9 (comprehensive) uses title J, grid J, strJCheck and the J arrays. Its
				// header has no ConvertGBBig branch, so it reads the same for either style.
				if (strADist[9]!="0")
				{
					k=k+1;
					labJTitle.Visible=true;
					if (strADist[9].ToString().Trim()=="0")
					{
						labJTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labJTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+"0 "+"</font>题,每题<font color='#ff0000'>"+"0"+"</font>分),说明:"+strAMemoDist[9]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strJCheck+"</b>"+"<br><br>";
					}
					else
					{
						// Here the count is the number of '_'-separated parts of the RubricDist
						// entry, and points are listed per blank with '_' shown as " /". For
						// example, "4_4_2" gives 3, and FenDist "2_3_5" shows "2 /3 /5".
						labJTitle.Text="<br>"+"&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(k)+labJTitle.Text+"</b>"+"&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strADist[9].ToString().Split('_').Length+"</font>题,每题每空<font color='#ff0000'>"+strAFenDist[9].Replace("_"," /")+"</font>分),说明:"+strAMemoDist[9]+")"+"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>"+strJCheck+"</b>"+"<br><br>";
					}
					this.ShowJRubric(strRubricJ,strASort[9]);
				}
			}
			else
			{
				// Reached when the layout row was missing or RubricDist held no '#'. The alert
				// text is converted for style "Y".
				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");
				else
					Response.Write("<script>alert('没有找到相关数据！')</script>");			
			}
		}
		#region 单选题
		/// <summary>
		/// Fills the single-choice grid. It joins the section's question IDs into an OR list,
		/// appends the sort text, binds grid A and then decorates each row. Example: strRubric
		/// "12#15" gives " where ID='12' or ID='15' order by " followed by strSort.
		/// </summary>
		private void ShowSRubric(string strRubric,string strSort)
		{
			DataGridA.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			// strSort is inserted verbatim after ORDER BY, so it must be valid ordering text for
			// RubricInfo's columns.
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			// SqlDataAdapter.Fill opens and closes the connection itself when it starts closed, so
			// myConn is never opened explicitly here.
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"SRubric");

			DataGridA.DataSource =myDs.Tables ["SRubric"].DefaultView;
			DataGridA.DataBind ();
			// Grid row i pairs with strSAnswer[i] and strSFen[i]; intCount supplies the "1、", "2、"
			// question numbers.
			for(int i=0;i<DataGridA.Items .Count ;i++)
			{
				intCount=intCount+1;
				// OptionAnswer holds the options A to F separated by '#', after non-breaking
				// spaces and upper-case <BR> are stripped. Indexes 0 to 5 are read directly, so at
				// least six entries are required.
				string strOption=myDs.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString().Replace("&nbsp;","").Replace("<BR>","");
				string[] strOptionArray=strOption.Split('#');
				Label myLab1=(Label)DataGridA.Items[i].FindControl("labADataTitle");
				Label myLab2=(Label)DataGridA.Items[i].FindControl("labAFileName");
				Label myLab3=(Label)DataGridA.Items[i].FindControl("labAVodFile");

				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab;
				myLab=(Label)DataGridA.Items[i].FindControl("labChooseDataA");
				// A non-empty option keeps its own text when it already starts with its letter, in
				// either case, followed by a space, '、' or '.'. Otherwise, including when it is
				// shorter than two characters, it gets "A、" in front. Examples: "Paris" becomes
				// "A、Paris", and "a.Paris" stays as it is.
				if (strOptionArray[0].Trim()!="")
				{
					if (strOptionArray[0].Trim().Length>=2)
					{
						if ((strOptionArray[0].Trim().Substring(0,2)!="A ") && (strOptionArray[0].Trim().Substring(0,2)!="a ") &&(strOptionArray[0].Trim().Substring(0,2)!="A、") &&(strOptionArray[0].Trim().Substring(0,2)!="a、"))
						{
							if ((strOptionArray[0].Trim().Substring(0,2)!="A.") && (strOptionArray[0].Trim().Substring(0,2)!="a."))
							{
								myLab.Text=myLab.Text+"<br>"+"A、"+strOptionArray[0];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[0];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[0];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"A、"+strOptionArray[0];
					}
				}
				
				if (strOptionArray[1].Trim()!="")
				{
					if (strOptionArray[1].Trim().Length>=2)
					{
						if ((strOptionArray[1].Trim().Substring(0,2)!="B ") && (strOptionArray[1].Trim().Substring(0,2)!="b ") &&(strOptionArray[1].Trim().Substring(0,2)!="B、") &&(strOptionArray[1].Trim().Substring(0,2)!="b、"))
						{
							if ((strOptionArray[1].Trim().Substring(0,2)!="B.") && (strOptionArray[1].Trim().Substring(0,2)!="b."))
							{
								myLab.Text=myLab.Text+"<br>"+"B、"+strOptionArray[1];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[1];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[1];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"B、"+strOptionArray[1];
					}
				}
				if (strOptionArray[2].Trim()!="")
				{
					if (strOptionArray[2].Trim().Length>=2)
					{
						if ((strOptionArray[2].Trim().Substring(0,2)!="C ") && (strOptionArray[2].Trim().Substring(0,2)!="c ") &&(strOptionArray[2].Trim().Substring(0,2)!="C、") &&(strOptionArray[2].Trim().Substring(0,2)!="c、"))
						{
							if ((strOptionArray[2].Trim().Substring(0,2)!="C.") && (strOptionArray[2].Trim().Substring(0,2)!="c."))
							{
								myLab.Text=myLab.Text+"<br>"+"C、"+strOptionArray[2];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[2];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[2];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"C、"+strOptionArray[2];
					}
				}
				if (strOptionArray[3].Trim()!="")
				{
					if (strOptionArray[3].Trim().Length>=2)
					{
						// For D to F the two nested checks test the '.' and '、' forms in the
						// opposite order, but they accept the same set of prefixes.
						if ((strOptionArray[3].Trim().Substring(0,2)!="D ") && (strOptionArray[3].Trim().Substring(0,2)!="d ") &&(strOptionArray[3].Trim().Substring(0,2)!="D.") &&(strOptionArray[3].Trim().Substring(0,2)!="d."))
						{
							if ((strOptionArray[3].Trim().Substring(0,2)!="D、") && (strOptionArray[3].Trim().Substring(0,2)!="d、"))
							{
								myLab.Text=myLab.Text+"<br>"+"D、"+strOptionArray[3];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[3];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[3];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"D、"+strOptionArray[3];
					}
				}
				if (strOptionArray[4].Trim()!="")
				{
					if (strOptionArray[4].Trim().Length>=2)
					{
						if ((strOptionArray[4].Trim().Substring(0,2)!="E ") && (strOptionArray[4].Trim().Substring(0,2)!="e ") &&(strOptionArray[4].Trim().Substring(0,2)!="E.") &&(strOptionArray[4].Trim().Substring(0,2)!="e."))
						{
							if ((strOptionArray[4].Trim().Substring(0,2)!="E、") && (strOptionArray[4].Trim().Substring(0,2)!="e、"))
							{
								myLab.Text=myLab.Text+"<br>"+"E、"+strOptionArray[4];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[4];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[4];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"E、"+strOptionArray[4];
					}
				}
				if (strOptionArray[5].Trim()!="")
				{
					if (strOptionArray[5].Trim().Length>=2)
					{
						if ((strOptionArray[5].Trim().Substring(0,2)!="F ") && (strOptionArray[5].Trim().Substring(0,2)!="f ") &&(strOptionArray[5].Trim().Substring(0,2)!="F.") &&(strOptionArray[5].Trim().Substring(0,2)!="f."))
						{
							if ((strOptionArray[5].Trim().Substring(0,2)!="F、") && (strOptionArray[5].Trim().Substring(0,2)!="f、"))
							{
								myLab.Text=myLab.Text+"<br>"+"F、"+strOptionArray[5];
							}
							else
							{
								myLab.Text=myLab.Text+"<br>"+strOptionArray[5];
							}							
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[5];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"F、"+strOptionArray[5];
					}
				}
				// Attachment and video names longer than six characters become links. The file
				// link goes through FrmDownLoad.aspx, and the video link calls the page script
				// ShowVodInfo. Shorter text stays as bound.
				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswerSel=(Label)DataGridA.Items[i].FindControl("labAUserAnswer");
				Label myUserFen=(Label)DataGridA.Items[i].FindControl("labAUserFen");
				Label myAOKMemo=(Label)DataGridA.Items[i].FindControl("labAOKMemo");
				// A non-empty answer explanation is prefixed with a red caption.
				if (myAOKMemo.Text.Trim()!="")
				myAOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myAOKMemo.Text;


				// The single-choice answer and its score are written exactly as stored in
				// CheckPaper.
				myUserAnswerSel.Text=strSAnswer[i];
				myUserFen.Text= strSFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion
		#region 多选题
		/// <summary>
		/// Fills the multiple-choice grid B with the same ID list and ordering as ShowSRubric,
		/// taking answers and scores from strDAnswer and strDFen.
		/// </summary>
		private void ShowDRubric(string strRubric,string strSort)
		{
			DataGridB.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"DRubric");

			DataGridB.DataSource =myDs.Tables ["DRubric"].DefaultView;
			DataGridB.DataBind ();
			for(int i=0;i<DataGridB.Items .Count ;i++)
			{
				intCount=intCount+1;
				string strOption=myDs.Tables["DRubric"].Rows[i]["OptionAnswer"].ToString().Replace("&nbsp;","").Replace("<BR>","");
				string[] strOptionArray=strOption.Split('#');
				Label myLab1=(Label)DataGridB.Items[i].FindControl("labBDataTitle");
				Label myLab3=(Label)DataGridB.Items[i].FindControl("labBVodFile");
				Label myLab2=(Label)DataGridB.Items[i].FindControl("labBFileName");

				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();

				Label myLab;
				myLab=(Label)DataGridB.Items[i].FindControl("labChooseDataB");
				if (strOptionArray[0].Trim()!="")
				{
					// This test uses Length>2 with a single six-way comparison. A two-character
					// option such as "A." therefore always gets a prefix and shows as "A、A.".
					if (strOptionArray[0].Trim().Length>2)
					{
						if (strOptionArray[0].Trim().Substring(0,2)!="A " && strOptionArray[0].Trim().Substring(0,2)!="a " && strOptionArray[0].Trim().Substring(0,2)!="A、" && strOptionArray[0].Trim().Substring(0,2)!="a、" && strOptionArray[0].Trim().Substring(0,2)!="A."  && strOptionArray[0].Trim().Substring(0,2)!="a.")
						{
							myLab.Text=myLab.Text+"<br>"+"A、"+strOptionArray[0];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[0];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"A、"+strOptionArray[0];
					}
				}

				if (strOptionArray[1].Trim()!="")
				{
					if (strOptionArray[1].Trim().Length>2)
					{
						if (strOptionArray[1].Trim().Substring(0,2)!="B "  && strOptionArray[1].Trim().Substring(0,2)!="b " && strOptionArray[1].Trim().Substring(0,2)!="B、" && strOptionArray[1].Trim().Substring(0,2)!="b、" && strOptionArray[1].Trim().Substring(0,2)!="B." && strOptionArray[1].Trim().Substring(0,2)!="b.")
						{
							myLab.Text=myLab.Text+"<br>"+"B、"+strOptionArray[1];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[1];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"B、"+strOptionArray[1];
					}
				}
				if (strOptionArray[2].Trim()!="")
				{
					if (strOptionArray[2].Trim().Length>2)
					{
						if (strOptionArray[2].Trim().Substring(0,2)!="C "  && strOptionArray[2].Trim().Substring(0,2)!="c " && strOptionArray[2].Trim().Substring(0,2)!="C、" && strOptionArray[2].Trim().Substring(0,2)!="c、" && strOptionArray[2].Trim().Substring(0,2)!="C." && strOptionArray[2].Trim().Substring(0,2)!="c.")
						{
							myLab.Text=myLab.Text+"<br>"+"C、"+strOptionArray[2];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[2];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"C、"+strOptionArray[2];
					}
				}
				if (strOptionArray[3].Trim()!="")
				{
					if (strOptionArray[3].Trim().Length>2)
					{
						if (strOptionArray[3].Trim().Substring(0,2)!="D "  && strOptionArray[3].Trim().Substring(0,2)!="d " && strOptionArray[3].Trim().Substring(0,2)!="D." && strOptionArray[3].Trim().Substring(0,2)!="d." && strOptionArray[3].Trim().Substring(0,2)!="D、" && strOptionArray[3].Trim().Substring(0,2)!="d、")
						{
							myLab.Text=myLab.Text+"<br>"+"D、"+strOptionArray[3];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[3];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"D、"+strOptionArray[3];
					}
				}
				if (strOptionArray[4].Trim()!="")
				{
					if (strOptionArray[4].Trim().Length>2)
					{
						if (strOptionArray[4].Trim().Substring(0,2)!="E "  && strOptionArray[4].Trim().Substring(0,2)!="e " && strOptionArray[4].Trim().Substring(0,2)!="E." && strOptionArray[4].Trim().Substring(0,2)!="e." && strOptionArray[4].Trim().Substring(0,2)!="E、" && strOptionArray[4].Trim().Substring(0,2)!="e、")
						{
							myLab.Text=myLab.Text+"<br>"+"E、"+strOptionArray[4];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[4];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"E、"+strOptionArray[4];
					}
				}
				if (strOptionArray[5].Trim()!="")
				{
					if (strOptionArray[5].Trim().Length>2)
					{
						if (strOptionArray[5].Trim().Substring(0,2)!="F "  && strOptionArray[5].Trim().Substring(0,2)!="f " && strOptionArray[5].Trim().Substring(0,2)!="F." && strOptionArray[5].Trim().Substring(0,2)!="f." && strOptionArray[5].Trim().Substring(0,2)!="F、" && strOptionArray[5].Trim().Substring(0,2)!="f、")
						{
							myLab.Text=myLab.Text+"<br>"+"F、"+strOptionArray[5];
						}
						else
						{
							myLab.Text=myLab.Text+"<br>"+strOptionArray[5];
						}
					}
					else
					{
						myLab.Text=myLab.Text+"<br>"+"F、"+strOptionArray[5];
					}
				}
				Label myOKBAnswer=(Label)DataGridB.Items[i].FindControl("labOKBAnswer");
				// Stored answers such as "A#C" are shown as "AC" by removing '#'; the examinee's
				// answer below is shown the same way.
				myOKBAnswer.Text=myOKBAnswer.Text.Replace("#","");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswerSel=(Label)DataGridB.Items[i].FindControl("labBUserAnswer");
				Label myUserFen=(Label)DataGridB.Items[i].FindControl("labBUserFen");
				Label myBOKMemo=(Label)DataGridB.Items[i].FindControl("labBOKMemo");
				if (myBOKMemo.Text.Trim()!="")
					myBOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myBOKMemo.Text;
				
				myUserAnswerSel.Text=strDAnswer[i].Replace("#","");
				myUserFen.Text= strDFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();			
		}
		#endregion
		#region 判断题
		/// <summary>
		/// Fills the true/false grid C. Answers and scores come from the B arrays, strBAnswer and
		/// strBFen, not from any C array.
		/// </summary>
		private void ShowBRubric(string strRubric,string strSort)
		{
			DataGridC.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"BRubric");

			DataGridC.DataSource =myDs.Tables ["BRubric"].DefaultView;
			DataGridC.DataBind ();
			for(int i=0;i<DataGridC.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridC.Items[i].FindControl("labCDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridC.Items[i].FindControl("labCFileName");
				Label myLab3=(Label)DataGridC.Items[i].FindControl("labCVodFile");
				Label myLab;
				myLab=(Label)DataGridC.Items[i].FindControl("labChooseDataC");
				// The option list is fixed to "correct" and "wrong"; OptionAnswer is not used.
				myLab.Text="<br>正确<br>错误";
				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myOKCAnswer=(Label)DataGridC.Items[i].FindControl("labOKCAnswer");
				// The correct-answer code is mapped as "Y" to correct and "N" to wrong; any other
				// value shows as unknown.
				switch(myOKCAnswer.Text.Trim())
				{
					case "N":
						myOKCAnswer.Text="错误";
						break;
					case "Y":
						myOKCAnswer.Text="正确";
						break;
					default:
						myOKCAnswer.Text="未知";
						break;
				}

				Label myUserAnswerSel=(Label)DataGridC.Items[i].FindControl("labCUserAnswer");
				Label myUserFen=(Label)DataGridC.Items[i].FindControl("labCUserFen");
				Label myCOKMemo=(Label)DataGridC.Items[i].FindControl("labCOKMemo");
				if (myCOKMemo.Text.Trim()!="")
					myCOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myCOKMemo.Text;

				// The examinee's value is matched untrimmed. Anything other than exactly "Y" or
				// "N", including an empty entry, shows as not filled in.
				switch(strBAnswer[i])
				{
					case "N":
						myUserAnswerSel.Text="错误";
						break;
					case "Y":
						myUserAnswerSel.Text="正确";
						break;
					default:
						myUserAnswerSel.Text="未填写";
						break;
				}
				myUserFen.Text= strBFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion
		#region 填空题
		/// <summary>
		/// Fills the fill-in-the-blank grid D from strFAnswer and strFFen.
		/// </summary>
		private void ShowFRubric(string strRubric,string strSort)
		{
			DataGridD.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"FRubric");

			DataGridD.DataSource =myDs.Tables ["FRubric"].DefaultView;
			DataGridD.DataBind ();
			for(int i=0;i<DataGridD.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridD.Items[i].FindControl("labDDataTitle");
				Label myLab2=(Label)DataGridD.Items[i].FindControl("labDFileName");
				Label myLab3=(Label)DataGridD.Items[i].FindControl("labDVodFile");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();

				Label myDOKMemo=(Label)DataGridD.Items[i].FindControl("labDOKMemo");
				if (myDOKMemo.Text.Trim()!="")
					myDOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myDOKMemo.Text;


				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myOKDAnswer=(Label)DataGridD.Items[i].FindControl("labOKDAnswer");
				// '#' separates blanks and ":/" separates accepted alternatives. For example,
				// "red:/crimson#blue" becomes "red或者crimson，&nbsp;&nbsp;&nbsp;blue".
				myOKDAnswer.Text=myOKDAnswer.Text.Replace("#","，&nbsp;&nbsp;&nbsp;");
				myOKDAnswer.Text=myOKDAnswer.Text.Replace(":/","或者");

				Label myUserAnswer=(Label)DataGridD.Items[i].FindControl("labDUserAnswer");
				Label myUserFen=(Label)DataGridD.Items[i].FindControl("labDUserFen");
				// '#' is swapped for a newline before HtmlEncode, and the separator markup is put
				// in only afterwards. This escapes the examinee's text while leaving the &nbsp;
				// separators as real markup.
				myUserAnswer.Text= Server.HtmlEncode(strFAnswer[i].Replace("#","\n")).Replace("\n","，&nbsp;&nbsp;&nbsp;");
				myUserFen.Text= strFFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion
		#region 简答题
		/// <summary>
		/// Fills the short-answer grid E from strAAnswer and strAFen, adding manual scores from
		/// strUserAFen when present.
		/// </summary>
		private void ShowARubric(string strRubric,string strSort)
		{
			DataGridE.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"ARubric");

			DataGridE.DataSource =myDs.Tables ["ARubric"].DefaultView;
			DataGridE.DataBind ();
			for(int i=0;i<DataGridE.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridE.Items[i].FindControl("labEDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridE.Items[i].FindControl("labEFileName");
				Label myLab3=(Label)DataGridE.Items[i].FindControl("labEVodFile");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridE.Items[i].FindControl("labEUserAnswer");
				Label myUserFen=(Label)DataGridE.Items[i].FindControl("labEUserFen");
				Label myOKMemo=(Label)DataGridE.Items[i].FindControl("labEOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;
				// The answer is HTML-encoded, then encoded "<br/>" tags are turned back into real
				// line breaks, so those are the only tags that render.
				myUserAnswer.Text= Server.HtmlEncode(strAAnswer[i]).Replace("&lt;br/&gt;","<br/>");
				myUserFen.Text= strAFen[i];
		
				if (strUserAFen.Length>1)
				{
					if (strAFen[i].Trim()=="")	
						strAFen[i]="0";
					if (strUserAFen[i].Trim()=="")	
						strUserAFen[i]="0";
					double dTmpFen=System.Convert.ToDouble(strAFen[i])+System.Convert.ToDouble(strUserAFen[i]);
					myUserFen.Text= myUserFen.Text+"&nbsp;&nbsp;&nbsp;"+"<font color=red>人工判分</font>"+strUserAFen[i]+"&nbsp;&nbsp;&nbsp;"+"<font color=red><B>计：</b></font>"+dTmpFen.ToString("0.00");
				}
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion
		#region 作文题
		/// <summary>
		/// Fills the composition grid F from strCAnswer and strCFen; this type has no manual score.
		/// </summary>
		private void ShowCRubric(string strRubric,string strSort)
		{
			DataGridF.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"CRubric");

			DataGridF.DataSource =myDs.Tables ["CRubric"].DefaultView;
			DataGridF.DataBind ();
			for(int i=0;i<DataGridF.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridF.Items[i].FindControl("labFDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridF.Items[i].FindControl("labFFileName");
				Label myLab3=(Label)DataGridF.Items[i].FindControl("labFVodFile");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridF.Items[i].FindControl("labFUserAnswer");
				Label myUserFen=(Label)DataGridF.Items[i].FindControl("labFUserFen");
				Label myOKMemo=(Label)DataGridF.Items[i].FindControl("labFOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;

				// The character count is taken after RemoveHTML. The displayed text is encoded
				// with "<br/>" restored, and each double space is replaced by CR LF.
				myUserAnswer.Text= "<font color='#0000ff'>作文总字数：("+objFun.RemoveHTML(strCAnswer[i]).Length.ToString()+")</font><br>"+Server.HtmlEncode(strCAnswer[i]).Replace("&lt;br/&gt;","<br/>").Replace("  ","\r\n");
				myUserFen.Text= strCFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion 
		#region 论述题
		/// <summary>
		/// Fills the discussion grid G the same way as ShowARubric, using strTAnswer, strTFen and
		/// the manual scores in strUserTFen.
		/// </summary>
		private void ShowTRubric(string strRubric,string strSort)
		{
			DataGridG.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"TRubric");

			DataGridG.DataSource =myDs.Tables ["TRubric"].DefaultView;
			DataGridG.DataBind ();
			for(int i=0;i<DataGridG.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridG.Items[i].FindControl("labGDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridG.Items[i].FindControl("labGFileName");
				Label myLab3=(Label)DataGridG.Items[i].FindControl("labGVodFile");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridG.Items[i].FindControl("labGUserAnswer");
				Label myUserFen=(Label)DataGridG.Items[i].FindControl("labGUserFen");
				Label myOKMemo=(Label)DataGridG.Items[i].FindControl("labGOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;

				myUserAnswer.Text= Server.HtmlEncode(strTAnswer[i]).Replace("&lt;br/&gt;","<br/>");
				myUserFen.Text= strTFen[i];
		
				// As with short answers, blank scores are treated as 0 and the total is automatic
				// plus manual, formatted "0.00".
				if (strUserTFen.Length>1)
				{
					if (strTFen[i].Trim()=="")	
						strTFen[i]="0";
					if (strUserTFen[i].Trim()=="")	
						strUserTFen[i]="0";
					double dTmpFen=System.Convert.ToDouble(strTFen[i])+System.Convert.ToDouble(strUserTFen[i]);
					myUserFen.Text= myUserFen.Text+"&nbsp;&nbsp;&nbsp;"+"<font color=red>人工判分</font>"+strUserTFen[i]+"&nbsp;&nbsp;&nbsp;"+"<font color=red><B>计：</b></font>"+dTmpFen.ToString("0.00");
				}
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion 
		#region 分析题
		/// <summary>
		/// Fills the analysis grid H from the AN arrays, with manual scores summed as in
		/// ShowARubric.
		/// </summary>
		private void ShowANRubric(string strRubric,string strSort)
		{
			DataGridH.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"ANRubric");

			DataGridH.DataSource =myDs.Tables ["ANRubric"].DefaultView;
			DataGridH.DataBind ();
			for(int i=0;i<DataGridH.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridH.Items[i].FindControl("labHDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridH.Items[i].FindControl("labHFileName");
				Label myLab3=(Label)DataGridH.Items[i].FindControl("labHVodFile");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridH.Items[i].FindControl("labHUserAnswer");
				Label myUserFen=(Label)DataGridH.Items[i].FindControl("labHUserFen");
				Label myOKMemo=(Label)DataGridH.Items[i].FindControl("labHOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;

				myUserAnswer.Text= Server.HtmlEncode(strANAnswer[i]).Replace("&lt;br/&gt;","<br/>");
				myUserFen.Text= strANFen[i];
		
				// When strUserANFen has more than one entry, it is indexed by the same row number
				// as strANFen.
				if (strUserANFen.Length>1)
				{
					if (strANFen[i].Trim()=="")	
						strANFen[i]="0";
					if (strUserANFen[i].Trim()=="")	
						strUserANFen[i]="0";
					double dTmpFen=System.Convert.ToDouble(strANFen[i])+System.Convert.ToDouble(strUserANFen[i]);
					myUserFen.Text= myUserFen.Text+"&nbsp;&nbsp;&nbsp;"+"<font color=red>人工判分</font>"+strUserANFen[i]+"&nbsp;&nbsp;&nbsp;"+"<font color=red><B>计：</b></font>"+dTmpFen.ToString("0.00");
				}
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion 
		#region 操作题
		/// <summary>
		/// Fills the operation grid I, where questions, model answers and examinee answers are
		/// files rather than text.
		/// </summary>
		private void ShowORubric(string strRubric,string strSort)
		{
			DataGridI.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"IRubric");

			DataGridI.DataSource =myDs.Tables ["IRubric"].DefaultView;
			DataGridI.DataBind ();
			for(int i=0;i<DataGridI.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridI.Items[i].FindControl("labIDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridI.Items[i].FindControl("labIFileName");
				Label myLab3=(Label)DataGridI.Items[i].FindControl("labIVodFile");
				Label myLab4=(Label)DataGridI.Items[i].FindControl("labIAnswer");
				Label myLab6=(Label)DataGridI.Items[i].FindControl("labOKIAnswer");
				Label myOKMemo=(Label)DataGridI.Items[i].FindControl("labIOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;
				
				// Names longer than six characters become download links for the original question
				// file and the answer file.
				if (myLab4.Text.Length>6)
				{
					myLab4.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab4.Text+"'"+" target='_blank'>下载原题</a>";
				}
				if (myLab6.Text.Length>6)
				{
					myLab6.Text="<a href='../FrmDownLoad.aspx?FileName="+myLab6.Text+"'"+" target='_blank'>下载答案</a>";
				}
				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridI.Items[i].FindControl("labIUserAnswer");
				Label myUserFen=(Label)DataGridI.Items[i].FindControl("labIUserFen");
				// The length test uses the trimmed name, but the link uses the stored name
				// unchanged. Six characters or fewer shows as not filled in.
				if (strOAnswer[i].Trim().Length>6)
					myUserAnswer.Text="<a href='../FrmDownLoad.aspx?FileName="+strOAnswer[i]+"'"+" target='_blank'>查看考生答案</a>";
				else
					myUserAnswer.Text="未填写";
				
				myUserFen.Text= strOFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion 
		#region 综合题
		/// <summary>
		/// Fills the comprehensive grid J from strJAnswer and strJFen. There is no manual score
		/// here, and the answer is encoded with "&lt;br/&gt;" restored as in the other text types.
		/// </summary>
		private void ShowJRubric(string strRubric,string strSort)
		{
			DataGridJ.Visible=true;
			int intCount=0;
			string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string strWhere="";
			string[] strArray=strRubric.Split('#');
			if (strArray.Length>0)
			{
				for(int i=0;i<strArray.Length;i++)
				{
					if (strWhere.Length<=0)
						strWhere=" where ID='"+strArray[i]+"'";
					else
						strWhere=strWhere+" or ID='"+strArray[i]+"'";
				}
			}
			strWhere=strWhere+" order by "+strSort;
			string strConn=System.Configuration.ConfigurationSettings .AppSettings ["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myData=new SqlDataAdapter(strSQL+strWhere ,myConn);
			DataSet myDs=new DataSet ();
			myData.Fill(myDs,"JRubric");

			DataGridJ.DataSource =myDs.Tables ["JRubric"].DefaultView;
			DataGridJ.DataBind ();
			for(int i=0;i<DataGridJ.Items .Count ;i++)
			{
				intCount=intCount+1;
				Label myLab1=(Label)DataGridJ.Items[i].FindControl("labJDataTitle");
				myLab1.Text=intCount.ToString()+"、"+myLab1.Text.ToString();
				Label myLab2=(Label)DataGridJ.Items[i].FindControl("labJFileName");
				Label myLab3=(Label)DataGridJ.Items[i].FindControl("labJVodFile");

				if (myLab2.Text.Length>6)
				{
					myLab2.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+myLab2.Text+"'"+" target='_blank'>查看附件</a>";
				}
				if (myLab3.Text.Length>6)
				{
					myLab3.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#'"+" onclick=javascript:ShowVodInfo('"+myLab3.Text+"')"+">在线播放</a>";
				}
				Label myUserAnswer=(Label)DataGridJ.Items[i].FindControl("labJUserAnswer");
				Label myUserFen=(Label)DataGridJ.Items[i].FindControl("labJUserFen");
				Label myOKMemo=(Label)DataGridJ.Items[i].FindControl("labJOKMemo");
				if (myOKMemo.Text.Trim()!="")
					myOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+myOKMemo.Text;

				myUserAnswer.Text= Server.HtmlEncode(strJAnswer[i]).Replace("&lt;br/&gt;","<br/>");
				myUserFen.Text= strJFen[i];
			}			
			myData.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose ();
		}
		#endregion
		#endregion 

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
	
}
