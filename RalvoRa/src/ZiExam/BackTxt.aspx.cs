/*
 * Exports every ZiGradeInfo row to the fixed text file PublicFile\ZiExamRec.txt, one folder above
 * this page, and then shows a download link to it through FrmDownLoad.aspx. Each request deletes
 * the old file and runs one query. It writes each row as eight labeled lines followed by a dashed
 * separator, then closes the writer before setting the link.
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
	/// BackTxt 的摘要说明。
	/// </summary>
	public class BackTxt : System.Web.UI.Page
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

			myPhysPath=Server.MapPath("../") + "\\PublicFile\\ZiExamRec.txt";
	
			//先删除ZiExamRec.txt文件
			if(File.Exists(myPhysPath))
			{
				// The writer opens in append mode, so this delete is what keeps one export's
				// records from piling up after the last one's.
				File.Delete(myPhysPath);
			}			

			//以追加内容的方式写入
			StreamWriter sw=new StreamWriter(myPhysPath,true,System.Text.Encoding.GetEncoding("GB2312"));

			//写记录
			string strsql="";
			// FenValue is rounded to two decimals, and IsPass 'Y' and 'N' become 通过 and 未通过; any
			// other IsPass value comes back NULL and prints as an empty value.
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
						
				//写每个项的系列编号内容
				sw.WriteLine("准考证号：" + myDataReader["UserCode"].ToString().Trim());
				sw.WriteLine("考生姓名：" + myDataReader["UserName"].ToString().Trim());
				sw.WriteLine("岗位信息：" + myDataReader["Worker"].ToString().Trim());
				sw.WriteLine("年龄信息：" + myDataReader["AgeInfo"].ToString().Trim());
				sw.WriteLine("打字数量：" + myDataReader["FenValue"].ToString().Trim());
				sw.WriteLine("考试总分：" + myDataReader["ResultFen"].ToString().Trim());
				sw.WriteLine("是否通过：" + myDataReader["IsPass"].ToString().Trim());
				sw.WriteLine("考试时间：" + myDataReader["ExamDate"].ToString().Trim());
				sw.WriteLine("-----------------------------------------------");

			}
			myDataReader.Close();
			objCmd.Dispose();

			objConn.Close();
			objConn.Dispose();

			// Flushing and closing before the link is set means the file is complete when the
			// download is requested.
			sw.Flush();
			sw.Close();
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=ZiExamRec.txt' target='_blank'><FONT color='red' size='3'>考试成绩记录备份.txt</FONT></A>";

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
