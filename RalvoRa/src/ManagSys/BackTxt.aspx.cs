/*
 * Writes each SysLogInfo row, highest id first, to PublicFile\SysLogRec.txt in GB2312 encoding.
 * Each row becomes three labelled lines followed by a dashed separator. The file is deleted and
 * rebuilt on every load, and a link then fetches it through FrmDownLoad.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
namespace RalvoRa.ManagSys
{
	/// <summary>
	/// BackTxt 的摘要说明。
	/// </summary>
	public class BackTxt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			HttpCookie myUserCode=null;
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			string strSubject=Request.QueryString["SubjectID"];
			string strDeptID=Request.QueryString["DeptID"];
			// Server.MapPath("../") is the parent of this page's folder, so the file lands in
			// PublicFile there under the name the link passes.
			string StrPath=Server.MapPath("../")+"\\PublicFile\\SysLogRec.txt";	
			// The delete is needed because the writer opens in append mode; otherwise each run
			// would add to the previous file.
			if (File.Exists(StrPath))
			{
				File.Delete(StrPath);
			}
			StreamWriter sw = new StreamWriter(StrPath,true,System.Text.Encoding.GetEncoding("GB2312"));
			
			string strSql="select LogDisp,EditUser,EditDate  from SysLogInfo order by id desc";
			string connectionString="";
			connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(connectionString);
			objConn.Open();
			SqlCommand objSqlCommand=new SqlCommand(strSql,objConn);
			// CloseConnection ties the connection to the reader's lifetime.
			SqlDataReader objSqlDataReader=objSqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(objSqlDataReader.Read())
			{		
				// Each record becomes four lines: description, operator, time and a dashed
				// separator, in that order.
				sw.WriteLine("日志描述：" + objSqlDataReader["LogDisp"].ToString().Trim());
				sw.WriteLine("操作人员：" + objSqlDataReader["EditUser"].ToString().Trim());
				sw.WriteLine("操作时间：" + objSqlDataReader["EditDate"].ToString().Trim());
				sw.WriteLine("-----------------------------------------------");

			}
			objSqlDataReader.Close();
			objSqlCommand.Dispose();
			objConn.Close();
			objConn.Dispose();
			// Flushing and closing before the link is set makes sure the whole file is on disk
			// when the page is returned.
			sw.Flush();  
			sw.Close(); 
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=SysLogRec.txt' target='_blank'><FONT color='red' size='3'>系统操作记录备份.txt</FONT></A>";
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
