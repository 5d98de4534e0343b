/*
 * Exports the same filtered exam records as a GB2312 text file, PublicFile\ExamRec.txt. Each
 * record is written as eight labelled lines followed by a dashed separator. Filters come from the
 * query string and the IsLookTestExam system parameter, and the query leaves out Flag values A and
 * B. Once the file is flushed and closed, labFileName gets a download link to it through
 * FrmDownLoad.aspx.
 */
namespace RalvoRa.GradeInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.IO;
	using System.Management;


	/// <summary>
	///		BackTxt 的摘要说明。
	/// </summary>
	public class BackTxt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PublicFun objPubFun=new PublicFun();
			HttpCookie cooUserInfo=null;
			cooUserInfo=new HttpCookie("ExamUserCode");
			cooUserInfo=Request.Cookies["ExamUserCode"];
			cooUserInfo.Value=Server.UrlDecode(cooUserInfo.Value);

			string strSubjectID=Request.QueryString["SubjectID"];
			string strDeptID=Request.QueryString["DeptID"];
			string strSDate=Request.QueryString["SDate"];
			string strEDate=Request.QueryString["EDate"];

			// The fixed name means each export replaces the last one. Deleting first is needed
			// because the writer opens in append mode; without it, the previous records would stay
			// ahead of the new ones.
			string strFileName=Server.MapPath("../") + "\\PublicFile\\ExamRec.txt";
			if (File.Exists(strFileName))
			{
				File.Delete(strFileName);
			}
			
			
			StreamWriter sw=new StreamWriter(strFileName,true,System.Text.Encoding.GetEncoding("GB2312"));

			string strSQL="select b.Worker,b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,"
				+"a.Subject,a.GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' "
				+"when 'E' then '考试批改完成' when 'G' then '考试异常'  when 'Z' then '作弊中止' end "
				+" from ExamUser a,UserInfo b,DeptInfo c,PaperInfo d where d.ID=a.PaperID and a.UserCode=b.UserCode and b.DeptID=c.ID "
				+"and (a.Flag<>'A' and a.Flag<>'B') " ;

			// A value of "Y" adds exam type C (practice tests, per the inline notes of the CSV
			// export) to type A; anything else keeps type A only.
			string strIsLookTestExam=objPubFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookTestExam'","ParmValue").Trim();
			if (strIsLookTestExam=="Y")
				strSQL+=" and  (a.ExamType='A' or a.ExamType='C') ";
			else
				strSQL+=" and  a.ExamType='A' ";

			// "0" disables the department filter; other IDs are turned into a condition on the
			// department table by GetManagDeptID.
			if (strDeptID!="0")
				strSQL=strSQL + " and b.DeptID in (select b.ID from DeptInfo b where " + objPubFun.GetManagDeptID(strDeptID) + ")" ;
			// The '、' padding makes the LIKE match a complete entry of the '、'-separated Subject
			// column rather than any substring of it.
			if (strSubjectID!="--所有科目--")
				strSQL=strSQL + " and ('、' + a.Subject + '、') like '%、' + @Subject + '、%'";
			// The day boundaries are concatenated inside the SQL, so @SDate and @EDate carry only
			// the trimmed date text. An end date D keeps papers ending up to 23:59:59 on D.
			if (strSDate.Trim()!="")
				strSQL=strSQL + " and d.PaperStartTime>=@SDate + ' 00:00:00'";
			if (strEDate.Trim()!="")
				strSQL=strSQL + " and d.PaperEndTime<=@EDate + ' 23:59:59'";
			strSQL+= " order by a.PaperID desc,a.GetCountFen desc,a.UserCode asc " ;

			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection sqlConn=new SqlConnection(strConn);
			sqlConn.Open() ;
			SqlCommand sqlComm=new SqlCommand(strSQL,sqlConn);
			// Each parameter is added only under the same test that appended its clause above. The
			// two sets of tests must change together, because a clause without its parameter makes
			// the query fail.
			if (strSubjectID!="--所有科目--")
				sqlComm.Parameters.Add(new SqlParameter("@Subject",strSubjectID==null?"":strSubjectID));
			if (strSDate.Trim()!="")
				sqlComm.Parameters.Add(new SqlParameter("@SDate",strSDate.Trim()));
			if (strEDate.Trim()!="")
				sqlComm.Parameters.Add(new SqlParameter("@EDate",strEDate.Trim()));
			// CloseConnection makes sqlDR.Close also close sqlConn.
			SqlDataReader sqlDR=sqlComm.ExecuteReader(CommandBehavior.CloseConnection);

			while (sqlDR.Read())
			{
				//准考证号
                sw.WriteLine("准考证号：" + sqlDR["UserCode"].ToString().Trim()) ;
				//考生姓名
				sw.WriteLine("考生姓名：" + sqlDR["UserName"].ToString().Trim());
				//所属部门
                sw.WriteLine("所属部门：" + sqlDR["DeptName"].ToString().Trim());
				//所属职务
                sw.WriteLine("所属职务：" + sqlDR["Worker"].ToString().Trim());
				//考试名称
                sw.WriteLine("考试名称：" + sqlDR["ExamName"].ToString().Trim());
				//考试科目
                sw.WriteLine("考试科目：" + sqlDR["Subject"].ToString().Trim());
				//考试总分
                sw.WriteLine("考试总分：" + sqlDR["GetCountFen"].ToString().Trim());
				//当前标识
                sw.WriteLine("当前标识：" + sqlDR["Flag"].ToString().Trim());
				// The dashed line separates one examinee's record from the next.
				sw.WriteLine("-----------------------------------------------");
				
			}

			sqlDR.Close();
			sqlComm.Dispose();
			sqlConn.Close();
			sqlConn.Dispose();

			sw.Flush();
			sw.Close();
			labFileName.Text="<A href='../FrmDownLoad.aspx?FileName=ExamRec.txt' target='_blank'>"
				+ "<FONT color='red' size='3'>考试成绩记录备份.txt</FONT></A>";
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
