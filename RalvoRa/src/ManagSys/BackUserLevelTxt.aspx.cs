/*
 * Writes users with their department and member level to PublicFile\UserLevelRec.txt in GB2312
 * encoding. Each user becomes eight labelled lines followed by a dashed separator. The DeptID
 * query value limits the export to one department; 0 or a missing value exports all. Rows are
 * ordered by user code, and the file is rebuilt on each load before a download link is shown.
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
	/// BackUserLevelTxt 的摘要说明。
	/// </summary>
	public class BackUserLevelTxt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			HttpCookie myUserCode=null;
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			// A missing DeptID converts to 0, which skips the department filter; a non-numeric
			// value or one above 32767 throws.
			int iDeptID=Convert.ToInt16(Request.QueryString["DeptID"]);
			string StrPath=Server.MapPath("../")+"\\PublicFile\\UserLevelRec.txt";	
			// The delete is needed because the writer opens in append mode; otherwise the old
			// file's records would stay in front.
			if (File.Exists(StrPath))
			{
				File.Delete(StrPath);
			}
			StreamWriter sw = new StreamWriter(StrPath,true,System.Text.Encoding.GetEncoding("GB2312"));
			
			// The where-clause joins drop users whose department or member level has no matching
			// row.
			string strSql="select c.LevelName,a.UserFen,a.UPdateTime,a.UserCode,a.UserName,a.UserSex,a.Worker,b.DeptName,a.HandCombNO from UserInfo a,DeptInfo b,MemberLevel c where  a.UserMember=c.ID and a.DeptID=b.ID ";
			if(iDeptID!=0)
			{
				// iDeptID is an integer, so the filter is plain digits; e.g. ?DeptID=2 adds " and
				// b.ID=2".
				strSql=strSql+" and b.ID="+iDeptID;
			}
			strSql=strSql+" order by a.UserCode";
			string connectionString="";
			connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(connectionString);
			objConn.Open();
			SqlCommand objSqlCommand=new SqlCommand(strSql,objConn);
			SqlDataReader objSqlDataReader=objSqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(objSqlDataReader.Read())
			{		
				// Each user becomes eight labelled lines: code, name, department, sex, phone,
				// level, points and top-up time.
				sw.WriteLine("准考证号：" + objSqlDataReader["UserCode"].ToString().Trim());
				sw.WriteLine("考生姓名：" + objSqlDataReader["UserName"].ToString().Trim());
				sw.WriteLine("所属部门：" + objSqlDataReader["DeptName"].ToString().Trim());
				sw.WriteLine("考生性别：" + objSqlDataReader["UserSex"].ToString().Trim());
				sw.WriteLine("手机号码：" + objSqlDataReader["HandCombNO"].ToString().Trim());
				sw.WriteLine("会员级别：" + objSqlDataReader["LevelName"].ToString().Trim());
				sw.WriteLine("会员积分：" + objSqlDataReader["UserFen"].ToString().Trim());
				sw.WriteLine("充值时间：" + objSqlDataReader["UPdateTime"].ToString().Trim());
				// The dashed line separates one user's block from the next.
				sw.WriteLine("-----------------------------------------------");
			}
			objSqlDataReader.Close();
			objSqlCommand.Dispose();
			objConn.Close();
			objConn.Dispose();
			// Flushing and closing before setting the link ensures the file is complete on disk.
			sw.Flush();  
			sw.Close(); 
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=UserLevelRec.txt' target='_blank'><FONT color='red' size='3'>会员名单信息备份.txt</FONT></A>";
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
