/*
 * Runs one user's sitting of an exam paper one question per request, grading and saving each
 * answer as it goes. On first load Page_Load checks the login cookie and the ExamUser row,
 * ShowPaperInfo has ShowRubricID put each type's ordered question IDs into ViewState and create or
 * reset the CheckPaper row, and ShowRubricInfo shows question 0. Each postback grades the question
 * on screen, rewrites that type's '|'-separated answer and score columns, adjusts a running total
 * in ViewState and advances. On EndExam, EditUserStatus and UpdateUserFen total the stored scores
 * and set the final status, and UpdateUserStudyFen may add study credit.
 */
namespace RalvoRa.LineStudyExam {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class FrmShowJoinExamRubric : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Label labTitle;
        /// <summary>
        /// Holds the mark per question for the type on screen, copied by ShowRubricInfo from the
        /// '#'-separated FenDist entry for that type. Grading reads it back on the next postback,
        /// so it relies on the label's view state. For type J it is itself a '_'-separated list of
        /// per-blank marks, not a single number.
        /// </summary>
        protected System.Web.UI.WebControls.Label labFen;
        protected System.Web.UI.WebControls.Label labRecored;
        /// <summary>
        /// Bound by ShowRubricInfo to the RubricInfo row selected by the current question's ID. Its
        /// template controls hold the answer inputs plus hidden labels with the question type, ID
        /// and standard answer, which Page_Load reads on the next postback to decide how to grade.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.Label labRubricListID;
        /// <summary>
        /// Zero-based index of the question being answered or requested, posted back by the
        /// browser. Page_Load compares it with ViewState NowRubricLocation: equal means the grid
        /// holds answers to grade, different means only repositioning happens.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricSortID;
        /// <summary>
        /// Flagged question indices, each written as ',n,' so that removing ',1,' cannot touch
        /// ',12,'. A flag can be appended more than once, and a Replace removes every copy, so
        /// ',3,,3,' becomes empty. The navigation list shows flagged numbers in red.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtErrorID;
        protected System.Web.UI.WebControls.Label labError;
        /// <summary>
        /// Hidden copy of the decoded, quote-doubled user code from the cookie. It is rewritten on
        /// every request and used in the WHERE clauses of the CheckPaper reads and updates.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden ExamUserCode;
        /// <summary>
        /// Set by ShowRubricInfo to 'Y' for the choice types A, B and C and to 'N' for all other
        /// types, for the rendered page to read.
        /// </summary>
        protected System.Web.UI.WebControls.Label labPaperFlag;
        /// <summary>
        /// Posted command text; only the value 'EndExam' is checked, and it makes the graded
        /// postback also finalize the sitting and redirect the opener.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
        /// <summary>
        /// Type of the previously shown question. ShowRubricInfo compares it with the new
        /// question's type, resets labRubricSortID to 0 on a change and increments it otherwise, so
        /// the counter follows consecutive displays of the same type across postbacks.
        /// </summary>
        protected System.Web.UI.WebControls.Label labPerRubricType;
        protected System.Web.UI.WebControls.Label labRubricSortID;
        /// <summary>
        /// Set to '1' when the question shown already has a saved answer or the position has run
        /// past the last question, and to '2' on first display or when a postback keeps the current
        /// position.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtBSubmit;
        /// <summary>
        /// Posted mode for a graded postback: '0' keeps the current index, any other value advances
        /// by one. Answered questions are unflagged in txtErrorID for '1' and flagged for '2'.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSubPaper;
        /// <summary>
        /// Cookie objects read in Page_Load; only ExamUserCode is tested for presence before all
        /// six values are URL-decoded.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myDeptName = null;
        private HttpCookie myUserStyle = null;
        /// <summary>
        /// Helper object used for most database work here through GetValues and ExecuteSql, and for
        /// type headings, string checks and text conversion.
        /// </summary>
        private PublicFun objFun = new PublicFun();
        /// <summary>
        /// Paper ID parsed from the request on every load; every query on this page is scoped by it
        /// together with the user code.
        /// </summary>
        private int intPaperID = 0;
        /// <summary>
        /// Exam mode from the request. It filters PaperInfo.PaperStatus in ShowPaperInfo, and its
        /// values 'A', 'B' and 'C' choose the log text on first load and the page the opener is
        /// sent to after finishing.
        /// </summary>
        private string strExamType = "";
        /// <summary>
        /// ExamUser.IsSave read on first load and copied to ViewState; ShowRubricID resets existing
        /// CheckPaper columns only when it is '0', and EditUserStatus('B') sets the stored value to
        /// '1' afterwards.
        /// </summary>
        private string strIsSave = "";
        /// <summary>
        /// Exam name loaded by ShowPaperInfo and used in the log entry written right after that
        /// call on first load.
        /// </summary>
        private string strExamName = "";
        /// <summary>
        /// Set by UpdateUserFen to 'D' or 'E'. Fields do not persist between requests, so Page_Load
        /// can read it only after EditUserStatus('C') has run UpdateUserFen earlier in the same
        /// request.
        /// </summary>
        private string strPaperUserFlag = "";//交卷后写入的考试状态(E:已批改完成)
        /// <summary>
        /// Handles every request. The first load validates the user and sitting, loads the paper,
        /// marks it started and shows question 0. A postback grades the question on screen when the
        /// posted index matches, saves it, optionally finishes the exam, then repositions. Both
        /// paths end by rebuilding the numbered navigation links, except when the blocked-sitting
        /// return or the missing-cookie redirect ends the request early.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
   
