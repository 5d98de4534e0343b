/*
 * Builds a printable sheet of exam admission cards, two cards per table row, for the candidate
 * rows returned by optional subject and department filters. Page_Load first requires the
 * ExamUserCode cookie and redirects to Index.htm without it. It then reads the filters from the
 * request and, on the first load only, asks the shared helper object whether rendering is
 * permitted. If so, it queries candidates joined with their exam and paper, HTML-encodes the
 * string columns, and appends the card markup to one label. It ends by scheduling a browser print
 * prompt; OnInit attaches Page_Load to the Load event.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.OnlineExam
{
    /// <summary>
    /// PrintUserInfo 的摘要说明。
    /// </summary>
    public class PrintUserInfo : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the whole generated card table as raw markup. Every render step below appends
        /// to its Text, so the value is complete only after the closing table tag is added near the
        /// end of Page_Load.
        /// </summary>
        protected System.Web.UI.WebControls.Label labShowUserInfo;
        //登录信息
        HttpCookie myUserCode = null;
        /// <summary>
        /// Like myUserCode above, each cookie field is assigned in Page_Load from the request's
        /// cookie of the matching name, or null when the browser did not send one.
        /// </summary>
        HttpCookie myUserName = null;
        HttpCookie myUserSex = null;
        HttpCookie myDeptID = null;
        HttpCookie myUserStyle = null;
        

        /// <summary>
        /// Helper used three ways here: CheckString is applied to each request value, CheckInfo
        /// must answer "Yes" before anything renders, and GetManagDeptID supplies SQL text for the
        /// department filter.
        /// </summary>
        PublicFun objFun = new PublicFun();
        /// <summary>
        /// Filter values taken from the request. The two IDs hold an integer in text form, and "0"
        /// in either means that filter is not applied.
        /// </summary>
        String strDeptID = "";
        String strSubjectID = "";
        String strSubjectName = "";

        /// <summary>
        /// Runs on every request. The login check and parameter parsing happen each time, but the
        /// query and markup are produced only when the request is not a postback.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            //读取Cookie中用户信息，并判断是否已登录
            myUserCode = new HttpCookie("ExamUserCode");
            // The field ends up holding the request's cookie, or null when the browser sent none;
            // only this cookie is tested for null below.
            myUserCode = Request.Cookies["ExamUserCode"];

            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];

            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];

            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];

            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];

            // Only the user-code cookie is checked, and a missing cookie and an empty value both
            // count as not logged in.
            if ((myUserCode == null) || (myUserCode.Value == ""))
            {
                // The script sends the topmost frame to Index.htm, so a page shown inside a frame
                // leaves it entirely, and then closes this window.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                // Ends the response at once, so none of the rendering below runs without the
                // cookie; in ASP.NET, Response.End does this by throwing ThreadAbortException.
                Response.End();
            }
            else
            {
                // Cookie values are decoded in place with UrlDecode. Only ExamUserCode was tested,
                // so the other four cookies must also be present, or the .Value access on them
                // throws a NullReferenceException.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                // Convert.ToInt32 turns a missing parameter (null) into 0, so an absent DeptID
                // means no department filter, and a non-numeric value throws FormatException. The
                // round trip through int gives CheckString a plain integer string; for example,
                // "007" becomes "7".
                strDeptID = objFun.CheckString(Convert.ToInt32(Request["DeptID"]).ToString());
                strSubjectID = objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
                // SubjectName is only used when SubjectID is non-zero, yet it must always be sent,
                // because a missing parameter makes ToString throw on null.
                strSubjectName = objFun.CheckString(Request["SubjectName"].ToString());

                // The query and markup are built only on the initial request; a postback skips
                // both.
                if (!IsPostBack)
                {
                    // CheckInfo decides whether rendering is permitted. Any answer other than the
                    // exact string "Yes" shows an alert instead of the cards.
                    String strReturn = objFun.CheckInfo();
                    if (strReturn != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        // intCount is the number of result rows, and intSign is the index of the
                        // next row to render. intSign advances once per card, so each row is
                        // printed exactly once.
                        int intCount = 0;
                        int intSign = 0;
                        // The outer table opens here and closes only after both render blocks,
                        // near the end of the method. Every block below adds complete tr elements
                        // inside it.
                        labShowUserInfo.Text = "<table cellSpacing='0' cellPadding='0' width='100%' border='0'>";

                        // Inner joins link each candidate in UserInfo to its ExamUser rows, and
                        // each of those to its PaperInfo through b.PaperID, keeping only ExamUser
                        // rows whose Flag is 'A'. A candidate with several such ExamUser rows
                        // yields one row, and so one card, per row.
                        String strSQL = "select a.UserCode,a.UserName,a.UserPhoto,b.ExamName,b.Subject,c.PaperStartTime,c.ExamTime from UserInfo a,ExamUser b,PaperInfo c where a.UserCode=b.UserCode and c.ID=b.PaperID and b.Flag='A'";
                        if (strSubjectID.Trim() != "0")
                        {
                            // Subject holds names separated by the '、' mark. Wrapping it in that
                            // mark at both ends and matching %、name、% finds whole items only: for
                            // Subject 'Math、Physics', the text '、Math、Physics、' matches a search
                            // for Physics but not for Phys.
                            strSQL = strSQL + " and ('、'+b.Subject+'、') like @SubjectName";
                        }

                        if (strDeptID.Trim() != "0")
                        {
                            // GetManagDeptID returns SQL text that is spliced after WHERE in a
                            // subquery over DeptInfo, which reuses alias b. Its result must
                            // therefore be a complete condition on that table, and it decides
                            // which department IDs qualify.
                            strSQL = strSQL + " and a.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(strDeptID) + ")";
                        }
                        // The connection string comes from the strConn app setting through the
                        // ConfigurationSettings API.
                        String strAdoConn = ConfigurationSettings.AppSettings["strConn"];

                        SqlConnection conn = new SqlConnection(strAdoConn);
                        // The connection is opened here and closed only after all markup is built;
                        // if anything in between throws, the Close and Dispose calls below are not
                        // reached.
                        conn.Open();

                        SqlDataAdapter adapter = new SqlDataAdapter(strSQL, conn);
                        // Uses the same test as the SQL clause above, so the parameter is added
                        // exactly when @SubjectName appears in the text; otherwise the command
                        // would reference an undeclared variable.
                        if (strSubjectID.Trim() != "0")
                        {
                            // The pattern adds the same '、' delimiters and % wildcards expected by
                            // the clause. SubjectName reaches the database as a parameter value,
                            // not as part of the SQL text.
                            adapter.SelectCommand.Parameters.AddWithValue("@SubjectName", "%、" + strSubjectName + "、%");
                        }
                        DataSet drStudent = new DataSet();

                        // Fill loads every matching row into the table named UserInfo, which is
                        // how all later code addresses it.
                        adapter.Fill(drStudent, "UserInfo");

                        // Before rendering, each string cell is HTML-encoded and single quotes
                        // become &#39;. Names, subjects and photo file names therefore appear as
                        // text, and a quote cannot end the single-quoted src attribute used for
                        // photos. DBNull cells and non-string columns, such as the start time, are
                        // left unchanged.
                        foreach (DataRow row in drStudent.Tables["UserInfo"].Rows)
                        {
                            foreach (DataColumn column in drStudent.Tables["UserInfo"].Columns)
                            {
                                if (column.DataType == typeof(string) && row[column] != DBNull.Value)
                                {
                                    row[column] = HttpUtility.HtmlEncode(row[column].ToString()).Replace("'", "&#39;");
                                }
                            }
                        }

                        // Cards are laid out two per row. For example, 5 rows give intMod 2 full
                        // pairs (rows 0-1 and 2-3) and intLeft 1, so row 4 is rendered alone by
                        // the block after the loop; 0 rows produce an empty table.
                        intCount = drStudent.Tables["UserInfo"].Rows.Count;
                        int intMod = intCount / 2;
                        int intLeft = intCount % 2;
                        for (int i = 0; i < intMod; i++)
                        {
                            // The first row of each pair holds two title cells with an empty
                            // spacer column between them, matching the three columns of the card
                            // row below.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<TR>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td align='center' class='style1'>准&nbsp;&nbsp;考&nbsp;&nbsp;证</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td align='center' class='style1'>准&nbsp;&nbsp;考&nbsp;&nbsp;证</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='top' align=center >";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<table border='0' cellpadding='0' cellspacing='0'>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            // The photo cell spans seven rows so it sits beside the six
                            // label/value rows. An empty UserPhoto falls back to the default
                            // image; otherwise the stored file name is used under ../publicFile/.
                            if (drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() == "")
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/SysUserImg.gif' border='0' width=60 height=74></td>";
                            }
                            else
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/" + drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() + "' border='0' width=60 height=74></td>";
                            }
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>准考证号：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserCode"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>用户姓名：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试科目：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["Subject"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试名称：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["ExamName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>开始时间：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>结束时间：</td>";
                            // End time is derived, not stored: PaperStartTime plus ExamTime
                            // minutes, so a 09:00 start with ExamTime 90 prints 10:30. Both
                            // columns must be non-null, because Convert throws on DBNull, and both
                            // times are formatted with the server's current culture.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + Convert.ToDateTime(drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"]).AddMinutes(Convert.ToDouble(drStudent.Tables["UserInfo"].Rows[intSign]["ExamTime"])).ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "</table>";
                            // Closes the left card and emits the empty spacer column.
                            labShowUserInfo.Text = labShowUserInfo.Text + "</td><td></td>";
                            // Moves to the second row of the pair. Because the loop runs intMod
                            // times, intSign here is at most 2 * intMod - 1, which never passes
                            // intCount - 1.
                            intSign = intSign + 1;

                            // The right card uses the same markup as the left card, filled from
                            // the row at intSign.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='top' align=center >";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<table border='0' cellpadding='0' cellspacing='0'>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            if (drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() == "")
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/SysUserImg.gif' border='0' width=60 height=74></td>";
                            }
                            else
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/" + drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() + "' border='0' width=60 height=74></td>";
                            }
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>准考证号：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserCode"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>用户姓名：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试科目：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["Subject"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试名称：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["ExamName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>开始时间：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>结束时间：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + Convert.ToDateTime(drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"]).AddMinutes(Convert.ToDouble(drStudent.Tables["UserInfo"].Rows[intSign]["ExamTime"])).ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "</table>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            // A horizontal rule across all three columns separates this pair from
                            // the next one.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td colspan=3 height=20><hr size=1 width=100%></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";


                            // After the pair, intSign is 2 * (i + 1), the index of the first row
                            // of the next pair.
                            intSign = intSign + 1;

                        }

                        // With an odd count, intSign now equals intCount - 1, the last row, which
                        // is printed as the left card of a final row.
                        if (intLeft == 1)
                        {
                            labShowUserInfo.Text = labShowUserInfo.Text + "<TR>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td align='center' class='style1'>准&nbsp;&nbsp;考&nbsp;&nbsp;证</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td></td>";
                            // The right title cell is left empty because this row has no second
                            // card.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td align='center' class='style1'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='top' align=center >";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<table border='0' cellpadding='0' cellspacing='0'>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            // Same card markup as inside the loop, for the single remaining row.
                            if (drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() == "")
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/SysUserImg.gif' border='0' width=60 height=74></td>";
                            }
                            else
                            {
                                labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'><img src='../publicFile/" + drStudent.Tables["UserInfo"].Rows[intSign]["UserPhoto"].ToString() + "' border='0' width=60 height=74></td>";
                            }
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>准考证号：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserCode"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>用户姓名：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["UserName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试科目：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["Subject"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>考试名称：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["ExamName"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>开始时间：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"].ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'>结束时间：</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'>" + Convert.ToDateTime(drStudent.Tables["UserInfo"].Rows[intSign]["PaperStartTime"]).AddMinutes(Convert.ToDouble(drStudent.Tables["UserInfo"].Rows[intSign]["ExamTime"])).ToString() + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "</table>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</td><td></td>";

                            // The placeholder card has the same structure as a real one: a
                            // seven-row-span cell and six empty label/value rows. This keeps the
                            // column widths in line with the full pairs above.
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='top' align=center >";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<table border='0' cellpadding='0' cellspacing='0'>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td rowspan='7' width='60' align='center'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td width='69' style='WIDTH: 69px'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td valign='middle'></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</table>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";

                            labShowUserInfo.Text = labShowUserInfo.Text + "<tr>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "<td colspan=3 height=20><hr size=1 width=100%></td>";
                            labShowUserInfo.Text = labShowUserInfo.Text + "</tr>";
                        }

                        // The DataSet already holds all rows, so the connection is not needed for
                        // the markup and is released here.
                        conn.Close();
                        conn.Dispose();
                        // Closes the outer table opened before the query.
                        labShowUserInfo.Text = labShowUserInfo.Text + "</table>";

                        // Written straight into the response. After a two-second delay, it asks
                        // for confirmation and, if the user agrees, opens the browser print
                        // dialog.
                        Response.Write("<script>setTimeout(function(){ if (confirm('确定要打印准考证吗？')) { window.print();} },2000)</script>");
                    }
                }
            }


        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is already attached to the
        /// Load event by the time the page loads.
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
