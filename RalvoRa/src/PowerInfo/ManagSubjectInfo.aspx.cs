/*
 * Shows a paged grid of users with two subject permission flags, add and manage, filtered by a
 * department dropdown, and saves one row's flags on command. Page_Load reads the login cookies
 * into fields and sends the browser to Index.htm when no user code is present. It loads the
 * caller's ManagPower flag into strPower, and on the first request it localizes labels, fills
 * DDLDept and binds the grid. Every paging or department event sets CurrentPageIndex and then
 * calls LoadPower, which queries again and rebinds. ItemDataBound turns hidden flag cells into
 * checkbox states, and DataGridInfo_DeleteCommand writes them back, logs the change and reloads.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace RalvoRa.PowerInfo
{
	/// <summary>
	/// The grid's column order is relied on: cells 0 and 1 carry the AddSubject and ManagSubject
	/// text, cell 2 the user code, and columns 2 to 6 get localized headers.
	/// </summary>
	public class ManagSubjectInfo : System.Web.UI.Page
	{
	    protected System.Web.UI.WebControls.Image ImgRubric;
	    protected System.Web.UI.WebControls.Image ImgBook;
	    protected System.Web.UI.WebControls.Image ImgSubject;
	    protected System.Web.UI.WebControls.DropDownList DDLDept;
	    protected System.Web.UI.WebControls.DataGrid DataGridInfo;
	    protected System.Web.UI.WebControls.Label labRescordCount;
	    protected System.Web.UI.WebControls.Label labNowPage;
	    protected System.Web.UI.WebControls.LinkButton LBFirstPage;
	    protected System.Web.UI.WebControls.LinkButton LBPrevPage;
	    protected System.Web.UI.WebControls.LinkButton LBNextPage;
	    protected System.Web.UI.WebControls.LinkButton LBLastPage;
	  
		private void Page_Load(object sender, System.EventArgs e)
		{
		//判断用户是否已经登录，没有登录的跳转到注册页面
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// The freshly built cookie is replaced by the request's cookie, so the field is null
			// when the browser did not send it.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new System.Web.HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			
			// Response.End stops the request here, so a visitor without a user code sees only the
			// redirect script and no grid.
			if((myUserCode==null)||(myUserCode.Value==""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");			
				Response.End();
			}
			else
			{
				// Values are decoded in place, so the later checks against "Y" and "C" compare
				// decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				// Quotes are doubled so the user code stays inside the SQL string literal;
				// LoadPower reads strPower to choose its query.
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPower");				
				//如果没有窗体提交，则打开窗体
				if(!IsPostBack)
				{

                    // Unless CheckInfo returns "Yes", only the alert is written and the dropdown
                    // and grid are not filled on this request.
                    if (objFun.CheckInfo() != "Yes")
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
                    else
                    {

                        //显示繁简体处理
                        if (myUserStyle.Value == "Y")
                        {
                            //图片处理
                            ImgRubric.ImageUrl = "../image/BigImg/Head/RubricPowerA.gif";
                            ImgBook.ImageUrl = "../image/BigImg/Head/BookPowerA.gif";
                            ImgSubject.ImageUrl = "../image/BigImg/Head/SubjectPowerB.gif";

                            // Placeholder totals of 0 records, 0 pages and page 1, in the style-Y
                            // text, shown until LoadPower writes real counts.
                            labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
                            labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><b>1</b></font>" + objFun.ConvertGBBig("页");
                            LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text);
                            LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text);
                            LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text);
                            LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text);

                            // Assumes the grid defines at least seven columns, since indexes 2 to
                            // 6 are addressed directly.
                            DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("准考证号");
                            DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("人员姓名");
                            DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("添加科目信息");
                            DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("管理科目信息");
                            DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("操作");
                        }
                        // Lacking the manage power only raises an alert; the dropdown is still
                        // filled and LoadPower still runs, taking its no-power query.
                        if (strPower != "Y")
                        {
                            if (myUserStyle.Value == "Y")
                                Response.Write("<script>alert('" + Convert.ToString("权限管理权限未开放") + "！')</script>");
                            else
                                Response.Write("<script>alert('权限管理权限未开放！')</script>");

                        }

                        //调用公共函数载入单位信息
                        objFun.LoadDeptInfo(DDLDept, myDeptID.Value, myUserCode.Value, myUserLevel.Value);
                        // Level C users get an extra selected item with value "0", which LoadPower
                        // treats as no department filter.
                        if (myUserLevel.Value == "C")
                        {
                            System.Web.UI.WebControls.ListItem newItem = new System.Web.UI.WebControls.ListItem("所有单位", "0");
                            DDLDept.Items.Add(newItem);
                            DDLDept.Items.FindByText("所有单位").Selected = true;
                        }

                        LoadPower();
                    }
				}
			}
		}

		/// <summary>
		/// Picks one of three queries from strPower and the selected department, fills a DataSet,
		/// binds it, then writes the record and page counts; every event handler reloads through
		/// here.
		/// </summary>
		private void LoadPower()
		{			
			string strSql="";
			//如果没有管理权限的，给出信息
			if(strPower!="Y")
				strSql="select b.UserName,a.UserCode,a.AddSubject,a.ManagSubject from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";				
			else
			{
				//不过滤当前指定单位下的所有人员的权限信息
					if(DDLDept.SelectedItem.Value=="0")
						strSql="select b.UserName,a.UserCode,a.AddSubject,a.ManagSubject from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
					else
						strSql="select b.UserName,a.UserCode,a.AddSubject,a.ManagSubject from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'  and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";			
			}
			// SqlDataAdapter.Fill opens and closes the connection itself when it starts closed, so
			// no explicit Open is needed.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objCommand=new SqlDataAdapter(strSql,objConn);
			DataSet objDataSet = new DataSet();
            objCommand.Fill(objDataSet, "PowerInfo");

            DataGridInfo.DataSource = objDataSet.Tables["PowerInfo"].DefaultView;
            DataGridInfo.DataBind();

            if (myUserStyle.Value == "Y")
            {
                // PageCount is read after DataBind so it reflects the bound rows; e.g. 23 rows at
                // a page size of 10 give 3 pages, and index 0 is shown as page 1.
                labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + objDataSet.Tables["PowerInfo"].Rows.Count.ToString() + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
                labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>" + objFun.ConvertGBBig("页");
            }
            else
            {
                labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
                labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + objDataSet.Tables["PowerInfo"].Rows.Count.ToString() + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;页&nbsp;&nbsp;";
            }

			objCommand.Dispose();
			objDataSet.Dispose();
			objConn.Dispose();

		}

		/// <summary>
		/// Page index 0 is always valid, so no range check is made before reloading.
		/// </summary>
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;	
			//调用显示函数
			LoadPower();	
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// At page 0 the click does nothing and the grid is not reloaded.
			if (DataGridInfo.CurrentPageIndex>0)
			{				
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;	
				//调用显示函数
				LoadPower();	
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// With PageCount 3 and index 2 this test fails, so Next on the last page changes
			// nothing.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;	
				//调用显示函数
				LoadPower();	
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;	
			//调用显示函数
			LoadPower();	
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resets to the first page because the new department's list may have fewer pages than
			// the current index.
			DataGridInfo.CurrentPageIndex=0;
			//调用显示函数
			LoadPower();	
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{			
			// NewPageIndex comes from the grid's own pager, unlike the link buttons above, which
			// compute the index here.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;	
			//调用显示函数
			LoadPower();	
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows; the branch for those rows stores the
		/// colors that the data rows' onmouseout scripts read back.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//控制touded单元格的显示
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even rows restore from singleValue and odd rows from oldValue; both are #FFFFFF,
				// so every row returns to white.
				if (e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");	
			}

			//确定记录的类型
			if(e.Item.ItemType==System.Web.UI.WebControls.ListItemType.AlternatingItem || e.Item.ItemType==System.Web.UI.WebControls.ListItemType.Item)
			{

				// The checkbox controls are found by ID inside each row's template; only the exact
				// trimmed text "Y" checks a box.
				System.Web.UI.WebControls.CheckBox objAddSubject=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("CBAddSubject");
				System.Web.UI.WebControls.CheckBox objManagSubject=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("CBManagSubject");
	
				if (e.Item.Cells[0].Text.Trim()=="Y")				
					objAddSubject.Checked=true;
				else
					objAddSubject.Checked=false;					
				

				if (e.Item.Cells[1].Text.Trim()=="Y")				
					objManagSubject.Checked=true;
				else
					objManagSubject.Checked=false;					
				
			}		

		}

		/// <summary>
		/// Serves as the save action: the two checkboxes become one UPDATE. E.g. add checked,
		/// manage unchecked, user u1 gives "update UserPower set  AddSubject='Y',ManagSubject='N'
		/// where UserCode='u1'".
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//传递函数
			string strUserCode=e.Item.Cells[2].Text.Trim();	
			string strSql="update UserPower set ";
			
			System.Web.UI.WebControls.CheckBox objAddSubject=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("CBAddSubject");
			System.Web.UI.WebControls.CheckBox objManagSubject=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("CBManagSubject");
			// Both flags are always written, each as 'Y' or 'N', so the comma before ManagSubject
			// is always preceded by an AddSubject term.
			if(objAddSubject.Checked)
				strSql=strSql+" AddSubject='Y'";	
			else
				strSql=strSql+" AddSubject='N'";	
			

			if(objManagSubject.Checked)
				strSql=strSql+",ManagSubject='Y'";	
			else
				strSql=strSql+",ManagSubject='N'";	
						

			strSql=strSql+" where UserCode='"+strUserCode.Replace("'","''")+"'";
			//更新数据
			objFun.ExecuteSql(strSql);

			//记录相关的日志信息
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+strUserCode.Replace("'","''")+"]用户科目管理权限！','"+(myUserName.Value ?? "").Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

			//重载记录
			LoadPower();	
			// The alert is written after LoadPower, so the grid already shows the saved flags.
			Response.Write("<script>alert('权限设定成功！')</script>");
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so every handler, Page_Load included, is
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//自定义变量
        private System.Web.HttpCookie myUserCode = null;
        /// <summary>
        /// These fields are set in Page_Load, which runs before postback control events, so the
        /// handlers that call LoadPower see them filled in.
        /// </summary>
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        private System.Web.HttpCookie myUserLevel = null;
        /// <summary>
        /// Shared helper used for lookups, localization, the dropdown load and the update and log
        /// statements.
        /// </summary>
        private PublicFun objFun = new PublicFun();
        /// <summary>
        /// Starts as "N" on each request and is overwritten in Page_Load once a user code is
        /// present.
        /// </summary>
        private string strPower = "N";
	 		
	}
}
