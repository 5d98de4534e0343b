/*
 * Runs the login form: when the image button is clicked, it cleans and hashes the entered
 * credentials. For users whose SysManager value is not "Y", it first applies the IP-range and
 * time-window rules from the Restrict table. It then looks up the user together with their
 * department and member level, logs the attempt, stores profile cookies plus a signature, and
 * sends back script that opens the main page. Every rejection calls Response.End, so no later step
 * runs for that request.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa
{
	/// <summary>
	/// FrmLogin 的摘要说明。
	/// </summary>
	public class FrmLogin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserPwd;
		protected System.Web.UI.WebControls.ImageButton ImgButLog;
		protected System.Web.UI.WebControls.TextBox txtUserCode;

		//声明公共变量
		private PublicFun ObjFun=new PublicFun();
		private string strUserName="";//保存真是的姓名
		private string strUserCode="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.ImgButLog.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButLog_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButLog_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检测是否ＩＰ地址限制
			string strIp=Convert.ToString(Request.ServerVariables["Remote_Addr"]); 

			string strUserPwd="";
			string strSql="";
			string strConn="";
			// Single quotes are stripped from the code and password before either value reaches
			// the SysManager lookup or the parameterized query.
			strUserCode=txtUserCode.Text.Trim().Replace("'","");
			strUserPwd=txtUserPwd.Text.Trim().Replace("'","");
			// The MD5 hex digest is 32 characters, so the cut below always keeps its first 20, and
			// UserPwd is compared against that 20-character value.
			strUserPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(strUserPwd, "MD5").Trim();
			if(strUserPwd.Length>20)
				strUserPwd=strUserPwd.Substring(0,20);
			// A user whose SysManager is "Y" skips both the IP and time checks; the same lookup is
			// run again before the time check.
			if(ObjFun.GetValues("select SysManager from UserInfo where UserCode='"+ObjFun.CheckString(strUserCode)+"'","SysManager")!="Y" && CheckIP()==false)
			{
				Response.Write("<script language='javascript'>");
				Response.Write("alert('您的IP被拒绝访问,系统管理员设置了访问此系统的IP范围！');");
				Response.Write("</script>"); 
				Response.End();
			}

			if(ObjFun.GetValues("select SysManager from UserInfo where UserCode='"+ObjFun.CheckString(strUserCode)+"'","SysManager")!="Y" && CheckTime()==false)
			{
				Response.Write("<script language='javascript'>");
				Response.Write("alert('此时间段系统管理员已设置拒绝访问！');");
				Response.Write("</script>"); 
				Response.End();
			}
			 

			SqlConnection objConn;
			SqlCommand objCommandsql;
			SqlDataReader objrs;
			string strPageLoan="";//网页进入
			double numDate=0;//检查日期
			strSql="select c.RemoveValue,c.LevelRemove,a.UpdateTime,a.UserMember,a.UserCode,a.UserName,a.Flag,a.UserSex,a.Worker,a.UserLevel,b.DeptName,b.ID,a.StyleInfo from UserInfo a,DeptInfo b,MemberLevel c where c.ID=a.UserMember and a.UserCode=@UserCode and a.UserPwd=@UserPwd and a.DeptID=b.ID ";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			//打开数据库连接，连接字符串放在Web.Config文件的appSettings中
			objConn=new SqlConnection(strConn);
			objConn.Open();

			objCommandsql=new SqlCommand(strSql,objConn);
			objCommandsql.Parameters.AddWithValue("@UserCode",strUserCode);
			objCommandsql.Parameters.AddWithValue("@UserPwd",strUserPwd);
			// With CloseConnection, closing the reader also closes objConn, so the explicit Close
			// and Dispose at the end are a second release.
			objrs=objCommandsql.ExecuteReader(CommandBehavior.CloseConnection);
			if(objrs.Read())
			{
				//先保存姓名
				strUserName=Convert.ToString(objrs["UserName"]);
				strUserCode=Convert.ToString(objrs["UserCode"]);
				// Flag "B" logs a failed-login entry under the user's name and ends the response
				// before any cookie is written.
				if(Convert.ToString(objrs["Flag"]) =="B")
				{
					//写登陆日志
					ObjFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('["+strUserName.Replace("'","''")+"]用户登陆失败！','"+strUserName.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
					
					Response.Write("<script language='javascript'>");
					Response.Write("alert('此准用户已被禁止使用！');");
					Response.Write("</script>"); 
					Response.End();
				}
					
				else
				{
					//写登陆日志
					ObjFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('["+strUserName.Replace("'","''")+"]用户登陆成功！','"+strUserName.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

					Response.Cookies["ExamUserCode"].Value=Server.UrlEncode(Convert.ToString(objrs["UserCode"]));
					Response.Cookies["ExamUserName"].Value=Server.UrlEncode(Convert.ToString(objrs["UserName"]));
					Response.Cookies["ExamDeptName"].Value=Server.UrlEncode(Convert.ToString(objrs["DeptName"]));
					Response.Cookies["ExamDeptID"].Value=Server.UrlEncode(Convert.ToString(objrs["ID"]));
					Response.Cookies["ExamWorker"].Value=Server.UrlEncode(Convert.ToString(objrs["Worker"]));
					Response.Cookies["ExamUserSex"].Value=Server.UrlEncode(Convert.ToString(objrs["UserSex"]));
					Response.Cookies["ExamUserLevel"].Value=Server.UrlEncode(Convert.ToString(objrs["UserLevel"]));
					Response.Cookies["ExamUserStyleInfo"].Value=Server.UrlEncode(Convert.ToString(objrs["StyleInfo"]));
					// The signature is computed from the cookie collection set just above, so it
					// must stay after all the other cookie assignments.
					Response.Cookies["ExamUserSign"].Value=ObjFun.SignUser(Response.Cookies);

					strPageLoan="";
					// Both branches open FrmSysMain.htm; level "A" only adds the UserFen reset
					// below.
					if(objrs["UserLevel"].ToString()=="A")
					{
						strPageLoan="FrmSysMain.htm";
						if(objrs["LevelRemove"].ToString().Trim()=="C")
						{
							numDate=0;
				
							// An empty RemoveValue counts as 0 days, so any time after UpdateTime
							// triggers the reset. For example, with UpdateTime ten days ago and
							// RemoveValue 7, the current time is past UpdateTime plus 7 days and
							// UserFen becomes 0.
							if(objrs["RemoveValue"].ToString().Trim()=="")
								numDate=0;
							else
								numDate=Convert.ToDouble(objrs["RemoveValue"].ToString().Trim());
							if(System.DateTime.Now>Convert.ToDateTime(objrs["UpdateTime"]).AddDays(numDate))
								ObjFun.ExecuteSql("update UserInfo set UserFen=0 where UserCode='"+objrs["UserCode"].ToString().Replace("'","''")+"'");
						}

					}
					else
						strPageLoan="FrmSysMain.htm";
					
					// The registered block calls the client function OpenMainFrm with the chosen
					// page name once the page renders.
					this.Page.RegisterClientScriptBlock("LoingScript","<script>OpenMainFrm('"+strPageLoan+"')</script>");
				}
			}
			else
			{
				// No matching row means the code/password pair matched nothing; unlike the blocked
				// case, nothing is logged here.
				Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>");
				Response.Write(" alert('用户名称或密码错误！');");
				Response.Write("</SCRIPT>"); 
			}
			objrs.Close();
			objCommandsql.Dispose();
			objConn.Close();
			objConn.Dispose();

		}

		//检查IP地址
		private bool CheckIP()
		{
			bool blreturn=false;
			int numx=0;//统计次数
			string strConnMain;//数据库连接
			string strRestrictIPs="";//访问开始IP
			string strRestrictIPe="";//访问结束IP
			// The forwarded-for header is preferred, and REMOTE_ADDR is used when it is null or
			// empty.
			string strIPuser=Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
			if (strIPuser == null | strIPuser == "")
				strIPuser = Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);
			strConnMain=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConnMain);
			SqlDataAdapter myCommand = new SqlDataAdapter("select * from [Restrict] where Flag='A'", conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet, "Restrict");
			// Returns true on the first Flag "A" row whose StartSet–EndSet range PublicFun.CheckIP
			// accepts. numx counts the rows read, so an empty rule table lets every address
			// through.
			for (int i=0;i<myDataSet.Tables["Restrict"].Rows.Count;i++) 
			{ 
				numx++;
				strRestrictIPs=myDataSet.Tables["Restrict"].Rows[i]["StartSet"].ToString();   
				strRestrictIPe=myDataSet.Tables["Restrict"].Rows[i]["EndSet"].ToString();    
				if(ObjFun.CheckIP(strIPuser,strRestrictIPs,strRestrictIPe)==true)
				{
					blreturn=true;
					break;
				}
			}
			conn.Dispose();
			if(numx==0)//如果数据表为空的话
				blreturn=true;
			//释放资源
			myCommand.Dispose();
			myDataSet.Dispose();
			conn.Dispose();
			return blreturn;
		}

		//检查时间
		private bool CheckTime()
		{
			// Starts as allowed and stays so unless some Flag "B" row makes PublicFun.CheckTime
			// return false for the current time string; with no rows, access is always allowed.
			bool blreturn=true;
			string strConnMain;//数据库连接
			string adoRestrictTimes="";//禁止访问开始
			string adoRestrictTimee="";//禁止访问结束
			string MyTime=System.DateTime.Now.ToString();
			strConnMain=ConfigurationSettings.AppSettings["strConn"];  
			SqlConnection conn = new SqlConnection(strConnMain);
			SqlDataAdapter myCommand = new SqlDataAdapter("select * from [Restrict] where Flag='B'", conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet, "Restrict");
			for (int i=0;i<myDataSet.Tables["Restrict"].Rows.Count;i++) 
			{  
				adoRestrictTimes=myDataSet.Tables["Restrict"].Rows[i]["StartSet"].ToString();   
				adoRestrictTimee=myDataSet.Tables["Restrict"].Rows[i]["EndSet"].ToString();    
				if(ObjFun.CheckTime(MyTime,adoRestrictTimes,adoRestrictTimee)==false)
				{
					blreturn=false;
					break;
				}
			}
			//释放资源
			myCommand.Dispose();
			myDataSet.Dispose();
			conn.Dispose();
			return blreturn;
		}

	}
}
