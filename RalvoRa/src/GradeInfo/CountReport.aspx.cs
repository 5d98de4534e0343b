/*
 * Builds an HTML summary of one exam paper's results, broken down by department. Page_Load reads
 * the paper and department from the query string and loads the exam name and time. It then calls
 * LoadInfo once for the starting department and once for each of its direct children. LoadInfo
 * writes a header block and asks LoadDeptCount for the data rows. LoadDeptCount gathers per-child
 * counts, band rates and averages, sorts the rows by average, ranks them and adds a totals row.
 * The exam time must be loaded before the first LoadInfo call, because every header prints it.
 */
namespace RalvoRa.GradeInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	///		CountReport 的摘要说明。
	/// </summary>
	public class CountReport : System.Web.UI.Page
	{
		/// <summary>
		/// Collects the HTML of all the tables. LoadInfo appends to its current text, so the tables
		/// appear in the order LoadInfo is called.
		/// </summary>
		protected System.Web.UI.WebControls.Label labTableInfo;
		protected System.Web.UI.WebControls.Label labExamName;
		/// <summary>
		/// Set in Page_Load to the paper's start and end times joined by "--". It stays empty when
		/// no PaperInfo row matches, and the headers then show no time.
		/// </summary>
		private string strExamTime="";
		/// <summary>
		/// Holds the query-string PaperID after a round trip through int, so it is plain integer
		/// text when it is joined into the queries below.
		/// </summary>
		private string strPaperID="0";

		/// <summary>
		/// Number of rows in the score array built by LoadDeptCount. Because it is a field, a blank
		/// count result leaves in place the value set for the previous department's table.
		/// </summary>
		private int intDeptCount=1 ;
		private string strDeptID="0";
		private string strDeptName="" ;
		private string strLevel="" ;
		/// <summary>
		/// Helper used for single-value lookups through GetValues and for the department condition
		/// text returned by GetManagDeptID.
		/// </summary>
		private PublicFun objFun=new PublicFun();
	
		/// <summary>
		/// Reads the query parameters on every request, postbacks included. DeptName and Level must
		/// be present, because ToString on a missing value throws. A missing DeptID or PaperID
		/// becomes 0 through Convert.ToInt32, and a non-numeric one throws.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			strDeptID=Convert.ToInt32(Request["DeptID"]).ToString();
			// DeptName arrives URL-encoded. It is decoded here and HTML-encoded later, when
			// LoadInfo writes it into the header.
			strDeptName=Server.UrlDecode(Request["DeptName"].ToString());;
			strLevel=Request["Level"].ToString();
			strPaperID=Convert.ToInt32(Request["PaperID"]).ToString();

			// The report is built only on the first request. On a postback nothing is rebuilt, and
			// the label shows whatever its view state restores.
			if (!IsPostBack)
			{
				
				// Parent department whose direct children each get a table of their own after the
				// first table.
				string strDeptIDTmp="0" ;
				string strConnTmp="";

				strConnTmp= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection sqlConn=new SqlConnection(strConnTmp);
				//取得考试名称和考试时间
				sqlConn.Open();
				// CommandBehavior.CloseConnection ties the connection to the reader, so closing
				// the reader also closes the connection.
				SqlCommand sqlComm=new SqlCommand("select ExamName,PaperStartTime,PaperEndTime from " 
					+ "PaperInfo where ID=" + strPaperID , sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
				// Only the first matching row is used. With no row, the exam-name label keeps its
				// markup text and strExamTime stays empty.
				if (sqlDr.Read())
				{
					labExamName.Text=sqlDr["ExamName"].ToString() + "考试综合统计表";
					strExamTime=sqlDr["PaperStartTime"].ToString() + "--" + sqlDr["PaperEndTime"].ToString() ;
				}
				sqlDr.Close();
				sqlConn.Close();
				sqlConn.Dispose();
				

				// For level C, the first table covers department 0 under a fixed whole-unit title,
				// and the child tables are taken from departments whose UPID is 0. Any other level
				// starts from the DeptID given in the request.
				if (strLevel=="C")//考务员导出
				{
					LoadInfo("0","单位总表","0");
					strDeptIDTmp="0";
				}
				else
				{
					// The first table ranks the requested department's own children; the tables
					// that follow go one level deeper.
					LoadInfo(strDeptID,strDeptName,strDeptID);
					strDeptIDTmp=strDeptID ;
				}

				sqlConn=new SqlConnection(strConnTmp);
				sqlConn.Open();
				// Adds one more table for each direct child, in SortInfo order. Each of these
				// tables ranks that child's own sub-departments.
				sqlComm=new SqlCommand("select ID,DeptName from DeptInfo where UPID=" + strDeptIDTmp + " order by SortInfo", sqlConn);
				sqlDr=sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
				while (sqlDr.Read())
					LoadInfo(sqlDr["ID"].ToString(),sqlDr["DeptName"].ToString(),"1");
					
				sqlDr.Close();
				sqlConn.Close();
				sqlConn.Dispose();
			}
		}

		/// <summary>
		/// Writes one complete report block. It holds a title row with the HTML-encoded department
		/// name and the exam time, then a bordered table with three header rows, then the data rows
		/// from LoadDeptCount for intDeptID. The header spans 15 columns: serial number, name,
		/// expected, actual, actual rate, four count/rate pairs, average and rank. The third header
		/// row has 13 cells because the first two columns span all three rows.
		/// </summary>
		private void LoadInfo(string intDeptID,String strDeptName,string strUP)
		{
			string strSendMessage="" ;

			strSendMessage="<tr>";
			strSendMessage=strSendMessage + "<td>";
			strSendMessage=strSendMessage + "<TABLE cellSpacing='0' cellPadding='0' width='100%' align='center' border='0'>";
			strSendMessage=strSendMessage + "<tr>";
			strSendMessage=strSendMessage + "<td width='50%'>单位：(" + HttpUtility.HtmlEncode(strDeptName) + ")</td>";
			strSendMessage=strSendMessage + "<td width='50%' align='right'>考试时间：" + strExamTime + "</td>";
			strSendMessage=strSendMessage + "</tr>";
			strSendMessage=strSendMessage + "<tr>";
			strSendMessage=strSendMessage + "<td colspan='2'>";
			strSendMessage=strSendMessage + "<TABLE cellSpacing='0' cellPadding='0' width='100%' align='center' border='1' bordercolor='#000000' bordercolordark='#ffffff' bordercolorlight='#000000'>";
			strSendMessage=strSendMessage + "<tr>";
			strSendMessage=strSendMessage + "<td rowspan='3' align='center' width=30>序号</td>";
			strSendMessage=strSendMessage + "<td rowspan='3' align='center'>单位/部门名称</td>";
			strSendMessage=strSendMessage + "<td rowspan='2' align='center' width=70>应考人数</td>";
			strSendMessage=strSendMessage + "<td rowspan='2' align='center' width=70>实考人数</td>";
			strSendMessage=strSendMessage + "<td rowspan='2' align='center' width=60>实考比例</td>" ;
			// Band captions come from GradeReule for this paper, shown as the rule name followed
			// by its min-max range. They run D, C, B, A from left to right, which is the order in
			// which LoadDeptCount fills its count and rate pairs.
			strSendMessage=strSendMessage + "<td colspan='2' align='center' width=120>" + objFun.GetValues("select ReuleName+'('+Convert(varchar,MinValue)+'-'+Convert(varchar,MaxValue)+')' as ReuleNameTmp from GradeReule where PaperID=" + strPaperID + " and StandFlag='D'","ReuleNameTmp") + "</td>";
			strSendMessage=strSendMessage + "<td colspan='2' align='center' width=120>" + objFun.GetValues("select ReuleName+'('+Convert(varchar,MinValue)+'-'+Convert(varchar,MaxValue)+')' as ReuleNameTmp from GradeReule where PaperID=" + strPaperID + " and StandFlag='C'","ReuleNameTmp") + "</td>";
			strSendMessage=strSendMessage + "<td colspan='2' align='center' width=120>" + objFun.GetValues("select ReuleName+'('+Convert(varchar,MinValue)+'-'+Convert(varchar,MaxValue)+')' as ReuleNameTmp from GradeReule where PaperID=" + strPaperID + " and StandFlag='B'","ReuleNameTmp") + "</td>";
			strSendMessage=strSendMessage + "<td colspan='2' align='center' width=120>" + objFun.GetValues("select ReuleName+'('+Convert(varchar,MinValue)+'-'+Convert(varchar,MaxValue)+')' as ReuleNameTmp from GradeReule where PaperID=" + strPaperID + " and StandFlag='A'","ReuleNameTmp") + "</td>";
			strSendMessage=strSendMessage + "<td rowspan='2' align='center' width=45>平均分</td>" ;
			strSendMessage=strSendMessage + "<td rowspan='2' align='center' width=35>排名</td>";
			strSendMessage=strSendMessage + "</tr>";
			strSendMessage=strSendMessage + "<tr>";
			// The second header row splits each band into a count column and a percentage column.
			strSendMessage=strSendMessage + "<td align='center' width=50>人数</td>";
			strSendMessage=strSendMessage + "<td align='center' width=60>未及格率</td>";
			strSendMessage=strSendMessage + "<td align='center' width=50>人数</td>";
			strSendMessage=strSendMessage + "<td align='center' width=60>应考比例</td>";
			strSendMessage=strSendMessage + "<td align='center' width=50>人数</td>";
			strSendMessage=strSendMessage + "<td align='center' width=60>应考比例</td>";
			strSendMessage=strSendMessage + "<td align='center' width=50>人数</td>";
			strSendMessage=strSendMessage + "<td align='center' width=60>应考比例</td>";
			strSendMessage=strSendMessage + "</tr>";
			// The third header row gives the unit for each column below it.
			strSendMessage=strSendMessage + "<tr>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>％</td>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>％</td>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>％</td>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>％</td>";
			strSendMessage=strSendMessage + "<td align='center'>人</td>";
			strSendMessage=strSendMessage + "<td align='center'>％</td>";
			strSendMessage=strSendMessage + "<td align='center'>分</td>";
			strSendMessage=strSendMessage + "<td align='center'>&nbsp;</td>";
			strSendMessage=strSendMessage + "</tr>";
			// The data rows and totals row go inside the inner table, just before that table is
			// closed.
			strSendMessage=strSendMessage + LoadDeptCount(intDeptID,strUP);
			strSendMessage=strSendMessage + "</TABLE>" ;
			strSendMessage=strSendMessage + "</td>" ;
			strSendMessage=strSendMessage + "</tr>";
			strSendMessage=strSendMessage + "</TABLE>";
			strSendMessage=strSendMessage + "</td>";
			strSendMessage=strSendMessage + "</tr>";

			// A spacer row is appended after each block so that consecutive department tables
			// stand apart.
			labTableInfo.Text=labTableInfo.Text+strSendMessage+
							  "<tr height=30><td></td><tr>";
		}

		/// <summary>
		/// Returns the data rows and totals row for the direct children of intDeptID. It sizes an
		/// array from the child count and reads the band limits. It then fills one row per child
		/// with counts, rates and an average. Finally it sorts the rows by average, highest first,
		/// and renders them with a dense rank and a totals row.
		/// </summary>
		private string LoadDeptCount(String intDeptID,string strUP)
		{
			string strValue="";
			string strSendMessage="";

			int intTmp=0,i,j ;
			double dbl1=0,dbl2=0;
			string strConn= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			// The child count sizes the score array. A blank result keeps the previous
			// intDeptCount.
			strValue=objFun.GetValues("select Count(*) as DeptCount from DeptInfo where UPID=" + intDeptID,"DeptCount");
			if (strValue.Trim()!="")
				intDeptCount=Convert.ToInt32(strValue.Trim());

			// Columns hold: 0 ID, 1 name, 2 expected count, 3 actual count, 4 actual rate, 5/6 D
			// count and rate, 7/8 C, 9/10 B, 11/12 A, 14 average score, 15 fixed "0".
			string[,] strScore=new string[intDeptCount,16];

			string strMinValueD="0";
			string strMaxValueD="0";
			string strMinValueC="0";
			string strMaxValueC="0";
			string strMinValueB="0";
			string strMaxValueB="0";
			string strMinValueA="0";
			string strMaxValueA="0";
	
			SqlConnection sqlConn=new SqlConnection(strConn);
			sqlConn.Open() ;
			// A band flag with no row keeps limits of "0" to "0". If a flag has several rows, the
			// last one read supplies the limits.
			SqlCommand sqlComm=new SqlCommand("select MinValue,MaxValue,StandFlag from GradeReule where PaperID=" + strPaperID + " order by StandFlag desc", sqlConn);
			SqlDataReader sqlDr=sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
			while (sqlDr.Read())
			{
	 			switch (sqlDr["StandFlag"].ToString())
				{
					case "D":strMinValueD=sqlDr["MinValue"].ToString();strMaxValueD=sqlDr["MaxValue"].ToString();break;
					case "C":strMinValueC=sqlDr["MinValue"].ToString();strMaxValueC=sqlDr["MaxValue"].ToString();break;
					case "B":strMinValueB=sqlDr["MinValue"].ToString();strMaxValueB=sqlDr["MaxValue"].ToString();break;
					case "A":strMinValueA=sqlDr["MinValue"].ToString();strMaxValueA=sqlDr["MaxValue"].ToString();break;
				}
			}
			sqlDr.Close();
			sqlComm.Dispose();
			sqlConn.Close();
			sqlConn.Dispose();

			sqlConn=new SqlConnection(strConn);
			sqlConn.Open();
			// Fills one array row per child department; intTmp is the next free row.
			sqlComm=new SqlCommand("select ID,DeptName from DeptInfo where UPID=" + intDeptID , sqlConn);
			sqlDr=sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
			while (sqlDr.Read())
			{
				strScore[intTmp,0]=sqlDr["ID"].ToString();
				strScore[intTmp,1]=sqlDr["DeptName"].ToString();
				// Expected count: every ExamUser row for this paper whose user's department meets
				// the condition GetManagDeptID returns for this child.
				strScore[intTmp,2]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.PaperID=" + strPaperID  + " and a.UserCode=b.UserCode and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				// Actual count: the same set, minus rows whose Flag is 'A'.
				strScore[intTmp,3]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.PaperID=" + strPaperID  + " and a.UserCode=b.UserCode and a.Flag<>'A' and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				// Actual rate is actual over expected times 100, with two decimals; for example,
				// 45 of 50 gives "90.00". The check compares text with "0", so an expected count
				// of "0" yields "0" instead of a division by zero.
				if (strScore[intTmp,2].Trim()!="0")
				{
					dbl2=Convert.ToDouble(strScore[intTmp,3].Trim());
					dbl2=dbl2/Convert.ToDouble(strScore[intTmp,2].Trim()) ;
					dbl2=dbl2*100;
					strScore[intTmp,4]=dbl2.ToString("0.00");
				}
				else
					strScore[intTmp,4]="0";
		
				// D band count: users not flagged 'A' whose GetCountFen lies within the inclusive
				// D range. Its rate is taken over the actual count; for example, 9 of 45 gives
				// "20.00".
				strScore[intTmp,5]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.Flag<>'A' and  a.PaperID=" + strPaperID + " and a.UserCode=b.UserCode and (a.GetCountFen>=" + strMinValueD + " and a.GetCountFen<=" + strMaxValueD + ") and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				if (strScore[intTmp,3].Trim()!="0")
				{
					dbl2=Convert.ToDouble(strScore[intTmp,5].Trim());
					dbl2=dbl2/Convert.ToDouble(strScore[intTmp,3].Trim()) ;
					dbl2=dbl2*100;
					strScore[intTmp,6]=dbl2.ToString("0.00");
				}
				else
					strScore[intTmp,6]="0";

				// The C, B and A bands below repeat the D pattern, each with its own range and its
				// own pair of columns.
				strScore[intTmp,7]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.Flag<>'A' and  a.PaperID=" + strPaperID + " and a.UserCode=b.UserCode and (a.GetCountFen>=" + strMinValueC + " and a.GetCountFen<=" + strMaxValueC + ") and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				if (strScore[intTmp,3].Trim()!="0")
				{
					dbl2=Convert.ToDouble(strScore[intTmp,7].Trim());
					dbl2=dbl2/Convert.ToDouble(strScore[intTmp,3].Trim()) ;
					dbl2=dbl2*100;
					strScore[intTmp,8]=dbl2.ToString("0.00");
				}
				else
					strScore[intTmp,8]="0";
				
				strScore[intTmp,9]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.Flag<>'A' and  a.PaperID=" + strPaperID + " and a.UserCode=b.UserCode and (a.GetCountFen>=" + strMinValueB + " and a.GetCountFen<=" + strMaxValueB + ") and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				if (strScore[intTmp,3].Trim()!="0")
				{
					dbl2=Convert.ToDouble(strScore[intTmp,9].Trim());
					dbl2=dbl2/Convert.ToDouble(strScore[intTmp,3].Trim()) ;
					dbl2=dbl2*100;
					strScore[intTmp,10]=dbl2.ToString("0.00");
				}
				else
					strScore[intTmp,10]="0";

				strScore[intTmp,11]=objFun.GetValues("select Count(*) as UserCount from ExamUser a,UserInfo b where a.Flag<>'A' and a.PaperID=" + strPaperID + " and  a.UserCode=b.UserCode and (a.GetCountFen>=" + strMinValueA + " and a.GetCountFen<=" + strMaxValueA + ") and b.DeptID in( select b.ID from DeptInfo b where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","UserCount");
				if (strScore[intTmp,3].Trim()!="0")
				{
					dbl2=Convert.ToDouble(strScore[intTmp,11].Trim());
					dbl2=dbl2/Convert.ToDouble(strScore[intTmp,3].Trim()) ;
					dbl2=dbl2*100;
					strScore[intTmp,12]=dbl2.ToString("0.00");
				}
				else
					strScore[intTmp,12]="0";

				// Sums the scores of users not flagged 'A'. A blank result, as when no rows match,
				// counts as 0.
				strValue= objFun.GetValues("select sum(GetCountFen) as GetCountFen " 
					+ " from ExamUser a,UserInfo b where a.Flag<>'A' and a.PaperID=" + strPaperID 
					+ " and  a.UserCode=b.UserCode and b.DeptID in( select b.ID from DeptInfo b "
					+ "where " + objFun.GetManagDeptID(sqlDr["ID"].ToString()) + ")","GetCountFen")	;
				if (strValue.Trim()!="")
					dbl1=Convert.ToDouble(strValue.Trim());
				else
					dbl1=0;
				
				//是否合计成绩报表

				strValue=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='GradeReport'","ParmValue").Trim() ;
				// When the GradeReport parameter is blank or "Y", the average divides the score
				// sum by the expected count; otherwise it divides by the actual count. With a sum
				// of 1700, 20 expected and 17 actual, that gives "85.00" or "100.00". Both
				// branches require a non-zero actual count, and otherwise store "0.00".
				if (strValue.Trim()=="" || strValue.Trim()=="Y")
				{
					if (strScore[intTmp,3].Trim()!="0")
					{
						dbl2=Convert.ToDouble(strScore[intTmp,2].Trim());
                        dbl2=dbl1/dbl2;
						strScore[intTmp,14]=dbl2.ToString("0.00");
					}
					else
						strScore[intTmp,14]="0.00";
				}
				else
				{
					if (strScore[intTmp,3].Trim()!="0")
					{
						dbl2=Convert.ToDouble(strScore[intTmp,3].Trim());
						dbl2=dbl1/dbl2 ;
						strScore[intTmp,14]=dbl2.ToString("0.00");
					}
					else
						strScore[intTmp,14]="0.00";
				}
				// Column 15 is always set to "0".
				strScore[intTmp,15]="0";
				intTmp=intTmp+1;
			}
			sqlDr.Close();
			sqlConn.Close();
			sqlConn.Dispose();

			// Running totals for the final row, labelled with the fixed total caption.
			string strDeptNameTmp="合计",strTotalCountTmp="0",strTotalUserCountTmp="0",strUserCountFormatTmp="0"
				,strUserCountDTmp="0",strUserCountFormatDTmp="0",strUserCountCTmp="0",strUserCountFormatCTmp="0"
				,strUserCountBTmp="0",strUserCountFormatBTmp="0",strUserCountATmp="0",strUserCountFormatATmp="0"
				,strGetCountFenTmp="0";
			
			strValue="";
			// Sorts by column 14, highest first. Each row i is compared with every earlier row j,
			// and the two swap whenever i's average is at least j's. Averages [1,2,3] go to
			// [2,1,3], then [3,1,2], then [3,2,1]. Columns 0–12 and 14 move together.
			for (i=0;i<intDeptCount;i++)
			{
				for (j=0;j<i;j++)
				{
					if (Convert.ToDouble(strScore[i,14])>=Convert.ToDouble(strScore[j,14]))
					{
						
						//交换
						strValue=strScore[i,0];
						strScore[i,0]=strScore[j,0];
						strScore[j,0]=strValue ;
						
						strValue=strScore[i,1];
						strScore[i,1]=strScore[j,1];
						strScore[j,1]=strValue ;
						
						strValue=strScore[i,2];
						strScore[i,2]=strScore[j,2];
						strScore[j,2]=strValue ;
						
						strValue=strScore[i,3];
						strScore[i,3]=strScore[j,3];
						strScore[j,3]=strValue ;
						
						strValue=strScore[i,4];
						strScore[i,4]=strScore[j,4];
						strScore[j,4]=strValue ;
						
						strValue=strScore[i,5];
						strScore[i,5]=strScore[j,5];
						strScore[j,5]=strValue ;
						
						strValue=strScore[i,6];
						strScore[i,6]=strScore[j,6];
						strScore[j,6]=strValue ;
						
						strValue=strScore[i,7];
						strScore[i,7]=strScore[j,7];
						strScore[j,7]=strValue ;
						
						strValue=strScore[i,8];
						strScore[i,8]=strScore[j,8];
						strScore[j,8]=strValue ;
						
						strValue=strScore[i,9];
						strScore[i,9]=strScore[j,9];
						strScore[j,9]=strValue ;
						
						strValue=strScore[i,10];
						strScore[i,10]=strScore[j,10];
						strScore[j,10]=strValue ;
						
						strValue=strScore[i,11];
						strScore[i,11]=strScore[j,11];
						strScore[j,11]=strValue ;
						
						strValue=strScore[i,12];
						strScore[i,12]=strScore[j,12];
						strScore[j,12]=strValue ;
						
						strValue=strScore[i,14];
						strScore[i,14]=strScore[j,14];
						strScore[j,14]=strValue ;
					}
				}
			}
			
			//排序输出

			strValue="";
			// intRank and dblOld carry the previous row's rank and average for dense ranking.
			int intRank=0;
			double dblOld=0,dblNew=0;

			// Renders the sorted rows. The serial number is i+1, the department name is
			// HTML-encoded, and the other cells are written as stored.
			for (i=0;i<intDeptCount;i++)
			{
				intTmp=0;
				intTmp=i+1 ;
				
				strValue=strValue+"<tr>";
				strValue=strValue+"<td align='center'>" + intTmp + "</td>";
				strValue=strValue+"<td align='center'>" + HttpUtility.HtmlEncode(strScore[i,1].Trim()) + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,2].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,3].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,4].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,5].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,6].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,7].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,8].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,9].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,10].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,11].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,12].Trim() + "</td>";
				strValue=strValue+"<td align='center'>" + strScore[i,14].Trim() + "</td>";
				
				dblNew=Convert.ToDouble(strScore[i,14].Trim());
				// Dense ranking on the sorted averages: the first row gets 1, an equal average
				// repeats the rank, and any other value adds one. For example, 88, 85, 85, 80 rank
				// as 1, 2, 2, 3.
				if (i==0)
				{
					strValue=strValue+"<td align='center'><B>1</B></td>";
					intRank=1;
				}
				else if (dblNew==dblOld)
				{
					strValue=strValue+"<td align='center'><B>" + intRank + "</B></td>";
				}
				else
				{
					intRank=intRank+1;
					strValue=strValue+"<td align='center'><B>" + intRank + "</B></td>";
				}
				dblOld=dblNew;
				
				strValue=strValue+"</tr>";
				if (intTmp==1)
				{
					strTotalCountTmp=strScore[i,2].Trim();
					strTotalUserCountTmp=strScore[i,3].Trim() ;
					strUserCountFormatTmp=strScore[i,4].Trim();
					strUserCountDTmp=strScore[i,5].Trim();
					strUserCountFormatDTmp=strScore[i,6].Trim();
					strUserCountCTmp=strScore[i,7].Trim();
					strUserCountFormatCTmp=strScore[i,8].Trim();
					strUserCountBTmp=strScore[i,9].Trim();
					strUserCountFormatBTmp=strScore[i,10].Trim();
					strUserCountATmp=strScore[i,11].Trim();
					strUserCountFormatATmp=strScore[i,12].Trim();
					strGetCountFenTmp=strScore[i,14].Trim();
				}
				else
				{
					strTotalCountTmp=Convert.ToString(Convert.ToDouble(strTotalCountTmp)+Convert.ToDouble(strScore[i,2].Trim()));
					strTotalUserCountTmp=Convert.ToString(Convert.ToDouble(strTotalUserCountTmp)+Convert.ToDouble(strScore[i,3].Trim()));
					strUserCountFormatTmp=Convert.ToString(Convert.ToDouble(strUserCountFormatTmp)+Convert.ToDouble(strScore[i,4].Trim()));
					strUserCountDTmp=Convert.ToString(Convert.ToDouble(strUserCountDTmp)+Convert.ToDouble(strScore[i,5].Trim()));
					strUserCountFormatDTmp=Convert.ToString(Convert.ToDouble(strUserCountFormatDTmp)+Convert.ToDouble(strScore[i,6].Trim()));
					strUserCountCTmp=Convert.ToString(Convert.ToDouble(strUserCountCTmp)+Convert.ToDouble(strScore[i,7].Trim()));
					strUserCountFormatCTmp=Convert.ToString(Convert.ToDouble(strUserCountFormatCTmp)+Convert.ToDouble(strScore[i,8].Trim()));
					strUserCountBTmp=Convert.ToString(Convert.ToDouble(strUserCountBTmp)+Convert.ToDouble(strScore[i,9].Trim()));
					strUserCountFormatBTmp=Convert.ToString(Convert.ToDouble(strUserCountFormatBTmp)+Convert.ToDouble(strScore[i,10].Trim()));
					strUserCountATmp=Convert.ToString(Convert.ToDouble(strUserCountATmp)+Convert.ToDouble(strScore[i,11].Trim()));
					strUserCountFormatATmp=Convert.ToString(Convert.ToDouble(strUserCountFormatATmp)+Convert.ToDouble(strScore[i,12].Trim()));
					strGetCountFenTmp=Convert.ToString(Convert.ToDouble(strGetCountFenTmp)+Convert.ToDouble(strScore[i,14].Trim()));
				}
				
				// The totals row is written once, after the last department row. Its rates are
				// recomputed from the summed counts rather than by adding rates. For example, 45
				// of 50 plus 30 of 40 gives 75 of 90, shown as "83.33".
				if (intTmp==intDeptCount)
				{
					strValue=strValue+"<tr>";
					strValue=strValue+"<td align='center'>&nbsp;</td>";
					strValue=strValue+"<td align='center'><B>" + strDeptNameTmp + "</B></td>";
					strValue=strValue+"<td align='center'><B>" + strTotalCountTmp + "</B></td>";
					strValue=strValue+"<td align='center'><B>" + strTotalUserCountTmp + "</B></td>";
					if (strTotalCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strTotalUserCountTmp.Trim());
						dbl2=dbl2/Convert.ToDouble(strTotalCountTmp.Trim());
						dbl2=dbl2*100;
						strValue=strValue+"<td align='center'><B>" + dbl2.ToString("0.00") + "</B></td>";
					}
					else
						strValue=strValue+"<td align='center'><B>0</B></td>";
					
					strValue=strValue+"<td align='center'><B>" + strUserCountDTmp + "</B></td>";
					// Each band's total rate divides the summed band count by the summed actual
					// count.
					if (strTotalUserCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strUserCountDTmp.Trim());
						dbl2=dbl2/Convert.ToDouble(strTotalUserCountTmp.Trim()) ;
						dbl2=dbl2*100;
						strUserCountFormatDTmp=dbl2.ToString("0.00") 	;
					}
					else
						strUserCountFormatDTmp="0";
					
					strValue=strValue+"<td align='center'><B>" + strUserCountFormatDTmp + "</B></td>";
					strValue=strValue+"<td align='center'><B>" + strUserCountCTmp + "</B></td>";
					if (strTotalUserCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strUserCountCTmp.Trim());
						dbl2=dbl2/Convert.ToDouble(strTotalUserCountTmp.Trim()) ;
						dbl2=dbl2*100;
						strUserCountFormatCTmp=dbl2.ToString("0.00");
					}
					else
						strUserCountFormatCTmp="0";

					strValue=strValue+"<td align='center'><B>" + strUserCountFormatCTmp + "</B></td>";
					strValue=strValue+"<td align='center'><B>" + strUserCountBTmp + "</B></td>";
					if (strTotalUserCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strUserCountBTmp.Trim());
						dbl2=dbl2/Convert.ToDouble(strTotalUserCountTmp.Trim()) ;
						dbl2=dbl2*100;
						strUserCountFormatBTmp=dbl2.ToString("0.00")	;
					}
					else
						strUserCountFormatBTmp="0";

					strValue=strValue+"<td align='center'><B>" + strUserCountFormatBTmp + "</B></td>";
					strValue=strValue+"<td align='center'><B>" + strUserCountATmp + "</B></td>";
					if (strTotalUserCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strUserCountATmp.Trim());
						dbl2=dbl2/Convert.ToDouble(strTotalUserCountTmp.Trim()) ;
						dbl2=dbl2*100;
						strUserCountFormatATmp=dbl2.ToString("0.00");
					}
					else
						strUserCountFormatATmp="0";
					
					strValue=strValue+"<td align='center'><B>" + strUserCountFormatATmp + "</B></td>";
					// The totals average is the sum of the per-department averages divided by
					// intDeptCount; for example, 85.00 and 75.00 give "80.00". It shows "0" when
					// the summed actual count is "0".
					if (strTotalUserCountTmp.Trim()!="0")
					{
						dbl2=Convert.ToDouble(strGetCountFenTmp.Trim());
						dbl2=dbl2/Convert.ToDouble(intDeptCount) ;
						strGetCountFenTmp=dbl2.ToString("0.00");
					}
					else
						strGetCountFenTmp="0";
					
					strValue=strValue+"<td align='center'><B>" + strGetCountFenTmp + "</B></td>";
					strValue=strValue+"<td align='center'>&nbsp;</td>";
					strValue=strValue+"</tr>";
				}
			}
			
			strSendMessage=strValue;
			return strSendMessage;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before the
		/// page raises it.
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
