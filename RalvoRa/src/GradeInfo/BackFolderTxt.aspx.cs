/*
 * Exports the same archived grade query as the CSV page, but writes a plain-text file with one
 * labelled block per record, then shows a download link to it. All folders are included when
 * FolderID is "0"; otherwise the query filters on the FolderID parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// BackFolderTxt 的摘要说明。
	/// </summary>
	public class BackFolderTxt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			HttpCookie myUserCode=null;
			//解码
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);

			string FolderID=Request.QueryString["FolderID"];
			// The file name is fixed and shared by every request; deleting it first stops the
			// append-mode writer from adding to an earlier export.
			string filePath=Server.MapPath("../") + "\\PublicFile\\ExamFolderRec.txt";
			if (File.Exists(filePath))
				File.Delete(filePath); 
			StreamWriter sw = new StreamWriter(filePath,true,System.Text.Encoding.GetEncoding("GB2312"));
			
			string sqlstr="select UserCode,UserName,ExamName,SubjectName,GetCountFen,Flag=case Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常'  when 'Z' then '作弊中止' end  from GradeArchiveFile where ID<>0 ";
			// A null FolderID is not "0", so it still adds the filter, which is bound to an empty
			// string.
			if (FolderID!="0")
				sqlstr=sqlstr + " and FolderID=@FolderID";
			sqlstr = sqlstr + " order by GetCountFen desc,UserCode asc ";
			string strConnection=ConfigurationSettings.AppSettings["strConn"];    
			SqlConnection conn = new SqlConnection(strConnection);
			conn.Open();
			SqlCommand myCmd = new SqlCommand(sqlstr , conn);
			myCmd.Parameters.AddWithValue("@FolderID",FolderID==null?"":FolderID);
			SqlDataReader EReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while(EReader.Read())
			{									
				// Each record becomes six labelled lines followed by a dashed separator, written
				// in score-descending, then UserCode-ascending order.
				sw.WriteLine("准考证号：" + EReader["UserCode"].ToString().Trim());
				sw.WriteLine("考生姓名：" + EReader["UserName"].ToString().Trim());
				sw.WriteLine("考试名称：" + EReader["ExamName"].ToString().Trim());
				sw.WriteLine("考试科目：" + EReader["SubjectName"].ToString().Trim());
				sw.WriteLine("考试总分：" + EReader["GetCountFen"].ToString().Trim());
				sw.WriteLine("当前标识：" + EReader["Flag"].ToString().Trim());
				sw.WriteLine("-----------------------------------------------");
			}	
			EReader.Close();
			myCmd.Dispose();
			conn.Close();
			conn.Dispose();

			// Flushing and closing the writer after the query completes the file before the label
			// offers it for download.
			sw.Flush(); 
			sw.Close(); 
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=ExamFolderRec.txt' target='_blank'><FONT color='red' size='3'>考试成绩记录备份.txt</FONT></A>";
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load to the Load event before base initialization runs.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
