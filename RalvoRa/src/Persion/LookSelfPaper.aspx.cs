/*
 * Renders a read-only review of one graded exam paper for the signed-in examinee, split into up to
 * ten question sections. Each section shows its questions, the options, the examinee's answer, the
 * score for each question, the reference answer and a note. Page_Load takes the user from cookies
 * and the paper from the PaperID request value, then on first load calls three loaders in order.
 * LoadRubricTypeInfo sets the section titles, ShowUserAnswer fills field arrays with the '|'-split
 * answers, scores and grading flags, and ShowPaperInfo builds each section header and calls one
 * ShowXRubric method per non-empty section. Those methods bind a DataGrid each and read the field
 * arrays by row index; changing the RBLShow filter reruns the same three loaders.
 */
namespace RalvoRa.Persion
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class LookSelfPaper : Page
    {
        /// <summary>
        /// Request cookies for the signed-in examinee. Page_Load assigns them and URL-decodes their
        /// values in place. Later methods read myUserCode for the SQL user parameter and
        /// myUserStyle for the "Y" conversion switch.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        /// <summary>
        /// Shared helper object used here for the licence check, the ConvertGBBig text conversion,
        /// the HasZeroFen row filter and the RemoveHTML call in the essay grid.
        /// </summary>
        private PublicFun objFun = new PublicFun();
        protected Label labExamName;
        protected Label labSubjectTip;
        protected Label labSubject;
        protected Label labFenTip;
        protected Label labFen;
        protected Label labTimeTip;
        protected Label labTime;
        /// <summary>
        /// Section title labels A to J start out holding a plain section name. ShowPaperInfo then
        /// replaces that text with a full HTML header (ordinal, counts, points, note, grading
        /// status), so the labels must be blanked before the page data is built a second time.
        /// </summary>
        protected Label labATitle;
        /// <summary>
        /// One grid per section, A to J. A grid is bound and made visible only when ShowPaperInfo
        /// finds a non-"0" question count for its slot.
        /// </summary>
        protected DataGrid DataGridA;
        protected Label labBTitle;
        protected DataGrid DataGridB;
        protected Label labCTitle;
        protected DataGrid DataGridC;
        protected Label labDTitle;
        protected DataGrid DataGridD;
        protected Label labETitle;
        protected DataGrid DataGridE;
        protected Label labFTitle;
        protected DataGrid DataGridF;
        protected Label labGTitle;
        protected DataGrid DataGridG;
        protected Label labHTitle;
        protected DataGrid DataGridH;
        protected Label labCountFen;
        /// <summary>
        /// Filter selector read by every ShowXRubric method for each row. Value "0" shows all
        /// questions. Value "1" hides rows whose score makes objFun.HasZeroFen return true. Value
        /// "2" hides rows where it returns false.
        /// </summary>
        protected RadioButtonList RBLShow;
        protected Label labJTitle;
        protected DataGrid DataGridJ;
        protected Label labITitle;
        protected DataGrid DataGridI;
        /// <summary>
        /// Examinee answers for each section, split on '|' from the CheckPaper row, one entry per
        /// question. The letters follow the database column names, not the grid letters: strSAnswer
        /// feeds DataGridA, strDAnswer feeds B, strBAnswer feeds C, and so on as mapped in
        /// ShowPaperInfo.
        /// </summary>
        private string[] strSAnswer;
        private string[] strDAnswer;
        private string[] strBAnswer;
        private string[] strFAnswer;
        private string[] strAAnswer;
        private string[] strCAnswer;
        private string[] strTAnswer;
        private string[] strANAnswer;
        private string[] strOAnswer;
        private string[] strJAnswer;
        /// <summary>
        /// Scores for each question, in the same '|' order as the answer arrays. The ShowXRubric
        /// methods print them and pass them to HasZeroFen for the RBLShow filter; three of them are
        /// rewritten with summed values.
        /// </summary>
        private string[] strSFen;
        private string[] strDFen;
        private string[] strBFen;
        private string[] strFFen;
        private string[] strAFen;
        private string[] strCFen;
        private string[] strTFen;
        private string[] strANFen;
        private string[] strOFen;
        private string[] strJFen;
        /// <summary>
        /// Paper ID parsed from the PaperID request value in Page_Load. It is appended as a number
        /// into the SQL text of LoadRubricTypeInfo, ShowUserAnswer and ShowPaperInfo.
        /// </summary>
        private int intPaperID = 0;
        /// <summary>
        /// Extra score lists for grids H, E and G. When a list holds two or more entries,
        /// ShowANRubric, ShowARubric or ShowTRubric adds each entry to the base score at the same
        /// index before display and filtering.
        /// </summary>
        private string[] strUserANFen;
        private string[] strUserAFen;
        private string[] strUserTFen;
        /// <summary>
        /// Grading status text appended to each section header. Each starts as the not-yet-graded
        /// marker 还未批改, and ShowUserAnswer switches it to 已经批改 when the stored checker column for
        /// that section holds anything else.
        /// </summary>
        private string strSCheck = "还未批改";
        private string strDCheck = "还未批改";
        private string strBCheck = "还未批改";
        private string strFCheck = "还未批改";
        private string strACheck = "还未批改";
        private string strCCheck = "还未批改";
        private string strTCheck = "还未批改";
        private string strANCheck = "还未批改";
        private string strOCheck = "还未批改";
        private string strJCheck = "还未批改";

        /// <summary>
        /// Runs on every request, postbacks included, so the cookie fields and intPaperID are set
        /// before RBLShow_SelectedIndexChanged rebuilds the page data on a filter change.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // The value from Request.Cookies replaces the freshly created object, so a cookie
            // absent from the request leaves the field null rather than an empty cookie.
            this.myUserCode = new HttpCookie("ExamUserCode");
            this.myUserCode = base.Request.Cookies["ExamUserCode"];
            this.myUserName = new HttpCookie("ExamUserName");
            this.myUserName = base.Request.Cookies["ExamUserName"];
            this.myDeptID = new HttpCookie("ExamDeptID");
            this.myDeptID = base.Request.Cookies["ExamDeptID"];
            this.myUserStyle = new HttpCookie("ExamUserStyleInfo");
            this.myUserStyle = base.Request.Cookies["ExamUserStyleInfo"];
            this.myUserSex = new HttpCookie("ExamUserSex");
            this.myUserSex = base.Request.Cookies["ExamUserSex"];
            // Without a user code cookie the script sends the top window to Index.htm and closes
            // the current one. Response.End then stops the page, so none of the loading below
            // runs.
            if (this.myUserCode == null || this.myUserCode.Value == "")
            {
                // The redirect targets top.location, so it leaves any frame set this page sits in
                // rather than loading the index inside a frame.
                base.Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                base.Response.End();
            }
            else
            {
                // Values are URL-decoded in place. Later tests such as myUserStyle.Value == "Y"
                // and the @UserCode parameters therefore see the decoded text.
                this.myUserCode.Value = base.Server.UrlDecode(this.myUserCode.Value);
                this.myUserName.Value = base.Server.UrlDecode(this.myUserName.Value);
                this.myDeptID.Value = base.Server.UrlDecode(this.myDeptID.Value);
                this.myUserSex.Value = base.Server.UrlDecode(this.myUserSex.Value);
                this.myUserStyle.Value = base.Server.UrlDecode(this.myUserStyle.Value);
                // PaperID must be present and numeric: "12" gives 12, while Convert.ToInt32 throws
                // on non-numeric text. It is read on postbacks too, because the filter handler
                // needs it.
                this.intPaperID = Convert.ToInt32(base.Request["PaperID"].ToString());
                // Data is loaded only on the first request. On a postback the controls keep their
                // view state, and RBLShow_SelectedIndexChanged does the reload with the new filter
                // value.
                if (!base.IsPostBack)
                {
                        // When CheckInfo does not return "Yes", only an alert is written and the
                        // three loaders are skipped, so the page shows no paper data.
                        if (this.objFun.CheckInfo() != "Yes")
                        {
                            base.Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                        }
                        else
                        {
                            // A style value of "Y" passes the static tip labels through
                            // ConvertGBBig. The same flag later chooses the converted form of the
                            // section headers and the not-found alert.
                            if (this.myUserStyle.Value == "Y")
                            {
                                this.labSubjectTip.Text = this.objFun.ConvertGBBig(this.labSubjectTip.Text);
                                this.labFenTip.Text = this.objFun.ConvertGBBig(this.labFenTip.Text);
                                this.labTimeTip.Text = this.objFun.ConvertGBBig(this.labTimeTip.Text);
                            }
                            // The order matters. LoadRubricTypeInfo sets the plain titles that
                            // ShowPaperInfo wraps into headers. ShowUserAnswer must fill the
                            // answer, score and status fields before ShowPaperInfo calls the
                            // ShowXRubric methods that index them.
                            this.LoadRubricTypeInfo();
                            this.ShowUserAnswer();
                            this.ShowPaperInfo();
                        }
                }
            }
        }

        /// <summary>
        /// Sets the ten section title labels from the paper's '#'-separated RubricTypeName, then
        /// fills every label still blank with a fixed default. Example: "单选#多选" sets labATitle and
        /// labBTitle and leaves the other eight to the defaults. Parts past the tenth are ignored
        /// because the switch has no case for them.
        /// </summary>
        private void LoadRubricTypeInfo()
        {
            string strSQL = "select RubricTypeName  from PaperInfo where ID='" + this.intPaperID + "'";
            // Each ShowXRubric method reads the same strConn application setting, and each loader
            // opens and releases its own connection rather than sharing one.
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            objConn.Open();
            SqlCommand objCmd = new SqlCommand(strSQL, objConn);
            // CommandBehavior.CloseConnection ties the connection's lifetime to the reader, so
            // closing the reader at the end also closes objConn.
            SqlDataReader objReader = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row is read. If the paper row is missing, the loop is skipped and
            // every label that is still blank gets its default.
            if (objReader.Read())
            {
                string strRubricTypeName = objReader["RubricTypeName"].ToString();
                // Each part is trimmed before use. An empty part, such as the middle one in
                // "单选##判断", leaves that label blank so its default applies below.
                string[] strRubricTemp = strRubricTypeName.Split(new char[] { '#' });
                for (int i = 0; i < strRubricTemp.Length; i++)
                {
                    // The position maps straight to the label letter: 0 goes to labATitle and so
                    // on up to 9 for labJTitle, in the same slot order that ShowPaperInfo uses.
                    switch (i)
                    {
                        case 0:
                            this.labATitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 1:
                            this.labBTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 2:
                            this.labCTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 3:
                            this.labDTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 4:
                            this.labETitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 5:
                            this.labFTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 6:
                            this.labGTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 7:
                            this.labHTitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 8:
                            this.labITitle.Text = strRubricTemp[i].Trim();
                            break;

                        case 9:
                            this.labJTitle.Text = strRubricTemp[i].Trim();
                            break;
                    }
                }
            }
            // Defaults fill only labels that are still blank, so a label already holding text from
            // markup or view state keeps it. RBLShow_SelectedIndexChanged blanks all ten first for
            // this reason. The defaults run from A to J: single choice, multiple choice,
            // true/false, fill-in, short answer, essay, discussion, analysis, operation,
            // comprehensive.
            if (this.labATitle.Text.Trim() == "")
            {
                this.labATitle.Text = "单选题";
            }
            if (this.labBTitle.Text.Trim() == "")
            {
                this.labBTitle.Text = "多选题";
            }
            if (this.labCTitle.Text.Trim() == "")
            {
                this.labCTitle.Text = "判断题";
            }
            if (this.labDTitle.Text.Trim() == "")
            {
                this.labDTitle.Text = "填空题";
            }
            if (this.labETitle.Text.Trim() == "")
            {
                this.labETitle.Text = "简答题";
            }
            if (this.labFTitle.Text.Trim() == "")
            {
                this.labFTitle.Text = "作文题";
            }
            if (this.labGTitle.Text.Trim() == "")
            {
                this.labGTitle.Text = "论述题";
            }
            if (this.labHTitle.Text.Trim() == "")
            {
                this.labHTitle.Text = "分析题";
            }
            if (this.labITitle.Text.Trim() == "")
            {
                this.labITitle.Text = "操作题";
            }
            if (this.labJTitle.Text.Trim() == "")
            {
                this.labJTitle.Text = "综合题";
            }
            // Closing the reader also closes the connection because of CloseConnection. The
            // command and connection are then released explicitly, on both the found and not-found
            // paths.
            objReader.Close();
            objCmd.Dispose();
            objConn.Close();
            objConn.Dispose();
        }

        /// <summary>
        /// Loads the examinee's CheckPaper row for this paper and splits each stored column on '|'
        /// into the field arrays, one entry per question. Example: RubricSFen "2|0|2" gives strSFen
        /// {"2","0","2"}, which ShowSRubric reads by row index. Without a row it writes an alert
        /// and leaves every array unassigned.
        /// </summary>
        private void ShowUserAnswer()
        {
            string strConn = "";
            strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            objConn.Open();
            // The user code is bound as a VarChar parameter, while the numeric paper id is
            // appended directly to the command text.
            SqlCommand objCmd = new SqlCommand("select * from CheckPaper where UserCode=@UserCode and PaperID=" + this.intPaperID, objConn);
            objCmd.Parameters.Add("@UserCode", SqlDbType.VarChar).Value = this.myUserCode.Value.Trim();
            SqlDataReader objReader = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
            if (objReader.Read())
            {
                // Each column is trimmed before splitting, so spaces around the whole list are
                // dropped but spaces inside entries remain. An empty or NULL column (ToString
                // gives "") yields a one-element array holding "".
                this.strSAnswer = objReader["RubricSWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strDAnswer = objReader["RubricDWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strBAnswer = objReader["RubricBWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strFAnswer = objReader["RubricFWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strAAnswer = objReader["RubricAWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strCAnswer = objReader["RubricCWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strTAnswer = objReader["RubricTWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strANAnswer = objReader["RubricANWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strOAnswer = objReader["RubricOWrite"].ToString().Trim().Split(new char[] { '|' });
                this.strJAnswer = objReader["RubricJWrite"].ToString().Trim().Split(new char[] { '|' });
                // Score columns use the same '|' positions as the answer columns, so entry i of
                // strSFen belongs to entry i of strSAnswer.
                this.strSFen = objReader["RubricSFen"].ToString().Trim().Split(new char[] { '|' });
                this.strDFen = objReader["RubricDFen"].ToString().Trim().Split(new char[] { '|' });
                this.strBFen = objReader["RubricBFen"].ToString().Trim().Split(new char[] { '|' });
                this.strFFen = objReader["RubricFFen"].ToString().Trim().Split(new char[] { '|' });
                this.strAFen = objReader["RubricAFen"].ToString().Trim().Split(new char[] { '|' });
                this.strCFen = objReader["RubricCFen"].ToString().Trim().Split(new char[] { '|' });
                this.strTFen = objReader["RubricTFen"].ToString().Trim().Split(new char[] { '|' });
                this.strANFen = objReader["RubricANFen"].ToString().Trim().Split(new char[] { '|' });
                this.strOFen = objReader["RubricOFen"].ToString().Trim().Split(new char[] { '|' });
                this.strJFen = objReader["RubricJFen"].ToString().Trim().Split(new char[] { '|' });
                // The RubricUser*Fen lists are read only by the score additions in ShowANRubric,
                // ShowARubric and ShowTRubric.
                this.strUserANFen = objReader["RubricUserANFen"].ToString().Trim().Split(new char[] { '|' });
                this.strUserAFen = objReader["RubricUserAFen"].ToString().Trim().Split(new char[] { '|' });
                this.strUserTFen = objReader["RubricUserTFen"].ToString().Trim().Split(new char[] { '|' });
                // Any checker value other than the not-yet-graded marker counts as graded,
                // including an empty or NULL column. The comparison is on the trimmed text.
                if (objReader["CheckUserS"].ToString().Trim() != "还未批改")
                {
                    this.strSCheck = "已经批改";
                }
                if (objReader["CheckUserD"].ToString().Trim() != "还未批改")
                {
                    this.strDCheck = "已经批改";
                }
                if (objReader["CheckUserB"].ToString().Trim() != "还未批改")
                {
                    this.strBCheck = "已经批改";
                }
                if (objReader["CheckUserF"].ToString().Trim() != "还未批改")
                {
                    this.strFCheck = "已经批改";
                }
                if (objReader["CheckUserA"].ToString().Trim() != "还未批改")
                {
                    this.strACheck = "已经批改";
                }
                if (objReader["CheckUserC"].ToString().Trim() != "还未批改")
                {
                    this.strCCheck = "已经批改";
                }
                if (objReader["CheckUserT"].ToString().Trim() != "还未批改")
                {
                    this.strTCheck = "已经批改";
                }
                if (objReader["CheckUserAN"].ToString().Trim() != "还未批改")
                {
                    this.strANCheck = "已经批改";
                }
                if (objReader["CheckUserO"].ToString().Trim() != "还未批改")
                {
                    this.strOCheck = "已经批改";
                }
                if (objReader["CheckUserJ"].ToString().Trim() != "还未批改")
                {
                    this.strJCheck = "已经批改";
                }
                // Both branches close the reader and release the command and connection. Closing
                // the reader already closes objConn because of CloseConnection.
                objReader.Close();
                objCmd.Dispose();
                objConn.Close();
                objConn.Dispose();
            }
            else
            {
                // The alert says the paper was not saved before the examinee left, so no detailed
                // grading record exists. The answer and score arrays stay null.
                base.Response.Write("<script>alert('没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");
                objReader.Close();
                objCmd.Dispose();
                objConn.Close();
                objConn.Dispose();
            }
        }

        /// <summary>
        /// Turns a section's display position into a Chinese ordinal followed by "、": 1 gives "一、",
        /// 4 gives "四、", 10 gives "十、". Any value outside 1 to 10 returns the empty string.
        /// ShowPaperInfo passes only 1 to 10, because it counts at most ten shown sections.
        /// </summary>
        private string FunHao(int intTmp)
        {
            string strTemp = "";
            switch (intTmp)
            {
                case 1:
                    strTemp = "一、";
                    break;

                case 2:
                    strTemp = "二、";
                    break;

                case 3:
                    strTemp = "三、";
                    break;

                case 4:
                    strTemp = "四、";
                    break;

                case 5:
                    strTemp = "五、";
                    break;

                case 6:
                    strTemp = "六、";
                    break;

                case 7:
                    strTemp = "七、";
                    break;

                case 8:
                    strTemp = "八、";
                    break;

                case 9:
                    strTemp = "九、";
                    break;

                case 10:
                    strTemp = "十、";
                    break;
            }
            return strTemp;
        }

        /// <summary>
        /// Reads the paper header and the examinee's question lists, fills the heading labels and
        /// total score, and renders each non-empty section. For each of the ten slots with a
        /// question count other than "0", it writes an HTML header into the slot's title label and
        /// calls that slot's ShowXRubric. RubricDist (counts), FenDist (points per question),
        /// MemoDist (notes) and SortInfo (sort clauses) are '#'-separated and indexed by slot.
        /// </summary>
        private void ShowPaperInfo()
        {
            string strConn = "";
            string strRubricDist = "";
            string strFenDist = "";
            string strMemoDist = "";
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
            string strSortInfo = "";
            strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            objConn.Open();
            // The four-table join needs matching PaperInfo, PaperData, ExamUser and CheckPaper
            // rows for this user and paper, and only the first row is read. RubricS, RubricD and
            // the rest are per-type ID lists whose letters differ from the grid letters, as mapped
            // slot by slot below.
            SqlCommand objCmd = new SqlCommand("select c.GetCountFen,b.SortInfo,a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,a.RubricDist,a.FenDist,a.MemoDist,b.RubricS,b.RubricD,b.RubricB,b.RubricF,b.RubricA,b.RubricC,b.RubricT,b.RubricAN,b.RubricO,b.RubricJ  from PaperInfo a ,PaperData b,ExamUser c ,CheckPaper d where d.PaperID=a.ID and d.UserCode=c.UserCode and  c.PaperID=b.PaperID and c.UserCode=b.UserCode and a.ID=b.PaperID  and b.UserCode=@UserCode and a.ID=" + this.intPaperID, objConn);
            objCmd.Parameters.Add("@UserCode", SqlDbType.VarChar).Value = this.myUserCode.Value;
            // Here the user code goes in untrimmed, while ShowUserAnswer binds the trimmed value,
            // so a cookie value with surrounding spaces can match in one query and not the other.
            SqlDataReader objReader = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
            if (objReader.Read())
            {
                this.labExamName.Text = objReader["ExamName"].ToString();
                this.labSubject.Text = objReader["SubjectName"].ToString();
                this.labFen.Text = objReader["PaperFen"].ToString();
                this.labTime.Text = objReader["ExamTime"].ToString();
                // These four strings keep their "" defaults when no row is found, which the length
                // test below relies on.
                strRubricDist = objReader["RubricDist"].ToString();
                strFenDist = objReader["FenDist"].ToString();
                strMemoDist = objReader["MemoDist"].ToString();
                strSortInfo = objReader["SortInfo"].ToString();
                strRubricS = objReader["RubricS"].ToString();
                strRubricD = objReader["RubricD"].ToString();
                strRubricB = objReader["RubricB"].ToString();
                strRubricF = objReader["RubricF"].ToString();
                strRubricA = objReader["RubricA"].ToString();
                strRubricC = objReader["RubricC"].ToString();
                strRubricT = objReader["RubricT"].ToString();
                strRubricAN = objReader["RubricAN"].ToString();
                strRubricO = objReader["RubricO"].ToString();
                strRubricJ = objReader["RubricJ"].ToString();
                // GetCountFen from ExamUser is shown as the overall score. It is not recomputed
                // from the per-question scores shown in the grids.
                this.labCountFen.Text = objReader["GetCountFen"].ToString();
            }
            // The connection is released before the section calls, each of which fills its own
            // data set through a new connection.
            objReader.Close();
            objCmd.Dispose();
            objConn.Close();
            objConn.Dispose();
            // With no row all four strings are empty, and each Split returns a single empty
            // element, so the Length > 1 test sends control to the not-found alert.
            string[] strRubricTemp = strRubricDist.Split(new char[] { '#' });
            string[] strFenTemp = strFenDist.Split(new char[] { '#' });
            string[] strMemoTemp = strMemoDist.Split(new char[] { '#' });
            string[] strSortTemp = strSortInfo.Split(new char[] { '#' });
            // Counts the sections actually shown, so numbering skips empty slots. Example:
            // RubricDist "5#0#3#0#0#0#0#0#0#0" numbers slot 0 as 一、 and slot 2 as 二、, and leaves
            // the other title labels unrendered.
            int intFen = 0;
            // This branch needs at least two entries, but the slots below read positions 0 to 9 of
            // RubricDist, FenDist, MemoDist and SortInfo. Each list is therefore expected to carry
            // ten '#'-separated entries in slot order.
            if (strRubricTemp.Length > 1)
            {
                // Slot 0: title labATitle, status strSCheck, IDs from RubricS, rendered into grid
                // A by ShowSRubric. A count of exactly "0" leaves the title label and grid
                // unchanged.
                if (strRubricTemp[0] != "0")
                {
                    intFen++;
                    this.labATitle.Visible = true;
                    // For style "Y", the section name and fixed Chinese words go through
                    // ConvertGBBig, while the counts, points and memo are inserted unchanged. Both
                    // branches append the grading status in green.
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labATitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labATitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[0] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[0] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[0] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strSCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labATitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labATitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[0] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[0] + "</font>分,说明:" + strMemoTemp[0] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strSCheck + "</b><br><br>";
                    }
                    // This slot's SortInfo entry becomes the ORDER BY of the question query. It
                    // therefore fixes the row order that the ShowXRubric method pairs with the '|'
                    // entries of the stored answers.
                    this.ShowSRubric(strRubricS, strSortTemp[0]);
                }
                // Slot 1: title labBTitle, status strDCheck, IDs from RubricD, rendered into grid
                // B by ShowDRubric.
                if (strRubricTemp[1] != "0")
                {
                    intFen++;
                    this.labBTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labBTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labBTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[1] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[1] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[1] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strDCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labBTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labBTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[1] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[1] + "</font>分),说明:" + strMemoTemp[1] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strDCheck + "</b><br><br>";
                    }
                    this.ShowDRubric(strRubricD, strSortTemp[1]);
                }
                // Slot 2: title labCTitle, status strBCheck, IDs from RubricB, rendered into grid
                // C by ShowBRubric.
                if (strRubricTemp[2] != "0")
                {
                    intFen++;
                    this.labCTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labCTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labCTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[2] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[2] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[2] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strBCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labCTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labCTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[2] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[2] + "</font>分),说明:" + strMemoTemp[2] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strBCheck + "</b><br><br>";
                    }
                    this.ShowBRubric(strRubricB, strSortTemp[2]);
                }
                // Slot 3: title labDTitle, status strFCheck, IDs from RubricF, rendered into grid
                // D by ShowFRubric.
                if (strRubricTemp[3] != "0")
                {
                    intFen++;
                    this.labDTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labDTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labDTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[3] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[3] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[3] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strFCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labDTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labDTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[3] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[3] + "</font>分),说明:" + strMemoTemp[3] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strFCheck + "</b><br><br>";
                    }
                    this.ShowFRubric(strRubricF, strSortTemp[3]);
                }
                // Slot 4: title labETitle, status strACheck, IDs from RubricA, rendered into grid
                // E by ShowARubric.
                if (strRubricTemp[4] != "0")
                {
                    intFen++;
                    this.labETitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labETitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labETitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[4] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[4] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[4] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strACheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labETitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labETitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[4] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[4] + "</font>分),说明:" + strMemoTemp[4] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strACheck + "</b><br><br>";
                    }
                    this.ShowARubric(strRubricA, strSortTemp[4]);
                }
                // Slot 5: title labFTitle, status strCCheck, IDs from RubricC, rendered into grid
                // F by ShowCRubric.
                if (strRubricTemp[5] != "0")
                {
                    intFen++;
                    this.labFTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labFTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labFTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[5] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[5] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[5] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strCCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labFTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labFTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[5] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[5] + "</font>分),说明:" + strMemoTemp[5] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strCCheck + "</b><br><br>";
                    }
                    this.ShowCRubric(strRubricC, strSortTemp[5]);
                }
                // Slot 6: title labGTitle, status strTCheck, IDs from RubricT, rendered into grid
                // G by ShowTRubric.
                if (strRubricTemp[6] != "0")
                {
                    intFen++;
                    this.labGTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labGTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labGTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[6] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[6] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[6] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strTCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labGTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labGTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[6] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[6] + "</font>分),说明:" + strMemoTemp[6] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strTCheck + "</b><br><br>";
                    }
                    this.ShowTRubric(strRubricT, strSortTemp[6]);
                }
                // Slot 7: title labHTitle, status strANCheck, IDs from RubricAN, rendered into
                // grid H by ShowANRubric.
                if (strRubricTemp[7] != "0")
                {
                    intFen++;
                    this.labHTitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labHTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labHTitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[7] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[7] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[7] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strANCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labHTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labHTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[7] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[7] + "</font>分),说明:" + strMemoTemp[7] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strANCheck + "</b><br><br>";
                    }
                    this.ShowANRubric(strRubricAN, strSortTemp[7]);
                }
                if (strRubricTemp[8] != "0")
                {
                    intFen++;
                    this.labITitle.Visible = true;
                    if (this.myUserStyle.Value == "Y")
                    {
                        this.labITitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.objFun.ConvertGBBig(this.labITitle.Text) + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(" + this.objFun.ConvertGBBig("共") + "<font color='#ff0000'>" + strRubricTemp[8] + "</font>" + this.objFun.ConvertGBBig("题,每题") + "<font color='#ff0000'>" + strFenTemp[8] + "</font>" + this.objFun.ConvertGBBig("分,说明") + ":" + strMemoTemp[8] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strOCheck + "</b><br><br>";
                    }
                    else
                    {
                        this.labITitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labITitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + strRubricTemp[8] + "</font>题,每题<font color='#ff0000'>" + strFenTemp[8] + "</font>分),说明:" + strMemoTemp[8] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strOCheck + "</b><br><br>";
                    }
                    this.ShowORubric(strRubricO, strSortTemp[8]);
                }
                // Slot 9: title labJTitle, status strJCheck, IDs from RubricJ, rendered into grid
                // J by ShowJRubric. This slot has no ConvertGBBig variant, so its header is built
                // the same way whatever the style value.
                if (strRubricTemp[9] != "0")
                {
                    intFen++;
                    this.labJTitle.Visible = true;
                    // Inside the != "0" test, this branch is reached only when the entry is "0"
                    // with surrounding spaces, such as " 0". It then prints zero questions and
                    // zero points.
                    if (strRubricTemp[9].ToString().Trim() == "0")
                    {
                        this.labJTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labJTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>0 </font>题,每题<font color='#ff0000'>0</font>分),说明:" + strMemoTemp[9] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strJCheck + "</b><br><br>";
                    }
                    else
                    {
                        // Here the question count is the number of '_'-separated parts of the
                        // entry, and the points list shows each '_' as " /". Example: a RubricDist
                        // entry "4_2_3" shows 3 questions, and a FenDist entry "1_2_2" shows "1 /2
                        // /2".
                        this.labJTitle.Text = "<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + this.FunHao(intFen) + this.labJTitle.Text + "</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>" + Convert.ToString(strRubricTemp[9].ToString().Split(new char[] { '_' }).Length) + "</font>题,每题每空<font color='#ff0000'>" + strFenTemp[9].Replace("_", " /") + "</font>分),说明:" + strMemoTemp[9] + ")&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<font color='#009900'><b>" + this.strJCheck + "</b><br><br>";
                    }
                    this.ShowJRubric(strRubricJ, strSortTemp[9]);
                }
            }
            else
            {
                // The not-found alert takes the ConvertGBBig form for style "Y". No grid is bound
                // in this case.
                if (this.myUserStyle.Value == "Y")
                {
                    base.Response.Write("<script>alert('" + this.objFun.ConvertGBBig("没有找到相关数据") + "！')</script>");
                }
                else
                {
                    base.Response.Write("<script>alert('没有找到相关数据！')</script>");
                }
            }
        }

        /// <summary>
        /// Binds grid A to the RubricInfo rows whose IDs appear in the '#'-separated strRubric,
        /// ordered by strSort. Each row then gets a numbered title, lettered options, attachment
        /// and video links, the examinee's answer and score from strSAnswer and strSFen, the
        /// reference answer and note, and the RBLShow filter.
        /// </summary>
        private void ShowSRubric(string strRubric, string strSort)
        {
            // Visibility is switched on here, when ShowPaperInfo has found questions for this
            // slot.
            this.DataGridA.Visible = true;
            // j is the displayed question number. It advances only for rows left visible, so
            // numbering stays consecutive under a filter.
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
            string ssqlFilter = "";
            // String.Split returns at least one element, so the filter always has at least one ID
            // term. Example: "11#12" builds " where ID=@ID0 or ID=@ID1".
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            // strSort is appended after the WHERE clause and decides the row order. That order
            // must match the order of the '|' entries in strSAnswer and strSFen, because those
            // arrays are read by row index.
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            // The adapter opens and closes the connection itself during Fill, so conn is never
            // opened explicitly here.
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                // Each ID is sent as a VarChar parameter whose name matches the placeholder built
                // above for the same index.
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "SRubric");
            this.DataGridA.DataSource = objDataSet.Tables["SRubric"].DefaultView;
            this.DataGridA.DataBind();
            // Grid item i, table row i and entry i of the answer and score arrays are all treated
            // as the same question.
            for (int i = 0; i < this.DataGridA.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridA.Items[i].FindControl("labADataTitle");
                Label labFileName = (Label) this.DataGridA.Items[i].FindControl("labAFileName");
                Label labVodFile = (Label) this.DataGridA.Items[i].FindControl("labAVodFile");
                // The number is set before the filter runs. A row that is then hidden keeps a
                // number nobody sees, and j is not advanced, so the next visible row reuses it.
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                // Options come from OptionAnswer with &nbsp; and <BR> stripped, split on '#'.
                // Slots 0 to 5 are read as options A to F, so six '#' slots are expected even when
                // some are empty.
                string[] strION = objDataSet.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString().Replace("&nbsp;", "").Replace("<BR>", "").Split(new char[] { '#' });
                Label labION = (Label) this.DataGridA.Items[i].FindControl("labChooseDataA");
                // A non-empty option gets its letter and "、" in front, unless its first two
                // characters already are that letter (either case) followed by a space, "、" or
                // ".". Example: "北京" becomes "A、北京", while "a.北京" is kept as is. A one-character
                // option is always prefixed.
                if (strION[0].Trim() != "")
                {
                    if (strION[0].Trim().Length >= 2)
                    {
                        if (((((strION[0].Trim().Substring(0, 2) != "A " && strION[0].Trim().Substring(0, 2) != "a ") && (strION[0].Trim().Substring(0, 2) != "A、" && strION[0].Trim().Substring(0, 2) != "a、")) && strION[0].Trim().Substring(0, 2) != "A.") && strION[0].Trim().Substring(0, 2) != "a."))
                        {
                            labION.Text = labION.Text + "<br>A、" + strION[0];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[0];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>A、" + strION[0];
                    }
                }
                // The same lettering rule for B, with the same two-character test as A.
                if (strION[1].Trim() != "")
                {
                    if (strION[1].Trim().Length >= 2)
                    {
                        if (((((strION[1].Trim().Substring(0, 2) != "B " && strION[1].Trim().Substring(0, 2) != "b ") && (strION[1].Trim().Substring(0, 2) != "B、" && strION[1].Trim().Substring(0, 2) != "b、")) && strION[1].Trim().Substring(0, 2) != "B.") && strION[1].Trim().Substring(0, 2) != "b."))
                        {
                            labION.Text = labION.Text + "<br>B、" + strION[1];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[1];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>B、" + strION[1];
                    }
                }
                if (strION[2].Trim() != "")
                {
                    if (strION[2].Trim().Length >= 2)
                    {
                        if (((((strION[2].Trim().Substring(0, 2) != "C " && strION[2].Trim().Substring(0, 2) != "c ") && (strION[2].Trim().Substring(0, 2) != "C、" && strION[2].Trim().Substring(0, 2) != "c、")) && strION[2].Trim().Substring(0, 2) != "C.") && strION[2].Trim().Substring(0, 2) != "c."))
                        {
                            labION.Text = labION.Text + "<br>C、" + strION[2];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[2];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>C、" + strION[2];
                    }
                }
                // For D to F the same three separators are tested, in a different order, with the
                // same result.
                if (strION[3].Trim() != "")
                {
                    if (strION[3].Trim().Length >= 2)
                    {
                        if ((((strION[3].Trim().Substring(0, 2) != "D " && strION[3].Trim().Substring(0, 2) != "d ") && (strION[3].Trim().Substring(0, 2) != "D." && strION[3].Trim().Substring(0, 2) != "d.")) && strION[3].Trim().Substring(0, 2) != "D、") && strION[3].Trim().Substring(0, 2) != "d、")
                        {
                            labION.Text = labION.Text + "<br>D、" + strION[3];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[3];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>D、" + strION[3];
                    }
                }
                if (strION[4].Trim() != "")
                {
                    if (strION[4].Trim().Length >= 2)
                    {
                        if ((((strION[4].Trim().Substring(0, 2) != "E " && strION[4].Trim().Substring(0, 2) != "e ") && (strION[4].Trim().Substring(0, 2) != "E." && strION[4].Trim().Substring(0, 2) != "e.")) && strION[4].Trim().Substring(0, 2) != "E、") && strION[4].Trim().Substring(0, 2) != "e、")
                        {
                            labION.Text = labION.Text + "<br>E、" + strION[4];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[4];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>E、" + strION[4];
                    }
                }
                if (strION[5].Trim() != "")
                {
                    if (strION[5].Trim().Length >= 2)
                    {
                        if ((((strION[5].Trim().Substring(0, 2) != "F " && strION[5].Trim().Substring(0, 2) != "f ") && (strION[5].Trim().Substring(0, 2) != "F." && strION[5].Trim().Substring(0, 2) != "f.")) && strION[5].Trim().Substring(0, 2) != "F、") && strION[5].Trim().Substring(0, 2) != "f、")
                        {
                            labION.Text = labION.Text + "<br>F、" + strION[5];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[5];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>F、" + strION[5];
                    }
                }
                // Attachment and video fields longer than six characters become a download-page
                // link and a ShowVodInfo player link. Shorter values are left as bound.
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridA.Items[i].FindControl("labAUserAnswer");
                Label labFen = (Label) this.DataGridA.Items[i].FindControl("labAUserFen");
                // Answer and score come from the arrays ShowUserAnswer filled, by row index. The
                // score line ends with a grey separator rule that marks the end of each question.
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT>" + this.strSAnswer[i];
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strSFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKAnswer = (Label) this.DataGridA.Items[i].FindControl("labOKAAnswer");
                Label labOKMemo = (Label) this.DataGridA.Items[i].FindControl("labAOKMemo");
                // The reference answer keeps its bound text and only gains the label prefix.
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                // The note prefix is added only when a note exists, so an empty note renders as
                // nothing.
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // The filter value is read per row. Example under "1": if HasZeroFen is true only
                // for the second of three rows, the visible rows are numbered 1 and 2, and the
                // hidden row has all eight labels switched off.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strSFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strSFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            // The adapter, data set and connection are released once the grid items have been
            // decorated. The grid keeps the items created by DataBind.
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid B version of the same flow for the RubricD list, with strDAnswer and strDFen. It
        /// adds '#' removal from the reference and examinee answers, so "A#C" shows as "AC".
        /// </summary>
        private void ShowDRubric(string strRubric, string strSort)
        {
            this.DataGridB.Visible = true;
            // Numbering restarts at 1 in each section, so every grid counts its own questions.
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            // Same single-element rule as in ShowSRubric: an empty list still produces one ID
            // parameter holding "".
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "DRubric");
            this.DataGridB.DataSource = objDataSet.Tables["DRubric"].DefaultView;
            this.DataGridB.DataBind();
            for (int i = 0; i < this.DataGridB.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridB.Items[i].FindControl("labBDataTitle");
                Label labVodFile = (Label) this.DataGridB.Items[i].FindControl("labBVodFile");
                Label labFileName = (Label) this.DataGridB.Items[i].FindControl("labBFileName");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                // Option text is cleaned and split exactly as in ShowSRubric, with six slots read.
                string[] strION = objDataSet.Tables["DRubric"].Rows[i]["OptionAnswer"].ToString().Replace("&nbsp;", "").Replace("<BR>", "").Split(new char[] { '#' });
                Label labION = (Label) this.DataGridB.Items[i].FindControl("labChooseDataB");
                if (strION[0].Trim() != "")
                {
                    // The prefix test here needs more than two characters, so a two-character
                    // option such as "A." still gets "A、" in front and shows as "A、A.".
                    if (strION[0].Trim().Length > 2)
                    {
                        if (((((strION[0].Trim().Substring(0, 2) != "A " && strION[0].Trim().Substring(0, 2) != "a ") && (strION[0].Trim().Substring(0, 2) != "A、" && strION[0].Trim().Substring(0, 2) != "a、")) && strION[0].Trim().Substring(0, 2) != "A.") && strION[0].Trim().Substring(0, 2) != "a."))
                        {
                            labION.Text = labION.Text + "<br>A、" + strION[0];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[0];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>A、" + strION[0];
                    }
                }
                if (strION[1].Trim() != "")
                {
                    if (strION[1].Trim().Length > 2)
                    {
                        // Option B compares only the first character: any text starting with "B"
                        // or "b" is left unprefixed, and all other text gets "B、".
                        if ((strION[1].Trim().Substring(0, 1) != "B") && strION[1].Trim().Substring(0, 1) != "b")
                        {
                            labION.Text = labION.Text + "<br>B、" + strION[1];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[1];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>B、" + strION[1];
                    }
                }
                if (strION[2].Trim() != "")
                {
                    if (strION[2].Trim().Length > 2)
                    {
                        if (((((strION[2].Trim().Substring(0, 2) != "C " && strION[2].Trim().Substring(0, 2) != "c ") && (strION[2].Trim().Substring(0, 2) != "C、" && strION[2].Trim().Substring(0, 2) != "c、")) && strION[2].Trim().Substring(0, 2) != "C.") && strION[2].Trim().Substring(0, 2) != "c."))
                        {
                            labION.Text = labION.Text + "<br>C、" + strION[2];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[2];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>C、" + strION[2];
                    }
                }
                if (strION[3].Trim() != "")
                {
                    if (strION[3].Trim().Length > 2)
                    {
                        if ((((strION[3].Trim().Substring(0, 2) != "D " && strION[3].Trim().Substring(0, 2) != "d ") && (strION[3].Trim().Substring(0, 2) != "D." && strION[3].Trim().Substring(0, 2) != "d.")) && strION[3].Trim().Substring(0, 2) != "D、") && strION[3].Trim().Substring(0, 2) != "d、")
                        {
                            labION.Text = labION.Text + "<br>D、" + strION[3];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[3];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>D、" + strION[3];
                    }
                }
                if (strION[4].Trim() != "")
                {
                    if (strION[4].Trim().Length > 2)
                    {
                        if ((((strION[4].Trim().Substring(0, 2) != "E " && strION[4].Trim().Substring(0, 2) != "e ") && (strION[4].Trim().Substring(0, 2) != "E." && strION[4].Trim().Substring(0, 2) != "e.")) && strION[4].Trim().Substring(0, 2) != "E、") && strION[4].Trim().Substring(0, 2) != "e、")
                        {
                            labION.Text = labION.Text + "<br>E、" + strION[4];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[4];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>E、" + strION[4];
                    }
                }
                if (strION[5].Trim() != "")
                {
                    if (strION[5].Trim().Length > 2)
                    {
                        if ((((strION[5].Trim().Substring(0, 2) != "F " && strION[5].Trim().Substring(0, 2) != "f ") && (strION[5].Trim().Substring(0, 2) != "F." && strION[5].Trim().Substring(0, 2) != "f.")) && strION[5].Trim().Substring(0, 2) != "F、") && strION[5].Trim().Substring(0, 2) != "f、")
                        {
                            labION.Text = labION.Text + "<br>F、" + strION[5];
                        }
                        else
                        {
                            labION.Text = labION.Text + "<br>" + strION[5];
                        }
                    }
                    else
                    {
                        labION.Text = labION.Text + "<br>F、" + strION[5];
                    }
                }
                // Multiple-choice reference answers are held '#'-separated. Removing the '#' joins
                // the letters before the label prefix is added below.
                Label labOKAnswer = (Label) this.DataGridB.Items[i].FindControl("labOKBAnswer");
                labOKAnswer.Text = labOKAnswer.Text.Replace("#", "");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridB.Items[i].FindControl("labBUserAnswer");
                Label labFen = (Label) this.DataGridB.Items[i].FindControl("labBUserFen");
                // The examinee answer is joined the same way, so "B#D" shows as "BD" next to the
                // reference answer.
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT>" + this.strDAnswer[i].Replace("#", "");
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strDFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridB.Items[i].FindControl("labBOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter as in ShowSRubric, tested against strDFen and hiding the
                // option label too.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strDFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strDFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            // Cleanup is the same as in ShowSRubric.
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid C version for the RubricB list, with strBAnswer and strBFen. There is no option
        /// parsing: the option label always shows the fixed pair of choices. Y/N values are turned
        /// into words for both the reference answer and the examinee's answer.
        /// </summary>
        private void ShowBRubric(string strRubric, string strSort)
        {
            this.DataGridC.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "BRubric");
            this.DataGridC.DataSource = objDataSet.Tables["BRubric"].DefaultView;
            this.DataGridC.DataBind();
            for (int i = 0; i < this.DataGridC.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridC.Items[i].FindControl("labCDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridC.Items[i].FindControl("labCFileName");
                Label labVodFile = (Label) this.DataGridC.Items[i].FindControl("labCVodFile");
                Label labION = (Label) this.DataGridC.Items[i].FindControl("labChooseDataC");
                // Replaces any bound option text with the fixed pair 正确 / 错误, one per line.
                labION.Text = "<br>正确<br>错误";
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labOKAnswer = (Label) this.DataGridC.Items[i].FindControl("labOKCAnswer");
                // The reference answer is trimmed and then mapped: "N" shows 错误, "Y" shows 正确, and
                // any other value shows 未知.
                string str = labOKAnswer.Text.Trim();

                if(str!=null && str=="N" ){
                 labOKAnswer.Text = "错误";

                }else if(str!=null && str =="Y" ){  
                      labOKAnswer.Text = "正确";
                
                }else  { labOKAnswer.Text = "未知";}
                
                Label labAnswer = (Label) this.DataGridC.Items[i].FindControl("labCUserAnswer");
                Label labFen = (Label) this.DataGridC.Items[i].FindControl("labCUserFen");
                // The examinee entry is compared untrimmed. "N" and "Y" map as above; anything
                // else, such as " Y" or "", shows 未填写.
                string str2 = this.strBAnswer[i];
                if(str2!=null && str2=="N" ){
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT>错误";                    
                }else if(str2!=null && str2 =="Y" ){ 
                       labAnswer.Text = "<FONT color='red'>考生答案:</FONT>正确";}
                
                else   {labAnswer.Text = "<FONT color='red'>考生答案:</FONT>未填写";}
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strBFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridC.Items[i].FindControl("labCOKMemo");
                // The prefix goes in front of the mapped word, so the reference line reads label
                // plus 正确, 错误 or 未知.
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter, tested against strBFen.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strBFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strBFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labION.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid D version for the RubricF list, with strFAnswer and strFFen. There is no option
        /// label. Blanks in both the reference and examinee answers are '#'-separated.
        /// </summary>
        private void ShowFRubric(string strRubric, string strSort)
        {
            this.DataGridD.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "FRubric");
            this.DataGridD.DataSource = objDataSet.Tables["FRubric"].DefaultView;
            this.DataGridD.DataBind();
            for (int i = 0; i < this.DataGridD.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridD.Items[i].FindControl("labDDataTitle");
                Label labFileName = (Label) this.DataGridD.Items[i].FindControl("labDFileName");
                Label labVodFile = (Label) this.DataGridD.Items[i].FindControl("labDVodFile");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labOKAnswer = (Label) this.DataGridD.Items[i].FindControl("labOKDAnswer");
                // '#' becomes a full-width comma plus spaces, and ":/" becomes 或者 ("or"). Example:
                // "北京:/首都#1949" displays as 北京或者首都，&nbsp;&nbsp;&nbsp;1949.
                labOKAnswer.Text = labOKAnswer.Text.Replace("#", "，&nbsp;&nbsp;&nbsp;");
                labOKAnswer.Text = labOKAnswer.Text.Replace(@":/", "或者");
                Label labAnswer = (Label) this.DataGridD.Items[i].FindControl("labDUserAnswer");
                Label labFen = (Label) this.DataGridD.Items[i].FindControl("labDUserFen");
                // The examinee text gets only the '#' replacement. A ":/" typed by the examinee is
                // shown as typed.
                labAnswer.Text = this.strFAnswer[i].Replace("#", "，&nbsp;&nbsp;&nbsp;");
                labFen.Text = this.strFFen[i];
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT>" + labAnswer.Text;
                // The score label set just above is replaced here by the prefixed form.
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strFFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridD.Items[i].FindControl("labDOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter, tested against strFFen. This grid has no option label to
                // hide.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strFFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strFFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid E version for the RubricA list. The score that is displayed and filtered may be the
        /// sum of strAFen and strUserAFen at the same index.
        /// </summary>
        private void ShowARubric(string strRubric, string strSort)
        {
            this.DataGridE.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "ARubric");
            this.DataGridE.DataSource = objDataSet.Tables["ARubric"].DefaultView;
            this.DataGridE.DataBind();
            for (int i = 0; i < this.DataGridE.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridE.Items[i].FindControl("labEDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridE.Items[i].FindControl("labEFileName");
                Label labVodFile = (Label) this.DataGridE.Items[i].FindControl("labEVodFile");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridE.Items[i].FindControl("labEUserAnswer");
                Label labFen = (Label) this.DataGridE.Items[i].FindControl("labEUserFen");
                Label labOKAnswer = (Label) this.DataGridE.Items[i].FindControl("labOKEAnswer");
                // The plain score set here is overwritten below once any addition is done.
                labAnswer.Text = this.strAAnswer[i];
                labFen.Text = this.strAFen[i];
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT><br>" + labAnswer.Text;
                // The addition runs only when strUserAFen has two or more entries. A single entry,
                // including one from an empty column, leaves the score as stored. Blank entries
                // count as 0, and the sum is written back with two decimals. Example: "3" and
                // "1.5" give "4.50".
                if (this.strUserAFen.Length > 1)
                {
                    if (this.strAFen[i].Trim() == "")
                    {
                        this.strAFen[i] = "0";
                    }
                    if (this.strUserAFen[i].Trim() == "")
                    {
                        this.strUserAFen[i] = "0";
                    }
                    double sumFen = Convert.ToDouble(this.strAFen[i]) + Convert.ToDouble(this.strUserAFen[i]);
                    // Writing the sum back into strAFen means the HasZeroFen filter below tests
                    // the summed value, not the stored one.
                    this.strAFen[i] = sumFen.ToString("0.00");
                }
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strAFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridE.Items[i].FindControl("labEOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter, tested against the possibly summed strAFen.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strAFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strAFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid F version for the RubricC list, with strCAnswer and strCFen. It adds a length count
        /// of the examinee's answer ahead of the text.
        /// </summary>
        private void ShowCRubric(string strRubric, string strSort)
        {
            this.DataGridF.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "CRubric");
            this.DataGridF.DataSource = objDataSet.Tables["CRubric"].DefaultView;
            this.DataGridF.DataBind();
            for (int i = 0; i < this.DataGridF.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridF.Items[i].FindControl("labFDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridF.Items[i].FindControl("labFFileName");
                Label labVodFile = (Label) this.DataGridF.Items[i].FindControl("labFVodFile");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridF.Items[i].FindControl("labFUserAnswer");
                Label labFen = (Label) this.DataGridF.Items[i].FindControl("labFUserFen");
                Label labOKAnswer = (Label) this.DataGridF.Items[i].FindControl("labOKFAnswer");
                // The count is the character length of the answer after objFun.RemoveHTML, shown
                // in blue before the answer itself. Example: if RemoveHTML leaves "我的家乡", the
                // count shows (4).
                labAnswer.Text = "<font color='#0000ff'>作文总字数：(" + this.objFun.RemoveHTML(this.strCAnswer[i]).Length.ToString() + ")</font><br>" + this.strCAnswer[i];
                labFen.Text = this.strCFen[i];
                // The answer prefix goes in front of the count line, so the order shown is label,
                // count, then answer.
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT><br>" + labAnswer.Text;
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strCFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridF.Items[i].FindControl("labFOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter, tested against strCFen.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strCFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strCFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid G version for the RubricT list, with strTAnswer and strTFen. It uses the same score
        /// addition as ShowARubric, here with strUserTFen.
        /// </summary>
        private void ShowTRubric(string strRubric, string strSort)
        {
            this.DataGridG.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "TRubric");
            this.DataGridG.DataSource = objDataSet.Tables["TRubric"].DefaultView;
            this.DataGridG.DataBind();
            for (int i = 0; i < this.DataGridG.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridG.Items[i].FindControl("labGDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridG.Items[i].FindControl("labGFileName");
                Label labVodFile = (Label) this.DataGridG.Items[i].FindControl("labGVodFile");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridG.Items[i].FindControl("labGUserAnswer");
                Label labFen = (Label) this.DataGridG.Items[i].FindControl("labGUserFen");
                Label labOKAnswer = (Label) this.DataGridG.Items[i].FindControl("labOKGAnswer");
                labAnswer.Text = this.strTAnswer[i];
                labFen.Text = this.strTFen[i];
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT><br>" + labAnswer.Text;
                // Sum rule as in ShowARubric: at least two strUserTFen entries are needed, blanks
                // count as 0, and the two-decimal result is written back into strTFen. Example: ""
                // and "2" give "2.00".
                if (this.strUserTFen.Length > 1)
                {
                    if (this.strTFen[i].Trim() == "")
                    {
                        this.strTFen[i] = "0";
                    }
                    if (this.strUserTFen[i].Trim() == "")
                    {
                        this.strUserTFen[i] = "0";
                    }
                    double sumFen = Convert.ToDouble(this.strTFen[i]) + Convert.ToDouble(this.strUserTFen[i]);
                    this.strTFen[i] = sumFen.ToString("0.00");
                }
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strTFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridG.Items[i].FindControl("labGOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // The filter tests the summed strTFen value when the addition ran.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strTFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strTFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid H version for the RubricAN list, with strANAnswer and strANFen. It uses the same
        /// score addition as ShowARubric, here with strUserANFen.
        /// </summary>
        private void ShowANRubric(string strRubric, string strSort)
        {
            this.DataGridH.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "ANRubric");
            this.DataGridH.DataSource = objDataSet.Tables["ANRubric"].DefaultView;
            this.DataGridH.DataBind();
            for (int i = 0; i < this.DataGridH.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridH.Items[i].FindControl("labHDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridH.Items[i].FindControl("labHFileName");
                Label labVodFile = (Label) this.DataGridH.Items[i].FindControl("labHVodFile");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridH.Items[i].FindControl("labHUserAnswer");
                Label labFen = (Label) this.DataGridH.Items[i].FindControl("labHUserFen");
                Label labOKAnswer = (Label) this.DataGridH.Items[i].FindControl("labOKHAnswer");
                labAnswer.Text = this.strANAnswer[i];
                labFen.Text = this.strANFen[i];
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT><br>" + labAnswer.Text;
                // Sum rule as in ShowARubric: at least two strUserANFen entries are needed, blanks
                // count as 0, and the two-decimal result is written back into strANFen. Example:
                // "4" and "0.5" give "4.50".
                if (this.strUserANFen.Length > 1)
                {
                    if (this.strANFen[i].Trim() == "")
                    {
                        this.strANFen[i] = "0";
                    }
                    if (this.strUserANFen[i].Trim() == "")
                    {
                        this.strUserANFen[i] = "0";
                    }
                    double sumFen = Convert.ToDouble(this.strANFen[i]) + Convert.ToDouble(this.strUserANFen[i]);
                    this.strANFen[i] = sumFen.ToString("0.00");
                }
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strANFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridH.Items[i].FindControl("labHOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // The filter tests the summed strANFen value when the addition ran.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strANFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strANFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        private void ShowORubric(string strRubric, string strSort)
        {
            this.DataGridI.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "IRubric");
            this.DataGridI.DataSource = objDataSet.Tables["IRubric"].DefaultView;
            this.DataGridI.DataBind();
            for (int i = 0; i < this.DataGridI.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridI.Items[i].FindControl("labIDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridI.Items[i].FindControl("labIFileName");
                Label labVodFile = (Label) this.DataGridI.Items[i].FindControl("labIVodFile");
                Label labAskFile = (Label) this.DataGridI.Items[i].FindControl("labIAnswer");
                Label labOKAnswer = (Label) this.DataGridI.Items[i].FindControl("labOKIAnswer");
                // labIAnswer holds the question file. Like the attachment fields, it becomes a
                // download link only when longer than six characters.
                if (labAskFile.Text.Length > 6)
                {
                    labAskFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labAskFile.Text + "' target='_blank'>下载原题</a>";
                }
                // The reference answer becomes a download link when longer than six characters.
                // The label prefix added later goes in front of whichever text results.
                if (labOKAnswer.Text.Length > 6)
                {
                    labOKAnswer.Text = "<a href='../FrmDownLoad.aspx?FileName=" + labOKAnswer.Text + "' target='_blank'>下载答案</a>";
                }
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridI.Items[i].FindControl("labIUserAnswer");
                Label labFen = (Label) this.DataGridI.Items[i].FindControl("labIUserFen");
                // A stored answer of six characters or fewer after trimming shows 未填写. Longer
                // values link to the download page using the untrimmed value.
                if (this.strOAnswer[i].Trim().Length > 6)
                {
                    labAnswer.Text = "<a href='../FrmDownLoad.aspx?FileName=" + this.strOAnswer[i] + "' target='_blank'>查看考生答案</a>";
                }
                else
                {
                    labAnswer.Text = "未填写";
                }
                labFen.Text = this.strOFen[i];
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT>" + labAnswer.Text;
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strOFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridI.Items[i].FindControl("labIOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // The filter here also hides the question-file label, which only this grid has.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strOFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                            labAskFile.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strOFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                            labAskFile.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Grid J version for the RubricJ list, with strJAnswer and strJFen. Answer and score are
        /// shown as stored, with no option parsing, joining or link conversion of the answer.
        /// </summary>
        private void ShowJRubric(string strRubric, string strSort)
        {
            this.DataGridJ.Visible = true;
            int j = 1;
            string ssql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo  from RubricInfo ";
            string ssqlFilter = "";
            string[] strRubricTemp = strRubric.Split(new char[] { '#' });
            if (strRubricTemp.Length > 0)
            {
                for (int x = 0; x < strRubricTemp.Length; x++)
                {
                    if (ssqlFilter.Length > 0)
                    {
                        ssqlFilter = ssqlFilter + " or ID=@ID" + x.ToString();
                    }
                    else
                    {
                        ssqlFilter = " where ID=@ID" + x.ToString();
                    }
                }
            }
            ssqlFilter = ssqlFilter + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter myDataAdapter = new SqlDataAdapter(ssql + ssqlFilter, conn);
            for (int n = 0; n < strRubricTemp.Length; n++)
            {
                myDataAdapter.SelectCommand.Parameters.Add("@ID" + n.ToString(), SqlDbType.VarChar).Value = strRubricTemp[n];
            }
            DataSet objDataSet = new DataSet();
            myDataAdapter.Fill(objDataSet, "JRubric");
            this.DataGridJ.DataSource = objDataSet.Tables["JRubric"].DefaultView;
            this.DataGridJ.DataBind();
            for (int i = 0; i < this.DataGridJ.Items.Count; i++)
            {
                Label labTitle = (Label) this.DataGridJ.Items[i].FindControl("labJDataTitle");
                labTitle.Text = j.ToString() + "、" + labTitle.Text.ToString();
                Label labFileName = (Label) this.DataGridJ.Items[i].FindControl("labJFileName");
                Label labVodFile = (Label) this.DataGridJ.Items[i].FindControl("labJVodFile");
                if (labFileName.Text.Length > 6)
                {
                    labFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='../FrmDownLoad.aspx?FileName=" + labFileName.Text + "' target='_blank'>查看附件</a>";
                }
                if (labVodFile.Text.Length > 6)
                {
                    labVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<font color='red'>注:</font><a href='#' onclick=javascript:ShowVodInfo('" + labVodFile.Text + "')>在线播放</a>";
                }
                Label labAnswer = (Label) this.DataGridJ.Items[i].FindControl("labJUserAnswer");
                Label labFen = (Label) this.DataGridJ.Items[i].FindControl("labJUserFen");
                Label labOKAnswer = (Label) this.DataGridJ.Items[i].FindControl("labOKJAnswer");
                labAnswer.Text = this.strJAnswer[i];
                labFen.Text = this.strJFen[i];
                // The answer is placed on its own line below the label, as in the essay-style
                // grids.
                labAnswer.Text = "<FONT color='red'>考生答案:</FONT><br>" + labAnswer.Text;
                labFen.Text = "<FONT color='red'>具体得分:</FONT>" + this.strJFen[i] + "<br><HR color='#999999' SIZE='1'>";
                Label labOKMemo = (Label) this.DataGridJ.Items[i].FindControl("labJOKMemo");
                labOKAnswer.Text = "<FONT color='red'>参考答案:</FONT>" + labOKAnswer.Text;
                if (labOKMemo.Text.Trim() != "")
                {
                    labOKMemo.Text = "<FONT color='red'>答案说明:</FONT>" + labOKMemo.Text;
                }
                // Same RBLShow filter, tested against strJFen.
                string strTemp = this.RBLShow.SelectedItem.Value;
                switch (strTemp)
                {
                    case "0":
                        j++;
                        break;

                    case "1":
                        if (this.objFun.HasZeroFen(this.strJFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;

                    case "2":
                        if (!this.objFun.HasZeroFen(this.strJFen[i]))
                        {
                            labTitle.Visible = false;
                            labFileName.Visible = false;
                            labVodFile.Visible = false;
                            labOKAnswer.Visible = false;
                            labOKMemo.Visible = false;
                            labAnswer.Visible = false;
                            labFen.Visible = false;
                        }
                        else
                        {
                            j++;
                        }
                        break;
                }
            }
            myDataAdapter.Dispose();
            objDataSet.Clear();
            objDataSet.Dispose();
            conn.Dispose();
        }

        /// <summary>
        /// Handlers are attached before base.OnInit, so Page_Load is registered before the page
        /// raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Registers the RBLShow change handler and Page_Load as the Load handler. Page_Load runs
        /// only through this registration.
        /// </summary>
        private void InitializeComponent()
        {
            this.RBLShow.SelectedIndexChanged += new EventHandler(this.RBLShow_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Runs on the postback after Page_Load, which skips loading on postbacks, and rebuilds all
        /// sections with the new filter value. Titles are blanked first because they still hold the
        /// previous pass's HTML headers. Otherwise LoadRubricTypeInfo would keep any title it does
        /// not overwrite, and ShowPaperInfo would wrap it again. The licence check and tip-label
        /// conversion are not repeated.
        /// </summary>
        private void RBLShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.labATitle.Text = "";
            this.labBTitle.Text = "";
            this.labCTitle.Text = "";
            this.labDTitle.Text = "";
            this.labETitle.Text = "";
            this.labFTitle.Text = "";
            this.labGTitle.Text = "";
            this.labHTitle.Text = "";
            this.labITitle.Text = "";
            this.labJTitle.Text = "";
            // Same order as on first load. The status fields start again at the not-yet-graded
            // marker on this new page instance, so ShowUserAnswer must run before ShowPaperInfo
            // builds the headers.
            this.LoadRubricTypeInfo();
            this.ShowUserAnswer();
            this.ShowPaperInfo();
        }
    }
}
