/*
 * Renders a printable answer sheet for one exam paper, chosen by the ID request value. For each
 * question it shows the options, the correct answer, answer notes and attachment links. Page_Load
 * checks the login cookies and reads the AddPaper permission. On first load it calls
 * LoadRubricTypeInfo and then ShowPaperInfo, which builds on the section titles the former wrote
 * into the labels. ShowPaperInfo reads the paper header and '#'-separated per-section data, then,
 * for each section with a nonzero count, writes a numbered heading and calls one Show*Rubric
 * method, which binds a DataGrid and rewrites its row labels.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.HtmlControls;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// PrintWebAnswerInfo 的摘要说明。
	/// </summary>
	public class PrintWebAnswerInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Fields are bound by ID to server controls declared in the page markup. A title label and
		/// a DataGrid that share a letter from A to J together render one question section of the
		/// paper.
		/// </summary>
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labTime;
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
		protected System.Web.UI.WebControls.Label labITitle;
		protected System.Web.UI.WebControls.DataGrid DataGridJ;
		protected System.Web.UI.WebControls.DataGrid DataGridI;
		/// <summary>
		/// Page_Load replaces these with the request's cookies and URL-decodes their values in
		/// place. Later code reads myUserStyle.Value to choose which text variant of the headings
		/// and alerts to write.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		//试卷数据

		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Paper key taken from the ID request value by Page_Load before ShowPaperInfo concatenates
		/// it into its query. Being an int, it reaches the SQL text as a plain number.
		/// </summary>
		int intPaperID=0;
		/// <summary>
		/// AddPaper value for the current user. It stays "N" unless GetValues returns something
		/// else, and only the exact value "Y" unlocks the paper display.
		/// </summary>
		string strPower="N";
	
		/// <summary>
		/// Runs on every request, including postbacks: it resolves the user, the permission and the
		/// paper ID each time, but builds the page content only when IsPostBack is false.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each field is first set to a new cookie and then replaced by the request's cookie of
			// the same name, so after this block a field is null when the browser did not send
			// that cookie.
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			//用户姓名
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			//用户部门
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			//用户普通话比赛身份
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			//性别
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// A missing or empty user-code cookie is treated as no login. The script sends the top
			// window to Index.htm and closes this one, and Response.End stops the page so nothing
			// below runs.
			if ((myUserCode==null) || (myUserCode.Value==""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Only the user-code cookie is checked above. These lines dereference the other
				// four cookies directly, so all five must be present whenever ExamUserCode is.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				//判断权限
				strPower=objFun.GetValues("select AddPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddPaper");
				//获取ID
				intPaperID=System.Convert.ToInt32(Request["ID"].ToString());
				if (!IsPostBack)
				{
					// The CheckInfo result must be exactly "Yes". Any other value writes only an
					// alert and skips all the loading below.
					if (objFun.CheckInfo()!="Yes")
					{Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");}
					else
					{
						//加载题型分类
						LoadRubricTypeInfo();
						// When the style cookie is "Y", the three static caption labels are passed
						// through objFun.ConvertGBBig. The same test recurs for the headings and
						// alerts written later.
						if (myUserStyle.Value=="Y")
						{
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labFenTip.Text=objFun.ConvertGBBig(labFenTip.Text);
							labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
						}
						//显示试卷基本信息
						if (strPower=="Y")
						{
							// Paper content is rendered only when the user's AddPaper value is
							// "Y", and the print prompt is queued after it.
							ShowPaperInfo();
							// The emitted script waits 1000 ms before asking for confirmation, and
							// it calls window.print only if the user accepts.
							if (myUserStyle.Value=="Y")
							{Response.Write("<script>setTimeout(function(){ if (confirm('"+objFun.ConvertGBBig("确定要打印答案吗")+"？')) { window.print();} },1000)</script>");}
							else
							{Response.Write("<script>setTimeout(function(){ if (confirm('确定要打印答案吗？')) { window.print();} },1000)</script>");}
						}
						else
						{
							// Without the permission, only an alert is written and no question
							// grid is filled.
							if (myUserStyle.Value=="Y") 
							{Response.Write("<script>alert('"+objFun.ConvertGBBig("试卷管理权限未开放")+"！')</script>");}
							else
							{Response.Write("<script>alert('试卷管理权限未开放！')</script>");}
						}

					}
				}
			}
		}

		/// <summary>
		/// Maps a section ordinal from 1 to 10 to its Chinese numeral followed by 、, for use as a
		/// heading prefix. Any other value yields an empty string. ShowPaperInfo passes its running
		/// section counter, which can increment at most ten times, so the range always covers it.
		/// </summary>
		private string FunHao(int intTmp)
		{
			string strHao="";
			switch (intTmp)
			{
				case 1 :
					strHao="一、";
					break;
				case 2 :
					strHao="二、";
					break;							
				case 3 :
					strHao="三、";
					break;
				case 4 :
					strHao="四、";
					break;
				case 5 :
					strHao="五、";
					break;
				case 6 :
					strHao="六、";
					break;								
				case 7 :
					strHao="七、";
					break;
				case 8 :
					strHao="八、";
					break;
				case 9 :
					strHao="九、";
					break;								
				case 10 :
					strHao="十、";
					break;
			}
			return strHao;
		}
	
		//加载题型类型，动态设置题型名称
		private void LoadRubricTypeInfo()
		{						
			// Zero-based row counter. Row n of the result names section n, so the ParmValue
			// ordering decides which label receives which name.
			int intTmp=0;
			string sql="select ParmName from SysParmInfo where ParmMemo='RubricType' order by ParmValue";
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			// The connection string comes from the strConn app setting, as in the other queries on
			// this page.
			SqlConnection myConnection=new SqlConnection(mycon);
			myConnection.Open();
			SqlCommand myCommand=new SqlCommand(sql,myConnection);
			// SequentialAccess works here because only the single ParmName column is read, once
			// per row.
			SqlDataReader myReader=myCommand.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
			while (myReader.Read()) 
			{                		
				// Rows past the tenth fall through the switch unused while intTmp keeps counting.
				// Example: with three rows, labels A, B and C take the stored names and D to J
				// fall back to the defaults below.
				switch (intTmp)
				{
					case 0 :
						labATitle.Text=myReader["ParmName"].ToString();
						break;
					case 1 :
						labBTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 2 :
						labCTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 3 :
						labDTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 4 :
						labETitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 5 :
						labFTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 6 :
						labGTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 7 :
						labHTitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 8 :
						labITitle.Text=myReader["ParmName"].ToString();																				
						break;
					case 9 :
						labJTitle.Text=myReader["ParmName"].ToString();																				
						break;	
				}
				intTmp++;
			}	
			// Defaults fill any label that is still blank after the loop, whether no row reached
			// it or the stored name was whitespace. These titles then become the base text of the
			// ShowPaperInfo headings.
			if (labATitle.Text.Trim()=="") {labATitle.Text="单选题";}
			if (labBTitle.Text.Trim()=="") {labBTitle.Text="多选题";}
			if (labCTitle.Text.Trim()=="") {labCTitle.Text="判断题";}
			if (labDTitle.Text.Trim()=="") {labDTitle.Text="填空题";}
			if (labETitle.Text.Trim()=="") {labETitle.Text="简答题";}
			if (labFTitle.Text.Trim()=="") {labFTitle.Text="作文题";}
			if (labGTitle.Text.Trim()=="") {labGTitle.Text="论述题";}
			if (labHTitle.Text.Trim()=="") {labHTitle.Text="分析题";}
			if (labITitle.Text.Trim()=="") {labITitle.Text="操作题";}
			if (labJTitle.Text.Trim()=="") {labJTitle.Text="综合题";}
			// Closes the reader, the command and the connection in that order once the labels are
			// final.
			myReader.Close();		
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();						
		}
		//显示试卷基本信息
		private void ShowPaperInfo()
		{			
			// Each variable holds one column of the matched row. All stay empty if the paper is
			// not found, and the split below turns that into the not-found branch.
			string mycon="";
			string RubricStr="";
			string RubricDist="";
			string FenDist="";
			string MemoDist="";
			string RubricS="";
			string RubricD="";
			string RubricB="";
			string RubricF="";
			string RubricA="";
			string RubricC="";
			string RubricT="";
			string RubricAN="";
			string RubricO="";
			string RubricJ="";
			mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			myConnection.Open();
			// Joins PaperInfo to PaperData by paper ID. Each Rubric* column is a '#'-separated
			// list of RubricInfo IDs for one section. RubricDist, FenDist and MemoDist hold the
			// per-section counts, scores and notes in section order.
			SqlCommand myCommand=new SqlCommand("select a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ  from PaperInfo a ,PaperData b where a.ID=b.PaperID and a.ID="+intPaperID,myConnection);
			// Because the reader uses SequentialAccess, columns must be read in the order the
			// SELECT lists them. The assignments below keep that order, so reordering them or
			// reading a column twice would fail at run time.
			SqlDataReader myReader=myCommand.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
			// Only the first matching row is read.
			if (myReader.Read()) 
			{
				labExamName.Text=myReader["ExamName"].ToString();
				labSubject.Text=myReader["SubjectName"].ToString();
				labFen.Text=myReader["PaperFen"].ToString();
				labTime.Text=myReader["ExamTime"].ToString();
				RubricDist=myReader["RubricDist"].ToString();
				FenDist=myReader["FenDist"].ToString();
				MemoDist=myReader["MemoDist"].ToString();
				RubricS=myReader["RubricS"].ToString();
				RubricD=myReader["RubricD"].ToString();
				RubricB=myReader["RubricB"].ToString();
				RubricF=myReader["RubricF"].ToString();
				RubricA=myReader["RubricA"].ToString();
				RubricC=myReader["RubricC"].ToString();
				RubricT=myReader["RubricT"].ToString();
				RubricAN=myReader["RubricAN"].ToString();
				RubricO=myReader["RubricO"].ToString();
				RubricJ=myReader["RubricJ"].ToString();
			}
			// The reader and connection are released before the section methods run, and each of
			// those methods works through its own connection.
			myReader.Close();		
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();	
			string[] arrRubricDist,arrFenDist,arrMemoDist;
			// Splitting on '#' maps index k to section k. Example: RubricDist "20#10#0#..." gives
			// 20 questions in section A, 10 in section B and none in section C.
			char[] SplitChar={'#'};
			arrRubricDist=RubricDist.Split(SplitChar);
			arrFenDist=FenDist.Split(SplitChar);
			arrMemoDist=MemoDist.Split(SplitChar);
			//单选题
			int p=0;			
			// With no matching row, RubricDist is empty and Split returns one empty element, so
			// control goes to the not-found alert. Past this check the code reads RubricDist up to
			// index 9, so it needs at least ten parts. FenDist and MemoDist need an entry at the
			// index of each section that is shown.
			if (arrRubricDist.Length > 1)
			{
				// A count of exactly "0" hides the section. p counts only the sections shown, so
				// the numerals stay consecutive. Example: if section A is "0" and section B is
				// "5", B's heading starts with 一、.
				if (arrRubricDist[0]!="0")
				{
					p++;
					// The label's current text, set by LoadRubricTypeInfo, becomes the name inside
					// the heading. This rewrite must therefore run after that method and only once
					// per request.
					labATitle.Visible=true;
					// Heading layout: an indented bold numeral and name, then (共 count 题,每题 score
					// 分,说明: note). Example: count "20" and score "2" give 共20题,每题2分. The "Y"
					// branch passes the fixed fragments and the name through ConvertGBBig but
					// inserts the stored note unchanged.
					if (myUserStyle.Value=="Y")
					{labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labATitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[0]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[0]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[0]+")<br><br>";}
					else
					{labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labATitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[0]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[0]+"</font>分,说明:"+arrMemoDist[0]+")<br><br>";}
					// Section A is filled from the RubricS ID list by ShowSRubric into DataGridA.
					ShowSRubric(RubricS);
				}
				//多选题
				if (arrRubricDist[1]!="0")
				{
					// Section B follows the same pattern as A, using index 1 of each array.
					p++;
					labBTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labBTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[1]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[1]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[1]+")<br><br>";}										
					else
					{labBTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labBTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[1]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[1]+"</font>分),说明:"+arrMemoDist[1]+")<br><br>";}
					// ShowDRubric fills DataGridB from the RubricD ID list.
					ShowDRubric(RubricD);
				}
				//判断题
				if (arrRubricDist[2]!="0")
				{
					// Index 2 drives section C.
					p++;
					labCTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labCTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[2]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[2]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[2]+")<br><br>";}					
					else
					{labCTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labCTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[2]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[2]+"</font>分),说明:"+arrMemoDist[2]+")<br><br>";}
					// ShowBRubric fills DataGridC from the RubricB ID list.
					ShowBRubric(RubricB);
				}						
				//填空题
				if (arrRubricDist[3]!="0")
				{
					// Index 3 drives section D.
					p++;
					labDTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labDTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[3]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[3]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[3]+")<br><br>";}					
					else
					{labDTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labDTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[3]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[3]+"</font>分),说明:"+arrMemoDist[3]+")<br><br>";}
					// ShowFRubric fills DataGridD from the RubricF ID list.
					ShowFRubric(RubricF);
				}						
				//简答题
				if (arrRubricDist[4]!="0")
				{
					// Index 4 drives section E.
					p++;
					labETitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labETitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[4]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[4]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[4]+")<br><br>";}					
					else
					{labETitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labETitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[4]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[4]+"</font>分),说明:"+arrMemoDist[4]+")<br><br>";}
					// ShowARubric fills DataGridE from the RubricA ID list.
					ShowARubric(RubricA);
				}						
				//作文题
				if (arrRubricDist[5]!="0")
				{
				    // Index 5 drives section F.
				    p++;
					labFTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labFTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[5]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[5]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[5]+")<br><br>";}
					else
					{labFTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labFTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[5]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[5]+"</font>分),说明:"+arrMemoDist[5]+")<br><br>";}
					// ShowCRubric fills DataGridF from the RubricC ID list.
					ShowCRubric(RubricC);
				}						
				//论述题
				if (arrRubricDist[6]!="0")
				{
					// Index 6 drives section G.
					p++;
					labGTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labGTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[6]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[6]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[6]+")<br><br>";}
					else
					{labGTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labGTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[6]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[6]+"</font>分),说明:"+arrMemoDist[6]+")<br><br>";}
					// ShowTRubric fills DataGridG from the RubricT ID list.
					ShowTRubric(RubricT);
				}						
				//分析题
				if (arrRubricDist[7]!="0")
				{
				    // Index 7 drives section H.
				    p++;
					labHTitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labHTitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[7]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[7]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[7]+")<br><br>";}					
					else
					{labHTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labHTitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[7]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[7]+"</font>分),说明:"+arrMemoDist[7]+")<br><br>";}
					// ShowANRubric fills DataGridH from the RubricAN ID list.
					ShowANRubric(RubricAN);
				}						
				//操作题
				if (arrRubricDist[8]!="0")
				{
					// Index 8 drives section I.
					p++;
					labITitle.Visible=true;
					if (myUserStyle.Value=="Y")
					{labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+objFun.ConvertGBBig(labITitle.Text)+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;("+objFun.ConvertGBBig("共")+"<font color='#ff0000'>"+arrRubricDist[8]+"</font>"+
							  objFun.ConvertGBBig("题,每题")+"<font color='#ff0000'>"+arrFenDist[8]+"</font>"+objFun.ConvertGBBig("分,说明")+":"+arrMemoDist[8]+")<br><br>";}
					else
					{labITitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labITitle.Text+
							  "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[8]+"</font>"+
							  "题,每题<font color='#ff0000'>"+arrFenDist[8]+"</font>分),说明:"+arrMemoDist[8]+")<br><br>";}
					// ShowORubric fills DataGridI from the RubricO ID list.
					ShowORubric(RubricO);
				}						
				//综合题
				if (arrRubricDist[9]!="0")
				{
					// Section J is built differently. Its heading is not passed through
					// ConvertGBBig in either branch, and its count and score come from
					// '_'-separated sub-lists.
					p++;
					labJTitle.Visible=true;
					// Reached with a value that equals "0" only after trimming, such as " 0",
					// because the outer test compares the untrimmed text. The heading then prints
					// zero for the count and the score.
					if (arrRubricDist[9].ToString().Trim()=="0")
					{
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labJTitle.Text+
							"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>0 </font>题,每题"+
							"<font color='#ff0000'>0</font>分),说明:"+arrMemoDist[9]+")<br><br>";
					}
					else
					{
						// Shows the number of '_'-separated parts of the section value as the
						// count, and shows FenDist with each '_' replaced by " /". Example:
						// "4_2_3" counts as 3, and the score "2_1_5" prints as 2 /1 /5.
						labJTitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+FunHao(p)+labJTitle.Text+
							"</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+arrRubricDist[9].ToString().Split('_').Length.ToString()+"</font>"+
							"题,每题每空<font color='#ff0000'>"+arrFenDist[9].Replace("_"," /")+"</font>分),说明:"+arrMemoDist[9]+")<br><br>";
					}
					// ShowJRubric fills DataGridJ from the RubricJ ID list.
					ShowJRubric(RubricJ);
				}						
			}
			else
			{
				// Not-found path, reached when the joined row was missing or RubricDist held no
				// '#'.
				if (myUserStyle.Value=="Y")
				{Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");}
				else
				{Response.Write("<script>alert('没有找到相关数据！')</script>");}
			}
		}

		//显示单选题
		private void ShowSRubric(string strRubric)
		{			
			// Makes grid A visible before binding, so it is shown even when no rows match the ID
			// list.
			DataGridA.Visible=true;
			// p numbers the questions from 1 in the order the rows come back. The query has no
			// ORDER BY, so that order is whatever the database returns.
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string wherepaper="";
			// The ID list is split on '#', and each ID becomes an ID='x' term joined with or, with
			// single quotes doubled. Example: "12#15" gives where ID='12' or ID='15'. Split always
			// returns at least one element, so the Length check always passes and an empty list
			// yields where ID=''.
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			// SqlDataAdapter.Fill opens the closed connection itself and closes it again when
			// done, so no explicit Open is needed here.
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"SRubric");			
			// Binding through DefaultView keeps the row order of the table. The loop relies on
			// this when it reads Rows[it] for grid item it.
			DataGridA.DataSource=myDataSet.Tables["SRubric"].DefaultView;
			DataGridA.DataBind();					
			for (int it=0;it<DataGridA.Items.Count;it++)
			{
				p++;
				// OptionAnswer holds up to six '#'-separated choices. str[0] to str[5] are read
				// unconditionally, so the stored value must contain at least five '#' separators.
				string strOptionAnswer=myDataSet.Tables["SRubric"].Rows[it]["OptionAnswer"].ToString();
				char[] mychar={'#'};
				string[] str=strOptionAnswer.Split(mychar);
				// Template labels are found by ID inside each row. Their text already holds the
				// bound column values, which the code below rewrites.
				Label labADataTitle=(Label)DataGridA.Items[it].FindControl("labADataTitle");	
				Label labAFileName=(Label)DataGridA.Items[it].FindControl("labAFileName");		
				Label labAVodFile=(Label)DataGridA.Items[it].FindControl("labAVodFile");
				// Prefixes the running number. Example: 3 and the title "X" become 3、X.
				labADataTitle.Text=p.ToString()+"、"+labADataTitle.Text.ToString();
				Label labChooseDataA=(Label)DataGridA.Items[it].FindControl("labChooseDataA");
				// A nonblank choice keeps its text if, after trimming, it starts with its own
				// letter in either case followed by a space, 、 or '.'. Otherwise it is prefixed
				// with that letter and 、. Example: "a.Paris" is appended as is, while "Paris"
				// becomes A、Paris. A one-character choice is always prefixed, and blank choices
				// are skipped.
				if (str[0].Trim()!="")
					if (str[0].Trim().Length >=2)
						if ((str[0].Trim().Substring(0,2)!="A ") && (str[0].Trim().Substring(0,2)!="a ") && (str[0].Trim().Substring(0,2)!="A、") && (str[0].Trim().Substring(0,2)!="a、") && (str[0].Trim().Substring(0,2)!="A.") && (str[0].Trim().Substring(0,2)!="a."))
							labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+str[0];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[0];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+str[0];
				// Same rule for B. The letter tested and added comes from the slot position, not
				// from the text.
				if (str[1].Trim()!="")		
					if (str[1].Trim().Length >=2)
						if ((str[1].Trim().Substring(0,2)!="B ") && (str[1].Trim().Substring(0,2)!="b ") && (str[1].Trim().Substring(0,2)!="B、") && (str[1].Trim().Substring(0,2)!="b、") && (str[1].Trim().Substring(0,2)!="B.") && (str[1].Trim().Substring(0,2)!="b."))
							labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+str[1];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[1];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+str[1];
				if (str[2].Trim()!="")
					if (str[2].Trim().Length >=2)
						if ((str[2].Trim().Substring(0,2)!="C ") && (str[2].Trim().Substring(0,2)!="c ") && (str[2].Trim().Substring(0,2)!="C、") && (str[2].Trim().Substring(0,2)!="c、") && (str[2].Trim().Substring(0,2)!="C.") && (str[2].Trim().Substring(0,2)!="c."))
							labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+str[2];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[2];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+str[2];
				// Same rule for D. The three separators are tested in a different order here,
				// which does not change the result.
				if (str[3].Trim()!="")	
					if (str[3].Trim().Length >=2)
						if ((str[3].Trim().Substring(0,2)!="D ") && (str[3].Trim().Substring(0,2)!="d ") && (str[3].Trim().Substring(0,2)!="D.") && (str[3].Trim().Substring(0,2)!="d.") && (str[3].Trim().Substring(0,2)!="D、") && (str[3].Trim().Substring(0,2)!="d、"))
							labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+str[3];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[3];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+str[3];
				if (str[4].Trim()!="")
					if (str[4].Trim().Length >=2)
						if ((str[4].Trim().Substring(0,2)!="E ") && (str[4].Trim().Substring(0,2)!="e ") && (str[4].Trim().Substring(0,2)!="E.") && (str[4].Trim().Substring(0,2)!="e.") && (str[4].Trim().Substring(0,2)!="E、") && (str[4].Trim().Substring(0,2)!="e、"))
							labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+str[4];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[4];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+str[4];
				// F is the sixth and last slot displayed, so any further '#' parts in OptionAnswer
				// are ignored.
				if (str[5].Trim()!="")
					if (str[5].Trim().Length >=2)
						if ((str[5].Trim().Substring(0,2)!="F ") && (str[5].Trim().Substring(0,2)!="f ") && (str[5].Trim().Substring(0,2)!="F.") && (str[5].Trim().Substring(0,2)!="f.") && (str[5].Trim().Substring(0,2)!="F、") && (str[5].Trim().Substring(0,2)!="f、"))
							labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+str[5];
						else
							labChooseDataA.Text=labChooseDataA.Text+"<br>"+str[5];
					else
						labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+str[5];
				//文件				
				if (labAFileName.Text.Length > 6)
					labAFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labAFileName.Text)+"' target='_blank'>查看附件</a>";
				//视频
				if (labAVodFile.Text.Length > 6)
					labAVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labAVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labAOKMemo=(Label)DataGridA.Items[it].FindControl("labAOKMemo");
				//答案说明				
				if (labAOKMemo.Text.Trim()!="")
					labAOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labAOKMemo.Text;

			}
			// Releases the adapter, the data set and the connection. The grid's items were already
			// created by DataBind, so disposing the source afterwards does not remove them.
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示多选题
		private void ShowDRubric(string strRubric)
		{			
			// Same query and binding steps as ShowSRubric, applied to grid B with the table named
			// "DRubric".
			DataGridB.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"DRubric");			
			DataGridB.DataSource=myDataSet.Tables["DRubric"].DefaultView;
			DataGridB.DataBind();	
			for (int it=0;it<DataGridB.Items.Count;it++)
			{
				p++;
				string strOptionAnswer=myDataSet.Tables["DRubric"].Rows[it]["OptionAnswer"].ToString();
				char[] mychar={'#'};
				string[] str=strOptionAnswer.Split(mychar);
				Label labBDataTitle=(Label)DataGridB.Items[it].FindControl("labBDataTitle");		
				Label labBVodFile=(Label)DataGridB.Items[it].FindControl("labBVodFile");		
				Label labBFileName=(Label)DataGridB.Items[it].FindControl("labBFileName");		
				labBDataTitle.Text=p.ToString()+"、"+labBDataTitle.Text.ToString();
				Label labChooseDataB=(Label)DataGridB.Items[it].FindControl("labChooseDataB");
				// Unlike grid A, the keep-as-is test for slots A and B needs more than two
				// characters after trimming. A two-character choice such as "A." is therefore
				// prefixed, giving A、A..
				if (str[0].Trim()!="")
					if (str[0].Trim().Length >2)
						if ((str[0].Trim().Substring(0,2)!="A ") && (str[0].Trim().Substring(0,2)!="a ") && (str[0].Trim().Substring(0,2)!="A、") && (str[0].Trim().Substring(0,2)!="a、") && (str[0].Trim().Substring(0,2)!="A.") && (str[0].Trim().Substring(0,2)!="a."))
							labChooseDataB.Text=labChooseDataB.Text+"<br>A、"+str[0];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[0];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>A、"+str[0];
				if (str[1].Trim()!="")
					if (str[1].Trim().Length >2)
						if ((str[1].Trim().Substring(0,2)!="B ") && (str[1].Trim().Substring(0,2)!="b ") && (str[1].Trim().Substring(0,2)!="B、") && (str[1].Trim().Substring(0,2)!="b、") && (str[1].Trim().Substring(0,2)!="B.") && (str[1].Trim().Substring(0,2)!="b."))
							labChooseDataB.Text=labChooseDataB.Text+"<br>B、"+str[1];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[1];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>B、"+str[1];
				if (str[2].Trim()!="")
					if (str[2].Trim().Length >2)
						if (str[2].Trim().Substring(0,1)!="C" || str[2].Trim().Substring(0,1)!="c")
							labChooseDataB.Text=labChooseDataB.Text+"<br>C、"+str[2];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[2];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>C、"+str[2];
				if (str[3].Trim()!="")
					if (str[3].Trim().Length >2)
						if (str[3].Trim().Substring(0,1)!="D" || str[3].Trim().Substring(0,1)!="d")
							labChooseDataB.Text=labChooseDataB.Text+"<br>D、"+str[3];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[3];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>D、"+str[3];
				if (str[4].Trim()!="")
					if (str[4].Trim().Length >2)
						if (str[4].Trim().Substring(0,1)!="E" || str[4].Trim().Substring(0,1)!="e")
							labChooseDataB.Text=labChooseDataB.Text+"<br>E、"+str[4];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[4];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>E、"+str[4];
				if (str[5].Trim()!="")
					if (str[5].Trim().Length >2)
						if (str[5].Trim().Substring(0,1)!="F" || str[5].Trim().Substring(0,1)!="f")
							labChooseDataB.Text=labChooseDataB.Text+"<br>F、"+str[5];
						else
							labChooseDataB.Text=labChooseDataB.Text+"<br>"+str[5];
					else
						labChooseDataB.Text=labChooseDataB.Text+"<br>F、"+str[5];
				// Looks up the control ID labOKBAnswer, which differs from the variable name. The
				// '#' separators between answer letters are removed, so "A#C#D" displays as ACD.
				Label labBOKAnswer=(Label)DataGridB.Items[it].FindControl("labOKBAnswer");
				labBOKAnswer.Text=labBOKAnswer.Text.Replace("#","");
				// A file name longer than six characters becomes a link to ../FrmDownLoad.aspx,
				// HTML-encoded into the href. Shorter values are left exactly as bound.
				if (labBFileName.Text.Length > 6)
					labBFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labBFileName.Text)+"' target='_blank'>查看附件</a>";
				// The video name is JavaScript-string-encoded first and HTML-attribute-encoded
				// second, because it sits inside a quoted script argument inside an onclick
				// attribute. The browser removes the HTML layer before the script runs, so the
				// encodings must stay in inner-to-outer order.
				if (labBVodFile.Text.Length > 6)
					labBVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labBVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labBOKMemo=(Label)DataGridB.Items[it].FindControl("labBOKMemo");
				//答案说明
				if (labBOKMemo.Text.Trim()!="")
					labBOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labBOKMemo.Text;

			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示判断题
		private void ShowBRubric(string strRubric)
		{			
			// Same query and binding steps as the other section methods, applied to grid C with
			// the table named "BRubric".
			DataGridC.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"BRubric");			
			DataGridC.DataSource=myDataSet.Tables["BRubric"].DefaultView;
			DataGridC.DataBind();	
			for (int it=0;it<DataGridC.Items.Count;it++)
			{
				p++;
				Label labCDataTitle=(Label)DataGridC.Items[it].FindControl("labCDataTitle");			
				labCDataTitle.Text=p.ToString()+"、"+labCDataTitle.Text.ToString();
				Label labCFileName=(Label)DataGridC.Items[it].FindControl("labCFileName");			
				Label labCVodFile=(Label)DataGridC.Items[it].FindControl("labCVodFile");
				Label labChooseDataC=(Label)DataGridC.Items[it].FindControl("labChooseDataC");
				// Every row shows the fixed choices 正确 and 错误, and OptionAnswer is not used for
				// this grid.
				labChooseDataC.Text="<br>正确<br>错误";
				if (labCFileName.Text.Length >6)
					labCFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labCFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labCVodFile.Text.Length >6)
					labCVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labCVodFile.Text))+"')\">在线播放</a>";
				Label labOKCAnswer=(Label)DataGridC.Items[it].FindControl("labOKCAnswer");
				// The stored answer is trimmed and mapped: "Y" shows 正确, "N" shows 错误, and
				// anything else, including lowercase letters or an empty value, shows 未知.
				switch (labOKCAnswer.Text.Trim())
				{
					case "N":
						labOKCAnswer.Text="错误";
						break;
					case "Y":
						labOKCAnswer.Text="正确";
						break;
					default:
						labOKCAnswer.Text="未知";
						break;
				}
				//答案说明
				Label labCOKMemo=(Label)DataGridC.Items[it].FindControl("labCOKMemo");
				//答案说明
				if (labCOKMemo.Text.Trim()!="")
					labCOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labCOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示填空题
		private void ShowFRubric(string strRubric)
		{			
			// Grid D rows get numbered titles, attachment and video links and answer notes, but no
			// choice list.
			DataGridD.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"FRubric");			
			DataGridD.DataSource=myDataSet.Tables["FRubric"].DefaultView;
			DataGridD.DataBind();	
			for (int it=0;it<DataGridD.Items.Count;it++)
			{
				p++;
				Label labDDataTitle=(Label)DataGridD.Items[it].FindControl("labDDataTitle");			
				Label labDFileName=(Label)DataGridD.Items[it].FindControl("labDFileName");			
				Label labDVodFile=(Label)DataGridD.Items[it].FindControl("labDVodFile");
				labDDataTitle.Text=p.ToString()+"、"+labDDataTitle.Text.ToString();
				if (labDFileName.Text.Length >6)
					labDFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labDFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labDVodFile.Text.Length >6)
					labDVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labDVodFile.Text))+"')\">在线播放</a>";
			
				//条目效果
				Label labOKDAnswer=(Label)DataGridD.Items[it].FindControl("labOKDAnswer");			
				// Multiple blanks are stored '#'-separated, and each '#' becomes a full-width
				// comma followed by three non-breaking spaces. Example: "x#y" shows as x，   y.
				labOKDAnswer.Text=labOKDAnswer.Text.Replace("#","，&nbsp;&nbsp;&nbsp;");
				//答案说明
				Label labDOKMemo=(Label)DataGridD.Items[it].FindControl("labDOKMemo");
				//答案说明
				if (labDOKMemo.Text.Trim()!="")
					labDOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labDOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示简答题
		private void ShowARubric(string strRubric)
		{			
			// Grid E rows get numbering, attachment and video links, and the 答案说明 prefix on a
			// nonblank note. The bound answer text is shown unchanged.
			DataGridE.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"ARubric");			
			DataGridE.DataSource=myDataSet.Tables["ARubric"].DefaultView;
			DataGridE.DataBind();	
			for (int it=0;it<DataGridE.Items.Count;it++)
			{
				p++;
				Label labEDataTitle=(Label)DataGridE.Items[it].FindControl("labEDataTitle");			
				Label labEFileName=(Label)DataGridE.Items[it].FindControl("labEFileName");			
				Label labEVodFile=(Label)DataGridE.Items[it].FindControl("labEVodFile");
				labEDataTitle.Text=p.ToString()+"、"+labEDataTitle.Text.ToString();
				if (labEFileName.Text.Length >6)
					labEFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labEFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labEVodFile.Text.Length >6)
					labEVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labEVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labEOKMemo=(Label)DataGridE.Items[it].FindControl("labEOKMemo");
				//答案说明
				if (labEOKMemo.Text.Trim()!="")
					labEOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labEOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示作文题
		private void ShowCRubric(string strRubric)
		{			
			// Grid F is processed exactly like grid E, with its table named "CRubric".
			DataGridF.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"CRubric");			
			DataGridF.DataSource=myDataSet.Tables["CRubric"].DefaultView;
			DataGridF.DataBind();	
			for (int it=0;it<DataGridF.Items.Count;it++)
			{
				p++;
				Label labFDataTitle=(Label)DataGridF.Items[it].FindControl("labFDataTitle");			
				Label labFFileName=(Label)DataGridF.Items[it].FindControl("labFFileName");			
				Label labFVodFile=(Label)DataGridF.Items[it].FindControl("labFVodFile");
				labFDataTitle.Text=p.ToString()+"、"+labFDataTitle.Text.ToString();
				if (labFFileName.Text.Length >6)
					labFFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labFFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labFVodFile.Text.Length >6)
					labFVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labFVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labFOKMemo=(Label)DataGridF.Items[it].FindControl("labFOKMemo");
				//答案说明
				if (labFOKMemo.Text.Trim()!="")
					labFOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labFOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示论述题
		private void ShowTRubric(string strRubric)
		{			
			// Grid G uses the same steps as grid E, with its table named "TRubric".
			DataGridG.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"TRubric");			
			DataGridG.DataSource=myDataSet.Tables["TRubric"].DefaultView;
			DataGridG.DataBind();	
			for (int it=0;it<DataGridG.Items.Count;it++)
			{
				p++;
				Label labGDataTitle=(Label)DataGridG.Items[it].FindControl("labGDataTitle");			
				Label labGFileName=(Label)DataGridG.Items[it].FindControl("labGFileName");			
				Label labGVodFile=(Label)DataGridG.Items[it].FindControl("labGVodFile");
				labGDataTitle.Text=p.ToString()+"、"+labGDataTitle.Text.ToString();
				if (labGFileName.Text.Length >6)
					labGFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labGFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labGVodFile.Text.Length >6)
					labGVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labGVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labGOKMemo=(Label)DataGridG.Items[it].FindControl("labGOKMemo");
				//答案说明
				if (labGOKMemo.Text.Trim()!="")
					labGOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labGOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示分析题
		private void ShowANRubric(string strRubric)
		{			
			// Grid H uses the same steps as grid E, with its table named "ANRubric".
			DataGridH.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"ANRubric");			
			DataGridH.DataSource=myDataSet.Tables["ANRubric"].DefaultView;
			DataGridH.DataBind();	
			for (int it=0;it<DataGridH.Items.Count;it++)
			{
				p++;
				Label labHDataTitle=(Label)DataGridH.Items[it].FindControl("labHDataTitle");			
				Label labHFileName=(Label)DataGridH.Items[it].FindControl("labHFileName");			
				Label labHVodFile=(Label)DataGridH.Items[it].FindControl("labHVodFile");
				labHDataTitle.Text=p.ToString()+"、"+labHDataTitle.Text.ToString();
				if (labHFileName.Text.Length >6)
					labHFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labHFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labHVodFile.Text.Length >6)
					labHVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labHVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labHOKMemo=(Label)DataGridH.Items[it].FindControl("labHOKMemo");
				//答案说明
				if (labHOKMemo.Text.Trim()!="")
					labHOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labHOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示操作题
		private void ShowORubric(string strRubric)
		{			
			DataGridI.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"IRubric");			
			DataGridI.DataSource=myDataSet.Tables["IRubric"].DefaultView;
			DataGridI.DataBind();	
			for (int it=0;it<DataGridI.Items.Count;it++)
			{
				p++;
				Label labIDataTitle=(Label)DataGridI.Items[it].FindControl("labIDataTitle");			
				Label labIFileName=(Label)DataGridI.Items[it].FindControl("labIFileName");			
				Label labIVodFile=(Label)DataGridI.Items[it].FindControl("labIVodFile");
				Label labIAnswer=(Label)DataGridI.Items[it].FindControl("labIAnswer");
				Label labOKIAnswer=(Label)DataGridI.Items[it].FindControl("labOKIAnswer");
				labIDataTitle.Text=p.ToString()+"、"+labIDataTitle.Text.ToString();
				// labIAnswer and labOKIAnswer hold file names for the question and the answer.
				// Each one longer than six characters becomes a FrmDownLoad.aspx link labelled
				// 下载原题 or 下载答案, and the answer link has no 注: prefix.
				if (labIAnswer.Text.Length >6)
					labIAnswer.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labIAnswer.Text)+"' target='_blank'>下载原题</a>";	
				if (labOKIAnswer.Text.Length >6)
					labOKIAnswer.Text="<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labOKIAnswer.Text)+"' target='_blank'>下载答案</a>";	
				if (labIFileName.Text.Length >6)
					labIFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labIFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labIVodFile.Text.Length >6)
					labIVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labIVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labIOKMemo=(Label)DataGridI.Items[it].FindControl("labIOKMemo");
				//答案说明
				if (labIOKMemo.Text.Trim()!="")
					labIOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labIOKMemo.Text;
			}
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		//显示综合题
		private void ShowJRubric(string strRubric)
		{			
			// Grid J uses the same steps as grid E, with its table named "JRubric". Its heading
			// counts are built separately from the '_' sub-lists in ShowPaperInfo.
			DataGridJ.Visible=true;
			int p=0;
			string strPrintSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
			string wherepaper="";
			string[] arryRubric=strRubric.Split('#');
			if (arryRubric.Length > 0)
			{
				for (int i=0;i<arryRubric.Length;i++)
				{
					if (wherepaper.Length <= 0)
					{
						wherepaper=" where ID='"+arryRubric[i].Replace("'","''")+"'";
					}
					else
					{
						wherepaper=wherepaper+" or ID='"+arryRubric[i].Replace("'","''")+"'";
					}
				}
			}
			string mycon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(mycon);
			SqlDataAdapter myCommand=new SqlDataAdapter(strPrintSQL+wherepaper,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"JRubric");			
			DataGridJ.DataSource=myDataSet.Tables["JRubric"].DefaultView;
			DataGridJ.DataBind();	
			for (int it=0;it<DataGridJ.Items.Count;it++)
			{
				p++;
				Label labJDataTitle=(Label)DataGridJ.Items[it].FindControl("labJDataTitle");			
				Label labJFileName=(Label)DataGridJ.Items[it].FindControl("labJFileName");			
				Label labJVodFile=(Label)DataGridJ.Items[it].FindControl("labJVodFile");
				labJDataTitle.Text=p.ToString()+"、"+labJDataTitle.Text.ToString();
				if (labJFileName.Text.Length >6)
					labJFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(labJFileName.Text)+"' target='_blank'>查看附件</a>";	
				if (labJVodFile.Text.Length >6)
					labJVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(labJVodFile.Text))+"')\">在线播放</a>";
				//答案说明
				Label labJOKMemo=(Label)DataGridJ.Items[it].FindControl("labJOKMemo");
				//答案说明
				if (labJOKMemo.Text.Trim()!="")
					labJOKMemo.Text="<FONT color='red'>答案说明:</FONT>"+labJOKMemo.Text;
			}
			// Cleanup follows the same order as the other section methods, with Clear emptying the
			// tables before Dispose.
			myCommand.Dispose();
			//有关数据集回收
			myDataSet.Clear();
			myDataSet.Dispose();
			//有关数据连接回收
			myConnection.Dispose();			
		}
		#region Web Form Designer generated code
		/// <summary>
		/// Runs InitializeComponent before base.OnInit so the Load handler is attached before the
		/// page raises Load. Without it, Page_Load would never run.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
