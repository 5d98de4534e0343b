/*
 * Single sign-on entry page for users who come from a partner site. Page_Load reads UserID and
 * ValiCode, rebuilds a 10-character code from an MD5 of UserID plus the shared OtherLoginKey, and
 * accepts the login only when the two codes match. Users whose SysManager is not "Y" must then
 * pass CheckIP and CheckTime, which test the Restrict rows flagged A and B. The user row, joined
 * with department and member level, then either ends the request as blocked or is written to
 * cookies before the main frame opens. Each step that succeeds or fails adds a SysLogInfo row or
 * writes an alert script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data.SqlClient;

//独立注册过来的网站登录
namespace RalvoRa
{
    /// <summary>
    /// FrmOtherLogin 的摘要说明。
    /// </summary>
    public class FrmOtherLogin : System.Web.UI.Page
    {
        PublicFun ObjFun = new PublicFun();
        /// <summary>
        /// Starts as UserID with single quotes removed, then is replaced by UserCode from the
        /// database row once that row is read.
        /// </summary>
        String strUserName = "";
        String strUserCode = "";
        String strGetUserCode = "";
        String strGetUserPwd = "";
        /// <summary>
        /// Expected code built from UserID and the key; it stays empty when ValiCode or the key is
        /// empty, so the comparison below can't succeed.
        /// </summary>
        String strValiUser = "";


        private void Page_Load(object sender, System.EventArgs e)
        {
            //获得传过来的用户编号
            strGetUserCode = Request["UserID"].ToString();
            //获得传过来的密码
            strGetUserPwd = Request["ValiCode"].ToString();
            
            // The check runs only on the first request and not on postbacks. The two request
            // values above are read on every request.
            if (!IsPostBack)
            {
                //与对方网站共有的密钥，未设置时不接受登录
                string strOtherKey = Convert.ToString(System.Configuration.ConfigurationSettings.AppSettings["OtherLoginKey"]);
                if (strGetUserPwd != "" && strOtherKey != "")
                {
                    ////通过Hash算法获得密文[把空格去掉]
                    strValiUser = FormsAuthentication.HashPasswordForStoringInConfigFile(strGetUserCode + strOtherKey, "MD5").Trim();
                    // The MD5 hex digest has 32 characters, numbered 0 to 31. The code is
                    // characters 0–4 followed by 15–19, 10 characters in all, and FrmRegOther
                    // checks ValiCode the same way.
                    if (strValiUser.Length > 20)
                    {
                        strValiUser = strValiUser.Substring(0, 20);
                        strValiUser = strValiUser.Substring(0, 5) + strValiUser.Substring(15, 5);
                    }

                }

                //比较验证用户的密文
                if (strGetUserPwd != "" && strGetUserPwd == strValiUser)
                {

                    //读取客户端IP
                    string strRemote_Addr = System.Convert.ToString(Request.ServerVariables["Remote_Addr"]), strSql, strConn;

                    // Quotes are stripped only for the SQL below. The hash above used UserID
                    // exactly as it was sent.
                    strUserCode = strGetUserCode.Replace("'", "");

                    // Users whose SysManager is "Y" skip the IP range check. Response.End stops
                    // the page right after the alert, so a refused user gets no cookies.
                    if (ObjFun.GetValues("select SysManager from UserInfo where UserCode='" + ObjFun.CheckString(strUserCode) + "'", "SysManager") != "Y")
                    {
                        if (!CheckIP())
                        {
                            Response.Write("<script language='javascript'>");
                            Response.Write("alert('您的IP被拒绝访问,系统管理员设置了访问此系统的IP范围！');");
                            Response.Write("</script>");
                            Response.End();
                        }
                    }

                    // The same SysManager lookup runs again here, so managers also skip the
                    // time-window check.
                    if (ObjFun.GetValues("select SysManager from UserInfo where UserCode='" + ObjFun.CheckString(strUserCode) + "'", "SysManager") != "Y")
                    {
                        if (!CheckTime())
                        {
                            Response.Write("<script language='javascript'>");
                            Response.Write("alert('此时间段系统管理员已设置拒绝访问！');");
                            Response.Write("</script>");
                            Response.End();
                        }
                    }

                    // Inner join of UserInfo, DeptInfo and MemberLevel. A user without a matching
                    // department or member level row returns no row and gets the "not found"
                    // alert.
                    strSql = "select c.RemoveValue,c.LevelRemove,a.UpdateTime,a.UserMember,a.UserCode,a.UserName,a.Flag,a.UserSex,a.Worker,a.UserLevel,b.DeptName,b.ID,a.StyleInfo from UserInfo a,DeptInfo b,MemberLevel c where ";
                    strSql += " c.ID=a.UserMember and ";
                    strSql += " a.UserCode='" + strUserCode + "' and a.DeptID=b.ID ";


                    //获得数据库链接参数
                    strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                    SqlConnection myConn = new SqlConnection(strConn);
                    myConn.Open();
                    SqlCommand myCmd = new SqlCommand(strSql, myConn);
                    // CloseConnection ties the connection to the reader, so closing the reader
                    // below also closes myConn.
                    SqlDataReader mydr = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    if (mydr.Read())
                    {
                        strUserName = Convert.ToString(mydr["UserName"]);
                        strUserCode = Convert.ToString(mydr["UserCode"]);
                        // Flag "B" marks a barred user. A failure is logged under the user's name
                        // and the request ends.
                        if (Convert.ToString(mydr["Flag"]) == "B")
                        {
                            ObjFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('[" + strUserName.Replace("'", "''") + "]用户登陆失败！','" + strUserName.Replace("'", "''") + "','" + System.DateTime.Now.ToString() + "')");
                            Response.Write("<script language='javascript'>");
                            Response.Write("alert('此准用户已被禁止使用！');");
                            Response.Write("</script>");
                            Response.End();
                        }
                        else
                        {
                            //记入用户登陆日志
                            ObjFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('[" + strUserName.Replace("'", "''") + "]用户登陆成功！','" + strUserName.Replace("'", "''") + "','" + System.DateTime.Now.ToString() + "')");

                            // Each value is URL-encoded into its own cookie. The names and
                            // department can hold characters that are not valid raw in a cookie.
                            Response.Cookies["ExamUserCode"].Value = Server.UrlEncode(Convert.ToString(mydr["UserCode"]));
                            Response.Cookies["ExamUserName"].Value = Server.UrlEncode(Convert.ToString(mydr["UserName"]));
                            Response.Cookies["ExamDeptName"].Value = Server.UrlEncode(Convert.ToString(mydr["DeptName"]));
                            Response.Cookies["ExamDeptID"].Value = Server.UrlEncode(Convert.ToString(mydr["ID"]));
                            Response.Cookies["ExamWorker"].Value = Server.UrlEncode(Convert.ToString(mydr["Worker"]));
                            Response.Cookies["ExamUserSex"].Value = Server.UrlEncode(Convert.ToString(mydr["UserSex"]));
                            Response.Cookies["ExamUserLevel"].Value = Server.UrlEncode(Convert.ToString(mydr["UserLevel"]));
                            Response.Cookies["ExamUserStyleInfo"].Value = Server.UrlEncode(Convert.ToString(mydr["StyleInfo"]));
                            // The signature is computed from the response cookie collection after
                            // the eight cookies above are set, so it has to stay after them.
                            Response.Cookies["ExamUserSign"].Value = ObjFun.SignUser(Response.Cookies);
                            string strFile = "";

                            // Both branches open the same page. Only UserLevel "A" runs the
                            // point-expiry check.
                            if (mydr["UserLevel"].ToString() == "A")
                            {
                                strFile = "FrmSysMain.htm";


                                //判断积分过期方案
                                if (mydr["LevelRemove"].ToString().Trim() == "C")
                                {
                                    double mydiffday;
                                    // RemoveValue is a number of days, and an empty value counts
                                    // as 0.
                                    if (mydr["RemoveValue"].ToString().Trim() == "")
                                        mydiffday = 0;
                                    else
                                        mydiffday = Convert.ToDouble(mydr["RemoveValue"].ToString().Trim());

                                    // With RemoveValue 30, a login later than UpdateTime plus 30
                                    // days sets UserFen to 0. With 0 days, any login after
                                    // UpdateTime does so.
                                    if (System.DateTime.Now > Convert.ToDateTime(mydr["UpdateTime"]).AddDays(mydiffday))
                                        ObjFun.ExecuteSql("update UserInfo set UserFen=0 where UserCode='" + mydr["UserCode"].ToString() + "'");

                                }
                            }
                            else
                            {
                                strFile = "FrmSysMain.htm";
                            }

                            // Emits a client call to OpenMainFrm with the chosen page, keyed
                            // "LoingScript" so the block is registered once per page.
                            this.Page.RegisterClientScriptBlock("LoingScript", "<script>OpenMainFrm('" + strFile + "')</script>");

                        }

                    }
                    else
                    {
                        Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>");
                        Response.Write(" alert('未找到相关考生信息,无法登录！');");
                        Response.Write("</SCRIPT>");
                    }

                    // Reached after a successful login or after the not-found alert.
                    mydr.Close();
                    myCmd.Dispose();
                    myConn.Close();
                    myConn.Dispose();



                }
                else
                {
                    Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>");
                    Response.Write(" alert('单点登录验证失败！');");
                    Response.Write("</SCRIPT>");
                }
            }
        }

        /// <summary>
        /// Returns true when the client IP falls in any Restrict range with Flag "A", or when no
        /// such rows exist. If rows exist and none match, it returns false.
        /// </summary>
        private bool CheckIP()
        {


            bool boolResult = false;

            int Flag1 = 0;


            //返回用户的IP
            string thisIP = System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
            if (thisIP == "" || thisIP == null)
                thisIP = System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);


            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            SqlConnection myConn = new SqlConnection(strConn);

            SqlDataAdapter myda = new SqlDataAdapter("select * from [Restrict] where Flag='A'", myConn);
            DataSet myds = new DataSet();

            // Fill opens the closed connection itself and closes it again when done.
            myda.Fill(myds, "Restrict");


            for (int i = 0; i < myds.Tables["Restrict"].Rows.Count; i++)
            {
                // Counts rows examined. If it is still 0 after the loop, the table holds no IP
                // ranges and access is allowed.
                Flag1 = Flag1 + 1;

                string strStart = myds.Tables["Restrict"].Rows[i]["StartSet"].ToString();
                string strEnd = myds.Tables["Restrict"].Rows[i]["EndSet"].ToString();

                if (ObjFun.CheckIP(thisIP, strStart, strEnd))
                {
                    boolResult = true;
                    break;
                }
            }
            myConn.Close();
            if (Flag1 == 0)
                boolResult = true;


            myda.Dispose();
            myds.Dispose();
            myConn.Close();
            myConn.Dispose();

            return boolResult;
        }

        /// <summary>
        /// Returns false as soon as any Restrict row with Flag "B" fails ObjFun.CheckTime for the
        /// current time. It returns true when every row passes or there are none.
        /// </summary>
        private bool CheckTime()
        {
            bool bolResult = true;
            string strConn = "";
            string strStart = "";
            string strEnd = "";

            // The current time is passed as a string in the server's culture format.
            String strDate = DateTime.Now.ToString();
            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            SqlConnection myConn = new SqlConnection(strConn);

            SqlDataAdapter myda = new SqlDataAdapter("select * from [Restrict] where Flag='B'", myConn);
            DataSet myds = new DataSet();

            myda.Fill(myds, "Restrict");
            for (int i = 0; i < myds.Tables["Restrict"].Rows.Count; i++)
            {
                strStart = myds.Tables["Restrict"].Rows[i]["StartSet"].ToString();
                strEnd = myds.Tables["Restrict"].Rows[i]["EndSet"].ToString();
                if (!ObjFun.CheckTime(strDate, strStart, strEnd))
                {
                    bolResult = false;
                    return bolResult;
                }

            }

            myds.Dispose();
            myda.Dispose();
            myConn.Dispose();



            return bolResult;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires Page_Load to Load before the base OnInit runs.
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
