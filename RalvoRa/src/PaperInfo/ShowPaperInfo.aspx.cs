/*
 * Shows a read-only summary of one paper record, selected by the numeric ID in the request.
 * Page_Load first requires the ExamUserCode cookie and URL-decodes the user cookies. On the first
 * request only, it checks objFun.CheckInfo, optionally converts the caption labels and then calls
 * LoadInfo. LoadInfo reads the PaperInfo row and fills the value labels from its columns,
 * including three '#'-separated strings expanded per question letter A to J. It then fills the
 * participant list through a separate query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// ShowPaperInfo 的摘要说明。
	/// </summary>
	public class ShowPaperInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Controls bound from the markup by ID: most ...Tip labels hold captions that Page_Load
		/// may convert, and their partners receive values in LoadInfo.
		/// </summary>
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labInputTimeTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		protected System.Web.UI.WebControls.Label labExamNameTip;
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubjectName;
		protected System.Web.UI.WebControls.Label labPaperFenTip;
		protected System.Web.UI.WebControls.Label labPaperFen;
		protected System.Web.UI.WebControls.Label labPaperDiffTip;
		protected System.Web.UI.WebControls.Label labPaperDiff;
		protected System.Web.UI.WebControls.Label labRubricDistTip;
		protected System.Web.UI.WebControls.Label labRubricDist;
		protected System.Web.UI.WebControls.Label labFenDistTip;
		protected System.Web.UI.WebControls.Label labFenDist;
		protected System.Web.UI.WebControls.Label labMemoDistTip;
		protected System.Web.UI.WebControls.Label labMemoDist;
		protected System.Web.UI.WebControls.Label labExamTimeTip;
		protected System.Web.UI.WebControls.Label labExamTime;
		protected System.Web.UI.WebControls.Label labPaperStartTimeTip;
		protected System.Web.UI.WebControls.Label labPaperStartTime;
		protected System.Web.UI.WebControls.Label labFlagTip;
		protected System.Web.UI.WebControls.Label labFlag;
		protected System.Web.UI.WebControls.Label labPaperStatusTip;
		protected System.Web.UI.WebControls.Label labPaperStatus;
		protected System.Web.UI.WebControls.Label labInputManTip;
		protected System.Web.UI.WebControls.Label labInputMan;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label labJoinExamUser;

		/// <summary>
		/// Copies of the login cookies; Page_Load replaces the Value of each with its URL-decoded
		/// form.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Paper ID as text; it keeps "0" until Page_Load sets it, and it is concatenated into both
		/// queries in LoadInfo.
		/// </summary>
		private string intID="0";
		protected Label labPaperEndTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];

			myDeptID =new HttpCookie("ExamDeptID");			
			myDeptID = Request.Cookies["ExamDeptID"];
			
			myUserStyle =new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
						
			// Convert.ToInt32 returns 0 for a missing ID and throws FormatException for
			// non-numeric text, so only integer text reaches CheckString.
			intID=objFun.CheckString( Convert.ToInt32(Request["ID"]).ToString());

			// Without a user-code cookie the response is a script that sends the top window to
			// Index.htm and closes this one, and Response.End stops any further processing of the
			// page.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Only ExamUserCode is tested above; the other four cookies must also be present,
				// because their Value is read here directly.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", an alert script is written and
					// LoadInfo is skipped, so every value label keeps its markup text.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Style "Y" swaps in the large close-button image and passes each caption
						// label through ConvertGBBig before the data is loaded.
						if(myUserStyle.Value=="Y")
						{
							ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif";							
							labTip.Text=objFun.ConvertGBBig(labTip.Text);
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labInputTimeTip.Text=objFun.ConvertGBBig(labInputTimeTip.Text);
							labExamNameTip.Text=objFun.ConvertGBBig(labExamNameTip.Text);
							labPaperFenTip.Text=objFun.ConvertGBBig(labPaperFenTip.Text);
							labPaperDiffTip.Text=objFun.ConvertGBBig(labPaperDiffTip.Text);
							labRubricDistTip.Text=objFun.ConvertGBBig(labRubricDistTip.Text);
							labFenDistTip.Text=objFun.ConvertGBBig(labFenDistTip.Text);
							labMemoDistTip.Text=objFun.ConvertGBBig(labMemoDistTip.Text);
							labExamTimeTip.Text=objFun.ConvertGBBig(labExamTimeTip.Text);
							labPaperStartTimeTip.Text=objFun.ConvertGBBig(labPaperStartTimeTip.Text);
							labFlagTip.Text=objFun.ConvertGBBig(labFlagTip.Text);
							labPaperStatusTip.Text=objFun.ConvertGBBig(labPaperStatusTip.Text);
							labInputManTip.Text=objFun.ConvertGBBig(labInputManTip.Text);
						}
				
						LoadInfo();
					}
				}
			}
		}

		private void LoadInfo()
		{
			string strSql="";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			// The reader below uses CommandBehavior.CloseConnection, so closing the reader also
			// closes this connection.
			objConn.Open();
			strSql="select * from PaperInfo where ID="+intID;
			SqlCommand objSqlCmd=new SqlCommand(strSql,objConn);
			SqlDataReader objSqlDataReader;
			objSqlDataReader=objSqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
			// If no row has this ID, every value label keeps its markup text, but the participant
			// list is still filled after the connection is released.
			if(objSqlDataReader.Read())
			{
				labSubjectName.Text=Server.HtmlEncode(objSqlDataReader["SubjectName"].ToString());
				labExamName.Text=Server.HtmlEncode(objSqlDataReader["ExamName"].ToString());
				labPaperFen.Text=Server.HtmlEncode(objSqlDataReader["PaperFen"].ToString())+"分";
				
				
				//设置题型
				string strRubric=Server.HtmlEncode(objSqlDataReader["RubricDist"].ToString());
				// HtmlEncode leaves '#' and '_' unchanged, so splitting after encoding still
				// yields the stored fields; each of the three columns must hold at least ten
				// fields (indexes 0 to 9).
				string[] arrRubric=strRubric.Split('#');
				//设置分值
				string strFen=Server.HtmlEncode(objSqlDataReader["FenDist"].ToString());
				string[] arrFen=strFen.Split('#');
				string strMemo=Server.HtmlEncode(objSqlDataReader["MemoDist"].ToString());
				string[] arrMemo=strMemo.Split('#');

				// Each line pairs the caption that GetRubricType returns for a letter and this
				// paper with the count in the same position. For example, RubricDist
				// "5#3#0#0#0#0#0#0#0#0" shows 5 for A and 3 for B, one line per letter, joined by
				// <br>.
				labRubricDist.Text=objFun.GetRubricType("A",intID.ToString())+":<font color='red'>"+arrRubric[0].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("B",intID.ToString())+":<font color='red'>"+arrRubric[1].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("C",intID.ToString())+":<font color='red'>"+arrRubric[2].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("D",intID.ToString())+":<font color='red'>"+arrRubric[3].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("E",intID.ToString())+":<font color='red'>"+arrRubric[4].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("F",intID.ToString())+":<font color='red'>"+arrRubric[5].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("G",intID.ToString())+":<font color='red'>"+arrRubric[6].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("H",intID.ToString())+":<font color='red'>"+arrRubric[7].ToString()+"</font>道";
				labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("I",intID.ToString())+":<font color='red'>"+arrRubric[8].ToString()+"</font>道";
				// Field 9 is either "0" or a '_'-separated list whose number of parts is shown as
				// the count. For example, "2_4_7" shows 3, and "0" (after Trim) shows 0.
				if(arrRubric[9].ToString().Trim()=="0")
					labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("J",intID.ToString())+":<font color='red'>0</font>道";
				else
					labRubricDist.Text=labRubricDist.Text+"<br>"+objFun.GetRubricType("J",intID.ToString())+":<font color='red'>"+Convert.ToString( arrRubric[9].ToString().Split('_').Length)+"</font>道";
				// FenDist uses the same field order as RubricDist, and each value is shown as
				// points per question.
				labFenDist.Text=objFun.GetRubricType("A",intID.ToString())+":<font color='red'>"+arrFen[0].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("B",intID.ToString())+":<font color='red'>"+arrFen[1].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("C",intID.ToString())+":<font color='red'>"+arrFen[2].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("D",intID.ToString())+":<font color='red'>"+arrFen[3].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("E",intID.ToString())+":<font color='red'>"+arrFen[4].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("F",intID.ToString())+":<font color='red'>"+arrFen[5].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("G",intID.ToString())+":<font color='red'>"+arrFen[6].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("H",intID.ToString())+":<font color='red'>"+arrFen[7].ToString()+"</font>分/道";
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("I",intID.ToString())+":<font color='red'>"+arrFen[8].ToString()+"</font>分/道";
				// Field 9 is shown as points per blank, with each '_' replaced by " /": "2_2_3"
				// becomes "2 /2 /3".
				labFenDist.Text=labFenDist.Text+"<br>"+objFun.GetRubricType("J",intID.ToString())+":<font color='red'>每题分值分布"+arrFen[9].ToString().Replace("_"," /")+"</font>分/空";
				// MemoDist fields are appended as plain text after each letter's caption, again
				// for indexes 0 to 9.
				labMemoDist.Text=objFun.GetRubricType("A",intID.ToString())+":"+arrMemo[0].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("B",intID.ToString())+":"+arrMemo[1].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("C",intID.ToString())+":"+arrMemo[2].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("D",intID.ToString())+":"+arrMemo[3].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("E",intID.ToString())+":"+arrMemo[4].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("F",intID.ToString())+":"+arrMemo[5].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("G",intID.ToString())+":"+arrMemo[6].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("H",intID.ToString())+":"+arrMemo[7].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("I",intID.ToString())+":"+arrMemo[8].ToString();
				labMemoDist.Text=labMemoDist.Text+"<br>"+objFun.GetRubricType("J",intID.ToString())+":"+arrMemo[9].ToString();
				// ExamTime is shown with a minutes suffix; the start and end times are shown as
				// the column text, with no formatting.
				labExamTime.Text=objSqlDataReader["ExamTime"].ToString()+"分钟";
				labPaperStartTime.Text=objSqlDataReader["PaperStartTime"].ToString();
				labPaperEndTime.Text=objSqlDataReader["PaperEndTime"].ToString();
				//抽取状态
				switch(objSqlDataReader["Flag"].ToString())	
				{
					case "A":
						labFlag.Text="题目和顺序都一致";
						break;
					case "B":
						labFlag.Text="题目一致但顺序不一致";
						break;
					case "C":
						labFlag.Text="题目和顺序都不一致";
						break;
				}
				//试卷状态
				switch(objSqlDataReader["PaperStatus"].ToString())	
				{
					case "A":
						labPaperStatus.Text="正规试卷";
						break;
					case "B":
						labPaperStatus.Text="练习试卷";
						break;
					case "C":
						labPaperStatus.Text="模拟试卷";
						break;
					case "D":
						labPaperStatus.Text="竞赛试卷";
						break;
				}
				//试卷难度
				switch(objSqlDataReader["PaperDiff"].ToString())	
				{
					case "A":
						labPaperDiff.Text="难";
						break;
					case "B":
						labPaperDiff.Text="较难";
						break;
					case "C":
						labPaperDiff.Text="中等";
						break;
					case "D":
						labPaperDiff.Text="较易";
						break;
					case "E":
						labPaperDiff.Text="容易";
						break;
				}
				labInputMan.Text=objSqlDataReader["InputMan"].ToString();
				// The column is parsed back from its string form, so an empty (null) value throws
				// FormatException. The date is shown in the current culture's short date format.
				labInputTime.Text=Convert.ToDateTime(objSqlDataReader["InputTime"].ToString()).ToShortDateString();
			}
			// This closes objConn as well, because of CommandBehavior.CloseConnection. The Close
			// and Dispose that follow run on a connection that is already closed.
			objSqlDataReader.Close();
			objConn.Close();
			// The participant list comes from objFun.GetValues, not from this reader. It selects
			// every UserInfo row whose UserCode appears in ExamUser for this paper, formatted as
			// "[code]name".
			objConn.Dispose();
			//抽取显示考试人员姓名(用户名)
			labJoinExamUser.Text=objFun.GetValues("select '['+UserCode+']'+UserName as UserName from UserInfo where UserCode in(select UserCode from ExamUser where PaperID="+intID+")");

		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached to the
		/// Load event before the page raises it.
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
