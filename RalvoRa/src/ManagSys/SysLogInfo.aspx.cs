/*
 * Shows the system log table in a paged grid and lets a user with the system-settings power search
 * it, select rows, delete the selected rows or empty the table. Each request reads the login
 * cookies and sends the top window to Index.htm when the user-code cookie is absent or empty.
 * Otherwise it looks up the ManagSysSet flag into strPower, and the handlers that change data
 * check that flag again. Every query, paging or delete action first sets
 * DataGridInfo.CurrentPageIndex and then calls LoadInfo, which rebuilds the SQL, refills the grid
 * and rewrites the record and page labels. When the style cookie is "Y", visible text passes
 * through objFun.ConvertGBBig and the header images switch to the BigImg set.
 */
namespace RalvoRa.ManagSys {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Configuration;

	/// <summary>
	/// 系统管理 系统管理==＞系统日志
	/// </summary>
	public class SysLogInfo : System.Web.UI.Page
	{
		//定义全局变量
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Filled from the request in Page_Load; the code, name, dept, sex and style values are
		/// URL-decoded there. A style value of "Y" selects the ConvertGBBig text path across the
		/// page.
		/// </summary>
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        private System.Web.HttpCookie myUserLevel = null;
		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.WebControls.Image ImgManagLogo;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.Image ImgSysLog;        
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.Image RubicTypeDim;
        /// <summary>
		/// 全局图片信息变量
		/// </summary>
        protected string strImgForm = "Default";
        protected System.Web.UI.WebControls.LinkButton LBDelAll;
		protected System.Web.UI.WebControls.Image ImgSetSys;
        /// <summary>
        /// Holds the ManagSysSet value for the current user; only a trimmed "Y" allows loading,
        /// deleting and clearing. It is reassigned on every request, postbacks included, so the
        /// event handlers see the value currently in the database.
        /// </summary>
        protected string strPower = "N";
        /// <summary>
        /// 页面加载底层方法
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Each field first gets a new cookie and is then replaced by the request's cookie, so
            // it ends up null when the browser did not send that cookie.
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

            // Only the user-code cookie is tested here; Response.End stops the request right after
            // the redirect script is written.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Decoding comes before the power lookup, so the query below uses the decoded user
                // code.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                // Single quotes are doubled before the code is placed inside the SQL string
                // literal; the returned column value is compared with "Y" later.
                strPower = objFun.GetValues("select ManagSysSet from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagSysSet");

