/*
 * Lets a user view and edit the contest settings for five difficulty levels, each with a question
 * count, a pass count and a time value, stored as rows of RacingSetInfo keyed by RacingName.
 * Page_Load reads the login cookies, redirects when there is no user code, and fetches the user's
 * ManagRacing permission into strPower. On the first request it checks objFun.CheckInfo(), adjusts
 * the page for the Y style, and calls LoadInfo to fill the text boxes. On the save postback,
 * ImgButDefault_Click uses that same strPower, validates all fifteen boxes, and sends every update
 * plus a log entry through one objFun.ExecuteSql call.
 */
namespace RalvoRa.RacingInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// FrmSetRacing 的摘要说明。
	/// </summary>
	public class FrmSetRacing : System.Web.UI.Page
	{
		/// <summary>
		/// These five header icons get their A image URLs only when the user style is Y; in other
		/// styles they keep whatever the markup sets.
		/// </summary>
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		protected System.Web.UI.WebControls.Label labLevelNameETip;
		protected System.Web.UI.WebControls.Label labRacingNumETip;
		/// <summary>
		/// The letter suffix maps each group of boxes to a RacingName row: E is 容易, D is 较易, C is
		/// 中等, B is 较难 and A is 最难, as LoadInfo and the update statements pair them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRacingNumE;
		protected System.Web.UI.WebControls.Label labRacingSuccETip;
		protected System.Web.UI.WebControls.TextBox txtRacingSuccE;
		protected System.Web.UI.WebControls.Label labRacingTimeETip;
		protected System.Web.UI.WebControls.TextBox txtRacingTimeE;
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.Label labLevelNameDTip;
		protected System.Web.UI.WebControls.Label labRacingNumDTip;
		protected System.Web.UI.WebControls.Label labRacingSuccDTip;
		protected System.Web.UI.WebControls.Label labRacingTimeDTip;
		protected System.Web.UI.WebControls.Label labLevelNameCTip;
		protected System.Web.UI.WebControls.Label labRacingNumCTip;
		protected System.Web.UI.WebControls.Label labRacingSuccCTip;
		protected System.Web.UI.WebControls.Label labRacingTimeCTip;
		protected System.Web.UI.WebControls.Label labLevelNameBTip;
		protected System.Web.UI.WebControls.Label labRacingNumBTip;
		protected System.Web.UI.WebControls.Label labRacingSuccBTip;
		protected System.Web.UI.WebControls.Label labRacingTimeBTip;
		protected System.Web.UI.WebControls.Label labLevelNameATip;
		protected System.Web.UI.WebControls.Label labRacingNumATip;
		protected System.Web.UI.WebControls.TextBox txtRacingNumA;
		protected System.Web.UI.WebControls.Label labRacingSuccATip;
		protected System.Web.UI.WebControls.TextBox txtRacingSuccA;
		protected System.Web.UI.WebControls.Label labRacingTimeATip;
		protected System.Web.UI.WebControls.TextBox txtRacingTimeA;
		protected System.Web.UI.WebControls.TextBox txtRacingNumD;
		protected System.Web.UI.WebControls.TextBox txtRacingSuccD;
		protected System.Web.UI.WebControls.TextBox txtRacingTimeD;
		protected System.Web.UI.WebControls.TextBox txtRacingNumC;
		protected System.Web.UI.WebControls.TextBox txtRacingSuccC;
		protected System.Web.UI.WebControls.TextBox txtRacingTimeC;
		protected System.Web.UI.WebControls.TextBox txtRacingNumB;
		protected System.Web.UI.WebControls.TextBox txtRacingSuccB;
		protected System.Web.UI.WebControls.TextBox txtRacingTimeB;
		protected System.Web.UI.WebControls.Image ImgRacingSet;
		/// <summary>
		/// These cookies are filled on every request in Page_Load, so the click handler can read
		/// myUserName from them later in the same request.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the ManagRacing value for the current user; only the exact string Y allows saving,
		/// and the initial N denies it until Page_Load overwrites it.
		/// </summary>
		protected string strPower="N";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each field takes the request's cookie, or null if the browser did not send one.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle= new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// Without a user code the response sends script that sends the top frame to Index.htm,
			// and Response.End stops the page so that no other handler runs.
			if (myUserCode==null  || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The cookie values are URL-decoded in place, so later code such as the log insert
				// uses the decoded user name.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

				// This runs on postbacks too, before the click handler, so ImgButDefault_Click
				// always sees a permission read in the same request; the user code has its quotes
				// doubled before it goes into the query text.
				strPower=objFun.GetValues("select ManagRacing from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRacing");

                #region 验证授权信息
                // Licence checks, styling and loading happen only on the first GET, because the
                // text boxes keep their values through view state on postback.
                if (!this.IsPostBack)
				{
                    // When CheckInfo does not return Yes, the method returns before LoadInfo, so
                    // the boxes stay empty and the confirm prompt is never attached.
                    if(objFun.CheckInfo()!="Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                        return ;
                    }

					// In the Y style the confirm text and every level label are passed through
					// objFun.ConvertGBBig; in other styles only the plain prompt is attached.
					if(myUserStyle.Value=="Y")
					{
						((WebControl)ImgButDefault).Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定设置竞赛参数信息吗")+"？')==false) return false;}");
						//单挑出题图标
						ImageRndPaper.ImageUrl="../image/BigImg/Head/RandPaperA.gif";
						//定制出题图标
						ImageCustomPaper.ImageUrl="../image/BigImg/Head/UserPaperA.gif";
						//考试判卷图标
						ImageCheckPaper.ImageUrl="../image/BigImg/Head/CheckPaperA.gif";
						//试卷管理图标
						ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
						//模板及通用卷图标
						ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperA.gif";

						//设置竞赛参数图标
                        ImgRacingSet.ImageUrl = "../image/bigimg/head/RacingSetB.gif";
					
						
						// Each label is converted from its own current text, so this must run once
						// per first load and not again on postback.
						labLevelNameETip.Text=objFun.ConvertGBBig(labLevelNameETip.Text);
						labRacingNumETip.Text=objFun.ConvertGBBig(labRacingNumETip.Text);
						labRacingSuccETip.Text=objFun.ConvertGBBig(labRacingSuccETip.Text);
						labRacingTimeETip.Text=objFun.ConvertGBBig(labRacingTimeETip.Text);

						labLevelNameDTip.Text=objFun.ConvertGBBig(labLevelNameDTip.Text);
						labRacingNumDTip.Text=objFun.ConvertGBBig(labRacingNumDTip.Text);
						labRacingSuccDTip.Text=objFun.ConvertGBBig(labRacingSuccDTip.Text);
						labRacingTimeDTip.Text=objFun.ConvertGBBig(labRacingTimeDTip.Text);

						labLevelNameCTip.Text=objFun.ConvertGBBig(labLevelNameCTip.Text);
						labRacingNumCTip.Text=objFun.ConvertGBBig(labRacingNumCTip.Text);
						labRacingSuccCTip.Text=objFun.ConvertGBBig(labRacingSuccCTip.Text);
						labRacingTimeCTip.Text=objFun.ConvertGBBig(labRacingTimeCTip.Text);

						labLevelNameBTip.Text=objFun.ConvertGBBig(labLevelNameBTip.Text);
						labRacingNumBTip.Text=objFun.ConvertGBBig(labRacingNumBTip.Text);
						labRacingSuccBTip.Text=objFun.ConvertGBBig(labRacingSuccBTip.Text);
						labRacingTimeBTip.Text=objFun.ConvertGBBig(labRacingTimeBTip.Text);

						labLevelNameATip.Text=objFun.ConvertGBBig(labLevelNameATip.Text);
						labRacingNumATip.Text=objFun.ConvertGBBig(labRacingNumATip.Text);
						labRacingSuccATip.Text=objFun.ConvertGBBig(labRacingSuccATip.Text);
						labRacingTimeATip.Text=objFun.ConvertGBBig(labRacingTimeATip.Text);

					}
					else
						((WebControl)ImgButDefault).Attributes.Add("onclick","javascript:{if(confirm('确定设置竞赛参数信息吗？')==false) return false;}");

					// Runs after the confirm handler is attached, so a page that loads data always
					// has the save prompt as well.
					LoadInfo();

				}

                #endregion 

			}
		}

		private void LoadInfo()
		{
			//数据库连接信息
			string strConn="";
			// The connection string comes from the strConn key in the application settings.
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						
			//创建连接对象
			System.Data.SqlClient.SqlConnection conn =new System.Data.SqlClient.SqlConnection(strConn);

			conn.Open();
			// Reads every settings row; the row order does not matter, because rows are told apart
			// by RacingName.
			System.Data.SqlClient.SqlCommand rComm=new System.Data.SqlClient.SqlCommand("select * from RacingSetInfo",conn);
			System.Data.SqlClient.SqlDataReader rd;
			rd=rComm.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
			while (rd.Read())
			{
				// A RacingName that matches none of the five cases is skipped; if a name appears
				// twice, the later row's values overwrite the earlier ones.
				switch(rd["RacingName"].ToString())
				{
					case "容易":
                        ///容易级别
						txtRacingNumE.Text=rd["RacingNum"].ToString();
						// RacingOK fills the pass-count box and RacingTime fills the time box; the
						// update statements write back to the same columns.
						txtRacingSuccE.Text=rd["RacingOK"].ToString();
						txtRacingTimeE.Text=rd["RacingTime"].ToString();
						break;
					case "较易":
						///较易级别
						txtRacingNumD.Text=rd["RacingNum"].ToString();
						txtRacingSuccD.Text=rd["RacingOK"].ToString();
						txtRacingTimeD.Text=rd["RacingTime"].ToString();
						break;
					case "中等":
						///中等级别
						txtRacingNumC.Text=rd["RacingNum"].ToString();
						txtRacingSuccC.Text=rd["RacingOK"].ToString();
						txtRacingTimeC.Text=rd["RacingTime"].ToString();
						break;
					case "较难":
						///较难级别
						txtRacingNumB.Text=rd["RacingNum"].ToString();
						txtRacingSuccB.Text=rd["RacingOK"].ToString();
						txtRacingTimeB.Text=rd["RacingTime"].ToString();
						break;
					case "最难":
						///最难级别
						txtRacingNumA.Text=rd["RacingNum"].ToString();
						txtRacingSuccA.Text=rd["RacingOK"].ToString();
						txtRacingTimeA.Text=rd["RacingTime"].ToString();
						break;
				}
			}
			// The reader is closed before the connection, and the connection is then disposed.
			rd.Close();
			conn.Close();
			// Users without permission still see the loaded values, and only after that get the
			// alert; saving is refused on its own in ImgButDefault_Click.
			conn.Dispose();

			//权限修改
			if(strPower!="Y")
				Response.Write("<script>alert('竞赛设置权限未开放！')</script>");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
		/// before the page fires those events.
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
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		/// <summary>
		/// Runs after Page_Load on a postback and so relies on the strPower and cookies that
		/// Page_Load has just read.
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This is checked first, so a user without permission gets no validation messages and
			// no database write.
			if(strPower!="Y")
			{
				Response.Write("<script>alert('竞赛设置权限未开放！')</script>");
				return;
			}

			// Levels are checked from E to A, and only the first level with a blank box is
			// reported.
			if(txtRacingNumE.Text.Trim()=="" || txtRacingSuccE.Text.Trim()=="" || txtRacingTimeE.Text.Trim()=="" )
			{
				Response.Write("<script>alert('请输入容易级别参数信息！')</script>");
				return ;
			}
			if(txtRacingNumD.Text.Trim()=="" || txtRacingSuccD.Text.Trim()=="" || txtRacingTimeD.Text.Trim()=="" )
			{
				Response.Write("<script>alert('请输入较易级别参数信息！')</script>");
				return ;
			}
			if(txtRacingNumC.Text.Trim()=="" || txtRacingSuccC.Text.Trim()=="" || txtRacingTimeC.Text.Trim()=="" )
			{
				Response.Write("<script>alert('请输入中等级别参数信息！')</script>");
				return ;
			}
			if(txtRacingNumB.Text.Trim()=="" || txtRacingSuccB.Text.Trim()=="" || txtRacingTimeB.Text.Trim()=="" )
			{
				Response.Write("<script>alert('请输入较难级别参数信息！')</script>");
				return ;
			}
			if(txtRacingNumA.Text.Trim()=="" || txtRacingSuccA.Text.Trim()=="" || txtRacingTimeA.Text.Trim()=="" )
			{
				Response.Write("<script>alert('请输入最难级别参数信息！')</script>");
				return ;
			}
			// A pass count higher than the question count is rejected: 10 questions with 12 to
			// pass stops here, while 10 with 10 is accepted. The time value is never compared, and
			// text that is not a whole number makes Convert.ToInt32 throw before any update runs.
			if (Convert.ToInt32(txtRacingNumE.Text.Trim())<Convert.ToInt32(txtRacingSuccE.Text.Trim()))
			{
				Response.Write("<script>alert('容易级别通过竞赛题数不可以大竞赛总题数！')</script>");
				return ;
			}
			if (Convert.ToInt32(txtRacingNumD.Text.Trim())<Convert.ToInt32(txtRacingSuccD.Text.Trim()))
			{
				Response.Write("<script>alert('较易级别通过竞赛题数不可以大竞赛总题数！')</script>");
				return ;
			}
			if (Convert.ToInt32(txtRacingNumC.Text.Trim())<Convert.ToInt32(txtRacingSuccC.Text.Trim()))
			{
				Response.Write("<script>alert('中等级别通过竞赛题数不可以大竞赛总题数！')</script>");
				return ;
			}
			if (Convert.ToInt32(txtRacingNumB.Text.Trim())<Convert.ToInt32(txtRacingSuccB.Text.Trim()))
			{
				Response.Write("<script>alert('较难级别通过竞赛题数不可以大竞赛总题数！')</script>");
				return ;
			}
			if (Convert.ToInt32(txtRacingNumA.Text.Trim())<Convert.ToInt32(txtRacingSuccA.Text.Trim()))
			{
				Response.Write("<script>alert('最难级别通过竞赛题数不可以大竞赛总题数！')</script>");
				return ;
			}
			
			// The statements are built in order A, B, C, D, E and then the log insert, joined by
			// semicolons into one batch. Each number goes through Convert.ToInt32, so only integer
			// text is put into the SQL.
			string strSql="";
			//-------------------最难---------------
				strSql="update RacingSetInfo set RacingNum="+Convert.ToInt32(txtRacingNumA.Text.Trim())+",RacingTime="+Convert.ToInt32(txtRacingTimeA.Text.Trim())+",RacingOK="+Convert.ToInt32(txtRacingSuccA.Text.Trim())+" where RacingName='最难'";

			//-------------------较难---------------
			strSql=strSql+";update RacingSetInfo set RacingNum="+Convert.ToInt32(txtRacingNumB.Text.Trim())+",RacingTime="+Convert.ToInt32(txtRacingTimeB.Text.Trim())+",RacingOK="+Convert.ToInt32(txtRacingSuccB.Text.Trim())+" where RacingName='较难'";

			//-------------------中等---------------
			strSql=strSql+";update RacingSetInfo set RacingNum="+Convert.ToInt32(txtRacingNumC.Text.Trim())+",RacingTime="+Convert.ToInt32(txtRacingTimeC.Text.Trim())+",RacingOK="+Convert.ToInt32(txtRacingSuccC.Text.Trim())+" where RacingName='中等'";

			//-------------------较易---------------
			strSql=strSql+";update RacingSetInfo set RacingNum="+Convert.ToInt32(txtRacingNumD.Text.Trim())+",RacingTime="+Convert.ToInt32(txtRacingTimeD.Text.Trim())+",RacingOK="+Convert.ToInt32(txtRacingSuccD.Text.Trim())+" where RacingName='较易'";
			
			//-------------------容易---------------
			strSql=strSql+";update RacingSetInfo set RacingNum="+Convert.ToInt32(txtRacingNumE.Text.Trim())+",RacingTime="+Convert.ToInt32(txtRacingTimeE.Text.Trim())+",RacingOK="+Convert.ToInt32(txtRacingSuccE.Text.Trim())+" where RacingName='容易'";
			
			
			//表示执行成功
			strSql=strSql+";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('设置竞赛参数操作成功！','"+(myUserName.Value==null?"":myUserName.Value.Replace("'","''"))+"','"+System.DateTime.Now.ToString()+"')";

			// The five updates and the log row are sent together in one call to objFun.ExecuteSql.
			objFun.ExecuteSql(strSql);
			
			// The success alert is written once ExecuteSql returns, with no check of how many rows
			// were updated.
			Response.Write("<script>alert('竞赛参数设置成功！')</script>");
		

		}
		

	}
}
