/*
 * Lets a user define the selection rules for one randomly assembled exam paper, then draws that
 * paper's question IDs from the question bank. On the first GET the page clears the paper's
 * PaperRule rows and reads its PaperInfo row. From that row it fills the question-type, subject,
 * difficulty and knowledge-point drop-downs, and keeps the per-type question counts in ViewState.
 * Each add click turns the chosen conditions and a percentage into PaperRule rows whose GetNum is
 * that share of the type's count. The next click checks that each type's percentages total 100 and
 * tops up rounding gaps. It then checks that the bank can satisfy every rule and calls AddRuleData
 * to pick random, non-repeating IDs per type and store them in PaperDataTmp. Last, it redirects to
 * AddJoinMan.aspx, or deletes the paper if storing fails.
 */
namespace RalvoRa.PaperInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.Configuration; //应用配置文件
    /// <summary>
    /// 能力样本随机组卷和人工添加自动组卷(规则设置)
    /// </summary>
    public class AddPaperRubricWhere : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Image ImageRndPaper;
        protected System.Web.UI.WebControls.Image ImageCustomPaper;
        protected System.Web.UI.WebControls.Image ImageCheckPaper;
        protected System.Web.UI.WebControls.Image ImageManagPaper;
        protected System.Web.UI.WebControls.Image ImageTempletPaper;
        protected System.Web.UI.WebControls.Image ImgRacingSet;
        /// <summary>
        /// Mode selector: value "B" lets the add button insert rules, and value "A" makes the next
        /// button discard all rules for the paper and skip the random draw.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList RBLCustName;
        protected System.Web.UI.WebControls.DropDownList DDLDifficulty;
        protected System.Web.UI.WebControls.DropDownList DDLLoreName;
        protected System.Web.UI.WebControls.TextBox txtValue;
        protected System.Web.UI.WebControls.ImageButton ImgbutAddCust;
        /// <summary>
        /// Rule list for the current paper; the delete handler expects each row's ID text in cell 2
        /// and the LBDel link button in cell 1.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.DropDownList DDLSubject;
        protected System.Web.UI.WebControls.DropDownList DDLRubricType;
        private PublicFun objFun = new PublicFun();
        /// <summary>
        /// Paper key taken from the "ID" query value on every request, postbacks included, and
        /// concatenated into all PaperRule, PaperInfo and PaperDataTmp statements.
        /// </summary>
        private int intPaperID = 0;
        private string strExamName = "";
        /// <summary>
        /// These defaults are overwritten in every Page_Load by the ExamType and IsRead query
        /// values before any handler runs.
        /// </summary>
        private string strExamType = "A";
        private string strIsRead = "1";
        protected System.Web.UI.WebControls.ImageButton ImgBugNext;
        /// <summary>
        /// Login cookies, reloaded from the request on every hit; only ExamUserCode is later read
        /// outside Page_Load, for the question-ownership filter.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        private HttpCookie myUserLevel = null;

        /// <summary>
        /// 网页加入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Each pair builds an empty cookie and then replaces it with the request's cookie of
            // the same name, so only the second assignment decides what the field holds.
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
            // The ID, ExamType and IsRead query values are required: each is read through
            // ToString, so a missing one raises an exception here, before the login check runs.
            intPaperID = Convert.ToInt32(Request["ID"].ToString().Trim());

            strExamType = objFun.CheckString(Request["ExamType"].ToString().Trim());
            strIsRead = objFun.CheckString(Request["IsRead"].ToString().Trim());

            // Without a non-empty ExamUserCode cookie, the emitted script sends the top window to
            // Index.htm, and Response.End stops all further page processing.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // The other five cookies are dereferenced with no null check, so they must arrive
                // together with ExamUserCode; each value is URL-decoded in place for later use.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
                Response.Buffer = false; //设置输出流是否是继续的有缓冲的回应内容输出到客户端

                // Setup runs only on the first GET; postbacks depend on control state and on the
                // ViewState keys written here and in LoadRuleParm.
                if (!IsPostBack)
                {
                    //加入版本认证标志
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
                        return;
                    }
                    else
                    {
                        // Empty defaults for the ViewState keys; LoadRuleParm overwrites strRubric
                        // and the strSql* keys when the paper row is found.
                        this.ViewState["strRubric"] = "";
                        this.ViewState["strSqlRubricType"] = "";
                        this.ViewState["strSqlLoreName"] = "";
                        this.ViewState["strSqlSubject"] = "";
                        this.ViewState["strSqlDifficulty"] = "";

                        ((WebControl)ImgBugNext).Attributes.Add("onclick", "javascript:{if(confirm('确定规则定义完毕，进行下一步设置？')==false) return false;}");

                        //初始化数据
                        objFun.ExecuteSql("delete from PaperRule where PaperID=" + intPaperID);
                        // LoadRuleParm must run before any add or next click, because it is the
                        // only place that stores strRubric, LoreNameTmp and RubricJ in ViewState.
                        // The delete just above guarantees that the grid filled by LoadRuleList
                        // starts empty on each fresh visit.
                        LoadRuleParm();
                        LoadRuleList();
                    }
                }
            }
		}
        /// <summary>
        /// 绑定每一种题型的规则定义信息
        /// </summary>
        private void LoadRuleList()
        {
            //绑定规则列表
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            // Binds the paper's current rules (ID and readable RuleName) to the grid; it is called
            // after every insert or delete so that the grid mirrors PaperRule.
            SqlConnection objConn = new SqlConnection(strConn);
            SqlDataAdapter Comm = new SqlDataAdapter("select ID,RuleName from PaperRule where PaperID=" + intPaperID + " ", objConn);
            DataSet objSet = new DataSet();
            // Fill opens the closed connection for the query and closes it again, so there is no
            // explicit Open here.
            Comm.Fill(objSet, "PaperInfo");
            DataGridInfo.DataSource = objSet.Tables["PaperInfo"].DefaultView;
            DataGridInfo.DataBind();
            Comm.Dispose();
            objSet.Dispose();
            objConn.Dispose();
        }
        /// <summary>
        /// 初始化每种题型参数
        /// </summary>
        private void LoadRuleParm()
        {
            //绑定规则信息
            string strRubrictTmp = "";
            string strSubjectTmp = "";
            // Despite the variable name, this fixed list drives the difficulty drop-down; its five
            // codes A to E are mapped to labels in the difficulty loop below.
            string arrStringRubricType = "A#B#C#D#E";
            string strLoreNameTmp = "";
            string strSqlRubricType = "";
            string strSqlSubject = "";
            string strSqlDifficulty = "";
            string strSqlLoreName = "";

            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            objConn.Open();
            // If no PaperInfo row matches the ID, the three source strings stay empty, so every
            // list ends up with only its placeholder.
            SqlCommand objComm = new SqlCommand("select SubjectName,LoreDist,RubricDist from PaperInfo where ID=" + intPaperID, objConn);
            SqlDataReader objDReader = objComm.ExecuteReader(CommandBehavior.CloseConnection);
            if (objDReader.Read())
            {
                // RubricDist is a '#'-separated list of question counts per type in the order A to
                // I; the add handler, the next handler and AddRuleData all re-split it from
                // ViewState.
                strRubrictTmp = objDReader["RubricDist"].ToString();
                this.ViewState["strRubric"] = strRubrictTmp;
                strSubjectTmp = objDReader["SubjectName"].ToString();
                strLoreNameTmp = objDReader["LoreDist"].ToString();
                // Kept so that the subject-change handler can limit the knowledge points it
                // reloads to the names listed for this paper.
                this.ViewState["LoreNameTmp"] = strLoreNameTmp;
            }
            objDReader.Close();
            objComm.Dispose();
            objConn.Close();
            objConn.Dispose();

            // Example: RubricDist "10#0#5#0#0#0#0#0#0#2" splits into ten parts. Indexes 0 to 8 are
            // the counts for types A to I, and index 9 reaches the default case and is saved as
            // RubricJ.
            string[] strRubrict = strRubrictTmp.Split('#');
            string[] arrRubricType = arrStringRubricType.Split('#');
            string[] arrSubject = strSubjectTmp.Split('、');
            string[] strLoreName = strLoreNameTmp.Split('#');
            // Walks every RubricDist segment; indexes 0 to 8 map to a type label and code, and any
            // later index only records segment 9.
            for (int i = 0; i < strRubrict.Length; i++)
            {
                string strRubricCnTmp = "";
                string strRubricEnTmp = "";
                switch (i.ToString())
                {
                    case "0":
                        strRubricCnTmp = "单选题";
                        strRubricEnTmp = "A";														//题型名称
                        break;
                    case "1":
                        strRubricCnTmp = "多选题";
                        strRubricEnTmp = "B";																//题型名称
                        break;
                    case "2":
                        strRubricCnTmp = "判断题";
                        strRubricEnTmp = "C";																//题型名称
                        break;
                    case "3":
                        strRubricCnTmp = "填空题";
                        strRubricEnTmp = "D";															    //题型名称
                        break;
                    case "4":
                        strRubricCnTmp = "简答题";
                        strRubricEnTmp = "E";																//题型名称
                        break;
                    case "5":
                        strRubricCnTmp = "作文题";
                        strRubricEnTmp = "F";																//题型名称
                        break;
                    case "6":
                        strRubricCnTmp = "论述题";
                        strRubricEnTmp = "G";																//题型名称
                        break;
                    case "7":
                        strRubricCnTmp = "分析题";
                        strRubricEnTmp = "H";																//题型名称
                        break;
                    case "8":
                        strRubricCnTmp = "操作题";
                        strRubricEnTmp = "I";																//题型名称
                        break;
                    default:
                        strRubricCnTmp = "";
                        strRubricEnTmp = "";
                        // This always reads index 9, whatever i is. AddRuleData later calls
                        // ToString on RubricJ, so RubricDist must have at least ten segments for
                        // the next step to work.
                        this.ViewState["RubricJ"] = strRubrict[9].Trim();
                        break;
                }
                // A type is offered only when its count is neither blank nor "0". With the example
                // above, only 单选题/A and 判断题/C are listed, and the filter becomes " (RubricType='A'
                // or RubricType='C'" before the closing parenthesis is added.
                if (strRubrict[i].Trim() != "" && strRubrict[i].Trim() != "0" && strRubricCnTmp.Trim() != "")
                {
                    ListItem Item = new ListItem(strRubricCnTmp, strRubricEnTmp);
                    DDLRubricType.Items.Add(Item);

                    if (strSqlRubricType.Trim().Length == 0)
                    {
                        strSqlRubricType = " (RubricType='" + strRubricEnTmp + "'";
                    }
                    else
                    {
                        strSqlRubricType += " or RubricType='" + strRubricEnTmp + "'";
                    }
                }
            }
            if (strSqlRubricType.Trim() != "")
            {
                strSqlRubricType = strSqlRubricType + ")";
            }
            else
            {
                // With no type offered, a catch-all condition stands in for the parenthesised list
                // so that the stored string is never empty.
                strSqlRubricType = " ID<>0 ";
            }
            this.ViewState["strSqlRubricType"] = strSqlRubricType;

            // Placeholder at index 0 with an empty value; the add handler treats an empty selected
            // value as "no condition on this field".
            ListItem ItemTmp = new ListItem("请选择题型信息", "");
            DDLRubricType.Items.Insert(0, ItemTmp);

            //绑定科目信息
            string strSubject = "";
            // SubjectName in PaperInfo is separated by '、', unlike the other two fields; blank
            // parts are skipped and each remaining name becomes an OR term.
            for (int i = 0; i < arrSubject.Length; i++)
            {
                if (arrSubject[i].Trim() != "")
                {
                    if (strSubject.Trim().Length == 0)
                    {
                        strSubject = " (SubjectName='" + arrSubject[i].Trim() + "' ";
                    }
                    else
                    {
                        strSubject += " or SubjectName='" + arrSubject[i].Trim() + "' ";
                    }
                }
            }
            if (strSubject.Trim() != "")
            {
                strSubject = strSubject + ")";
            }
            else
            {
                strSubject = " ID<>0 ";
            }
            DDLSubject.DataTextField = "SubjectName";
            DDLSubject.DataValueField = "ID";
            // Binds subject names with their SubjectInfo IDs as values; these IDs are what the add
            // handler and the subject-change handler put into SQL.
            DDLSubject.DataSource = objFun.RetrunDataView("select ID,SubjectName from SubjectInfo where " + strSubject + " order by ID desc");
            DDLSubject.DataBind();

            // Runs before the placeholder is inserted, so the SubjectID list covers exactly the
            // bound subjects. Example: bound IDs 7 and 3 give " (SubjectID=7 or SubjectID=3)".
            for (int i = 0; i < DDLSubject.Items.Count; i++)
            {
                if (strSqlSubject.Trim().Length == 0)
                {
                    strSqlSubject = " (SubjectID=" + DDLSubject.Items[i].Value + "";
                }
                else
                {
                    strSqlSubject += " or SubjectID=" + DDLSubject.Items[i].Value + "";
                }
            }
            if (strSqlSubject.Trim() != "")
            {
                strSqlSubject = strSqlSubject + ")";
            }
            else
            {
                strSqlSubject = " SubjectID<>0 ";
            }
            this.ViewState["strSqlSubject"] = strSqlSubject;

            ItemTmp = new ListItem("请选择科目信息", "");
            DDLSubject.Items.Insert(0, ItemTmp);

            //绑定难易程度
            for (int i = 0; i < arrRubricType.Length; i++)
            {
                if (arrRubricType[i].Trim() != "")
                {
                    switch (arrRubricType[i].Trim())
                    {
                        case "A":
                            ListItem trListItemA = new ListItem("难", "A");
                            DDLDifficulty.Items.Add(trListItemA);
                            //设置原则过滤表达式
                            if (strSqlDifficulty.Trim().Length == 0)
                            {
                                strSqlDifficulty = " (Difficulty='A' ";
                            }
                            else
                            {
                                strSqlDifficulty = strSqlDifficulty + " or Difficulty='A' ";
                            }
                            break;
                        case "B":
                            ListItem trListItemB = new ListItem("较难", "B");
                            DDLDifficulty.Items.Add(trListItemB);
                            //设置原则过滤表达式
                            if (strSqlDifficulty.Trim().Length == 0)
                            {
                                strSqlDifficulty = " (Difficulty='B' ";
                            }
                            else
                            {
                                strSqlDifficulty = strSqlDifficulty + " or Difficulty='B' ";
                            }
                            break;
                        case "C":
                            ListItem trListItemC = new ListItem("中等", "C");
                            DDLDifficulty.Items.Add(trListItemC);
                            //设置原则过滤表达式
                            if (strSqlDifficulty.Trim().Length == 0)
                            {
                                strSqlDifficulty = " (Difficulty='C' ";
                            }
                            else
                            {
                                strSqlDifficulty = strSqlDifficulty + " or Difficulty='C' ";
                            }
                            break;
                        case "D":
                            ListItem trListItemD = new ListItem("较易", "D");
                            DDLDifficulty.Items.Add(trListItemD);
                            //设置原则过滤表达式
                            if (strSqlDifficulty.Trim().Length == 0)
                            {
                                strSqlDifficulty = " (Difficulty='D' ";
                            }
                            else
                            {
                                strSqlDifficulty = strSqlDifficulty + " or Difficulty='D' ";
                            }
                            break;
                        case "E":
                            ListItem trListItemE = new ListItem("容易", "E");
                            DDLDifficulty.Items.Add(trListItemE);
                            //设置原则过滤表达式
                            if (strSqlDifficulty.Trim().Length == 0)
                            {
                                strSqlDifficulty = " (Difficulty='E' ";
                            }
                            else
                            {
                                strSqlDifficulty = strSqlDifficulty + " or Difficulty='E' ";
                            }
                            break;
                    }
                }
            }
            //设置原则过滤表达式
            if (strSqlDifficulty.Trim() != "")
            {
                strSqlDifficulty = strSqlDifficulty + ")";
            }
            else
            {
                strSqlDifficulty = " ID<>0 ";
            }
            this.ViewState["strSqlDifficulty"] = strSqlDifficulty;

            ListItem trItemlTmp = new ListItem("请选择难易程度", "");
            DDLDifficulty.Items.Insert(0, trItemlTmp);

            //绑定知识点信息
            for (int i = 0; i < strLoreName.Length; i++)
            {
                if (strLoreName[i].Trim() != "")
                {
                    ListItem trListItem = new ListItem(strLoreName[i].Trim(), strLoreName[i].Trim());
                    DDLLoreName.Items.Add(trListItem);
                    //设置原则过滤表达式
                    if (strSqlLoreName.Trim().Length == 0)
                    {
                        strSqlLoreName = " (LoreName='" + strLoreName[i].Trim() + "' ";
                    }
                    else
                    {
                        strSqlLoreName = strSqlLoreName + " or LoreName='" + strLoreName[i].Trim() + "' ";
                    }
                }
            }
            // The placeholder is inserted after the loop, so it stays at index 0 above the names
            // just added.
            trItemlTmp = new ListItem("请选择知识点", "");
            DDLLoreName.Items.Insert(0, trItemlTmp);

            //设置原则过滤表达式
            if (strSqlLoreName.Trim() != "")
            {
                strSqlLoreName = strSqlLoreName + ")";
            }
            else
            {
                strSqlLoreName = " ID<>0 ";
            }
            this.ViewState["strSqlLoreName"] = strSqlLoreName;
        }
        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches every event handler, Page_Load included, before
        /// base.OnInit, so the handlers are in place when the page raises its events.
        /// </summary>
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
            this.ImgbutAddCust.Click += new System.Web.UI.ImageClickEventHandler(this.ImgbutAddCust_Click);
            this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
            this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
            this.ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBugNext_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// 追加预设规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgbutAddCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // strRubric comes from ViewState, so this handler relies on LoadRuleParm having run on
            // the page's first GET.
            string strRubric = this.ViewState["strRubric"].ToString();
            string[] arrRubric = strRubric.Split('#');
            string strTmpSql = "";
            string strReturnType = "";
            string strReturnValue = "";
            int GetNumTmp = 0;
            int intRePercentValue = 0;

            // Rules are inserted only in mode "B". In any other mode the block is skipped, but the
            // grid is still reloaded and the inputs are reset below.
            if (RBLCustName.SelectedItem.Value == "B")
            {
                //校验所占百分比
                if (txtValue.Text.Trim() == "")
                {
                    Response.Write("<script>alert('请输入合法的所占百分比数值！')</script>");
                    return;
                }
                try
                {
                    intRePercentValue = Convert.ToInt32(txtValue.Text.Trim());
                    if (intRePercentValue > 100)
                    {
                        Response.Write("<script>alert('请输入合法的所占百分比数值！')</script>");
                        return;
                    }
                }
                catch
                {
                    Response.Write("<script>alert('请输入合法的所占百分比数值！')</script>");
                    return;
                }

                // At least one drop-down must hold a real choice. This also guarantees that
                // strTmpSql gets at least one comma-led piece, which the Substring(1) below relies
                // on.
                if(DDLSubject.SelectedItem.Value.Trim() == "" && DDLRubricType.SelectedItem.Value.Trim() =="" && DDLDifficulty.SelectedItem.Value.Trim() == "" && DDLLoreName.SelectedItem.Value.Trim() == "")
                {
                    Response.Write("<script>alert('请选择一个规则条件！')</script>");
                    return;
                }

                //规则类型条件筛选
                if (DDLRubricType.SelectedItem.Value.Trim() != "")
                {
                    strTmpSql = strTmpSql + ",题型="+ DDLRubricType.SelectedItem.Text;
                    // The curly quotes are deliberate. The finished condition is later placed
                    // inside a single-quoted SQL literal in the insert, where an ASCII apostrophe
                    // would end that literal. AddRuleData and BRubricCountRuleCount turn them back
                    // into apostrophes before running the condition.
                    strReturnType = strReturnType + " and RubricType=‘" + DDLRubricType.SelectedItem.Value + "’";
                }

                //规则科目条件筛选
                if (DDLSubject.SelectedItem.Value.Trim() != "")
                {
                    strTmpSql = strTmpSql + ",科目=" + DDLSubject.SelectedItem.Text;
                    // SubjectID is numeric, so this term needs no quotes of either kind.
                    strReturnType = strReturnType + " and SubjectID=" + DDLSubject.SelectedItem.Value + "";
                }
                else
                {
                    string strSubject = "";
                    for (int i = 0; i < DDLSubject.Items.Count; i++)
                    {
                        if (DDLSubject.Items[i].Value != "")
                        {
                            if (strSubject.Trim() == "")
                                strSubject = " SubjectID=" + DDLSubject.Items[i].Value + "";
                            else
                                strSubject = strSubject + " or SubjectID=" + DDLSubject.Items[i].Value + "";
                        }
                    }
                    strReturnType = strReturnType + " and (" + strSubject + ")";
                }

                //规则难易程度条件筛选
                if (DDLDifficulty.SelectedItem.Value.Trim() != "")
                {
                    strTmpSql = strTmpSql + ",难易程度=" + DDLDifficulty.SelectedItem.Text;
                    strReturnType = strReturnType + " and Difficulty=‘" + DDLDifficulty.SelectedItem.Value + "’";
                }
                else
                {
                    string strSubject = "";
                    for (int i = 0; i < DDLDifficulty.Items.Count; i++)
                    {
                        if (DDLDifficulty.Items[i].Value != "")
                        {
                            if (strSubject.Trim() == "")
                                strSubject = " Difficulty=‘" + DDLDifficulty.Items[i].Value + "’";
                            else
                                strSubject = strSubject + " or Difficulty=‘" + DDLDifficulty.Items[i].Value + "’";
                        }
                    }
                    strReturnType = strReturnType + " and (" + strSubject + ")";
                }

                //规则知识点条件筛选
                if (DDLLoreName.SelectedItem.Value.Trim() != "")
                {
                    strTmpSql = strTmpSql + ",知识点=" + DDLLoreName.SelectedItem.Text;
                    // The knowledge-point name is taken from Text, not Value, because after a
                    // subject change the values are SysParmInfo IDs while the question table is
                    // matched on LoreName.
                    strReturnType = strReturnType + " and LoreName=‘" + DDLLoreName.SelectedItem.Text + "’";
                }
                else
                {
                    string strSubject = "";
                    for (int i = 0; i < DDLLoreName.Items.Count; i++)
                    {
                        if (DDLLoreName.Items[i].Value != "")
                        {
                            if (strSubject.Trim() == "")
                                strSubject = " LoreName=‘" + DDLLoreName.Items[i].Text + "’";
                            else
                                strSubject = strSubject + " or LoreName=‘" + DDLLoreName.Items[i].Text + "’";
                        }
                    }
                    strReturnType = strReturnType + " and (" + strSubject + ")";
                }

                // Example: type 单选题, difficulty 难 and 30 give ",题型=单选题,难易程度=难，占百分比为：30%";
                // Substring(1) then drops the leading comma.
                strTmpSql = strTmpSql + "，占百分比为：" + txtValue.Text.Trim() + "%";
                strTmpSql = strTmpSql.Substring(1);

                string strReturnValueSql = "";
                string strRubiceType="";
                string strRuleNameTmp = "";
                // With one type chosen, exactly one PaperRule row is written for that type;
                // otherwise one row is written for each type that has a non-zero count.
                if (DDLRubricType.SelectedItem.Value.Trim() != "")
                {
                    int k1 = 0;
                    switch (DDLRubricType.SelectedItem.Value.Trim())
                    {
                        case "A":
                            k1 = 0;	//单选题
                            break;
                        case "B":
                            k1 = 1;	//多选题
                            break;
                        case "C":
                            k1 = 2;	//判断题
                            break;
                        case "D":
                            k1 = 3;	//填空题
                            break;
                        case "E":
                            k1 = 4;	//简答题
                            break;
                        case "F":
                            k1 = 5;	//作文题
                            break;
                        case "G":
                            k1 = 6;	//论述题
                            break;
                        case "H":
                            k1 = 7;	//分析题
                            break;
                        case "I":
                            k1 = 8;
                            break;
                    }
                    strRubiceType = DDLRubricType.SelectedItem.Value.Trim();
                    // The type appears twice in this condition, once from this prefix and once
                    // from strReturnType; both terms are identical, so the match is the same.
                    strReturnValueSql="RubricType=‘" + DDLRubricType.SelectedItem.Value.Trim() + "’ " + strReturnType+"";
                    // GetNum is the type's count times the percentage, divided by 100 with integer
                    // division. Example: 7 questions at 30% give 210 / 100 = 2, and the lost
                    // fraction is made up later in the next handler.
                    GetNumTmp = Convert.ToInt32(arrRubric[k1].Trim())*intRePercentValue;
                    if (strReturnValueSql.Trim() != "")
                    {
                        GetNumTmp = GetNumTmp/100;
                        // Row layout: RuleCust 'B', RuleType 'A', RuleName the readable text,
                        // RuleValue the curly-quoted condition, plus the type letter, GetNum and
                        // the raw percentage in GetPercNum.
                        strReturnValue = "insert into PaperRule(PaperID,RuleCust,RuleType,RuleName,RuleValue,RubricType,GetNum,GetPercNum) values"
                        + "(" + intPaperID + ",'B','A','" + strTmpSql + "','" + strReturnValueSql + "','" + strRubiceType + "'," + GetNumTmp + "," + intRePercentValue + ")";
                        objFun.ExecuteSql(strReturnValue);
                    }
                }
                else
                {
                    // Indexes 0 to 8 each read their RubricDist segment with Convert.ToInt32, so
                    // those segments must be integers even for types that are skipped. Indexes
                    // from 9 up match no case, leave the condition empty and insert nothing.
                    for (int i = 0; i < arrRubric.Length; i++)
                    {
                        strReturnValueSql = "";
                        strRubiceType = "";
                        strRuleNameTmp = "";

                        switch (i.ToString())
                        {
                            case "0":									//单选题
                                // A zero or blank count leaves strReturnValueSql empty, so the
                                // GetNum worked out for that type is discarded and no row is
                                // written.
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "A";
                                    strReturnValueSql = "RubricType=‘A’ " + strReturnType + "";
                                    // In this branch the type label comes first in the rule name,
                                    // because strTmpSql holds no type piece when no type was
                                    // chosen.
                                    strRuleNameTmp = "题型=单选题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[0].Trim()) * intRePercentValue;
                                break;
                            case "1":									//多选题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "B";
                                    strReturnValueSql = "RubricType=‘B’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=多选题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[1].Trim()) * intRePercentValue;
                                break;
                            case "2":									//判断题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "C";
                                    strReturnValueSql = "RubricType=‘C’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=判断题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[2].Trim()) * intRePercentValue;
                                break;
                            case "3":									//填空题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "D";
                                    strReturnValueSql = "RubricType=‘D’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=填空题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[3].Trim()) * intRePercentValue;
                                break;
                            case "4":									//简答题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "E";
                                    strReturnValueSql = "RubricType=‘E’ " + strReturnType + "" ;
                                    strRuleNameTmp = "题型=简答题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[4].Trim()) * intRePercentValue;
                                break;
                            case "5":									//作文题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "F";
                                    strReturnValueSql = "RubricType=‘F’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=作文题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[5].Trim()) * intRePercentValue;
                                break;
                            case "6":									//论述题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "G";
                                    strReturnValueSql = "RubricType=‘G’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=论述题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[6].Trim()) * intRePercentValue;
                                break;
                            case "7":									//分析题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "H";
                                    strReturnValueSql = "RubricType=‘H’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=分析题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[7].Trim()) * intRePercentValue;
                                break;
                            case "8":									//操作题
                                if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                                {
                                    strRubiceType = "I";
                                    strReturnValueSql = "RubricType=‘I’ " + strReturnType + "";
                                    strRuleNameTmp = "题型=操作题," + strTmpSql;
                                }
                                GetNumTmp = Convert.ToInt32(arrRubric[8].Trim()) * intRePercentValue;
                                break;
                        }
                        // The division by 100 comes only after the switch, so the product of count
                        // and percentage is reduced just once, as in the single-type branch.
                        if (strReturnValueSql.Trim() != "")
                        {
                            GetNumTmp = GetNumTmp / 100;
                            strReturnValue = "insert into PaperRule(PaperID,RuleCust,RuleType,RuleName,RuleValue,RubricType,GetNum,GetPercNum) values"
                            + "(" + intPaperID + ",'B','A','" + strRuleNameTmp + "','" + strReturnValueSql + "','" + strRubiceType + "'," + GetNumTmp + "," + intRePercentValue + ")";
                            objFun.ExecuteSql(strReturnValue);
                        }
                    }
                }
           }
           // The grid is reloaded after every click, successful or not. The drop-downs are then
           // cleared and set back to their placeholders, and the percentage box is emptied for the
           // next rule.
           LoadRuleList();

           DDLRubricType.SelectedIndex = -1;
           DDLDifficulty.SelectedIndex = -1;
           DDLLoreName.SelectedIndex = -1;
           DDLSubject.SelectedIndex = -1;
           DDLRubricType.SelectedIndex = 0;
           DDLDifficulty.SelectedIndex = 0;
           DDLLoreName.SelectedIndex = 0;
           DDLSubject.SelectedIndex = 0;
           txtValue.Text = "";


        }
        /// <summary>
        /// 题库规则定义完毕后跳转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Mode "A" discards every rule for this paper and moves straight to AddJoinMan.aspx;
            // Response.Redirect ends the current response, so nothing after it runs.
            if (RBLCustName.SelectedItem.Value == "A")
            {
                objFun.ExecuteSql("delete PaperRule where PaperID=" + intPaperID);
                Response.Redirect("AddJoinMan.aspx?IsRead=" + strIsRead + "&RuleCust=" + RBLCustName.SelectedItem.Value + "&ID=" + intPaperID + "&ExamName=" + Server.UrlEncode(strExamName) + "&ExamType=" + strExamType + "");
            }
            else
            {
                //先校验题目设置规则数量是否正确
                for (int i = 0; i < DDLRubricType.Items.Count; i++)
                {
                    if (DDLRubricType.Items[i].Value.Trim() != "")
                    {
                        string strTmp = objFun.GetValues("select sum(GetPercNum) as GetPercNum from PaperRule where RubricType='"+ DDLRubricType.Items[i].Value.Trim()+"' and PaperID=" + intPaperID + "","GetPercNum");
                        // The SUM comes back as text and is compared with the string "100"; any
                        // other text, including a blank result when a type has no rules, fails the
                        // check.
                        if (strTmp.Trim() != "100")
                        {
                            Response.Write("<script>alert('["+DDLRubricType.Items[i].Text+"]定义规则百分比未达到或超出100%！')</script>");
                            return;
                        }
                    }
                }

                string strRubric = this.ViewState["strRubric"].ToString();
                //生成题型数据
                string[] arrRubric = strRubric.Split('#');
                #region 判读每种题型的数量是否满足需求，若未满足需求，将剩余的数补充到取题数最少的规则中
                string strReturnValue = "0";
                string strRubiceType = "A";
                int intTmpGetNum = 0;

                for (int i = 0; i < arrRubric.Length; i++)
                {
                    switch (i)
                    {
                        case 0:									//单选题
                            strRubiceType = "A";
                            break;
                        case 1:									//多选题
                            strRubiceType = "B";
                            break;
                        case 2:									//判断题
                            strRubiceType = "C";
                            break;
                        case 3:									//填空题
                            strRubiceType = "D";
                            break;
                        case 4:									//简答题
                            strRubiceType = "E";
                            break;
                        case 5:									//作文题
                            strRubiceType = "F";
                            break;
                        case 6:									//论述题
                            strRubiceType = "G";
                            break;
                        case 7:									//分析题
                            strRubiceType = "H";
                            break;
                        case 8:									//操作题
                            strRubiceType = "I";
                            break;
                    }
                    // Types with a blank or zero count have no rules and are skipped; a blank SUM
                    // result is treated as 0.
                    if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                    {
                        strReturnValue = objFun.GetValues("select sum(GetNum) as GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='"+ strRubiceType+"'","GetNum");
                        if (strReturnValue.Trim() == "")
                            strReturnValue = "0";
                        // Example: a count of 7 with rules at 60% and 40% gives GetNum 4 and 2, a
                        // total of 6, so intTmpGetNum is 1.
                        intTmpGetNum = Convert.ToInt32(arrRubric[i].Trim()) - Convert.ToInt32(strReturnValue.Trim());
                        if (intTmpGetNum > 0)
                        {
                            // Only a positive gap is added. It goes to the single row that the
                            // subquery's TOP 1 ordered by GetNum returns, one with the smallest
                            // GetNum, so in the example the rule with 2 becomes 3.
                            objFun.ExecuteSql("update PaperRule set GetNum=GetNum+" + intTmpGetNum + " where PaperID=" + intPaperID + " and RubricType='" + strRubiceType + "' and ID=(select top 1 ID from PaperRule where PaperID=" + intPaperID + " and RubricType='" + strRubiceType + "' order by GetNum)");
                        }
                    }
                }
                #endregion

                #region 筛选组卷规则中的题，判断题库中是否有足够的题来满足组卷要求

                // Two base queries share the same WHERE: questions that are not deleted
                // (IsDel='N'), whose Flag matches the exam type and whose ISCheck is 'no'. The
                // count form is used for the checks and the ID form for the random draw.
                string strCount = "";
                string strRubricIDSql = "";
                // Apostrophes in the user code are doubled so that the value can sit inside the
                // single-quoted literals below.
                string strUserCode = myUserCode.Value.Trim().Replace("'", "''");
                // With IsRead "1", shared questions (IsShare 'A') are allowed together with the
                // user's own questions marked 'B'; any other IsRead value allows only questions
                // created by this user.
                if (strIsRead.Trim() == "1")
                {
                    strCount = "select count(*) as RubricCount from RubricInfo where IsDel='N' and Flag='" + strExamType + "' and ISCheck='no' and (IsShare='A' or (IsShare='B' and CreatNumberNO='" + strUserCode + "'))";
                    strRubricIDSql = "select ID from RubricInfo where IsDel='N' and Flag='" + strExamType + "' and ISCheck='no' and (IsShare='A' or (IsShare='B' and CreatNumberNO='" + strUserCode + "'))";
                }
                else
                {
                    strCount = "select count(*) as RubricCount from RubricInfo where IsDel='N' and Flag='" + strExamType + "' and ISCheck='no' and (CreatNumberNO='" + strUserCode + "')";
                    strRubricIDSql = "select ID from RubricInfo where IsDel='N' and Flag='" + strExamType + "' and ISCheck='no' and (CreatNumberNO='" + strUserCode + "')";
                }

                for (int i = 0; i < arrRubric.Length; i++)
                {
                    switch (i)
                    {
                        case 0:									//单选题
                            strRubiceType = "A";
                            break;
                        case 1:									//多选题
                            strRubiceType = "B";
                            break;
                        case 2:									//判断题
                            strRubiceType = "C";
                            break;
                        case 3:									//填空题
                            strRubiceType = "D";
                            break;
                        case 4:									//简答题
                            strRubiceType = "E";
                            break;
                        case 5:									//作文题
                            strRubiceType = "F";
                            break;
                        case 6:									//论述题
                            strRubiceType = "G";
                            break;
                        case 7:									//分析题
                            strRubiceType = "H";
                            break;
                        case 8:									//操作题
                            strRubiceType = "I";
                            break;
                    }
                    // Each type with a non-zero count is checked against the bank; the first type
                    // with a failing rule stops the step, and the alert shows the rule name that
                    // was returned.
                    if (arrRubric[i].Trim() != "" && arrRubric[i].Trim() != "0")
                    {
                        string strCountTmp=strCount+" and RubricType='"+strRubiceType+"'";
                        string strReturnRubricType = BRubricCountRuleCount(strCountTmp, strRubiceType);
                        if (strReturnRubricType != "0")
                        {
                            Response.Write("<script>alert('〖" + strReturnRubricType + "〗题库中的题数暂不能满足部分规则条件,请重新定义规则条件！')</script>");
                            return;
                        }
                    }
                }
                #endregion

                //获取组卷随机ID组
                if (AddRuleData(intPaperID, strRubricIDSql) == 0)
                {
                    Response.Redirect("AddJoinMan.aspx?IsRead=" + strIsRead + "&RuleCust=" + RBLCustName.SelectedItem.Value + "&ID=" + intPaperID + "&ExamName=" + Server.UrlEncode(strExamName) + "&ExamType=" + strExamType + "");
                }
                else
                {
                    // On failure, the paper's rules, its PaperInfo row and its SysTip rows are
                    // deleted in one batch. The user then gets an alert and, after 500 ms, is sent
                    // back to RndAddPaper.aspx with ID=0.
                    string strSql = "delete from PaperRule where PaperID=" + intPaperID + ";Delete from PaperInfo where ID=" + intPaperID + ";delete from SysTip where FormTable='PaperInfo' and FormID=" + intPaperID + "";
                    objFun.ExecuteSql(strSql);
                    Response.Write("<script>alert('新建随机组卷信息失败！')</script>");
                    this.Page.Response.Write("<script>setTimeout(function(){window.location='RndAddPaper.aspx?ID=0'},500)</script>");
                }
            }
        }
        /// <summary>
        /// 添加每种题型的规则信息
        /// </summary>
        /// <param name="intPaperID"></param>
        /// <param name="strGetRubricIDSql"></param>
        /// <returns></returns>
        private int AddRuleData(int intPaperID,string strGetRubricIDSql)
        {
            //题型数据
            string strRubricIDListA = "";
            string strRubricIDListB = "";
            string strRubricIDListC = "";
            string strRubricIDListD = "";
            string strRubricIDListE = "";
            string strRubricIDListF = "";
            string strRubricIDListG = "";
            string strRubricIDListH = "";
            string strRubricIDListI = "";
            //随机

            System.Random objRndom = new Random();
            // Never changed; the pick loops below end only through their break.
            bool blComeOn = true;
            int ck = 1;
            string strExcuteSql = "";
            int intGetNum = 0;
            string strRubric = this.ViewState["strRubric"].ToString();
            //生成题型数据
            string[] arrRubric = strRubric.Split('#');
            string strGetSql = "";
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            // The adapter uses its own connection because objConnTmp stays busy with the open rule
            // reader while each rule's candidates are fetched.
            SqlConnection objConn = new SqlConnection(strConn);
            DataSet objSet = new DataSet();
            if (Convert.ToInt32(arrRubric[0]) > 0)		//单选题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='A'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    // Puts back the ASCII apostrophes that the add handler stored as curly quotes,
                    // so that the condition can run as SQL.
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    // The rule's condition is wrapped in parentheses so that its internal ORs stay
                    // inside the AND with the base filter.
                    strGetSql = strGetRubricIDSql + "  and (" + strExcuteSql + ")";

                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "AExamData");
                    int intC1 = objSet.Tables["AExamData"].Rows.Count;
                    int intFreeA = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        // intFreeA counts candidates not yet taken by an earlier rule of this
                        // type. Searching for "#id#" inside "#"+list keeps ID 2 from matching
                        // inside "12#".
                        if (("#" + strRubricIDListA).IndexOf("#" + objSet.Tables["AExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeA++;
                    }
                    while (blComeOn)
                    {
                        // The loop ends once the rule's quota is met, or when every candidate is
                        // already taken; in that case the rule simply gets fewer IDs, with no
                        // error.
                        if (intGetNum == 0 || intFreeA == 0) break;
                        // intC1 is above 0 whenever intFreeA is, so Next always has a valid range
                        // here. A pick that is already taken retries without changing the
                        // counters.
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["AExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListA).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListA = strRubricIDListA + strExamIDTmp;
                            intGetNum--;
                            intFreeA--;
                        }
                    }
                    objAdpter.Dispose();
                    // Clearing the tables makes the next rule's Fill start a fresh "AExamData"
                    // table instead of adding rows to this one, which would skew both the row
                    // count and the random index.
                    objSet.Tables.Clear();
                }
                // Closing the reader also closes objConnTmp, because the reader was opened with
                // CommandBehavior.CloseConnection.
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type B, with its own list, so an ID picked under A does not block it
            // here; repeats are prevented only within one type.
            if (Convert.ToInt32(arrRubric[1]) > 0)		//多选题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='B'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "BExamData");
                    int intC1 = objSet.Tables["BExamData"].Rows.Count;
                    int intFreeB = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListB).IndexOf("#" + objSet.Tables["BExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeB++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeB == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["BExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListB).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListB = strRubricIDListB + strExamIDTmp;
                            intGetNum--;
                            intFreeB--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type C.
            if (Convert.ToInt32(arrRubric[2]) > 0)		//判断题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='C'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "CExamData");
                    int intC1 = objSet.Tables["CExamData"].Rows.Count;
                    int intFreeC = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListC).IndexOf("#" + objSet.Tables["CExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeC++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeC == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["CExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListC).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListC = strRubricIDListC + strExamIDTmp;
                            intGetNum--;
                            intFreeC--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type D.
            if (Convert.ToInt32(arrRubric[3]) > 0)		//填空题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='D'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "DExamData");
                    int intC1 = objSet.Tables["DExamData"].Rows.Count;
                    int intFreeD = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListD).IndexOf("#" + objSet.Tables["DExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeD++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeD == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["DExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListD).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListD = strRubricIDListD + strExamIDTmp;
                            intGetNum--;
                            intFreeD--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type E.
            if (Convert.ToInt32(arrRubric[4]) > 0)		//简答题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='E'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "EExamData");
                    int intC1 = objSet.Tables["EExamData"].Rows.Count;
                    int intFreeE = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListE).IndexOf("#" + objSet.Tables["EExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeE++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeE == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["EExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListE).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListE = strRubricIDListE + strExamIDTmp;
                            intGetNum--;
                            intFreeE--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type F.
            if (Convert.ToInt32(arrRubric[5]) > 0)		//作文题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='F'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "FExamData");
                    int intC1 = objSet.Tables["FExamData"].Rows.Count;
                    int intFreeF = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListF).IndexOf("#" + objSet.Tables["FExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeF++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeF == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["FExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListF).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListF = strRubricIDListF + strExamIDTmp;
                            intGetNum--;
                            intFreeF--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type G.
            if (Convert.ToInt32(arrRubric[6]) > 0)		//论述题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='G'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "GExamData");
                    int intC1 = objSet.Tables["GExamData"].Rows.Count;
                    int intFreeG = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListG).IndexOf("#" + objSet.Tables["GExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeG++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeG == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["GExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListG).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListG = strRubricIDListG + strExamIDTmp;
                            intGetNum--;
                            intFreeG--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type H.
            if (Convert.ToInt32(arrRubric[7]) > 0)		//分析题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='H'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "HExamData");
                    int intC1 = objSet.Tables["HExamData"].Rows.Count;
                    int intFreeH = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListH).IndexOf("#" + objSet.Tables["HExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeH++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeH == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["HExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListH).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListH = strRubricIDListH + strExamIDTmp;
                            intGetNum--;
                            intFreeH--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            // Same draw for type I.
            if (Convert.ToInt32(arrRubric[8]) > 0)		//操作题
            {
                #region 筛选生成题库类型
                SqlConnection objConnTmp = new SqlConnection(strConn);
                objConnTmp.Open();
                SqlCommand objCommTmp = new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='I'", objConnTmp);
                SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
                SqlDataAdapter objAdpter = null;
                while (objDReader.Read())
                {
                    strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                    intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                    strGetSql = strGetRubricIDSql + " and (" + strExcuteSql + ")";
                    objAdpter = new SqlDataAdapter(strGetSql, objConn);
                    objAdpter.Fill(objSet, "IExamData");
                    int intC1 = objSet.Tables["IExamData"].Rows.Count;
                    int intFreeI = 0;
                    for (int r = 0; r < intC1; r++)
                    {
                        if (("#" + strRubricIDListI).IndexOf("#" + objSet.Tables["IExamData"].Rows[r]["ID"].ToString() + "#", 0) == -1) intFreeI++;
                    }
                    while (blComeOn)
                    {
                        if (intGetNum == 0 || intFreeI == 0) break;
                        int intRnd = objRndom.Next(intC1);
                        string strExamIDTmp = objSet.Tables["IExamData"].Rows[intRnd]["ID"].ToString() + "#";
                        int jk = ("#" + strRubricIDListI).IndexOf("#" + strExamIDTmp, 0);
                        if (jk != -1) continue;
                        else
                        {
                            strRubricIDListI = strRubricIDListI + strExamIDTmp;
                            intGetNum--;
                            intFreeI--;
                        }
                    }
                    objAdpter.Dispose();
                    objSet.Tables.Clear();
                }
                objDReader.Close();
                objCommTmp.Dispose();
                objConnTmp.Close();
                objConnTmp.Dispose();
                #endregion
            }
            objSet.Clear();
            objSet.Dispose();
            objConn.Close();
            objConn.Dispose();

            // RubricJ is the tenth RubricDist segment saved by LoadRuleParm. The value "0" becomes
            // an empty string; otherwise underscores become '#' and a final '#' is added, so "3_8"
            // becomes "3#8#".
            string strRubricRecves = this.ViewState["RubricJ"].ToString().Trim();
            if (strRubricRecves != "0")
                strRubricRecves = strRubricRecves.Trim().Replace("_", "#") + "#";
            else
                strRubricRecves = "";

            try
            {
                strExcuteSql = "delete from PaperDataTmp where PaperID=" + intPaperID + ";Insert into PaperDataTmp(PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ)";
                strExcuteSql = strExcuteSql + " values(" + intPaperID + ",'" + strRubricIDListA + "','" + strRubricIDListB + "','" + strRubricIDListC + "','" + strRubricIDListD + "','" + strRubricIDListE + "','" + strRubricIDListF + "','" + strRubricIDListG + "','" + strRubricIDListH + "','" + strRubricIDListI+"','" + strRubricRecves + "')";
                objFun.ExecuteSql(strExcuteSql);
                // Only this final write is inside the try; an exception from the earlier queries
                // in this method goes up to the click handler rather than turning into a return
                // value of 1.
                ck = 0;
            }
            catch
            {
                ck = 1;
            }
            return ck;
        }
        /// <summary>
        /// Checks each rule of one type on its own against the whole pool and returns the name of a
        /// rule whose GetNum is larger than its matching count, or "0" when all fit. If several
        /// rules fail, the last one read is returned. Overlap between rules is not counted here;
        /// the draw tracks it with its free-candidate counts.
        /// </summary>
        private string BRubricCountRuleCount(string strTmpSql, string strRubricType)
        {
            string strExcuteSql = "";
            int intGetNum = 0;
            string intReturnValue = "";

            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConnTmp = new SqlConnection(strConn);
            objConnTmp.Open();
            SqlCommand objCommTmp = new SqlCommand("select RuleName,RuleValue,GetNum from PaperRule where PaperID=" + intPaperID + " and RubricType='" + strRubricType + "'", objConnTmp);
            SqlDataReader objDReader = objCommTmp.ExecuteReader(CommandBehavior.CloseConnection);
            while (objDReader.Read())
            {
                // The rule condition is un-curled and ANDed with the caller's count query, which
                // already holds the base filter and the type.
                strExcuteSql = objDReader["RuleValue"].ToString().Trim().Replace('‘', '\'').Replace("’", "'");
                intGetNum = Convert.ToInt32(objDReader["GetNum"].ToString().Trim());
                // The count comes back as text from the RubricCount column and is converted to an
                // integer before comparing. Example: GetNum 5 against 3 matching questions records
                // this rule's name.
                if (intGetNum > Convert.ToInt32(objFun.GetValues(strTmpSql + " and (" + strExcuteSql + ")", "RubricCount")))
                    intReturnValue = objDReader["RuleName"].ToString().Trim();
            }
            objDReader.Close();
            objCommTmp.Dispose();
            objConnTmp.Close();
            objConnTmp.Dispose();
            if (intReturnValue.Trim() == "")
                intReturnValue = "0";
            return intReturnValue;
        }
        /// <summary>
        /// 删除规则信息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The rule key is read from the text of cell 2, so the grid's columns must keep the ID
            // there; after deleting, the list is rebound.
            string strID = e.Item.Cells[2].Text.Trim();
            objFun.ExecuteSql("Delete from PaperRule  where ID='" + strID + "'");
            LoadRuleList();
        }
        /// <summary>
        /// 行事件处理
        /// </summary>
        private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows carry the delete link; header, footer and other row types are
            // skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // When the confirm dialog is cancelled, the inline handler returns false and no
                // delete postback happens.
                LinkButton objLbtnDel = (LinkButton)e.Item.Cells[1].FindControl("LBDel");
                ((WebControl)objLbtnDel).Attributes.Add("onclick", "javascript:{if(confirm('确定要删除吗？')==false) return false;}"); 
            }
        }
        /// <summary>
        /// Rebinds the knowledge-point list for the chosen subject. Choosing the placeholder leaves
        /// the list as it was.
        /// </summary>
        private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            #region 为了得到知识点信息
           
            if (DDLSubject.SelectedItem.Value != "")
            {
                string strLoreNameTmp = this.ViewState["LoreNameTmp"].ToString();
                // Turns the paper's LoreDist into a quoted IN list; for example, "L1#L2" becomes
                // "'L1','L2'", so only the paper's own knowledge points under that subject come
                // back.
                strLoreNameTmp = "'" + strLoreNameTmp.Replace("#", "','") + "'";

                DDLLoreName.Items.Clear();
                // Knowledge points are SysParmInfo rows with ParmMemo 'LoreInfo' whose ParmValue
                // holds the subject ID; after this binding each item's value is the row ID rather
                // than the name.
                string strSqlTmp = "select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue='" + DDLSubject.SelectedItem.Value + "' and ParmName in(" + strLoreNameTmp + ") order by ID desc";
                string strConn = ConfigurationSettings.AppSettings["strConn"];
                SqlConnection objConn = new SqlConnection(strConn);
                SqlDataAdapter objCommTmp = new SqlDataAdapter(strSqlTmp, objConn);
                DataSet objSet = new DataSet();
                objCommTmp.Fill(objSet, "LoreInfo");
                DDLLoreName.DataTextField = "ParmName";
                DDLLoreName.DataValueField = "ID";
                DDLLoreName.DataSource = objSet.Tables["LoreInfo"].DefaultView;
                DDLLoreName.DataBind();
                objCommTmp.Dispose();
                objSet.Dispose();
                objConn.Dispose();

                // The placeholder is restored at index 0 because the Items.Clear above removed it.
                ListItem trListItemlTmp = new ListItem("请选择知识点", "");
                DDLLoreName.Items.Insert(0, trListItemlTmp);
            }

            #endregion
        }
	}
}
