/*
 * Shows one question-bank entry read-only. Page_Load takes the ID request value and requires the
 * ExamUserCode cookie. On the first request it checks objFun.CheckInfo and then calls LoadInfo.
 * LoadInfo runs one joined query for that ID and turns stored codes into display text on the value
 * labels, laying out options and answers differently for each question type. When the
 * ExamUserStyleInfo cookie is "Y", the caption labels are passed through objFun.ConvertGBBig and
 * another close-button image is used. The cookie fields and intID are set in Page_Load and read
 * later in the same request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Configuration;



namespace RalvoRa.RubricInfo
{
    /// <summary>
    /// ShowRubricInfo 的摘要说明。
    /// </summary>
    public class ShowRubricInfo : System.Web.UI.Page
    {
        /// <summary>
        /// Controls come from the page markup. Labels ending in Tip hold captions, which the style
        /// switch converts. The matching labels without Tip receive their values from LoadInfo.
        /// </summary>
        protected System.Web.UI.WebControls.Label labTip;
        protected System.Web.UI.WebControls.Label labInputUserTip;
        protected System.Web.UI.WebControls.Label labInputTime;
        protected System.Web.UI.WebControls.Label labFlagTip;
        protected System.Web.UI.WebControls.Label labFlag;
        protected System.Web.UI.WebControls.Label labSubjectTip;
        protected System.Web.UI.WebControls.Label labSubject;
        protected System.Web.UI.WebControls.Label labRubricTypeTip;
        protected System.Web.UI.WebControls.Label labRubricDocTip;
        protected System.Web.UI.WebControls.Label labOptionAnswerTip;
        protected System.Web.UI.WebControls.Label labOKAnswerTip;
        protected System.Web.UI.WebControls.Label labLoreNameTip;
        protected System.Web.UI.WebControls.Label labDifficultTip;
        protected System.Web.UI.WebControls.Label labFileNameTip;
        protected System.Web.UI.WebControls.Label labVodFileTip;
        protected System.Web.UI.WebControls.Label labIsCheckTip;
        protected System.Web.UI.WebControls.Label labIsUseTip;
        protected System.Web.UI.WebControls.Label labIsShareTip;
        protected System.Web.UI.WebControls.Label labInputUser;
        protected System.Web.UI.WebControls.Label labInputTimeTip;
        protected System.Web.UI.WebControls.Label labRubricType;
        protected System.Web.UI.WebControls.Label labRubricDoc;
        protected System.Web.UI.WebControls.Label labOptionAnswer;
        protected System.Web.UI.WebControls.Label labOKAnswer;
        protected System.Web.UI.WebControls.Label labLoreName;
        protected System.Web.UI.WebControls.Label labDifficult;
        protected System.Web.UI.WebControls.Label labFileName;
        protected System.Web.UI.WebControls.Label labVodFile;
        protected System.Web.UI.WebControls.Label labIsCheck;
        protected System.Web.UI.WebControls.Label labIsUse;
        protected System.Web.UI.WebControls.Label labIsShare;
        protected System.Web.UI.WebControls.ImageButton ImgButClose;

        /// <summary>
        /// Page_Load sets these to the request's cookies, or to null when a cookie is absent. The
        /// HttpCookie objects it creates first are discarded by the very next assignment.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        /// <summary>
        /// Shared helper used for the license check, caption conversion, ID cleanup and
        /// question-type names.
        /// </summary>
        PublicFun objFun = new PublicFun();
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Shows whether the entry is enabled, derived from the IsDel column.
        /// </summary>
        protected System.Web.UI.WebControls.Label labIsDel;
        /// <summary>
        /// Question ID as a string. It stays "0" until Page_Load sets it, and LoadInfo appends it
        /// to its SQL text.
        /// </summary>
        private string intID = "0";
	
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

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

            // Request["ID"] searches query string, form, cookies and server variables. A missing
            // value gives Convert.ToInt32 a null string, which yields 0, so ID 0 is looked up.
            // Non-numeric text throws a FormatException. Parsing to int and back leaves only a
            // number for CheckString.
            intID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

            // Without a non-empty user code, the client gets script that sends the top window to
            // Index.htm and closes this one. Response.End then stops the page before any data is
            // loaded.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Only ExamUserCode was checked, yet all five cookies are dereferenced here. Each
                // must therefore be present once the user code exists. Values are stored
                // URL-encoded and are decoded in place.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                //授权码验证

                if (!IsPostBack)
                {
                    // If the license check fails, only an alert is written. LoadInfo is skipped
                    // and every value label keeps its markup default. Postbacks skip both the
                    // check and the load.
                    if (objFun.CheckInfo() != "Yes")
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        // Style "Y" swaps the close button image and passes each caption label's
                        // text through ConvertGBBig. Value labels are not converted here.
                        if (myUserStyle.Value == "Y")
                        {
                            ImgButClose.ImageUrl = "../image/BigImg/button/butClose.gif";
                            labTip.Text = objFun.ConvertGBBig(labTip.Text);
                            labInputUserTip.Text = objFun.ConvertGBBig(labInputUserTip.Text);
                            labFlagTip.Text = objFun.ConvertGBBig(labFlagTip.Text);
                            labSubjectTip.Text = objFun.ConvertGBBig(labSubjectTip.Text);
                            labRubricTypeTip.Text = objFun.ConvertGBBig(labRubricTypeTip.Text);
                            labRubricDocTip.Text = objFun.ConvertGBBig(labRubricDocTip.Text);
                            labOptionAnswerTip.Text = objFun.ConvertGBBig(labOptionAnswerTip.Text);
                            labOKAnswerTip.Text = objFun.ConvertGBBig(labOKAnswerTip.Text);
                            labLoreNameTip.Text = objFun.ConvertGBBig(labLoreNameTip.Text);
                            labDifficultTip.Text = objFun.ConvertGBBig(labDifficultTip.Text);
                            labFileNameTip.Text = objFun.ConvertGBBig(labFileNameTip.Text);
                            labVodFileTip.Text = objFun.ConvertGBBig(labVodFileTip.Text);
                            labIsCheckTip.Text = objFun.ConvertGBBig(labIsCheckTip.Text);
                            labIsUseTip.Text = objFun.ConvertGBBig(labIsUseTip.Text);
                            labIsShareTip.Text = objFun.ConvertGBBig(labIsShareTip.Text);
                            labInputTimeTip.Text = objFun.ConvertGBBig(labInputTimeTip.Text);


                        }
                        // Runs once per page view, after any caption conversion.
                        LoadInfo();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the RubricInfo row for intID, joined to its subject and creator, and writes
        /// display text into the value labels. The joins are inner joins. If no row matches,
        /// including when the subject or creator row is absent, every label is left unchanged.
        /// </summary>
        private void LoadInfo()
        {
            string strSql = "";
            string OptionAnswerInfo = "";
            // The connection string comes from the strConn appSetting.
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            conn.Open();
            strSql = "select a.IsDel,b.SubjectName,c.UserName,a.RubricType,a.RubricTitle,a.LoreName,a.Difficulty,a.OptionAnswer,a.OKAnswer,a.IsShare,a.ISCheck,a.RubricFileName,a.VodFileName,a.Flag,a.IsUse,a.CreatTime ";
            strSql = strSql + " from RubricInfo a,SubjectInfo b,UserInfo c where a.SubjectID=b.ID and c.UserCode=a.CreatNumberNO and a.ID=" + intID;
            SqlCommand cmd = new SqlCommand(strSql, conn);
            // CloseConnection ties the connection to the reader, so closing the reader also closes
            // conn.
            SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row is read; ID is expected to identify a single entry.
            if (myReader.Read())
            {
                // Only "N" counts as enabled. Any other value shows the disabled text, including
                // NULL, which ToString turns into an empty string.
                if(myReader["IsDel"].ToString()=="N")
                    labIsDel.Text="正常使用";
                else
                    labIsDel.Text="禁止使用";
                // Raw option text; for several types it holds '#'-separated choices.
                OptionAnswerInfo = myReader["OptionAnswer"].ToString();
                string[] AAnswerCount, BAnswerCount, flag;
                // Flag letters A to D pick the bank kind; any other value leaves labFlag
                // untouched.
                switch (myReader["Flag"].ToString())
                {
                    case "A":
                        labFlag.Text = "正规考试题库";
                        break;
                    case "B":
                        labFlag.Text = "练习题库";
                        break;
                    case "C":
                        labFlag.Text = "模拟测试题库";
                        break;
                    case "D":
                        labFlag.Text = "竞赛题库";
                        break;


                }
                labSubject.Text = myReader["SubjectName"].ToString();
                // The type name comes from GetRubricType, given the type code and "0". The switch
                // below uses the same code to choose how options and answers are laid out.
                labRubricType.Text = objFun.GetRubricType(myReader["RubricType"].ToString(), "0");
                switch (myReader["RubricType"].ToString())
                {


                    case "A":
                        // Options are split on '#', and each non-empty piece goes on its own line
                        // with <br> in front, so the text starts with a break. Empty pieces are
                        // skipped but still use up a position, and the position picks the letter.
                        // Example: "A、red#blue##green" gives "A、red" unchanged, then "B、blue",
                        // then "D、green". Only positions 0 to 5 get content; a seventh non-empty
                        // piece adds just a <br>.
                        AAnswerCount = OptionAnswerInfo.Split(new Char[] { '#' });
                        for (int i = 0; i < AAnswerCount.Length; i++)
                            if (AAnswerCount[i].ToString() != "")
                            {
                                labOptionAnswer.Text = labOptionAnswer.Text + "<br>";
                                switch (i)
                                {
                                    case 0:
                                        // A piece that already starts with its own letter, in
                                        // either case, is kept as is; otherwise the letter and 、
                                        // are put in front. Substring(0, 1) always has a character
                                        // to read, because empty pieces were skipped above.
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "A" || AAnswerCount[i].ToString().Substring(0, 1) == "a")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "A、" + AAnswerCount[i].ToString();
                                        break;
                                    case 1:
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "B" || AAnswerCount[i].ToString().Substring(0, 1) == "b")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "B、" + AAnswerCount[i].ToString();
                                        break;
                                    case 2:
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "C" || AAnswerCount[i].ToString().Substring(0, 1) == "c")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "C、" + AAnswerCount[i].ToString();
                                        break;
                                    case 3:
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "D" || AAnswerCount[i].ToString().Substring(0, 1) == "d")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "D、" + AAnswerCount[i].ToString();
                                        break;
                                    case 4:
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "E" || AAnswerCount[i].ToString().Substring(0, 1) == "e")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "E、" + AAnswerCount[i].ToString();
                                        break;
                                    case 5:
                                        if (AAnswerCount[i].ToString().Substring(0, 1) == "F" || AAnswerCount[i].ToString().Substring(0, 1) == "f")
                                            labOptionAnswer.Text = labOptionAnswer.Text + AAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "F、" + AAnswerCount[i].ToString();
                                        break;
                                }
                            }
                        // Single-choice answers are shown exactly as stored.
                        labOKAnswer.Text = myReader["OKAnswer"].ToString();
                        break;





                    case "B":
                        // Same option layout as type A.
                        BAnswerCount = OptionAnswerInfo.Split(new Char[] { '#' });
                        for (int i = 0; i < BAnswerCount.Length; i++)
                            if (BAnswerCount[i].ToString() != "")
                            {
                                labOptionAnswer.Text = labOptionAnswer.Text + "<br>";
                                switch (i)
                                {
                                    case 0:
                                        // Same prefix rule as type A: an existing letter of either
                                        // case is kept.
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "A" || BAnswerCount[i].ToString().Substring(0, 1) == "a")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "A、" + BAnswerCount[i].ToString();
                                        break;
                                    case 1:
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "B" || BAnswerCount[i].ToString().Substring(0, 1) == "b")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "B、" + BAnswerCount[i].ToString();
                                        break;
                                    case 2:
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "C" || BAnswerCount[i].ToString().Substring(0, 1) == "c")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "C、" + BAnswerCount[i].ToString();
                                        break;
                                    case 3:
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "D" || BAnswerCount[i].ToString().Substring(0, 1) == "d")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "D、" + BAnswerCount[i].ToString();
                                        break;
                                    case 4:
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "E" || BAnswerCount[i].ToString().Substring(0, 1) == "e")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "E、" + BAnswerCount[i].ToString();
                                        break;
                                    case 5:
                                        if (BAnswerCount[i].ToString().Substring(0, 1) == "F" || BAnswerCount[i].ToString().Substring(0, 1) == "f")
                                            labOptionAnswer.Text = labOptionAnswer.Text + BAnswerCount[i].ToString();
                                        else
                                            labOptionAnswer.Text = labOptionAnswer.Text + "F、" + BAnswerCount[i].ToString();
                                        break;
                                }
                            }
                        // Multiple answers are stored '#'-separated and shown joined with 、, so
                        // "A#C" becomes "A、C".
                        labOKAnswer.Text = myReader["OKAnswer"].ToString().Replace("#", "、");
                        break;
                    // Options are shown raw. The answer code "Y" shows the correct text; any other
                    // value shows the wrong text.
                    case "C":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        if (myReader["OKAnswer"].ToString() == "Y")
                            labOKAnswer.Text = "正确";
                        else
                            labOKAnswer.Text = "错误";
                        break;




                    case "D":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        // Here the answer, not the options, is split on '#'. Each non-empty piece
                        // gets the letter for its position, with no check for an existing prefix.
                        // So "x##y" shows "<br>A、x<br>C、y", and pieces past position 5 add only a
                        // <br>.
                        flag = myReader["OKAnswer"].ToString().Split(new Char[] { '#' });
                        for (int i = 0; i < flag.Length; i++)
                            if (flag[i].ToString() != "")
                            {
                                labOKAnswer.Text = labOKAnswer.Text + "<br>";
                                switch (i)
                                {
                                    case 0:
                                        labOKAnswer.Text = labOKAnswer.Text + "A、" + flag[i].ToString();
                                        break;
                                    case 1:
                                        labOKAnswer.Text = labOKAnswer.Text + "B、" + flag[i].ToString();
                                        break;
                                    case 2:
                                        labOKAnswer.Text = labOKAnswer.Text + "C、" + flag[i].ToString();
                                        break;
                                    case 3:
                                        labOKAnswer.Text = labOKAnswer.Text + "D、" + flag[i].ToString();
                                        break;
                                    case 4:
                                        labOKAnswer.Text = labOKAnswer.Text + "E、" + flag[i].ToString();
                                        break;
                                    case 5:
                                        labOKAnswer.Text = labOKAnswer.Text + "F、" + flag[i].ToString();
                                        break;

                                }
                            }
                        break;
                    // Types E to H show option and answer text exactly as stored.
                    case "E":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        labOKAnswer.Text = myReader["OKAnswer"].ToString();
                        break;
                    case "F":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        labOKAnswer.Text = myReader["OKAnswer"].ToString();
                        break;
                    case "G":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        labOKAnswer.Text = myReader["OKAnswer"].ToString();
                        break;
                    case "H":
                        labOptionAnswer.Text = OptionAnswerInfo;
                        labOKAnswer.Text = myReader["OKAnswer"].ToString();
                        break;
                    case "I":
                        if (OptionAnswerInfo.Trim() != "")
                            labOptionAnswer.Text = "<a href='../FrmDownLoad.aspx?FileName=" + HttpUtility.HtmlEncode(OptionAnswerInfo) + "' target='_blank'>查看原题</a>";
                        else
                            labOptionAnswer.Text = "";
                        if (myReader["OKAnswer"].ToString().Trim() != "")
                            labOKAnswer.Text = "<a href='../FrmDownLoad.aspx?FileName=" + HttpUtility.HtmlEncode(myReader["OKAnswer"].ToString()) + "' target='_blank'>查看答案</a>";
                        else
                            labOKAnswer.Text = "";

                        break;
                    // Type J HTML-encodes both fields, so any markup in them appears as literal
                    // text. Type codes not listed leave both labels unchanged.
                    case "J":
                        labOptionAnswer.Text = HttpUtility.HtmlEncode(OptionAnswerInfo);
                        labOKAnswer.Text = HttpUtility.HtmlEncode(myReader["OKAnswer"].ToString());
                        break;
                }

                labRubricDoc.Text = myReader["RubricTitle"].ToString();
                labLoreName.Text = myReader["LoreName"].ToString();
                // Difficulty codes A to E run from hardest to easiest; any other code leaves
                // labDifficult untouched.
                switch (myReader["Difficulty"].ToString())
                {
                    case "A":
                        labDifficult.Text = "难";
                        break;
                    case "B":
                        labDifficult.Text = "较难";
                        break;
                    case "C":
                        labDifficult.Text = "中等";
                        break;
                    case "D":
                        labDifficult.Text = "较易";
                        break;
                    case "E":
                        labDifficult.Text = "容易";
                        break;
                }
                // The attachment link appears only for a non-empty name; otherwise labFileName
                // keeps its markup text.
                if (myReader["RubricFileName"].ToString() != "")
                    labFileName.Text = "<a href='../FrmDownLoad.aspx?FileName=" + HttpUtility.HtmlEncode(myReader["RubricFileName"].ToString()) + "' target='_blank'>查看附件</a>";
                // The video name is escaped for a JavaScript string first and then for the HTML
                // attribute. That order matches the nesting: a quoted script argument inside an
                // onclick attribute.
                if (myReader["VodFileName"].ToString() != "")
                    labVodFile.Text = "<a href='#' onclick=\"javascript:ShowVodInfo('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(myReader["VodFileName"].ToString())) + "')\">在线播放</a>";
                if (myReader["ISCheck"].ToString() == "No")
                    labIsCheck.Text = "已审核";
                else
                    labIsCheck.Text = "未审核";
                // Only "Y" marks the entry as used.
                if (myReader["IsUse"].ToString() == "Y")
                    labIsUse.Text = "已使用";
                else
                    labIsUse.Text = "未使用";
                // ISShare differs in case from the selected IsShare column. The reader's name
                // lookup falls back to a case-insensitive match, so it still resolves. Only "A"
                // counts as shared.
                if (myReader["ISShare"].ToString() == "A")
                    labIsShare.Text = "已共享";
                else
                    labIsShare.Text = "未共享";
                labInputUser.Text = myReader["UserName"].ToString();
                // The creation time uses the server culture's default date format.
                labInputTime.Text = myReader["CreatTime"].ToString();
            }
            // Closing the reader already closes the connection through CloseConnection. The later
            // Close and Dispose calls have no further effect on the closed connection.
            myReader.Close();
            cmd.Dispose();
            conn.Close();
            conn.Dispose();

        }
		
       		
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place when the Load event fires.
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
