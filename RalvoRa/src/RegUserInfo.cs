/*
 * Registers a new user account from a form. On the first request the page fills the department
 * list and the job-title list, each with a placeholder item whose value is "0". On a click of
 * ImgButDefault it checks the fields one by one, writing a script alert and stopping at the first
 * failure. It then rejects a user code that already exists, hashes the password and reads the
 * IsRegUserCheck parameter to choose the account flag. It inserts the UserInfo and UserPower rows
 * together, and only immediately active accounts get papers assigned before the window is closed.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa
{	
	public class RegUserInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.TextBox txtUserCode;
		protected System.Web.UI.WebControls.Label labUserNameTip;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label labUserSexTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLUserSex;
		protected System.Web.UI.WebControls.Label labUserPwdTip;
		protected System.Web.UI.WebControls.TextBox txtNewUserPwd;
		protected System.Web.UI.WebControls.Label labUserPweRTip;
		protected System.Web.UI.WebControls.TextBox txtRNewUserPwd;
		protected System.Web.UI.WebControls.Label labHandCombTip;
		protected System.Web.UI.WebControls.TextBox txtHandComb;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.Label labWorkerTip;
		protected System.Web.UI.WebControls.DropDownList DDLWorker;
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtInputUnit;
	
		/// <summary>
		/// Shared helper for the check, the department list, single-value lookups and SQL
		/// execution.
		/// </summary>
		private PublicFun objFun=new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists are filled only on the first request. On a postback the controls keep
			// their items from view state.
			if(!IsPostBack)
			{   
				//授权提示
				if (objFun.CheckInfo() != "Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					// Returning here leaves both dropdowns empty, so the form cannot pass its
					// department and job checks.
					return;
				}
				objFun.LoadDeptInfo(DDLDept,"0","admin","C");
				// The selection is cleared before the placeholder is inserted at index 0. Its
				// value "0" is what the click handler treats as "no department chosen".
				DDLDept.SelectedIndex =-1;
				ListItem objListItem=new ListItem("--请选择--","0");
				DDLDept.Items.Insert(0,objListItem);
				ShowWorker();
			}

		}

        /// <summary>
        /// Binds the job list from SysParmInfo rows marked 'Worker', showing ParmName with the row
        /// ID as value. Unlike the department list, the placeholder is appended at the end and then
        /// selected by its value "0".
        /// </summary>
        private void ShowWorker()
        {
            string sConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConnection = new SqlConnection(sConn);
            SqlDataAdapter objClassCmd = new SqlDataAdapter("select * from SysParmInfo where ParmMemo='Worker' order by ID", objConnection);
            DataSet dsClassInfo = new DataSet();
            // Fill opens and closes the connection by itself, so only the Dispose below is needed.
            objClassCmd.Fill(dsClassInfo, "WorkerInfo");

            DDLWorker.DataSource = dsClassInfo.Tables["WorkerInfo"].DefaultView;
            DDLWorker.DataTextField = "ParmName";
            DDLWorker.DataValueField = "ID";
            DDLWorker.DataBind();
            objConnection.Dispose();

            ListItem objListItem = new ListItem("--请选择--", "0");
            DDLWorker.Items.Add(objListItem);
            // Selecting by value "0" makes the placeholder the default, which the job check in
            // ImgButDefault_Click rejects.
            DDLWorker.Items.FindByValue("0").Selected = true;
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
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Checks run in the order user code, name, password, password match, entry date, sex,
		/// department and job, so the user sees one alert at a time.
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strNo="";
			if(txtUserCode.Text.Trim()=="")
			{   
				Response.Write("<script>alert('准考证号不可以为空！')</script>");
				return;
			}
			if(txtUserName.Text.Trim()=="")
			{   
				Response.Write("<script>alert('姓名不可以为空！')</script>");
				return;
			}
			if(txtNewUserPwd.Text.Trim()=="")
			{   
				Response.Write("<script>alert('密码不可以为空！')</script>");
				return;
			}		

			if(txtNewUserPwd.Text.Trim()!=txtRNewUserPwd.Text.Trim())
			{   
				Response.Write("<script>alert('两次密码不一致！')</script>");
				return;
			}

			if(txtInputUnit.Text.Trim()=="")
			{   
				Response.Write("<script>alert('入职时间不可以为空！')</script>");
				return;
			}
		
			if(RBLUserSex.SelectedIndex==-1)
			{   
				Response.Write("<script>alert('请选择用户性别！')</script>");
				return;
			}
			if(DDLDept.SelectedIndex<=-1)
			{   
				Response.Write("<script>alert('请选择用户所属部门！')</script>");
				return;
			}
			if(DDLWorker.SelectedItem.Value=="0")
			{   
				Response.Write("<script>alert('请选择用户的职务！')</script>");
				return;
			}

			if(DDLDept.SelectedItem.Value=="0")
			{   
				Response.Write("<script>alert('请选择所属部门信息！')</script>");
				return;
			}
			//判断准考证号是否存在
			strNo=objFun.GetValues("select UserCode from UserInfo where UserCode='"+txtUserCode.Text.Trim().Replace("'","")+"'","UserCode");
			if(strNo.Trim()!="")
			{   
				Response.Write("<script>alert('此"+HttpUtility.JavaScriptStringEncode(txtUserCode.Text.Trim())+"准考证号已经存在，无法注册！')</script>");
				return;
			}
			
			//转换
			string strUserCode=txtUserCode.Text.Trim().Replace("'","");
			string strUserName=txtUserName.Text.Trim().Replace("'","");		
			string strNewPwd="";
			string strSql="";
			if(txtNewUserPwd.Text.Trim()!="")
				strNewPwd=txtNewUserPwd.Text.Trim().Replace("'","");
			else
				strNewPwd=strUserCode;
									
			// The MD5 hex digest has 32 characters. Only the first 20 are kept for the stored
			// UserPwd.
			strNewPwd=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(strNewPwd,"MD5").Trim();
			if(strNewPwd.Length>20)
			{
				strNewPwd=strNewPwd.Substring(0,20);
			}
             
			// Sex and job are stored as the display text of the chosen items, while the department
			// is stored as the item value (its ID).
			string strSex=RBLUserSex.SelectedItem.Text.Trim().Replace("'","''");
			string strDept=DDLDept.SelectedItem.Value.Replace("'","''");
			string strWorker=DDLWorker.SelectedItem.Text.Replace("'","''");	
			string strTemp="";   
			string strRegFlag="";
			string strRetInfo="";
			// Every self-registered user gets UserLevel 'A' and SysManager 'N'.
			string strAdmin="A";
			string strIsSysManager="N";

			// A blank or "Y" parameter makes the account wait for approval (flag B). Any other
			// value, such as "N", makes it active at once (flag A).
			string strRegCheck=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsRegUserCheck'","ParmValue").Trim();
			if(strRegCheck.Trim()=="" || strRegCheck.Trim()=="Y")
			{
				strRegFlag="B";
				strRetInfo="注册用户操作成功,等待管理员的审核！";
			}
			else
			{
				strRegFlag="A";
				strRetInfo="注册用户操作成功,请登录！";
			}
			// The column list must stay in step with the value order below. UserPhoto receives the
			// empty strTemp and StyleInfo the fixed 'N'.
			strSql="Insert into UserInfo(InputUnit,UserCode,UserName,UserSex,UserPwd,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO) values(";
			strSql=strSql+"'"+txtInputUnit.Text.Trim().Replace("'","''")+"','"+strUserCode+"','"+strUserName+"','"+strSex+"','";
			strSql=strSql+strNewPwd+"','"+strDept+"','"+strWorker+"','"+strTemp+"','";
			strSql=strSql+strAdmin+"','"+strIsSysManager+"','"+strRegFlag+"','N','"+objFun.CheckString(txtHandComb.Text)+"')";

			// The UserPower row is appended as a second statement after ';', so both inserts go
			// through a single ExecuteSql call.
			strSql=strSql+";insert into UserPower(UserCode) values('"+strUserCode+"')";

			objFun.ExecuteSql(strSql);

			// Only accounts active at once (flag A) get their papers assigned now.
			if(strRegFlag=="A")
			{
				objFun.AddUserPaper(strUserCode);
				objFun.AddUserWorkPaper(strUserCode);
			}
			
			// The success text depends on the approval mode chosen above, and the window closes
			// after the alert.
			Response.Write("<script>alert('"+strRetInfo+"')</script>");
			Response.Write("<script>window.close();</script>");

		}
	}
}
