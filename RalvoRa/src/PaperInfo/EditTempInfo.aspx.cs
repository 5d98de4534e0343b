/*
 * Edits or creates an exam paper template: a name, a total score, a difficulty, an exam time and,
 * for nine question types, a question count, a per-question score and a memo. Page_Load checks the
 * login cookie and reads the ID query value. On the first request it loads the type names from
 * SysParmInfo, converts the visible texts when the style cookie is "Y", and fills the form from
 * TemplatePaper when the ID is non-zero. The image button's click handler validates every field in
 * a fixed order and requires the total score to equal the sum of count times score. It then packs
 * the nine counts, scores and memos into '#'-joined strings and inserts or updates the row. strID
 * links both paths: "0" selects an insert, and any other value selects an update of that row.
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
	/// EditTempInfo 的摘要说明。
	/// </summary>
	public class EditTempInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labDiffcultyTip;
		protected System.Web.UI.WebControls.DropDownList DDLDiffculty;
		protected System.Web.UI.WebControls.Label labPaperSumFen;
		protected System.Web.UI.WebControls.TextBox txtPaperSumFen;
		protected System.Web.UI.WebControls.Label labPaperRubric;
		protected System.Web.UI.WebControls.Label labRubricATip;
		protected System.Web.UI.WebControls.TextBox txtRubricASum;
		protected System.Web.UI.WebControls.Label labRubricASumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricAFen;
		protected System.Web.UI.WebControls.Label labRubricAFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricAMemo;
		protected System.Web.UI.WebControls.Label labRubricBTip;
		protected System.Web.UI.WebControls.TextBox txtRubricBSum;
		protected System.Web.UI.WebControls.Label labRubricBSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricBFen;
		protected System.Web.UI.WebControls.Label labRubricBFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricBMemo;
		protected System.Web.UI.WebControls.Label labRubricCTip;
		protected System.Web.UI.WebControls.TextBox txtRubricCSum;
		protected System.Web.UI.WebControls.Label labRubricCSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricCFen;
		protected System.Web.UI.WebControls.Label labRubricCFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricCMemo;
		protected System.Web.UI.WebControls.Label labRubricDTip;
		protected System.Web.UI.WebControls.TextBox txtRubricDSum;
		protected System.Web.UI.WebControls.Label labRubricDSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricDFen;
		protected System.Web.UI.WebControls.Label labRubricDFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricDMemo;
		protected System.Web.UI.WebControls.Label labRubricETip;
		protected System.Web.UI.WebControls.TextBox txtRubricESum;
		protected System.Web.UI.WebControls.Label labRubricESumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricEFen;
		protected System.Web.UI.WebControls.Label labRubricEFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricEMemo;
		protected System.Web.UI.WebControls.Label labRubricFTip;
		protected System.Web.UI.WebControls.TextBox txtRubricFSum;
		protected System.Web.UI.WebControls.Label labRubricFSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricFFen;
		protected System.Web.UI.WebControls.Label labRubricFFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricFMemo;
		protected System.Web.UI.WebControls.Label labRubricGTip;
		protected System.Web.UI.WebControls.TextBox txtRubricGSum;
		protected System.Web.UI.WebControls.Label labRubricGSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricGFen;
		protected System.Web.UI.WebControls.Label labRubricGFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricGMemo;
		protected System.Web.UI.WebControls.Label labRubricHTip;
		protected System.Web.UI.WebControls.TextBox txtRubricHSum;
		protected System.Web.UI.WebControls.Label labRubricHSumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricHFen;
		protected System.Web.UI.WebControls.Label labRubricHFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricHMemo;
		protected System.Web.UI.WebControls.Label labRubricITip;
		protected System.Web.UI.WebControls.TextBox txtRubricISum;
		protected System.Web.UI.WebControls.Label labRubricISumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricIFen;
		protected System.Web.UI.WebControls.Label labRubricIFenTip;
		protected System.Web.UI.WebControls.TextBox txtRubricIMemo;
		protected System.Web.UI.WebControls.Label labTempNameTip;
		protected System.Web.UI.WebControls.TextBox txtTempName;
		protected System.Web.UI.WebControls.ImageButton ImgDefault;
		protected System.Web.UI.WebControls.Label labExamTimeTip;
		protected System.Web.UI.WebControls.TextBox txtExamTime;
		protected System.Web.UI.WebControls.Label labExamTimeFen;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;

		/// <summary>
		/// These login cookies are read from the request in Page_Load on every request, postbacks
		/// included, so the click handler can use myUserStyle and myUserName.
		/// </summary>
		HttpCookie myUserCode = null;
		HttpCookie myUserName = null;
		HttpCookie myUserSex = null;
		HttpCookie myDeptID = null;
		HttpCookie myUserStyle = null;
		PublicFun objFun = new PublicFun();

		/// <summary>
		/// Template row ID taken from the query. "0" means a new template is being created, and
		/// saving then inserts instead of updating.
		/// </summary>
		string strID = "0";

		private void Page_Load(object sender, System.EventArgs e)
		{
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

			// Convert.ToInt32 turns a missing ID into 0, so the page opens in create mode, while a
			// non-numeric ID throws here. This runs on postbacks too, which is how
			// ImgDefault_Click, raised after Page_Load, knows which row to update.
			strID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			// Without a user code cookie, the script sends the top frame to Index.htm, and
			// Response.End stops the page before any event handler runs.
			if(myUserCode == null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are URL-decoded in place. Later comparisons such as
				// myUserStyle.Value == "Y", and the InputMan value saved with the template,
				// therefore see decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                if (!IsPostBack)
				{
                    // If objFun.CheckInfo does not return "Yes", an alert is written and the
                    // method returns, so neither the type names nor the template values are
                    // loaded.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                        return;
                    }

					//初始化题型名称
					LoadRubricTypeInfo();

					// The type names are loaded before this block, so the names read from the
					// database also pass through ConvertGBBig when the style is "Y".
					if(myUserStyle.Value=="Y")
					{
						labTip.Text = objFun.ConvertGBBig(labTip.Text);
						labTempNameTip.Text = objFun.ConvertGBBig(labTempNameTip.Text);
						labDiffcultyTip.Text = objFun.ConvertGBBig(labDiffcultyTip.Text);
						labPaperSumFen.Text = objFun.ConvertGBBig(labPaperSumFen.Text);
						labPaperRubric.Text = objFun.ConvertGBBig(labPaperRubric.Text);
						labExamTimeTip.Text = objFun.ConvertGBBig(labExamTimeTip.Text);
				
						labRubricATip.Text = objFun.ConvertGBBig(labRubricATip.Text);
						labRubricASumTip.Text = objFun.ConvertGBBig(labRubricASumTip.Text);
						labRubricAFenTip.Text = objFun.ConvertGBBig(labRubricAFenTip.Text);

						labRubricBTip.Text = objFun.ConvertGBBig(labRubricBTip.Text);
						labRubricBSumTip.Text = objFun.ConvertGBBig(labRubricBSumTip.Text);
						labRubricBFenTip.Text = objFun.ConvertGBBig(labRubricBFenTip.Text);

						labRubricCTip.Text = objFun.ConvertGBBig(labRubricCTip.Text);
						labRubricCSumTip.Text = objFun.ConvertGBBig(labRubricCSumTip.Text);
						labRubricCFenTip.Text = objFun.ConvertGBBig(labRubricCFenTip.Text);

						labRubricDTip.Text = objFun.ConvertGBBig(labRubricDTip.Text);
						labRubricDSumTip.Text = objFun.ConvertGBBig(labRubricDSumTip.Text);
						labRubricDFenTip.Text = objFun.ConvertGBBig(labRubricDFenTip.Text);

						labRubricETip.Text = objFun.ConvertGBBig(labRubricETip.Text);
						labRubricESumTip.Text = objFun.ConvertGBBig(labRubricESumTip.Text);
						labRubricEFenTip.Text = objFun.ConvertGBBig(labRubricEFenTip.Text);

						labRubricFSumTip.Text = objFun.ConvertGBBig(labRubricFSumTip.Text);
						labRubricFFenTip.Text = objFun.ConvertGBBig(labRubricFFenTip.Text);

						labRubricGTip.Text = objFun.ConvertGBBig(labRubricGTip.Text);
						labRubricGSumTip.Text = objFun.ConvertGBBig(labRubricGSumTip.Text);
						labRubricGFenTip.Text = objFun.ConvertGBBig(labRubricGFenTip.Text);

						labRubricHTip.Text = objFun.ConvertGBBig(labRubricHTip.Text);
						labRubricHSumTip.Text = objFun.ConvertGBBig(labRubricHSumTip.Text);
						labRubricHFenTip.Text = objFun.ConvertGBBig(labRubricHFenTip.Text);

						labRubricITip.Text = objFun.ConvertGBBig(labRubricITip.Text);
						labRubricISumTip.Text = objFun.ConvertGBBig(labRubricISumTip.Text);
						labRubricIFenTip.Text = objFun.ConvertGBBig(labRubricIFenTip.Text);

						labRubricFTip.Text = objFun.ConvertGBBig(labRubricFTip.Text);
				
						labExamTimeFen.Text = objFun.ConvertGBBig(labExamTimeFen.Text);

						txtRubricAMemo.Text = objFun.ConvertGBBig(txtRubricAMemo.Text);
						txtRubricBMemo.Text = objFun.ConvertGBBig(txtRubricBMemo.Text);
						txtRubricCMemo.Text = objFun.ConvertGBBig(txtRubricCMemo.Text);
						txtRubricDMemo.Text = objFun.ConvertGBBig(txtRubricDMemo.Text);
						txtRubricEMemo.Text = objFun.ConvertGBBig(txtRubricEMemo.Text);
						txtRubricFMemo.Text = objFun.ConvertGBBig(txtRubricFMemo.Text);
						txtRubricGMemo.Text = objFun.ConvertGBBig(txtRubricGMemo.Text);
						txtRubricHMemo.Text = objFun.ConvertGBBig(txtRubricHMemo.Text);
						txtRubricIMemo.Text = objFun.ConvertGBBig(txtRubricIMemo.Text);

						// Only each difficulty item's display text is converted; item values stay
						// unchanged. FindByValue in LoadPaperTemplet and the Difficult value saved
						// by the click handler still match.
						for(int i=0;i<DDLDiffculty.Items.Count;i++)
							DDLDiffculty.Items[i].Text = objFun.ConvertGBBig(DDLDiffculty.Items[i].Text);					
						}
						//初始化
						if(strID != "0")
							LoadPaperTemplet();
					}
				}
		}
		private void LoadRubricTypeInfo()//初始化题型名称
		{
			int ColIndex = 0;
			String strExec = "";
			strExec = "select ParmName from SysParmInfo where ParmMemo='RubricType' order by ParmValue";
			// The connection string comes from the strConn application setting, the same one
			// LoadPaperTemplet reads.
			String dsConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(dsConn);
			myConn.Open();
			SqlCommand myCmd = new SqlCommand(strExec,myConn);
			// CommandBehavior.CloseConnection ties the connection to the reader, so closing the
			// reader also closes the connection.
			SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				switch(ColIndex)
				{
					case 0:
						labRubricATip.Text = myReader["ParmName"].ToString();
						break;
					case 1:
						labRubricBTip.Text = myReader["ParmName"].ToString();
						break;
					case 2:
						labRubricCTip.Text = myReader["ParmName"].ToString();
						break;
					case 3:
						labRubricDTip.Text = myReader["ParmName"].ToString();
						break;
					case 4:
						labRubricETip.Text = myReader["ParmName"].ToString();
						break;
					case 5:
						labRubricFTip.Text = myReader["ParmName"].ToString();
						break;
					case 6:
						labRubricGTip.Text = myReader["ParmName"].ToString();
						break;
					case 7:
						labRubricHTip.Text = myReader["ParmName"].ToString();
						break;
					case 8:
						labRubricITip.Text = myReader["ParmName"].ToString();
						break;
				}
				ColIndex = ColIndex + 1;
			}
			// A label whose text is still blank after the loop gets a fixed default type name. A
			// short or empty SysParmInfo list therefore still yields named groups.
			if(labRubricATip.Text.Trim()=="")labRubricATip.Text = "单选题";
			if(labRubricBTip.Text.Trim()=="")labRubricBTip.Text = "多选题";
			if(labRubricCTip.Text.Trim()=="")labRubricCTip.Text = "判断题";
			if(labRubricDTip.Text.Trim()=="")labRubricDTip.Text = "填空题";
			if(labRubricETip.Text.Trim()=="")labRubricETip.Text = "简答题";
			if(labRubricFTip.Text.Trim()=="")labRubricFTip.Text = "作文题";
			if(labRubricGTip.Text.Trim()=="")labRubricGTip.Text = "论述题";
			if(labRubricHTip.Text.Trim()=="")labRubricHTip.Text = "分析题";
			if(labRubricITip.Text.Trim()=="")labRubricITip.Text = "操作题";
			
			myReader.Close();
			myConn.Close();
			myConn.Dispose();	
		}

		/// <summary>
		/// Called only on the first request, only when strID is not "0", and after the conversion
		/// step, so the loaded memos replace any converted defaults. If no row matches the ID, the
		/// form keeps its initial values.
		/// </summary>
		private void LoadPaperTemplet()
		{
			String strExec = "";
			String dsConn = "";
			dsConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(dsConn);
			// The ID is appended to the query text. It was parsed to an integer in Page_Load
			// before objFun.CheckString was applied.
			SqlCommand myCmd = new SqlCommand("select * from TemplatePaper where ID="+ strID,myConn);//取得基本信息
			myConn.Open();
			SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				txtTempName.Text = myReader["TemplateName"].ToString();
				txtPaperSumFen.Text = myReader["PaperSumFen"].ToString();
				txtExamTime.Text = myReader["ExamTime"].ToString();
				// The selection is cleared first because a DropDownList throws when more than one
				// item is marked selected. The stored Difficult must equal an item's value;
				// otherwise FindByValue returns null and the assignment throws.
				DDLDiffculty.SelectedIndex =-1;
				DDLDiffculty.Items.FindByValue(myReader["Difficult"].ToString()).Selected=true;

				string strRubricDist = myReader["RubricDist"].ToString();
				string strFenDist = myReader["FenDist"].ToString();
				string strMemoDist = myReader["MemoDist"].ToString();
			
				// The three columns hold the '#'-joined strings built by ImgDefault_Click, nine
				// slots each, and a string with fewer than nine parts makes the indexing below
				// throw. For example, RubricDist "10#5#0#0#0#0#0#0#0" puts 10 in the A count box
				// and 5 in the B count box.
				string[] RubricDist = strRubricDist.Split('#');
				string[] FenDist = strFenDist.Split('#');
				string[] MemoDist = strMemoDist.Split('#');

				txtRubricASum.Text = RubricDist[0];
				txtRubricBSum.Text = RubricDist[1];
				txtRubricCSum.Text = RubricDist[2];
				txtRubricDSum.Text = RubricDist[3];
				txtRubricESum.Text = RubricDist[4];
				txtRubricFSum.Text = RubricDist[5];
				txtRubricGSum.Text = RubricDist[6];
				txtRubricHSum.Text = RubricDist[7];
				txtRubricISum.Text = RubricDist[8];
			
				txtRubricAFen.Text = FenDist[0];
				txtRubricBFen.Text = FenDist[1];
				txtRubricCFen.Text = FenDist[2];
				txtRubricDFen.Text = FenDist[3];
				txtRubricEFen.Text = FenDist[4];
				txtRubricFFen.Text = FenDist[5];
				txtRubricGFen.Text = FenDist[6];
				txtRubricHFen.Text = FenDist[7];
				txtRubricIFen.Text = FenDist[8];
			
				txtRubricAMemo.Text = MemoDist[0];
				txtRubricBMemo.Text = MemoDist[1];
				txtRubricCMemo.Text = MemoDist[2];
				txtRubricDMemo.Text = MemoDist[3];
				txtRubricEMemo.Text = MemoDist[4];
				txtRubricFMemo.Text = MemoDist[5];
				txtRubricGMemo.Text = MemoDist[6];
				txtRubricHMemo.Text = MemoDist[7];
				txtRubricIMemo.Text = MemoDist[8];
			}
			myReader.Close();
			myCmd.Dispose();
			myConn.Close();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
		/// before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Validates the form and saves the template. Each check writes an alert, converted through
		/// ConvertGBBig when the style is "Y", and returns at the first failure, so nothing is
		/// saved unless every field parses. Counts, total score and exam time must be integers,
		/// while per-question scores may be decimals.
		/// </summary>
		private void ImgDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存模板信息

			string strExec = "";
			int PaperSumFen = 0;
			int RubricASum = 0;
			double RubricAFen = 0;
			int RubricBSum = 0;
			double RubricBFen = 0;
			int RubricCSum = 0;
			double RubricCFen = 0;
			int RubricDSum = 0;
			double RubricDFen = 0;
			int RubricESum = 0;
			double RubricEFen = 0;
			int RubricFSum = 0;
			double RubricFFen = 0;
			int RubricGSum = 0;
			double RubricGFen = 0;
			int RubricHSum = 0;
			double RubricHFen = 0;
			int RubricISum = 0;
			double RubricIFen = 0;
			int ExamTime = 0;
			if(txtTempName.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入模板名称") + "！')</script>");
				else
					Response.Write("<script>alert('请输入模板名称！')</script>");
				return;
			}
			if(txtPaperSumFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入试卷总分") + "！')</script>");
				else
					Response.Write("<script>alert('请输入试卷总分！')</script>");
				return;
			}
			try
			{
				// Convert.ToInt32 throws on decimals such as "100.5" and on non-numeric text, and
				// the catch turns that into the invalid-input alert.
				PaperSumFen = Convert.ToInt32(txtPaperSumFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("试卷总分输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('试卷总分输入不合法！')</script>");
				return;
			}
			if(txtRubricASum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入单选题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入单选题题数！')</script>");
				return;
			}
			try
			{
				RubricASum= Convert.ToInt32(txtRubricASum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("单选题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('单选题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricAFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入单选题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入单选题分值！')</script>");
				return;
			}
			try
			{
				RubricAFen= Convert.ToDouble(txtRubricAFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("单选题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('单选题分值不合法！')</script>");
				return;
			}
			if(txtRubricBSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入多选题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入多选题题数！')</script>");
				return;
			}
			try
			{
				RubricBSum= Convert.ToInt32(txtRubricBSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("多选题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('多选题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricBFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入多选题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入多选题分值！')</script>");
				return;
			}
			try
			{
				RubricBFen= Convert.ToDouble(txtRubricBFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("多选题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('多选题分值不合法！')</script>");
				return;
			}
			if(txtRubricCSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入判断题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入判断题题数！')</script>");
				return;
			}
			try
			{
				RubricCSum= Convert.ToInt32(txtRubricCSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("判断题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('判断题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricCFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入判断题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入判断题分值！')</script>");
				return;
			}
			try
			{
				RubricCFen= Convert.ToDouble(txtRubricCFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("判断题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('判断题分值不合法！')</script>");
				return;
			}
			if(txtRubricDSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入填空题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入填空题题数！')</script>");
				return;
			}
			try
			{
				RubricDSum= Convert.ToInt32(txtRubricDSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("填空题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('填空题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricDFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入填空题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入填空题分值！')</script>");
				return;
			}
			try
			{
				RubricDFen = Convert.ToDouble(txtRubricDFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("填空题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('填空题分值不合法！')</script>");
				return;
			}
			if(txtRubricESum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入简答题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入简答题题数！')</script>");
				return;
			}
			try
			{
				RubricESum = Convert.ToInt32(txtRubricESum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("简答题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('简答题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricEFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入简答题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入简答题分值！')</script>");
				return;
			}
			try
			{
				RubricEFen = Convert.ToDouble(txtRubricEFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("简答题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('简答题分值不合法！')</script>");
				return;
			}
			if(txtRubricFSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入作文题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入作文题题数！')</script>");
				return;
			}
			try
			{
				RubricFSum = Convert.ToInt32(txtRubricFSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("作文题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('作文题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricFFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入作文题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入作文题分值！')</script>");
				return;
			}
			try
			{
				RubricFFen = Convert.ToDouble(txtRubricFFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("作文题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('作文题分值不合法！')</script>");
				return;
			}
			if(txtRubricGSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入论述题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入论述题题数！')</script>");
				return;
			}
			try
			{
				RubricGSum = Convert.ToInt32(txtRubricGSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("论述题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('论述题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricGFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入论述题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入论述题分值！')</script>");
				return;
			}
			try
			{
				RubricGFen = Convert.ToDouble(txtRubricGFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("论述题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('论述题分值不合法！')</script>");
				return;
			}
			if(txtRubricHSum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入分析题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入分析题题数！')</script>");
				return;
			}
			try
			{
				RubricHSum= Convert.ToInt32(txtRubricHSum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("分析题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('分析题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricHFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入分析题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入分析题分值！')</script>");
				return;
			}
			try
			{
				RubricHFen= Convert.ToDouble(txtRubricHFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("分析题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('分析题分值不合法！')</script>");
				return;
			}
			if(txtRubricISum.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入操作题题数") + "！')</script>");
				else
					Response.Write("<script>alert('请输入操作题题数！')</script>");
				return;
			}
			try
			{
				RubricISum = Convert.ToInt32(txtRubricISum.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("操作题题数输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('操作题题数输入不合法！')</script>");
				return;
			}
			if(txtRubricIFen.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入操作题分值") + "！')</script>");
				else
					Response.Write("<script>alert('请输入操作题分值！')</script>");
				return;
			}
			try
			{
				RubricIFen = Convert.ToDouble(txtRubricIFen.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("操作题分值不合法") + "！')</script>");
				else
					Response.Write("<script>alert('操作题分值不合法！')</script>");
				return;
			}
			if(txtExamTime.Text.Trim()=="")
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("请输入考试时间") + "！')</script>");
				else
					Response.Write("<script>alert('请输入考试时间！')</script>");
				return;
			}
			try
			{
				ExamTime = Convert.ToInt32(txtExamTime.Text.Trim());
			}
			catch
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("考试时间输入不合法") + "！')</script>");
				else
					Response.Write("<script>alert('考试时间输入不合法！')</script>");
				return;
			}
			// Sum of count times per-question score over the nine types. For example, 20 questions
			// at 2 and 10 at 3, with all others 0, gives 40 + 30 = 70, which must equal the total
			// score.
			double RubricTotal = 0;
			RubricTotal = RubricASum*RubricAFen + RubricBSum*RubricBFen + RubricCSum*RubricCFen + RubricDSum*RubricDFen + RubricESum*RubricEFen + RubricFSum*RubricFFen+ RubricGSum*RubricGFen + RubricHSum*RubricHFen + RubricISum*RubricIFen;
			// Convert.ToInt16 rounds the sum to the nearest integer, with halves going to the even
			// neighbour. A sum of 42.5 becomes 42 and matches a total of 42, while 43.5 becomes
			// 44. A sum outside the Int16 range throws OverflowException, which nothing here
			// catches.
			if(PaperSumFen!=Convert.ToInt16(RubricTotal))
			{
				if(myUserStyle.Value == "Y")
					Response.Write("<script>alert('"+ objFun.ConvertGBBig("试卷总分与题型分值总和不一致") + "！')</script>");
				else
					Response.Write("<script>alert('试卷总分与题型分值总和不一致！')</script>");
				return;
			}
			String RubricDist = RubricASum.ToString() + "#" + RubricBSum.ToString() + "#" + RubricCSum.ToString() + "#" + RubricDSum.ToString() + "#" + RubricESum.ToString() + "#" + RubricFSum.ToString() + "#" + RubricGSum.ToString() + "#" + RubricHSum.ToString() + "#" + RubricISum.ToString();
			String FenDist = RubricAFen.ToString() +"#"+ RubricBFen.ToString() +"#"+ RubricCFen.ToString()  +"#"+ RubricDFen.ToString()+"#"+ RubricEFen.ToString()+ "#"+ RubricFFen.ToString() +"#"+ RubricGFen.ToString() +"#"+ RubricHFen.ToString() + "#"+ RubricIFen.ToString();
			String MemoDist = txtRubricAMemo.Text.Trim() + "#" + txtRubricBMemo.Text.Trim() + "#" + txtRubricCMemo.Text.Trim() + "#" + txtRubricDMemo.Text.Trim() + "#" + txtRubricEMemo.Text.Trim() + "#" + txtRubricFMemo.Text.Trim() + "#" + txtRubricGMemo.Text.Trim() + "#" + txtRubricHMemo.Text.Trim() + "#" + txtRubricIMemo.Text.Trim();
			// When strID is "0", a new row is inserted with the current user's name and today's
			// short date. Otherwise, the row with that ID is overwritten, including InputMan and
			// InputTime.
			if(strID =="0")
			{
				strExec = "insert into TemplatePaper(TemplateName,PaperSumFen,Difficult,RubricDist,FenDist,MemoDist,ExamTime,InputMan,InputTime)";
				// Difficult is saved from the selected item's value, not from its display text,
				// which may have been converted.
				strExec = strExec + " values('" + objFun.CheckString(txtTempName.Text) + "'," + PaperSumFen + ",'" + objFun.CheckString(DDLDiffculty.SelectedItem.Value) +"','" + RubricDist.Trim()+ "','" + FenDist.Trim()+ "'," ;
				strExec = strExec + "'" + objFun.CheckString(MemoDist.Trim())+ "'," + ExamTime + ",'" + objFun.CheckString(myUserName.Value) + "','" + System.DateTime.Now.ToShortDateString()+ "')";
			}
			else
			{
				strExec = "update TemplatePaper set TemplateName='" + objFun.CheckString(txtTempName.Text) + "',PaperSumFen=" + PaperSumFen;
				strExec = strExec + ",Difficult='" + objFun.CheckString(DDLDiffculty.SelectedItem.Value) + "',RubricDist='" + RubricDist.Trim()+"',";
				strExec = strExec + "FenDist='" + FenDist.Trim() + "',MemoDist='" + objFun.CheckString(MemoDist.Trim())+"',ExamTime="+ ExamTime +",InputMan='" + objFun.CheckString(myUserName.Value) + "',InputTime='" + System.DateTime.Now.ToShortDateString()+"' where ID=" + strID;
			}
			objFun.ExecuteSql(strExec);
			// After ExecuteSql, the script shows a success alert, reloads the opener window so it
			// reflects the change, and closes this window.
			Response.Write("<script>alert('编辑试卷模板操作成功！');window.opener.location.reload();window.close();</script>");
		}
	}
}
