/*
 * Builds a CSV export of archived grade records and shows a download link to it. The export covers
 * every folder when FolderID is "0" and one folder otherwise. On page load it reads the
 * ExamUserCode cookie, recreates the file, runs a parameterized query on GradeArchiveFile, writes
 * one line per row, then fills the label with a link through FrmDownLoad.aspx.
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
    public class BackFolderExcel : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label labFileName;

        private void Page_Load(object sender, System.EventArgs e)
        {
            HttpCookie myUserCode = null;
            //解码
            myUserCode = new System.Web.HttpCookie("ExamUserCode");
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserCode.Value = Server.UrlDecode(myUserCode.Value);

            string FolderID = Request.QueryString["FolderID"];

            // Every request writes to this one fixed file name, so the previous export is deleted
            // first and the append-mode writer starts with an empty file.
            string filePath = Server.MapPath("../") + "\\PublicFile\\ExamForderRec.csv";

            string ExamInfo = "";
            if (File.Exists(filePath))
                File.Delete(filePath);
            StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.GetEncoding("GB2312"));
            sw.WriteLine("准考证号,考生姓名,考试名称,考试科目,考试总分,当前标识");
            // The CASE turns status codes into Chinese labels; a code other than C, D, E, G or Z
            // gives NULL, which ToString on the reader value writes as an empty field.
            string sqlstr = "select UserCode,UserName,ExamName,SubjectName,GetCountFen,Flag=case Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' when 'Z' then '作弊中止' end  from GradeArchiveFile where ID<>0 ";
            // A null FolderID also differs from "0", so the filter is still added and is matched
            // against an empty string.
            if (FolderID != "0")
                sqlstr = sqlstr + " and FolderID=@FolderID";
            // Highest total score comes first, and equal scores are ordered by UserCode ascending.
            sqlstr = sqlstr + "  order by GetCountFen desc,UserCode asc ";
            string strConnection = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConnection);
            conn.Open();
            SqlCommand myCmd = new SqlCommand(sqlstr, conn);
            myCmd.Parameters.AddWithValue("@FolderID", FolderID == null ? "" : FolderID);
            // CloseConnection makes closing the reader close the connection as well, before the
            // explicit Close and Dispose below.
            SqlDataReader EReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
            while (EReader.Read())
            {
                ExamInfo = ExamInfo + EReader["UserCode"].ToString().Trim() + ",";
                ExamInfo = ExamInfo + EReader["UserName"].ToString().Trim() + ",";
                ExamInfo = ExamInfo + EReader["ExamName"].ToString().Trim() + ",";
                ExamInfo = ExamInfo + EReader["SubjectName"].ToString().Trim() + ",";
                ExamInfo = ExamInfo + EReader["GetCountFen"].ToString().Trim() + ",";
                // Every field, including the last, is followed by a comma, so each data line
                // carries one empty field beyond the six header columns.
                ExamInfo = ExamInfo + EReader["Flag"].ToString().Trim() + ",";

                sw.WriteLine(ExamInfo);
                ExamInfo = "";
            }
            EReader.Close();
            myCmd.Dispose();
            conn.Close();
            conn.Dispose();
            sw.Flush();
            sw.Close();
            labFileName.Text = "<A href='../FrmDownLoad.aspx?FileName=ExamForderRec.csv' target='_blank'><FONT color='red' size='3'>考试成绩归档记录备份.csv</FONT></A>";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event before the base class continues
        /// initialization.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
