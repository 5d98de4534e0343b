/*
 * Lets a partner site create ("Y"), edit ("E") or delete ("D") a user, chosen by the IsNew
 * parameter. Each required parameter is checked in turn, and the first empty one writes a short
 * plain-text error. ValiCode must match the same 10-character MD5 code as the single sign-on
 * login. The password is stored as the first 20 characters of its MD5 hex. Any other IsNew value
 * changes nothing but still writes the window.close script.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace RalvoRa
{
	/// <summary>
	/// FrmRegOther 的摘要说明。
	/// </summary>
	public class FrmRegOther : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				PublicFun ObjFun=new PublicFun();

				if(!IsPostBack)
				{
					// Code, name and password have single quotes removed, while department and
					// worker have them doubled for the SQL below.
					string strUserCode=Request["UserCode"].ToString().Trim().Replace("'","");
					string strUserName=Request["UserName"].ToString().Trim().Replace("'","");
					string strUserPwd=Request["UserPwd"].ToString().Trim().Replace("'","");
					string strUserSex=Request["UserSex"].ToString();
					string strUserDeptID=Request["UserDeptID"].ToString().Replace("'", "''");
					string strUserWorker=Request["UserWorker"].ToString().Replace("'", "''");
					string strIsNew=Request["IsNew"].ToString();

					string strValue="";
					string strSql="";

					//用户编号
                    if (strUserCode.Trim() == "")
                    {
                        Response.Write("UserCode is Error");
                        return;
                    }
                    //校验码：用户编号加上与对方网站共有的密钥(OtherLoginKey)的密文，与FrmOtherLogin相同
                    string strOtherKey = Convert.ToString(System.Configuration.ConfigurationSettings.AppSettings["OtherLoginKey"]);
                    // The hash uses the raw UserCode parameter before trimming, so the partner
                    // must hash exactly the value it sends.
                    string strValiUser = FormsAuthentication.HashPasswordForStoringInConfigFile(Request["UserCode"].ToString() + strOtherKey, "MD5").Trim();
                    // An empty OtherLoginKey rejects every request. The code is digest characters
                    // 0–4 plus 15–19.
                    if (strOtherKey == "" || Convert.ToString(Request["ValiCode"]) != strValiUser.Substring(0, 5) + strValiUser.Substring(15, 5))
                    {
                        Response.Write("ValiCode is Error");
                        return;
                    }
                    //用户姓名
                    if (strUserName.Trim() == "")
                    {
                        Response.Write("UserName is Error");
                        return;
                    }
                    //用户密码
                    if (strUserPwd.Trim() == "")
                    {
                        Response.Write("UserPwd is Error");
                        return;
                    }
                    //用户性别
                    if (strUserSex.Trim() == "")
                    {
                        Response.Write("UserSex is Error");
                        return;
                    }

                    // Any value other than 男 is stored as 女.
                    if (strUserSex.Trim()!="男")
                        strUserSex="女";

					//用户部门
					if(strUserDeptID.Trim()=="")
					{
						Response.Write("UserDeptID is Error");
						return ;
					}
					//用户职位
					if(strUserWorker.Trim()=="")
					{
						Response.Write("UserWorker is Error");
						return ;
					}

                    strUserPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(strUserPwd, "MD5").Trim();
                    // An MD5 hex digest is 32 characters, so the stored password is always cut to
                    // its first 20.
                    if (strUserPwd.Length > 20) strUserPwd = strUserPwd.Substring(0, 20);


					string strLoginDate="";
					string strLoginIP="";
					string strUserLevel="A";
					string strLoginLog="A";
					string strSysManager="N";

					if (strIsNew=="Y")
					{
						strValue=ObjFun.GetValues("select UserCode from UserInfo where UserCode='"+ strUserCode +"'","UserCode");
						// Refuses to insert a UserCode that already exists and returns "Have
						// UserCode" with the code.
						if(strValue.Trim()!="")
						{
							Response.Write("Have UserCode "+strUserCode);
							return;
						}

						strSql="Insert into UserInfo(UserCode,UserName,UserSex,UserPwd,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO,UserMember,UserFen) values('";
                        // Values are matched to columns by position. UserPhoto gets strLoginIP's
                        // empty string, UserLevel gets strLoginLog "A", SysManager "N", Flag gets
                        // strUserLevel "A", StyleInfo "N", UserMember 1 and UserFen 20.
                        strSql += strUserCode + "','" + strUserName + "','" + strUserSex + "','" + strUserPwd + "','" + strUserDeptID + "','" + strUserWorker + "','" + strLoginIP + "','" + strLoginLog + "','" + strSysManager + "','" + strUserLevel + "','N','','1','20')";
                        // The UserPower row is added in the same batch as the UserInfo insert.
                        strSql+=";insert into UserPower(UserCode) values('"+ strUserCode +"')";

						ObjFun.ExecuteSql(strSql);
                        ObjFun.AddUserPaper(strUserCode.Trim());
                        ObjFun.AddUserWorkPaper(strUserCode.Trim());
					}
					else if(strIsNew=="E")
					{
						// No existence check is made here. An unknown UserCode matches no row and
						// changes nothing.
						strSql="update UserInfo set UserName='"+strUserName+"',UserSex='"+ strUserSex +"',UserPwd='"+ strUserPwd +"',DeptID='"+  strUserDeptID +"',Worker='"+  strUserWorker +"'";
						strSql+=" where UserCode='"+ strUserCode +"'";
						ObjFun.ExecuteSql(strSql);
					}
					else if(strIsNew=="D")
					{
						// Removes the user from both UserInfo and UserPower in one batch.
						strSql="delete UserInfo  where UserCode='"+  strUserCode +"';delete UserPower where  UserCode='"+  strUserCode +"'";
						ObjFun.ExecuteSql(strSql);
					}

					Response.Write("<script>window.close();</script>");
				}


			}
			catch
			{
				// Any exception, including a missing request parameter whose ToString fails,
				// returns this single generic message.
				Response.Write("Register UserInfo is Error");
			}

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
