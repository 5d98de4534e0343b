/*
 * Lets a logged-in user view and replace ten question-type names, stored as SysParmInfo rows
 * tagged 'RubricType'. On every request, Page_Load reads the login cookies. If the user-code
 * cookie is missing or empty, it sends the browser to Index.htm; otherwise it loads the user's
 * ManagSysSet flag into strPower through GetPower. On the first request, if objFun.CheckInfo
 * approves, it adjusts header images and labels for style "Y" users, then fills the ten text boxes
 * through LoadInfo. On postback, ImgButDefault_Click checks strPower and that every box is filled,
 * then deletes the old rows and inserts the ten names with codes A to J in one batch.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Code21cnChart;
using FredCK.FCKeditorV2;
using Microsoft.Web.UI.WebControls;

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// Settings page whose controls are bound from the markup; only the save button's Click and the
	/// page Load are wired in InitializeComponent.
	/// </summary>
	public class ManagRubricType : System.Web.UI.Page
	{
		/// <summary>
		/// Each cookie field is set anew in Page_Load on every request; it is null when the browser
		/// did not send that cookie.
		/// </summary>
		private HttpCookie myUserCode = null;   //定义全局变量用于存储COOK对象;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private HttpCookie myUserLevel = null;

		/// <summary>
		/// Shared helper used here for the license check, text conversion, escaping of names and
		/// running the save batch.
		/// </summary>
		PublicFun objFun = new PublicFun();
		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.WebControls.Image ImgManagLogo;
		protected System.Web.UI.WebControls.Image RubicTypeDim;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.Label labRubicATip;
		protected System.Web.UI.WebControls.Label labRubicBTip;
		protected System.Web.UI.WebControls.Label labRubicCTip;
		protected System.Web.UI.WebControls.Label labRubicDTip;
		protected System.Web.UI.WebControls.Label labRubicETip;
		protected System.Web.UI.WebControls.Label labRubicFTip;
		protected System.Web.UI.WebControls.Label labRubicGTip;
		protected System.Web.UI.WebControls.Label labRubicHTip;
		protected System.Web.UI.WebControls.Label labRubicITip;
		protected System.Web.UI.WebControls.TextBox txtRubicA;
		protected System.Web.UI.WebControls.TextBox txtRubicB;
		protected System.Web.UI.WebControls.TextBox txtRubicC;
		protected System.Web.UI.WebControls.TextBox txtRubicD;
		protected System.Web.UI.WebControls.TextBox txtRubicE;
		protected System.Web.UI.WebControls.TextBox txtRubicF;
		protected System.Web.UI.WebControls.TextBox txtRubicG;
		protected System.Web.UI.WebControls.TextBox txtRubicH;
		protected System.Web.UI.WebControls.TextBox txtRubicI;
		protected System.Web.UI.WebControls.Image ImgSysLog;
		protected System.Web.UI.WebControls.Image ImgSetSys;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtRubicJ;

		/// <summary>
		/// Page fields do not survive between requests, so this only holds a real value because
		/// Page_Load resets it before the click handler reads it; the default "N" fails that check.
		/// </summary>
		protected string strPower = "N";	//系统设置权限;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//***验证管理员身份开始;
			myUserCode = new HttpCookie("ExamUserCode");
			// The assignment replaces the freshly built cookie, so the field becomes null when the
			// request lacks this cookie.
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			myUserLevel = new HttpCookie("ExamUserLevel");
			myUserLevel = Request.Cookies["ExamUserLevel"];

			// An empty or absent user code means no login; the script navigates the top frame
			// away.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Ending the response here stops the rest of the page, click handlers included.
				Response.End();
			}
			else
			{
				// Values are URL-decoded in place; later code compares the decoded text, e.g. the
				// style check against "Y".
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value= Server.UrlDecode(myUserName.Value);
				myDeptID.Value =  Server.UrlDecode(myDeptID.Value);
				myUserSex.Value =  Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value =  Server.UrlDecode(myUserStyle.Value);

				//***检查系统设置权限是否开放;
				strPower = GetPower(myUserCode.Value);
				//***验证管理员身份结束;

				if(!IsPostBack)
				{
					// Unless CheckInfo returns "Yes", only the alert is written, LoadInfo never
					// runs and the boxes keep their markup values.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						// For style "Y", the confirm prompt and the nine tip labels are passed
						// through objFun.ConvertGBBig and the header images switch to their
						// variants; other styles keep the literal prompt.
						if(myUserStyle.Value=="Y")
						{
							// Returning false from the confirm cancels the postback, so
							// ImgButDefault_Click runs only after the user accepts.
							ImgButDefault.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定设置题型命名信息吗") + "？')==false) return false;}");
							ImgManagTime.ImageUrl = "../image/BigImg/Head/SetNotTimeA.gif";                     //时间管理;
							ImgManagIP.ImageUrl = "../image/BigImg/Head/SetNotIPA.gif";                         //地址限定;
							ImgExamWarn.ImageUrl = "../image/BigImg/Head/ExamWarinInfoA.gif";                   //切屏报警;
							RubicTypeDim.ImageUrl = "../image/BigImg/Head/RubicTypeDimB.gif";                   //题型命名;
							ImgSysLog.ImageUrl = "../image/BigImg/Head/SysLogA.gif";                            //系统日志;

							labRubicATip.Text = objFun.ConvertGBBig(labRubicATip.Text);
							labRubicBTip.Text = objFun.ConvertGBBig(labRubicBTip.Text);
							labRubicCTip.Text = objFun.ConvertGBBig(labRubicCTip.Text);
							labRubicDTip.Text = objFun.ConvertGBBig(labRubicDTip.Text);
							labRubicETip.Text = objFun.ConvertGBBig(labRubicETip.Text);
							labRubicFTip.Text = objFun.ConvertGBBig(labRubicFTip.Text);
							labRubicGTip.Text = objFun.ConvertGBBig(labRubicGTip.Text);
							labRubicHTip.Text = objFun.ConvertGBBig(labRubicHTip.Text);
							labRubicITip.Text = objFun.ConvertGBBig(labRubicITip.Text);
						}
						else
						{
							ImgButDefault.Attributes.Add("onclick","javascript:{if(confirm('确定设置题型命名信息吗？')==false) return false;}");
						}

						//显示题型命名信息开始;
						LoadInfo();
						//显示题型命名信息结束;
					}
				}
			}
		}

		/// <summary>
		/// Returns the user's ManagSysSet value as text, or "" when no row matches or the column is
		/// NULL. ExecuteScalar takes only the first column of the first row. Example: a stored 'Y'
		/// yields "Y" and permits saving; a missing row yields "", which the click handler rejects.
		/// </summary>
		private string GetPower(string strUserCode)
		{
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCmd = new SqlCommand("select ManagSysSet from UserPower where UserCode=@UserCode",myConn);
			myCmd.Parameters.Add(new SqlParameter("@UserCode",strUserCode));
			object objValue = myCmd.ExecuteScalar();
			myCmd.Dispose();
			myConn.Close();
			myConn.Dispose();
			if(objValue==null || objValue==DBNull.Value)
				return "";
			return objValue.ToString();
		}

		/// <summary>
		/// Fills the ten boxes in the order of ParmValue, so the letters A–J written on save bring
		/// each name back to its own box. The n-th row goes to the n-th box and any rows past the
		/// tenth are ignored. Boxes left empty or blank get built-in defaults. Example: with only
		/// three stored rows, boxes A–C show them and D–J show their defaults.
		/// </summary>
		private void LoadInfo()
		{
			// 1-based position of the row just read, chosen by the switch below.
			int iIndex = 0;
			string strSql = "";
			
			strSql = "select ParmName from SysParmInfo where ParmMemo='RubricType' order by ParmValue";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCmd = new SqlCommand(strSql,myConn);
			// CloseConnection makes closing the reader also close myConn.
			SqlDataReader dr = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while(dr.Read())
			{
				iIndex = iIndex + 1;
				switch(iIndex)
				{
					case 1:
						txtRubicA.Text = dr["ParmName"].ToString();
						break;
					case 2:
						txtRubicB.Text = dr["ParmName"].ToString();
						break;
					case 3:
						txtRubicC.Text = dr["ParmName"].ToString();
						break;
					case 4:
						txtRubicD.Text = dr["ParmName"].ToString();
						break;
					case 5:
						txtRubicE.Text = dr["ParmName"].ToString();
						break;
					case 6:
						txtRubicF.Text = dr["ParmName"].ToString();
						break;
					case 7:
						txtRubicG.Text = dr["ParmName"].ToString();
						break;
					case 8:
						txtRubicH.Text = dr["ParmName"].ToString();
						break;
					case 9:
						txtRubicI.Text = dr["ParmName"].ToString();
						break;
					case 10:
						txtRubicJ.Text = dr["ParmName"].ToString();
						break;
				}
			}

			//题型命名初始化设置;
			if(txtRubicA.Text.Trim()=="")
				txtRubicA.Text = "单选题";
			// Defaults apply per box, so a stored blank name is shown as the default rather than
			// as empty.
			if(txtRubicB.Text.Trim()=="")
				txtRubicB.Text = "多选题";
			if(txtRubicC.Text.Trim()=="")
				txtRubicC.Text = "判断题";
			if(txtRubicD.Text.Trim()=="")
				txtRubicD.Text = "填空题";
			if(txtRubicE.Text.Trim()=="")
				txtRubicE.Text = "简答题";
			if(txtRubicF.Text.Trim()=="")
				txtRubicF.Text = "作文题";
			if(txtRubicG.Text.Trim()=="")
				txtRubicG.Text = "论述题";
			if(txtRubicH.Text.Trim()=="")
				txtRubicH.Text = "分析题";
			if(txtRubicI.Text.Trim()=="")
				txtRubicI.Text = "操作题";
			if(txtRubicJ.Text.Trim()=="")
				txtRubicJ.Text = "综合题";

			// The reader stays open until after the defaults are set; closing it here also
			// releases the connection.
			dr.Close();
			myCmd.Dispose();
			myConn.Close();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run here, before Load fires, or Page_Load and the click handler
		/// would never be attached.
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
		/// Checks run in order: permission first, then boxes A to J. The first failure writes its
		/// alert and nothing is saved. Names of only spaces count as empty because of Trim.
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql = "";
			
			if(strPower.Trim()!="Y")
				Response.Write("<script>alert('系统设置权限未开放！')</script>");
			else if(txtRubicA.Text.Trim()=="")
				Response.Write("<script>alert('请输入单选题命名！')</script>");
			else if(txtRubicB.Text.Trim()=="")
				Response.Write("<script>alert('请输入多选题命名！')</script>");
			else if(txtRubicC.Text.Trim()=="")
				Response.Write("<script>alert('请输入判断题命名！')</script>");
			else if(txtRubicD.Text.Trim()=="")
				Response.Write("<script>alert('请输入填空题命名！')</script>");
			else if(txtRubicE.Text.Trim()=="")
				Response.Write("<script>alert('请输入简答题命名！')</script>");
			else if(txtRubicF.Text.Trim()=="")
				Response.Write("<script>alert('请输入作文题命名！')</script>");
			else if(txtRubicG.Text.Trim()=="")
				Response.Write("<script>alert('请输入论述题命名！')</script>");
			else if(txtRubicH.Text.Trim()=="")
				Response.Write("<script>alert('请输入分析题命名！')</script>");
			else if(txtRubicI.Text.Trim()=="")
				Response.Write("<script>alert('请输入操作题命名！')</script>");
			else if(txtRubicJ.Text.Trim()=="")
				Response.Write("<script>alert('请输入综合题命名！')</script>");
			else
			{
				//***设置题型命名信息;
				strSql = "";
				// Deleting first keeps exactly one set of RubricType rows however often the user
				// saves.
				strSql = "delete from SysParmInfo where ParmMemo='RubricType';";   //先删除后添加;

				// Each name is trimmed and passed through objFun.CheckString before being quoted
				// into the statement. The letters A–J are what LoadInfo sorts by, tying each row
				// to its box.
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicA.Text.Trim()) + "','A','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicB.Text.Trim()) + "','B','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicC.Text.Trim()) + "','C','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicD.Text.Trim()) + "','D','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicE.Text.Trim()) + "','E','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicF.Text.Trim()) + "','F','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicG.Text.Trim()) + "','G','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicH.Text.Trim()) + "','H','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicI.Text.Trim()) + "','I','RubricType');";
				strSql = strSql + "insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtRubicJ.Text.Trim()) + "','J','RubricType');";
				// All eleven statements are sent as one string in a single ExecuteSql call.
				objFun.ExecuteSql(strSql);

				// Written once ExecuteSql returns; this code reads no result from it.
				Response.Write("<script>alert('题型命名操作成功！')</script>");
			}
		}
	}
}
