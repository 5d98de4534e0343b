/*
 * Writes study-progress records to PublicFile/StudyingRec.txt as labelled text blocks and shows a
 * download link for the file. Page_Load checks the ExamUserCode cookie and reads the user's
 * ManagText and AddText flags. Those flags and the DeptID query value narrow one joined query over
 * plans, users and study records. Each record becomes six "label：value" lines followed by a dashed
 * separator, written in GB2312.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Text;

namespace RalvoRa.StudyInfo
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

            HttpCookie myUserCode = null;
            // Each new HttpCookie below is replaced at once by the request's cookie, or by null.
            HttpCookie myUserName = null;
            HttpCookie myDeptID = null;
            HttpCookie myUserSex = null;
            HttpCookie myUserStyle = null;
            HttpCookie myUserLevel = null;
            HttpCookie myDeptName = null;
            PublicFun objFun = new PublicFun();
            myUserCode = new HttpCookie("ExamUserCode");
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];
            myUserLevel = new HttpCookie("ExamUserLevel");
            myUserLevel = Request.Cookies["ExamUserLevel"];
            myDeptName = new HttpCookie("ExamDeptName");
            myDeptName = Request.Cookies["ExamDeptName"];

            // Without a user code, the client is sent back to Index.htm, and Response.End stops
            // the page before the file is touched.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // All seven cookies are dereferenced, so each must exist once ExamUserCode does.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
                myDeptName.Value = Server.UrlDecode(myDeptName.Value);
                // "0" means all departments; any other DeptID value is bound as @DeptID.
                string blhID = Request.QueryString["DeptID"];
                // Quotes in the user code are doubled before each lookup. Only the exact value "Y"
                // grants a flag.
                string ManagText = objFun.GetValues("select ManagText from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagText");
                string AddText = objFun.GetValues("select AddText from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "AddText");
                // Each request reuses this path. Deleting first makes the append-mode writer start
                // on an empty file.
                string file = Server.MapPath("../") + "\\PublicFile\\StudyingRec.txt";
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                StreamWriter sw = new StreamWriter(file, true, System.Text.Encoding.GetEncoding("GB2312"));


                // CountStudy is CountTime divided by StudyLongTime, computed by the database for
                // each record.
                string StrSql = "select b.UserCode,c.CountTime/a.StudyLongTime as CountStudy,a.ID,a.PlanName,a.StudyLongTime,b.UserName,c.CountTime,c.LoginIP,c.LastDate from StudyPlanInfo a,UserInfo b,StudyUser c  where a.ID=c.PlanID and c.UserCode=b.UserCode ";
                if (blhID != "0")
                    StrSql = StrSql + " and b.DeptID=@DeptID";
                // With neither flag "Y", output is limited to plan 0. With AddText "Y" and
                // ManagText exactly "N", only this user's plans remain. Otherwise there is no plan
                // filter.
                if (ManagText != "Y" && AddText != "Y")
                    StrSql = StrSql + " and a.ID=0";
                else
                    if (AddText == "Y" && ManagText == "N")
                        StrSql = StrSql + " and a.InputMan=@InputMan";
                StrSql = StrSql + "  order by a.ID";
                double CountStudy = 0;
                string strConn = ConfigurationSettings.AppSettings["strConn"];
                SqlConnection conn = new SqlConnection(strConn);
                conn.Open();
                SqlCommand cmd = new SqlCommand(StrSql, conn);
                if (blhID != "0")
                    cmd.Parameters.AddWithValue("@DeptID", blhID);
                if (AddText == "Y" && ManagText == "N")
                    cmd.Parameters.AddWithValue("@InputMan", myUserCode.Value);
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (myReader.Read())
                {
                    sw.WriteLine("学员工号：" + myReader["UserCode"].ToString().Trim());
                    sw.WriteLine("学员姓名：" + myReader["UserName"].ToString().Trim());
                    sw.WriteLine("学习任务名称：" + myReader["PlanName"].ToString().Trim());
                    CountStudy = Convert.ToDouble(myReader["CountStudy"].ToString().Trim());
                    CountStudy = CountStudy / 60 * 100;
                    sw.WriteLine("学习进度：" + CountStudy.ToString("0.00") + "%");
                    sw.WriteLine("最后登陆IP：" + myReader["LoginIP"].ToString().Trim());
                    sw.WriteLine("最后学习时间：" + myReader["LastDate"].ToString().Trim());
                    // The dashed line separates one record's block from the next.
                    sw.WriteLine("-----------------------------------------------");

                }
                myReader.Close();
                cmd.Dispose();
                conn.Close();
                conn.Dispose();


                // Flush and Close write the buffered text to disk before the download link is
                // shown.
                sw.Flush();
                sw.Close();
                labFileName.Text = "<A href='../FrmDownLoad.aspx?FileName=StudyingRec.txt' target='_blank'><FONT color='red' size='3'>学员学习进度数据表.txt</FONT></A>";
            }
        
        }
		
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit, so the export runs on the
        /// Load event.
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
