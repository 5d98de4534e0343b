/*
 * Shows the results of one poll, picked by the integer ID query value: each poll item is listed
 * with its vote total, and each of its options with its own count and share of that total.
 * Page_Load reads and URL-decodes the login cookies and sends a visitor without a user-code cookie
 * back to Index.htm. On the first load it binds the items grid and fills the voter list. Binding
 * DataGridA raises DataGridA_ItemDataBound once per row, which counts the item's votes and calls
 * ReturnCount for each option. Every query uses the shared strID.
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
namespace RalvoRa.OnLineInter
{
    public class LookResult : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label labQuest;
        protected System.Web.UI.WebControls.Label labImg;
        protected System.Web.UI.WebControls.Label labTitleInfo;
        protected System.Web.UI.WebControls.DataGrid DataGridA;
        protected System.Web.UI.WebControls.Label labDCUser;
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        PublicFun objFun = new PublicFun();
        /// <summary>
        /// Poll ID as text. Page_Load sets it before any query, and each SQL statement splices it
        /// in as a bare number.
        /// </summary>
        private string strID = "0";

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

            // Convert.ToInt32 turns a missing ID into 0 and throws on non-numeric text, so only
            // integer digits reach CheckString.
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
                // The script sends the top window to Index.htm, and Response.End stops the page so
                // nothing further runs for a visitor who isn't logged in.
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Grid and voter list are filled only on the first request; a postback reloads
                // neither.
                if (!IsPostBack)
                {
                    LoadItemList();
                    LoadDCInfo();
                }
            }
        }
        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null is returned unchanged.
        /// </summary>
        private string SqlText(string strValue)
        {
            if (strValue == null)
                return strValue;
            return strValue.Replace("'", "''");
        }
        /// <summary>
        /// Shows the distinct voter names only to a poll manager (ManagPoll "Y") or the poll's
        /// creator, and only when the poll's IsAnyUser flag is "N". Otherwise labDCUser keeps what
        /// the markup gave it. The creator test compares CreatUser with the user-name cookie, not
        /// the user code.
        /// </summary>
        private void LoadDCInfo()
        {
            string strManag = objFun.GetValues("select ManagPoll from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'", "ManagPoll");
            //投票管理员或创建者
            string strCJUser = objFun.GetValues("select CreatUser from OnlineDC where CreatUser='" + SqlText(myUserName.Value) + "' and  ID=" + strID, "CreatUser");
            string strIsAnyUser = objFun.GetValues("select IsAnyUser from OnlineDC where ID=" + strID, "IsAnyUser");

            if (strManag == "Y" || strCJUser != "")
            {
                if (strIsAnyUser =="N")
                    labDCUser.Text = "<font color=blue>投票人员:</font>" + Server.HtmlEncode(objFun.GetValues("select DISTINCT ChooseUserName from DCUser where DCID=" + strID));
            }
        }
        /// <summary>
        /// Loads every DCItem row of the poll into DataGridA; Fill opens and closes the connection
        /// itself. Binding then raises DataGridA_ItemDataBound for each row.
        /// </summary>
        private void LoadItemList()
        {
            DataGridA.Visible = true;
            string strSql = "select * from DCItem where DCID=" + strID;
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            SqlConnection conn = new SqlConnection(strConn);
            SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
            DataSet ds = new DataSet();
            da.Fill(ds, "OnlineQuest");
            DataGridA.DataSource = ds.Tables["OnlineQuest"].DefaultView;
            DataGridA.DataBind();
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
            this.DataGridA.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridA_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void DataGridA_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and other row types carry no item labels, so only data rows are
            // filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                System.Web.UI.WebControls.Label labItemInfo;
                System.Web.UI.WebControls.Label labItemTitle;
                System.Web.UI.WebControls.Label labIsSing;
                System.Web.UI.WebControls.Label labItemCount;
                System.Web.UI.WebControls.Label labID;
                labItemInfo = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labItemInfo");
                labItemTitle = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labItemTitle");
                labIsSing = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labIsSing");
                labItemCount = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labItemCount");

                labID = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labID");

                // Counts the DCUser rows for this item. That count is shown in the title and
                // passed to ReturnCount as the denominator of every option's share.
                string strCountNum = objFun.GetValues("select count(*) as DCCount from DCUser where DCID=" + strID + " and ItemID=" + labID.Text, "DCCount");

                if (strCountNum.Trim() == "")
                    strCountNum = "0";

                labItemTitle.Text = labItemTitle.Text + "&nbsp;&nbsp;<font color=blue><B>(共:" + strCountNum + "票)</B></font><br>";

                string strLabItem = labItemInfo.Text.Trim();
                string[] strItem;
                // Options are stored as one '#'-separated string, and an option's position in it
                // is the value compared with ChooseValue. Empty segments are skipped but still use
                // up an index: "A##B" gives A as 0 and B as 2.
                strItem = strLabItem.Split('#');

                for (int i = 0; i < strItem.Length; i++)
                {
                    if (strItem[i].Trim() != "")
                    {
                        labItemCount.Text = labItemCount.Text + "·" + strItem[i] + "&nbsp;&nbsp;<font color=red>(" + ReturnCount(strCountNum, labID.Text.Trim(), i.ToString(), labIsSing.Text) + ")</font><br>";
                    }
                }
            }

        }
        /// <summary>
        /// Builds the "共:n票 占p" text for one option. n counts this item's DCUser rows whose stored
        /// choice matches strValueID, and p is n divided by the item total.
        /// </summary>
        private string ReturnCount(string strCountNum, string strItemID, string strValueID, string strIsSing)
        {
            #region 返回统计百分比
            string strChooseCount = "";
            string strResult = "";

            // With flag "N" the stored choice must equal the index exactly.
            if (strIsSing == "N")//单选
            {
                strChooseCount = objFun.GetValues("select count(*) as DCCount from DCUser where DCID=" + strID + " and ItemID=" + strItemID + " and ChooseValue='" + strValueID + "'", "DCCount");

                if (strChooseCount.Trim() == "")
                    strChooseCount = "0";
            }
            else//多选
            {
                // Otherwise the stored choice is a '#'-joined list. The leading '#' lets the
                // pattern require '#' on both sides: stored "0#12#" becomes "#0#12#", which
                // matches index 12 but neither 1 nor 2.
                strChooseCount = objFun.GetValues("select count(*) as DCCount from DCUser where DCID=" + strID + " and ItemID=" + strItemID + " and '#'+ChooseValue like'%#" + strValueID + "#%'", "DCCount");

                if (strChooseCount.Trim() == "")
                    strChooseCount = "0";
            }

            double dbpercent = 0;
            // A zero total leaves the share at 0 instead of dividing by zero. The "0.00%" format
            // scales by 100, so 3 of 8 votes shows 37.50%.
            if (Convert.ToDouble(strCountNum) != 0)
                dbpercent = Convert.ToDouble(strChooseCount) / Convert.ToDouble(strCountNum);

            strResult = "共:" + strChooseCount + "票 占" + dbpercent.ToString("0.00%");

            return strResult;
            #endregion
        }
    }
}
