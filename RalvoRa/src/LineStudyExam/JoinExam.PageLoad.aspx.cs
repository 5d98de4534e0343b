/*
 * Handles each request to the exam-taking page: it reads the login cookies, and on a first visit
 * checks the user's registration for the paper, loads the paper, logs the entry, sets the status
 * and picks a random autosave interval in RndSaveTime. On a postback it copies hidden rubric list
 * IDs into labels and acts on the command posted in txtHideComm. EndExam submits the paper,
 * AutoSaveExam and SaveExam run the grid routines and store progress, and CheckExam walks the
 * answer grids to report the next unanswered item. Answers go into CheckPaper in two steps: an
 * insert or update built from strings, then a parameterized update of the longer answer columns,
 * which needs the row written by the first step. Shared state lives in the cookie fields,
 * intPaperID, strExamType, view state LoginTime and PaperSumTime, and the hidden fields SumTime,
 * StartTime and txtCheckID, while GetUserValue and ExecuteUserSql open a connection per call and
 * bind the user values through AddUserParameters.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace RalvoRa.LineStudyExam
{
    /// <summary>
    /// 参加考试
    /// </summary>
    public partial class JoinExam : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request for the page. It either prepares a fresh exam session on first
        /// load or handles one posted command on postback. The intPaperID and strExamType values it
        /// sets before that split are read by every later branch, including the SQL built in each
        /// command.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //Cookie.获取登录的信息
            myUserCode = new HttpCookie("ExamUserCode");
            // Each new HttpCookie is replaced at once by the request's cookie, so a field ends up
            // null whenever the browser did not send that cookie.
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
            myDeptName = new HttpCookie("ExamDeptName");
            myDeptName = Request.Cookies["ExamDeptName"];
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];

            // Only the user-code cookie gates access. If it is absent or empty, the browser is
            // sent to Index.htm and Response.End stops the request, so nothing below runs for it.
            if (myUserCode == null || myUserCode.Value == "")
            {
                // The script moves the top frame to the entry page and closes this window.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Cookie values are URL-decoded in place. Every later label, SQL parameter and
                // comparison, such as the user-style test against "Y", sees the decoded text.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myDeptName.Value = Server.UrlDecode(myDeptName.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);


                // PaperID, ExamType and LoadInfo must all arrive with the request. A missing one
                // makes ToString throw, and a non-numeric PaperID makes Convert.ToInt32 throw;
                // both happen outside any try block. ExamType is passed through objFun.CheckString
                // before it is stored.
                intPaperID = Convert.ToInt32(Request["PaperID"].ToString());
                strExamType = objFun.CheckString(Request["ExamType"].ToString());
                strIsLook = "N";
                // Rebuilds this page's address from the same request values, with IsLook fixed to
                // "N".
                strURL = "JoinExam.aspx?LoadInfo=" + Request["LoadInfo"].ToString() + "&ExamType=" + strExamType + "&IsLook=" + strIsLook + "&PaperID=" + intPaperID.ToString();

                // The setup below runs once per page visit. Postbacks take the else branch and
                // rely on the view state and hidden fields written during this first load.
                if (!IsPostBack)
                {
                    // The login time kept in view state is the base from which the SaveExam and
                    // CheckExam commands recompute the remaining minutes.
                    this.ViewState["LoginTime"] = DateTime.Now.ToString();//考试登录系统的时间
                    // The user details are appended after each label's existing caption, separated
                    // by a space.
                    labShowUserCode.Text = labShowUserCode.Text + " " + myUserCode.Value;
                    labShowUserName.Text = labShowUserName.Text + " " + myUserName.Value;
                    labShowUserSex.Text = labShowUserSex.Text + " " + myUserSex.Value;
                    labShowDeptName.Text = labShowDeptName.Text + " " + myDeptName.Value;

                    // Points the opening window at the exam history list while this window holds
                    // the exam.
                    Response.Write("<script>window.opener.location.href='../Persion/ExamHistoryList.aspx'</script>");

                    // GetUserValue returns an empty string both when the user has no row and when
                    // UserPhoto is NULL. In either case the image keeps its markup default, and
                    // otherwise the stored name is resolved under ../PublicFile/.
                    string strUserPhoto = GetUserValue("select UserPhoto from UserInfo where UserCode=@UserCode", "UserPhoto").Trim();
                    if (strUserPhoto != "") ImageUser.ImageUrl = "../PublicFile/" + strUserPhoto;

                    string strTempExamType = "";
                    string strTempFlag = "";

                    // A separate connection is used for the registration lookup. The user code is
                    // bound as a parameter, while the integer paper ID is concatenated into the
                    // text.
                    string strConnDB = ConfigurationSettings.AppSettings["strConn"];
                    SqlConnection myConnDB = new SqlConnection(strConnDB);
                    myConnDB.Open();

                    SqlCommand myComm = new SqlCommand("select ExamType,Flag from ExamUser where UserCode=@UserCode and PaperID=" + intPaperID, myConnDB);
                    myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value.Trim());
                    // The reader is opened with CloseConnection, so closing it also closes the
                    // connection, and the explicit Close further down finds it already closed.
                    SqlDataReader myDR = myComm.ExecuteReader(CommandBehavior.CloseConnection);
                    // Only the first matching registration row is read. With no row, both
                    // temporaries stay empty.
                    if (myDR.Read())
                    {
                        strTempExamType = myDR["ExamType"].ToString();
                        strTempFlag = myDR["Flag"].ToString();
                    }
                    myDR.Close();
                    myComm.Dispose();

                    myConnDB.Close();
                    myConnDB.Dispose();

                    // Entry is refused only when the registration's ExamType is "A" and its Flag
                    // is anything other than "A". For example, ExamType "A" with Flag "C" shows
                    // the alert and closes the window, while ExamType "B", or no registration row
                    // at all, goes on to load the paper.
                    if (strTempExamType == "A" && strTempFlag != "A")
                        Response.Write("<script>alert('对不起，此份试卷您正在考试中或已经交卷或停考，无法再操作！');window.close();</script>");
                    else
                    {
                        // When the user-style cookie is "Y", the three tip captions are passed
                        // through objFun.ConvertGBBig before display.
                        if (myUserStyle.Value == "Y")
                        {
                            labSubjectTip.Text = objFun.ConvertGBBig(labSubjectTip.Text);
                            labFenTip.Text = objFun.ConvertGBBig(labFenTip.Text);
                            labTimeTip.Text = objFun.ConvertGBBig(labTimeTip.Text);
                        }

                        // Both loaders run before the checks that follow. An empty labTime after
                        // them is treated as "no data found", and BMember is tested only once
                        // labTime has text.
                        LoadRubricTypeInfo();
                        ShowPaperInfo();
                        if (labTime.Text.Trim() == "") Response.Write("<script>alert('没有找到相关数据！');window.close();</script>");
                        else
                            if (BMember == false)
                                Response.Write("<script>alert('会员积分不足,充值方可进行考试学习！');window.close();</script>");
                            else
                            {
                                // LoadInfo "1" additionally calls ShowUserAnswer, after the paper
                                // has been loaded.
                                if (Request["LoadInfo"].ToString() == "1") ShowUserAnswer();

                                // Builds one batch: delete this user's Systip rows for the paper,
                                // then append a log insert worded by exam type A, B or C. Any
                                // other type leaves only the delete. The exam name goes through
                                // SqlText before being placed inside quotes, while @UserCode and
                                // @UserName are bound by ExecuteUserSql.
                                string strSql = "delete from Systip where GetNumber=@UserCode and FormTable='PaperInfo' and FormID=" + intPaperID;
                                switch (strExamType.Trim())
                                {
                                    case "A":
                                        {
                                            strSql = strSql + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + SqlText(labExamName.Text) + "]正规考试！',@UserName,'" + DateTime.Now.ToString() + "')";
                                            break;
                                        }
                                    case "B":
                                        {
                                            strSql = strSql + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + SqlText(labExamName.Text) + "]在线练习！',@UserName,'" + DateTime.Now.ToString() + "')";
                                            break;
                                        }
                                    case "C":
                                        {
                                            strSql = strSql + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + SqlText(labExamName.Text) + "]模拟考试！',@UserName,'" + DateTime.Now.ToString() + "')";
                                            break;
                                        }
                                }
                                // The delete and the log insert run in one round trip on one
                                // connection.
                                ExecuteUserSql(strSql);

                                // Status "B" is written only after the entry checks pass and the
                                // log batch has run.
                                EditUserStatus("B");

                                //随机生成20-30秒的间隔
                                RndSaveTime.Value = "0";
                                // Next(60) returns 0 to 59, and the result is clamped to 20..30,
                                // so the interval never leaves that range but is weighted to its
                                // ends. 0 to 20 all give 20 (21 of 60 values), 30 to 59 all give
                                // 30 (30 of 60), and only 21 to 29 keep their own value. Example:
                                // 7 gives 20, 25 gives 25, 45 gives 30.
                                Random myRnd = new Random();
                                int intRndNumber = myRnd.Next(60);
                                if (intRndNumber < 20) RndSaveTime.Value = "20";
                                else
                                    if (intRndNumber > 30) RndSaveTime.Value = "30";
                                    else
                                        RndSaveTime.Value = intRndNumber.ToString();
                                // This alert is written only when every setup step above has
                                // completed.
                                Response.Write("<script>alert('退出考场时请单击[交卷]按钮，否则以零分计算！')</script>");
                            }
                    }
                }
                else
                {
                    //从隐藏表单取值
                    labRubricListAID.Text = txtARubricListID.Value;
                    labRubricListBID.Text = txtBRubricListID.Value;
                    labRubricListCID.Text = txtCRubricListID.Value;
                    labRubricListDID.Text = txtDRubricListID.Value;
                    labRubricListEID.Text = txtERubricListID.Value;
                    labRubricListFID.Text = txtFRubricListID.Value;
                    labRubricListGID.Text = txtGRubricListID.Value;
                    labRubricListHID.Text = txtHRubricListID.Value;
                    labRubricListIID.Text = txtIRubricListID.Value;
                    labRubricListJID.Text = txtJRubricListID.Value;

                    // The posted hidden field txtHideComm selects the command. The rubric list IDs
                    // copied above from hidden inputs are in place before any command runs.
                    // EndExam submits the paper, the blocks further down handle AutoSaveExam,
                    // SaveExam and CheckExam, and any other value does nothing beyond those
                    // copies.
                    if (txtHideComm.Value.Trim() == "EndExam")    //交卷
                    {
                        string strSql = "";
                        try
                        {
                            // Status "C" is written before any results are gathered. If a later
                            // step throws, the catch overwrites it with "G", and rows already
                            // written by then stay as they are.
                            EditUserStatus("C");//设置考试状态为交卷(已完成)

                            // Only the grids shown for this paper are processed. All of these
                            // calls finish before the SQL below is built, because the statements
                            // read the str* answer and result fields as they stand after the
                            // calls.
                            if (DataGridA.Visible == true) GetADataFen();
                            if (DataGridB.Visible == true) GetBDataFen();
                            if (DataGridC.Visible == true) GetCDataFen();
                            if (DataGridD.Visible == true) GetDDataFen();
                            if (DataGridE.Visible == true) GetEDataFen();
                            if (DataGridF.Visible == true) GetFDataFen();
                            if (DataGridG.Visible == true) GetGDataFen();
                            if (DataGridH.Visible == true) GetHDataFen();
                            if (DataGridI.Visible == true) GetIDataFen();
                            if (DataGridJ.Visible == true) GetJDataFen();

                            //记录考友答题情况
                            if (GetUserValue("select PaperID from CheckPaper where UserCode=@UserCode and PaperID=" + intPaperID, "PaperID") == "")
                            {
                                // A CheckPaper row is inserted when GetUserValue finds none for
                                // this user and paper; otherwise the existing row is updated. The
                                // insert stores the trimmed user code (@UserCodeTrim), while the
                                // update matches on the untrimmed @UserCode. The longer A, C, T
                                // and AN write/OK columns are not in this statement.
                                strSql = "Insert into CheckPaper(PaperID,UserCode,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ) values("
                                + intPaperID + ",@UserCodeTrim,'" + strSWriteAnswer + "','" + strSOKAnswer + "','" + strSGetFen + "','" + strDWriteAnswer + "','" + strDOKAnswer + "','" + strDGetFen + "','" + strBWriteAnswer + "','" + strBOKAnswer + "','" + strBGetFen + "','" + strFWriteAnswer + "','" + strFOKAnswer + "','" + strFGetFen + "','";
                                strSql = strSql + strAGetFen + "','" + strCGetFen + "','" + strTGetFen + "','" + strANGetFen + "','" + strOWriteAnswer + "','" + strOOKAnswer + "','" + strOGetFen + "'";
                                strSql = strSql + ",'" + strSCheckUser + "','" + strDCheckUser + "','" + strBCheckUser + "','" + strFCheckUser + "','" + strACheckUser + "','" + strCCheckUser + "','" + strTCheckUser + "','" + strANCheckUser + "','" + strOCheckUser + "','" + strJWriteAnswer + "','" + strJOKAnswer + "','" + strJGetFen + "','" + strJCheckUser + "')";
                            }
                            else
                            {
                                // Writes the same columns as the insert, in place on the existing
                                // row.
                                strSql = "update CheckPaper set RubricSWrite='" + strSWriteAnswer + "',RubricSOK='" + strSOKAnswer + "',RubricSFen='" + strSGetFen + "',RubricDWrite='" + strDWriteAnswer + "',RubricDOK='" + strDOKAnswer + "',RubricDFen='" + strDGetFen + "',";
                                strSql = strSql + "RubricBWrite='" + strBWriteAnswer + "',RubricBOK='" + strBOKAnswer + "',RubricBFen='" + strBGetFen + "',RubricFWrite='" + strFWriteAnswer + "',RubricFOK='" + strFOKAnswer + "',RubricFFen='" + strFGetFen + "',";
                                strSql = strSql + "RubricAFen='" + strAGetFen + "',RubricCFen='" + strCGetFen + "',";
                                strSql = strSql + "RubricTFen='" + strTGetFen + "',RubricANFen='" + strANGetFen + "',";
                                strSql = strSql + "RubricOWrite='" + strOWriteAnswer + "',RubricOOK='" + strOOKAnswer + "',RubricOFen='" + strOGetFen + "',CheckUserS='" + strSCheckUser + "',CheckUserD='" + strDCheckUser + "',CheckUserB='" + strBCheckUser + "',";
                                strSql = strSql + "CheckUserF='" + strFCheckUser + "',CheckUserA='" + strACheckUser + "',CheckUserC='" + strCCheckUser + "',CheckUserT='" + strTCheckUser + "',CheckUserAN='" + strANCheckUser + "',CheckUserO='" + strOCheckUser + "',RubricJWrite='" + strJWriteAnswer + "',RubricJOK='" + strJOKAnswer + "',RubricJFen='" + strJGetFen + "',CheckUserJ='" + strJCheckUser + "' where UserCode=@UserCode and PaperID=" + intPaperID;
                            }
                            // ExecuteUserSql binds @UserCode and @UserCodeTrim, which the two
                            // statement forms use.
                            ExecuteUserSql(strSql);

                            string strConnDB = ConfigurationSettings.AppSettings["strConn"];
                            SqlConnection myConnDB = new SqlConnection(strConnDB);
                            myConnDB.Open();
                            // This second update needs the row to exist, which is why it runs
                            // after the insert-or-update above. It writes the four write/OK pairs
                            // through SqlDbType.Text parameters instead of quoted literals, and it
                            // matches on the untrimmed user code.
                            SqlCommand myComm = new SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK  where UserCode=@UserCode and PaperID=" + intPaperID, myConnDB);
                            myComm.Parameters.Add("@RubricAWrite", System.Data.SqlDbType.Text).Value = strAWriteAnswer;
                            myComm.Parameters.Add("@RubricAOK", System.Data.SqlDbType.Text).Value = strAOKAnswer;
                            myComm.Parameters.Add("@RubricCWrite", System.Data.SqlDbType.Text).Value = strCWriteAnswer;
                            myComm.Parameters.Add("@RubricCOK", System.Data.SqlDbType.Text).Value = strCOKAnswer;
                            myComm.Parameters.Add("@RubricTWrite", System.Data.SqlDbType.Text).Value = strTWriteAnswer;
                            myComm.Parameters.Add("@RubricTOK", System.Data.SqlDbType.Text).Value = strTOKAnswer;
                            myComm.Parameters.Add("@RubricANWrite", System.Data.SqlDbType.Text).Value = strANWriteAnswer;
                            myComm.Parameters.Add("@RubricANOK", System.Data.SqlDbType.Text).Value = strANOKAnswer;
                            myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value);
                            myComm.ExecuteNonQuery();
                            myComm.Dispose();
                            myConnDB.Close();
                            myConnDB.Dispose();

                            //如果试卷中不含有需手动批改的题型的话
                            if (strJCheckUser != "还未批改" && strFCheckUser != "还未批改" && DataGridE.Visible == false && DataGridF.Visible == false && DataGridG.Visible == false && DataGridH.Visible == false && DataGridI.Visible == false)
                            {
                                EditUserStatus("E");//设置考试状态为交卷(已评卷)
                                //记录考生考试成绩
                                UpdateUserStudyFen();
                            }
                            else
                                EditUserStatus("D");//设置考试状态为交卷(未评卷)

                            // ExamType "A" returns the opener to ExamHistoryList, "B" to
                            // StudyHistoryList and "C" to TestExamList. Any other type leaves the
                            // URL empty.
                            string strBackURL = "";
                            switch (strExamType.Trim())
                            {
                                case "A":
                                    {
                                        strBackURL = "../Persion/ExamHistoryList.aspx";
                                        break;
                                    }
                                case "B":
                                    {
                                        strBackURL = "../Persion/StudyHistoryList.aspx";
                                        break;
                                    }
                                case "C":
                                    {
                                        strBackURL = "TestExamList.aspx";
                                        break;
                                    }
                            }

                            // Sends the top frame to index.htm, closes this window and points the
                            // opener at the chosen list.
                            Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='" + strBackURL + "';</script>");
                        }
                        catch
                        {
                            // Any exception anywhere in the submit block lands here. The status
                            // becomes "G" and the opener is sent to the system error page,
                            // whatever partial writes already happened.
                            EditUserStatus("G");//设置考试状态为交卷(出现严重错误)
                            Response.Write("<script>top.location.href='index.htm';self.close();window.opener.location.href='../SysError.aspx';</script>");
                        }
                    }

                    //自动保存代码
                    if (txtHideComm.Value.Trim() == "AutoSaveExam")
                    {
                        // The inner catch swallows every failure, so an autosave error shows
                        // nothing to the user. The finally still picks a fresh value for
                        // RndSaveTime, so the field is reset on every AutoSaveExam post, failed or
                        // not.
                        try
                        {
                            try
                            {
                                // Repeats the grid calls of the submit branch, so the saved row
                                // reflects the answers as posted now.
                                if (DataGridA.Visible == true) GetADataFen();
                                if (DataGridB.Visible == true) GetBDataFen();
                                if (DataGridC.Visible == true) GetCDataFen();
                                if (DataGridD.Visible == true) GetDDataFen();
                                if (DataGridE.Visible == true) GetEDataFen();
                                if (DataGridF.Visible == true) GetFDataFen();
                                if (DataGridG.Visible == true) GetGDataFen();
                                if (DataGridH.Visible == true) GetHDataFen();
                                if (DataGridI.Visible == true) GetIDataFen();
                                if (DataGridJ.Visible == true) GetJDataFen();

                                string strSql = "";
                                // The insert-or-update is built the same way as on submit. It is
                                // not run on its own, but joined with the ExamUser update below
                                // into one batch.
                                if (GetUserValue("select PaperID from CheckPaper where UserCode=@UserCode and PaperID=" + intPaperID, "PaperID") == "")
                                {
                                    strSql = "Insert into CheckPaper(PaperID,UserCode,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ) values("
                                    + intPaperID + ",@UserCodeTrim,'" + strSWriteAnswer + "','" + strSOKAnswer + "','" + strSGetFen + "','" + strDWriteAnswer + "','" + strDOKAnswer + "','" + strDGetFen + "','" + strBWriteAnswer + "','" + strBOKAnswer + "','" + strBGetFen + "','" + strFWriteAnswer + "','" + strFOKAnswer + "','" + strFGetFen + "','";
                                    strSql = strSql + strAGetFen + "','" + strCGetFen + "','" + strTGetFen + "','" + strANGetFen + "','" + strOWriteAnswer + "','" + strOOKAnswer + "','" + strOGetFen + "'";
                                    strSql = strSql + ",'" + strSCheckUser + "','" + strDCheckUser + "','" + strBCheckUser + "','" + strFCheckUser + "','" + strACheckUser + "','" + strCCheckUser + "','" + strTCheckUser + "','" + strANCheckUser + "','" + strOCheckUser + "','" + strJWriteAnswer + "','" + strJOKAnswer + "','" + strJGetFen + "','" + strJCheckUser + "')";
                                }
                                else
                                {
                                    strSql = "update CheckPaper set RubricSWrite='" + strSWriteAnswer + "',RubricSOK='" + strSOKAnswer + "',RubricSFen='" + strSGetFen + "',RubricDWrite='" + strDWriteAnswer + "',RubricDOK='" + strDOKAnswer + "',RubricDFen='" + strDGetFen + "',";
                                    strSql = strSql + "RubricBWrite='" + strBWriteAnswer + "',RubricBOK='" + strBOKAnswer + "',RubricBFen='" + strBGetFen + "',RubricFWrite='" + strFWriteAnswer + "',RubricFOK='" + strFOKAnswer + "',RubricFFen='" + strFGetFen + "',";
                                    strSql = strSql + "RubricAFen='" + strAGetFen + "',RubricCFen='" + strCGetFen + "',";
                                    strSql = strSql + "RubricTFen='" + strTGetFen + "',RubricANFen='" + strANGetFen + "',";

                                    strSql = strSql + "RubricOWrite='" + strOWriteAnswer + "',RubricOOK='" + strOOKAnswer + "',RubricOFen='" + strOGetFen + "',CheckUserS='" + strSCheckUser + "',CheckUserD='" + strDCheckUser + "',CheckUserB='" + strBCheckUser + "',";

                                    strSql = strSql + "CheckUserF='" + strFCheckUser + "',CheckUserA='" + strACheckUser + "',CheckUserC='" + strCCheckUser + "',CheckUserT='" + strTCheckUser + "',CheckUserAN='" + strANCheckUser + "',CheckUserO='" + strOCheckUser + "',RubricJWrite='" + strJWriteAnswer + "',RubricJOK='" + strJOKAnswer + "',RubricJFen='" + strJGetFen + "',CheckUserJ='" + strJCheckUser + "' where UserCode=@UserCode and PaperID=" + intPaperID;
                                }

                                // labTime holds the paper's total minutes and the posted SumTime
                                // the minutes left, so their difference is the time used. Example:
                                // 60 and 45 give 15, and a StartTime of 09:00:00 then yields an
                                // EndTime of 09:15:00 in the server culture's long time format.
                                // Empty or non-numeric values throw into the silent catch, and
                                // then nothing is saved.
                                int intPaperSumTime = Convert.ToInt32(labTime.Text.Trim());

                                int intSumTime = Convert.ToInt32(SumTime.Value.Trim());
                                int intLastSumTime = intPaperSumTime - intSumTime;
                                // EndTime is stored together with IsSave '1' in the same batch as
                                // the CheckPaper write. The ExamUser row is matched on the trimmed
                                // user code.
                                string strEndTime = Convert.ToDateTime(StartTime.Value.Trim()).AddMinutes(intLastSumTime).ToLongTimeString();

                                //记录考试用时
                                ExecuteUserSql(strSql + ";update ExamUser set IsSave='1',EndTime='" + strEndTime + "' where UserCode=@UserCodeTrim and PaperID=" + intPaperID);

                                // Runs after the batch so that the CheckPaper row it updates
                                // already exists.
                                string strConnDB = ConfigurationSettings.AppSettings["strConn"];
                                SqlConnection myConnDB = new SqlConnection(strConnDB);
                                myConnDB.Open();
                                SqlCommand myComm = new SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK  where UserCode=@UserCode and PaperID=" + intPaperID, myConnDB);
                                myComm.Parameters.Add("@RubricAWrite", System.Data.SqlDbType.Text).Value = strAWriteAnswer;
                                myComm.Parameters.Add("@RubricAOK", System.Data.SqlDbType.Text).Value = strAOKAnswer;
                                myComm.Parameters.Add("@RubricCWrite", System.Data.SqlDbType.Text).Value = strCWriteAnswer;
                                myComm.Parameters.Add("@RubricCOK", System.Data.SqlDbType.Text).Value = strCOKAnswer;
                                myComm.Parameters.Add("@RubricTWrite", System.Data.SqlDbType.Text).Value = strTWriteAnswer;
                                myComm.Parameters.Add("@RubricTOK", System.Data.SqlDbType.Text).Value = strTOKAnswer;
                                myComm.Parameters.Add("@RubricANWrite", System.Data.SqlDbType.Text).Value = strANWriteAnswer;
                                myComm.Parameters.Add("@RubricANOK", System.Data.SqlDbType.Text).Value = strANOKAnswer;
                                myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value);
                                myComm.ExecuteNonQuery();
                                myComm.Dispose();
                                myConnDB.Close();
                                myConnDB.Dispose();
                            }
                            catch
                            {
                            }
                        }
                        finally
                        {
                            //随机生成20-30秒的间隔
                            RndSaveTime.Value = "0";
                            // A new Random is created for each post, and its value is clamped to
                            // 20..30 exactly as on first load.
                            Random myRnd = new Random();
                            int intRndNumber = myRnd.Next(60);
                            if (intRndNumber < 20) RndSaveTime.Value = "20";
                            else
                                if (intRndNumber > 30) RndSaveTime.Value = "30";
                                else
                                    RndSaveTime.Value = intRndNumber.ToString();
                        }
                    }

                    //手动保存代码
                    if (txtHideComm.Value.Trim() == "SaveExam")
                    {
                        try
                        {
                            try
                            {
                                // Manual save repeats the autosave steps, then also recomputes the
                                // remaining time and confirms with an alert. As with autosave, any
                                // failure is silent.
                                if (DataGridA.Visible == true) GetADataFen();
                                if (DataGridB.Visible == true) GetBDataFen();
                                if (DataGridC.Visible == true) GetCDataFen();
                                if (DataGridD.Visible == true) GetDDataFen();
                                if (DataGridE.Visible == true) GetEDataFen();
                                if (DataGridF.Visible == true) GetFDataFen();
                                if (DataGridG.Visible == true) GetGDataFen();
                                if (DataGridH.Visible == true) GetHDataFen();
                                if (DataGridI.Visible == true) GetIDataFen();
                                if (DataGridJ.Visible == true) GetJDataFen();

                                string strSql = "";
                                if (GetUserValue("select PaperID from CheckPaper where UserCode=@UserCode and PaperID=" + intPaperID, "PaperID") == "")
                                {
                                    strSql = "Insert into CheckPaper(PaperID,UserCode,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ) values("
                                    + intPaperID + ",@UserCodeTrim,'" + strSWriteAnswer + "','" + strSOKAnswer + "','" + strSGetFen + "','" + strDWriteAnswer + "','" + strDOKAnswer + "','" + strDGetFen + "','" + strBWriteAnswer + "','" + strBOKAnswer + "','" + strBGetFen + "','" + strFWriteAnswer + "','" + strFOKAnswer + "','" + strFGetFen + "','";
                                    strSql = strSql + strAGetFen + "','" + strCGetFen + "','" + strTGetFen + "','" + strANGetFen + "','" + strOWriteAnswer + "','" + strOOKAnswer + "','" + strOGetFen + "'";
                                    strSql = strSql + ",'" + strSCheckUser + "','" + strDCheckUser + "','" + strBCheckUser + "','" + strFCheckUser + "','" + strACheckUser + "','" + strCCheckUser + "','" + strTCheckUser + "','" + strANCheckUser + "','" + strOCheckUser + "','" + strJWriteAnswer + "','" + strJOKAnswer + "','" + strJGetFen + "','" + strJCheckUser + "')";
                                }
                                else
                                {
                                    strSql = "update CheckPaper set RubricSWrite='" + strSWriteAnswer + "',RubricSOK='" + strSOKAnswer + "',RubricSFen='" + strSGetFen + "',RubricDWrite='" + strDWriteAnswer + "',RubricDOK='" + strDOKAnswer + "',RubricDFen='" + strDGetFen + "',";
                                    strSql = strSql + "RubricBWrite='" + strBWriteAnswer + "',RubricBOK='" + strBOKAnswer + "',RubricBFen='" + strBGetFen + "',RubricFWrite='" + strFWriteAnswer + "',RubricFOK='" + strFOKAnswer + "',RubricFFen='" + strFGetFen + "',";
                                    strSql = strSql + "RubricAFen='" + strAGetFen + "',RubricCFen='" + strCGetFen + "',";
                                    strSql = strSql + "RubricTFen='" + strTGetFen + "',RubricANFen='" + strANGetFen + "',";

                                    strSql = strSql + "RubricOWrite='" + strOWriteAnswer + "',RubricOOK='" + strOOKAnswer + "',RubricOFen='" + strOGetFen + "',CheckUserS='" + strSCheckUser + "',CheckUserD='" + strDCheckUser + "',CheckUserB='" + strBCheckUser + "',";

                                    strSql = strSql + "CheckUserF='" + strFCheckUser + "',CheckUserA='" + strACheckUser + "',CheckUserC='" + strCCheckUser + "',CheckUserT='" + strTCheckUser + "',CheckUserAN='" + strANCheckUser + "',CheckUserO='" + strOCheckUser + "',RubricJWrite='" + strJWriteAnswer + "',RubricJOK='" + strJOKAnswer + "',RubricJFen='" + strJGetFen + "',CheckUserJ='" + strJCheckUser + "' where UserCode=@UserCode and PaperID=" + intPaperID;
                                }

                                // Uses the same used-time arithmetic as autosave to derive the
                                // stored EndTime.
                                int intPaperSumTime = Convert.ToInt32(labTime.Text.Trim());

                                int intSumTime = Convert.ToInt32(SumTime.Value.Trim());
                                int intLastSumTime = intPaperSumTime - intSumTime;
                                string strEndTime = Convert.ToDateTime(StartTime.Value.Trim()).AddMinutes(intLastSumTime).ToLongTimeString();

                                //记录考试用时
                                ExecuteUserSql(strSql + ";update ExamUser set IsSave='1',EndTime='" + strEndTime + "' where UserCode=@UserCodeTrim and PaperID=" + intPaperID);

                                string strConnDB = ConfigurationSettings.AppSettings["strConn"];
                                SqlConnection myConnDB = new SqlConnection(strConnDB);
                                myConnDB.Open();
                                SqlCommand myComm = new SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK  where UserCode=@UserCode and PaperID=" + intPaperID, myConnDB);
                                myComm.Parameters.Add("@RubricAWrite", System.Data.SqlDbType.Text).Value = strAWriteAnswer;
                                myComm.Parameters.Add("@RubricAOK", System.Data.SqlDbType.Text).Value = strAOKAnswer;
                                myComm.Parameters.Add("@RubricCWrite", System.Data.SqlDbType.Text).Value = strCWriteAnswer;
                                myComm.Parameters.Add("@RubricCOK", System.Data.SqlDbType.Text).Value = strCOKAnswer;
                                myComm.Parameters.Add("@RubricTWrite", System.Data.SqlDbType.Text).Value = strTWriteAnswer;
                                myComm.Parameters.Add("@RubricTOK", System.Data.SqlDbType.Text).Value = strTOKAnswer;
                                myComm.Parameters.Add("@RubricANWrite", System.Data.SqlDbType.Text).Value = strANWriteAnswer;
                                myComm.Parameters.Add("@RubricANOK", System.Data.SqlDbType.Text).Value = strANOKAnswer;
                                myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value);
                                myComm.ExecuteNonQuery();
                                myComm.Dispose();
                                myConnDB.Close();
                                myConnDB.Dispose();

                                // The remaining time is recomputed from the login time in view
                                // state and written back to SumTime. Convert.ToInt16 rounds the
                                // elapsed minutes to the nearest whole number, with ties to even.
                                // Example: a paper time of 90 and 30.4 elapsed minutes give 30, so
                                // SumTime becomes 90 - 30 - 1 = 59. Once elapsed exceeds the paper
                                // time, SumTime is set to 6.
                                DateTime myLoginTime = Convert.ToDateTime(this.ViewState["LoginTime"].ToString());
                                TimeSpan myTimeSpan = DateTime.Now - myLoginTime;
                                int intLogin2ExamTime = Convert.ToInt16(myTimeSpan.TotalMinutes);
                                // PaperSumTime must already be in view state. If it is absent,
                                // ToString throws and the catch ends the request silently, after
                                // the answers were already written.
                                int intPaperSumTimeTemp = Convert.ToInt16(this.ViewState["PaperSumTime"].ToString());
                                if (intLogin2ExamTime > intPaperSumTimeTemp) SumTime.Value = "6";
                                else
                                {
                                    int intLastTime = (intPaperSumTimeTemp - intLogin2ExamTime) - 1;
                                    SumTime.Value = intLastTime.ToString();
                                }
                                // The alert is reached only if the save and the time recalculation
                                // both succeeded.
                                Response.Write("<script>alert('人工保存成功！\\n\\n系统会自动保存,不用频繁操作！\\n\\n(停留至此系统一样会计时)！')</script>");
                            }
                            catch
                            {
                            }
                        }
                        finally
                        {
                            //随机生成20-30秒的间隔
                            RndSaveTime.Value = "0";
                            Random myRnd = new Random();
                            int intRndNumber = myRnd.Next(60);
                            if (intRndNumber < 20) RndSaveTime.Value = "20";
                            else
                                if (intRndNumber > 30) RndSaveTime.Value = "30";
                                else
                                    RndSaveTime.Value = intRndNumber.ToString();
                        }
                    }

                    //检查代码
                    if (txtHideComm.Value.Trim() == "CheckExam")
                    {
                        // CheckExam refreshes SumTime first with the same rule as manual save:
                        // elapsed minutes above the paper time give 6, otherwise the result is
                        // paper time minus elapsed minus one. This part sits outside the try, so a
                        // missing LoginTime or PaperSumTime throws out of Page_Load.
                        DateTime myLoginTime = Convert.ToDateTime(this.ViewState["LoginTime"].ToString());
                        TimeSpan myTimeSpan = DateTime.Now - myLoginTime;
                        int intLogin2ExamTime = Convert.ToInt16(myTimeSpan.TotalMinutes);
                        int intPaperSumTimeTemp = Convert.ToInt16(this.ViewState["PaperSumTime"].ToString());
                        if (intLogin2ExamTime > intPaperSumTimeTemp) SumTime.Value = "6";
                        else
                        {
                            int intLastTime = (intPaperSumTimeTemp - intLogin2ExamTime) - 1;
                            SumTime.Value = intLastTime.ToString();
                        }

                        // Cleared so that the final test can tell whether any grid reported an
                        // incomplete item during this click.
                        labCheckRubricInfo.Text = "";

                        // i is shared across all grid loops and reset before each one.
                        int i = 0;
                        string strTemp = "0";

                        try
                        {
                            #region 01

                            // Each click reports at most one unanswered item and then stops.
                            // txtCheckID holds the index last reported, and only items with a
                            // larger index qualify, so repeated clicks walk forward. Example: with
                            // items 1 and 3 of grid A unanswered and txtCheckID at -1, the first
                            // click reports 1, the next reports 3, and the next finds none, sets
                            // -1 and moves on to grid B. The same txtCheckID is shared by every
                            // grid.
                            if (DataGridA.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridA.Items.Count; i++)
                                {
                                    RadioButtonList RBLA = (RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");

                                    // The && order means txtCheckID is parsed only for an
                                    // unanswered item. An empty or non-numeric value then throws
                                    // into the empty catch at the end.
                                    if (RBLA.SelectedIndex == -1 && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "单选题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }


                                // The loop ends only by return or by reaching the item count, so
                                // arriving here means no qualifying item remained. Setting -1 lets
                                // the next grid start from its first item.
                                if (i == DataGridA.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion

                            #region 02
                            if (DataGridB.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridB.Items.Count; i++)
                                {
                                    // A multiple-choice item counts as unanswered when no box is
                                    // ticked.
                                    CheckBoxList CBLB = (CheckBoxList)DataGridB.Items[i].FindControl("CBLBData");

                                    if (CBLB.SelectedIndex == -1 && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "多选题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridB.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion

                            #region 03

                            if (DataGridC.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridC.Items.Count; i++)
                                {
                                    // True/false items use a radio list, checked the same way as
                                    // single choice.
                                    RadioButtonList RBLC = (RadioButtonList)DataGridC.Items[i].FindControl("RBLCData");

                                    if (RBLC.SelectedIndex == -1 && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "判断题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridC.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion

                            #region 04

                            if (DataGridD.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridD.Items.Count; i++)
                                {
                                    TextBox txtDAnswerA = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerA");
                                    TextBox txtDAnswerB = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerB");
                                    TextBox txtDAnswerC = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerC");
                                    TextBox txtDAnswerD = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerD");
                                    TextBox txtDAnswerE = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerE");
                                    TextBox txtDAnswerF = (TextBox)DataGridD.Items[i].FindControl("txtDAnswerF");

                                    // A fill-in item counts as unanswered only when all six blanks
                                    // are empty after trimming. One filled blank is enough for it
                                    // to pass.
                                    if (txtDAnswerA.Text.Trim() == "" && txtDAnswerB.Text.Trim() == "" && txtDAnswerC.Text.Trim() == "" && txtDAnswerD.Text.Trim() == "" && txtDAnswerE.Text.Trim() == "" && txtDAnswerF.Text.Trim() == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "填空题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridD.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion

                            #region 05

                            if (DataGridE.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridE.Items.Count; i++)
                                {
                                    // Grids E to H use one text box per item, which counts as
                                    // unanswered when it trims to empty.
                                    TextBox txtEAnswer = (TextBox)DataGridE.Items[i].FindControl("txtEAnswer");
                                    if (txtEAnswer.Text.Trim() == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "简答题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                // As in each grid, reaching the end resets the walk so the
                                // following grid starts from its first item.
                                if (i == DataGridE.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion
                            #region 06

                            if (DataGridF.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridF.Items.Count; i++)
                                {
                                    TextBox txtFAnswer = (TextBox)DataGridF.Items[i].FindControl("txtFAnswer");
                                    if (txtFAnswer.Text.Trim() == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "作文题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridF.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion
                            #region 07

                            if (DataGridG.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridG.Items.Count; i++)
                                {
                                    TextBox txtGAnswer = (TextBox)DataGridG.Items[i].FindControl("txtGAnswer");
                                    if (txtGAnswer.Text.Trim() == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "论述题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridG.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion
                            #region 08


                            if (DataGridH.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridH.Items.Count; i++)
                                {
                                    TextBox txtHAnswer = (TextBox)DataGridH.Items[i].FindControl("txtHAnswer");
                                    if (txtHAnswer.Text.Trim() == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {
                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "分析题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                if (i == DataGridH.Items.Count)
                                    txtCheckID.Value = "-1";
                            }
                            #endregion
                            #region 09




                            if (DataGridI.Visible == true)
                            {
                                GetIDataFen();

                                string strSql = "";
                                if (GetUserValue("select PaperID from CheckPaper where UserCode=@UserCode and PaperID=" + intPaperID, "PaperID") == "")
                                {
                                    strSql = "Insert into CheckPaper(PaperID,UserCode,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ) values("
                                    + intPaperID + ",@UserCodeTrim,'" + strSWriteAnswer + "','" + strSOKAnswer + "','" + strSGetFen + "','" + strDWriteAnswer + "','" + strDOKAnswer + "','" + strDGetFen + "','" + strBWriteAnswer + "','" + strBOKAnswer + "','" + strBGetFen + "','" + strFWriteAnswer + "','" + strFOKAnswer + "','" + strFGetFen + "','";
                                    strSql = strSql + strAGetFen + "','" + strCGetFen + "','" + strTGetFen + "','" + strANGetFen + "','" + strOWriteAnswer + "','" + strOOKAnswer + "','" + strOGetFen + "'";
                                    strSql = strSql + ",'" + strSCheckUser + "','" + strDCheckUser + "','" + strBCheckUser + "','" + strFCheckUser + "','" + strACheckUser + "','" + strCCheckUser + "','" + strTCheckUser + "','" + strANCheckUser + "','" + strOCheckUser + "','" + strJWriteAnswer + "','" + strJOKAnswer + "','" + strJGetFen + "','" + strJCheckUser + "')";
                                }
                                else
                                {
                                    strSql = "update CheckPaper set RubricSWrite='" + strSWriteAnswer + "',RubricSOK='" + strSOKAnswer + "',RubricSFen='" + strSGetFen + "',RubricDWrite='" + strDWriteAnswer + "',RubricDOK='" + strDOKAnswer + "',RubricDFen='" + strDGetFen + "',";
                                    strSql = strSql + "RubricBWrite='" + strBWriteAnswer + "',RubricBOK='" + strBOKAnswer + "',RubricBFen='" + strBGetFen + "',RubricFWrite='" + strFWriteAnswer + "',RubricFOK='" + strFOKAnswer + "',RubricFFen='" + strFGetFen + "',";
                                    strSql = strSql + "RubricAFen='" + strAGetFen + "',RubricCFen='" + strCGetFen + "',";
                                    strSql = strSql + "RubricTFen='" + strTGetFen + "',RubricANFen='" + strANGetFen + "',";
                                    strSql = strSql + "RubricOWrite='" + strOWriteAnswer + "',RubricOOK='" + strOOKAnswer + "',RubricOFen='" + strOGetFen + "',CheckUserS='" + strSCheckUser + "',CheckUserD='" + strDCheckUser + "',CheckUserB='" + strBCheckUser + "',";
                                    strSql = strSql + "CheckUserF='" + strFCheckUser + "',CheckUserA='" + strACheckUser + "',CheckUserC='" + strCCheckUser + "',CheckUserT='" + strTCheckUser + "',CheckUserAN='" + strANCheckUser + "',CheckUserO='" + strOCheckUser + "',RubricJWrite='" + strJWriteAnswer + "',RubricJOK='" + strJOKAnswer + "',RubricJFen='" + strJGetFen + "',CheckUserJ='" + strJCheckUser + "' where UserCode=@UserCode and PaperID=" + intPaperID;
                                }
                                ExecuteUserSql(strSql);

                                string strConnDB = ConfigurationSettings.AppSettings["strConn"];
                                SqlConnection myConnDB = new SqlConnection(strConnDB);
                                myConnDB.Open();
                                SqlCommand myComm = new SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK  where UserCode=@UserCode and PaperID=" + intPaperID, myConnDB);
                                myComm.Parameters.Add("@RubricAWrite", System.Data.SqlDbType.Text).Value = strAWriteAnswer;
                                myComm.Parameters.Add("@RubricAOK", System.Data.SqlDbType.Text).Value = strAOKAnswer;
                                myComm.Parameters.Add("@RubricCWrite", System.Data.SqlDbType.Text).Value = strCWriteAnswer;
                                myComm.Parameters.Add("@RubricCOK", System.Data.SqlDbType.Text).Value = strCOKAnswer;
                                myComm.Parameters.Add("@RubricTWrite", System.Data.SqlDbType.Text).Value = strTWriteAnswer;
                                myComm.Parameters.Add("@RubricTOK", System.Data.SqlDbType.Text).Value = strTOKAnswer;
                                myComm.Parameters.Add("@RubricANWrite", System.Data.SqlDbType.Text).Value = strANWriteAnswer;
                                myComm.Parameters.Add("@RubricANOK", System.Data.SqlDbType.Text).Value = strANOKAnswer;
                                myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value);
                                myComm.ExecuteNonQuery();
                                // The parameterized update again follows the insert-or-update, so
                                // the row exists when it runs.
                                myComm.Dispose();
                                myConnDB.Close();
                                myConnDB.Dispose();
                                //得到上传的文件集
                                HttpFileCollection files = HttpContext.Current.Request.Files;
                            
                                //循环取得文件集中的每一个文件 
                                for (i = 0; i < DataGridI.Items.Count; i++)
                                {
                                    // Files are paired with items by position: item i takes the
                                    // i-th posted file, so the posted form needs one file input
                                    // per row, in row order. An item counts as unanswered when its
                                    // input had no file chosen. Fewer posted files than rows makes
                                    // the indexer throw into the empty catch.
                                    HttpPostedFile file = files[i];
                                    string strFile;                       //文件名
                                    strFile = "";
                                    // GetFileName strips any client-side path and keeps only the
                                    // name, which is empty when no file was chosen.
                                    strFile = Path.GetFileName(file.FileName);
                                    if (strFile == "" && txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                    {

                                        strTemp = Convert.ToString(i + 1);

                                        labCheckRubricInfo.Text = "操作题:第(" + strTemp + ")题未完成！";
                                        txtCheckID.Value = i.ToString();
                                        return;

                                    }
                                }

                                // The loop variable reused from the file loop equals the item
                                // count here only if no item was reported.
                                if (i == DataGridI.Items.Count)
                                    txtCheckID.Value = "-1";
                            }

                            #endregion


                            #region 10


                            if (DataGridJ.Visible == true)
                            {
                                i = 0;
                                for (; i < DataGridJ.Items.Count; i++)
                                {
                                   TextBox txtJAnswer=(TextBox)DataGridJ.Items[i].FindControl("txtJAnswer");

                                   // Comprehensive items get two checks. An empty answer follows
                                   // the txtCheckID walk, while a non-empty one is compared part
                                   // by part with the reference answer.
                                   if (txtJAnswer.Text.Trim() == "")
                                   {
                                      if (txtCheckID.Value != i.ToString() && Convert.ToInt32(txtCheckID.Value) < i)
                                      {

                                         strTemp = Convert.ToString(i + 1);

                                         labCheckRubricInfo.Text = "综合题:第(" + strTemp + ")题未完成！";
                                         txtCheckID.Value = i.ToString();
                                         return;
                                      }
                                   }
                                   else
                                   {
                                        Label labJOKAnswer=(Label)DataGridJ.Items[i].FindControl("labJOKAnswer");
                                        // Parts are separated by '#', and the part counts must
                                        // match. Example: answer "a#b" against reference "x#y#z"
                                        // gives 2 versus 3 and reports an omission. This check
                                        // does not consult txtCheckID, so the same item is
                                        // reported on every click until its count matches. The
                                        // answer is trimmed before splitting, but the reference is
                                        // not.
                                        if (txtJAnswer.Text.Trim().Split('#').Length != labJOKAnswer.Text.Split('#').Length)
                                        {
                                            strTemp = Convert.ToString(i + 1);
                                            labCheckRubricInfo.Text = "综合题:第(" + strTemp + ")题答题遗漏！";
                                            txtCheckID.Value = i.ToString();
                                            return;
                                        }
                                   }
                                }

                              

                                if (i == DataGridJ.Items.Count)
                                    txtCheckID.Value = "-1";
                            }


                            // Only when no grid left a message is the paper declared complete. An
                            // exception swallowed by the catch below can also leave the label
                            // empty without this message.
                            if (labCheckRubricInfo.Text.Trim() == "")
                            {
                                labCheckRubricInfo.Text = "试卷全部完成！";
                                return;
                            }

                            #endregion
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds the three user values that statements on this page refer to: the raw code, the
        /// trimmed code and the name. Every command run through GetUserValue and ExecuteUserSql
        /// gets all three, so any statement may use any of them, and a statement that references
        /// fewer still runs.
        /// </summary>
        private void AddUserParameters(SqlCommand myComm)
        {
            myComm.Parameters.AddWithValue("@UserCode", myUserCode.Value);
            myComm.Parameters.AddWithValue("@UserCodeTrim", myUserCode.Value.Trim());
            myComm.Parameters.AddWithValue("@UserName", myUserName.Value);
        }

        /// <summary>
        /// Runs a query with the user parameters and returns the named column of the first row as
        /// text. No row, or a NULL value (DBNull converts to an empty string), gives "". A column
        /// name not in the result throws. The using blocks dispose the connection, command and
        /// reader even when a call fails.
        /// </summary>
        private string GetUserValue(string strSql, string strField)
        {
            string strValue = "";
            using (SqlConnection myConnDB = new SqlConnection(ConfigurationSettings.AppSettings["strConn"]))
            {
                myConnDB.Open();
                using (SqlCommand myComm = new SqlCommand(strSql, myConnDB))
                {
                    AddUserParameters(myComm);
                    using (SqlDataReader myDR = myComm.ExecuteReader())
                    {
                        // Rows after the first are ignored, so the lookups on this page only ever
                        // see one match.
                        if (myDR.Read()) strValue = myDR[strField].ToString();
                    }
                }
            }
            return strValue;
        }

        /// <summary>
        /// Executes a single statement or a ';'-separated batch with the user parameters bound, in
        /// one round trip. No transaction is opened, so in a batch the statements before a failing
        /// one remain applied, and the exception propagates to the caller.
        /// </summary>
        private void ExecuteUserSql(string strSql)
        {
            using (SqlConnection myConnDB = new SqlConnection(ConfigurationSettings.AppSettings["strConn"]))
            {
                myConnDB.Open();
                using (SqlCommand myComm = new SqlCommand(strSql, myConnDB))
                {
                    AddUserParameters(myComm);
                    myComm.ExecuteNonQuery();
                }
            }
        }
    }
}
