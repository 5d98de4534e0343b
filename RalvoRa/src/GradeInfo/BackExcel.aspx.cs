/*
 * Exports exam results as a comma-separated file that can be downloaded. Page_Load reads subject,
 * department and date filters from the query string and builds one SQL query over ExamUser,
 * UserInfo, DeptInfo and PaperInfo. It streams each matching row into PublicFile\ExamRec.csv in
 * GB2312 encoding. Only records whose Flag is neither A nor B are exported, and the query itself
 * turns the flag code into status text. After the file is closed, labFileName receives a link to
 * it through FrmDownLoad.aspx.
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
	/// BackExcel 的摘要说明。
	/// </summary>
	public class BackExcel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PublicFun myPublicFun=new PublicFun();
			HttpCookie myUserCode=null;
			//解码
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);

			string SubjectID=Request.QueryString["SubjectID"];
			string DeptID=Request.QueryString["DeptID"];
			string SDate=Request.QueryString["SDate"];
			string EDate=Request.QueryString["EDate"];

			// The file name is fixed, so each export replaces the previous file in the PublicFile
			// folder one level above this page.
			string filePath=Server.MapPath("../") + "\\PublicFile\\ExamRec.csv";	

			string ExamInfo="";

			// The old file is deleted first because the writer below opens in append mode;
			// otherwise new rows would be added after the previous export's rows.
			if (File.Exists(filePath))
				File.Delete(filePath); 
			StreamWriter sw = new StreamWriter(filePath,true,System.Text.Encoding.GetEncoding("GB2312"));			
			sw.WriteLine("准考证号,考生姓名,所属部门,所属职务,考试名称,考试科目,考试总分,当前标识");
		
			string sqlstr="select b.Worker,b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,a.Subject,a.GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' when 'Z' then '作弊中止' end  from ExamUser a,UserInfo b,DeptInfo c,PaperInfo d where d.ID=a.PaperID and a.UserCode=b.UserCode and b.DeptID=c.ID and (a.Flag<>'A' and a.Flag<>'B') ";
			string ReturnVal;
			// When the IsLookTestExam system parameter is "Y", exam type C rows are exported along
			// with type A rows; any other value limits the export to type A.
			ReturnVal=myPublicFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookTestExam'","ParmValue").Trim();
			if (ReturnVal=="Y") 
				sqlstr=sqlstr + " and  (a.ExamType='A' or a.ExamType='C') ";//是否查看模拟测试的成绩
			else
				sqlstr=sqlstr + " and  a.ExamType='A' ";//是否查看模拟测试的成绩

			// A DeptID of "0" turns the department filter off; any other value becomes the WHERE
			// condition of the department subquery through GetManagDeptID.
			if (DeptID!="0")
				sqlstr=sqlstr + " and b.DeptID in (select b.ID from DeptInfo b where " + myPublicFun.GetManagDeptID(DeptID) + ")";
			// Both sides are padded with '、' so the LIKE matches one whole entry of a
			// '、'-separated Subject list: "Math、Physics" becomes "、Math、Physics、", which matches
			// SubjectID "Physics" but not "Phys".
			if (SubjectID!="--所有科目--")
				sqlstr=sqlstr + " and ('、'+a.Subject+'、') like '%、'+@Subject+'、%'";
			if (SDate.Trim()!="")
				sqlstr=sqlstr + " and d.PaperStartTime>=@SDate";
			if (EDate.Trim()!="")
				sqlstr=sqlstr + " and d.PaperEndTime<=@EDate";
			// Rows are grouped by paper, newest ID first, with the highest score first inside each
			// paper.
			sqlstr = sqlstr + " order by a.PaperID desc,a.GetCountFen desc,a.UserCode asc ";

			string strConnection=ConfigurationSettings.AppSettings["strConn"];    
			SqlConnection conn = new SqlConnection(strConnection);
			conn.Open();
			SqlCommand myCmd = new SqlCommand(sqlstr , conn);
			myCmd.Parameters.AddWithValue("@Subject",SubjectID==null?"":SubjectID);
			// The start date is widened to the first second of its day and the end date to the
			// last, so a paper that ends at 18:00 on EDate is still included.
			myCmd.Parameters.AddWithValue("@SDate",SDate.Trim()+" 00:00:00");
			myCmd.Parameters.AddWithValue("@EDate",EDate.Trim()+" 23:59:59");
			SqlDataReader EReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while(EReader.Read())
			{	
				// Fields follow the header row's order, and each is followed by a comma, so every
				// data line ends with a trailing comma.
				ExamInfo=ExamInfo + EReader["UserCode"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["UserName"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["DeptName"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["Worker"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["ExamName"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["Subject"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["GetCountFen"].ToString().Trim() + ",";
				ExamInfo=ExamInfo + EReader["Flag"].ToString().Trim() + ",";

				sw.WriteLine(ExamInfo);
				ExamInfo="";
			}	
			EReader.Close();
			myCmd.Dispose();
			conn.Close();
			conn.Dispose();

			sw.Flush(); 
			sw.Close(); 
			// The link text names the file written above, passing its name to FrmDownLoad.aspx as
			// FileName.
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=ExamRec.csv' target='_blank'><FONT color='red' size='3'>考试成绩记录备份.csv</FONT></A>";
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
