/*
 * Shows, for one exam paper, its questions with the share of graded records that scored on each
 * one. Page_Load checks the login cookie and reads the paper ID and the number of CheckPaper rows
 * for it. On first load it calls LoadGetPaperData before LoadRubricList. LoadGetPaperData loads
 * the paper's ten '#'-separated question-ID lists into the arrRubricA–J fields with matching
 * counters, and ReadRubricList walks each joined submission row, handing each section to a
 * Show…Rubric method that counts nonzero scores. LoadRubricList then binds the questions to the
 * grid, and DataGridInfo_ItemDataBound divides each question's counter by the CheckPaper count to
 * print a percentage.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// FrmRubricList 的摘要说明。
	/// </summary>
	public class FrmRubricList : System.Web.UI.Page
	{
		/// <summary>
		/// Grid with one row per question; its ItemDataBound handler fills the rate, view and edit
		/// cells of each row.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		/// <summary>
		/// Heading label; the exam name is HTML-encoded before it is placed here.
		/// </summary>
		protected System.Web.UI.WebControls.Label labExamName;

		/// <summary>
		/// 用户名 
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		/// <summary>
		/// Helper supplying the GetValues, CheckInfo, RemoveHTML and GetRubricType calls this page
		/// relies on.
		/// </summary>
		PublicFun objFun=new PublicFun();

		/// <summary>
		/// The user's ManagRubric value, passed unchanged to the client EditRubricInfo call on each
		/// row; the "N" start is replaced on every load that gets past the cookie check.
		/// </summary>
		String strManagPower="N";
		/// <summary>
		/// Count of CheckPaper rows for the paper, kept as text; it is the denominator of every
		/// percentage and is set to "0" when the lookup comes back blank.
		/// </summary>
		String intCountCheckRe="";
		String strExamName="";
		/// <summary>
		/// Paper ID as digits; Page_Load round-trips the request value through Convert.ToInt32 so
		/// only an integer goes into the SQL text built on it.
		/// </summary>
		String strPaperID="0";
		/// <summary>
		/// All ten PaperData lists joined back to back; LoadRubricList turns this into the IN list
		/// of question IDs to show.
		/// </summary>
		string strSumRubricList="";
		/// <summary>
		/// Question IDs from the paper's first PaperData row, one array per column: A to J hold
		/// RubricS, RubricD, RubricB, RubricF, RubricA, RubricC, RubricT, RubricAN, RubricO and
		/// RubricJ in that order. A trailing '#' in a column leaves an empty last element.
		/// </summary>
		string[] arrRubricA;
		string[] arrRubricB;
		string[] arrRubricC;
		string[] arrRubricD;
		string[] arrRubricE;
		string[] arrRubricF;
		string[] arrRubricG;
		string[] arrRubricH;
		string[] arrRubricI;
		string[] arrRubricJ;
		/// <summary>
		/// Counters parallel to arrRubricA–J: entry k counts submissions with a nonzero score on
		/// the question at position k of the matching ID array. Both sets are filled only on first
		/// load, so they are null during postbacks.
		/// </summary>
		int[] arrRubricAFen;
		int[] arrRubricBFen;
		int[] arrRubricCFen;
		int[] arrRubricDFen;
		int[] arrRubricEFen;
		int[] arrRubricFFen;
		int[] arrRubricGFen;
		int[] arrRubricHFen;
		int[] arrRubricIFen;
		int[] arrRubricJFen;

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

			// Only the user-code cookie is tested; without it the browser's top window is sent to
			// Index.htm and the response stops here.
			if(myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Cookie values are stored URL-encoded, so each is decoded in place before it is used
			// in queries or output.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
		
			// The ExamName parameter must be present in the request, since ToString is called on
			// it directly.
			strExamName=Server.UrlDecode(Request["ExamName"].ToString());
			// Convert.ToInt32 turns a missing PaperID into 0 and throws on non-numeric text; the
			// string form of the integer is what the queries embed.
			strPaperID=Convert.ToInt32(Request["PaperID"]).ToString();
			// Single quotes in the user code are doubled before it is placed inside a SQL string
			// literal.
			strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");

			intCountCheckRe=objFun.GetValues("select Count(*) as CountRe from CheckPaper where PaperID="+strPaperID,"CountRe");
			if(intCountCheckRe.Trim()=="")
				intCountCheckRe="0";

			// Statistics are built and bound only on the first request; postbacks rely on the
			// grid's view state, and the counter arrays stay unset.
			if(!IsPostBack)
			{
				// When CheckInfo does not return "Yes", only an alert is written and the grid
				// stays empty.
				if(objFun.CheckInfo()!="Yes")
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
				else
				{
					labExamName.Text=Server.HtmlEncode(strExamName)+"考试试题正确率统计分析表";

					// Order matters: LoadGetPaperData fills strSumRubricList and the counters, and
					// LoadRubricList's DataBind reads both through ItemDataBound.
					LoadGetPaperData();
					LoadRubricList();
				}
			}
		}

		#region 知识点[2007年10月30日]
		/// <summary>
		/// 知识点信息
		/// </summary>
		private void LoadRubricList()
		{
			String strSQL="";
			// Selects the display columns for the paper's questions; CASE expressions map the
			// one-letter Difficulty, Flag and ISCheck codes to the text shown, and the join keeps
			// only questions whose subject and LoreName have a matching SysParmInfo 'LoreInfo'
			// entry.
			strSQL="select a.RubricType as TmpRubricType,a.IsDel,a.OptionAnswer,a.OKAnswer,a.RubricFileName,a.VodFileName,a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
			strSQL+="a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ,flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' when 'C' then '模拟题库' when 'D' then '竞赛题库' end,ISCheck=case a.ISCheck when 'No' then '已审核' when 'Yes' then '未审核' end";
			strSQL+=" from RubricInfo a,SubjectInfo b,SysParmInfo c where c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID  and c.ParmName=a.LoreName";
			// Each non-empty column must end in '#' for the back-to-back join to keep IDs apart.
			// Dropping the last character and swapping '#' for ',' gives the IN list: "12#15#" +
			// "20#" becomes "12#15#20#", then "12#15#20", then "12,15,20". A length of one or less
			// falls back to "0,0" so the IN clause is never empty.
			if(strSumRubricList.Length>1)
			{
				strSumRubricList=strSumRubricList.Substring(0,strSumRubricList.Length-1);
				strSumRubricList=strSumRubricList.Replace("#",",");
			}
			else
				strSumRubricList="0,0";
			strSQL=strSQL+" and a.ID in("+strSumRubricList+")";
			strSQL+="  order by a.ID desc";

			// SqlDataAdapter.Fill opens and closes the connection itself, so no Open call is
			// needed here.
			String strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cn=new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSQL,cn);

			DataSet ds=new DataSet(); 
			ad.Fill(ds, "RubricInfo"); 
			// DataBind raises DataGridInfo_ItemDataBound once per row, which reads the counters
			// filled by LoadGetPaperData.
			DataGridInfo.DataSource=ds.Tables["RubricInfo"].DefaultView; 
			DataGridInfo.DataBind();

			ad.Dispose();
			ds.Dispose();
			cn.Dispose();			
		}
	
		
		#endregion
		#region 根据PaperID获取试卷信息[2007年10月31日]
		/// <summary>
		/// 根据PaperID获取试卷信息
		/// </summary>
		private void LoadGetPaperData()
		{
			// Any exception from here or from ReadRubricList and the Show…Rubric methods ends in
			// the catch, which only writes an alert.
			try
			{
				String strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection cn=new SqlConnection(strConn);
				cn.Open();
				// The first PaperData row for the paper serves as the master question lists; every
				// counter is indexed by a position in these lists.
				SqlCommand cmd=new SqlCommand("select top 1 RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ from PaperData where PaperID="+strPaperID,cn);	
				SqlDataReader dr=cmd.ExecuteReader(CommandBehavior.Default);	
				// If no row comes back the arrays stay null, the first counter loop below throws,
				// and the not-found alert is shown.
				if(dr.Read())
				{        				
					 // Concatenated in the same column order used for the arrays below.
					 strSumRubricList=dr["RubricS"].ToString()+dr["RubricD"].ToString()+dr["RubricB"].ToString()+dr["RubricF"].ToString()+dr["RubricA"].ToString()+dr["RubricC"].ToString()+dr["RubricT"].ToString()+dr["RubricAN"].ToString()+dr["RubricO"].ToString()+dr["RubricJ"].ToString();
					
					arrRubricA=dr["RubricS"].ToString().Split('#');
					arrRubricB=dr["RubricD"].ToString().Split('#');
					arrRubricC=dr["RubricB"].ToString().Split('#');
					arrRubricD=dr["RubricF"].ToString().Split('#');
					arrRubricE=dr["RubricA"].ToString().Split('#');
					arrRubricF=dr["RubricC"].ToString().Split('#');
					arrRubricG=dr["RubricT"].ToString().Split('#');
					arrRubricH=dr["RubricAN"].ToString().Split('#');
					arrRubricI=dr["RubricO"].ToString().Split('#');
					arrRubricJ=dr["RubricJ"].ToString().Split('#');
				
					// Each counter array gets one slot per ID position, including the empty
					// position a trailing '#' produces.
					arrRubricAFen=new int[arrRubricA.Length];
					arrRubricBFen=new int[arrRubricB.Length];
					arrRubricCFen=new int[arrRubricC.Length];
					arrRubricDFen=new int[arrRubricD.Length];
					arrRubricEFen=new int[arrRubricE.Length];
					arrRubricFFen=new int[arrRubricF.Length];
					arrRubricGFen=new int[arrRubricG.Length];
					arrRubricHFen=new int[arrRubricH.Length];
					arrRubricIFen=new int[arrRubricI.Length];
					arrRubricJFen=new int[arrRubricJ.Length];
				}
				dr.Close();
				cmd.Dispose();
				cn.Close();
				cn.Dispose();

				for(int i=0;i<arrRubricAFen.Length;i++)
					arrRubricAFen[i]=0;

				for(int i=0;i<arrRubricBFen.Length;i++)
					arrRubricBFen[i]=0;

				for(int i=0;i<arrRubricCFen.Length;i++)
					arrRubricCFen[i]=0;
				
				for(int i=0;i<arrRubricDFen.Length;i++)
					arrRubricDFen[i]=0;
			
				for(int i=0;i<arrRubricEFen.Length;i++)
					arrRubricEFen[i]=0;

				for(int i=0;i<arrRubricFFen.Length;i++)
					arrRubricFFen[i]=0;

				for(int i=0;i<arrRubricGFen.Length;i++)
					arrRubricGFen[i]=0;
				
				for(int i=0;i<arrRubricHFen.Length;i++)
					arrRubricHFen[i]=0;
			
				for(int i=0;i<arrRubricIFen.Length;i++)
					arrRubricIFen[i]=0;

				for(int i=0;i<arrRubricJFen.Length;i++)
					arrRubricJFen[i]=0;

				// Runs after this reader and connection are closed; it opens its own connection.
				ReadRubricList();
	
			}
			catch
			{
				Response.Write("<script>alert('未找到相关数据，试卷删除或未正常交卷！')</script>");
			}
		}
	
		/// <summary>
		/// Reads one row per submission from the PaperInfo, PaperData and CheckPaper join and
		/// passes each non-blank section to its Show…Rubric method with that section's sort clause
		/// and score list. The counters keep accumulating across rows, so after the loop each holds
		/// a count of submissions.
		/// </summary>
		private void ReadRubricList()
		{
			String strConnSort="";
			String strArrSort="";
			String strRubricS="";
			String strRubricD="";
			String strRubricB="";
			String strRubricF="";
			String strRubricA="";
			String strRubricC="";
			String strRubricT="";
			String strRubricAN="";
			String strRubricO="";
			String strRubricJ="";
	
			String strRubricSFen="";
			String strRubricDFen="";
			String strRubricBFen="";
			String strRubricFFen="";
			String strRubricAFen="";
			String strRubricCFen="";
			String strRubricTFen="";
			String strRubricANFen="";
			String strRubricOFen="";
			String strRubricJFen="";
	
			strConnSort=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnSort=new SqlConnection(strConnSort);
			cnSort.Open();
			// A CheckPaper row contributes only when PaperData has a row for the same user and
			// paper, because the join matches on both.
			SqlCommand cmdSort=new SqlCommand("select a.RubricDist,a.ExamName,b.RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo,c.RubricSFen,c.RubricDFen,c.RubricBFen,c.RubricFFen,c.RubricAFen,c.RubricCFen,c.RubricTFen,c.RubricANFen,c.RubricOFen,c.RubricJFen from PaperInfo a,PaperData b,CheckPaper c where c.PaperID=a.ID and b.UserCode=c.UserCode and  a.ID=b.PaperID and a.ID="+strPaperID,cnSort);
			
			SqlDataReader drSort=cmdSort.ExecuteReader(CommandBehavior.Default);	
			while(drSort.Read())
			{
				// SortInfo is '#'-separated, with one ORDER BY clause per section in the order S,
				// D, B, F, A, C, T, AN, O, J. A non-blank section needs its index to exist in this
				// split, or an IndexOutOfRangeException reaches LoadGetPaperData's catch.
				strArrSort=drSort["SortInfo"].ToString();
		
				strRubricS=drSort["RubricS"].ToString();
				strRubricD=drSort["RubricD"].ToString();
				strRubricB=drSort["RubricB"].ToString();
				strRubricF=drSort["RubricF"].ToString();
				strRubricA=drSort["RubricA"].ToString();
				strRubricC=drSort["RubricC"].ToString();
				strRubricT=drSort["RubricT"].ToString();
				strRubricAN=drSort["RubricAN"].ToString();
				strRubricO=drSort["RubricO"].ToString();
				strRubricJ=drSort["RubricJ"].ToString();

				// Each …Fen column holds that section's scores, '|'-separated, in the order the
				// section's sort clause puts its question rows.
				strRubricSFen=drSort["RubricSFen"].ToString();
				strRubricDFen=drSort["RubricDFen"].ToString();
				strRubricBFen=drSort["RubricBFen"].ToString();
				strRubricFFen=drSort["RubricFFen"].ToString();
				strRubricAFen=drSort["RubricAFen"].ToString();
				strRubricCFen=drSort["RubricCFen"].ToString();
				strRubricTFen=drSort["RubricTFen"].ToString();
				strRubricANFen=drSort["RubricANFen"].ToString();
				strRubricOFen=drSort["RubricOFen"].ToString();
				strRubricJFen=drSort["RubricJFen"].ToString();

                string[] strSort = strArrSort.Split('#');
				// Blank sections are skipped, so their counters are left alone and their sort
				// entry is never read.
				if(strRubricS.Trim()!="")
					ShowSRubric(strRubricS,strSort[0],strRubricSFen);
				if(strRubricD.Trim()!="")
					ShowDRubric(strRubricD,strSort[1],strRubricDFen);
				if(strRubricB.Trim()!="")
					ShowBRubric(strRubricB,strSort[2],strRubricBFen);
				if(strRubricF.Trim()!="")
					ShowFRubric(strRubricF,strSort[3],strRubricFFen);
				if(strRubricA.Trim()!="")
					ShowARubric(strRubricA,strSort[4],strRubricAFen);
				if(strRubricC.Trim()!="")
					ShowCRubric(strRubricC,strSort[5],strRubricCFen);
				if(strRubricT.Trim()!="")
					ShowTRubric(strRubricT,strSort[6],strRubricTFen);
				if(strRubricAN.Trim()!="")
					ShowANRubric(strRubricAN,strSort[7],strRubricANFen);
				if(strRubricO.Trim()!="")
					ShowORubric(strRubricO,strSort[8],strRubricOFen);
				if(strRubricJ.Trim()!="")
					ShowJRubric(strRubricJ,strSort[9],strRubricJFen);
			}

			drSort.Close();
			cmdSort.Dispose();
			cnSort.Close();
			cnSort.Dispose();
		}
	
		/// <summary>
		/// Counts one submission's nonzero scores in the RubricS section into arrRubricAFen. It
		/// queries the section's questions by ID in the submission's sort order so that row j lines
		/// up with score j. It then adds one to every position of arrRubricA whose ID equals row
		/// j's ID, but only when score j is nonzero.
		/// </summary>
		private void ShowSRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			// Score j belongs to row j of the sorted query below, so the split order and the sort
			// order must agree.
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			// The IDs become WHERE ID='a' OR ID='b' …, each with single quotes doubled to stay
			// inside its literal.
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');
			
			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			// strSort is used as the ORDER BY text; it must be a valid ordering over RubricInfo,
			// and it decides which score lines up with which row.
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "SRubric"); 

			
			// Example: master list ["5","9",""], rows sorted as ID 9 then ID 5, scores "0|2". Row
			// 0 (ID 9) has score 0 and is skipped; row 1 (ID 5) has score 2, so arrRubricAFen[0]
			// goes from 0 to 1. Blank or zero scores add nothing, a non-numeric score throws, and
			// fewer scores than rows throws. An ID listed twice in the master list is counted at
			// both positions.
			for(int j=0;j<ds.Tables["SRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricA.Length;k++)
				{
					if(arrRubricA[k].Trim()==ds.Tables["SRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricAFen[k]=arrRubricAFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}
		
		/// <summary>
		/// Same counting for the RubricD section, matched against arrRubricB and added into
		/// arrRubricBFen.
		/// </summary>
		private void ShowDRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "DRubric"); 
		
			for(int j=0;j<ds.Tables["DRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricB.Length;k++)
				{
					// Unlike the other sections, this test also rules out a blank master entry
					// explicitly before counting.
					if(arrRubricB[k].Trim()==ds.Tables["DRubric"].Rows[j]["ID"].ToString()&&arrRubricB[k].Trim()!=""&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricBFen[k]=arrRubricBFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}
		
		/// <summary>
		/// Same counting for the RubricB section, matched against arrRubricC and added into
		/// arrRubricCFen.
		/// </summary>
		private void ShowBRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "BRubric"); 
		
			for(int j=0;j<ds.Tables["BRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricC.Length;k++)
				{
					// Positions in arrRubricC follow the RubricB column, so the section letter and
					// the array letter differ here.
					if(arrRubricC[k].Trim()==ds.Tables["BRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricCFen[k]=arrRubricCFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}

		/// <summary>
		/// Same counting for the RubricF section, matched against arrRubricD and added into
		/// arrRubricDFen.
		/// </summary>
		private void ShowFRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "FRubric"); 
		 
			for(int j=0;j<ds.Tables["FRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricD.Length;k++)
				{
					if(arrRubricD[k].Trim()==ds.Tables["FRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricDFen[k]=arrRubricDFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}

		/// <summary>
		/// Same counting for the RubricA section, matched against arrRubricE and added into
		/// arrRubricEFen.
		/// </summary>
		private void ShowARubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "ARubric"); 
		
			for(int j=0;j<ds.Tables["ARubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricE.Length;k++)
				{
					if(arrRubricE[k].Trim()==ds.Tables["ARubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricEFen[k]=arrRubricEFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}

		/// <summary>
		/// Same counting for the RubricC section, matched against arrRubricF and added into
		/// arrRubricFFen.
		/// </summary>
		private void ShowCRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "CRubric"); 
			
			for(int j=0;j<ds.Tables["CRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricF.Length;k++)
				{
					if(arrRubricF[k].Trim()==ds.Tables["CRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricFFen[k]=arrRubricFFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}
	
		/// <summary>
		/// Same counting for the RubricT section, matched against arrRubricG and added into
		/// arrRubricGFen.
		/// </summary>
		private void ShowTRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "TRubric"); 
		
			for(int j=0;j<ds.Tables["TRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricG.Length;k++)
				{
					if(arrRubricG[k].Trim()==ds.Tables["TRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricGFen[k]=arrRubricGFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}

		/// <summary>
		/// Same counting for the RubricAN section, matched against arrRubricH and added into
		/// arrRubricHFen.
		/// </summary>
		private void ShowANRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "ANRubric"); 
		    
			for(int j=0;j<ds.Tables["ANRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricH.Length;k++)
				{
					if(arrRubricH[k].Trim()==ds.Tables["ANRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricHFen[k]=arrRubricHFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}

		/// <summary>
		/// Same counting for the RubricO section, matched against arrRubricI and added into
		/// arrRubricIFen.
		/// </summary>
		private void ShowORubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');
			
			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			// The table name IRubric is local to this method's DataSet and only has to match the
			// lookups below.
			adPager.Fill(ds, "IRubric"); 
		
			for(int j=0;j<ds.Tables["IRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricI.Length;k++)
				{
					if(arrRubricI[k].Trim()==ds.Tables["IRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricIFen[k]=arrRubricIFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();
		}
	
		/// <summary>
		/// Same counting for the RubricJ section, matched against arrRubricJ and added into
		/// arrRubricJFen.
		/// </summary>
		private void ShowJRubric(String strRubric,String strSort,String strTmpSetFen)
		{
			String strConnPager,strSQLPager;           //定义变量，为连结数据库，存储检索语句。
			String strTmpRubricIDList="";
			String[] strArrSort=strTmpSetFen.Split('|');
			strConnPager="Select ID from RubricInfo ";
			strTmpRubricIDList="";
		   
			String strTmpQuestionIDList=strRubric;	
			String[] strArrQuestionList=strTmpQuestionIDList.Split('#');

			if(strArrQuestionList.Length>0)
			{
				for(int j=0;j<strArrQuestionList.Length;j++)
				{
					if(strTmpRubricIDList.Length>0)
						strTmpRubricIDList=strTmpRubricIDList+" or ID='"+strArrQuestionList[j].Replace("'","''")+"'";
					else
						strTmpRubricIDList=" where ID='"+strArrQuestionList[j].Replace("'","''")+"'";
				}
			}
			strTmpRubricIDList=strTmpRubricIDList+" order by "+strSort;
			strSQLPager=strConnPager+strTmpRubricIDList;
		
			String strConnPagerConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnPager=new SqlConnection(strConnPagerConn);
			SqlDataAdapter adPager=new SqlDataAdapter(strSQLPager,cnPager);
			DataSet ds=new DataSet(); 
			adPager.Fill(ds, "JRubric"); 
		 
			for(int j=0;j<ds.Tables["JRubric"].Rows.Count;j++)
			{
				for(int k=0;k<arrRubricJ.Length;k++)
				{
					if(arrRubricJ[k].Trim()==ds.Tables["JRubric"].Rows[j]["ID"].ToString()&&strArrSort[j].Trim()!="0"&&strArrSort[j].Trim()!=""&&Convert.ToDouble(strArrSort[j].Trim())!=0)
						arrRubricJFen[k]=arrRubricJFen[k]+1;
				}
			}

			adPager.Dispose();
			ds.Clear();
			ds.Dispose();
			cnPager.Dispose();			
		}
		
		#endregion


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the grid's ItemDataBound handler; without it
		/// neither handler runs.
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
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定
		/// <summary>
		/// 绑定时行事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataGridInfo_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Maps the type letter in cell 14 to the case index 0–9 that picks the ID array and
			// counter array; the table is rebuilt for every row.
			Hashtable ht=new Hashtable(20); 
			ht.Add("A",0);
			ht.Add("B",1);
			ht.Add("C",2); 
			ht.Add("D",3);
			ht.Add("E",4); 
			ht.Add("F",5);
			ht.Add("G",6); 
			ht.Add("H",7);
			ht.Add("I",8); 
			ht.Add("J",9);
  
			//行变色
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows restore from different attributes, but both attributes and
				// both bgcolors are #FFFFFF.
				if(e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')"); 
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			
			//加入Html信息
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				// Cell 1 text longer than 12 characters is cut to 12 plus an ellipsis, with the
				// full text encoded into the title tooltip.
				if(e.Item.Cells[1].Text.Trim().Length>12)
					e.Item.Cells[1].Text="<a  title=\""+Server.HtmlEncode(e.Item.Cells[1].Text)+"\">"+Server.HtmlEncode(e.Item.Cells[1].Text.Trim().Substring(0,12))+"…</a>";
		
				else
					e.Item.Cells[1].Text="<a  title=\""+Server.HtmlEncode(e.Item.Cells[1].Text)+"\">"+Server.HtmlEncode(e.Item.Cells[1].Text.Trim())+"</a>";

				// HTML tags are stripped from cell 3 before it is measured and cut at 36
				// characters. HtmlDecode before HtmlEncode keeps entities already in the cell from
				// being encoded twice.
				if(objFun.RemoveHTML(e.Item.Cells[3].Text.Trim()).Length>36)
					e.Item.Cells[3].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[3].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[3].Text.Trim()).Substring(0,36)))+"…</a>";
				else
					e.Item.Cells[3].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[3].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[3].Text.Trim())))+"</a>";
		
				// GetRubricType turns the raw type code in cell 2 into its display text.
				e.Item.Cells[2].Text=objFun.GetRubricType(e.Item.Cells[2].Text.Trim(),"0");
				
				// labCount, labEdit and labLook are template labels in cells 4–6; cell 9 holds the
				// question ID used by the links and by the rate lookup.
				System.Web.UI.WebControls.Label labCount=(System.Web.UI.WebControls.Label)e.Item.Cells[4].FindControl("labCount");
				System.Web.UI.WebControls.Label labEdit=(System.Web.UI.WebControls.Label)e.Item.Cells[5].FindControl("labEdit");
				System.Web.UI.WebControls.Label labLook=(System.Web.UI.WebControls.Label)e.Item.Cells[6].FindControl("labLook");
				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('"+e.Item.Cells[9].Text+"')>查看</a>";
				// The edit link hands both the question ID and strManagPower to the client
				// EditRubricInfo script.
				labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[9].Text+"','"+strManagPower+"')>修改</a>";
		
				
				String tmpRubricType=e.Item.Cells[14].Text.Trim();
				// A type outside A–J leaves labCount untouched and ends the handler after the
				// links are already set.
				object objRubricType=ht[tmpRubricType];
				if(objRubricType==null)
					return;
		
				switch((int)objRubricType)
				{
					// Finds the row's ID in arrRubricA and divides its counter by intCountCheckRe.
					// The "0.00%" format multiplies by 100, so 3 of 4 records gives 0.75 and shows
					// "75.00%". A zero counter is written as "0.00%" without dividing. If the ID
					// occurs at several positions, the last match sets the text; if it occurs
					// nowhere, labCount keeps its markup text.
					case 0:
					{
						for(int i=0;i<arrRubricA.Length;i++)
						{
							if(arrRubricA[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricAFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type B reads arrRubricB and its counters, which come from the RubricD
					// column.
					case 1:
					{
						for(int i=0;i<arrRubricB.Length;i++)
						{
							if(arrRubricB[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricBFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type C reads arrRubricC, filled from the RubricB column.
					case 2:
					{
						for(int i=0;i<arrRubricC.Length;i++)
						{
							if(arrRubricC[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricCFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type D reads arrRubricD, filled from the RubricF column.
					case 3:
					{
						for(int i=0;i<arrRubricD.Length;i++)
						{
							if(arrRubricD[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricDFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type E reads arrRubricE, filled from the RubricA column.
					case 4:
					{
						for(int i=0;i<arrRubricE.Length;i++)
						{
							if(arrRubricE[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricEFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type F reads arrRubricF, filled from the RubricC column.
					case 5:
					{
						for(int i=0;i<arrRubricF.Length;i++)
						{
							if(arrRubricF[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricFFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type G reads arrRubricG, filled from the RubricT column.
					case 6:
					{
						for(int i=0;i<arrRubricG.Length;i++)
						{
							if(arrRubricG[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricGFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type H reads arrRubricH, filled from the RubricAN column.
					case 7:
					{
						for(int i=0;i<arrRubricH.Length;i++)
						{
							if(arrRubricH[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricHFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					case 8:
					{
						for(int i=0;i<arrRubricI.Length;i++)
						{
							if(arrRubricI[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricIFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
				
						break;
					}
					// Type J reads arrRubricJ, filled from the RubricJ column.
					case 9:
					{
						for(int i=0;i<arrRubricJ.Length;i++)
						{
							if(arrRubricJ[i].Trim()==e.Item.Cells[9].Text.Trim())
							{
								double douDouble=(Convert.ToDouble(arrRubricJFen[i]));
								if(douDouble==0)
									labCount.Text="0.00%";
								else
								{
									douDouble=douDouble/(Convert.ToDouble(intCountCheckRe));
									labCount.Text=douDouble.ToString("0.00%");
								}
							}
						}
						break;
					}
				}
			}
		}
		#endregion
	}
}
