/*
 * Adds examinees to an existing paper and builds each one's question set inside one database
 * transaction. Page_Load reads identity cookies plus the paper ID and exam name from the request,
 * sends the browser to Index.htm when the user-code cookie is missing, and on first load decides
 * whether the generate button is shown. ImgBugNext_Click splits the posted user codes and writes
 * one PaperData row per user in the way RBLExamType selects: a copy from PaperDataTmp with a fixed
 * sort string, a copy with a random sort string, or a random draw through AddPaperData or
 * AddRuleData. Those two helpers collect question IDs per type into '#'-terminated strings and
 * insert through the shared field sqlCommPaper, which must already hold the transaction command;
 * CountFreeRows caps the draws in AddRuleData. Each user also gets an ExamUser row and a SysTip
 * notice, and all of these rows are committed or rolled back together.
 */
using System;
using System.Data;
using System.Data.SqlClient;//创建事务所需调用的命名空间
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;//对Web.Config中的添加的键值对进行访问所需调用的命名空间。

using Microsoft.Web.UI.WebControls;
using System.Text;//构造字符串时所使用的命名空间

namespace RalvoRa.PaperInfo
{
	public class FrmLastAddExamUser : System.Web.UI.Page
	{
		/// <summary>
		/// Assigned only when the click handler rejects the input, and then set to the posted names
		/// (with strReUserCode holding the posted codes); protected so the page markup can read
		/// them.
		/// </summary>
		protected string strReUserName="";
		protected string strReUserCode="";
		/// <summary>
		/// Each of these cookie fields is reloaded from the request in Page_Load and URL-decoded in
		/// place before any handler uses it.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		/// <summary>
		/// Helper used here for single-value lookups through GetValues and for the log insert
		/// through ExecuteSql.
		/// </summary>
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Parsed again from the request on every load, postbacks included, because page fields do
		/// not survive between requests.
		/// </summary>
		private int intPaperID=0;
		private string strExamName="";
		/// <summary>
		/// Stays null until the click handler points it at the transaction command; AddPaperData
		/// and AddRuleData insert through it, so calling them before that assignment would throw a
		/// NullReferenceException.
		/// </summary>
		private SqlCommand sqlCommPaper=null;
		/// <summary>
		/// The selected value, "A", "B" or "C", picks how each user's PaperData row is produced in
		/// ImgBugNext_Click.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RBLExamType;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.ImageButton ImgBugNext;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is replaced at once by the request cookie, so the field is null
			// whenever that cookie was not sent.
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
			// Only the user-code cookie is checked; the decode steps below expect the other four
			// cookies to be present, and a missing one makes its line throw.
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Moves the top frame to Index.htm, and Response.End stops all further processing
				// of this request.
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
				// The ID and ExamName request values are required on every request, postbacks
				// included: a missing value fails at ToString and a non-numeric ID fails in
				// Convert.ToInt32.
				intPaperID=Convert.ToInt32(Request["ID"].ToString().Trim());
				strExamName=Server.UrlDecode(Request["ExamName"].ToString().Trim());
				// The permission checks and the confirm script run only on first load; the
				// button's Visible state and Attributes are then carried across postbacks by view
				// state.
				if(!IsPostBack)
				{
					//操作模式
					string strOKEdit=objFun.GetValues("select ManagPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPaper");
					// When the user lacks ManagPaper but has AddPaper, the button is shown only if
					// the paper's InputMan equals this user's name; with any other combination its
					// visibility is left as the markup sets it.
					string strDeskEdit=objFun.GetValues("select AddPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddPaper");
					//读写操作[修改、删除]
					if(strOKEdit!="Y" && strDeskEdit=="Y")
						if(objFun.GetValues("select InputMan from PaperInfo where ID="+intPaperID,"InputMan")==myUserName.Value)
							ImgBugNext.Visible=true;
						else
							ImgBugNext.Visible=false;
					// Returning false from the confirm dialog cancels the image button's postback,
					// so ImgBugNext_Click runs only after the user agrees.
					ImgBugNext.Attributes.Add("onclick","javascript:{if(confirm('确认补录参考人员无误？生成试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面！！！')==false) return false;}");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Click and Load handlers before base.OnInit, so
		/// Page_Load is already subscribed when the Load event fires.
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
			ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(ImgBugNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Validates the posted selection, then builds every selected user's paper, exam entry and
		/// notice on one transaction. Any exception rolls back all users, so the operation never
		/// leaves part of the selection saved.
		/// </summary>
		private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strUser="";
			string strNameHid="";
			// txtusername carries a comma-separated list of user codes and txtname the matching
			// names; both form fields must be posted, or ToString throws.
			strUser=Request.Form["txtusername"].ToString();
			strNameHid=Request.Form["txtname"].ToString();
			
			// On a validation failure the posted values are copied into strReUserCode and
			// strReUserName and the method returns without touching the database.
			if(strUser.Trim()=="")
			{
				Response.Write("<script>alert('请选择参加考试人员信息！')</script>");
				strReUserCode=strUser;
				strReUserName=strNameHid;
			}
			else
			{
				if(RBLExamType.SelectedIndex<0)
				{
					strReUserCode=strUser;
					strReUserName=strNameHid;
					Response.Write("<script>alert('请选择生成试卷的方式！')</script>");
				}
				else
				{
					// Empty entries produced by stray commas are skipped in the loop below; for
					// example, "u1,,u2," gives four entries and two of them are processed.
					string[] strArray=strUser.Split(',');//定义一个数组，用于存储用户代码
					// Hides the button so the page rendered back after this click does not offer a
					// second run.
					ImgBugNext.Visible=false;
					//判断生成之类的操作类型
					string strClassType="";
					// A non-empty PaperID result, meaning the paper has rule rows in PaperRule,
					// selects "B" (AddRuleData in mode C); otherwise "A" selects AddPaperData.
					if(objFun.GetValues("select PaperID from PaperRule where PaperID="+intPaperID,"PaperID")!="")
						strClassType="B";
					else
						strClassType="A";
					
					//创建事务操作
					string strSql="";
					string strConnTrans=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection sqlConnTrans=new SqlConnection(strConnTrans);
					sqlConnTrans.Open();
					SqlTransaction st=sqlConnTrans.BeginTransaction();
					//设置SQLCommond对象
					SqlCommand sqlCommTrans=new SqlCommand();
					sqlCommTrans.Connection=sqlConnTrans;
					// A CommandTimeout of 0 means the command waits with no time limit, because
					// generating many users' papers can take long.
					sqlCommTrans.CommandTimeout=0;
					sqlCommTrans.Transaction=st;
					// Shares the transaction command with AddPaperData and AddRuleData so their
					// PaperData inserts join this transaction.
					sqlCommPaper=sqlCommTrans;
					//执行事务
					try
					{
						//得到组卷规则
						string strRubricDist="";
						string strLoreDist="";
						string strSubjectName="";
						string strPaperDiff="";
						string strPaperStatus="";
						// The paper settings are read on a separate connection outside the
						// transaction; if no PaperInfo row matches, all five values stay empty
						// strings.
						string strConnStr=ConfigurationSettings.AppSettings["strConn"];
						//执行查询
						SqlConnection sqlConn=new SqlConnection(strConnStr);
						sqlConn.Open();
						//
						SqlCommand sqlComm=new SqlCommand("select a.PaperStatus,a.RubricDist,a.LoreDist,a.SubjectName,a.PaperDiff from PaperInfo a where  a.ID="+intPaperID,sqlConn);
						SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
						if(sqlDr.Read())
						{
							strPaperStatus=sqlDr["PaperStatus"].ToString();
							strRubricDist=sqlDr["RubricDist"].ToString();
							strLoreDist=sqlDr["LoreDist"].ToString();
							strSubjectName=sqlDr["SubjectName"].ToString();
							strPaperDiff=sqlDr["PaperDiff"].ToString();
						}
						sqlDr.Close();
						sqlComm.Dispose();//释放此实例占用的所有资源
						sqlConn.Close();
						sqlConn.Dispose();//释放此实例占用的所有资源
						//将科目列表转换为数组，用于查询科目ID
						string[] strGetSubject=strSubjectName.Split('、');
						string strGetSubject1="";
						string strGetSubject2="";
						for(int k=0;k<strGetSubject.Length;k++)
							if(strGetSubject1.Trim().Length==0)
								strGetSubject1="SubjectName='"+strGetSubject[k].Trim()+"'";
							else
								strGetSubject1=strGetSubject1+" or SubjectName='"+strGetSubject[k].Trim()+"'";
						//开始查询啦
						SqlConnection sqlConn1=new SqlConnection(strConnStr);
						sqlConn1.Open();
						// Turns the matching subject IDs into an OR list such as "SubjectID=3 or
						// SubjectID=7"; if no subject matches, strGetSubject2 stays empty and is
						// passed on as it is.
						SqlCommand sqlComm1=new SqlCommand("select ID from SubjectInfo  where ("+strGetSubject1+")",sqlConn1);
						SqlDataReader sqlDr1=sqlComm1.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
						while(sqlDr1.Read())
							if(strGetSubject2.Trim().Length==0)
								strGetSubject2="SubjectID="+sqlDr1["ID"].ToString().Trim();
							else
								strGetSubject2=strGetSubject2+" or SubjectID="+sqlDr1["ID"].ToString().Trim();
						sqlDr1.Close();
						sqlComm1.Dispose();//释放此实例占用的所有资源
						sqlConn1.Close();
						sqlConn1.Dispose();//释放此实例占用的所有资源

						//将知识点转换为SQL条件
						string[] strGetLore=strLoreDist.Split('#');
						string strGetLore1="";
						for(int j=0;j<strGetLore.Length;j++)
							if(strGetLore1.Trim().Length==0)
								strGetLore1=" (LoreName='"+strGetLore[j]+"' ";
							else
								strGetLore1=strGetLore1+" or LoreName='"+strGetLore[j]+"' ";
						strGetLore1=strGetLore1+")";
						//创建随机参数
						Random objRand=new Random();
						//获得题型的格式(用于按配置文件选题的SQL的Order by 部分)
						string strOrder="ID#ID desc#RndNumber#RndNumber desc#LoreName#LoreName desc#Convert(varchar,OptionAnswer)#Convert(varchar,OptionAnswer) desc#Convert(varchar,OptionAnswer) desc#Convert(varchar,OptionAnswer)";
						string[] strRubricOrder=strOrder.Split('#');
						string strOrderSql="";
						for(int k=0;k<strArray.Length;k++)
						{
							// Skips blank codes; each remaining user gets a PaperData row, an
							// ExamUser row and a SysTip row in that order.
							if(strArray[k].Trim()!="")
							{
								//插入试题编号缓存
								if(RBLExamType.SelectedItem.Value=="A")
								{
									// Mode A stores ten plain "ID" sort keys, so every user
									// receives the PaperDataTmp question set in the same order.
									strOrderSql="ID#ID#ID#ID#ID#ID#ID#ID#ID#ID";
									strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
									strSql=strSql+" select PaperID,@UserCode as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'"+strOrderSql+"' as SortInfo from PaperDataTmp where PaperID="+intPaperID;
									// The paper's Flag is rewritten once for each user in the same
									// batch; the final value is the same after any number of
									// repeats.
									strSql=strSql+";update PaperInfo set Flag='A' where ID="+intPaperID;
									sqlCommTrans.CommandText=strSql;
									// The command object is reused for every statement, so earlier
									// parameters must be cleared before @UserCode is added again.
									sqlCommTrans.Parameters.Clear();
									sqlCommTrans.Parameters.AddWithValue("@UserCode",strArray[k].Trim());
									sqlCommTrans.ExecuteNonQuery();
								}
								else if(RBLExamType.SelectedItem.Value=="B")
								{
									//构造排序顺序
									string strGetOrderBySQL="";
									for(int i=0;i<3;i++)
									{
										// Next(strRubricOrder.Length-1) is Next(9), which returns
										// 0 to 8, so the tenth fragment is never chosen.
										int intNLet=objRand.Next(strRubricOrder.Length-1);//取随机数
										strGetOrderBySQL=strGetOrderBySQL+strRubricOrder[intNLet]+"#";
									}
									// Three random fragments plus seven "ID" entries give ten
									// keys, for example "RndNumber#ID
									// desc#LoreName#ID#ID#ID#ID#ID#ID#ID".
									strGetOrderBySQL=strGetOrderBySQL+"ID#ID#ID#ID#ID#ID#ID";
									strOrderSql=strGetOrderBySQL;

									strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
									strSql=strSql+" select PaperID,@UserCode as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'"+strOrderSql+"' as SortInfo from PaperDataTmp where PaperID="+intPaperID;
									strSql=strSql+";update PaperInfo set Flag='B' where ID="+intPaperID;
									sqlCommTrans.CommandText=strSql;
									sqlCommTrans.Parameters.Clear();
									sqlCommTrans.Parameters.AddWithValue("@UserCode",strArray[k].Trim());
									sqlCommTrans.ExecuteNonQuery();
								}
								else if(RBLExamType.SelectedItem.Value=="C")//模拟考试==正式考试
								{
									// Mode C draws a fresh random question set for each user; the
									// draw uses strClassType, which was computed once before the
									// loop.
									if(strClassType.Trim()=="A")
										AddPaperData(intPaperID,strRubricDist.Trim(),strLoreDist.Trim(),strGetLore1,strArray[k].Trim(),strGetSubject2,strPaperDiff,strPaperStatus);
									if(strClassType.Trim()=="B")
									{
										// Base pool for rule-based papers: active questions of
										// this exam type that are public (IsShare 'A') or shared
										// by the current user (IsShare 'B').
										string strGetRubricIDSql="select ID from RubricInfo where IsDel='N' and Flag='"+strPaperStatus+"' and ISCheck='no' and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))";
										AddRuleData(intPaperID,strArray[k].Trim(),strGetRubricIDSql,strRubricDist);
									}
									//
									Response.Flush();
								}
							
								//2、插入考试用户表中
								sqlCommTrans.CommandText="Insert into ExamUser(UserCode,PaperID,ExamName,Subject,GetCountFen,ExamType,Flag) values(@UserCode,"+intPaperID+",@ExamName,@Subject,'0',@ExamType,'A')";
								sqlCommTrans.Parameters.Clear();
								sqlCommTrans.Parameters.AddWithValue("@UserCode",strArray[k].Trim());
								sqlCommTrans.Parameters.AddWithValue("@ExamName",strExamName);
								sqlCommTrans.Parameters.AddWithValue("@Subject",strSubjectName);
								sqlCommTrans.Parameters.AddWithValue("@ExamType",strPaperStatus);
								// Registers the user for the exam with a score of '0'. A failure
								// here or anywhere earlier in the loop goes to the catch, which
								// rolls back every user's rows.
								sqlCommTrans.ExecuteNonQuery();
								//2.2、发送系统通知信息
								string strURL="";
								string strTitle="您有最新的考试信息！";
								// Chooses the notice link and title by paper status; any status
								// other than A, B or C keeps the default title and an empty URL.
								switch(strPaperStatus.Trim())
								{
									case "A"://个性化考试
										strURL="LineStudyExam/ExamInfoList.aspx";
										strTitle="您有最新的考试信息！";
										break;
									case "B"://我的练习
										strURL="LineStudyExam/TaskInfoList.aspx";
										strTitle="您有最新的练习信息！";
										break;
									case "C"://模拟考试
										strURL="LineStudyExam/TaskInfoList.aspx";
										strTitle="您有最新的模拟考试信息！";
										break;
								}
								strSql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(";
								// The title, URL and the current time (formatted by the server
								// culture) are concatenated into the SQL text; only the receiver
								// and the sender go in as parameters.
								strSql=strSql+"'"+strTitle+"','','"+strURL+"','B','"+System.DateTime.Now+"','A',@GetNumber,@SendNumber,'PaperInfo',"+intPaperID+")";
								sqlCommTrans.CommandText=strSql;
								sqlCommTrans.Parameters.Clear();
								sqlCommTrans.Parameters.AddWithValue("@GetNumber",strArray[k].Trim());
								sqlCommTrans.Parameters.AddWithValue("@SendNumber",myUserCode.Value);
								sqlCommTrans.ExecuteNonQuery();
							}
						}
						//录入操作信息
						st.Commit();
						// The log row is written after the commit through objFun and is not part
						// of the transaction.
						objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('补录考试人员-随机组卷且试卷生成成功！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now+"')");

						Response.Write("<script>alert('考试试卷生成成功！');window.close();</script>");
					}
					catch
					{
						// Undoes every PaperData, PaperInfo flag, ExamUser and SysTip change made
						// for all users in this click.
						st.Rollback();
						Response.Write("<script>alert('确定考试人员时出错，补录人员可能已经存在，请核实！')</script>");
					}
					finally
					{
						// Runs after either a commit or a rollback, so the transaction connection
						// is released in both cases.
						sqlConnTrans.Close();//关闭提供一个事务占用的资源
						sqlConnTrans.Dispose();
					}
				}				
			}
		}

		//试题生成函数
		private void AddPaperData(int intPaperID,string strRubric,string strLore,string strSqlLore,string strExamUser,string strSubjectID,string strPaperDiff,string strExamType)
		{
			//不同题型的缓存
			string strSqlDBA=""; 
			// AddPaperData gives each of the nine buffers the '#'-terminated question IDs of one
			// type, A to I, drawn at random. Then one PaperData row is inserted for strExamUser
			// through sqlCommPaper.
			string strSqlDBB=""; 
			string strSqlDBC=""; 
			string strSqlDBD=""; 
			string strSqlDBE=""; 
			string strSqlDBF=""; 
			string strSqlDBG=""; 
			string strSqlDBH="";
			string strSqlDBI="";
			//创建随机参数
			Random myRnd=new Random();
			// found is never changed, so each draw loop below ends only through its break when the
			// remaining count reaches zero.
			bool found = true;
			//主体执行部分
			//构造题型难点缓存,以便组成SQL语句。
			string[] strRubricDisArr=strRubric.Split('#');
			//构造题型知识点缓存,以便组成SQL语句。
			string[] strLoreNameArr=strLore.Split('#');
			// The exam type filters RubricInfo.Flag, and the subject and knowledge-point
			// conditions built by the caller narrow the pool further.
			string strSqlCondition=strExamType;
			//查询字符串		
			string strSqlTrans="select ID from RubricInfo where IsDel='N' and Flag='"+strSqlCondition+"' and ISCheck='no' and ("+strSubjectID+") and "+strSqlLore.Trim()+
				" and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))";
			//查询链接字符
			string strConnTrans=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			//
			SqlConnection sqlConnTrans=new SqlConnection(strConnTrans);
			// One DataSet is reused for all types; its tables are cleared after each type so the
			// next Fill starts empty.
			DataSet MyDataSet=new DataSet();
			//
			if(Convert.ToInt32(strRubricDisArr[0])>0)
			{
				int rubricNumberA=Convert.ToInt32(strRubricDisArr[0]);
				string strSqlA=strSqlTrans+" and RubricType='A'";//取A类题的SQL语句
				SqlDataAdapter myCommandA =new SqlDataAdapter(strSqlA,sqlConnTrans);
				myCommandA.Fill(MyDataSet,"AExamData");
				int rowCountA=MyDataSet.Tables["AExamData"].Rows.Count;
				// Capping the request at the row count lets the loop end: asking for 5 with 3 rows
				// draws all 3, and 0 rows sets the count to 0 so the loop breaks before Next(0).
				rubricNumberA=Math.Min(rubricNumberA,rowCountA);
				//开始取A类题
				while(found)
				{
					if(rubricNumberA==0)
						break;
					// Random row indexes can repeat; a repeat is skipped by the check below, so
					// the loop keeps going until enough distinct IDs are collected.
					int part=myRnd.Next(rowCountA);
					string strRubricID=MyDataSet.Tables["AExamData"].Rows[part]["ID"].ToString()+"#";
					// Both sides get a leading '#' so only whole IDs match; for buffer "112#5#",
					// the search "#12#" in "#112#5#" finds nothing, so ID 12 is still free.
					if (("#"+strSqlDBA).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBA+=strRubricID;
						rubricNumberA--;
					}
				}
				// Drops the type's table so the next type's Fill creates a fresh table instead of
				// adding to the old one.
				MyDataSet.Tables.Clear();
				myCommandA.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[1])>0)
			{
				int rubricNumberB=Convert.ToInt32(strRubricDisArr[1]);
				string strSqlB=strSqlTrans+" and RubricType='B'";//取B类题的SQL语句
				SqlDataAdapter myCommandB =new SqlDataAdapter(strSqlB,sqlConnTrans);
				myCommandB.Fill(MyDataSet,"BExamData");
				int rowCountB=MyDataSet.Tables["BExamData"].Rows.Count;
				rubricNumberB=Math.Min(rubricNumberB,rowCountB);
				//开始取B类题
				while(found)
				{
					if(rubricNumberB==0)
						break;
					int part=myRnd.Next(rowCountB);
					string strRubricID=MyDataSet.Tables["BExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBB).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBB+=strRubricID;
						rubricNumberB--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandB.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[2])>0)
			{
				int rubricNumberC=Convert.ToInt32(strRubricDisArr[2]);
				//SQL语句
				string strSqlC=strSqlTrans+" and RubricType='C'";//取C类题的SQL语句
				SqlDataAdapter myCommandC =new SqlDataAdapter(strSqlC,sqlConnTrans);
				myCommandC.Fill(MyDataSet,"CExamData");
				int rowCountC=MyDataSet.Tables["CExamData"].Rows.Count;
				rubricNumberC=Math.Min(rubricNumberC,rowCountC);
				//开始取C类题
				while(found)
				{
					if(rubricNumberC==0)
						break;
					int part=myRnd.Next(rowCountC);
					string strRubricID=MyDataSet.Tables["CExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBC).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBC+=strRubricID;
						rubricNumberC--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandC.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[3])>0)
			{
				int rubricNumberD=Convert.ToInt32(strRubricDisArr[3]);
				string strSqlD=strSqlTrans+" and RubricType='D'";//取D类题的SQL语句
				SqlDataAdapter myCommandD =new SqlDataAdapter(strSqlD,sqlConnTrans);
				myCommandD.Fill(MyDataSet,"DExamData");
				int rowCountD=MyDataSet.Tables["DExamData"].Rows.Count;
				rubricNumberD=Math.Min(rubricNumberD,rowCountD);
				//开始取D类题
				while(found)
				{
					if(rubricNumberD==0)
						break;
					int part=myRnd.Next(rowCountD);
					string strRubricID=MyDataSet.Tables["DExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBD).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBD+=strRubricID;
						rubricNumberD--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandD.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[4])>0)
			{
				int rubricNumberE=Convert.ToInt32(strRubricDisArr[4]);
				string strSqlE=strSqlTrans+" and RubricType='E'";//取E类题的SQL语句
				SqlDataAdapter myCommandE =new SqlDataAdapter(strSqlE,sqlConnTrans);
				myCommandE.Fill(MyDataSet,"EExamData");
				int rowCountE=MyDataSet.Tables["EExamData"].Rows.Count;
				rubricNumberE=Math.Min(rubricNumberE,rowCountE);
				//开始取E类题
				while(found)
				{
					if(rubricNumberE==0)
						break;
					int part=myRnd.Next(rowCountE);
					string strRubricID=MyDataSet.Tables["EExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBE).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBE+=strRubricID;
						rubricNumberE--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandE.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[5])>0)
			{
				int rubricNumberF=Convert.ToInt32(strRubricDisArr[5]);
				string strSqlF=strSqlTrans+" and RubricType='F'";//取F类题的SQL语句
				SqlDataAdapter myCommandF =new SqlDataAdapter(strSqlF,sqlConnTrans);
				myCommandF.Fill(MyDataSet,"FExamData");
				int rowCountF=MyDataSet.Tables["FExamData"].Rows.Count;
				rubricNumberF=Math.Min(rubricNumberF,rowCountF);
				//开始取F类题
				while(found)
				{
					if(rubricNumberF==0)
						break;
					int part=myRnd.Next(rowCountF);
					string strRubricID=MyDataSet.Tables["FExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBF).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBF+=strRubricID;
						rubricNumberF--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandF.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[6])>0)
			{
				int rubricNumberG=Convert.ToInt32(strRubricDisArr[6]);
				string strSqlG=strSqlTrans+" and RubricType='G'";//取G类题的SQL语句
				SqlDataAdapter myCommandG =new SqlDataAdapter(strSqlG,sqlConnTrans);
				myCommandG.Fill(MyDataSet,"GExamData");
				int rowCountG=MyDataSet.Tables["GExamData"].Rows.Count;
				rubricNumberG=Math.Min(rubricNumberG,rowCountG);
				//开始取G类题
				while(found)
				{
					if(rubricNumberG==0)
						break;
					int part=myRnd.Next(rowCountG);
					string strRubricID=MyDataSet.Tables["GExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBG).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBG+=strRubricID;
						rubricNumberG--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandG.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[7])>0)
			{
				int rubricNumberH=Convert.ToInt32(strRubricDisArr[7]);
				string strSqlH=strSqlTrans+" and RubricType='H'";//取H类题的SQL语句
				SqlDataAdapter myCommandH =new SqlDataAdapter(strSqlH,sqlConnTrans);
				myCommandH.Fill(MyDataSet,"HExamData");
				int rowCountH=MyDataSet.Tables["HExamData"].Rows.Count;
				rubricNumberH=Math.Min(rubricNumberH,rowCountH);
				//开始取H类题
				while(found)
				{
					if(rubricNumberH==0)
						break;
					int part=myRnd.Next(rowCountH);
					string strRubricID=MyDataSet.Tables["HExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBH).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBH+=strRubricID;
						rubricNumberH--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandH.Dispose();//释放此实例占用的所有资源
			}
			if(Convert.ToInt32(strRubricDisArr[8])>0)
			{
				int rubricNumberI=Convert.ToInt32(strRubricDisArr[8]);
				string strSqlI=strSqlTrans+" and RubricType='I'";//取I类题的SQL语句
				SqlDataAdapter myCommandI =new SqlDataAdapter(strSqlI,sqlConnTrans);
				myCommandI.Fill(MyDataSet,"IExamData");
				int rowCountI=MyDataSet.Tables["IExamData"].Rows.Count;
				rubricNumberI=Math.Min(rubricNumberI,rowCountI);
				//开始取I类题
				while(found)
				{
					if(rubricNumberI==0)
						break;
					int part=myRnd.Next(rowCountI);
					string strRubricID=MyDataSet.Tables["IExamData"].Rows[part]["ID"].ToString()+"#";
					if (("#"+strSqlDBI).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
					{
						continue;
					}
					else
					{
						strSqlDBI+=strRubricID;
						rubricNumberI--;
					}
				}
				MyDataSet.Tables.Clear();
				myCommandI.Dispose();//释放此实例占用的所有资源
			}
			MyDataSet.Clear();
			MyDataSet.Dispose();
			// The connection was never opened here; each Fill opened and closed it on its own.
			sqlConnTrans.Dispose();
			//处理附件问题
			string strAnnex=strRubricDisArr[9].ToString().Trim();
			if(strAnnex!="0")
				strAnnex=strAnnex.Trim().Replace("_","#")+"#";
			else
				strAnnex="";

			// IDs and the attachment list are placed into the SQL text directly; only the user
			// code has its quotes doubled. The sort string is ten plain "ID" keys.
			strSqlTrans="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) values("+intPaperID;
			strSqlTrans=strSqlTrans+",'"+strExamUser.Replace("'","''")+"','"+strSqlDBA+"','"+strSqlDBB+"','"+strSqlDBC+"','"+strSqlDBD+"','"+strSqlDBE+"','"+strSqlDBF+"','"+strSqlDBG+"','"+strSqlDBH+"','"+strSqlDBI+"','"+strAnnex+"','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID')";
			sqlCommPaper.CommandText=strSqlTrans;
			sqlCommPaper.Parameters.Clear();
			// Runs on the transaction command, so this row is committed or rolled back with the
			// caller's other inserts.
			sqlCommPaper.ExecuteNonQuery();
		}
		
		//组卷规则试卷生成
		private void AddRuleData(int intPaperID,string strExamUser,string strGetRubricIDSql,string strTypeRubric)
		{
			//不同题型的缓存
			string strSqlDBA=""; 
			// AddRuleData draws questions per type from PaperRule rules rather than from fixed
			// counts. strTypeRubric entries 0 to 8 only switch a type on when they are above zero,
			// while each rule row's GetNum sets how many questions to draw.
			string strSqlDBB=""; 
			string strSqlDBC=""; 
			string strSqlDBD=""; 
			string strSqlDBE=""; 
			string strSqlDBF=""; 
			string strSqlDBG=""; 
			string strSqlDBH="";
			string strSqlDBI="";
			//创建随机参数
			Random myRnd=new Random();
			bool found=true;
			
			//定义查询缓存
			int intGetNum=0;
			// Reused across all rules and types; each rule row overwrites it before use.
			string strRuleValueSql="";//SQL查询条件

			//构造题型难点缓存,以便组成SQL语句。
			string[] strRubricDisArr=strTypeRubric.Split('#');
			//构造查询语句
			string strSql="";
			//查询链接字符串
			string strConnTrans=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			// The selection queries run through this connection while each type's PaperRule reader
			// stays open on its own sqlConn, so the open reader does not block the Fill calls.
			SqlConnection sqlConnTrans=new SqlConnection(strConnTrans);
			//数据源
			DataSet MyDataSet=new DataSet();
			//取A类题
			if(Convert.ToInt32(strRubricDisArr[0])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='A'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandA =null;
				while(sqlDr.Read())
				{
					// RuleValue is a SQL condition stored with typographic quotes; turning ‘ and ’
					// into ASCII apostrophes makes ‘x’ into 'x' so it can be appended to the
					// query.
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					// Appends the rule in parentheses so any OR inside it cannot widen the base
					// pool conditions.
					strSql=strGetRubricIDSql+"  and ("+strRuleValueSql+")";//取A类题，且符合规则的SQL语句
					myCommandA =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandA.Fill(MyDataSet,"AExamData");
					int rowCountA=MyDataSet.Tables["AExamData"].Rows.Count;
					// Counts only rows not already drawn by earlier rules of this type. For
					// example, if one rule drew 4 and 9, the next rule with pool {4,9,11} and
					// GetNum 3 draws just 11, so its loop can still end.
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["AExamData"],strSqlDBA));
					//开始取A类题
					while(found)
					{
						if(intGetNum==0)
							break;
						// The index range is the full row count, already-drawn rows included;
						// those hits are skipped by the check below.
						int part=myRnd.Next(rowCountA);
						string strRubricID=MyDataSet.Tables["AExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBA).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBA+=strRubricID;
							intGetNum--;
						}
					}
					myCommandA.Dispose();//释放此实例占用的所有资源
					// Clearing after each rule keeps the next rule's Fill from merging its rows
					// into this table.
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取B类题
			if(Convert.ToInt32(strRubricDisArr[1])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='B'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandB =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取B类题，且符合规则的SQL语句
					myCommandB =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandB.Fill(MyDataSet,"BExamData");
					int rowCountB=MyDataSet.Tables["BExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["BExamData"],strSqlDBB));
					//开始取B类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountB);
						string strRubricID=MyDataSet.Tables["BExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBB).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBB+=strRubricID;
							intGetNum--;
						}
					}
					myCommandB.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取C类题
			if(Convert.ToInt32(strRubricDisArr[2])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='C'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandC =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取C类题，且符合规则的SQL语句
					myCommandC =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandC.Fill(MyDataSet,"CExamData");
					int rowCountC=MyDataSet.Tables["CExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["CExamData"],strSqlDBC));
					//开始取C类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountC);
						string strRubricID=MyDataSet.Tables["CExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBC).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBC+=strRubricID;
							intGetNum--;
						}
					}
					myCommandC.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取D类题
			if(Convert.ToInt32(strRubricDisArr[3])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='D'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandD =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取D类题，且符合规则的SQL语句
					myCommandD =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandD.Fill(MyDataSet,"DExamData");
					int rowCountD=MyDataSet.Tables["DExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["DExamData"],strSqlDBD));
					//开始取D类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountD);
						string strRubricID=MyDataSet.Tables["DExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBD).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBD+=strRubricID;
							intGetNum--;
						}
					}
					myCommandD.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取E类题
			if(Convert.ToInt32(strRubricDisArr[4])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='E'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandE =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取E类题，且符合规则的SQL语句
					myCommandE =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandE.Fill(MyDataSet,"EExamData");
					int rowCountE=MyDataSet.Tables["EExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["EExamData"],strSqlDBE));
					//开始取E类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountE);
						string strRubricID=MyDataSet.Tables["EExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBE).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBE+=strRubricID;
							intGetNum--;
						}
					}
					myCommandE.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取F类题
			if(Convert.ToInt32(strRubricDisArr[5])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='F'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandF =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取F类题，且符合规则的SQL语句
					myCommandF =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandF.Fill(MyDataSet,"FExamData");
					int rowCountF=MyDataSet.Tables["FExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["FExamData"],strSqlDBF));
					//开始取F类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountF);
						string strRubricID=MyDataSet.Tables["FExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBF).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBF+=strRubricID;
							intGetNum--;
						}
					}
					myCommandF.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取G类题
			if(Convert.ToInt32(strRubricDisArr[6])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='G'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandG =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取G类题，且符合规则的SQL语句
					myCommandG =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandG.Fill(MyDataSet,"GExamData");
					int rowCountG=MyDataSet.Tables["GExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["GExamData"],strSqlDBG));
					//开始取G类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountG);
						string strRubricID=MyDataSet.Tables["GExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBG).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBG+=strRubricID;
							intGetNum--;
						}
					}
					myCommandG.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取H类题
			if(Convert.ToInt32(strRubricDisArr[7])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='H'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandH =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取H类题，且符合规则的SQL语句
					myCommandH =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandH.Fill(MyDataSet,"HExamData");
					int rowCountH=MyDataSet.Tables["HExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["HExamData"],strSqlDBH));
					//开始取H类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountH);
						string strRubricID=MyDataSet.Tables["HExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBH).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBH+=strRubricID;
							intGetNum--;
						}
					}
					myCommandH.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			//取I类题
			if(Convert.ToInt32(strRubricDisArr[8])>0)
			{
				//定义当前执行策略
				SqlConnection sqlConn=new SqlConnection(strConnTrans);
				sqlConn.Open();
				// Last type: rows for 'I' go into strSqlDBI, which fills the RubricO column of the
				// insert below.
				SqlCommand sqlComm=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='I'",sqlConn);
				SqlDataReader sqlDr=sqlComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
				SqlDataAdapter myCommandI =null;
				while(sqlDr.Read())
				{
					strRuleValueSql=sqlDr["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(sqlDr["GetNum"].ToString().Trim());
					strSql=strGetRubricIDSql+" and ("+strRuleValueSql+")";//取I类题，且符合规则的SQL语句
					myCommandI =new SqlDataAdapter(strSql,sqlConnTrans);
					myCommandI.Fill(MyDataSet,"IExamData");
					int rowCountI=MyDataSet.Tables["IExamData"].Rows.Count;
					intGetNum=Math.Min(intGetNum,CountFreeRows(MyDataSet.Tables["IExamData"],strSqlDBI));
					//开始取I类题
					while(found)
					{
						if(intGetNum==0)
							break;
						int part=myRnd.Next(rowCountI);
						string strRubricID=MyDataSet.Tables["IExamData"].Rows[part]["ID"].ToString()+"#";
						if (("#"+strSqlDBI).IndexOf("#"+strRubricID,0) !=-1)  //查询随机数是否已存在
						{
							continue;
						}
						else
						{
							strSqlDBI+=strRubricID;
							intGetNum--;
						}
					}
					myCommandI.Dispose();//释放此实例占用的所有资源
					MyDataSet.Tables.Clear();
				}
				sqlDr.Close();
				sqlComm.Dispose();//释放此实例占用的所有资源
				sqlConn.Close();
				sqlConn.Dispose();//释放此实例占用的所有资源
			}
			MyDataSet.Clear();
			MyDataSet.Dispose();
			sqlConnTrans.Close();
			sqlConnTrans.Dispose();
			//处理附件问题
			string strAnnex=strRubricDisArr[9].ToString().Trim();
			if(strAnnex!="0")
				strAnnex=strAnnex.Trim().Replace("_","#")+"#";
			else
				strAnnex="";

			strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) values("+intPaperID;
			strSql=strSql+",'"+strExamUser.Replace("'","''")+"','"+strSqlDBA+"','"+strSqlDBB+"','"+strSqlDBC+"','"+strSqlDBD+"','"+strSqlDBE+"','"+strSqlDBF+"','"+strSqlDBG+"','"+strSqlDBH+"','"+strSqlDBI+"','"+strAnnex+"','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID')";
			sqlCommPaper.CommandText=strSql;
			sqlCommPaper.Parameters.Clear();
			// Inserted on the transaction command, so a failure here reaches the caller's catch
			// and rolls back all users.
			sqlCommPaper.ExecuteNonQuery();
		}

		//统计尚未选中的试题数
		private int CountFreeRows(DataTable dtRubric,string strChosen)
		{
			// Returns how many rows of dtRubric have an ID not listed in strChosen; with an empty
			// strChosen, every row counts.
			int intFree=0;
			// Uses the same '#'-wrapped match as the draw loops, so for strChosen "12#40#" the ID
			// 4 is counted as free but 12 is not.
			foreach(DataRow drRubric in dtRubric.Rows)
				if(("#"+strChosen).IndexOf("#"+drRubric["ID"].ToString()+"#",0)==-1)
					intFree++;
			return intFree;
		}
	}
}
