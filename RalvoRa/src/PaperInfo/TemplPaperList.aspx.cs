/*
 * Lists the records of the TemplatePaper table in a paged DataGrid and lets the user select,
 * delete or clear them. Page_Load reads the user cookies, stops the request when the user code
 * cookie is missing or empty, and looks up the PaperTemple permission into strPower. On the first
 * request it sets the page texts and calls LoadInfo. LoadInfo re-queries the database and rebinds
 * the grid each time it is called, so the paging, delete and clear handlers each change
 * CurrentPageIndex first and then call LoadInfo. When the style cookie holds "Y", visible texts
 * are passed through ConvertGBBig before display.
 */
namespace RalvoRa.PaperInfo
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	using System.Data;
	using System.Data.SqlClient;
	using System.Configuration;

	/// <summary>
	/// 试卷模板信息
	/// </summary>
	public class TemplPaperList : System.Web.UI.Page
	{
		#region　内部变量声明
		/// <summary>
		/// 声明绑定值
		/// </summary>
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImgRacingSet;
		protected System.Web.UI.WebControls.LinkButton LBDelAll;

		#endregion

		#region　内部类、变量声明
		/// <summary>
		/// Filled from the request cookies in Page_Load; the click handlers read myUserStyle.Value,
		/// which works because Load runs before postback events.
		/// </summary>
		private HttpCookie myUserCode=null; 
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// LoadInfo and LBDelAll_Click treat only "Y" as permission; any other value, including
		/// null from the lookup, counts as no permission.
		/// </summary>
		protected string strPower="N";
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		#endregion
		
		#region  Page_Load 
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//身份验证
			myUserCode=new HttpCookie("ExamUserCode");
			// Request.Cookies returns null for a cookie the browser did not send, so this replaces
			// the object just created and the field can end up null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			if (myUserCode == null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End ends the request here, so nothing below runs for a user without the
				// code cookie.
				Response.End();
			}
			else
			{	
				//解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//验证权限
				strPower=objFun.GetValues("select PaperTemple from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","PaperTemple");
				
				// Texts and the first bind happen only on the initial request; on postback,
				// ViewState keeps them, and the event handlers call LoadInfo themselves.
				if (!Page.IsPostBack) 
				{
					// Any result other than "Yes" writes an alert and returns before LoadInfo, so
					// the grid stays unbound.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
						return;
					}
					//如果是繁体版则转换为繁体
					if (myUserStyle.Value=="Y")
					{
						//清除权限
						LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('"+ objFun.ConvertGBBig("确定清除所有试卷模板信息吗")+"？')==false) return false;}");
						//删除权限
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+ objFun.ConvertGBBig("确定删除所有选中信息吗")+"？')==false) return false;}");
						//试卷类型
						ImageRndPaper.ImageUrl="../image/BigImg/Head/RandPaperA.gif";
						ImageCustomPaper.ImageUrl="../image/BigImg/Head/UserPaperA.gif";
						ImageCheckPaper.ImageUrl="../image/BigImg/Head/CheckPaperA.gif";
						ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
						ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperB.gif";
						//转换繁体
						this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						// Placeholder counts (0 records, 0 pages, page 1) that LoadInfo overwrites
						// right after.
						this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						this.LBFirstPage.Text=objFun.ConvertGBBig(this.LBFirstPage.Text);
						this.LBPrevPage.Text=objFun.ConvertGBBig(this.LBPrevPage.Text);
						this.LBNextPage.Text=objFun.ConvertGBBig(this.LBNextPage.Text);
						this.LBLastPage.Text=objFun.ConvertGBBig(this.LBLastPage.Text);
						
						// Indexes 0 to 5 follow the grid's column order; cell 6 is not relabeled,
						// and its text serves as the record key in LoadInfo and LBDel_Click.
						this.DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
						this.DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("模板名称");
						this.DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("创建人员");
						this.DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("创建时间");
						this.DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("修改");
						this.DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("查看");
						LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
						LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
					}
					else
					{
						//清除权限
						LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('确定清除所有试卷模板信息吗？')==false) return false;}");
						// If confirm returns false, the handler returns false and the link does
						// not post back.
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");  
					}
					this.LoadInfo();		
				}
  
			}
		}
		
		#endregion

		#region  LoadInfo 
		/// <summary>
		/// 加载信息
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			strSql="select ID,TemplateName,InputMan,InputTime from TemplatePaper ";  
			// Without permission an alert is written and the query is narrowed to ID 0, rather
			// than returning the whole table.
			if(strPower!="Y")
			{
				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("试卷模板权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('试卷模板权限未开放！')</script>");
				strSql=strSql + " where ID=0";
			}
			// Ordering by ID keeps rows in the same order between requests, so a page index shows
			// the same records again.
			strSql=strSql + " order by ID ";
			
			string strConn = ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn = new SqlConnection(strConn);
			SqlDataAdapter myDataAdapter = new SqlDataAdapter(strSql, conn);
			DataSet ds=new DataSet();
			// The adapter opens and closes the connection itself; the whole table is loaded, and
			// DataBind picks the rows of CurrentPageIndex.
			myDataAdapter.Fill(ds, "TemplatePaper"); 
			this.DataGridInfo.DataSource=ds.Tables["TemplatePaper"].DefaultView;
			this.DataGridInfo.DataBind();

			//转化为台繁体
			if (myUserStyle.Value=="Y")
			{
				// Rows.Count is the total across all pages, and PageCount comes from DataBind; for
				// example, 25 rows with a page size of 10 give 3 pages. CurrentPageIndex is
				// zero-based, so 1 is added for display.
				this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ ds.Tables["TemplatePaper"].Rows.Count.ToString() +"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+ this.DataGridInfo.PageCount.ToString() +"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(this.DataGridInfo.CurrentPageIndex + 1)+"</B></font>"+objFun.ConvertGBBig("页");
			}	
			else
			{
				this.labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(this.DataGridInfo.CurrentPageIndex + 1)+"</B></font>页" ;
				this.labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ ds.Tables["TemplatePaper"].Rows.Count.ToString() +"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+ this.DataGridInfo.PageCount.ToString() +"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			
			//释放资源
			myDataAdapter.Dispose();
			ds.Dispose();
			conn.Dispose(); 

            //查看与修改部分
            Label labLook;
            Label labEdit;          
            //循环
            for (int j=0;j<this.DataGridInfo.Items.Count;j++)
            {
                // Items holds only the rows of the current page; each look and edit label is
                // wrapped in a link that calls a client function with the cell 6 key, and the edit
                // call also passes 'Y'.
                labLook=(Label)DataGridInfo.Items[j].FindControl("labLook");
                labLook.Text="<a href='#' onclick=javascript:ShowTempInfo('"+ DataGridInfo.Items[j].Cells[6].Text +"');>"+ labLook.Text +"</a>"; 
                labEdit=(Label)DataGridInfo.Items[j].FindControl("labEdit");
                labEdit.Text="<a href='#' onclick=javascript:EditTempInfo('"+ DataGridInfo.Items[j].Cells[6].Text +"','Y');>"+ labEdit.Text +"</a>"; 
            }

		}
		#endregion

		#region 自动产生代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// Load event fires.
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

		#region 删除指定信息
		/// <summary>
		/// Opens one connection and runs a parameterized delete for each checked row on the current
		/// page, using the trimmed cell 6 text as ID. It then returns to the first page and
		/// rebinds. Rebinding creates unchecked boxes, so the select link is reset to its
		/// select-all text.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string strConn;
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);//连接对象
			conn.Open();

			SqlCommand myCommand=null;
			string strSql="";
			CheckBox myCheckBox;
			for (int j=0;j<this.DataGridInfo.Items.Count;j++)
			{
				myCheckBox=(CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
				if (myCheckBox.Checked)
				{
					strSql="delete from  TemplatePaper where ID=@ID";
					myCommand=new SqlCommand(strSql,conn);
					myCommand.Parameters.Add(new SqlParameter("@ID", this.DataGridInfo.Items[j].Cells[6].Text.Trim()));
					myCommand.ExecuteNonQuery();
				}
			}
			conn.Close();	
			conn.Dispose();
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
			if (myUserStyle.Value=="Y")
				this.LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				this.LBSelect.Text="选中所有";
		}
		#endregion

		#region 删除所有信息 
		/// <summary>
		/// Empties the whole table in one statement when strPower is "Y"; otherwise it returns
		/// without changing anything.
		/// </summary>
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			if (strPower!="Y")
				return;
			objFun.ExecuteSql("truncate table TemplatePaper");
			// The old page index may no longer exist after the table is emptied, so it is reset to
			// 0 before rebinding.
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
			if (myUserStyle.Value=="Y")
				this.LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				this.LBSelect.Text="选中所有";
		}
		#endregion

		#region 第一页

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			//设定当前也的索引为0
			this.DataGridInfo.CurrentPageIndex=0;   
			this.LoadInfo();
		}

		#endregion

		#region 上一页

		/// <summary>
		/// The guard keeps the index from going below 0; on the first page a click does nothing and
		/// does not rebind.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			//设定当前也的索引
			if(this.DataGridInfo.CurrentPageIndex > 0)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex - 1;
				this.LoadInfo();
			}
		}

		#endregion

		#region 下一页

		/// <summary>
		/// The guard stops at PageCount - 1; for example, with 3 pages, index 2 is the last page
		/// and a click there does nothing.
		/// </summary>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			//设定当前也的索引
			if(this.DataGridInfo.CurrentPageIndex < (this.DataGridInfo.PageCount - 1))
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex + 1;
				this.LoadInfo();
			}
		}

		#endregion

		#region 最后一页

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			//设定当前也的索引
			this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount - 1;
			this.LoadInfo();
		}

		#endregion


		#region 分页定位
		/// <summary>
		/// Handles the grid's built-in pager by taking the requested index and rebinding.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//设定当前也的索引
			this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			this.LoadInfo();
		}
		#endregion

		#region 获取鼠标经过时的行背景颜色
		/// <summary>
		/// ItemIndex is -1 for non-data rows such as the header, which store oldValue and
		/// singleValue on the grid. Data rows read these back on mouseout: even rows read
		/// singleValue and odd rows, such as index 3, read oldValue. Both values are #FFFFFF, so
		/// each row returns to white.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex !=-1)
			{
				e.Item.Attributes.Add("onmouseover", "this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2==0)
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
				this.DataGridInfo.Attributes.Add("oldValue", "#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");
			}
		}
		#endregion

		#region 选中所选项
		/// <summary>
		/// Chooses the action from the link's current text and accepts either form of the
		/// select-all label. Selecting checks only enabled boxes, while clearing unchecks every
		/// box. The link text then flips to the opposite action.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{ 
			if (this.LBSelect.Text=="选中所有" || this.LBSelect.Text=="選中所有")
			{  
				//选中所有
				for (int j=0;j<this.DataGridInfo.Items.Count;j++)
				{
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
					if(myCheckBox.Enabled==true)
						myCheckBox.Checked=true;
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				//取消所选
				for (int j=0;j<this.DataGridInfo.Items.Count;j++)
				{ 
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
					myCheckBox.Checked=false;
				} 
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}
		#endregion


	}
}