                // Labels, images and confirm scripts are set only on the first request; postbacks
                // keep them through view state.
                if (!Page.IsPostBack)
                {
                    // When CheckInfo does not return "Yes", an alert is written and no captions,
                    // images or data are set up.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        if (myUserStyle.Value == "Y")
                        {
                            // The confirm script returns false when the user cancels, which stops
                            // the LinkButton's postback, so LBDel_Click does not run.
                            LBDel.Attributes.Add("onclick",
                                "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除所有选中信息吗") + "？')==false) return false;}");
                            LBDelAll.Attributes.Add("onclick",
                                "javascript:{if(confirm('" + objFun.ConvertGBBig("确定清除所有日志信息吗") + "？')==false) return false;}");

                            ImgManagTime.ImageUrl = "../image/BigImg/Head/SetNotTimeA.gif";
                            ImgManagIP.ImageUrl = "../image/BigImg/Head/SetNotIPA.gif";
                            ImgExamWarn.ImageUrl = "../image/BigImg/Head/ExamWarinInfoA.gif";
                            RubicTypeDim.ImageUrl = "../image/BigImg/Head/RubicTypeDimA.gif";
                            ImgSysLog.ImageUrl = "../image/BigImg/Head/SysLogB.gif";

                            // Placeholder text showing 0 records, 0 pages and page 1. LoadInfo
                            // overwrites it when the permission check below passes.
                            labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" +
                                objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" +
                                objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
                            labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><b>1</b></font>" + objFun.ConvertGBBig("页");
                            LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text);
                            LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text);
                            LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text);
                            LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text);
                            // Protected so the page markup can read it; it changes from "Default"
                            // only on this style path.
                            strImgForm = "BigImg";
                            // Columns are addressed by position 0 to 3, so reordering the grid's
                            // columns in the markup means updating these indexes.
                            DataGridInfo.Columns[0].HeaderText = objFun.ConvertGBBig("选中");
                            DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("日志描述");
                            DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("操作人员");
                            DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("操作时间");
                            LBSelect.Text = objFun.ConvertGBBig(LBSelect.Text);
                            LBDel.Text = objFun.ConvertGBBig(LBDel.Text);
                            for (int i = 0; i < DDLQuery.Items.Count; i++)
                            {
                                DDLQuery.Items[i].Text = objFun.ConvertGBBig(DDLQuery.Items[i].Text);
                            }
                        }
                        else
                        {
                            // The same confirm prompts as above, without text conversion; images
                            // and labels keep their markup values.
                            LBDelAll.Attributes.Add("onclick", "javascript:{if(confirm('确定清除所有日志信息吗？')==false) return false;}");
                            LBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
                        }
                        // The style setup runs before this check, so captions are converted even
                        // when loading is refused.
                        if (strPower.Trim() != "Y")
                        {
                            Response.Write("<script>alert('系统设置权限未开放！')</script>");
                        }
                        else
                        {
                            LoadInfo();
                        }
                    }
                }
            }
        }
		/// <summary>
		/// 加载日志信息
		/// </summary>
        private void LoadInfo()
        {
            // Builds the query from the search box and the column chosen in DDLQuery. It fills a
            // DataSet with every matching row and lets the DataGrid show the slice for
            // CurrentPageIndex, so callers set that index before calling.
            string strCmd = "";

            //生成Sql语句
            if (strPower.Trim() == "Y")
            {
                strCmd = "select * from SysLogInfo  ";
                if (txtQuery.Text.Trim() != "")
                {

                    // The column name is bracket-quoted with any "]" doubled, and the text goes
                    // through objFun.CheckString inside % wildcards for a contains match. For
                    // example, column Col with text ab gives: where [Col] like '%ab%'.
                    strCmd += " where [" + DDLQuery.SelectedItem.Value.Replace("]", "]]") + "] like '%" +
                            objFun.CheckString(txtQuery.Text.Trim()) + "%'";
                }
            }
            else
            {
                // Without the power, only rows with ID 0 are requested and an alert is written, in
                // converted or plain text by style.
                strCmd = "select * from SysLogInfo where ID=0";
                if (myUserStyle.Value == "Y")
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("系统配置权限未开放") + "！')</script>");
                else
                    Response.Write("<script>alert('系统配置权限未开放！')</script>");
            }
            // Appended after any where clause, so the highest IDs are listed first.
            strCmd += " order by ID desc";

            //日志列表(具体数据库连接)
            string ConnectionString = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlDataAdapter myCommand = new SqlDataAdapter(strCmd, conn);
            DataSet myDataset = new DataSet();
            // Fill opens and closes the connection itself when it is given a closed one, which is
            // why there is no explicit Open here.
            myCommand.Fill(myDataset, "SysLogInfo");
            // The full result is bound; the grid's PageCount, read below, is computed during this
            // DataBind.
            DataGridInfo.DataSource = myDataset.Tables["SysLogInfo"].DefaultView;
            DataGridInfo.DataBind();

            //根据语言不同显示提示信息
            if (myUserStyle.Value == "Y")
            {
                // Rows.Count is the total of matching rows, not the rows on this page. For
                // example, 45 rows with a page size of 20 would read 45 records and 3 pages.
                labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>"
                    + myDataset.Tables["SysLogInfo"].Rows.Count + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>"
                    + DataGridInfo.PageCount + "</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
                // CurrentPageIndex is zero-based, so one is added for display.
                labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>" +
                    objFun.ConvertGBBig("页");
            }
            else
            {
                labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
                labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + myDataset.Tables["SysLogInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"
                    + DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
            }
            myCommand.Dispose();
            myDataset.Dispose();
            conn.Dispose();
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
            this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
            this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
            this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
            this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
            this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
            this.LBDelAll.Click += new System.EventHandler(this.LBDelAll_Click);
            this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
            this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
            this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
            this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 根据参数进行查询操作
		/// </summary>
        private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Returns to the first page so that a smaller result does not leave the index beyond
            // the new page count.
            DataGridInfo.CurrentPageIndex = 0;
            LoadInfo();
        }
		/// <summary>
		/// 显示第1页事件
		/// </summary>
        private void LBFirstPage_Click(object sender, System.EventArgs e)
        {
            DataGridInfo.CurrentPageIndex = 0;
            LoadInfo();
        }

		/// <summary>
		/// 显示上一页事件
		/// </summary>
        private void LBPrevPage_Click(object sender, System.EventArgs e)
        {
            // At the first page nothing happens and the grid is not reloaded.
            if (DataGridInfo.CurrentPageIndex > 0)
            {
                DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
                LoadInfo();
            }
        }

		/// <summary>
		/// 显示下一页事件
		/// </summary>
        private void LBNextPage_Click(object sender, System.EventArgs e)
        {
            // For example, with PageCount 3 and index 2, the click does nothing.
            if (DataGridInfo.CurrentPageIndex < (DataGridInfo.PageCount - 1))
            {
                DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
                LoadInfo();
            }
        }
		/// <summary>
		/// 显示最后一页事件
		/// </summary>
        private void LBLastPage_Click(object sender, System.EventArgs e)
        {
            // PageCount here is the value from the last binding. Math.Max keeps the index at 0
            // when that count is 0, where PageCount - 1 would give -1.
            DataGridInfo.CurrentPageIndex = Math.Max(DataGridInfo.PageCount - 1, 0);
            LoadInfo();
        }

		/// <summary>
		/// 数据绑定处理页面底部记录页次事件
		/// </summary>
        private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Raised by the grid's built-in pager. The new index is stored and the data rebound,
            // because the grid does not reload its source on its own.
            DataGridInfo.CurrentPageIndex = e.NewPageIndex;
            LoadInfo();
        }
		/// <summary>
		/// 在绑定数据列表前触发
		/// </summary>
        private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for non-data items such as the header; there the grid gets the
            // oldValue and singleValue attributes that the row scripts read back on mouseout.
            if (e.Item.ItemIndex != -1)
            {
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#ebf5fa'");
                // Both branches set white, so even and odd rows differ only in which grid
                // attribute their mouseout restores.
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
        }
		/// <summary>
		/// 是否全部选中
		/// </summary>
        private void LBSelect_Click(object sender, System.EventArgs e)
        {
            // Both caption spellings are accepted because Page_Load may have run the caption
            // through ConvertGBBig.
            if (LBSelect.Text == "选中所有" || LBSelect.Text == "選中所有")
            {
                for (int i = 0; i < DataGridInfo.Items.Count; i++)
                {
                    // Each row must contain a control with ID CheckBoxSelect for this lookup and
                    // cast to give a usable checkbox.
                    CheckBox cb = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
                    // Only enabled boxes are ticked, while clearing below unticks every box.
                    if (cb.Enabled) cb.Checked = true;
                }
                if (myUserStyle.Value == "Y") LBSelect.Text = objFun.ConvertGBBig("取消所选");
                else LBSelect.Text = "取消所选";
            }
            else
            {
                for (int i = 0; i < DataGridInfo.Items.Count; i++)
                {
                    CheckBox cb = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
                    cb.Checked = false;
                }
                if (myUserStyle.Value == "Y") LBSelect.Text = objFun.ConvertGBBig("选中所有");
                else LBSelect.Text = "选中所有";
            }
        }

		/// <summary>
		/// 删除所选记录
		/// </summary>
        private void LBDel_Click(object sender, System.EventArgs e)
        {
            //判断角色是否有修改权限
            if (strPower.Trim() != "Y")
            {
                Response.Write("<script>alert('系统设置权限未开放！')</script>");
            }
            else
            {
                string strTmp = "";
                for (int i = 0; i < DataGridInfo.Items.Count; i++)
                {
                    CheckBox cb = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
                    long logID;
                    // Cell 4 supplies the row ID; rows whose cell text is not a number are
                    // skipped. Each checked row runs its own delete statement.
                    if (cb.Checked && long.TryParse(DataGridInfo.Items[i].Cells[4].Text, out logID))
                    {
                        strTmp = "delete from SysLogInfo where ID=" + logID;
                        objFun.ExecuteSql(strTmp);
                    }
                }
                // After deleting, the grid returns to page one and the caption resets to
                // select-all, since the old ticks no longer apply.
                DataGridInfo.CurrentPageIndex = 0;
                LoadInfo();
                if (myUserStyle.Value == "Y") LBSelect.Text = objFun.ConvertGBBig("选中所有");
                else LBSelect.Text = "选中所有";
            }
        }

		/// <summary>
		/// 清除所有日志信息
		/// </summary>
        private void LBDelAll_Click(object sender, System.EventArgs e)
        {
            //判断角色是否有修改权限
            if (strPower.Trim() != "Y")
            {
                Response.Write("<script>alert('系统设置权限未开放！')</script>");
            }
            else
            {
                // Removes every log row in one statement; the grid then returns to the first page
                // and rebinds.
                objFun.ExecuteSql("truncate table SysLogInfo");
                DataGridInfo.CurrentPageIndex = 0;
                LoadInfo();
            }
        }


    }
}