            //读取cookie值
            myUserCode = new HttpCookie("ExamUserCode");
            // Each freshly created cookie is immediately replaced by the request's own cookie
            // object, which is null when the browser did not send that cookie.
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
            // A missing or empty user code sends the top window to Index.htm and closes this one;
            // Response.End stops the request so none of the code below runs.
            if (myUserCode == null || myUserCode.Value == "") {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else {
                // Values are URL-decoded; user code and name additionally get each single quote
                // doubled because they are pasted into quoted SQL literals further on.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value).Replace("'", "''");
                myUserName.Value = Server.UrlDecode(myUserName.Value).Replace("'", "''");
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myDeptName.Value = Server.UrlDecode(myDeptName.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                // PaperID and ExamType must be present in the request, and PaperID must parse as
                // an integer, or these lines throw before any page output.
                intPaperID = Convert.ToInt32(Request["PaperID"].ToString());
                strExamType = objFun.CheckString(Request["ExamType"].ToString());

                // First load: seeds every ViewState key that later postbacks read, so a postback
                // never meets an unset NowRubricLocation, SumRubricListID, RubricFen, RubricMemo
                // or PaperSumFen. ShowPaperInfo then adds the per-type ID lists and the PaperFlag
                // value.
                if (!IsPostBack) {
                    labPerRubricType.Text = "";
                    labRubricSortID.Text = "0";
                    // Reloads the window that opened this page so its list reflects the sitting
                    // now being entered.
                    Response.Write("<script>top.opener.location.reload()</script>");
					// Running score kept as a string; grading adds and subtracts from it and
					// UpdateUserStudyFen reads it. It is reset to '0' on every first load, while
					// the per-question scores stored in CheckPaper are not.
					ViewState["PaperSumFen"] = "0";
                    ViewState["SumRubricListID"] = "";
                    ViewState["RubricMemo"] = "";
                    ViewState["RubricSort"] = "";
                    ViewState["RubricFen"] = "";
                    ViewState["NowRubricLocation"] = "0";
                    // Copies the quote-doubled user code into the hidden field used by the
                    // CheckPaper queries during grading.
                    ExamUserCode.Value = myUserCode.Value;
                    //判断此身份证号的试卷是否已经考试
                    string strExamFlag = "";
                    string strUserFlag = "";
                    System.Data.SqlClient.SqlConnection myConn2 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                    myConn2.Open();
                    // Reads this user's ExamUser row for the paper. If no row comes back, the
                    // three flags stay empty and ViewState IsSave is not set.
                    System.Data.SqlClient.SqlCommand myCmd2 = new System.Data.SqlClient.SqlCommand("select ExamType,Flag,IsSave from ExamUser where UserCode='" + myUserCode.Value.Trim() + "' and PaperID=" + intPaperID, myConn2);
                    // SequentialAccess requires columns to be read in select order, which the
                    // three reads below follow: ExamType, then Flag, then IsSave.
                    System.Data.SqlClient.SqlDataReader myDataReader2 = myCmd2.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
                    if (myDataReader2.Read()) {
                        strExamFlag = myDataReader2["ExamType"].ToString();
                        strUserFlag = myDataReader2["Flag"].ToString();
                        strIsSave = myDataReader2["IsSave"].ToString();
                        ViewState["IsSave"] = strIsSave;
                    }
                    myDataReader2.Close();
                    myCmd2.Dispose();
                    myConn2.Close();
                    myConn2.Dispose();
                    // A formal exam, ExamType 'A', can be opened only while the user's Flag is
                    // still 'A'; any other flag shows a refusal, closes the window and returns
                    // before the paper is loaded or the navigation list is built.
                    if (strExamFlag == "A" && strUserFlag != "A") {
                        Response.Write("<script>alert('对不起，此份试卷您正在考试中或已经交卷或停考，无法再操作！');window.close();</script>");
                        return;
                    }
                    // Fills the per-type ViewState lists and appends every question ID, grouped by
                    // type in the fixed order A to J, to SumRubricListID; it also creates or
                    // resets the CheckPaper row.
                    ShowPaperInfo();
				
					// Drops the last character of the combined ID list, which the code treats as a
					// trailing separator, so that Split(',') later yields one entry per question
					// and the count shown in the navigation matches.
					if (((string)ViewState["SumRubricListID"]).Length > 1)
						ViewState["SumRubricListID"] = ((string)ViewState["SumRubricListID"]).Substring(0,((string)ViewState["SumRubricListID"]).Length - 1);

                    //删除试卷日志,增加试卷日志
                    string strTmp = "delete from Systip where GetNumber='" + myUserCode.Value + "' and FormTable='PaperInfo' and FormID=" + intPaperID + "";
                    // Deletes this user's Systip entries for the paper and appends one SysLogInfo
                    // insert whose text names the mode: formal exam for 'A', online practice for
                    // 'B', mock exam for 'C'. Any other mode runs only the delete. Both statements
                    // reach ExecuteSql as one ';'-joined batch.
                    switch (strExamType.Trim()) {
                        case "A":
                            strTmp = strTmp + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + strExamName + "]正规考试！','" + myUserName.Value + "','" + DateTime.Now.ToString() + "')";
                            break;
                        case "B":
                            strTmp = strTmp + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + strExamName + "]在线练习！','" + myUserName.Value + "','" + DateTime.Now.ToString() + "')";
                            break;
                        case "C":
                            strTmp = strTmp + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加[" + strExamName + "]模拟考试！','" + myUserName.Value + "','" + DateTime.Now.ToString() + "')";
                            break;
                    }
                    // Runs the batch built above; the log row carries the user name and the
                    // server's current time as text.
                    objFun.ExecuteSql(strTmp);
                    // Marks the sitting started: Flag 'B', start time, client IP, attempt count
                    // plus one, IsSave '1' and both score columns zeroed. It runs after
                    // ShowPaperInfo, so the IsSave value that decided whether CheckPaper was reset
                    // is the one read before this update.
                    EditUserStatus("B");

                    // Warns the user that leaving without pressing the Submit Paper button scores
                    // zero.
                    Response.Write("<script>alert('退出考场时请单击【提交试卷】按钮，否则以零分计算！')</script>");
                    // NowRubricLocation was set to '0' above and nothing in between changes it, so
                    // question 0 is shown with txtBSubmit '2', which ShowRubricInfo raises to '1'
                    // if a saved answer exists.
                    if (ViewState["NowRubricLocation"].ToString().Trim() == "0") {
                        txtBSubmit.Value = "2";
                        txtRubricSortID.Value = "0";
                        ShowRubricInfo();
                    }
                } else {
                    // On a postback the hidden user code is rewritten from the cookie, so the
                    // CheckPaper queries below use the cookie value rather than whatever the form
                    // sent.
                    ExamUserCode.Value = myUserCode.Value;
                    // Grading runs only when the posted index equals the index last shown. A
                    // different posted index skips straight to repositioning, and whatever inputs
                    // are on screen are not saved.
                    if (ViewState["NowRubricLocation"].ToString() == txtRubricSortID.Value.Trim()) {
                        // Any exception during grading or finishing lands in the catch below,
                        // which writes status 'G' and sends the opener to the error page.
                        try {
                            int i = 0;
                            string strOK = "";
                            string strOKAns = "";
                            // Iterates the grid rows bound by ShowRubricInfo. Each row's hidden
                            // type, ID and standard answer labels, kept in view state, decide the
                            // branch, so grading follows the question that was displayed.
                            for (int intR = 0; intR < DataGridInfo.Items.Count; intR++) {
                                string strSelect = "";
                                //隐藏记录题型、循环次数和试题记录ID
                                Label labRubricType1 = (Label)DataGridInfo.Items[intR].FindControl("labRubricType");
                                Label labOKAnswer = (Label)DataGridInfo.Items[intR].FindControl("labOKAnswer");
                                Label labRubricID = (Label)DataGridInfo.Items[intR].FindControl("labRubricID");
                                // Normalizes the standard answer once for all branches: strips
                                // <BR>, <br> and &nbsp; and upper-cases it. Choice values are
                                // upper-case letters or 'Y'/'N', so they compare directly; type D
                                // lower-cases both sides again when its mode ignores case.
                                labOKAnswer.Text = labOKAnswer.Text.Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").ToUpper();
                                RadioButtonList RBLData = (RadioButtonList)DataGridInfo.Items[intR].FindControl("RBLData");
                                HtmlInputFile UPFile = (HtmlInputFile)DataGridInfo.Items[intR].FindControl("UPFile");
                                Label labUPFile = (Label)DataGridInfo.Items[intR].FindControl("labUPFile");
                                CheckBoxList CBLData = (CheckBoxList)DataGridInfo.Items[intR].FindControl("CBLData");
                                TextBox txtDAnswerA = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerA");
                                TextBox txtDAnswerB = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerB");
                                TextBox txtDAnswerC = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerC");
                                TextBox txtDAnswerD = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerD");
                                TextBox txtDAnswerE = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerE");
                                TextBox txtDAnswerF = (TextBox)DataGridInfo.Items[intR].FindControl("txtDAnswerF");
                                TextBox txtAnswer = (TextBox)DataGridInfo.Items[intR].FindControl("txtAnswer");

                                // Disables pasting into the free-text box for the next render.
                                txtAnswer.Attributes.Add("onpaste", "return false");

                                // One branch per question type. Each reads the type's Write and
                                // Fen lists fresh from CheckPaper, finds this question's slot,
                                // changes only that slot, rejoins the lists and writes them back,
                                // so the database holds the answers of all other questions.
                                switch (labRubricType1.Text.Trim()) {
                                    // Single choice, saved in the RubricS columns and graded
                                    // automatically against the option letter.
                                    case "A":
                                        int repeatCountA = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        string strUpdateCheckUser = "系统自动批改";
                                        // Both lists are '|'-terminated, so Split leaves an empty
                                        // last element. Slot positions follow RubricAListID
                                        // because ShowRubricID built the list and the stored
                                        // entries from the same ORDER BY.
                                        string[] RubricSWrite = objFun.GetValues("select RubricSWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricSWrite").Split('|');
                                        string[] RubricSFen = objFun.GetValues("select RubricSFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricSFen").Split('|');
                                        string[] RubricListID = ((string)ViewState["RubricAListID"]).Split(',');
                                        // Finds this question's position in the type's ID list; if
                                        // the ID is not found the slot index stays 0.
                                        for (i = 0; i < RubricListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricListID[i].Trim()) {
                                                repeatCountA = i;
                                                break;
                                            }
                                        }
                                        // The total moves by the difference from the slot's old
                                        // score, so resubmitting a question never counts it twice.
                                        // Example: old slot '2', mark '2', total 10; a correct
                                        // answer gives 10 + 2 - 2 = 10, a wrong one gives 10 - 2 =
                                        // 8 and the slot becomes '0'. An empty old slot counts as
                                        // 0.
                                        if (RBLData.SelectedIndex != -1) {
                                            if (labOKAnswer.Text.Trim().Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").ToUpper() == RBLData.Items[RBLData.SelectedIndex].Value.Trim()) {
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(labFen.Text.Trim()) - (RubricSFen[repeatCountA].Trim() == "" ? 0 : Convert.ToDouble(RubricSFen[repeatCountA].Trim())));
                                                RubricSFen[repeatCountA] = labFen.Text.Trim();
                                            } else {
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) - (RubricSFen[repeatCountA].Trim() == "" ? 0 : Convert.ToDouble(RubricSFen[repeatCountA].Trim())));
                                                RubricSFen[repeatCountA] = "0";
                                            }
                                            // Stores the item's value, which is the option's
                                            // original letter and not the displayed label, so
                                            // shuffled display order does not affect what is
                                            // saved.
                                            RubricSWrite[repeatCountA] = RBLData.Items[RBLData.SelectedIndex].Value.Trim();
                                            // Flag bookkeeping for an answered question: mode '1'
                                            // removes every ',n,' copy for this index, mode '2'
                                            // appends one even though an answer exists.
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            // No selection flags the question and writes the
                                            // not-filled marker with a 0 score; PaperSumFen is
                                            // left as it was in this branch.
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                            RubricSWrite[repeatCountA] = "未填写";
                                            RubricSFen[repeatCountA] = "0";
                                        }
                                        strOK = "";
                                        strOKAns = "";
                                        // Rejoins only non-empty entries, each followed by '|'.
                                        // Example: 'A|未填写|' splits into 'A', '未填写' and '', and
                                        // rejoins as 'A|未填写|', so the trailing empty element never
                                        // piles up. Both lists are filtered on the Write entry,
                                        // keeping them aligned.
                                        for (i = 0; i < RubricSWrite.Length; i++) {
                                            if (RubricSWrite[i].Trim() != "") {
                                                strOK = strOK + RubricSWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricSFen[i].Trim() + "|";
                                            }
                                        }
                                        // Saves both lists and stamps the checker column with the
                                        // auto-graded marker.
                                        objFun.ExecuteSql("update CheckPaper set RubricSWrite='" + strOK + "',RubricSFen='" + strOKAns + "',CheckUserS='" + strUpdateCheckUser + "'  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID);
                                        break;
                                    // Multiple choice, saved in the RubricD columns. The
                                    // SysParmInfo value IsCheckBRubric picks the rule: empty or
                                    // 'Y' is all-or-nothing, 'N' is partial credit voided by any
                                    // wrong pick, and any other value is partial credit in which
                                    // wrong picks just earn nothing.
                                    case "B":
                                        int repeatCountB = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "系统自动批改";
                                        // Read on every postback of this type, so a change to the
                                        // parameter applies from the next graded answer on.
                                        string strCheckType = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckBRubric'", "ParmValue").Trim();
                                        string[] RubricDWrite = objFun.GetValues("select RubricDWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricDWrite").Split('|');
                                        string[] RubricDFen = objFun.GetValues("select RubricDFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricDFen").Split('|');
                                        string[] RubricBListID = ((string)ViewState["RubricBListID"]).Split(',');
                                        for (i = 0; i < RubricBListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricBListID[i].Trim()) {
                                                repeatCountB = i;
                                                break;
                                            }
                                        }
                                        // Selected option values are joined with '#', for example
                                        // 'A#C', the same form as the '#'-separated standard
                                        // answer.
                                        for (int intCheck = 0; intCheck < CBLData.Items.Count; intCheck++) {
                                            if (CBLData.Items[intCheck].Selected)
                                                strSelect = strSelect + CBLData.Items[intCheck].Value + '#';
                                        }

                                        // The trailing '#' is removed before storing. An empty
                                        // selection stores the not-filled marker and flags the
                                        // question, but the grading below still runs and scores it
                                        // 0.
                                        if (strSelect.Length > 0) {
                                            strSelect = strSelect.Substring(0, strSelect.Length - 1);
                                            RubricDWrite[repeatCountB] = strSelect;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            RubricDWrite[repeatCountB] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
										// The slot's old score is taken out of the total first,
										// and each rule below adds back only what it awards, so
										// the total changes by the difference between old and new
										// score.
										ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) - (RubricDFen[repeatCountB].Trim() == "" ? 0 : Convert.ToDouble(RubricDFen[repeatCountB].Trim())));
                                        // All-or-nothing: the number of picks must equal the
                                        // number of standard entries and every standard entry must
                                        // match a pick. Example: standard 'A#C' with picks 'A#C'
                                        // gives i_Ok 2 and full marks; picks 'A#B' give i_Ok 1 and
                                        // 0. No picks split into one empty entry, which never
                                        // matches.
                                        if (strCheckType.Trim() == "" || strCheckType.Trim() == "Y") {
                                            string[] strOk = labOKAnswer.Text.Trim().Split('#');
                                            string[] strCheck = strSelect.Trim().Split('#');

                                            if (strOk.Length != strCheck.Length)
                                                RubricDFen[repeatCountB] = "0";
                                            else {
                                                int i_Ok = 0;
                                                for (int si = 0; si < strOk.Length; si++) {
                                                    if (strOk[si].Trim() != "") {
                                                        for (int ss = 0; ss < strCheck.Length; ss++) {
                                                            if (strCheck[ss].Trim() != "" && strCheck[ss].Trim() == strOk[si].Trim())
                                                                i_Ok++;
                                                        }
                                                    }
                                                }

                                                if (i_Ok == strOk.Length) {
													ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(labFen.Text.Trim()));
                                                    RubricDFen[repeatCountB] = labFen.Text.Trim();
                                                } else RubricDFen[repeatCountB] = "0";
                                            }
                                        } else if (strCheckType == "N") {
                                            // 'N' rule: more picks than standard entries scores
                                            // 0.00. Otherwise each correct pick earns the mark
                                            // divided by the number of non-empty standard entries,
                                            // and any pick not found in the standard text resets
                                            // the sum to 0 and stops. Example: mark 4, standard
                                            // 'A#B#C', picks 'A#B' give 2.67; picks 'A#D' give 0.
                                            string[] strOk = labOKAnswer.Text.Trim().Split('#');
                                            string[] strCheck = strSelect.Trim().Split('#');

                                            int i_OkNum = 0;
                                            if (strCheck.Length > strOk.Length)
                                                RubricDFen[repeatCountB] = "0.00";
                                            else {
                                                for (int si = 0; si < strOk.Length; si++) {
                                                    if (strOk[si].Trim() != "")
                                                        i_OkNum++;
                                                }

                                                // Share per correct pick. Example: mark 4 over three
                                                // standard entries gives 1.333..., later rounded
                                                // when stored.
                                                double dFen = Convert.ToDouble(labFen.Text.Trim()) / i_OkNum;

                                                double dFenNum = 0;
                                                for (int ss = 0; ss < strCheck.Length; ss++) {
                                                    if (strCheck[ss].Trim() != "") {
                                                        // IndexOf searches the whole standard string, so a
                                                        // pick counts as wrong only when its text appears
                                                        // nowhere in it.
                                                        if (labOKAnswer.Text.Trim().IndexOf(strCheck[ss].Trim()) == -1) {
                                                            dFenNum = 0;
                                                            break;
                                                        }
                                                        for (int su = 0; su < strOk.Length; su++) {
                                                            if (strOk[su].Trim() == strCheck[ss].Trim())
                                                                dFenNum = dFenNum + dFen;
                                                        }
                                                    }
                                                }
                                                // The score is stored rounded to two decimals and
                                                // the same rounded value is added to the total,
                                                // keeping the total equal to the sum of the stored
                                                // scores.
                                                RubricDFen[repeatCountB] = dFenNum.ToString("0.00");
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(dFenNum.ToString("0.00")));
                                            }
                                        } else {
                                            // Fallback rule: the same share per correct pick
                                            // without the reset. Example: mark 3, standard
                                            // 'A#B#C', picks 'A#D' give 1.00, where D simply adds
                                            // nothing.
                                            string[] strOk = labOKAnswer.Text.Trim().Split('#');
                                            string[] strCheck = strSelect.Trim().Split('#');
                                            int i_OkNum = 0;
                                            if (strCheck.Length > strOk.Length)
                                                RubricDFen[repeatCountB] = "0.00";
                                            else {
                                                for (int si = 0; si < strOk.Length; si++) {
                                                    if (strOk[si].Trim() != "")
                                                        i_OkNum++;
                                                }
                                                double dFen = Convert.ToDouble(labFen.Text.Trim()) / i_OkNum;

                                                double dFenNum = 0;
                                                for (int ss = 0; ss < strCheck.Length; ss++) {
                                                    if (strCheck[ss].Trim() != "") {
                                                        for (int su = 0; su < strOk.Length; su++) {
                                                            if (strOk[su].Trim() == strCheck[ss].Trim())
                                                                dFenNum = dFenNum + dFen;
                                                        }
                                                    }
                                                }
                                                RubricDFen[repeatCountB] = dFenNum.ToString("0.00");
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(dFenNum.ToString("0.00")));
                                            }
                                        }

