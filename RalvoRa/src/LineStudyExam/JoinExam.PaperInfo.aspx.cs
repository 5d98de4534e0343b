/*
 * Loads one exam paper for the current user, fills the header labels, works out how many minutes
 * remain, may charge member points, and then renders a heading and question list for each section
 * the paper contains. ShowPaperInfo reads a single joined PaperInfo/PaperData row, and
 * GetExamUserValue reads single ExamUser columns for the same user and paper. The '#'-separated
 * count, score, memo and sort fields are split into parallel arrays indexed 0 to 9. Each entry
 * that is not "0" turns on its label and calls its Show*Rubric method. Timing reaches the client
 * through SumTime, StartTime and EndTime, and later postbacks through ViewState["PaperSumTime"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Management;

namespace RalvoRa.LineStudyExam
{
	public partial class JoinExam : System.Web.UI.Page
	{
        /// <summary>
        /// Builds the whole paper view in one pass and relies on strExamType, myUserCode and
        /// intPaperID being set first. strExamType must be non-null once a row is found, because
        /// the time branch calls Trim on it. The method stops early, after writing an alert script,
        /// if no row matches or if the member-point charge fails.
        /// </summary>
        private void ShowPaperInfo()
        {
            // "A" is the flag forwarded to ShowSRubric and ShowDRubric when no row overrides it.
            string strFlag = "A";
            string strConn = "";
            string tR = "";
            string fR = "";
            string mR = "";
            string sR = "";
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
            // "0" means no member points are charged unless the row supplies another value.
            string strMemberFen = "0";
            string strAllowTime = "A";
            int intSumTime = 0;
            string strDateTime = "";
            string strDateTime1 = "";
            // The connection string comes from the appSettings key strConn, the same key
            // GetExamUserValue uses.
            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            objConn.Open();
            // Joins PaperInfo a to PaperData b on a.ID = b.PaperID and keeps the row whose status,
            // user code and paper ID match. Only the first row read is used.
            SqlCommand objCmd = new SqlCommand("select a.Flag,a.MemberFen,b.SortInfo,a.PaperStatus,a.ExamName,a.SubjectName," +
                "a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO " +
                ",b.RubricJ from PaperInfo a ,PaperData b where a.PaperStatus=@ExamType and b.UserCode=@UserCode" +
                " and a.ID=b.PaperID and a.ID=@PaperID", objConn);
            // A null value is replaced by an empty string so that every parameter has a value; an
            // empty filter simply matches no row.
            objCmd.Parameters.AddWithValue("@ExamType", strExamType ?? "");
            objCmd.Parameters.AddWithValue("@UserCode", myUserCode.Value ?? "");
            objCmd.Parameters.AddWithValue("@PaperID", intPaperID);
            // With CommandBehavior.CloseConnection, closing the reader also closes objConn.
            SqlDataReader objDataReader = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
            // Read returns false when no row matched, which sends control to the alert-and-close
            // branch below.
            if (objDataReader.Read())
            {
                strFlag = objDataReader["Flag"].ToString();
                strMemberFen = objDataReader["MemberFen"].ToString();
                labExamName.Text = objDataReader["ExamName"].ToString();
                labSubject.Text = objDataReader["SubjectName"].ToString();
                labFen.Text = objDataReader["PaperFen"].ToString();
                labTime.Text = objDataReader["ExamTime"].ToString();
                // These four strings hold '#'-separated lists, one entry per section, and are
                // split after the reader is closed.
                tR = objDataReader["RubricDist"].ToString();
                fR = objDataReader["FenDist"].ToString();
                mR = objDataReader["MemoDist"].ToString();
                sR = objDataReader["SortInfo"].ToString();
                labPaperStatus.Text = objDataReader["PaperStatus"].ToString();
                strRubricS = objDataReader["RubricS"].ToString();
                strRubricD = objDataReader["RubricD"].ToString();
                strRubricB = objDataReader["RubricB"].ToString();
                strRubricF = objDataReader["RubricF"].ToString();
                strRubricA = objDataReader["RubricA"].ToString();
                strRubricC = objDataReader["RubricC"].ToString();
                strRubricT = objDataReader["RubricT"].ToString();
                strRubricAN = objDataReader["RubricAN"].ToString();
                strRubricO = objDataReader["RubricO"].ToString();
                strRubricJ = objDataReader["RubricJ"].ToString();

                // For exam type "B", timing depends on the IsTimeAllow row of SysParmInfo. Every
                // other type takes the timed path in the else branch.
                if (strExamType.Trim() == "B")
                {
                    strAllowTime = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsTimeAllow'", "ParmValue").ToString().Trim();
                    // An empty parameter counts as "Y", so timing stays on unless the parameter
                    // holds some other non-empty value.
                    if (strAllowTime.Trim() == "") strAllowTime = "Y";
                    if (strAllowTime == "Y")
                    {
                        intSumTime = 0;
                        strDateTime = "";
                        strDateTime1 = "";
                        // ExamTime must be an integer string; Convert.ToInt32 throws on anything
                        // else.
                        intSumTime = System.Convert.ToInt32(objDataReader["ExamTime"].ToString().Trim());
                        // An empty EndTime in ExamUser means no earlier session was recorded, so
                        // the full ExamTime is granted.
                        strDateTime = GetExamUserValue("EndTime");
                        if (strDateTime.Trim() == "")
                            SumTime.Value = objDataReader["ExamTime"].ToString();
                        else
                        {
                            strDateTime1 = GetExamUserValue("StartTime");
                            // Elapsed time is the earlier session's EndTime minus its StartTime.
                            // For example, 10:50 to 11:05 is 15 minutes, which with ExamTime 60
                            // leaves SumTime 45.
                            TimeSpan ts = System.Convert.ToDateTime(strDateTime) - System.Convert.ToDateTime(strDateTime1);
                            // A negative span is read as crossing midnight. For example, 23:50 to
                            // 00:10 gives -23:40, and adding one day gives 20 minutes.
                            if (ts < TimeSpan.Zero) ts = ts.Add(TimeSpan.FromDays(1));
                            // The cast truncates, so 14.9 minutes counts as 14.
                            int intMinute = (int)ts.TotalMinutes;
                            // When the recorded time reaches or passes the limit, for example 75
                            // minutes against 60, the full ExamTime is granted again rather than
                            // zero.
                            if (intMinute >= intSumTime)
                                SumTime.Value = objDataReader["ExamTime"].ToString();
                            else
                                SumTime.Value = System.Convert.ToString(intSumTime - intMinute);
                        }
                        // StartTime and EndTime hold only the time of day, in the server's long
                        // time format. EndTime is now plus SumTime minutes, and SumTime must parse
                        // as a number.
                        StartTime.Value = DateTime.Now.ToLongTimeString();
                        strDateTime = StartTime.Value;
                        EndTime.Value = DateTime.Now.AddMinutes(System.Convert.ToDouble(SumTime.Value)).ToLongTimeString();
                    }
                    else
                    {
                        // An untimed exam gets a fixed 1000 minutes. In this branch the start
                        // string goes to the field strStartTime.
                        SumTime.Value = "1000";
                        StartTime.Value = DateTime.Now.ToLongTimeString();
                        strStartTime = StartTime.Value;
                        EndTime.Value = DateTime.Now.AddMinutes(1000).ToLongTimeString();
                    }
                    // The granted minutes are kept in ViewState so postbacks can read them without
                    // recomputing.
                    ViewState["PaperSumTime"] = SumTime.Value;
                }
                else
                {
                    // Non-"B" exam types always run the same remaining-time calculation, without
                    // reading IsTimeAllow.
                    intSumTime = 0;
                    strDateTime = "";
                    strDateTime1 = "";
                    intSumTime = System.Convert.ToInt32(objDataReader["ExamTime"].ToString().Trim());
                    strDateTime = GetExamUserValue("EndTime");
                    if (strDateTime.Trim() == "")
                        SumTime.Value = objDataReader["ExamTime"].ToString();
                    else
                    {
                        strDateTime1 = GetExamUserValue("StartTime");
                        TimeSpan ts = System.Convert.ToDateTime(strDateTime) - System.Convert.ToDateTime(strDateTime1);
                        if (ts < TimeSpan.Zero) ts = ts.Add(TimeSpan.FromDays(1));
                        int intMinute = (int)ts.TotalMinutes;
                        if (intMinute >= intSumTime)
                            SumTime.Value = objDataReader["ExamTime"].ToString();
                        else
                            SumTime.Value = System.Convert.ToString(intSumTime - intMinute);
                    }
                    StartTime.Value = DateTime.Now.ToLongTimeString();
                    strDateTime = StartTime.Value;
                    EndTime.Value = DateTime.Now.AddMinutes(System.Convert.ToDouble(SumTime.Value)).ToLongTimeString();
                    ViewState["PaperSumTime"] = SumTime.Value;
                }
            }
            else
            {
                // The reader and connection are closed before the alert script is written and the
                // method returns. No labels are filled in this case.
                objDataReader.Close();
                objConn.Close();
                Response.Write("<script>alert('对不起，没有读取到相关数据！');window.close();</script>");
                return;
            }
            // On the normal path the database work ends here, before the member check and section
            // rendering, which use other calls.
            objDataReader.Close();
            objCmd.Dispose();
            objConn.Close();
            objConn.Dispose();

            #region 判断是否需要收取会员积分
            // Points are charged only when the ExamUser row has an empty LoginIP and MemberFen is
            // non-empty and not "0". A missing ExamUser row also yields "" here, so it also leads
            // to a charge.
            if (GetExamUserValue("LoginIP") == ""
                && strMemberFen.Trim() != "" && strMemberFen.Trim() != "0")
            {
                // MemberFen must parse as an integer. The outcome is kept in the field BMember,
                // and false stops rendering after an alert, so no sections are shown.
                BMember = objFun.OpertionMemberFen(myUserCode.Value, System.Convert.ToInt32(strMemberFen));
                if (!BMember)
                {
                    Response.Write("<script>alert('会员积分不足,充值方可进行考试学习！');window.close();</script>");
                    return;
                }
            }
            #endregion

            // The four arrays are parallel: index 0 to 9 maps to sections A to J. Because the code
            // reads index 9 of each array, every stored field needs at least ten '#'-separated
            // entries.
            string[] strF, strFen, strMemo, strOArray;
            strF = tR.Split('#');
            strFen = fR.Split('#');
            strMemo = mR.Split('#');
            strOArray = sR.Split('#');

            // Counts only the sections actually shown, so FunHao gets consecutive numbers. For
            // example, if A is "0" and B is "5", section B is numbered 1.
            int intTabIndex = 0;

            // A count field with no '#' splits into one entry, and that case is reported as no
            // data instead of being rendered.
            if (strF.Length > 1)
            {
                // A count of exactly "0" skips the section, leaving its label hidden and its Show
                // method uncalled.
                if (strF[0] != "0")
                {
                    intTabIndex++;
                    // The heading wraps the label's existing text. It adds an anchor named
                    // RubricTypeA, which is the target of the jump link added to
                    // labRubricTypeFind.
                    labATitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labATitle.Text = "<a name='RubricTypeA'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" +
                        FunHao(intTabIndex) + objFun.ConvertGBBig(labATitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") +
                        "<font color='#ff0000'>" + strF[0] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[0] + "</font>" + 
                        objFun.ConvertGBBig("分,说明") + ":" + strMemo[0] + ")<br><br>";
                    else
                        labATitle.Text = "<a name='RubricTypeA'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" +
                        FunHao(intTabIndex) + labATitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" +
                        strF[0] + "</font>题,每题<font color='#ff0000'>" + strFen[0] + "</font>分,说明:" +
                        strMemo[0] + ")<br><br>";
                    // The label keeps the trimmed per-question score of this section on its own,
                    // apart from the heading HTML.
                    labAFen.Text = strFen[0].Trim();
                    // The section letters and Show methods are paired as A-S, B-D, C-B, D-F, E-A,
                    // F-C, G-T, H-AN, I-O and J-J. Each method gets its own rubric column and the
                    // matching sort entry.
                    ShowSRubric(strRubricS, strOArray[0], strFlag);
                    // Section A assigns labRubricTypeFind with '=' and the later sections append
                    // with '+='. So the jump links appear in section order, and if A is skipped
                    // the first link is appended to the label's existing text.
                    labRubricTypeFind.Text = "<a href='#RubricTypeA'><font color='#F5A321'>" + objFun.GetRubricType("A", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[1] != "0")
                {
                    intTabIndex++;
                    labBTitle.Visible = true;
                    // When myUserStyle is "Y", the fixed heading words and the label text pass
                    // through objFun.ConvertGBBig. The counts, scores and memo are inserted
                    // unchanged.
                    if (myUserStyle.Value == "Y")
                        labBTitle.Text = "<a name='RubricTypeB'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labBTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[1] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[1] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[1] + ")<br><br>";
                    else
                        labBTitle.Text = "<a name='RubricTypeB'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labBTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[1] + "</font>题,每题<font color='#ff0000'>" + strFen[1] + "</font>分),说明:" + strMemo[1] + ")<br><br>";
                    labBFen.Text = strFen[1].Trim();
                    ShowDRubric(strRubricD, strOArray[1], strFlag);
                    labRubricTypeFind.Text += "<a href='#RubricTypeB'><font color='#F5A321'>" + objFun.GetRubricType("B", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[2] != "0")
                {
                    intTabIndex++;
                    labCTitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labCTitle.Text = "<a name='RubricTypeC'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labCTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[2] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[2] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[2] + ")<br><br>";
                    else
                        labCTitle.Text = "<a name='RubricTypeC'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labCTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[2] + "</font>题,每题<font color='#ff0000'>" + strFen[2] + "</font>分),说明:" + strMemo[2] + ")<br><br>";
                    labCFen.Text = strFen[2].Trim();
                    // From this section on, the Show methods receive no flag; only ShowSRubric and
                    // ShowDRubric get strFlag.
                    ShowBRubric(strRubricB, strOArray[2]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeC'><font color='#F5A321'>" + objFun.GetRubricType("C", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[3] != "0")
                {
                    intTabIndex++;
                    labDTitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labDTitle.Text = "<a name='RubricTypeD'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labDTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[3] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + 
                            strFen[3] + "</font>" + objFun.ConvertGBBig("分,说明") + ":" + strMemo[3] + ")<br><br>";
                    else
                        labDTitle.Text = "<a name='RubricTypeD'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labDTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[3] + "</font>题,每题<font color='#ff0000'>" + strFen[3] + "</font>分),说明:" + strMemo[3] + ")<br><br>";
                    labDFen.Text = strFen[3].Trim();
                    ShowFRubric(strRubricF, strOArray[3]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeD'><font color='#F5A321'>" + objFun.GetRubricType("D", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[4] != "0")
                {
                    intTabIndex++;
                    labETitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labETitle.Text = "<a name='RubricTypeE'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labETitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[4] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[4] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[4] + ")<br><br>";
                    else
                        labETitle.Text = "<a name='RubricTypeE'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labETitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[4] + "</font>题,每题<font color='#ff0000'>" + strFen[4] + "</font>分),说明:" + strMemo[4] + ")<br><br>";
                    labEFen.Text = strFen[4].Trim();
                    ShowARubric(strRubricA, strOArray[4]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeE'><font color='#F5A321'>" + objFun.GetRubricType("E", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[5] != "0")
                {
                    intTabIndex++;
                    labFTitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labFTitle.Text = "<a name='RubricTypeF'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labFTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[5] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[5] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[5] + ")<br><br>";
                    else
                        labFTitle.Text = "<a name='RubricTypeF'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labFTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[5] + "</font>题,每题<font color='#ff0000'>" + strFen[5] + "</font>分),说明:" + strMemo[5] + ")<br><br>";
                    labFFen.Text = strFen[5].Trim();
                    ShowCRubric(strRubricC, strOArray[5]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeF'><font color='#F5A321'>" + objFun.GetRubricType("F", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[6] != "0")
                {
                    intTabIndex++;
                    labGTitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labGTitle.Text = "<a name='RubricTypeG'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labGTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[6] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[6] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[6] + ")<br><br>";
                    else
                        labGTitle.Text = "<a name='RubricTypeG'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labGTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[6] + "</font>题,每题<font color='#ff0000'>" + strFen[6] + "</font>分),说明:" + strMemo[6] + ")<br><br>";
                    labGFen.Text = strFen[6].Trim();
                    ShowTRubric(strRubricT, strOArray[6]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeG'><font color='#F5A321'>" + objFun.GetRubricType("G", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[7] != "0")
                {
                    intTabIndex++;
                    labHTitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labHTitle.Text = "<a name='RubricTypeH'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labHTitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[7] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[7] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[7] + ")<br><br>";
                    else
                        labHTitle.Text = "<a name='RubricTypeH'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labHTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[7] + "</font>题,每题<font color='#ff0000'>" + strFen[7] + "</font>分),说明:" + strMemo[7] + ")<br><br>";
                    labHFen.Text = strFen[7].Trim();
                    ShowANRubric(strRubricAN, strOArray[7]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeH'><font color='#F5A321'>" + objFun.GetRubricType("H", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                if (strF[8] != "0")
                {
                    intTabIndex++;
                    labITitle.Visible = true;
                    if (myUserStyle.Value == "Y")
                        labITitle.Text = "<a name='RubricTypeI'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + objFun.ConvertGBBig(labITitle.Text) +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strF[8] + "</font>" + objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFen[8] + "</font>" +
                            objFun.ConvertGBBig("分,说明") + ":" + strMemo[8] + ")<br><br>";
                    else
                        labITitle.Text = "<a name='RubricTypeI'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labITitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strF[8] + "</font>题,每题<font color='#ff0000'>" + strFen[8] + "</font>分),说明:" + strMemo[8] + ")<br><br>";
                    labIFen.Text = strFen[8].Trim();
                    ShowORubric(strRubricO, strOArray[8]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeI'><font color='#F5A321'>" + objFun.GetRubricType("I", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
                // Section J is built differently. It has no myUserStyle branch, and its count and
                // score entries may hold several '_'-separated values.
                if (strF[9] != "0")
                {
                    intTabIndex++;
                    labJTitle.Visible = true;
                    // The outer test compares the raw entry, so an entry such as " 0" gets past it
                    // and is shown here with zero questions and zero score.
                    if (strF[9].ToString().Trim() == "0")
                    {
                        labJTitle.Text = "<a name='RubricTypeJ'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labJTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>0</font>题,每题<font color='#ff0000'>0</font>分,说明:" + strMemo[9].Replace("＃", "#") + ")<br><br>";
                    }
                    else
                    {
                        // The question count is the number of '_' parts, so "2_3" shows 2.
                        // Underscores in the score become " /", so "5_10" shows "5 /10".
                        labJTitle.Text = "<a name='RubricTypeJ'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + FunHao(intTabIndex) + labJTitle.Text +
                            "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + System.Convert.ToString(strF[9].ToString().Split('_').Length) + "</font>题,每题<font color='#ff0000'>" + strFen[9].Replace("_", " /") +
                            "</font>分),说明:" + strMemo[9].Replace("＃", "#") + ")<br><br>";
                    }
                    // Unlike the other sections, J stores its score entry with the '_' separators
                    // still in place.
                    labJFen.Text = strFen[9].Trim();
                    ShowJRubric(strRubricJ, strOArray[9]);
                    labRubricTypeFind.Text += "<a href='#RubricTypeJ'><font color='#F5A321'>" + objFun.GetRubricType("J", intPaperID.ToString()) + " &nbsp;&nbsp; </font></a>";
                }
            }
            else
            {
                // This branch runs when the count field held fewer than two entries. The alert
                // text goes through ConvertGBBig for style "Y", as the section headings do.
                if (myUserStyle.Value == "Y")
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("没有找到相关数据") + "！')</script>");
                else
                    Response.Write("<script>alert('没有找到相关数据！')</script>");
            }
        }

        /// <summary>
        /// Returns one column of the ExamUser row for the current user and paper as a string.
        /// ShowPaperInfo calls it for EndTime, StartTime and LoginIP. strField becomes part of the
        /// SQL text rather than a parameter, so it must be an ExamUser column name.
        /// </summary>
        private string GetExamUserValue(string strField)
        {
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            // Each call opens and disposes its own connection, so it can be used after
            // ShowPaperInfo has closed its connection.
            using (SqlConnection objConn = new SqlConnection(strConn))
            using (SqlCommand objCmd = new SqlCommand("select " + strField + " from ExamUser where UserCode=@UserCode and PaperID=@PaperID", objConn))
            {
                objCmd.Parameters.AddWithValue("@UserCode", myUserCode.Value ?? "");
                objCmd.Parameters.AddWithValue("@PaperID", intPaperID);
                objConn.Open();
                object objValue = objCmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches and DBNull for a NULL column.
                // Both become "", which callers treat as "no value recorded".
                return (objValue == null || objValue == DBNull.Value) ? "" : objValue.ToString();
            }
        }
    }
}
