/*
 * Shows the details of one exam paper template as a page for a logged-in user. Page_Load reads the
 * login cookies and the numeric ID from the request, then sends users without a login code back to
 * Index.htm. On the first request with a valid version check, it may switch the captions to the
 * large senior-friendly style and then calls LoadInfo. LoadInfo reads the TemplatePaper row for
 * that ID and fills the value labels, turning '#'-separated per-question-type lists into HTML
 * lines.
 */
namespace RalvoRa.PaperInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Data.SqlClient;
	public class ShowTempInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Server controls declared for the page markup; each "Tip" label is a caption, and its
		/// partner label gets a value from LoadInfo.
		/// </summary>
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labTempNameTip;
		protected System.Web.UI.WebControls.Label labTempName;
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
		protected System.Web.UI.WebControls.Label labInputManTip;
		protected System.Web.UI.WebControls.Label labInputMan;
		protected System.Web.UI.WebControls.Label labInputTimeTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Template ID as text, set in Page_Load and used only as the SQL parameter in LoadInfo.
		/// </summary>
		private string intID = "0";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 取得登录用户的基本信息。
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
			// Convert.ToInt32 turns a missing ID into 0 and throws FormatException on non-numeric
			// text, so only digits reach the query.
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			// The login code cookie decides access: a missing or empty value ends the request
			// before anything is loaded.
			if((myUserCode == null) || (myUserCode.Value == "")) 
			{
				// Sends the top frame to Index.htm and closes this window; Response.End stops the
				// page here, so LoadInfo never runs.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			} 
			else 
			{
				// Cookie values arrive URL-encoded and are decoded in place before any comparison,
				// such as the style check against "Y".
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// Labels are filled only on the first request; on postback they keep their text
				// through view state.
				if (!IsPostBack)
				{
					//判断软件的版本
					if (objFun.CheckInfo() != "Yes")
					{
						// When the version check fails, only an alert is written and LoadInfo is
						// skipped, so the value labels keep their design-time text.
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// A style value of "Y" selects the large layout: a bigger close button
						// image, and every caption label passed through objFun.ConvertGBBig.
						if(myUserStyle.Value=="Y")
						{
							// 显示适合老年人模式下的界面样式。
							ImgButClose.ImageUrl = "../image/BigImg/button/butClose.gif";

							labTip.Text = objFun.ConvertGBBig(labTip.Text);

							labTempNameTip.Text = objFun.ConvertGBBig(labTempNameTip.Text);
							
							labInputTimeTip.Text = objFun.ConvertGBBig(labInputTimeTip.Text);

							labPaperFenTip.Text = objFun.ConvertGBBig(labPaperFenTip.Text);
							
							labPaperDiffTip.Text = objFun.ConvertGBBig(labPaperDiffTip.Text);
							
							labRubricDistTip.Text = objFun.ConvertGBBig(labRubricDistTip.Text);
							
							labFenDistTip.Text = objFun.ConvertGBBig(labFenDistTip.Text);
							
							labMemoDistTip.Text = objFun.ConvertGBBig(labMemoDistTip.Text);

							labExamTimeTip.Text = objFun.ConvertGBBig(labExamTimeTip.Text);
							
							labInputManTip.Text = objFun.ConvertGBBig(labInputManTip.Text);
						}
						//装载模板的详细信息
						LoadInfo();
					}
				}
			}
		}
		#region 装载模板的详细信息
		/// <summary>
		/// Loads one TemplatePaper row by intID and writes its fields into the value labels; when
		/// no row matches, the labels are left as they were.
		/// </summary>
		private void LoadInfo()
		{
			string SQL="";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			objConn.Open();
			SQL="select * from TemplatePaper where ID=@ID";
			SqlCommand objCmd=new SqlCommand(SQL,objConn);
			objCmd.Parameters.Add(new SqlParameter("@ID", intID));
			// CloseConnection ties the connection to the reader, so closing the reader also closes
			// objConn.
			SqlDataReader objRead=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if(objRead.Read())
			{
				// The template name is HTML-encoded because the label text is rendered as markup.
				labTempName.Text=Server.HtmlEncode(objRead["TemplateName"].ToString());
				labPaperFen.Text=objRead["PaperSumFen"].ToString() + "分";

				string strRubricDist=objRead["RubricDist"].ToString();
				string[] ArrayRubric;
				// RubricDist, FenDist and MemoDist each hold one '#'-separated value per question
				// type A to I, so at least nine segments are needed; fewer make the indexing below
				// throw IndexOutOfRangeException. Each segment is HTML-encoded before being placed
				// inside the generated tags.
				ArrayRubric=strRubricDist.Split("#".ToCharArray());
				for(int i=0;i<ArrayRubric.Length;i++) ArrayRubric[i]=Server.HtmlEncode(ArrayRubric[i]);
				string strFenDist=objRead["FenDist"].ToString();
				string[] ArrayFen;
				ArrayFen=strFenDist.Split("#".ToCharArray());
				for(int i=0;i<ArrayFen.Length;i++) ArrayFen[i]=Server.HtmlEncode(ArrayFen[i]);
				string strMemoDist=objRead["MemoDist"].ToString();
				string[] ArrayMemo;
				ArrayMemo=strMemoDist.Split("#".ToCharArray());
				for(int i=0;i<ArrayMemo.Length;i++) ArrayMemo[i]=Server.HtmlEncode(ArrayMemo[i]);

				// Builds one line per type, joined with <br>, for example a first segment "5"
				// renders as the type-A name from GetRubricType, then ":", then a red "5" followed
				// by 道.
				labRubricDist.Text=objFun.GetRubricType("A","0") + ":<font color='red'>" + ArrayRubric[0].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("B","0") + ":<font color='red'>" + ArrayRubric[1].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("C","0") + ":<font color='red'>" + ArrayRubric[2].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("D","0") + ":<font color='red'>" + ArrayRubric[3].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("E","0") + ":<font color='red'>" + ArrayRubric[4].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("F","0") + ":<font color='red'>" + ArrayRubric[5].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("G","0") + ":<font color='red'>" + ArrayRubric[6].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("H","0") + ":<font color='red'>" + ArrayRubric[7].ToString() + "</font>道";
				labRubricDist.Text=labRubricDist.Text + "<br>" + objFun.GetRubricType("I","0") + ":<font color='red'>" + ArrayRubric[8].ToString() + "</font>道";

				// Same nine-line layout as the count list, but each value is followed by 分/道
				// (points per question).
				labFenDist.Text=objFun.GetRubricType("A","0") + ":<font color='red'>" + ArrayFen[0].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("B","0") + ":<font color='red'>" + ArrayFen[1].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("C","0") + ":<font color='red'>" + ArrayFen[2].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("D","0") + ":<font color='red'>" + ArrayFen[3].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("E","0") + ":<font color='red'>" + ArrayFen[4].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("F","0") + ":<font color='red'>" + ArrayFen[5].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("G","0") + ":<font color='red'>" + ArrayFen[6].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("H","0") + ":<font color='red'>" + ArrayFen[7].ToString() + "</font>分/道";
				labFenDist.Text=labFenDist.Text + "<br>" + objFun.GetRubricType("I","0") + ":<font color='red'>" + ArrayFen[8].ToString() + "</font>分/道";

				labMemoDist.Text=objFun.GetRubricType("A","0") + ":" + ArrayMemo[0].ToString() ;
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("B","0") + ":" + ArrayMemo[1].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("C","0") + ":" + ArrayMemo[2].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("D","0") + ":" + ArrayMemo[3].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("E","0") + ":" + ArrayMemo[4].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("F","0") + ":" + ArrayMemo[5].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("G","0") + ":" + ArrayMemo[6].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("H","0") + ":" + ArrayMemo[7].ToString();
				labMemoDist.Text=labMemoDist.Text + "<br>" + objFun.GetRubricType("I","0") + ":" + ArrayMemo[8].ToString();

				labExamTime.Text=objRead["ExamTime"].ToString() + "分钟" ;
				// Difficulty letters A to E map to descriptions from hardest to easiest; any other
				// value has no case, so labPaperDiff keeps its earlier text.
				switch(objRead["Difficult"].ToString()) 
				{
					case "A":
					{
						labPaperDiff.Text="难";
						break;
					}
					case "B":
					{
						labPaperDiff.Text="较难";
						break;
					}
					case "C":
					{
						labPaperDiff.Text="中等";
						break;
					}
					case "D":
					{
						labPaperDiff.Text="较易";
						break;
					}
					case "E":
					{
						labPaperDiff.Text="容易";
						break;
					}
				}
				labInputMan.Text=objRead["InputMan"].ToString();
				// InputTime is converted through its string form and shown as a short date; an
				// empty value makes Convert.ToDateTime throw FormatException.
				labInputTime.Text=Convert.ToDateTime(objRead["InputTime"].ToString()).ToShortDateString();
			}
			objRead.Close();
			objConn.Close();
			objConn.Dispose();
		}
		#endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run here to attach Page_Load to the Load event; without it the
		/// page would render only its design-time text.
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
		///        设计器支持所需的方法 - 不要使用代码编辑器修改
		///        此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
