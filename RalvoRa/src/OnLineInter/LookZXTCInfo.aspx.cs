/*
 * Shows one recommendation vote, picked by the integer ID query value: a bar chart of each
 * candidate's total, and a form to vote or abstain for an eligible user before the end time.
 * Eligibility rests on comma-separated user-code lists in the ZXTCInfo row. The user must be
 * absent from RecordUser (voted) and LostUser (abstained), and present in AllowUserCode unless
 * that column holds a fixed marker text admitting everyone. A vote either checks existing ZXTCItem
 * rows (IsChoosed "Y") or submits free-text names that are counted or inserted. Both paths append
 * the user to RecordUser and raise SumNum in one SQL batch, after which ShowChar and LoadZXTCItem
 * rebuild the chart and form.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using Code21cnChart;
namespace RalvoRa.OnLineInter
{
    public class LookZXTCInfo : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label labImg;
        protected System.Web.UI.WebControls.ImageButton ImgButAdd;
        protected System.Web.UI.WebControls.Label labEditPollTip;
        protected System.Web.UI.WebControls.CheckBoxList CBLItem;
        protected System.Web.UI.WebControls.Label labZXTC;
        /// <summary>
        /// LoadZXTCItem's free-input branch sets this to "C" or "B" from the IsDept column. It is
        /// protected, so the page markup can read it.
        /// </summary>
        protected string strFlag = "B";
        protected System.Web.UI.HtmlControls.HtmlTableRow ChooseItem;
        protected System.Web.UI.HtmlControls.HtmlTableRow InputItem;
        protected System.Web.UI.WebControls.ImageButton ImgButLost;
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        PublicFun objFun = new PublicFun();
        /// <summary>
        /// Recreated on each logged-in load before ShowChar uses it.
        /// </summary>
        private static Code21cnChart.Chart myImg;
        private string strID = "0";
        /// <summary>
        /// Hold the free-input form values while a vote is processed; both are cleared after a
        /// successful vote.
        /// </summary>
        protected string strItemName = "";
        protected string strItemCode = "";
        
            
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

            // Convert.ToInt32 turns a missing ID into 0 and throws on non-numeric text, so strID
            // holds integer digits before CheckString sees it.
            strID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

            if (myUserCode != null)
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
            if (myUserName != null)
                myUserName.Value = Server.UrlDecode(myUserName.Value);
            if (myDeptID != null)
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
            if (myUserSex != null)
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
            if (myUserStyle != null)
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

            //判断是否已经登录
            if (myUserCode == null || myUserCode.Value == "")
            {
                // Sends the top window to Index.htm; Response.End stops the rest of the page for a
                // visitor without a user code.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Created before the postback test because ShowChar also runs from both click
                // handlers.
                myImg = new Code21cnChart.Chart();
 
                if (!IsPostBack)
                {
                    // Both rows start hidden. LoadZXTCItem shows at most one of them, and only for
                    // an eligible user.
                    ChooseItem.Visible = false;
                    InputItem.Visible = false;

                    labEditPollTip.Text = objFun.GetValues("select TitleInfo from ZXTCInfo where ID=" + strID, "TitleInfo");

                    ShowChar();

                    // Wrapping each list in commas turns LIKE into a whole-entry test. RecordUser
                    // "u1,u12," becomes ",u1,u12,,", which contains ",u12," but not ",u2,". A
                    // non-empty ID means all three conditions hold.
                    if (objFun.GetValues("select ID from ZXTCInfo where ID=" + strID + " and (','+RecordUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' and (','+LostUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' and ((','+AllowUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%' or AllowUserCode like '%所有人员%')", "ID") != "")
                        LoadZXTCItem();

                    //增加对话框
                    ImgButAdd.Attributes.Add("onclick", "javascript:{if(confirm('确定要进行投票吗？')==false) return false;}");
                    // Each confirm dialog cancels the postback when the user declines.
                    ImgButLost.Attributes.Add("onclick", "javascript:{if(confirm('确定要弃权吗？')==false) return false;}");

                    // This decision rests on the two rows alone and overrides the label and button
                    // visibility that LoadZXTCItem set.
                    if (!ChooseItem.Visible && !InputItem.Visible)
                    {
                        labZXTC.Visible = false;
                        ImgButAdd.Visible = false;
                        ImgButLost.Visible = false;
                    }
                    else
                    {
                        labZXTC.Text = "<hr color='#808080' SIZE='1'><br>在线推荐信息投票";
                        ImgButAdd.Visible = true;
                        ImgButLost.Visible = true;
                    }

                    // Past EndTime the buttons are hidden whatever was decided above. An EndTime
                    // that Convert.ToDateTime can't parse throws here.
                    string strEndTime = objFun.GetValues("select EndTime from ZXTCInfo where ID=" + strID + "");

                    DateTime dt = Convert.ToDateTime(strEndTime);

                    if (DateTime.Now > dt)
                    {
                        ImgButAdd.Visible = false;
                        ImgButLost.Visible = false;
                    }

                }
            }
        }
        private string SqlText(string strValue)
        {
            if (strValue == null)
                return strValue;
            return strValue.Replace("'", "''");
        }
        /// <summary>
        /// Builds two parallel comma lists, names and totals, from the vote's ZXTCItem rows and
        /// renders them as a chart into labImg. With no rows it returns early, and labImg keeps its
        /// previous text.
        /// </summary>
        private void ShowChar()
        {
            string strXLabel = "";
            string strYLable = "";

            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            conn.Open();
            SqlCommand sql = new SqlCommand("select ItemName,SumNum from ZXTCItem where UPID=" + strID, conn);
            // SequentialAccess requires columns to be read in select order, and the loop keeps
            // that order: ItemName, then SumNum.
            SqlDataReader reader = sql.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                strXLabel = strXLabel + reader["ItemName"].ToString() + ",";
                strYLable = strYLable + reader["SumNum"].ToString() + ",";
            }
            reader.Close();
            conn.Close();
            conn.Dispose();

            // Drops the trailing comma from both lists: rows A=3 and B=5 give "A,B" and "3,5".
            if (strYLable.Length > 0)
            {
                strYLable = strYLable.Substring(0, strYLable.Length - 1);
                strXLabel = strXLabel.Substring(0, strXLabel.Length - 1);
            }
            else
            {
                return;
            }

            #region 图形处理
            labImg.Text = myImg.ChartA(strXLabel, strYLable, 0, 70, 10, 10, 700, 250, "A", "总数", "选项");
            // Removes two fixed text fragments from the generated chart markup.
            labImg.Text = labImg.Text.Replace("版权所有：", "");
            labImg.Text = labImg.Text.Replace("代码21世纪</a>(林远制作)", "");

            #endregion
        }
        /// <summary>
        /// Sets up the voting form in one of two modes read from IsChoosed. Mode "Y" binds a
        /// checkbox list of existing items. Any other value shows the free-input row, but only
        /// while the user is not yet in RecordUser.
        /// </summary>
        private void LoadZXTCItem()
        {
            string strConn;
            SqlConnection conn;
            SqlDataAdapter da;
            DataSet ds;
            if (objFun.GetValues("select IsChoosed from ZXTCInfo where ID=" + strID, "IsChoosed") == "Y")
            {
                ChooseItem.Visible = true;
                InputItem.Visible = false;
                strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                conn = new SqlConnection(strConn);
                // The join repeats the RecordUser and LostUser tests, also accepting empty or null
                // lists. Once this user votes or abstains, the list binds empty.
                da = new SqlDataAdapter("select a.ID,a.ItemName from ZXTCItem a,ZXTCInfo b where b.ID=a.UPID and (((','+b.LostUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' or b.LostUser='' or b.LostUser is null) and ((','+b.RecordUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' or b.RecordUser='' or b.RecordUser is null)) and a.UPID=" + strID, conn);
                ds = new DataSet();
                da.Fill(ds, "QuestItem");
                CBLItem.DataValueField = "ID";
                CBLItem.DataTextField = "ItemName";
                CBLItem.DataSource = ds.Tables["QuestItem"].DefaultView;
                CBLItem.DataBind();

                da.Dispose();
                ds.Dispose();
                conn.Dispose();
                // Buttons appear only when there is more than one item to choose from.
                if (CBLItem.Items.Count > 1)
                {
                    labZXTC.Text = "<hr color='#808080' SIZE='1'><br>在线推荐信息投票";
                    ImgButAdd.Visible = true;
                    ImgButLost.Visible = true;
                }
                else
                {
                    labZXTC.Visible = false;
                    ImgButAdd.Visible = false;
                    ImgButLost.Visible = false;
                }
            }
            else
            {
                // The free-input mode tests only RecordUser. strFlag is "C" when IsDept is "Y" and
                // "B" otherwise.
                if (objFun.GetValues("select ID from ZXTCInfo where ID=" + strID + " and ((','+RecordUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' or RecordUser='' or RecordUser is null)", "ID") != "")
                {
                    ChooseItem.Visible = false;
                    InputItem.Visible = true;
                    string strIsInput;
                    strIsInput = objFun.GetValues("select IsDept from ZXTCInfo where ID=" + strID, "IsDept");
                    if (strIsInput == "Y")
                        strFlag = "C";
                    else
                        strFlag = "B";
                }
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
            this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
            this.ImgButLost.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButLost_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Records the current user's vote. The end time and eligibility are checked again because
        /// Page_Load's first-load checks don't run on postback; failing either returns without a
        /// message.
        /// </summary>
        private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strInputIP;
            string strInputTime;
            string strRecordUser;
            string strSql;
            string strEndTimeCheck = objFun.GetValues("select EndTime from ZXTCInfo where ID=" + strID + "");
            if (DateTime.Now > Convert.ToDateTime(strEndTimeCheck))
                return;
            if (objFun.GetValues("select ID from ZXTCInfo where ID=" + strID + " and (','+RecordUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' and (','+LostUser+',') not like '%," + SqlText(myUserCode.Value) + ",%' and ((','+AllowUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%' or AllowUserCode like '%所有人员%')", "ID") == "")
                return;
            // The mode is read again from IsChoosed, not taken from which row is visible.
            if (objFun.GetValues("select IsChoosed from ZXTCInfo where ID=" + strID, "IsChoosed") == "Y")
            {
                if (CBLItem.SelectedIndex == -1)
                {
                    Response.Write("<script>alert('请选择投票信息！')</script>");
                    return;
                }
                // AllowNum caps the number of choices, and an empty value or 0 means no cap. With
                // AllowNum 2 and three boxes checked, the alert shows and nothing is written.
                string strCount = objFun.GetValues("select AllowNum from ZXTCInfo where ID=" + strID, "AllowNum");
                if (strCount.Trim() == "")
                    strCount = "0";
                int iSelectCount = 0;

                for (int k = 0; k < CBLItem.Items.Count; k++)
                {
                    if (CBLItem.Items[k].Selected == true)
                        iSelectCount++;
                }

                if (Convert.ToInt16(strCount) > 0 && iSelectCount > Convert.ToInt16(strCount))
                {
                    Response.Write("<script>alert('最多只允许同时选择" + strCount.Trim() + "个！')</script>");
                    return;
                }
                strInputIP = objFun.GetValues("select InputIP from ZXTCInfo where ID=" + strID, "InputIP");
                strInputTime = objFun.GetValues("select InputTime from ZXTCInfo where ID=" + strID, "InputTime");
                //检查IP
                string strUserIP;
                // The forwarded-for header is used when present, else the direct remote address.
                // The IP and the current time are appended to comma lists on the vote row.
                strUserIP = System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
                if (strUserIP == "" || strUserIP == null)
                    strUserIP = System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);

                strInputIP = strInputIP + strUserIP + ",";
                strInputTime = strInputTime + System.DateTime.Now.ToString() + ",";

                // Starts a batch that marks the user as voted by appending their code to
                // RecordUser. Item updates are appended after ';', and the whole batch runs in the
                // single ExecuteSql call.
                strSql = "update ZXTCInfo set InputIP='" + SqlText(strInputIP) + "',InputTime='" + SqlText(strInputTime) + "',RecordUser=RecordUser+'" + SqlText(myUserCode.Value) + ",' where ID=" + strID;

                for (int i = 0; i < CBLItem.Items.Count; i++)
                {
                    if (CBLItem.Items[i].Selected == true)
                    {
                        // Convert.ToInt32 keeps the spliced item ID numeric.
                        string strItemID = Convert.ToInt32(CBLItem.Items[i].Value).ToString();
                        //取记录人
                        strRecordUser = objFun.GetValues("select RecordUser from ZXTCItem where UPID=" + strID + " and ID=" + strItemID, "RecordUser");
                        // Items record voter names, while the vote row records user codes.
                        strRecordUser = strRecordUser + myUserName.Value + ",";

                        strSql = strSql + ";update ZXTCItem set SumNum=SumNum+1,RecordUser='" + SqlText(strRecordUser) + "' where UPID=" + strID + " and ID=" + strItemID;

                    }
                }

                objFun.ExecuteSql(strSql);
            }
            else
            {

                strInputIP = objFun.GetValues("select InputIP from ZXTCInfo where ID=" + strID, "InputIP");
                strInputTime = objFun.GetValues("select InputTime from ZXTCInfo where ID=" + strID, "InputTime");
                //检查IP
                string strUserIP;
                strUserIP = System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
                if (strUserIP == "" || strUserIP == null)
                    strUserIP = System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);
                strInputIP = strInputIP + strUserIP + ",";
                strInputTime = strInputTime + System.DateTime.Now.ToString() + ",";

                strSql = "update ZXTCInfo set InputIP='" + SqlText(strInputIP) + "',InputTime='" + SqlText(strInputTime) + "',RecordUser=RecordUser+'" + SqlText(myUserCode.Value) + ",' where ID=" + strID;


                string strCode;
                string strName;
                strCode = Request.Form["txtItemCode"].ToString();
                strName = Request.Form["txtItemName"].ToString();

                // Copied to the protected fields before validation, so after an early return they
                // still hold what was entered.
                strItemName = strName;
                strItemCode = strCode;

                // Only the code field is tested for emptiness; the names come from the name field.
                if (strItemCode == "")
                {
                    Response.Write("<script>alert('请选择推荐选项信息！')</script>");
                    return;
                }
                string[] arrRole;
                char[] splitChar ={ ',' };

                // Names are split on commas: "A, B" gives two entries, trimmed to "A" and "B" when
                // matched.
                arrRole = strItemName.Split(splitChar);

                //检查推荐数量

                string strCount = objFun.GetValues("select AllowNum from ZXTCInfo where ID=" + strID, "AllowNum");
                if (strCount.Trim() == "")
                    strCount = "0";
                // The cap counts every split entry, empty ones included: "A,B," gives three.
                if (Convert.ToInt16(strCount) > 0 && arrRole.Length>Convert.ToInt16(strCount))
                {
                    Response.Write("<script>alert('最多只允许同时选择" + strCount.Trim() + "个！')</script>");
                    return;
                }


                for (int i = 0; i < arrRole.Length; i++)
                {
                    //取记录人
                    strRecordUser = objFun.GetValues("select RecordUser from ZXTCItem where UPID=" + strID + "  and ItemName='" + SqlText(arrRole[i].Trim()) + "'", "RecordUser");
                    strRecordUser = strRecordUser + myUserName.Value + ",";

                    // A name already on this vote has its total raised; an unknown name is
                    // inserted with a total of 1.
                    if (objFun.GetValues("select ID from ZXTCItem where UPID=" + strID + " and ItemName='" + SqlText(arrRole[i].Trim()) + "'", "ID") != "")
                    {
                        strSql = strSql + ";update ZXTCItem set SumNum=SumNum+1,RecordUser='" + SqlText(strRecordUser) + "' where UPID=" + strID + " and ItemName='" + SqlText(arrRole[i].Trim()) + "'";
                    }
                    else
                    {
                        strSql = strSql + ";Insert into ZXTCItem(ItemName,UPID,SumNum,RecordUser) values('" + SqlText(arrRole[i].Trim()) + "','" + strID + "','1','" + SqlText(strRecordUser) + "')";
                    }
                }
                objFun.ExecuteSql(strSql);
                // The input row and buttons are hidden at once. The choice branch instead relies
                // on LoadZXTCItem binding an empty list.
                InputItem.Visible = false;
                labZXTC.Visible = false;

                ImgButAdd.Visible = false;

                ImgButLost.Visible = false;
            }
            // Redraws the chart with the new totals and rebuilds the form from the updated lists.
            ShowChar();
            LoadZXTCItem();
            Response.Write("<script>alert('投票操作成功！')</script>");

            // Cleared only on success; the early returns above leave the entered values in place.
            strItemName = "";
            strItemCode = "";

        }

        /// <summary>
        /// Abstains by appending the user code to LostUser, which the eligibility test and
        /// LoadZXTCItem's item query then exclude. The chart and form are rebuilt afterwards.
        /// </summary>
        private void ImgButLost_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            objFun.ExecuteSql("update ZXTCInfo set LostUser=LostUser+'" + SqlText(myUserCode.Value) + ",'where ID=" + strID);
            ShowChar();
            LoadZXTCItem();
            
            Response.Write("<script>alert('弃权操作成功！')</script>");
        }
    }
}
