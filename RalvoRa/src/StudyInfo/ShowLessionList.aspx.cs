/*
 * Lists lessons of one type, or of every type when the ID query value is 0, in a paged DataGrid.
 * It shows only lessons whose type grants browsing to the user named in the ExamUserCode cookie,
 * or to the fixed all-users entry. Page_Load reads and URL-decodes the login cookies and binds the
 * grid on first load. On postbacks the query button, the four pager links and the grid's own pager
 * each set CurrentPageIndex and then call LoadInfo to rebind. ItemDataBound turns each row's title
 * into a link and shortens long cells.
 */
namespace RalvoRa.StudyInfo
{
    public class ShowLessionList : System.Web.UI.Page
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = Request.Cookies["ExamDeptID"];
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = Request.Cookies["ExamUserSex"];
            // A missing or empty user-code cookie means no login, so a script sends the top frame
            // to Index.htm. Response.End stops the page so nothing below runs.
            if ((myUserCode = Request.Cookies["ExamUserCode"]) == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Cookie values are stored URL-encoded, so each is decoded here before later code
                // uses it.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
                intTypeID = System.Convert.ToInt32(Request["ID"].ToString());
                // The grid is bound only on the first request. On postbacks the handlers below
                // rebind after changing the page index.
                if (!IsPostBack)
                {
                    LoadInfo();
                    // Pressing a key in the search box calls the client function SubmitKeyClick
                    // with the query button's id.
                    this.txtQuery.Attributes.Add("onkeydown", "SubmitKeyClick('ImgButQuery');");
                }
            }
        }

        /// <summary>
        /// Builds the SQL from the type filter and search box, fills a DataSet, binds the grid to
        /// it and updates the two paging labels. Every handler calls this after setting
        /// CurrentPageIndex, so the grid pages over the full result set.
        /// </summary>
        private void LoadInfo()
        {
            string str = "";
            // intTypeID 0 drops the type filter, so lessons of every lesson-type entry in TypeList
            // are listed.
            if (intTypeID == 0)
            {
                str = "select a.LessionCustFile,a.ID,a.LessionName,a.InputUnit,a.DoUser from LessionInfo a,TypeList b where a.LessionTypeID=b.ID and b.Flag='LessionType'";
            }
            else
            {
                str = "select a.LessionCustFile,a.ID,a.LessionName,a.InputUnit,a.DoUser from LessionInfo a,TypeList b where a.LessionTypeID=b.ID and b.Flag='LessionType' and b.ID=" + intTypeID;
            }
            // BrowUserCode holds codes wrapped in commas, so the user's code must appear between
            // two commas. For example ",U01,U02," matches U01 but not U0. A row that lists the
            // fixed all-users token matches every user.
            str = str + " and (b.BrowUserCode like '%,' + @UserCode + ',%' or b.BrowUserCode like'%,所有人员,%')";
            if (this.txtQuery.Text.Trim() != "")
            {
                str = str + " and " + this.DDLQuery.SelectedItem.Value + " like '%' + @QueryText + '%'";
            }
            // Rows are sorted by SortInfo; ties put the highest ID first.
            str = str + "  order by a.SortInfo,a.ID desc";
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection objSqlConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(str, objSqlConn);
            // The user code is passed as a parameter rather than spliced into the SQL text.
            // QueryText is added only when the search box has text, matching the clause added
            // above.
            myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserCode", myUserCode.Value));
            if (this.txtQuery.Text.Trim() != "")
            {
                myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@QueryText", this.txtQuery.Text.Trim()));
            }
            System.Data.DataSet ds = new System.Data.DataSet();
            myCommand.Fill(ds, "LessionInfo");
            this.DataGridInfo.DataSource = ds.Tables["LessionInfo"].DefaultView;
            this.DataGridInfo.DataBind();
            // The label shows the zero-based index plus one, so index 0 displays as page 1.
            this.labNowPage.Text = "当前第<font color='#0000C0'><B>" + System.Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
            // Rows.Count is the whole result, not just the rows on this page. PageCount comes from
            // the grid after DataBind.
            this.labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + ds.Tables["LessionInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
            myCommand.Dispose();
            ds.Dispose();
            objSqlConn.Dispose();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so Page_Load and the control handlers
            // are attached before the page raises Load and the postback events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
            this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
            this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
            this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
            this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
            this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
            this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// A new search starts from the first page. Otherwise an old index could exceed the new,
        /// smaller result.
        /// </summary>
        private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.DataGridInfo.CurrentPageIndex = 0;
            this.LoadInfo();
        }

        private void LBFirstPage_Click(object sender, System.EventArgs e)
        {
            this.DataGridInfo.CurrentPageIndex = 0;
            this.LoadInfo();
        }

        private void LBPrevPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Stepping back stops at index 0, so a click on the first page does nothing.
                if (this.DataGridInfo.CurrentPageIndex > 0)
                {
                    this.DataGridInfo.CurrentPageIndex = this.DataGridInfo.CurrentPageIndex - 1;
                    this.LoadInfo();
                }
            }
            catch
            {
                // If setting the index or rebinding throws, the grid falls back to the first page
                // and rebinds.
                this.DataGridInfo.CurrentPageIndex = 0;
                this.LoadInfo();
            }
        }

        private void LBNextPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // PageCount here is from the previous bind. On the last page, for example index 2
                // of 3, the click does nothing.
                if (this.DataGridInfo.CurrentPageIndex < (this.DataGridInfo.PageCount - 1))
                {
                    this.DataGridInfo.CurrentPageIndex = this.DataGridInfo.CurrentPageIndex + 1;
                    this.LoadInfo();
                }
            }
            catch
            {
                this.DataGridInfo.CurrentPageIndex = 0;
                this.LoadInfo();
            }
        }

        private void LBLastPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With no rows PageCount is 0, so this assigns -1. The grid rejects that, and the
                // catch below returns to page 0.
                this.DataGridInfo.CurrentPageIndex = this.DataGridInfo.PageCount - 1;
                this.LoadInfo();
            }
            catch
            {
                this.DataGridInfo.CurrentPageIndex = 0;
                this.LoadInfo();
            }
        }

        private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            try
            {
                // NewPageIndex comes from the grid's built-in pager. The grid still needs LoadInfo
                // to rebind before the new page shows.
                this.DataGridInfo.CurrentPageIndex = e.NewPageIndex;
                this.LoadInfo();
            }
            catch
            {
                this.DataGridInfo.CurrentPageIndex = 0;
                this.LoadInfo();
            }
        }

        private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for rows without data, such as the header. That branch stores the
            // colours that data rows restore on mouse-out.
            if (e.Item.ItemIndex != -1)
            {
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#ebf5fa'");

                // Even and odd rows read different grid attributes, singleValue and oldValue, to
                // restore their background.
                if (e.Item.ItemIndex % 2 == 0)
                {
                    e.Item.Attributes.Add("bgcolor", "#FFFFFF");
                    e.Item.Attributes.Add("onmouseout", "this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
                }
                else
                {
                    e.Item.Attributes.Add("bgcolor", "#FFFFFF");
                    e.Item.Attributes.Add("onmouseout", "this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
                }
            }
            else
            {
                DataGridInfo.Attributes.Add("oldValue", "#FFFFFF");
                DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");
            }
            // Only data rows are reformatted. Cell 0 holds the title label, cells 1 and 2 are
            // shortened, and cell 3 supplies the lesson ID for the link.
            if ((e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item) || (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem))
            {
                System.Web.UI.WebControls.Label labTitle = (System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labTitleInfo");
                string myTitle = labTitle.Text.Trim();
                // A title over 26 characters shows its first 26 plus an ellipsis, with the full
                // encoded title as the tooltip. For example, a 30-character title loses its last 4
                // characters.
                if (myTitle.Length > 26)
                {
                    // The link opens the lesson detail page in the mainFrame frame, passing the ID
                    // from cell 3.
                    labTitle.Text = "<a href='FrmShowLessionInfo.aspx?ID=" + e.Item.Cells[3].Text + "' target='mainFrame' title='" + Server.HtmlEncode(myTitle) + "'>" + Server.HtmlEncode(labTitle.Text.Substring(0, 26)) + "…</a>";
                }
                else
                {
                    labTitle.Text = "<a href='FrmShowLessionInfo.aspx?ID=" + e.Item.Cells[3].Text + "' target='mainFrame' title='" + Server.HtmlEncode(myTitle) + "'>" + Server.HtmlEncode(labTitle.Text) + "</a>";
                }
                // Cell 1 is cut at 10 characters, with the full text in the tooltip.
                if (e.Item.Cells[1].Text.Length > 10)
                    e.Item.Cells[1].Text = "<a title='" + Server.HtmlEncode(e.Item.Cells[1].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0, 10)) + "…</a>";
                // Cell 2 is cut at 8 characters, the same way.
                if (e.Item.Cells[2].Text.Length > 8)
                    e.Item.Cells[2].Text = "<a title='" + Server.HtmlEncode(e.Item.Cells[2].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0, 8)) + "…</a>";
            }
        }

        /// <summary>
        /// Set from the ID query value on each request; 0 means all lesson types.
        /// </summary>
        private int intTypeID = 0;
        /// <summary>
        /// The login cookies are read fresh on every request. Only myUserCode is used when
        /// querying.
        /// </summary>
        private System.Web.HttpCookie myUserCode = null;
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        private PublicFun objFun = new PublicFun();

        protected System.Web.UI.WebControls.DropDownList DDLQuery;
        protected System.Web.UI.WebControls.TextBox txtQuery;
        protected System.Web.UI.WebControls.ImageButton ImgButQuery;
        protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.Label labRescordCount;
        protected System.Web.UI.WebControls.Label labNowPage;
        protected System.Web.UI.WebControls.LinkButton LBFirstPage;
        protected System.Web.UI.WebControls.LinkButton LBPrevPage;
        protected System.Web.UI.WebControls.LinkButton LBNextPage;
        protected System.Web.UI.WebControls.LinkButton LBLastPage;

    }
}
