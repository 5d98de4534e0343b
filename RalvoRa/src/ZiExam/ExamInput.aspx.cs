/*
 * Sends a visitor to an exam page once their entry details are checked. Page_Load reads the exam
 * cookies and sends the top window to Index.htm when the user code is missing; otherwise it
 * URL-decodes the cookies. On the first load, and only if objFun.CheckInfo() returns "Yes", it
 * fills the form, and LoadWorkInfo fills and may lock the post list and the age box from UserInfo.
 * The ImgDefault click checks the inputs and, for type "A", the attempt limit and the date window.
 * It then inserts a ZiGradeInfo row and opens JoinExam.aspx in a new window with that row's ID.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// ExamInput 的摘要说明。
	/// </summary>
	public class ExamInput : System.Web.UI.Page
    {
        /// <summary>
        /// Filled from the request in Page_Load on every request, postbacks included, so the click
        /// handler sees the decoded values.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        private PublicFun objFun = new PublicFun();

        protected System.Web.UI.WebControls.DropDownList DDLWorker;
        protected TextBox txtAgeInfo;
        protected ImageButton ImgDefault;
        protected TextBox txtUserCode;
        protected TextBox txtUserName;
        protected RadioButtonList RBLType;
        protected System.Web.UI.WebControls.Image ImgZiExam;


		private void Page_Load(object sender, System.EventArgs e)
		{
            //登录身份判断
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

            // Only the user code cookie is tested; Response.End stops the page here, so nothing
            // below runs for a visitor who is not logged in.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Load runs before postback events, so ImgDefault_Click always works with decoded
                // values.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                if (!IsPostBack)
                {
                    // When the result is not "Yes", only an alert is written; the text boxes stay
                    // empty and the post list is never bound.
                    if (objFun.CheckInfo() != "Yes")
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        txtUserCode.Text = myUserCode.Value;
                        txtUserName.Text = myUserName.Value;

                        // Cancel returns false and stops the postback; OK lets the image button
                        // submit.
                        ImgDefault.Attributes.Add("onclick", "javascript:{if(confirm('确定要进入打字考核现场？')==false) return false;}");

                        LoadWorkInfo();
                    }
                }
            }
		}

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null comes back unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void LoadWorkInfo()
        {
            string mysqlconn, sqlstr;
            mysqlconn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            //读取岗位信息
            sqlstr = "select DISTINCT Worker from ZiStandInfo";
            SqlConnection myconn = new SqlConnection(mysqlconn);

            SqlDataAdapter sqlmyda = new SqlDataAdapter(sqlstr, myconn);

            DataSet oDataSet = new DataSet();
            // Fill opens and closes the connection itself, so no Open call is needed.
            sqlmyda.Fill(oDataSet, "ZiStandInfo");
            DDLWorker.DataTextField = "Worker";
            DDLWorker.DataValueField = "Worker";

            DDLWorker.DataSource = oDataSet.Tables["ZiStandInfo"].DefaultView;
            DDLWorker.DataBind();
            sqlmyda.Dispose();
            oDataSet.Dispose();
            myconn.Dispose();

            // The placeholder goes in after DataBind so binding does not remove it;
            // ImgDefault_Click treats its value "0" as no post chosen.
            ListItem myitem = new ListItem("--请选择岗位信息--", "0");
            DDLWorker.Items.Insert(0, myitem);

            //看看在用户档案表里有没有对应的工种信息呢
            string myworker = objFun.GetValues("select UserGW from UserInfo where UserCode='" + SqlText(myUserCode.Value) + "'", "UserGW");
            // When the user's UserGW matches an item, it is selected and the list is locked;
            // FindByValue returns null on no match, and the empty catch swallows the exception so
            // the list stays editable.
            try
            {
                DDLWorker.Items.FindByValue(myworker).Selected = true;
                DDLWorker.Enabled = false;
            }
            catch
            {
            }


            //得到年龄信息
            string myage = objFun.GetValues("select UserAge from UserInfo where UserCode='" + SqlText(myUserCode.Value) + "'", "UserAge");
            // UserAge is parsed as a date, and the age is whole days since then divided by 365 and
            // rounded by Convert.ToInt32, e.g. 10,000 days gives 27.4, shown as 27.
            if (myage.Trim() != "")
            {
                TimeSpan ts = System.DateTime.Now - Convert.ToDateTime(myage);
                txtAgeInfo.Text = Convert.ToInt32(ts.TotalDays / 365).ToString();
                txtAgeInfo.Enabled = false;
            }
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
            this.ImgDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgDefault_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ImgDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int ageValue;
            // Checks run in order and the first failure writes one alert; the post, a numeric age
            // and an exam type must all be present.
            if (DDLWorker.SelectedItem.Value == "0")
                Response.Write("<script>alert('请选择岗位信息！')</script>");
            else if (txtAgeInfo.Text.Trim() == "" || !int.TryParse(txtAgeInfo.Text.Trim(), out ageValue))
                Response.Write("<script>alert('请输入正确的年龄信息！')</script>");
            else if (RBLType.SelectedIndex == -1)       //选择考核类型
                Response.Write("<script>alert('请选择考核类别！')</script>");
            else
            {
                //得到每道题目的时间
                string mytime = objFun.GetValues("select ExamTime from ZiSetInfo", "ExamTime");
                // An empty ExamTime means no settings row, so nothing is inserted.
                if (mytime == "")
                    Response.Write("<script>alert('请让管理员设置考核参数信息！')</script>");
                else
                {
                    //得到考核次数信息
                    if (RBLType.SelectedItem.Value == "A")
                    {
                        //考核时段
                        string btime = System.DateTime.Now.ToShortDateString();
                        string etime = System.DateTime.Now.ToShortDateString();
                        // The defaults of today's date and one attempt hold only when ZiSetInfo
                        // has no row.
                        string mycs = "1";      //默认为1次哦
                        string myconn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        SqlConnection mysqlconn = new SqlConnection(myconn);
                        mysqlconn.Open();
                        SqlCommand mycom = new SqlCommand("select * from ZiSetInfo", mysqlconn);
                        // CloseConnection makes closing the reader also close the connection.
                        SqlDataReader mydr = mycom.ExecuteReader(CommandBehavior.CloseConnection);
                        if (mydr.Read())
                        {
                            btime = mydr["ExamStart"].ToString();
                            etime = mydr["ExamEnd"].ToString();
                            mycs = mydr["JoinNum"].ToString();
                        }
                        mydr.Close();
                        mycom.Dispose();
                        mysqlconn.Close();
                        mysqlconn.Dispose();

                        // Counts this user's ZiGradeInfo rows whose ExamDate lies between
                        // ExamStart and ExamEnd inclusive, with the text dates converted in SQL.
                        string joinsum = objFun.GetValues("select Count(*) as CountInfo from ZiGradeInfo where UserCode='" + SqlText(myUserCode.Value) + "' and (Convert(datetime,ExamDate)>=Convert(dateTime,'" + SqlText(btime) + "') and Convert(datetime,ExamDate)<=Convert(dateTime,'" + SqlText(etime) + "'))", "CountInfo");
                        if (joinsum.Trim() == "")
                            joinsum = "0";

                        // With JoinNum 3 and three rows already counted, 3 <= 3 blocks entry,
                        // while two rows let the user in; a non-numeric value makes
                        // Convert.ToInt16 throw.
                        if (Convert.ToInt16(mycs) <= Convert.ToInt16(joinsum))
                        {
                            Response.Write("<script>alert('考核次数已超出，无法进入考场！')</script>");
                            return;
                        }

                        //检验考核日期在不在范围内
                        string mycheck = objFun.GetValues("select ExamTime from ZiSetInfo where getdate()>=Convert(datetime,ExamStart) and Convert(datetime,ExamEnd)>=getdate()", "ExamTime");
                        if (mycheck == "")
                        {
                            Response.Write("<script>alert('考核有效时间过期或未到，无法进入考场！')</script>");
                            return;
                        }
                    }


                    // The row is written on entry with FenValue 0, IsPass 'K' and the current
                    // time, so it counts toward later attempt checks even before any score exists.
                    string mysql = "insert into ZiGradeInfo(UserCode,UserName,Worker,AgeInfo,FenValue,IsPass,ExamDate,ExamType) values";
                    mysql += "('" + SqlText(myUserCode.Value) + "','" + SqlText(myUserName.Value) + "','" + SqlText(DDLWorker.SelectedItem.Text) + "'," + ageValue.ToString() + ",0,'K','" + System.DateTime.Now.ToString() + "','" + SqlText(RBLType.SelectedItem.Value) + "')";
                    //根据输入生成一条记录，并记录该记录的情况

                    int myid;
                    // The number returned by objFun.GetSqlID is passed as ID to JoinExam.aspx.
                    myid = objFun.GetSqlID(mysql);
                    //调用考核现场窗口
                    string str1 = "'JoinExam.aspx?ID=" + myid + "&ExamType=" + RBLType.SelectedItem.Value + "&ExamTime=" + mytime + "','进入打字考核现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
                    // JoinExam.aspx opens in a new full-screen window with the row ID, the exam
                    // type and the per-question time from ZiSetInfo.
                    Response.Write("<script>window.open(" + str1 + ");</script>");
                }
            }
        }
    }
}
