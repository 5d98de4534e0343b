/*
 * Lets a logged-in user view and edit their own row in UserInfo. Page_Load reads the identity
 * cookies on every request and, if the user code cookie is empty, sends the browser back to
 * Index.htm. On the first load it fills the form from the database, relabels the controls when the
 * style cookie is "Y", and disables the profile fields when the IsStuEdit parameter is "N".
 * ImgButEdit_Click validates the input, checks the old password when a new one is given, and then
 * sends one SQL batch. That batch updates the row and adds a UserPower row if there is none.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Security;

namespace RalvoRa.Persion
{
	public class EditPersionInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.Label labUserNameTip;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label labUserSexTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLUserSex;
		protected System.Web.UI.WebControls.Label labUserPwdTip;
		protected System.Web.UI.WebControls.Label labUserRPwdTip;
		protected System.Web.UI.WebControls.Label labLangueTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLLanuge;
		protected System.Web.UI.WebControls.Image ImageEditUserInfo;
		protected System.Web.UI.WebControls.Label labUserCode;
		protected System.Web.UI.WebControls.TextBox txtUserPwd;
		protected System.Web.UI.WebControls.Label labRUserPwdTip;
		protected System.Web.UI.WebControls.TextBox txtRUserPwd;
		protected System.Web.UI.WebControls.Label labEditTip;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labHandCombTip;
		protected System.Web.UI.WebControls.TextBox txtHandComb;

		protected System.Web.UI.WebControls.Label labUserOldPwd;
		protected System.Web.UI.WebControls.TextBox txtUserOldPwd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtUserAge;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtUserGW;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtInputUnit;
		/// <summary>
		/// Page_Load reassigns these fields on every request. ImgButEdit_Click reads myUserCode and
		/// myUserStyle, which works because ASP.NET raises Load before postback events.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();   
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is replaced at once by the request's cookie, so a cookie the
			// browser did not send leaves the field null.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// Response.End stops the request here, so neither the form setup below nor any click
			// handler runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{	
				// The decoded text is written back into the cookie objects, so later checks such
				// as myUserStyle.Value=="Y" compare plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					#region 初始化信息
					string connstr="";
					//姓名、性别、语言取库中当前值(Cookie为登录时的值，修改后不变)
					string strUserName=Server.UrlDecode(myUserName.Value),strUserSex=Server.UrlDecode(myUserSex.Value),strStyleInfo=Server.UrlDecode(myUserStyle.Value);
					connstr=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection objConn=new SqlConnection(connstr);
					SqlCommand objCmd=new SqlCommand("select * from UserInfo where UserCode=@UserCode" ,objConn);
					objCmd.Parameters.AddWithValue("@UserCode", myUserCode.Value);
					objConn.Open();
					SqlDataReader objRead=objCmd.ExecuteReader(CommandBehavior.Default);
					if(objRead.Read())
					{
						txtHandComb.Text=objRead["HandCombNO"].ToString();
						strUserName=objRead["UserName"].ToString();
						strUserSex=objRead["UserSex"].ToString();
						strStyleInfo=objRead["StyleInfo"].ToString();
						txtUserAge.Text = objRead["UserAge"].ToString();
						txtUserGW.Text = objRead["UserGW"].ToString();
						// An empty column, including DBNull, whose ToString is empty, leaves the
						// box blank. Otherwise the value is shown as a short date in the server
						// culture.
						if ( objRead["InputUnit"].ToString() != "" )
							txtInputUnit.Text = Convert.ToDateTime(objRead["InputUnit"]).ToShortDateString();
					}
					// The reader is closed before its connection, and the connection is disposed
					// here because no using block wraps it.
					objRead.Close();
					objCmd.Dispose();
					objConn.Close();
					objConn.Dispose();
					#endregion
					//设置简繁体界面
					if(myUserStyle.Value=="Y")
					{
						// These labels are passed through ConvertGBBig only when the style cookie
						// is "Y"; otherwise the markup text stays.
						labUserCodeTip.Text=objFun.ConvertGBBig("准考证号");
						labUserNameTip.Text=objFun.ConvertGBBig("用户姓名");
						labUserSexTip.Text=objFun.ConvertGBBig("用户性别");

						labUserPwdTip.Text=objFun.ConvertGBBig("更改密码");
						labUserOldPwd.Text=objFun.ConvertGBBig("原始密码");
						labRUserPwdTip.Text=objFun.ConvertGBBig("确认密码");
						labLangueTip.Text=objFun.ConvertGBBig("语言选择");
						labHandCombTip.Text=objFun.ConvertGBBig("手机号码");

						// The language list is rebuilt with the same values "N" and "Y", so
						// selecting by stored StyleInfo below still finds an item.
						RBLLanuge.Items.Clear();
						System.Web.UI.WebControls.ListItem li1=new System.Web.UI.WebControls.ListItem(objFun.ConvertGBBig("简体语言"),"N");
						RBLLanuge.Items.Add(li1);
						System.Web.UI.WebControls.ListItem li2=new System.Web.UI.WebControls.ListItem(objFun.ConvertGBBig("繁体语言"),"Y");
						RBLLanuge.Items.Add(li2);
						ImageEditUserInfo.ImageUrl="../image/BigImg/Head/EditUserInfoB.gif";
						labEditTip.Text=objFun.ConvertGBBig(labEditTip.Text);
						labTip.Text=objFun.ConvertGBBig(labTip.Text);
					}
					labUserCode.Text=Server.UrlDecode(myUserCode.Value);
					txtUserName.Text=strUserName;
					// SelectedIndex is cleared first so that only the matched item ends up
					// selected. The stored value must equal an item value, because FindByValue
					// returns null when nothing matches.
					RBLUserSex.SelectedIndex=-1;
					RBLUserSex.Items.FindByValue(strUserSex).Selected=true;
					RBLLanuge.SelectedIndex=-1;
					RBLLanuge.Items.FindByValue(strStyleInfo).Selected =true;

					//系统参数不允许学员修改时禁用编辑
					string isStuEdit =  objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsStuEdit'","ParmValue").Trim();
					// Only an exact "N" disables the fields. The password boxes stay enabled, so a
					// password can still be changed.
					if ( isStuEdit.Trim() == "N")
					{
						txtUserName.Enabled = false;
						RBLUserSex.Enabled = false;
						RBLLanuge.Enabled = false;
						txtHandComb.Enabled = false;
						txtUserAge.Enabled = false;
						txtUserGW.Enabled = false;
						txtInputUnit.Enabled = false;
					}

				}	
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and click handlers before base.OnInit, so they are
		/// in place when the page raises those events.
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
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Validation runs as a chain. An empty name shows one alert, and a new password that
		/// differs from its confirmation shows another. Only when both checks pass is anything
		/// saved.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string RealName="";
			string pwd="";
			// Quotes are doubled because userCode is put directly into each SQL string below.
			string userCode=myUserCode.Value.Replace("'","''");
			//检测输入合法性
			if(txtUserName.Text.Trim()=="")
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('" + objFun.ConvertGBBig("请输入用户姓名")  + "！')</script>");
				else
					Response.Write("<script>alert('请输入用户姓名！')</script>");
			else
				if(txtUserPwd.Text.Trim()!="" && txtUserPwd.Text.Trim()!=txtRUserPwd.Text.Trim())
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('" + objFun.ConvertGBBig("两次密码输入不一致")  + "！')</script>");
				else
					Response.Write("<script>alert('两次密码输入不一致！')</script>");
				else
				{
					// The name and password have quotes removed rather than doubled, so a name
					// like O'Neil is saved as ONeil.
					RealName=txtUserName.Text.Trim().Replace("'","");
					pwd=txtUserPwd.Text.Trim().Replace("'","");

					if(pwd.Trim()!="")
					{
						// Both passwords are hashed as MD5 hex, which is 32 characters, and cut to
						// their first 20 characters, since that prefix is the stored form of
						// UserPwd.
						string oldkey = FormsAuthentication.HashPasswordForStoringInConfigFile(txtUserOldPwd.Text.Trim().Replace("'",""), "MD5").Trim();
						pwd=FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"MD5").Trim();
						if ( pwd.Length > 20 )
							pwd = pwd.Substring(0,20);
						if ( oldkey.Length > 20 )
							oldkey = oldkey.Substring(0,20);
						// An empty result from GetValues means no row has this code and hash. The
						// return then leaves the row unchanged.
						if ( objFun.GetValues("select UserCode from UserInfo where UserPwd='" + oldkey + "' and UserCode='" + userCode + "'","UserCode")=="")
						{
							Response.Write("<script>alert('原始密码输入不正确！')</script>");
							return;
						}
					}
					// Every profile column is rewritten, even when its control was disabled on
					// load. UserSex receives the item's Text while StyleInfo receives its Value.
					string updSql="update UserInfo set InputUnit='"+ txtInputUnit.Text.Replace("'","''") + "',UserAge='" + txtUserAge.Text.Trim().Replace("'","''") + "',UserGW='" + objFun.CheckString(txtUserGW.Text) + "',UserName='" + RealName + "',UserSex='" + RBLUserSex.SelectedItem.Text.Replace("'","''") + "',StyleInfo='" + RBLLanuge.SelectedItem.Value.Replace("'","''") +  "',HandCombNO='" + objFun.CheckString(txtHandComb.Text)  + "'"; 
					// UserPwd is changed only when a new password was entered; otherwise the old
					// hash stays.
					if(pwd.Trim()!="") updSql=updSql + ",UserPwd='" + pwd  + "'";
					updSql=updSql  + " where UserCode='" + userCode + "'";
                    // The insert is added to the same batch, so one ExecuteSql call runs both
                    // statements.
                    if ( objFun.GetValues("select UserCode from UserPower where UserCode='" + userCode + "'","UserCode") == "" )
                        updSql = updSql + ";insert into UserPower(UserCode) values('" + userCode + "')";
					objFun.ExecuteSql(updSql);
					// The cookies are not changed here, which is why Page_Load reads the name, sex
					// and language from the database.
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('" + objFun.ConvertGBBig("修改个人信息操作成功") + "！')</script>");
					else
						Response.Write("<script>alert('修改个人信息操作成功！')</script>");
				}
		}
	}

}