                                        // Rejoins the lists the same way as type A, keeping only
                                        // entries whose answer is non-empty.
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricDWrite.Length; i++) {
                                            if (RubricDWrite[i].Trim() != "") {
                                                strOK = strOK + RubricDWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricDFen[i].Trim() + "|";
                                            }
                                        }
                                        // Saves the lists with the auto-graded checker marker in
                                        // CheckUserD.
                                        objFun.ExecuteSql("update CheckPaper set RubricDWrite='" + strOK + "',RubricDFen='" + strOKAns + "',CheckUserD='" + strUpdateCheckUser + "'  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID);
                                        break;
                                    // True/false, saved in the RubricB columns. Grading matches
                                    // type A, with the item values 'Y' and 'N' that ShowRubricInfo
                                    // creates compared to the upper-cased standard answer.
                                    case "C":
                                        int repeatCountC = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "系统自动批改";
                                        string[] RubricBWrite = objFun.GetValues("select RubricBWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricBWrite").Split('|');
                                        string[] RubricBFen = objFun.GetValues("select RubricBFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricBFen").Split('|');
                                        string[] RubricCListID = ((string)ViewState["RubricCListID"]).Split(',');
                                        for (i = 0; i < RubricCListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricCListID[i].Trim()) {
                                                repeatCountC = i;
                                                break;
                                            }
                                        }

                                        // A correct choice replaces the old slot score with the
                                        // full mark in the total; a wrong one removes the old
                                        // score and stores '0'.
                                        if (RBLData.SelectedIndex != -1) {
                                            if (labOKAnswer.Text.Trim().Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").ToUpper() == RBLData.Items[RBLData.SelectedIndex].Value.Trim()) {
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(labFen.Text.Trim()) - (RubricBFen[repeatCountC].Trim() == "" ? 0 : Convert.ToDouble(RubricBFen[repeatCountC].Trim())));
                                                RubricBFen[repeatCountC] = labFen.Text.Trim();
                                            } else {
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) - (RubricBFen[repeatCountC].Trim() == "" ? 0 : Convert.ToDouble(RubricBFen[repeatCountC].Trim())));
                                                RubricBFen[repeatCountC] = "0";
                                            }
                                            RubricBWrite[repeatCountC] = RBLData.Items[RBLData.SelectedIndex].Value.Trim();
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            RubricBWrite[repeatCountC] = "未填写";
                                            RubricBFen[repeatCountC] = "0";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        // Rejoins and saves with CheckUserB set to the auto-graded
                                        // marker.
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricBWrite.Length; i++) {
                                            if (RubricBWrite[i].Trim() != "") {
                                                strOK = strOK + RubricBWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricBFen[i].Trim() + "|";
                                            }
                                        }
                                        objFun.ExecuteSql("update CheckPaper set RubricBWrite='" + strOK + "',RubricBFen='" + strOKAns + "',CheckUserB='" + strUpdateCheckUser + "'  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID);
                                        break;
                                    // Fill-in-the-blank with up to six boxes, saved in the RubricF
                                    // columns. IsCheckDRubric picks the mode: empty or 'N' grades
                                    // automatically ignoring case, 'Z' grades automatically
                                    // without case folding, and any other value leaves the
                                    // question for manual grading.
                                    case "D":
                                        int repeatCountD = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        string[] RubricFWrite = objFun.GetValues("select RubricFWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricFWrite").Split('|');
                                        string[] RubricFFen = objFun.GetValues("select RubricFFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricFFen").Split('|');
                                        string[] RubricDListID = ((string)ViewState["RubricDListID"]).Split(',');
                                        for (i = 0; i < RubricDListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricDListID[i].Trim()) {
                                                repeatCountD = i;
                                                break;
                                            }
                                        }
                                        // After this block strCheckType is only 'N', 'Z' or 'Y';
                                        // the checker text is the auto-graded marker for 'N' and
                                        // 'Z' and the not-yet-graded marker for 'Y'.
                                        strCheckType = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckDRubric'", "ParmValue").Trim();
                                        if (strCheckType.Trim() == "" || strCheckType.Trim() == "N" || strCheckType.Trim() == "Z") {
                                            strUpdateCheckUser = "系统自动批改";
                                            if (strCheckType.Trim() == "")
                                                strCheckType = "N";
                                        } else {
                                            strUpdateCheckUser = "还未批改";
                                            strCheckType = "Y";
                                        }

                                        //验证大小写是否区分,不区分小写的处理
                                        if (strCheckType == "N") {
                                            // Lower-cases the standard and every box in place; the
                                            // lowered box text is also what is stored as the
                                            // answer below, not only what is compared.
                                            labOKAnswer.Text = labOKAnswer.Text.ToLower();
                                            txtDAnswerA.Text = txtDAnswerA.Text.ToLower();
                                            txtDAnswerB.Text = txtDAnswerB.Text.ToLower();
                                            txtDAnswerC.Text = txtDAnswerC.Text.ToLower();
                                            txtDAnswerD.Text = txtDAnswerD.Text.ToLower();
                                            txtDAnswerE.Text = txtDAnswerE.Text.ToLower();
                                            txtDAnswerF.Text = txtDAnswerF.Text.ToLower();
                                        }

                                        // Standard entries are '#'-separated, one per blank; the
                                        // mark is split equally over the non-empty ones. Example:
                                        // mark 4 with 'red#blue' gives 2 per blank.
                                        string[] strOkDAns = labOKAnswer.Text.Trim().Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").Split('#');
                                        int iCountDAns = 0;
                                        for (int j = 0; j < strOkDAns.Length; j++) {
                                            if (strOkDAns[j].Trim() != "")
                                                iCountDAns++;
                                        }

                                        // An empty standard answer leaves iCountDAns at 0, so the
                                        // share computed here is not a finite number.
                                        double fFen = Convert.ToDouble(labFen.Text.Trim()) / iCountDAns;

                                        double fFenNums = 0;
                                        // strOK is reused as a flag here: it becomes '1' when any
                                        // visible box is empty.
                                        strOK = "0";
                                        // Each visible box is appended followed by '#'.
                                        // Apostrophe, '#', '<' and '>' become their full-width
                                        // forms, so a typed '#' cannot shift blank positions when
                                        // the stored answer is split again.
                                        if (txtDAnswerA.Visible) {
                                            strSelect = strSelect + txtDAnswerA.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                            if (txtDAnswerA.Text.Trim() == "")
                                                strOK = "1";
                                        }

                                        if (txtDAnswerB.Visible) {
                                            if (txtDAnswerB.Text.Trim() == "")
                                                strOK = "1";
                                            strSelect = strSelect + txtDAnswerB.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                        }

                                        if (txtDAnswerC.Visible) {
                                            if (txtDAnswerC.Text.Trim() == "")
                                                strOK = "1";
                                            strSelect = strSelect + txtDAnswerC.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                        }

                                        if (txtDAnswerD.Visible) {
                                            if (txtDAnswerD.Text.Trim() == "")
                                                strOK = "1";
                                            strSelect = strSelect + txtDAnswerD.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                        }

                                        if (txtDAnswerE.Visible) {
                                            if (txtDAnswerE.Text.Trim() == "")
                                                strOK = "1";
                                            strSelect = strSelect + txtDAnswerE.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                        }

                                        if (txtDAnswerF.Visible) {
                                            if (txtDAnswerF.Text.Trim() == "")
                                                strOK = "1";
                                            strSelect = strSelect + txtDAnswerF.Text.Trim().Replace("'", "＇").Replace('#', '＃').Replace("<", "＜").Replace(">", "＞") + '#';
                                        }

                                        // Any empty visible box flags the question; otherwise the
                                        // usual mode '1' and '2' bookkeeping applies.
                                        if (strOK.Trim() == "1")
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        else {
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }

                                        // Clears a later box whose text equals an earlier one,
                                        // checking every pair in order, so a text repeated in
                                        // several blanks can score only in the first. This runs
                                        // after strSelect was built, so the stored answer keeps
                                        // the repeats and only scoring is affected.
                                        if (txtDAnswerB.Text.Trim() == txtDAnswerA.Text.Trim())
                                            txtDAnswerB.Text = "";
                                        if (txtDAnswerC.Text.Trim() == txtDAnswerA.Text.Trim())
                                            txtDAnswerC.Text = "";
                                        if (txtDAnswerD.Text.Trim() == txtDAnswerA.Text.Trim())
                                            txtDAnswerD.Text = "";
                                        if (txtDAnswerE.Text.Trim() == txtDAnswerA.Text.Trim())
                                            txtDAnswerE.Text = "";
                                        if (txtDAnswerF.Text.Trim() == txtDAnswerA.Text.Trim())
                                            txtDAnswerF.Text = "";

                                        if (txtDAnswerC.Text.Trim() == txtDAnswerB.Text.Trim())
                                            txtDAnswerC.Text = "";
                                        if (txtDAnswerD.Text.Trim() == txtDAnswerB.Text.Trim())
                                            txtDAnswerD.Text = "";
                                        if (txtDAnswerE.Text.Trim() == txtDAnswerB.Text.Trim())
                                            txtDAnswerE.Text = "";
                                        if (txtDAnswerF.Text.Trim() == txtDAnswerB.Text.Trim())
                                            txtDAnswerF.Text = "";

                                        if (txtDAnswerD.Text.Trim() == txtDAnswerC.Text.Trim())
                                            txtDAnswerD.Text = "";
                                        if (txtDAnswerE.Text.Trim() == txtDAnswerC.Text.Trim())
                                            txtDAnswerE.Text = "";
                                        if (txtDAnswerF.Text.Trim() == txtDAnswerC.Text.Trim())
                                            txtDAnswerF.Text = "";

                                        if (txtDAnswerE.Text.Trim() == txtDAnswerD.Text.Trim())
                                            txtDAnswerE.Text = "";
                                        if (txtDAnswerF.Text.Trim() == txtDAnswerD.Text.Trim())
                                            txtDAnswerF.Text = "";

                                        if (txtDAnswerF.Text.Trim() == txtDAnswerE.Text.Trim())
                                            txtDAnswerF.Text = "";

                                        // Picks how many blanks to score from the number of '#'
                                        // pieces in the standard, empty ones included; more than
                                        // six pieces matches no case and scores 0. Each visible
                                        // box k is compared with piece k, where ':/' separates
                                        // accepted alternatives. Example: piece 'red:/crimson'
                                        // with box 'crimson' adds one share.
                                        switch (strOkDAns.Length) {
                                            case 0:
                                                break;
                                            case 1:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    // ':/' is first turned into the single '〓' character
                                                    // so that a one-character Split can cut the
                                                    // alternatives apart.
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                            case 2:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerB.Visible) {
                                                    string strCheckTemp = strOkDAns[1].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerB.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                            case 3:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerB.Visible) {
                                                    string strCheckTemp = strOkDAns[1].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerB.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerC.Visible) {
                                                    string strCheckTemp = strOkDAns[2].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerC.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                            case 4:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerB.Visible) {
                                                    string strCheckTemp = strOkDAns[1].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerB.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerC.Visible) {
                                                    string strCheckTemp = strOkDAns[2].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerC.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerD.Visible) {
                                                    string strCheckTemp = strOkDAns[3].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerD.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                            case 5:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerB.Visible) {
                                                    string strCheckTemp = strOkDAns[1].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerB.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerC.Visible) {
                                                    string strCheckTemp = strOkDAns[2].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerC.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerD.Visible) {
                                                    string strCheckTemp = strOkDAns[3].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerD.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerE.Visible) {
                                                    string strCheckTemp = strOkDAns[4].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerE.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                            case 6:
                                                if (txtDAnswerA.Visible) {
                                                    string strCheckTemp = strOkDAns[0].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerA.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerB.Visible) {
                                                    string strCheckTemp = strOkDAns[1].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerB.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerC.Visible) {
                                                    string strCheckTemp = strOkDAns[2].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerC.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerD.Visible) {
                                                    string strCheckTemp = strOkDAns[3].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerD.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerE.Visible) {
                                                    string strCheckTemp = strOkDAns[4].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerE.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }

                                                if (txtDAnswerF.Visible) {
                                                    string strCheckTemp = strOkDAns[5].Trim();
                                                    foreach (string saTemp in strCheckTemp.Replace(":/", "〓").Split('〓')) {
                                                        if (saTemp.Trim() == txtDAnswerF.Text.Trim())
                                                            fFenNums = fFenNums + fFen;
                                                    }
                                                }
                                                break;
                                        }

                                        //系统设置为手工批改
                                        if (strCheckType == "Y") {
                                            // Stores the answer with '|' made full-width, so it
                                            // cannot break the '|' list, and its trailing '#'
                                            // removed; the score slot becomes a single space and
                                            // the total is not touched. Text made only of '#'
                                            // separators trims to an empty answer, which the
                                            // rejoin below turns into the not-filled marker.
                                            if (strSelect.Trim() != "") {
                                                strSelect = strSelect.Replace("|", "｜");
                                                strSelect = strSelect.Substring(0, strSelect.Length - 1);
                                                RubricFWrite[repeatCountD] = strSelect;
                                            } else
                                                RubricFWrite[repeatCountD] = "未填写";
                                            RubricFFen[repeatCountD] = " ";
                                        } else {
                                            // Automatic modes store the answer and replace the
                                            // slot score with the two-decimal sum, moving the
                                            // total by the difference exactly as type A does.
                                            if (strSelect.Trim() != "") {
                                                strSelect = strSelect.Replace("|", "｜");
                                                strSelect = strSelect.Substring(0, strSelect.Length - 1);
                                                RubricFWrite[repeatCountD] = strSelect;
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(fFenNums.ToString("0.00")) - (RubricFFen[repeatCountD].Trim() == "" ? 0 : Convert.ToDouble(RubricFFen[repeatCountD].Trim())));
                                                RubricFFen[repeatCountD] = fFenNums.ToString("0.00");
                                            } else {
                                                RubricFWrite[repeatCountD] = "未填写";
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) - (RubricFFen[repeatCountD].Trim() == "" ? 0 : Convert.ToDouble(RubricFFen[repeatCountD].Trim())));
                                                RubricFFen[repeatCountD] = "0";
                                            }
                                        }

                                        // Unlike types A to C, this rejoin stops before the last
                                        // element, the empty one after the final '|', and turns
                                        // empty entries into the not-filled marker instead of
                                        // dropping them. Example: 'x||y|' splits into four parts
                                        // and rejoins as 'x|未填写|y|', keeping positions aligned
                                        // with RubricDListID.
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricFWrite.Length - 1; i++) {
                                            if (RubricFWrite[i].Trim() == "")
                                                RubricFWrite[i] = "未填写";
                                            strOK = strOK + RubricFWrite[i].Trim() + "|";
                                            strOKAns = strOKAns + RubricFFen[i].Trim() + "|";
                                        }

                                        // Saves with CheckUserF set to the marker chosen by the
                                        // mode, which UpdateUserFen later inspects.
                                        objFun.ExecuteSql("update CheckPaper set RubricFWrite='" + strOK + "',RubricFFen='" + strOKAns + "',CheckUserF='" + strUpdateCheckUser + "'  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID);
                                        break;
                                    // Free-text answer saved in the RubricA columns and always
                                    // left for manual grading; the score slot becomes a single
                                    // space and the total is untouched.
                                    case "E":
                                        int repeatCountE = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "还未批改";
                                        string[] RubricAWrite = objFun.GetValues("select RubricAWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricAWrite").Split('|');
                                        string[] RubricAFen = objFun.GetValues("select RubricAFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricAFen").Split('|');
                                        string[] RubricEListID = ((string)ViewState["RubricEListID"]).Split(',');
                                        for (i = 0; i < RubricEListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricEListID[i].Trim()) {
                                                repeatCountE = i;
                                                break;
                                            }
                                        }
                                        // An empty answer stores the not-filled marker and flags
                                        // the question.
                                        if (txtAnswer.Text.Trim() == "") {
                                            RubricAWrite[repeatCountE] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            // '|' and apostrophe become full-width forms. The
                                            // encode, newline replacement and decode return the
                                            // user's own characters as typed while each newline
                                            // becomes ' <br/>', which ShowRubricInfo turns back
                                            // into a newline when the question is shown again.
                                            string strTmpAnsers = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                                            strTmpAnsers = Server.HtmlEncode(strTmpAnsers).Replace("\n", " <br/>").Replace(" ", " ");
                                            strTmpAnsers = Server.HtmlDecode(strTmpAnsers);
                                            RubricAWrite[repeatCountE] = strTmpAnsers;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        // The space placeholder is trimmed to empty in the rejoin,
                                        // so this column ends up holding '|' per question;
                                        // UpdateUserFen reads that non-empty text as a sign that
                                        // manual grading is pending.
                                        RubricAFen[repeatCountE] = " ";
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricAWrite.Length; i++) {
                                            if (RubricAWrite[i].Trim() != "") {
                                                strOK = strOK + RubricAWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricAFen[i].Trim() + "|";
                                            }
                                        }
                                        // Saved through a parameterized command: answers as Text,
                                        // scores as VarChar(1000), checker marker as VarChar(20).
                                        System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                                        myConError.Open();
                                        System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAFen=@RubricAFen,CheckUserA=@CheckUserA  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID, myConError);
                                        update1.Parameters.Add("@RubricAWrite", SqlDbType.Text).Value = strOK;
                                        update1.Parameters.Add("@RubricAFen", SqlDbType.VarChar, 1000).Value = strOKAns;
                                        update1.Parameters.Add("@CheckUserA", SqlDbType.VarChar, 20).Value = strUpdateCheckUser;
                                        update1.ExecuteNonQuery();
                                        update1.Dispose();
                                        myConError.Close();
                                        myConError.Dispose();
                                        break;
                                    // Same handling as type E, on the RubricC columns with
                                    // CheckUserC.
                                    case "F":
                                        int repeatCountF = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "还未批改";
                                        string[] RubricCWrite = objFun.GetValues("select RubricCWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricCWrite").Split('|');
                                        string[] RubricCFen = objFun.GetValues("select RubricCFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricCFen").Split('|');
                                        string[] RubricFListID = ((string)ViewState["RubricFListID"]).Split(',');
                                        for (i = 0; i < RubricFListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricFListID[i].Trim()) {
                                                repeatCountF = i;
                                                break;
                                            }
                                        }
                                        if (txtAnswer.Text.Trim() == "") {
                                            RubricCWrite[repeatCountF] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            string strTmpAnsers = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                                            strTmpAnsers = Server.HtmlEncode(strTmpAnsers).Replace("\n", " <br/>").Replace(" ", " ");
                                            strTmpAnsers = Server.HtmlDecode(strTmpAnsers);
                                            RubricCWrite[repeatCountF] = strTmpAnsers;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        RubricCFen[repeatCountF] = " ";
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricCWrite.Length; i++) {
                                            if (RubricCWrite[i].Trim() != "") {
                                                strOK = strOK + RubricCWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricCFen[i].Trim() + "|";
                                            }
                                        }
                                        System.Data.SqlClient.SqlConnection myConError1 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                                        myConError1.Open();
                                        System.Data.SqlClient.SqlCommand update11 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricCWrite=@RubricCWrite,RubricCFen=@RubricCFen,CheckUserC=@CheckUserC  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID, myConError1);
                                        update11.Parameters.Add("@RubricCWrite", SqlDbType.Text).Value = strOK;
                                        update11.Parameters.Add("@RubricCFen", SqlDbType.VarChar, 1000).Value = strOKAns;
                                        update11.Parameters.Add("@CheckUserC", SqlDbType.VarChar, 20).Value = strUpdateCheckUser;
                                        update11.ExecuteNonQuery();
                                        update11.Dispose();
                                        myConError1.Close();
                                        myConError1.Dispose();
                                        break;
                                    // Same handling as type E, on the RubricT columns with
                                    // CheckUserT.
                                    case "G":
                                        int repeatCountG = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "还未批改";
                                        string[] RubricTWrite = objFun.GetValues("select RubricTWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricTWrite").Split('|');
                                        string[] RubricTFen = objFun.GetValues("select RubricTFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricTFen").Split('|');
                                        string[] RubricGListID = ((string)ViewState["RubricGListID"]).Split(',');
                                        for (i = 0; i < RubricGListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricGListID[i].Trim()) {
                                                repeatCountG = i;
                                                break;
                                            }
                                        }
                                        if (txtAnswer.Text.Trim() == "") {
                                            RubricTWrite[repeatCountG] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            string strTmpAnsers = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                                            strTmpAnsers = Server.HtmlEncode(strTmpAnsers).Replace("\n", " <br/>").Replace(" ", " ");
                                            strTmpAnsers = Server.HtmlDecode(strTmpAnsers);

                                            RubricTWrite[repeatCountG] = strTmpAnsers;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        RubricTFen[repeatCountG] = " ";

                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricTWrite.Length; i++) {
                                            if (RubricTWrite[i].Trim() != "") {
                                                strOK = strOK + RubricTWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricTFen[i].Trim() + "|";
                                            }
                                        }
                                        System.Data.SqlClient.SqlConnection myConError2 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                                        myConError2.Open();
                                        System.Data.SqlClient.SqlCommand update12 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricTWrite=@RubricTWrite,RubricTFen=@RubricTFen,CheckUserT=@CheckUserT  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID, myConError2);
                                        update12.Parameters.Add("@RubricTWrite", SqlDbType.Text).Value = strOK;
                                        update12.Parameters.Add("@RubricTFen", SqlDbType.VarChar, 1000).Value = strOKAns;
                                        update12.Parameters.Add("@CheckUserT", SqlDbType.VarChar, 20).Value = strUpdateCheckUser;
                                        update12.ExecuteNonQuery();
                                        update12.Dispose();
                                        myConError2.Close();
                                        myConError2.Dispose();
                                        break;
                                    // Same handling as type E, on the RubricAN columns with
                                    // CheckUserAN.
                                    case "H":
                                        int repeatCountH = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "还未批改";
                                        string[] RubricANWrite = objFun.GetValues("select RubricANWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricANWrite").Split('|');
                                        string[] RubricANFen = objFun.GetValues("select RubricANFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricANFen").Split('|');
                                        string[] RubricHListID = ((string)ViewState["RubricHListID"]).Split(',');
                                        for (i = 0; i < RubricHListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricHListID[i].Trim()) {
                                                repeatCountH = i;
                                                break;
                                            }
                                        }
                                        if (txtAnswer.Text.Trim() == "") {
                                            RubricANWrite[repeatCountH] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            string strTmpAnsers = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                                            strTmpAnsers = Server.HtmlEncode(strTmpAnsers).Replace("\n", " <br/>").Replace(" ", " ");
                                            strTmpAnsers = Server.HtmlDecode(strTmpAnsers);
                                            RubricANWrite[repeatCountH] = strTmpAnsers;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        RubricANFen[repeatCountH] = " ";
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricANWrite.Length; i++) {
                                            if (RubricANWrite[i].Trim() != "") {
                                                strOK = strOK + RubricANWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricANFen[i].Trim() + "|";
                                            }
                                        }
                                        System.Data.SqlClient.SqlConnection myConError3 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                                        myConError3.Open();
                                        System.Data.SqlClient.SqlCommand update13 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricANWrite=@RubricANWrite,RubricANFen=@RubricANFen,CheckUserAN=@CheckUserAN  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID, myConError3);
                                        update13.Parameters.Add("@RubricANWrite", SqlDbType.Text).Value = strOK;
                                        update13.Parameters.Add("@RubricANFen", SqlDbType.VarChar, 1000).Value = strOKAns;
                                        update13.Parameters.Add("@CheckUserAN", SqlDbType.VarChar, 20).Value = strUpdateCheckUser;
                                        update13.ExecuteNonQuery();
                                        update13.Dispose();
                                        myConError3.Close();
                                        myConError3.Dispose();
                                        break;
                                    // File-upload answer saved in the RubricO columns and left for
                                    // manual grading; the stored answer is the name under which
                                    // the file was saved.
                                    case "I":
                                        int repeatCountI = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        strUpdateCheckUser = "还未批改";
                                        string[] RubricOWrite = objFun.GetValues("select RubricOWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricOWrite").Split('|');
                                        string[] RubricOFen = objFun.GetValues("select RubricOFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricOFen").Split('|');
                                        string[] RubricIListID = ((string)ViewState["RubricIListID"]).Split(',');
                                        for (i = 0; i < RubricIListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricIListID[i].Trim()) {
                                                repeatCountI = i;
                                                break;
                                            }
                                        }
                                        //文件上传
                                        string strFile = "";
                                        string strPath = "";
                                        // GetFileName removes any client path from the posted
                                        // name; an empty name means no file was sent with this
                                        // postback.
                                        strFile = System.IO.Path.GetFileName(UPFile.PostedFile.FileName);
                                        if (strFile != "") {
                                            strPath = System.IO.Path.GetExtension(strFile);
                                            // The lower-cased extension, dot included, is looked
                                            // up in this '.'-joined list with IndexOf; a match
                                            // shows an alert and discards the file.
                                            string strFileName = ".asp.exe.dll.bat.aspx.asa.asax.ascx.ashx.asmx.axd.cdx.cer.config.cs.csproj.idc.java.jsl.licx.rem.resources.resx.shtm.shtml.soap.stm.vb.vbproj.vjsproj.vsdisco.webinfo.htm.html.xhtml.svg.svc.xamlx.xoml";
                                            if (strFileName.IndexOf(strPath.ToLower()) > -1) {
                                                Response.Write("<script>alert('附件文件非法,无法上传！')</script>");
                                                strFile = "";
                                            } else {
                                                // The new name joins the user code, the year, month,
                                                // day, month, hour, minute and millisecond numbers
                                                // and the original extension with no separators, and
                                                // the file is written to the PublicFile folder under
                                                // the parent directory of this page.
                                                strFile = System.IO.Path.GetFileName(ExamUserCode.Value + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Month + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Millisecond + strPath);
                                                UPFile.PostedFile.SaveAs(Server.MapPath("../") + @"\PublicFile\" + strFile);
                                            }
                                        }

                                        // labUPFile still holds the download link ShowRubricInfo
                                        // wrote for an earlier upload, so such a question counts
                                        // as answered without a new file and keeps its previously
                                        // stored name.
                                        if (labUPFile.Text.Trim() == "" && strFile.Trim() == "") {
                                            RubricOWrite[repeatCountI] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            if (strFile.Trim() != "")
                                                RubricOWrite[repeatCountI] = strFile;
                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
                                        RubricOFen[repeatCountI] = " ";
                                        strOK = "";
                                        strOKAns = "";
                                        for (i = 0; i < RubricOWrite.Length; i++) {
                                            if (RubricOWrite[i].Trim() != "") {
                                                strOK = strOK + RubricOWrite[i].Trim() + "|";
                                                strOKAns = strOKAns + RubricOFen[i].Trim() + "|";
                                            }
                                        }
                                        System.Data.SqlClient.SqlConnection myConError4 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
                                        myConError4.Open();
                                        System.Data.SqlClient.SqlCommand update14 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricOWrite=@RubricOWrite,RubricOFen=@RubricOFen,CheckUserO=@CheckUserO  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID, myConError4);
                                        update14.Parameters.Add("@RubricOWrite", SqlDbType.Text).Value = strOK;
                                        update14.Parameters.Add("@RubricOFen", SqlDbType.VarChar, 1000).Value = strOKAns;
                                        update14.Parameters.Add("@CheckUserO", SqlDbType.VarChar, 20).Value = strUpdateCheckUser;
                                        update14.ExecuteNonQuery();
                                        update14.Dispose();
                                        myConError4.Close();
                                        myConError4.Dispose();
                                        break;
                                    // Several blanks typed into one text box with '#' between
                                    // them, saved in the RubricJ columns. IsCheckJRubric maps to
                                    // manual, case-folding or non-folding grading exactly as the
                                    // type D parameter does.
                                    case "J":
                                        int repeatCountJ = 0;
                                        strOK = "";
                                        strOKAns = "";
                                        string[] RubricJWrite = objFun.GetValues("select RubricJWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricJWrite").Split('|');
                                        string[] RubricJFen = objFun.GetValues("select RubricJFen from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricJFen").Split('|');
                                        string[] RubricJListID = ((string)ViewState["RubricJListID"]).Split(',');
                                        for (i = 0; i < RubricJListID.Length; i++) {
                                            if (labRubricID.Text.Trim() == RubricJListID[i].Trim()) {
                                                repeatCountJ = i;
                                                break;
                                            }
                                        }

                                        strCheckType = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckJRubric'", "ParmValue").Trim();
                                        if (strCheckType.Trim() == "" || strCheckType.Trim() == "N" || strCheckType.Trim() == "Z") {
                                            strUpdateCheckUser = "系统自动批改";
                                            if (strCheckType.Trim() == "")
                                                strCheckType = "N";
                                        } else {
                                            strUpdateCheckUser = "还未批改";
                                            strCheckType = "Y";
                                        }
                                        // An empty answer stores the not-filled marker and flags
                                        // the question.
                                        if (txtAnswer.Text.Trim() == "") {
                                            RubricJWrite[repeatCountJ] = "未填写";
                                            txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        } else {
                                            // Stored with '|' and apostrophe made full-width,
                                            // without the newline handling of types E to H.
                                            string strTmpAnsers = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                                            RubricJWrite[repeatCountJ] = strTmpAnsers;

                                            if (txtSubPaper.Value.Trim() == "1")
                                                txtErrorID.Value = txtErrorID.Value.Replace("," + txtRubricSortID.Value + ",", "");
                                            if (txtSubPaper.Value.Trim() == "2")
                                                txtErrorID.Value = txtErrorID.Value + "," + txtRubricSortID.Value + ",";
                                        }
										// The slot's old score leaves the total before the new one
										// is computed, and the slot is blanked until then.
										ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) - (RubricJFen[repeatCountJ].Trim() == "" ? 0 : Convert.ToDouble(RubricJFen[repeatCountJ].Trim())));
                                        RubricJFen[repeatCountJ] = " ";
                                        strOK = "";
                                        strOKAns = "";
                                        // Manual mode leaves a single-space score for a grader and
                                        // adds nothing to the total.
                                        if (strCheckType == "Y") {
                                            RubricJFen[repeatCountJ] = " ";
                                        } else {
                                            if (txtAnswer.Text.Trim() == "")
                                                RubricJFen[repeatCountJ] = "0";
                                            else {
                                                int dFenNum = 0;
                                                double dFen = 0;
                                                double dFen1 = 0;
                                                // labFen for this type is a '_'-separated mark list,
                                                // and the entry used is the one at this question's
                                                // position within the type list. The standard and
                                                // the answer are split on '#', and only the first
                                                // min of the two counts is compared blank by blank.
                                                string[] strFenTmp = labFen.Text.Split('_');
                                                string[] strOks = labOKAnswer.Text.Split('#');
                                                string[] strRs = txtAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇").Split('#');
                                                if (strRs.Length >= strOks.Length)
                                                    dFenNum = strOks.Length;
                                                else
                                                    dFenNum = strRs.Length;

                                                if (strFenTmp[repeatCountJ].Trim() == "")
                                                    dFen = 0;
                                                else
                                                    dFen = Convert.ToDouble(strFenTmp[repeatCountJ].Trim());

                                                dFen1 = 0;
                                                // Example: labFen '1_2', second J question so 2 per
                                                // blank, standard 'A#B#C', answer 'a#x' in 'N' mode:
                                                // two blanks compared, the first matches after
                                                // upper-casing, score 2.00. 'Z' compares the two
                                                // texts without case folding.
                                                for (int ii = 0; ii < dFenNum; ii++) {
                                                    if (strCheckType == "N") {
                                                        if (strOks[ii].Trim().ToUpper() != "") {
                                                            if (strRs[ii].ToUpper().Trim() == strOks[ii].Trim().ToUpper())
                                                                dFen1 = dFen1 + dFen;
                                                        }
                                                    } else {
                                                        if (strOks[ii].Trim() != "") {
                                                            if (strRs[ii].Trim() == strOks[ii].Trim())
                                                                dFen1 = dFen1 + dFen;
                                                        }
                                                    }
                                                }
                                                RubricJFen[repeatCountJ] = dFen1.ToString("0.00");
												ViewState["PaperSumFen"] = Convert.ToString(Convert.ToDouble(ViewState["PaperSumFen"]) + Convert.ToDouble(dFen1.ToString("0.00")));
                                            }
                                        }
                                        strOK = "";
                                        strOKAns = "";
                                        // Rejoins as type D does: the last empty element is
                                        // skipped and empty entries become the not-filled marker,
                                        // keeping positions aligned.
                                        for (i = 0; i < RubricJWrite.Length - 1; i++) {
                                            if (RubricJWrite[i].Trim() == "")
                                                RubricJWrite[i] = "未填写";
                                            strOK = strOK + RubricJWrite[i].Trim() + "|";
                                            strOKAns = strOKAns + RubricJFen[i].Trim() + "|";
                                        }

                                        // Saves with CheckUserJ set to the mode's marker, which
                                        // UpdateUserFen also inspects.
                                        objFun.ExecuteSql("update CheckPaper set RubricJWrite='" + strOK + "',RubricJFen='" + strOKAns + "',CheckUserJ='" + strUpdateCheckUser + "'  where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID);
                                        break;
                                }
                            }

                            // Each graded postback stamps EndTime as hour:minute:second without
                            // zero padding, plus LastDate, on the ExamUser row.
                            string strLastTime = "";
                            strLastTime = DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                            objFun.ExecuteSql("update ExamUser set EndTime='" + strLastTime + "',LastDate='" + DateTime.Now.ToShortDateString() + "' where UserCode='" + myUserCode.Value.Trim() + "' and PaperID=" + intPaperID + "");
                            // Finishing: EditUserStatus('C') runs UpdateUserFen, which totals the
                            // stored scores and sets strPaperUserFlag to 'E' when nothing needs
                            // manual grading and to 'D' otherwise. Only an 'E' result records
                            // study credit from PaperSumFen.
                            if (txtHideComm.Value.Trim() == "EndExam") {
                                EditUserStatus("C");
                                if (strPaperUserFlag == "E") {
                                    EditUserStatus("E");
                                    UpdateUserStudyFen();
                                } else
                                    EditUserStatus("D");

                                // Sends the opener to the history or list page for the mode and
                                // closes this window; an unknown mode leaves the target text
                                // empty.
                                string strShowExamNo = "";
                                switch (strExamType.Trim()) {
                                    case "A"://参加考试
                                        strShowExamNo = "../Persion/ExamHistoryList.aspx";
                                        break;
                                    case "B"://在线学习
                                        strShowExamNo = "../Persion/StudyHistoryList.aspx";
                                        break;
                                    case "C"://模拟考试
                                        strShowExamNo = "TestExamList.aspx";
                                        break;
                                }
                                Response.Write("<script>top.opener.location.href='" + strShowExamNo + "';top.self.close();</script>");
                            }
                        } catch {
                            // Writes status 'G' through EditUserStatus, which also runs
                            // UpdateUserFen, and sends the opener to the error page.
                            EditUserStatus("G");
                            Response.Write("<script>top.opener.location.href='../SysError.aspx';top.self.close();</script>");
                        }
                    }

                    // Repositioning runs after every postback, graded or not. Any non-'0'
                    // txtSubPaper advances one index; '0' keeps the index and sets txtBSubmit to
                    // '2'.
                    string[] RListID = ((string)ViewState["SumRubricListID"]).Split(',');
                    if (txtSubPaper.Value != "0")
                        txtRubricSortID.Value = Convert.ToString(Convert.ToInt32(txtRubricSortID.Value.Trim()) + 1);
                    else
                        txtBSubmit.Value = "2";

                    ViewState["NowRubricLocation"] = txtRubricSortID.Value;
                    // Shows the question at the new index while it is inside the list; past the
                    // end nothing is rebound and txtBSubmit becomes '1'. Example: with 5
                    // questions, advancing from index 4 gives 5, which is not below 5.
                    if (Convert.ToInt32(ViewState["NowRubricLocation"].ToString()) < RListID.Length)
                        ShowRubricInfo();
                    else
                        txtBSubmit.Value = "1";//最后一道试题显示为提交试卷
                }
                // Builds the numbers 1 to N, each calling SetRubricID with its zero-based index,
                // joined by '、'; this runs on first load and on every postback.
                string[] RubricListIDx = ((string)ViewState["SumRubricListID"]).Split(',');
                labRubricListID.Text = "";
                for (int intGo = 1; intGo <= RubricListIDx.Length; intGo++) {
                    int showDoIndex = intGo - 1;
                    // A number is red when ',index,' appears in txtErrorID, using the zero-based
                    // index, not the displayed number.
                    if (txtErrorID.Value.IndexOf("," + showDoIndex + ",") != -1)
                        labRubricListID.Text = labRubricListID.Text + "<a href='#' onclick=javascript:SetRubricID('" + showDoIndex + "')><font color=red>" + intGo + "</font></a>、";
                    else
                        labRubricListID.Text = labRubricListID.Text + "<a href='#' onclick=javascript:SetRubricID('" + showDoIndex + "')>" + intGo + "</a>、";
                }
                // Removes the trailing '、' left by the loop.
                if (labRubricListID.Text.Trim().Length > 1) {
                    labRubricListID.Text = labRubricListID.Text.Substring(0, labRubricListID.Text.Length - 1);
                }
            }
        }
		
		/// <summary>
		/// Turns the running total into study credit: finds the GradeReule row for this paper whose
		/// MinValue to MaxValue range contains the total, uses 0 when none matches, and replaces
		/// the user's UserStudyFen record for the paper marked 'E'. Example: total 85 and a row 80
		/// to 100 with StudyFen 5 records 5.
		/// </summary>
		private void UpdateUserStudyFen()
		{
			double strPaperSumFen = 0;
			strPaperSumFen = Convert.ToDouble(ViewState["PaperSumFen"]);
			int iServerFen = 0;
			// The total is pasted into the range test in its default text form.
			string strGetIDStudyFen = objFun.GetValues("select StudyFen from GradeReule where PaperID=" + intPaperID + " and (" + strPaperSumFen + ">=MinValue  and " + strPaperSumFen + "<=MaxValue)", "StudyFen");
			// StudyFen must be an integer string, since Convert.ToInt32 parses it next.
			if (strGetIDStudyFen.Trim() == "") strGetIDStudyFen = "0";
			iServerFen = Convert.ToInt32(strGetIDStudyFen);

			//练习保存用户所得培训分数
			string strStudyExamName = objFun.GetValues("select ExamName from PaperInfo where ID=" + intPaperID + "", "ExamName");
			// The delete and insert run as one ';'-joined batch, so each user keeps a single 'E'
			// record per paper.
			objFun.ExecuteSql("delete UserStudyFen where UserCode='" + myUserCode.Value + "' and FormID=" + intPaperID + " and ExamOrStudy='E';insert into UserStudyFen(UserCode,ExamStudyName,StudyFen,InputDate,FormID,ExamOrStudy) values('" + myUserCode.Value + "','" + strStudyExamName + "','" + iServerFen + "','" + DateTime.Now.ToShortDateString() + "','" + intPaperID + "','E')");
		}

        /// <summary>
        /// Loads and renders the question at NowRubricLocation: queries its RubricInfo row, binds
        /// the grid, shows the input for its type, writes the type heading with the mark and note,
        /// and restores any answer saved in CheckPaper. It reads SumRubricListID, the per-type
        /// lists, RubricFen, RubricMemo and PaperFlag, so ShowPaperInfo must already have run.
        /// </summary>
        private void ShowRubricInfo() {
            int repeatCountA = 0;
            string RubricListID = (string)ViewState["SumRubricListID"];
            string[] RubricIDs = RubricListID.Split(',');
            // The counter is one-based for display: position 0 shows as 1/N.
            int i = Convert.ToInt32(ViewState["NowRubricLocation"].ToString().Trim()) + 1;
            labRecored.Text = "当前题数：" + i.ToString() + "/" + RubricIDs.Length.ToString();
            // RubricFen and RubricMemo hold one '#'-separated entry per type in A to J order; each
            // case below uses its own index 0 to 9.
            string[] dFen = ((string)ViewState["RubricFen"]).Split('#');
            string[] dMemo = ((string)ViewState["RubricMemo"]).Split('#');
            // One generator serves the option shuffles for this render.
            System.Random rnd = new System.Random();

            // Only the iteration whose index equals NowRubricLocation does any work, so one
            // question ID is queried.
            for (i = 0; i < RubricIDs.Length; i++) {
                if (i.ToString() == ViewState["NowRubricLocation"].ToString().Trim()) {
                    DataGridInfo.Visible = true;
                    string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName from RubricInfo where ID=" + RubricIDs[i].Trim();
                    string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                    System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
                    System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(strSQL, myConn);
                    DataSet myDataSet = new DataSet();
                    // Fill opens and closes the connection itself, which is why myConn is never
                    // opened explicitly.
                    myCommand.Fill(myDataSet, "SRubric");
                    DataGridInfo.DataSource = myDataSet.Tables["SRubric"].DefaultView;
                    DataGridInfo.DataBind();

                    // One pass per bound row; the row's OptionAnswer is read from the same DataSet
                    // by the row index.
                    for (int ij = 0; ij < DataGridInfo.Items.Count; ij++) {
                        string strOKAns = "";

                        string[] m_sOption = myDataSet.Tables["SRubric"].Rows[ij]["OptionAnswer"].ToString().Split('#');

                        Label labRubricType = (Label)DataGridInfo.Items[ij].FindControl("labRubricType");
                        Label labLoreName = (Label)DataGridInfo.Items[ij].FindControl("labLoreName");
                        labLoreName.Visible = true;
                        Label labDataTitle = (Label)DataGridInfo.Items[ij].FindControl("labDataTitle");
                        Label labFileName = (Label)DataGridInfo.Items[ij].FindControl("labFileName");
                        Label labVodFile = (Label)DataGridInfo.Items[ij].FindControl("labVodFile");
                        Label labOKAnswer = (Label)DataGridInfo.Items[ij].FindControl("labOKAnswer");
                        Label labRubricID = (Label)DataGridInfo.Items[ij].FindControl("labRubricID");
                        HtmlInputFile UPFile = (HtmlInputFile)DataGridInfo.Items[ij].FindControl("UPFile");
                        Label labUPFile = (Label)DataGridInfo.Items[ij].FindControl("labUPFile");
                        // Upload and free-text controls start hidden; the type cases below switch
                        // on only what they need.
                        labUPFile.Visible = false;
                        UPFile.Visible = false;
                        RadioButtonList RBLData = (RadioButtonList)DataGridInfo.Items[ij].FindControl("RBLData");
                        CheckBoxList CBLData = (CheckBoxList)DataGridInfo.Items[ij].FindControl("CBLData");
                        TextBox txtDAnswerA = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerA");
                        TextBox txtDAnswerB = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerB");
                        TextBox txtDAnswerC = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerC");
                        TextBox txtDAnswerD = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerD");
                        TextBox txtDAnswerE = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerE");
                        TextBox txtDAnswerF = (TextBox)DataGridInfo.Items[ij].FindControl("txtDAnswerF");
                        TextBox txtAnswer = (TextBox)DataGridInfo.Items[ij].FindControl("txtAnswer");
                        txtAnswer.Visible = false;

                        // A change of type resets the per-type counter to 0; the same type as last
                        // time increments it.
                        if (labPerRubricType.Text.Trim() != labRubricType.Text.Trim()) {
                            labPerRubricType.Text = labRubricType.Text.Trim();
                            labRubricSortID.Text = "0";
                        } else
                            labRubricSortID.Text = Convert.ToString(Convert.ToInt32(labRubricSortID.Text) + 1);
                        switch (labRubricType.Text.Trim()) {
                            case "A":
                                // Choice types set the flag to 'Y'; the heading text comes from
                                // the helper for this type and paper, with the mark in red and the
                                // note after it.
                                labPaperFlag.Text = "Y";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("A", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[0] + "</font>分,说明:" + dMemo[0] + ")<br><br>";
                                labFen.Text = dFen[0];
                                RBLData.Visible = true;
                                // Options come from OptionAnswer split on '#'. Each non-empty one
                                // gets the letter of its original position as value, so an empty
                                // option leaves a gap. Example: 'x##y' yields values A and C.
                                for (int j = 0; j < m_sOption.Length; j++) {
                                    if (m_sOption[j].Trim() != "") {
                                        switch (j) {
                                            case 0:
                                                strOKAns = "A";
                                                break;
                                            case 1:
                                                strOKAns = "B";
                                                break;
                                            case 2:
                                                strOKAns = "C";
                                                break;
                                            case 3:
                                                strOKAns = "D";
                                                break;
                                            case 4:
                                                strOKAns = "E";
                                                break;
                                            case 5:
                                                strOKAns = "F";
                                                break;
                                        }
                                        System.Web.UI.WebControls.ListItem aItem = new System.Web.UI.WebControls.ListItem(m_sOption[j], strOKAns);
                                        RBLData.Items.Add(aItem);
                                    }
                                }
                                // PaperFlag 'B' shuffles: three times a random item is moved to
                                // the top. Values keep their original letters, so grading and
                                // restoring by value are unaffected.
                                if (ViewState["PaperFlag"].ToString().Trim() == "B") {
                                    //脚本完成随机模式
                                    for (int wi = 0; wi < 3; wi++) {
                                        int randomNum2 = rnd.Next(RBLData.Items.Count);
                                        string strTmpT = "";
                                        string strTmpV = "";
                                        strTmpT = RBLData.Items[randomNum2].Text;
                                        strTmpV = RBLData.Items[randomNum2].Value;
                                        RBLData.Items.RemoveAt(randomNum2);
                                        System.Web.UI.WebControls.ListItem aItem1 = new System.Web.UI.WebControls.ListItem(strTmpT, strTmpV);
                                        RBLData.Items.Insert(0, aItem1);
                                    }
                                }
                                //去掉显示A、B、
                                for (int i1 = 0; i1 < RBLData.Items.Count; i1++) {
                                    // Any leading 'A、' or 'A.' style prefix, upper or lower case,
                                    // is stripped from texts longer than two characters, then
                                    // display letters are added by current position, so after a
                                    // shuffle a label's letter can differ from its value.
                                    if (RBLData.Items[i1].Text.Trim().Length > 2) {
                                        string strA = RBLData.Items[i1].Text.Trim().Substring(0, 2);
                                        if (strA == "A、" || strA == "B、" || strA == "C、" || strA == "D、" || strA == "E、" || strA == "F、" || strA == "A." || strA == "B." || strA == "C." || strA == "D." || strA == "E." || strA == "F.")
                                            RBLData.Items[i1].Text = RBLData.Items[i1].Text.Substring(2);
                                        if (strA == "a、" || strA == "b、" || strA == "c、" || strA == "d、" || strA == "e、" || strA == "f、" || strA == "a." || strA == "b." || strA == "c." || strA == "d." || strA == "e." || strA == "f.")
                                            RBLData.Items[i1].Text = RBLData.Items[i1].Text.Substring(2);
                                    }
                                    switch (i1) {
                                        case 0:
                                            RBLData.Items[i1].Text = "A、" + RBLData.Items[i1].Text;
                                            break;
                                        case 1:
                                            RBLData.Items[i1].Text = "B、" + RBLData.Items[i1].Text;
                                            break;
                                        case 2:
                                            RBLData.Items[i1].Text = "C、" + RBLData.Items[i1].Text;
                                            break;
                                        case 3:
                                            RBLData.Items[i1].Text = "D、" + RBLData.Items[i1].Text;
                                            break;
                                        case 4:
                                            RBLData.Items[i1].Text = "E、" + RBLData.Items[i1].Text;
                                            break;
                                        case 5:
                                            RBLData.Items[i1].Text = "F、" + RBLData.Items[i1].Text;
                                            break;
                                    }
                                }

                                // Restores a saved answer by finding the question's slot in the
                                // type list and selecting the item with that value; a saved answer
                                // also sets txtBSubmit to '1'.
                                string[] strSelectRe = objFun.GetValues("select RubricSWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricSWrite").Split('|');
                                string[] RubricListID1 = ((string)ViewState["RubricAListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID1.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID1[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            // The saved value must exist among the items, since
                                            // FindByValue's result is used directly.
                                            RBLData.Items.FindByValue(strSelectRe[repeatCountA].Trim()).Selected = true;
                                            txtBSubmit.Value = "1";
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Multiple choice: options, shuffle and prefix handling are the same
                            // as type A but on the check box list.
                            case "B":
                                labPaperFlag.Text = "Y";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("B", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[1] + "</font>分,说明:" + dMemo[1] + ")<br><br>";
                                labFen.Text = dFen[1];
                                CBLData.Visible = true;
                                for (int j = 0; j < m_sOption.Length; j++) {
                                    if (m_sOption[j].Trim() != "") {
                                        switch (j) {
                                            case 0:
                                                strOKAns = "A";
                                                break;
                                            case 1:
                                                strOKAns = "B";
                                                break;
                                            case 2:
                                                strOKAns = "C";
                                                break;
                                            case 3:
                                                strOKAns = "D";
                                                break;
                                            case 4:
                                                strOKAns = "E";
                                                break;
                                            case 5:
                                                strOKAns = "F";
                                                break;
                                        }
                                        System.Web.UI.WebControls.ListItem aItem = new System.Web.UI.WebControls.ListItem(m_sOption[j], strOKAns);
                                        CBLData.Items.Add(aItem);
                                    }
                                }
                                if (ViewState["PaperFlag"].ToString().Trim() == "B") {
                                    //脚本完成随机模式
                                    for (int wi = 0; wi < 3; wi++) {
                                        int randomNum2 = rnd.Next(CBLData.Items.Count);
                                        string strTmpT = "";
                                        string strTmpV = "";
                                        strTmpT = CBLData.Items[randomNum2].Text;
                                        strTmpV = CBLData.Items[randomNum2].Value;
                                        CBLData.Items.RemoveAt(randomNum2);
                                        System.Web.UI.WebControls.ListItem aItem1 = new System.Web.UI.WebControls.ListItem(strTmpT, strTmpV);
                                        CBLData.Items.Insert(0, aItem1);
                                    }
                                }

                                //去掉显示A、B、
                                for (int i1 = 0; i1 < CBLData.Items.Count; i1++) {
                                    if (CBLData.Items[i1].Text.Trim().Length > 2) {
                                        string strA = CBLData.Items[i1].Text.Trim().Substring(0, 2);
                                        if (strA == "A、" || strA == "B、" || strA == "C、" || strA == "D、" || strA == "E、" || strA == "F、" || strA == "A." || strA == "B." || strA == "C." || strA == "D." || strA == "E." || strA == "F.")
                                            CBLData.Items[i1].Text = CBLData.Items[i1].Text.Substring(2);
                                        if (strA == "a、" || strA == "b、" || strA == "c、" || strA == "d、" || strA == "e、" || strA == "f、" || strA == "a." || strA == "b." || strA == "c." || strA == "d." || strA == "e." || strA == "f.")
                                            CBLData.Items[i1].Text = CBLData.Items[i1].Text.Substring(2);
                                    }
                                    switch (i1) {
                                        case 0:
                                            CBLData.Items[i1].Text = "A、" + CBLData.Items[i1].Text;
                                            break;
                                        case 1:
                                            CBLData.Items[i1].Text = "B、" + CBLData.Items[i1].Text;
                                            break;
                                        case 2:
                                            CBLData.Items[i1].Text = "C、" + CBLData.Items[i1].Text;
                                            break;
                                        case 3:
                                            CBLData.Items[i1].Text = "D、" + CBLData.Items[i1].Text;
                                            break;
                                        case 4:
                                            CBLData.Items[i1].Text = "E、" + CBLData.Items[i1].Text;
                                            break;
                                        case 5:
                                            CBLData.Items[i1].Text = "F、" + CBLData.Items[i1].Text;
                                            break;
                                    }
                                }

                                // Saved picks are '#'-separated values; each non-empty one
                                // re-selects its check box.
                                strSelectRe = objFun.GetValues("select RubricDWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricDWrite").Split('|');
                                string[] RubricListID2 = ((string)ViewState["RubricBListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID2.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID2[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            string[] strTmpChk = strSelectRe[repeatCountA].Trim().Split('#');
                                            for (int iptt = 0; iptt < strTmpChk.Length; iptt++) {
                                                if (strTmpChk[iptt].Trim() != "")
                                                    CBLData.Items.FindByValue(strTmpChk[iptt].Trim()).Selected = true;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            case "C":
                                labPaperFlag.Text = "Y";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("C", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[2] + "</font>分,说明:" + dMemo[2] + ")<br><br>";
                                labFen.Text = dFen[2];
                                // Two fixed items: 'Y' shown as correct and 'N' shown as wrong,
                                // matching what type C grading compares.
                                RBLData.Items.Insert(0, new System.Web.UI.WebControls.ListItem("正确", "Y"));
                                RBLData.Items.Insert(1, new System.Web.UI.WebControls.ListItem("错误", "N"));
                                RBLData.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricBWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricBWrite").Split('|');
                                string[] RubricListID3 = ((string)ViewState["RubricCListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID3.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID3[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            RBLData.Items.FindByValue(strSelectRe[repeatCountA].Trim()).Selected = true;
                                        }
                                        break;
                                    }
                                }
                                break;
                            case "D":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("D", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[3] + "</font>分,说明:" + dMemo[3] + ")<br><br>";
                                labFen.Text = dFen[3];
                                // Blanks in the title are runs of three underscores; n pieces mean
                                // n - 1 blanks and that many boxes from A onward are shown.
                                // Example: 'x ___ y ___' yields 3 pieces and two boxes. Titles
                                // with more than six blanks match no case.
                                string[] strNoID = labDataTitle.Text.ToString().Replace("___", "＃").Split('＃');

                                switch (strNoID.Length) {
                                    case 0:
                                        break;
                                    case 1:
                                        txtDAnswerA.Visible = false;
                                        txtDAnswerB.Visible = false;
                                        txtDAnswerC.Visible = false;
                                        txtDAnswerD.Visible = false;
                                        txtDAnswerE.Visible = false;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 2:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = false;
                                        txtDAnswerC.Visible = false;
                                        txtDAnswerD.Visible = false;
                                        txtDAnswerE.Visible = false;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 3:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = true;
                                        txtDAnswerC.Visible = false;
                                        txtDAnswerD.Visible = false;
                                        txtDAnswerE.Visible = false;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 4:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = true;
                                        txtDAnswerC.Visible = true;
                                        txtDAnswerD.Visible = false;
                                        txtDAnswerE.Visible = false;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 5:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = true;
                                        txtDAnswerC.Visible = true;
                                        txtDAnswerD.Visible = true;
                                        txtDAnswerE.Visible = false;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 6:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = true;
                                        txtDAnswerC.Visible = true;
                                        txtDAnswerD.Visible = true;
                                        txtDAnswerE.Visible = true;
                                        txtDAnswerF.Visible = false;
                                        break;
                                    case 7:
                                        txtDAnswerA.Visible = true;
                                        txtDAnswerB.Visible = true;
                                        txtDAnswerC.Visible = true;
                                        txtDAnswerD.Visible = true;
                                        txtDAnswerE.Visible = true;
                                        txtDAnswerF.Visible = true;
                                        break;
                                }

                                // Pasting is disabled in all six boxes regardless of which are
                                // visible.
                                txtDAnswerA.Attributes.Add("onpaste", "return false");
                                txtDAnswerB.Attributes.Add("onpaste", "return false");
                                txtDAnswerC.Attributes.Add("onpaste", "return false");
                                txtDAnswerD.Attributes.Add("onpaste", "return false");
                                txtDAnswerE.Attributes.Add("onpaste", "return false");
                                txtDAnswerF.Attributes.Add("onpaste", "return false");

                                // Saved blanks are '#'-separated and filled into boxes A onward by
                                // their count; counts above six match no case.
                                strSelectRe = objFun.GetValues("select RubricFWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricFWrite").Split('|');
                                string[] RubricListID4 = ((string)ViewState["RubricDListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID4.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID4[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            string[] strTmpIptA = strSelectRe[repeatCountA].Trim().Split('#');
                                            switch (strTmpIptA.Length) {
                                                case 1:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    break;
                                                case 2:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    txtDAnswerB.Text = strTmpIptA[1].Trim();
                                                    break;
                                                case 3:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    txtDAnswerB.Text = strTmpIptA[1].Trim();
                                                    txtDAnswerC.Text = strTmpIptA[2].Trim();
                                                    break;
                                                case 4:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    txtDAnswerB.Text = strTmpIptA[1].Trim();
                                                    txtDAnswerC.Text = strTmpIptA[2].Trim();
                                                    txtDAnswerD.Text = strTmpIptA[3].Trim();
                                                    break;
                                                case 5:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    txtDAnswerB.Text = strTmpIptA[1].Trim();
                                                    txtDAnswerC.Text = strTmpIptA[2].Trim();
                                                    txtDAnswerD.Text = strTmpIptA[3].Trim();
                                                    txtDAnswerE.Text = strTmpIptA[4].Trim();
                                                    break;
                                                case 6:
                                                    txtDAnswerA.Text = strTmpIptA[0].Trim();
                                                    txtDAnswerB.Text = strTmpIptA[1].Trim();
                                                    txtDAnswerC.Text = strTmpIptA[2].Trim();
                                                    txtDAnswerD.Text = strTmpIptA[3].Trim();
                                                    txtDAnswerE.Text = strTmpIptA[4].Trim();
                                                    txtDAnswerF.Text = strTmpIptA[5].Trim();
                                                    break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Free text: the box is shown and a saved answer is restored with each
                            // ' <br/>' turned back into a newline.
                            case "E":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("E", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[4] + "</font>分,说明:" + dMemo[4] + ")<br><br>";
                                labFen.Text = dFen[4];
                                txtAnswer.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricAWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricAWrite").Split('|');
                                string[] RubricListID5 = ((string)ViewState["RubricEListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID5.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID5[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            txtAnswer.Text = strSelectRe[repeatCountA].Trim().Replace(" <br/>", "\n");
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Same as type E, reading the RubricC answers.
                            case "F":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("F", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[5] + "</font>分,说明:" + dMemo[5] + ")<br><br>";
                                labFen.Text = dFen[5];
                                txtAnswer.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricCWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricCWrite").Split('|');
                                string[] RubricListID6 = ((string)ViewState["RubricFListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID6.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID6[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            txtAnswer.Text = strSelectRe[repeatCountA].Trim().Replace(" <br/>", "\n");
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Same as type E, reading the RubricT answers.
                            case "G":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("G", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[6] + "</font>分,说明:" + dMemo[6] + ")<br><br>";
                                labFen.Text = dFen[6];
                                txtAnswer.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricTWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricTWrite").Split('|');
                                string[] RubricListID7 = ((string)ViewState["RubricGListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID7.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID7[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            txtAnswer.Text = strSelectRe[repeatCountA].Trim().Replace(" <br/>", "\n");
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Same as type E, reading the RubricAN answers.
                            case "H":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("H", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[7] + "</font>分,说明:" + dMemo[7] + ")<br><br>";
                                labFen.Text = dFen[7];
                                txtAnswer.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricAnWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricAnWrite").Split('|');
                                string[] RubricListID8 = ((string)ViewState["RubricHListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID8.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID8[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            txtAnswer.Text = strSelectRe[repeatCountA].Trim().Replace(" <br/>", "\n");
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Upload type: both the file input and the link label are shown.
                            case "I":
                                labPaperFlag.Text = "N";
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("I", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题<font color='#ff0000'>" + dFen[8] + "</font>分,说明:" + dMemo[8] + ")<br><br>";
                                labFen.Text = dFen[8];
                                UPFile.Visible = true;
                                labUPFile.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricOWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricOWrite").Split('|');
                                string[] RubricListID9 = ((string)ViewState["RubricIListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID9.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID9[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            // A saved file name becomes a download link labelled
                                            // as an answered question; grading later counts this
                                            // label text as an existing answer.
                                            labUPFile.Text = "<a href='../FrmDownLoad.aspx?FileName=" + strSelectRe[repeatCountA].Trim() + "' target=_blank>已作答试题</a>";
                                        }
                                        break;
                                    }
                                }
                                break;
                            case "J":
                                labPaperFlag.Text = "N";
                                // The heading lists the per-blank marks with '_' shown as ' /',
                                // and turns full-width '＃' in the note back into '#'.
                                labTitle.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + objFun.GetRubricType("J", intPaperID.ToString()) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(每题每空<font color='#ff0000'>" + dFen[9].Replace("_", " /") + "</font>分,说明:" + dMemo[9].Replace("＃", "#") + ")<br><br>";
                                labFen.Text = dFen[9];
                                txtAnswer.Visible = true;
                                strSelectRe = objFun.GetValues("select RubricJWrite from CheckPaper where UserCode='" + ExamUserCode.Value + "' and PaperID=" + intPaperID + "", "RubricJWrite").Split('|');
                                string[] RubricListID10 = ((string)ViewState["RubricJListID"]).Split(',');
                                for (repeatCountA = 0; repeatCountA < RubricListID10.Length; repeatCountA++) {
                                    if (labRubricID.Text.Trim() == RubricListID10[repeatCountA].Trim()) {
                                        if (strSelectRe[repeatCountA].Trim() != "" && strSelectRe[repeatCountA].Trim() != "未填写") {
                                            txtBSubmit.Value = "1";
                                            // The saved text is restored as stored, without
                                            // newline conversion.
                                            txtAnswer.Text = strSelectRe[repeatCountA].Trim();
                                        }
                                        break;
                                    }
                                }
                                break;
                        }
                        // Hides the standard answer label for every type; it stays in the row for
                        // grading on the next postback.
                        labOKAnswer.Visible = false;

                        // Attachment and video names become links only when longer than six
                        // characters.
                        if (labFileName.Text.Length > 6)
                            labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                        if (labVodFile.Text.Length > 6)
                            labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";

                    }
                    // Releases the adapter, data set and connection after the matching row is
                    // rendered.
                    myCommand.Dispose();
                    myDataSet.Clear();
                    myDataSet.Dispose();
                    myConn.Dispose();
                }
            }

        }

        /// <summary>
        /// 更新用户考试状态
        /// </summary>
        private void EditUserStatus(string strFlag) {
            // Writes the ExamUser status. 'B' starts the sitting: attempt count plus one, start
            // time, IsSave '1', client IP and both score columns zeroed. Any other flag sets
            // LastDate and Flag and then calls UpdateUserFen, which recomputes GetCountFen and
            // writes Flag again with its own 'D' or 'E' result.
            string Sql = "";
            double iFen = 0D;
            if (strFlag == "B") {
                iFen = 0;
                // The client address comes from the X-Forwarded-For header when present, otherwise
                // from REMOTE_ADDR.
                string strIPAddress = Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
                if (strIPAddress == "" || strIPAddress == null)
                    strIPAddress = Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);
                // A null address becomes empty, and quotes are doubled for the SQL literal below.
                strIPAddress = (strIPAddress ?? "").Replace("'", "''");

                string strLastTime = "";
                strLastTime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                // Start time is hour:minute:second without zero padding; the date uses the
                // server's short date format.
                Sql = "update ExamUser set JoinExamNum=JoinExamNum+1,StartTime='" + strLastTime + "', LastDate='" + DateTime.Now.ToShortDateString() + "',IsSave='1',LoginIP='" + strIPAddress + "',Flag='" + strFlag + "',GetOldCountFen='" + iFen.ToString() + "',GetCountFen='" + iFen.ToString() + "' where UserCode='" + myUserCode.Value.Trim() + "' and PaperID=" + intPaperID;
                objFun.ExecuteSql(Sql);
            } else {
                Sql = "update ExamUser set LastDate='" + DateTime.Now.ToShortDateString() + "',Flag='" + strFlag + "' where UserCode='" + myUserCode.Value.Trim() + "' and PaperID=" + intPaperID;
                objFun.ExecuteSql(Sql);
                // Runs after the Flag update, so its own Flag result is the last one written.
                UpdateUserFen(intPaperID.ToString(), myUserCode.Value);
            }
        }

        /// <summary>
        /// 修改用户分数信息
        /// </summary>
        /// <param name="strPaperID">试卷ID</param>
        /// <param name="strUserCode">用户身份证号</param>
        private void UpdateUserFen(string strPaperID, string strUserCode) {
            // Decides the final status and total from the stored CheckPaper lists. strUserFlag
            // starts as 'E' and becomes 'D' when manual grading is pending; the result is also
            // copied into strPaperUserFlag for Page_Load.
            string strLastTime = "";
            strLastTime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
            string strUserFlag = "E";
            double GetCountFen = 0;
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            myConn.Open();
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("select RubricSFen,RubricDFen,RubricBFen,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOFen,RubricJFen,CheckUserF,CheckUserJ from CheckPaper where UserCode='" + strUserCode + "' and PaperID='" + strPaperID + "'", myConn);
            System.Data.SqlClient.SqlDataReader myDataReader = myCmd.ExecuteReader(System.Data.CommandBehavior.Default);
            // Without a CheckPaper row the else branch writes a 0 total and status 'E'.
            if (myDataReader.Read()) {
                if (myDataReader["RubricAFen"].ToString().Trim() != "" || myDataReader["RubricCFen"].ToString().Trim() != "" || myDataReader["RubricTFen"].ToString().Trim() != "" || myDataReader["RubricANFen"].ToString().Trim() != "" || myDataReader["RubricOFen"].ToString().Trim() != "")
                    strUserFlag = "D";
                else if (objFun.HasZeroFen(myDataReader["RubricFFen"].ToString().Trim()) || objFun.HasZeroFen(myDataReader["RubricJFen"].ToString().Trim()) || myDataReader["CheckUserF"].ToString().Trim() == "还未批改" || myDataReader["CheckUserJ"].ToString().Trim() == "还未批改") {
                    strUserFlag = "D";
                } else
                    strUserFlag = "E";

                //统计成绩分数
                if (myDataReader["RubricSFen"].ToString().Trim() != "") {
                    // Only the automatically graded columns S, D, B, F and J are summed, parsing
                    // each non-empty entry as a double. Example: RubricSFen '2|0|2|' plus
                    // RubricDFen '1.33|' gives 5.33.
                    string[] strGetVal = myDataReader["RubricSFen"].ToString().Trim().Split('|');
                    for (int ii = 0; ii < strGetVal.Length; ii++) {
                        if (strGetVal[ii].Trim() != "")
                            GetCountFen = GetCountFen + Convert.ToDouble(strGetVal[ii].Trim());
                    }
                }

                if (myDataReader["RubricDFen"].ToString().Trim() != "") {
                    string[] strGetVal = myDataReader["RubricDFen"].ToString().Trim().Split('|');
                    for (int ii = 0; ii < strGetVal.Length; ii++) {
                        if (strGetVal[ii].Trim() != "")
                            GetCountFen = GetCountFen + Convert.ToDouble(strGetVal[ii].Trim());
                    }
                }

                if (myDataReader["RubricBFen"].ToString().Trim() != "") {
                    string[] strGetVal = myDataReader["RubricBFen"].ToString().Trim().Split('|');
                    for (int ii = 0; ii < strGetVal.Length; ii++) {
                        if (strGetVal[ii].Trim() != "")
                            GetCountFen = GetCountFen + Convert.ToDouble(strGetVal[ii].Trim());
                    }
                }

                if (myDataReader["RubricFFen"].ToString().Trim() != "") {
                    string[] strGetVal = myDataReader["RubricFFen"].ToString().Trim().Split('|');
                    for (int ii = 0; ii < strGetVal.Length; ii++) {
                        if (strGetVal[ii].Trim() != "")
                            GetCountFen = GetCountFen + Convert.ToDouble(strGetVal[ii].Trim());
                    }
                }

                if (myDataReader["RubricJFen"].ToString().Trim() != "") {
                    string[] strGetVal = myDataReader["RubricJFen"].ToString().Trim().Split('|');
                    for (int ii = 0; ii < strGetVal.Length; ii++) {
                        if (strGetVal[ii].Trim() != "")
                            GetCountFen = GetCountFen + Convert.ToDouble(strGetVal[ii].Trim());
                    }
                }
                // Writes the total, status, end time and date in one update.
                objFun.ExecuteSql("update ExamUser set GetCountFen=" + GetCountFen + ",Flag='" + strUserFlag + "',EndTime='" + strLastTime + "',LastDate='" + DateTime.Now.ToShortDateString() + "' where UserCode='" + strUserCode + "' and PaperID='" + strPaperID + "'");
            } else
                objFun.ExecuteSql("update ExamUser set GetCountFen=0,Flag='E',EndTime='" + strLastTime + "',LastDate='" + DateTime.Now.ToShortDateString() + "' where UserCode='" + strUserCode + "' and PaperID='" + strPaperID + "'");
            // Lets Page_Load read the decision within this request.
            strPaperUserFlag = strUserFlag;

            myDataReader.Close();
            myCmd.Dispose();
            myConn.Close();
            myConn.Dispose();
        }

        /// <summary>
        /// 显示考试信息
        /// </summary>
        private void ShowPaperInfo() {
            //获取数据库连接字符,打开数据库连接
            string strConn = "";
            // Loads the paper definition joined with the user's PaperData row for the current
            // mode, keeps the shuffle flag, per-type marks, notes and sort clauses in ViewState,
            // and calls ShowRubricID for each type whose question count is not '0', in fixed A to
            // J order, which fixes the order of SumRubricListID.
            string strRubric = "";
            string strFen = "";
            string strMemo = "";
            string strSort = "";
            string strRubricS = "";
            string strRubricD = "";
            string strRubricB = "";
            string strRubricF = "";
            string strRubricA = "";
            string strRubricC = "";
            string strRubricT = "";
            string strRubricAN = "";
            string strRubricO = "";
            string strRubricJ = "";
             
            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            myConn.Open();
            // Matches PaperInfo by ID and by PaperStatus equal to the mode, and PaperData by paper
            // and user code.
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("select a.Flag,a.ExamName,b.SortInfo,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ  from PaperInfo a ,PaperData b where a.PaperStatus='" + strExamType + "' and b.UserCode='" + myUserCode.Value + "' and a.ID=b.PaperID and a.ID=" + intPaperID + "", myConn);
            System.Data.SqlClient.SqlDataReader myDataReader = myCmd.ExecuteReader(System.Data.CommandBehavior.Default);
            if (myDataReader.Read()) {
                // 'B' here turns on option shuffling in ShowRubricInfo.
                ViewState["PaperFlag"] = myDataReader["Flag"].ToString();
                strExamName = myDataReader["ExamName"].ToString();
                strRubric = myDataReader["RubricDist"].ToString();
                strFen = myDataReader["FenDist"].ToString();
                strMemo = myDataReader["MemoDist"].ToString();
                strSort = myDataReader["SortInfo"].ToString();
                ViewState["RubricMemo"] = strMemo;
                ViewState["RubricFen"] = strFen;
                ViewState["RubricSort"] = strSort;

                strRubricS = myDataReader["RubricS"].ToString();
                strRubricD = myDataReader["RubricD"].ToString();
                strRubricB = myDataReader["RubricB"].ToString();
                strRubricF = myDataReader["RubricF"].ToString();
                strRubricA = myDataReader["RubricA"].ToString();
                strRubricC = myDataReader["RubricC"].ToString();
                strRubricT = myDataReader["RubricT"].ToString();
                strRubricAN = myDataReader["RubricAN"].ToString();
                strRubricO = myDataReader["RubricO"].ToString();
                strRubricJ = myDataReader["RubricJ"].ToString();
            }
            myDataReader.Close();
            myCmd.Dispose();
            myConn.Close();
            myConn.Dispose();

            // RubricDist, FenDist, MemoDist and SortInfo are '#'-separated with one entry per
            // type; the calls below read entries 0 to 9. A missing row leaves RubricDist empty,
            // which splits into one element and leads to the no-data alert.
            string[] strT = strRubric.Split('#'), Fen = strFen.Split('#'), Memo = strMemo.Split('#'), strSortArray = strSort.Split('#');
            // A count entry of '0' skips the type, so its ViewState list is never set.
            if (strT.Length > 1) {
                if (strT[0] != "0")
                    ShowRubricID(strRubricS, strSortArray[0], "A");
                if (strT[1] != "0")
                    ShowRubricID(strRubricD, strSortArray[1], "B");
                if (strT[2] != "0")
                    ShowRubricID(strRubricB, strSortArray[2], "C");
                if (strT[3] != "0")
                    ShowRubricID(strRubricF, strSortArray[3], "D");
                if (strT[4] != "0")
                    ShowRubricID(strRubricA, strSortArray[4], "E");
                if (strT[5] != "0")
                    ShowRubricID(strRubricC, strSortArray[5], "F");
                if (strT[6] != "0")
                    ShowRubricID(strRubricT, strSortArray[6], "G");
                if (strT[7] != "0")
                    ShowRubricID(strRubricAN, strSortArray[7], "H");
                if (strT[8] != "0")
                    ShowRubricID(strRubricO, strSortArray[8], "I");
                if (strT[9] != "0")
                    ShowRubricID(strRubricJ, strSortArray[9], "J");
            } else {
                // When the style cookie is 'Y', the alert text is passed through the helper's
                // conversion first.
                if (myUserStyle.Value == "Y")
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("没有找到相关数据") + "！')</script>");
                else
                    Response.Write("<script>alert('没有找到相关数据！')</script>");
            }
        }

        /// <summary>
        /// For one type: builds a WHERE clause over its IDs ordered by the type's sort clause,
        /// appends the ordered IDs to SumRubricListID, reads the standard answers in that order,
        /// stores the type's ID list in ViewState and writes fresh lists to CheckPaper. Sharing one
        /// WHERE and ORDER BY is what makes the Nth ID, the Nth standard answer and the Nth Write
        /// and Fen slot the same question.
        /// </summary>
        private void ShowRubricID(string strRubric, string strSort, string strRubricTmpType) {
            //试题ID排序
            string strGetSumID = "";
            string strSelect = "Select ID from RubricInfo ";
            string strWhere = "";
            // Example: IDs '5#9' give " where ID='5' or ID='9'".
            string[] strRowInfo = strRubric.Split('#');
            if (strRowInfo.Length > 0) {
                for (int s = 0; s < strRowInfo.Length; s++) {
                    if (strWhere.Length <= 0)
                        strWhere = " where ID='" + strRowInfo[s] + "'";
                    else
                        strWhere = strWhere + " or ID='" + strRowInfo[s] + "'";
                }
            }
            // The SortInfo entry is appended as raw ORDER BY text, so it must name valid
            // RubricInfo columns.
            strWhere = strWhere + " order by " + strSort;
            // Appends this type's IDs to the combined list that Page_Load trims and splits on ','.
            ViewState["SumRubricListID"] = (string)ViewState["SumRubricListID"] + objFun.GetValues(strSelect + strWhere);

            // Kept so the same ID query can fill the type's own ViewState list below.
            strGetSumID = strSelect + strWhere;
            string strStandAnswer = "";
            string strMyAnswer = "";
            string strScore = "";
            strSelect = "Select OKAnswer from RubricInfo ";
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            myConn.Open();
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand(strSelect + strWhere, myConn);
            // A single column read in order, as SequentialAccess requires.
            System.Data.SqlClient.SqlDataReader myDataReader = myCmd.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
            // One entry per row: the standard answer, a starting score ('0' for choice types A to
            // C, a space otherwise) in strMyAnswer, and the not-filled marker in strScore.
            // Example: three type A questions give Write '未填写|未填写|未填写|' and Fen '0|0|0|'.
            while (myDataReader.Read()) {
                strStandAnswer = strStandAnswer + myDataReader[0].ToString() + "|";

                if (strRubricTmpType == "A" || strRubricTmpType == "B" || strRubricTmpType == "C")
                    strMyAnswer += "0|";
                else
                    strMyAnswer += " |";
                strScore += "未填写|";
            }
            myDataReader.Close();
            myCmd.Dispose();
            myConn.Close();
            myConn.Dispose();
            // With an existing CheckPaper row the type's columns are reset only when ViewState
            // IsSave is '0', so a resumed sitting keeps its answers. Without a row, the first type
            // processed inserts it and each later type of the same pass finds it and takes this
            // branch.
            if (objFun.GetValues("select PaperID from CheckPaper where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", "PaperID") != "") {
                switch (strRubricTmpType) {
                    case "A":
                        // The ViewState list is refreshed on every first load, whether or not the
                        // columns are reset.
                        ViewState["RubricAListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            objFun.ExecuteSql("update CheckPaper set RubricSWrite='" + strScore + "',RubricSOK='" + strStandAnswer + "',RubricSFen='" + strMyAnswer + "' where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'");
                        }
                        break;
                    case "B":
                        ViewState["RubricBListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0")
                            objFun.ExecuteSql("update CheckPaper set RubricDWrite='" + strScore + "',RubricDOK='" + strStandAnswer + "',RubricDFen='" + strMyAnswer + "' where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'");
                        break;
                    case "C":
                        ViewState["RubricCListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0")
                            objFun.ExecuteSql("update CheckPaper set RubricBWrite='" + strScore + "',RubricBOK='" + strStandAnswer + "',RubricBFen='" + strMyAnswer + "' where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'");
                        break;
                    case "D":
                        ViewState["RubricDListID"] = objFun.GetValues(strGetSumID);
                        // Text-bearing types write through a parameterized command; answer and
                        // standard lists as VarChar(5000), scores as VarChar(1000).
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricFWrite=@RubricFWrite,RubricFOK=@RubricFOK,RubricFFen=@RubricFFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricFWrite", SqlDbType.VarChar, 5000).Value = strScore;
                            update1.Parameters.Add("@RubricFOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricFFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                    case "E":
                        ViewState["RubricEListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricAFen=@RubricAFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricAWrite", SqlDbType.VarChar, 5000).Value = strScore;
                            update1.Parameters.Add("@RubricAOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricAFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                    case "F":
                        ViewState["RubricFListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricCFen=@RubricCFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricCWrite", SqlDbType.VarChar, 5000).Value = strScore;
                            update1.Parameters.Add("@RubricCOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricCFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                    case "G":
                        ViewState["RubricGListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricTFen=@RubricTFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricTWrite", SqlDbType.VarChar, 5000).Value = strScore;
                            update1.Parameters.Add("@RubricTOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricTFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                    case "H":
                        ViewState["RubricHListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK,RubricANFen=@RubricANFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricANWrite", SqlDbType.VarChar, 5000).Value = strScore;
                            update1.Parameters.Add("@RubricANOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricANFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                    case "I":
                        ViewState["RubricIListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0")
                            objFun.ExecuteSql("update CheckPaper set RubricOWrite='" + strScore + "',RubricOOK='" + strStandAnswer + "',RubricOFen='" + strMyAnswer + "' where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'");
                        break;
                    case "J":
                        ViewState["RubricJListID"] = objFun.GetValues(strGetSumID);
                        if (ViewState["IsSave"].ToString() == "0") {
                            string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                            System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                            myConError.Open();
                            System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricJWrite=@RubricJWrite,RubricJOK=@RubricJOK,RubricJFen=@RubricJFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                            update1.Parameters.Add("@RubricJWrite", SqlDbType.Text).Value = strScore;
                            update1.Parameters.Add("@RubricJOK", SqlDbType.Text).Value = strStandAnswer;
                            update1.Parameters.Add("@RubricJFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                            update1.ExecuteNonQuery();
                            update1.Dispose();
                            myConError.Close();
                            myConError.Dispose();
                        }
                        break;
                }
            } else {
                strSelect = "insert into CheckPaper(UserCode,PaperID,RubricSWrite,RubricDWrite,RubricBWrite,RubricFWrite,RubricAWrite,RubricCWrite,RubricTWrite,RubricANWrite,RubricSOK,RubricDOK,RubricBOK,RubricFOK,RubricAOK,RubricCOK,RubricTOK,RubricANOK,RubricSFen,RubricDFen,RubricBFen,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,RubricOWrite,RubricOOK,RubricOFen,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ) values ";
                switch (strRubricTmpType) {
                    case "A":
                        // strScore goes to RubricSWrite, strStandAnswer to RubricSOK and
                        // strMyAnswer to RubricSFen, followed by the auto-graded marker in
                        // CheckUserS.
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'" + strScore + "','','','','','','','','" + strStandAnswer + "','','','','','','','','" + strMyAnswer + "','','','','','','','','系统自动批改','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        ViewState["RubricAListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "B":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','" + strScore + "','','','','','','','','" + strStandAnswer + "','','','','','','','','" + strMyAnswer + "','','','','','','','','系统自动批改','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        ViewState["RubricBListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "C":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','" + strScore + "','','','','','','','','" + strStandAnswer + "','','','','','','','','" + strMyAnswer + "','','','','','','','','系统自动批改','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        ViewState["RubricCListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "D":
                        // An all-empty row is inserted first so that the parameterized update
                        // right after has a row to fill.
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        string strConError = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError = new System.Data.SqlClient.SqlConnection(strConError);
                        myConError.Open();
                        System.Data.SqlClient.SqlCommand update1 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricFWrite=@RubricFWrite,RubricFOK=@RubricFOK,RubricFFen=@RubricFFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError);
                        update1.Parameters.Add("@RubricFWrite", SqlDbType.VarChar, 5000).Value = strScore;
                        update1.Parameters.Add("@RubricFOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                        update1.Parameters.Add("@RubricFFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update1.ExecuteNonQuery();
                        update1.Dispose();
                        myConError.Close();
                        myConError.Dispose();

                        ViewState["RubricDListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "E":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        string strConError1 = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError1 = new System.Data.SqlClient.SqlConnection(strConError1);
                        myConError1.Open();
                        System.Data.SqlClient.SqlCommand update11 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricAWrite=@RubricAWrite,RubricAOK=@RubricAOK,RubricAFen=@RubricAFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError1);
                        update11.Parameters.Add("@RubricAWrite", SqlDbType.VarChar, 5000).Value = strScore;
                        update11.Parameters.Add("@RubricAOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                        update11.Parameters.Add("@RubricAFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update11.ExecuteNonQuery();
                        update11.Dispose();
                        myConError1.Close();
                        myConError1.Dispose();

                        ViewState["RubricEListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "F":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);

                        string strConError2 = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError2 = new System.Data.SqlClient.SqlConnection(strConError2);
                        myConError2.Open();
                        System.Data.SqlClient.SqlCommand update12 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricCWrite=@RubricCWrite,RubricCOK=@RubricCOK,RubricCFen=@RubricCFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError2);
                        update12.Parameters.Add("@RubricCWrite", SqlDbType.VarChar, 5000).Value = strScore;
                        update12.Parameters.Add("@RubricCOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                        update12.Parameters.Add("@RubricCFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update12.ExecuteNonQuery();
                        update12.Dispose();
                        myConError2.Close();
                        myConError2.Dispose();

                        ViewState["RubricFListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "G":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);

                        string strConError3 = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError3 = new System.Data.SqlClient.SqlConnection(strConError3);
                        myConError3.Open();
                        System.Data.SqlClient.SqlCommand update13 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricTWrite=@RubricTWrite,RubricTOK=@RubricTOK,RubricTFen=@RubricTFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError3);
                        update13.Parameters.Add("@RubricTWrite", SqlDbType.VarChar, 5000).Value = strScore;
                        update13.Parameters.Add("@RubricTOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                        update13.Parameters.Add("@RubricTFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update13.ExecuteNonQuery();
                        update13.Dispose();
                        myConError3.Close();
                        myConError3.Dispose();

                        ViewState["RubricGListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "H":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);

                        string strConError4 = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError4 = new System.Data.SqlClient.SqlConnection(strConError4);
                        myConError4.Open();
                        System.Data.SqlClient.SqlCommand update14 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricANWrite=@RubricANWrite,RubricANOK=@RubricANOK,RubricANFen=@RubricANFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError4);
                        update14.Parameters.Add("@RubricANWrite", SqlDbType.VarChar, 5000).Value = strScore;
                        update14.Parameters.Add("@RubricANOK", SqlDbType.VarChar, 5000).Value = strStandAnswer;
                        update14.Parameters.Add("@RubricANFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update14.ExecuteNonQuery();
                        update14.Dispose();
                        myConError4.Close();
                        myConError4.Dispose();

                        ViewState["RubricHListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "I":
                        // Type I's four columns come last in the column list, so its values are
                        // placed at the end with the not-yet-graded marker.
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','" + strScore + "','" + strStandAnswer + "','" + strMyAnswer + "','还未批改','','','','')";
                        objFun.ExecuteSql(strSelect);
                        ViewState["RubricIListID"] = objFun.GetValues(strGetSumID);
                        break;
                    case "J":
                        strSelect = strSelect + "('" + myUserCode.Value + "'," + intPaperID + ",'','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','','')";
                        objFun.ExecuteSql(strSelect);
                        string strConError5 = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                        System.Data.SqlClient.SqlConnection myConError5 = new System.Data.SqlClient.SqlConnection(strConError5);
                        myConError5.Open();
                        System.Data.SqlClient.SqlCommand update15 = new System.Data.SqlClient.SqlCommand("update CheckPaper set RubricJWrite=@RubricJWrite,RubricJOK=@RubricJOK,RubricJFen=@RubricJFen  where PaperID=" + intPaperID + " and UserCode='" + myUserCode.Value + "'", myConError5);
                        update15.Parameters.Add("@RubricJWrite", SqlDbType.Text).Value = strScore;
                        update15.Parameters.Add("@RubricJOK", SqlDbType.Text).Value = strStandAnswer;
                        update15.Parameters.Add("@RubricJFen", SqlDbType.VarChar, 1000).Value = strMyAnswer;
                        update15.ExecuteNonQuery();
                        update15.Dispose();
                        myConError5.Close();
                        myConError5.Dispose();

                        ViewState["RubricJListID"] = objFun.GetValues(strGetSumID);
                        break;
                }
            }
        }

        /// <summary>
        /// Hooks Page_Load onto the Load event before the base class initializes, so the handler is
        /// attached for every request.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
