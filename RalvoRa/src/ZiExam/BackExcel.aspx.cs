/*
 * Exports every ZiGradeInfo row to the fixed file PublicFile\ZiExamRec.csv, one folder above this
 * page, and then shows a link that downloads it through FrmDownLoad.aspx. All the work is in
 * Page_Load and repeats on each request. It deletes the old file, writes a header line, streams
 * the query rows as comma-joined lines, closes the writer and then sets the link.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// BackExcel 的摘要说明。
	/// </summary>
	public class BackExcel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			System.Web.HttpCookie myUserCode=null;
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);

			string myPhysPath;

			myPhysPath=Server.MapPath("../") + "\\PublicFile\\ZiExamRec.csv";
			string myReqStr="";

			//先删除ZiExamRec.csv文件
			if(File.Exists(myPhysPath))
			{
				File.Delete(myPhysPath);
			}

			// GB2312 encodes the Chinese header names and the pass text produced by the query.
			StreamWriter sw=new StreamWriter(myPhysPath,true,System.Text.Encoding.GetEncoding("GB2312"));
			//添加表头
			sw.WriteLine("准考证号,考生姓名,岗位信息,年龄信息,打字数量,考试总分,是否通过,考试时间");

			//写记录
			string strsql="";
			// FenValue is rounded to two decimals in SQL. IsPass 'Y' and 'N' become 通过 and 未通过;
			// any other value becomes NULL, which ToString turns into an empty field.
			strsql="select UserCode,UserName,Worker,AgeInfo,ROUND(FenValue,2) as FenValue,ResultFen,";
			strsql+="IsPass=case IsPass when 'Y' then '通过' when 'N' then '未通过' end,";
			strsql+="ExamDate from ZiGradeInfo ";

			//执行SQL语句
			string myConnString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(myConnString);
			objConn.Open();

			SqlCommand objCmd=new SqlCommand(strsql, objConn);
			SqlDataReader myDataReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while (myDataReader.Read())
			{
				
				// Each field is trimmed and followed by a comma, so every data line ends with a
				// trailing comma after ExamDate, unlike the header.
				myReqStr=myReqStr+ myDataReader["UserCode"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["UserName"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["Worker"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["AgeInfo"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["FenValue"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["ResultFen"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["IsPass"].ToString().Trim()+",";
				myReqStr=myReqStr+ myDataReader["ExamDate"].ToString().Trim()+",";

				//写入数据
				sw.WriteLine(myReqStr);
				myReqStr="";
			}
			myDataReader.Close();
			objCmd.Dispose();

			objConn.Close();
			objConn.Dispose();

			// The writer is flushed and closed before the link is set, so the file is complete by
			// the time the link can be clicked.
			sw.Flush();
			sw.Close();
			
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=ZiExamRec.csv' target='_blank'><FONT color='red' size='3'>考试成绩记录备份.csv</FONT></A>";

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
