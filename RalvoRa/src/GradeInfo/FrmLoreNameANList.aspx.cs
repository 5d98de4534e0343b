/*
 * Builds an HTML statistics table for one exam paper that shows, for each examinee, the full
 * marks, the marks earned and their percentage per knowledge point, per subject and overall.
 * Page_Load reads the paper's subject list and knowledge point codes to lay out a three-row
 * header. It then walks the paper's ExamUser rows and calls LoadGetFenData once per user. That
 * method resets the shared string fields, and the ten Show*Rubric methods append '|'-separated
 * subject names, knowledge point names and set marks to them. Page_Load splits these fields and
 * sums the matching entries into cells. The table is only built on the first request, not on
 * postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Management;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// FrmLoreNameANList 的摘要说明。
	/// </summary>
	public class FrmLoreNameANList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labExamName;
		/// <summary>
		/// Receives the whole generated table; the markup is appended to whatever text the label
		/// already holds.
		/// </summary>
		protected System.Web.UI.WebControls.Label labTableInfo;
	
		/// <summary>
		/// Holds the paper ID after a round trip through Convert.ToInt32, so it is a decimal
		/// integer string when concatenated into the SQL below; a missing PaperID parameter gives
		/// "0".
		/// </summary>
		private string strPaperID="0";//考试科目

		/// <summary>
		/// Passed to objFun.GetManagDeptID to build a department condition whenever strLevel is not
		/// "C".
		/// </summary>
		private string strDeptID="0";//部门ID
		private string strExamName="";//考试名称
		/// <summary>
		/// The value "C" turns off the department restriction in the per-user query.
		/// </summary>
		private string strLevel="";//级别
		
		//1科目名称|2知识点|3得分

		private string strGetSubjectName="";//科目名称
		/// <summary>
		/// Parallel to strGetSubjectName: entry k of both lists comes from the same RubricInfo row.
		/// </summary>
		private string strGetSubjectLoreName="";//知识点名称

		
		/// <summary>
		/// The ten RubricXFen column values joined with no separator added, so Page_Load's split on
		/// '|' expects those values to carry their own '|' delimiters, one score per question in
		/// the same order as the other lists.
		/// </summary>
		private string strSumFen="";//得分
		
		/// <summary>
		/// One set-mark entry per RubricInfo row found; every row of one question type gets that
		/// type's single FenDist value.
		/// </summary>
		private string strSetFen="";//设置分值
		
		//表内
		private string strTableDeptName="";
		/// <summary>
		/// Left empty by LoadGetFenData when the user's join query returns no row, which makes
		/// Page_Load skip that user.
		/// </summary>
		private string strTableUserName="";
		/// <summary>
		/// The user's GetCountFen from ExamUser, used only in the overall total cells.
		/// </summary>
		private Double strTableGetCountFen=0;
		//试卷总分
		private Double strTablePaperSumFen=0;
		
		/// <summary>
		/// Supplies GetValues (a query returning a delimited list) and GetManagDeptID (a SQL
		/// condition fragment).
		/// </summary>
		private PublicFun objFun=new PublicFun();

  
		/// <summary>
		/// Runs on every request, but the query-string values are parsed before the IsPostBack
		/// check, so a missing ExamName or Level throws on any request. The report itself is built
		/// only on the first GET.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			strDeptID=Convert.ToInt32(Request["DeptID"]).ToString();
			// Request[...] returns null for an absent key, so ToString() here throws
			// NullReferenceException if ExamName is not in the request.
			strExamName=Server.UrlDecode(Request["ExamName"].ToString());
			strLevel=Request["Level"].ToString();


			strPaperID=Convert.ToInt32(Request["PaperID"]).ToString();
		
			
			// Everything below builds the report once. On a postback, labTableInfo keeps its text
			// through view state and is not rebuilt.
			if(!IsPostBack)
			{
				//读取table部分
				string strCon="",strTmpSubjectName="",strTmpSubjectLoRueCode="",strTmpSubjectLoRueName="";

				strCon=System.Configuration.ConfigurationSettings.AppSettings["strConn"];  
				SqlConnection mycon=new SqlConnection(strCon);
				mycon.Open();
				// The only row read supplies the title, the '、'-separated subject names and the
				// '#'-separated knowledge point codes.
				string strSql="select ExamName,SubjectName,LoreDist from PaperInfo where ID="+strPaperID;
				SqlCommand com=new SqlCommand(strSql,mycon);
				// SequentialAccess requires the columns to be read in select order, which the
				// three reads below follow: ExamName, SubjectName, LoreDist.
				SqlDataReader theReader=com.ExecuteReader(CommandBehavior.SequentialAccess);
				// With no matching paper the temporary strings stay empty, each Split yields one
				// empty element, and the header gets no subject columns.
				if (theReader.Read()) 
				{
					labExamName.Text=theReader["ExamName"].ToString()+"考试综合统计表";
					strTmpSubjectName=theReader["SubjectName"].ToString();
					strTmpSubjectLoRueCode=theReader["LoreDist"].ToString();
				}
				theReader.Close();
				com.Dispose();
				mycon.Close();
				mycon.Dispose();

				// Three arrays of equal length share one index per subject. strArraySubjectID is
				// overwritten with each subject's comma list of knowledge point names, and
				// strArrayLoreCode with their count.
				string[] strArraySubjectName=strTmpSubjectName.Split('、');
				string[] strArraySubjectID=strTmpSubjectName.Split('、');
				string[] strArrayLoreCode=strTmpSubjectName.Split('、');
				// LoreDist holds '#'-separated knowledge point codes; empty parts are skipped
				// below.
				string[] strArrayLoreID=strTmpSubjectLoRueCode.Split('#');
				string strCode="";
				int i;
				for (i=0;i<strArrayLoreID.Length;i++)
				{
					// Builds a quoted IN list with embedded quotes doubled, e.g. "A1#B2#" gives
					// "'A1','B2',".
					if (strArrayLoreID[i].Trim()!="") strCode=strCode+"'"+strArrayLoreID[i].Trim().Replace("'","''")+"',";
				}
				// Drops the trailing comma, e.g. "'A1','B2'"; with no codes strCode stays empty.
				if(strCode.Length>1) strCode=strCode.Substring(0,strCode.Length-1);

				string strAName="";
				string strTableAName="<tr>";
				string strTableBName="<tr>";
				// coun1 is one subject's header colspan; coun counts the column triples over all
				// subjects, knowledge points plus one subject total each.
				int coun1=0;
				int coun=0;
				int k;
				for (k=0;k<strArraySubjectName.Length;k++)
				{
					if (strArraySubjectName[k].Trim()!="")
					{
						string strLoRueNameList="";
						// Finds the subject's knowledge point parameter names, limited to the
						// codes on this paper.
						string strSqlSubjectLabel="select b.ParmName from SubjectInfo a,SysParmInfo b where a.SubjectName='"+strArraySubjectName[k].Trim().Replace("'","''")+"' and a.ID=b.ParmValue and ParmMemo='LoreInfo' and b.ParmName in("+strCode+")";
						// The result is treated as a comma-separated list whose last character, a
						// trailing separator, is removed next.
						strLoRueNameList=objFun.GetValues(strSqlSubjectLabel);
						if(strLoRueNameList.Length>1) strLoRueNameList=strLoRueNameList.Substring(0,strLoRueNameList.Length-1);
						strArraySubjectID[k]=strLoRueNameList;
						// An empty list still splits into one empty element, so a subject with no
						// matching knowledge points still gets one column triple.
						string[] strTmpArraySubject=strLoRueNameList.Split(',');
						strArrayLoreCode[k]=strTmpArraySubject.Length.ToString();
						// Three cells (total, score, ratio) per knowledge point plus three for the
						// subject total, e.g. 2 knowledge points give colspan 2*3+3 = 9.
						coun1=strTmpArraySubject.Length*3+3;
						strAName=strAName+"<td colspan="+coun1+" align=center><B>"+strArraySubjectName[k]+"</b></td>";
						

						int p;
						for(p=0;p<strTmpArraySubject.Length;p++)
						{
							strTableAName=strTableAName+"<td colspan=3  align=center>"+strTmpArraySubject[p]+"</td>";
						}
						// Closes each subject's second-row group with its subject-total triple.
						strTableAName=strTableAName+"<td colspan=3  align=center>"+strArraySubjectName[k]+"科目合计</td>";
						// Adds the subject's knowledge points plus one for its total, e.g. 2
						// points add 3.
						coun=coun+strTmpArraySubject.Length+1;

					}
					
					
				}
				strTableAName=strTableAName+"</tr>";

				int m;
				// Runs coun+1 times because the extra triple sits under the overall-total header.
				// For one subject with 2 points, coun is 3 and 4 triples give 12 cells, matching
				// the 9 + 3 columns above.
				for(m=0;m<=coun;m++)
				{
					strTableBName=strTableBName+"<td align=center>总分</td>";
					strTableBName=strTableBName+"<td align=center>得分</td>";
					strTableBName=strTableBName+"<td align=center>比例</td>";
				}
				strTableBName=strTableBName+"</tr>";
					
				System.Text.StringBuilder objStb1=new System.Text.StringBuilder();
				objStb1.Append("<tr>");
				objStb1.Append("<td>");

				objStb1.Append("<TABLE cellSpacing='0' cellPadding='0' width='100%' align='center' border='1' bordercolor='#000000' bordercolordark='#ffffff' bordercolorlight='#000000'>");
				objStb1.Append("<tr>");
				// Department and person cells span all three header rows.
				objStb1.Append("<td rowspan=3 align=center><B>部门</b></td>");
				objStb1.Append("<td rowspan=3 align=center><B>人员</b></td>");
				objStb1.Append(strAName);
				// The overall-total header spans the first two rows; its third-row cells are the
				// extra triple from the loop above.
				objStb1.Append("<td colspan=3 rowspan=2 align=center><B>总体合计</b></td>");
				objStb1.Append(strTableAName);
				objStb1.Append(strTableBName);

				
				//读考试人员
				string strCon1="",strSql1="";
				strCon1=System.Configuration.ConfigurationSettings.AppSettings["strConn"];  
				// One row per examinee of this paper; the per-user detail query is built inside
				// the loop.
				strSql1=" select GetCountFen,UserCode from ExamUser where PaperID="+strPaperID;
				SqlConnection mycon1=new SqlConnection(strCon1);
				mycon1.Open();
				SqlCommand com1=new SqlCommand(strSql1,mycon1);
				// This reader stays open for the whole loop while LoadGetFenData opens its own
				// connections on each pass.
				SqlDataReader theReader1=com1.ExecuteReader(CommandBehavior.Default);
				while(theReader1.Read())
				{
					// Converted through its string form, so an empty or NULL GetCountFen throws
					// FormatException.
					strTableGetCountFen=Convert.ToDouble(theReader1["GetCountFen"].ToString());
					// Joins paper, answers, marking, department and user data for the paper;
					// SortInfo and the RubricX columns come through a.*.
					string strSql2="select f.PaperFen,f.FenDist,d.UserName,c.DeptName,a.*,b.RubricSFen,b.RubricDFen,b.RubricBFen,b.RubricFFen,b.RubricAFen,b.RubricCFen,b.RubricTFen,b.RubricANFen,b.RubricOFen,b.RubricJFen from PaperInfo f,PaperData a,CheckPaper b,DeptInfo c,UserInfo d where f.ID=a.PaperID and d.DeptID=c.ID and a.PaperID=b.PaperID and a.UserCode=b.UserCode and a.UserCode=d.UserCode and a.PaperID="+strPaperID+" ";
					if(strLevel.Trim()!="C")
					{
						// GetManagDeptID's result is inserted as the WHERE condition of the
						// department subquery.
						strSql2=strSql2+" and d.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(strDeptID)+")";
					}
					// The UserCode filter narrows the join to one examinee; LoadGetFenData reads
					// only the first returned row.
					strSql2=strSql2+ " and b.UserCode='" + theReader1["UserCode"].ToString().Replace("'","''") + "' order by c.UPID,c.SortInfo,d.UserLevel desc,d.UserName";
                    // Refills all shared per-user fields; the code below reads them right after
                    // this call.
                    LoadGetFenData(strSql2,theReader1["UserCode"].ToString());



					// An empty user name means the join found no row for this examinee, so no
					// table row is written.
					if(strTableUserName.Trim()=="")
					{

					}
					else
					{
						// These four arrays are matched by the same index k2, which assumes the
						// score list has one entry per RubricInfo row in the same order.
						string[] strArraySubjectName1=strGetSubjectName.Split('|');
						string[] strArrayLabel1=strGetSubjectLoreName.Split('|');
						string[] strArraySumFen1=strSumFen.Split('|');
						string[] strArraySetFen1=strSetFen.Split('|');

					
						objStb1.Append("<tr>");
						objStb1.Append("<td>"+strTableDeptName+"</td>");
						objStb1.Append("<td>"+strTableUserName+"</td>");

						int i1;

						// Iterates the same subject array as the header so that the data cells
						// line up with the header columns.
						for(i1=0;i1<strArraySubjectName.Length;i1++)
						{
							Double countZFen=0;
							Double countDeFen=0;
							if(strArraySubjectName[i1].Trim()!="")
							{
								// Three copies of the knowledge point list: the names for
								// matching, then two reused as running sums of earned marks and
								// set marks.
								string[] strTmpArraySubject=strArraySubjectID[i1].Split(',');
								string[] strTmpArraySubject1=strArraySubjectID[i1].Split(',');
								string[] strTmpArraySubject2=strArraySubjectID[i1].Split(',');

								//计算得分清零
								int k1;
								for(k1=0;k1<strTmpArraySubject2.Length;k1++)
								{
									strTmpArraySubject1[k1]="0";
									strTmpArraySubject2[k1]="0";
								}

							
								int x1;
								for(x1=0;x1<strTmpArraySubject.Length;x1++)
								{
									//计算得分
									int k2;
									for(k2=0;k2<strArraySubjectName1.Length;k2++)
									{
										// Matches each question entry by subject name and
										// knowledge point name; every match adds to that point's
										// sums.
										if(strArraySubjectName1[k2].Trim()==strArraySubjectName[i1].Trim()&&strArrayLabel1[k2].Trim()==strTmpArraySubject[x1].Trim())
										{ 
											//计算总分
											if (strArraySetFen1[k2].Trim()!="") strTmpArraySubject2[x1]=Convert.ToString(Convert.ToDouble(strTmpArraySubject2[x1].Trim())+Convert.ToDouble(strArraySetFen1[k2].Trim()));
											//计算个人得分
											if(strArraySumFen1[k2].Trim()!="")
											{
												// Only positive scores are added; zero and negative
												// scores leave the earned sum unchanged.
												if(Convert.ToDouble(strArraySumFen1[k2].Trim())>0)
												{
													// E.g. two questions on one point with set marks 2
													// and 2 and scores 2 and 0 give total 4, earned 2
													// and ratio 50.00%.
													strTmpArraySubject1[x1]=Convert.ToString(Convert.ToDouble(strTmpArraySubject1[x1].Trim())+Convert.ToDouble(strArraySumFen1[k2].Trim()));
												}
											}

										}

									}

									// The point's totals also accumulate into the subject sums
									// countZFen and countDeFen.
									Double countZZFen=0,countZdeFen=0;
									countZZFen=Convert.ToDouble(strTmpArraySubject2[x1].Trim());
									countZFen=countZFen+countZZFen;
									countZdeFen=Convert.ToDouble(strTmpArraySubject1[x1].Trim());
									countDeFen=countDeFen+countZdeFen;

									//对比值的计算
									Double tmpZ=0;
									// A point with zero total marks shows 0.00% instead of
									// dividing by zero.
									if(countZZFen!=0) tmpZ=countZdeFen/countZZFen;
									tmpZ=tmpZ*100;
									// Each knowledge point writes its total, earned and ratio
									// cells in the same order as the third header row.
									objStb1.Append("<td>"+countZZFen.ToString("0.00")+"</td>");
									objStb1.Append("<td>"+countZdeFen.ToString("0.00")+"</td>");
									objStb1.Append("<td>"+tmpZ.ToString("0.00")+"%"+"</td>");

								}

								
								//执行总对比值的计算
								Double countZfentmp=0,countZdefentmp=0;
								// The subject-total triple is written after all of that subject's
								// knowledge point triples, matching the "科目合计" header column.
								countZfentmp=countZFen;
								countZdefentmp=countDeFen;
								//对比值的计算
								Double tmpZ1=0;
								// Same zero guard as for single knowledge points.
								if(countZfentmp!=0) tmpZ1=countZdefentmp/countZfentmp;
								tmpZ1=tmpZ1*100;
								objStb1.Append("<td>"+countZfentmp.ToString("0.00")+"</td>");
								objStb1.Append("<td>"+countZdefentmp.ToString("0.00")+"</td>");
								objStb1.Append("<td>"+tmpZ1.ToString("0.00")+"%"+"</td>");
							}
							
							

						}

						//执行总对比值的计算
						Double countTmpZFen=0;
						// The overall ratio uses ExamUser.GetCountFen over PaperInfo.PaperFen, not
						// the per-point sums, e.g. 72 of 100 gives 72.00%.
						countTmpZFen=strTableGetCountFen/strTablePaperSumFen;
						countTmpZFen=countTmpZFen*100;
						objStb1.Append("<td>"+strTablePaperSumFen.ToString("0.00")+"</td>");
						objStb1.Append("<td>"+strTableGetCountFen.ToString("0.00")+"</td>");
						objStb1.Append("<td>"+countTmpZFen.ToString("0.00")+"%"+"</td>");


						objStb1.Append("</tr>");
					}
				}
				// Closed only after every examinee has been processed.
				theReader1.Close();
				com1.Dispose();
				mycon1.Close();
				mycon1.Dispose();

				// Closes the outer row opened before the inner table.
				objStb1.Append("</tr>");
				objStb1.Append("</TABLE>");

				// Appends the table and trailing markup to the label's existing text rather than
				// replacing it.
				labTableInfo.Text=labTableInfo.Text+objStb1+"<tr height=30><td></td><tr></td><tr>";
			}
			
		}
		
		/// <summary>
		/// 执行得分计算
		/// </summary>
		/// <param name="strTmpSql"></param>
		private void LoadGetFenData(string strTmpSql,string strTmpUserCode)
		{
			// The fields are shared across loop passes, so they must be cleared here; otherwise
			// the previous user's lists would carry into this user's matching.
			strGetSubjectName="";
			strGetSubjectLoreName="";
			strSumFen="";
			strSetFen="";

			strTableDeptName="";
			strTableUserName="";
			// strTableGetCountFen is not reset here because the caller sets it before each call.
			strTablePaperSumFen=0;

	
			string strCon="",strTmpSortInfo="",strTmpFenDist="";
			string strTmpRubricS="",strTmpRubricD="",strTmpRubricB="",strTmpRubricF="",strTmpRubricA="",strTmpRubricC="",strTmpRubricT="",strTmpRubricAN="",strTmpRubricO="",strTmpRubricJ="";
			string strTmpSFen="",strTmpDFen="",strTmpBFen="",strTmpFFen="",strTmpAFen="",strTmpCFen="",strTmpTFen="",strTmpANFen="",strTmpOFen="",strTmpJFen="";
			
			strCon=System.Configuration.ConfigurationSettings.AppSettings["strConn"];  
			SqlConnection mycon=new SqlConnection(strCon);
			mycon.Open();
			SqlCommand com=new SqlCommand(strTmpSql,mycon);
			// Only the first row is read; with no row every field stays empty and the caller skips
			// the user.
			SqlDataReader theReader=com.ExecuteReader(CommandBehavior.Default);
			if (theReader.Read()) 
			{
				//试卷总分

				strTablePaperSumFen=Convert.ToDouble(theReader["PaperFen"].ToString());

				// SortInfo and FenDist are '#'-separated with one slot per question type, in the
				// slot order used below.
				strTmpSortInfo=theReader["SortInfo"].ToString();
				strTmpFenDist=theReader["FenDist"].ToString();

				//部门名称
				strTableDeptName=theReader["DeptName"].ToString();
				//考生姓名
				strTableUserName=theReader["UserName"].ToString();
				//执行得分情况
				strTmpRubricS=theReader["RubricS"].ToString();
				// Each RubricX value is a '#'-separated list of RubricInfo IDs for that question
				// type.
				strTmpRubricD=theReader["RubricD"].ToString();
				strTmpRubricB=theReader["RubricB"].ToString();
				strTmpRubricF=theReader["RubricF"].ToString();
				strTmpRubricA=theReader["RubricA"].ToString();
				strTmpRubricC=theReader["RubricC"].ToString();
				strTmpRubricT=theReader["RubricT"].ToString();
				strTmpRubricAN=theReader["RubricAN"].ToString();
				strTmpRubricO=theReader["RubricO"].ToString();
				strTmpRubricJ=theReader["RubricJ"].ToString();

				// The matching marked scores from CheckPaper, one column per question type.
				strTmpSFen=theReader["RubricSFen"].ToString();
				strTmpDFen=theReader["RubricDFen"].ToString();
				strTmpBFen=theReader["RubricBFen"].ToString();
				strTmpFFen=theReader["RubricFFen"].ToString();
				strTmpAFen=theReader["RubricAFen"].ToString();
				strTmpCFen=theReader["RubricCFen"].ToString();
				strTmpTFen=theReader["RubricTFen"].ToString();
				strTmpANFen=theReader["RubricANFen"].ToString();
				strTmpOFen=theReader["RubricOFen"].ToString();
				strTmpJFen=theReader["RubricJFen"].ToString();
			} 
			theReader.Close();
			com.Dispose();
			mycon.Close();
			mycon.Dispose();
			// Score columns are joined in the order S, D, B, F, A, C, T, AN, O, J, the same order
			// as the Show calls below, so score positions line up with list entries.
			strSumFen=strTmpSFen+strTmpDFen+strTmpBFen+strTmpFFen+strTmpAFen+strTmpCFen+strTmpTFen+strTmpANFen+strTmpOFen+strTmpJFen;

			//设置分值
			string[] strTmpSort=strTmpSortInfo.Split('#');
			// Indexes 0 to 9 are read below for each non-empty type, so SortInfo and FenDist need
			// enough '#' parts or the indexing throws IndexOutOfRangeException.
			string[] strTmpSetFen=strTmpFenDist.Split('#');
			// Each question type uses its fixed slot of SortInfo and FenDist; empty types add
			// nothing to the lists.
			if(strTmpRubricS.Trim()!="") ShowSRubric(strTmpRubricS,strTmpSort[0],strTmpSetFen[0]);
			if(strTmpRubricD.Trim()!="") ShowDRubric(strTmpRubricD,strTmpSort[1],strTmpSetFen[1]);
			if(strTmpRubricB.Trim()!="") ShowBRubric(strTmpRubricB,strTmpSort[2],strTmpSetFen[2]);
			if(strTmpRubricF.Trim()!="") ShowFRubric(strTmpRubricF,strTmpSort[3],strTmpSetFen[3]);
			if(strTmpRubricA.Trim()!="") ShowARubric(strTmpRubricA,strTmpSort[4],strTmpSetFen[4]);
			if(strTmpRubricC.Trim()!="") ShowCRubric(strTmpRubricC,strTmpSort[5],strTmpSetFen[5]);
			if(strTmpRubricT.Trim()!="") ShowTRubric(strTmpRubricT,strTmpSort[6],strTmpSetFen[6]);
			if(strTmpRubricAN.Trim()!="") ShowANRubric(strTmpRubricAN,strTmpSort[7],strTmpSetFen[7]);
			if(strTmpRubricO.Trim()!="") ShowORubric(strTmpRubricO,strTmpSort[8],strTmpSetFen[8]);
			if(strTmpRubricJ.Trim()!="") ShowJRubric(strTmpRubricJ,strTmpSort[9],strTmpSetFen[9]);
		}
	
		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowSRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Builds "where (a.ID='x' or a.ID='y') and (b.ID=a.SubjectID)" from the '#'-separated
			// IDs, e.g. "5#9" gives a.ID='5' or a.ID='9'. It then appends one subject name,
			// knowledge point name and set mark per returned row.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) ";
				
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			// Fill opens and closes the connection itself, so the connection is never opened
			// explicitly here.
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"SRubric");
			for(int i=0;i<myDs.Tables["SRubric"].Rows.Count;i++)
			{
				// All rows of this type share the one set mark strTmpSetFen, so every entry in
				// this call adds the same value.
				strGetSubjectName=strGetSubjectName+myDs.Tables["SRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["SRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			// The data is already copied into the shared string fields, so the DataSet can be
			// released.
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowDRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowSRubric for the second slot; the DataSet table name only needs to match
			// between Fill and the loop.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) ";
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"DRubric");
			for(int i=0;i<myDs.Tables["DRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["DRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["DRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowBRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowSRubric for the third slot, with no ORDER BY, so row order follows the
			// server's choice.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}	
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) ";
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"BRubric");
			for(int i=0;i<myDs.Tables["BRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["BRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["BRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowFRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowSRubric for the fourth slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) ";
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"FRubric");
			for(int i=0;i<myDs.Tables["FRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["FRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["FRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowARubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowSRubric for the fifth slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) ";
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"ARubric");
			for(int i=0;i<myDs.Tables["ARubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["ARubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["ARubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字C
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowCRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			// Prefixes each sort column with "a.", e.g. strSort "X,Y" gives "order by a.X,a.Y"; an
			// empty strSort leaves "order by a." with no column.
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) order by a."+strSort.Replace(",",",a.");
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"CRubric");
			for(int i=0;i<myDs.Tables["CRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["CRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["CRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowTRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowCRubric, with its rows ordered by this type's SortInfo slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) order by a."+strSort.Replace(",",",a.");
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"TRubric");
			for(int i=0;i<myDs.Tables["TRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["TRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["TRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowANRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowCRubric for the eighth slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}	
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) order by a."+strSort.Replace(",",",a.");
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"ANRubric");
			for(int i=0;i<myDs.Tables["ANRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["ANRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["ANRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}
		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowORubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowCRubric for the ninth slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) order by a."+strSort.Replace(",",",a.");
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			// The table name "IRubric" differs from the method's letter but is used consistently
			// in Fill and in the loop.
			myAdapter.Fill(myDs,"IRubric");
			for(int i=0;i<myDs.Tables["IRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["IRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["IRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}
		/// <summary>
		/// 显示名字
		/// </summary>
		/// <param name="strRubric"></param>
		private void ShowJRubric(string strRubric,string strSort,string strTmpSetFen)
		{
			// Same as ShowCRubric for the tenth and last slot.
			string strConn="",strCon="Select a.LoreName,b.SubjectName from RubricInfo a,SubjectInfo b  ",strTmpSql="";
			//合成指定出题列表
			string[] strSrcSingel=strRubric.Split('#');
			if (strSrcSingel.Length>0)
			{
				for(int kk=0;kk<strSrcSingel.Length;kk++)
				{
					if (strTmpSql.Length<=0)
					{
						strTmpSql=" where (a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
					else
					{
						strTmpSql=strTmpSql+" or a.ID='"+strSrcSingel[kk].Replace("'","''")+"'";
					}
				}
			}
			strTmpSql=strTmpSql+") and (b.ID=a.SubjectID) order by a."+strSort.Replace(",",",a.");
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myAdapter=new SqlDataAdapter(strCon+strTmpSql,myConn);
			DataSet myDs= new DataSet();
			myAdapter.Fill(myDs,"JRubric");
			for(int i=0;i<myDs.Tables["JRubric"].Rows.Count;i++)
			{
				strGetSubjectName=strGetSubjectName+myDs.Tables["JRubric"].Rows[i]["SubjectName"].ToString()+"|";
				strGetSubjectLoreName=strGetSubjectLoreName+myDs.Tables["JRubric"].Rows[i]["LoreName"].ToString()+"|";
				strSetFen=strSetFen+strTmpSetFen+"|";
			}
			myAdapter.Dispose();
			myDs.Clear();
			myDs.Dispose();
			myConn.Dispose();
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run here so that Page_Load is attached before the Load event
		/// fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The base call raises Init for the page after the handler is wired.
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
