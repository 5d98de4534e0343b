/*
 * Displays one WorkRubric question, chosen by the ID query value, with its subject name and its
 * creator's user name. Page_Load checks the ExamUserCode login cookie, redirecting to Index.htm
 * when it is missing, and decodes the cookie values in place. On the first request only, it passes
 * the objFun.CheckInfo gate and calls LoadInfo. LoadInfo reads the question through one
 * three-table query. For type "A" questions it turns the '#'-separated option and answer columns
 * into lettered lines, one per line.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.WorkExam
{
	/// <summary>
	/// ShowRubricInfo 的摘要说明。
	/// </summary>
	public class ShowRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labLoreNameTip;
		protected System.Web.UI.WebControls.Label labLoreName;
		protected System.Web.UI.WebControls.Label labRubricDocTip;
		protected System.Web.UI.WebControls.Label labRubricDoc;
		protected System.Web.UI.WebControls.Label labOptionAnswerTip;
		protected System.Web.UI.WebControls.Label labOptionAnswer;
		protected System.Web.UI.WebControls.Label labOKAnswerTip;
		protected System.Web.UI.WebControls.Label labOKAnswer;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label labIsDel;
		protected System.Web.UI.WebControls.Label labInputUserTip;
		protected System.Web.UI.WebControls.Label labInputUser;
		protected System.Web.UI.WebControls.Label labInputTimeTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;

		//定义Cookie
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		//定义公共方法类
		private PublicFun objFun = new PublicFun();
		private string intID="0";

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

			// Convert.ToInt32 runs before the value is used, so a missing ID becomes "0" and
			// non-numeric text throws before the query is built.
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			// Without a non-empty ExamUserCode cookie the script sends the top frame to Index.htm
			// and closes the window; Response.End keeps the rest of the method from running.
			if(myUserCode==null || myUserCode.Value == "")   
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

				if (!IsPostBack)
				{
					//检查是否授权
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					else
						LoadInfo();
				}
			}
		}
		private void LoadInfo()
		{
			string strsql="";
			string strOption="";
			string strRight="";

			//执行SQL语句
			string myConnString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(myConnString);
			objConn.Open();

			strsql="select a.IsDel,b.SubjectName,c.UserName,a.RubricType,a.RubricTitle,a.LoreName,a.OptionAnswer,a.OKAnswer,a.CreatTime ";
			// The tables are joined by WHERE conditions, which act as inner joins. A question
			// whose SubjectID has no SubjectInfo row, or whose CreatNumberNO matches no UserCode,
			// returns no row and the labels stay blank.
			strsql+=" from WorkRubric a,SubjectInfo b,UserInfo c where a.SubjectID=b.ID and c.UserCode=a.CreatNumberNO and a.ID=" + intID;
	
			SqlCommand objCmd=new SqlCommand(strsql, objConn);
			SqlDataReader myDataReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if (myDataReader.Read())
			{
				// Only IsDel equal to "N" shows the in-use text; any other value, including a NULL
				// read as an empty string, shows the disabled text.
				if(myDataReader["IsDel"].ToString()=="N")
					labIsDel.Text="正常使用";
				else
					labIsDel.Text="禁止使用";

				strOption=myDataReader["OptionAnswer"].ToString();
				strRight=myDataReader["OKAnswer"].ToString();

				
				labSubject.Text=myDataReader["SubjectName"].ToString();


				// Only type "A" has a case, so every other question type leaves labOptionAnswer
				// and labOKAnswer empty.
				switch(myDataReader["RubricType"].ToString())
				{
					case "A":   //选择题
						string[] strArrAnswer,strArrOkAnswer;
						strArrAnswer=strOption.Split('#');
						strArrOkAnswer=strRight.Split('#');

						// The position in the split decides the letter, from 0 for A up to 5 for
						// F. Empty parts are skipped but still use up their letter. For example,
						// "A.Red#Blue##" shows "A.Red" as stored, then "B、Blue", and the two empty
						// parts add nothing.
						for(int i=0;i<strArrAnswer.Length;i++)
						{
							// The non-empty check also guarantees that Substring(0,1) below has a
							// character to read.
							if (strArrAnswer[i].ToString()!="")
							{
								// Each kept option starts with "<br>", so both labels open with a
								// line break and hold one entry per line. Parts at index 6 or
								// later match no case and add only the break.
								labOptionAnswer.Text=labOptionAnswer.Text + "<br>";
								labOKAnswer.Text=labOKAnswer.Text + "<br>";

								// OKAnswer is split the same way and read at the same index, so
								// its parts pair with the options by position. Unlike the options,
								// its parts always get the letter prefix.
								switch(i)
								{
									case 0:
										// An option that already starts with its own letter, in
										// either case, is shown as stored; otherwise "A、" is put
										// in front. Cases 1 to 5 do the same with B to F.
										if (strArrAnswer[i].ToString().Substring(0,1)=="A" || strArrAnswer[i].ToString().Substring(0,1)=="a")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "A、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "A、" + strArrOkAnswer[i].ToString();
										break;

									case 1:
										if (strArrAnswer[i].ToString().Substring(0,1)=="B" || strArrAnswer[i].ToString().Substring(0,1)=="b")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "B、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "B、" + strArrOkAnswer[i].ToString();
										break;

									case 2:
										if (strArrAnswer[i].ToString().Substring(0,1)=="C" || strArrAnswer[i].ToString().Substring(0,1)=="c")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "C、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "C、" + strArrOkAnswer[i].ToString();
										break;

									case 3:
										if (strArrAnswer[i].ToString().Substring(0,1)=="D" || strArrAnswer[i].ToString().Substring(0,1)=="d")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "D、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "D、" + strArrOkAnswer[i].ToString();
										break;

									case 4:
										if (strArrAnswer[i].ToString().Substring(0,1)=="E" || strArrAnswer[i].ToString().Substring(0,1)=="e")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "E、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "E、" + strArrOkAnswer[i].ToString();
										break;

									case 5:
										if (strArrAnswer[i].ToString().Substring(0,1)=="F" || strArrAnswer[i].ToString().Substring(0,1)=="f")
											labOptionAnswer.Text=labOptionAnswer.Text + strArrAnswer[i].ToString();
										else
											labOptionAnswer.Text=labOptionAnswer.Text + "F、" + strArrAnswer[i].ToString();

										labOKAnswer.Text=labOKAnswer.Text + "F、" + strArrOkAnswer[i].ToString();
										break;
								}
							}
						}
						break;
				}

				labRubricDoc.Text=myDataReader["RubricTitle"].ToString();
				labLoreName.Text=myDataReader["LoreName"].ToString();

				labInputUser.Text=myDataReader["UserName"].ToString();
				// CreatTime is shown in its default ToString form, with no date formatting.
				labInputTime.Text=myDataReader["CreatTime"].ToString();
			}
			myDataReader.Close();
			objCmd.Dispose();
			objConn.Close();
			objConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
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
