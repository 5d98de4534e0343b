/*
 * Code-behind for a user edit form. On load it reads the login cookies and checks the caller's
 * ManagUser right in UserPower. On the first request it fills the department and position lists,
 * then either loads the UserInfo row named by the ID query value or unlocks the user-code box for
 * a new entry. The order matters: LoadInfo selects items in DDLDept and DDLWorker, so LoadDeptInfo
 * and ShowWorker must fill those lists first. butCheck_Click looks up the typed code in UserInfo
 * and reports by script alert whether it is taken; the image button only shows an alert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace RalvoRa.ManagSys
{
	/// <summary>
	/// AddUserInfo 的摘要说明。
	/// </summary>
	public class AddUserInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Button butCheck;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.RadioButtonList RBLUserSex;
		protected System.Web.UI.WebControls.TextBox txtNewUserPwd;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLWorker;
		protected System.Web.UI.WebControls.DropDownList DDLFlag;
		protected System.Web.UI.WebControls.DropDownList DDLLevel;
		protected System.Web.UI.WebControls.Image ImageUser;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.TextBox txtUserCode;
		protected System.Web.UI.WebControls.Label labUserNameTip;
		protected System.Web.UI.WebControls.Label labUserSexTip;
		protected System.Web.UI.WebControls.Label labUserPwdTip;
		protected System.Web.UI.WebControls.Label labUserPweRTip;
		protected System.Web.UI.WebControls.TextBox txtRNewUserPwd;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.Label labWorkerTip;
		protected System.Web.UI.WebControls.Label labUserStatusTip;
		protected System.Web.UI.WebControls.Label labLevelTip;
		protected System.Web.UI.WebControls.Label labImgUserTip;
		protected System.Web.UI.WebControls.Label labTipA;
		protected System.Web.UI.WebControls.Label labTipB;
		protected System.Web.UI.WebControls.Label labTipC;
		protected System.Web.UI.HtmlControls.HtmlInputFile UpUserPhoto;
		protected System.Web.UI.WebControls.Label labHandCombTip;
		protected System.Web.UI.WebControls.TextBox txtHandComb;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtUserAge;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtUserGW;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtInputUnit;
		/// <summary>
		/// Cookie fields set in Page_Load from the request; each is null when the browser sent no
		/// such cookie, and only the user-code cookie is tested for that.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;	
		HttpCookie myUserStyle=null;
		HttpCookie myUserLevel = null;
		HttpCookie myUserDeptName = null;
		/// <summary>
		/// Shared helper used for queries, list loading, string checks and text conversion
		/// throughout the page.
		/// </summary>
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Record ID taken from the query; "0" means a new user, and any other value makes
		/// Page_Load call LoadInfo.
		/// </summary>
		string strID="0";
		/// <summary>
		/// ManagUser value read for the current user; only the exact string "Y" unlocks the page.
		/// </summary>
		string strPower="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode");
			// The HttpCookie created just above is replaced at once by the request's cookie, so
			// the field ends up null when that cookie is missing.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];
			// Without the user-code cookie, the script sends the top frame to Index.htm, and
			// Response.End stops the request, so nothing after this runs.
			if(myUserCode==null)
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Each value is URL-decoded in place, so later comparisons such as myUserLevel.Value
			// == "C" and the queries see plain text.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
			myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
			myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);
			// Convert.ToInt32 turns a missing ID into 0, giving "0" and the new-user path; a
			// non-numeric ID throws a FormatException here. Example: ?ID=15 gives strID "15".
			strID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			// Single quotes are doubled so the code can sit inside the quoted SQL literal, e.g.
			// O'Neil becomes O''Neil.
			string strSafeUserCode = myUserCode.Value == null ? "" : myUserCode.Value.Replace("'", "''");
			strPower = objFun.GetValues("select ManagUser from UserPower where UserCode='" + strSafeUserCode + "'", "ManagUser");
			
			// Any value other than "Y" only hides the button and writes an alert; all list loading
			// is in the else branch, so the lists stay empty.
			if(strPower!="Y")
			{
				ImgButDefault.Visible =false;
				Response.Write("<script>alert('用户管理权限未开放！')</script>");
			}
			else
			{
				// Reached only with the right granted; an empty user-code value is also sent back
				// to Index.htm.
				if(myUserCode==null || myUserCode.Value=="") 
				{
					Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
					Response.End();
				}
				else
				{
					// Lists and form values are filled only on the first request, so a postback
					// keeps the user's current selections instead of reloading them.
					if(!IsPostBack)
					{
						// CheckInfo must return exactly "Yes"; any other value only writes an
						// alert and leaves the form unfilled.
						string strTest=objFun.CheckInfo();
						if(strTest != "Yes")
						{
							Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");						
						}
						else
						{
							// The "C" level option is added only when the caller's own level
							// cookie is "C", so other callers never see it in the list.
							if(myUserLevel.Value=="C")
							{
								ListItem li3=new ListItem("管理员","C");
								DDLLevel.Items.Add(li3);
							}
							// Both lists must be filled before LoadInfo, which selects items in
							// them by value or by text.
							objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
							ShowWorker();
							if(strID!="0")
							{
								RBLUserSex.SelectedIndex=-1;
								LoadInfo();
							}
							else
							{
								// New users get an editable code box; LoadInfo disables it when an
								// existing record is shown.
								txtUserCode.Enabled=true;
							}
							//设置横向页面
							if (myUserStyle.Value == "Y")
							{
								// With the style cookie "Y", the button images come from the
								// BigImg folder, and each label text below is passed through
								// ConvertGBBig.
								ImgButDefault.ImageUrl = "../image/BigImg/button/butEnter.gif";
								ImgButClose.ImageUrl = "../image/BigImg/button/butClose.gif";
								butCheck.Text = objFun.ConvertGBBig(butCheck.Text);
								labTip.Text = objFun.ConvertGBBig(labTip.Text);
								labUserCodeTip.Text = objFun.ConvertGBBig(labUserCodeTip.Text);
								labUserNameTip.Text = objFun.ConvertGBBig(labUserNameTip.Text);
								labUserSexTip.Text = objFun.ConvertGBBig(labUserSexTip.Text);
								labUserPwdTip.Text = objFun.ConvertGBBig(labUserPwdTip.Text);
								labUserPweRTip.Text = objFun.ConvertGBBig(labUserPweRTip.Text);
								labDeptTip.Text = objFun.ConvertGBBig(labDeptTip.Text);
								labWorkerTip.Text = objFun.ConvertGBBig(labWorkerTip.Text);
								labUserStatusTip.Text = objFun.ConvertGBBig(labUserStatusTip.Text);
								labLevelTip.Text = objFun.ConvertGBBig(labLevelTip.Text);
								labImgUserTip.Text = objFun.ConvertGBBig(labImgUserTip.Text);
								labTipA.Text = objFun.ConvertGBBig(labTipA.Text);
								labTipB.Text = objFun.ConvertGBBig(labTipB.Text);
								labTipC.Text = objFun.ConvertGBBig(labTipC.Text);
								labHandCombTip.Text = objFun.ConvertGBBig(labHandCombTip.Text);
							}
						}
					}
				}		
			}
		}
		/// <summary>
		/// 通过ID获取用户信息
		/// </summary>
		private void LoadInfo()
		{
			// Reads the UserInfo row whose ID is strID and copies its columns into the form; if no
			// row matches, the controls stay as Page_Load left them.
			string connectionString="";
			connectionString=System.Configuration.ConfigurationSettings.AppSettings ["strConn"];
			SqlConnection objConn=new SqlConnection(connectionString);
			objConn.Open();
			string strSql="";
			strSql="select * from UserInfo where ID="+strID;            
			SqlCommand mySqlCommand = new SqlCommand(strSql,objConn);
			// CloseConnection ties the connection to the reader, so closing either one ends it.
			SqlDataReader objReader=mySqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if(objReader.Read())
			{
				txtUserCode.Enabled=false;
				txtUserCode.Text=(string)objReader["UserCode"].ToString();
				txtUserName.Text=(string)objReader["UserName"].ToString();
				RBLUserSex.SelectedIndex=-1;
				// The stored sex text must match an item's text exactly: FindByText returns null
				// for no match, and setting Selected on null throws. DDLDept, DDLWorker and
				// DDLFlag below rely on the same precondition.
				RBLUserSex.Items.FindByText(objReader["UserSex"].ToString()).Selected=true;
				// SelectedIndex is cleared first so a DropDownList never ends up with two selected
				// items, which ASP.NET rejects at render time.
				DDLDept.SelectedIndex=-1;
				DDLDept.Items.FindByValue(objReader["DeptID"].ToString()).Selected=true;
				DDLWorker.SelectedIndex=-1;
				// Worker is matched by item text (ParmName), not by the SysParmInfo ID bound as
				// the value.
				DDLWorker.Items.FindByText(objReader["Worker"].ToString()).Selected=true;
				DDLFlag.SelectedIndex=-1;
				DDLFlag.Items.FindByValue(objReader["Flag"].ToString()).Selected=true;
				DDLLevel.SelectedIndex=-1;
				// The level is the one lookup guarded against a missing item, e.g. a stored "C"
				// when that option was not added for this caller.
				ListItem liLevel=DDLLevel.Items.FindByValue(objReader["UserLevel"].ToString());
				if(liLevel!=null)
				{
					liLevel.Selected=true;
				}
				// A blank UserPhoto falls back to the default image; otherwise the stored name is
				// taken relative to ../publicFile/.
				if(objReader["UserPhoto"].ToString().Trim()=="")
				{
					ImageUser.ImageUrl="../publicFile/SysUserImg.gif";
				}
				else
				{
					ImageUser.ImageUrl="../publicFile/"+objReader["UserPhoto"].ToString();
				}
				txtHandComb.Text=objReader["HandCombNO"].ToString();
				txtUserAge.Text=objReader["UserAge"].ToString();
				txtUserGW.Text=objReader["UserGW"].ToString();
				// A DBNull InputUnit gives "" and leaves the box empty; otherwise the value is
				// shown as a short date.
				if (objReader["InputUnit"].ToString()!="")
				{
					txtInputUnit.Text=Convert.ToDateTime(objReader["InputUnit"]).ToShortDateString();
				}
			}
			objConn.Close();
			objConn.Dispose();
		}
		/// <summary>
		/// 获取所属职务
		/// </summary>
		private void ShowWorker()
		{
			// Binds DDLWorker to SysParmInfo rows whose ParmMemo is 'Worker', in ID order, with
			// ParmName as text and ID as value.
			string connectionString="";
			connectionString=System.Configuration.ConfigurationSettings.AppSettings ["strConn"];
			SqlConnection objConn=new SqlConnection(connectionString);
			SqlDataAdapter myCom=new SqlDataAdapter("select * from SysParmInfo where ParmMemo='Worker' order by ID",objConn);
			DataSet objSet=new DataSet();
			// Fill opens and closes the connection itself when it finds it closed, so no Open call
			// is needed.
			myCom.Fill(objSet,"WorkerInfo");
			DDLWorker.DataSource=objSet.Tables["WorkerInfo"].DefaultView;
			DDLWorker.DataTextField="ParmName";
			DDLWorker.DataValueField="ID";
			DDLWorker.DataBind();
			objConn.Dispose();
			// The placeholder with value 0 is added after DataBind, because binding clears the
			// items. It lands at the end of the list and is selected as the default until LoadInfo
			// picks another item.
			ListItem li=new ListItem("--请选择--","0");
			DDLWorker.Items.Add(li);
			DDLWorker.Items.FindByValue("0").Selected = true;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load and both button handlers before base.OnInit raises
		/// Init.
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
			this.butCheck.Click += new System.EventHandler(this.butCheck_Click);
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// 检查用户名是否已经存在
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butCheck_Click(object sender, System.EventArgs e)
		{
			// An empty result means no UserInfo row has this code.
			string strRandNumber = objFun.GetValues("select UserCode from UserInfo where UserCode='"+objFun.CheckString(txtUserCode.Text)+"'", "UserCode");
			// The code is JavaScript-string-encoded before being placed in the alert script, so
			// quotes in it stay inside the string literal.
			string strShowCode = HttpUtility.JavaScriptStringEncode(txtUserCode.Text.Trim());
			if(strRandNumber.Trim()=="")
			{
				Response.Write("<script>alert('此"+strShowCode+"准考证号不存在，可以注册！')</script>");
			}
			else
			{
				Response.Write("<script>alert('此"+strShowCode+"准考证号已经存在，无法注册！')</script>");
			}
		}

		/// <summary>
		/// Writes only an alert; no form value is read or stored.
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000！联系电话：13800000000！')</script>");
		}
	}
}
