/*
 * Shows a paged grid of users with each user's LookPaper flag from UserPower joined to UserInfo,
 * filtered by the department picked in DDLDept. Page_Load reads the login cookies and computes
 * strPower on every request, then on the first request sets up labels and prompts and loads the
 * grid. Every grid or button handler changes the page index or writes LookPaper rows, then calls
 * LoadPower to query and rebind. Writes cover a single row through the grid's DeleteCommand, the
 * checked states of the current page, or every UserPower row at once. The two set-all writes run
 * only when strPower is "Y".
 */
using System; 
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

namespace RalvoRa.PowerInfo
{
	/// <summary>
	/// ManagLookPaper  的摘要说明。
	/// </summary>
	public class ManagLookPaper : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagPaper;
		protected System.Web.UI.WebControls.Image ImgLookPaper;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBApp;
		protected System.Web.UI.WebControls.LinkButton LBSetLook;
		protected System.Web.UI.WebControls.LinkButton LBSetNotLook;
	
		/// <summary>
		/// Filled from Request.Cookies in Page_Load; the indexer gives null when the browser did
		/// not send that cookie.
		/// </summary>
		HttpCookie myUserCode = null;
		HttpCookie myUserName = null;
		HttpCookie myUserSex = null; 
		HttpCookie myDeptID = null; 
		HttpCookie myUserStyle = null; 
		HttpCookie myUserLevel = null; 
		PublicFun objFun =new PublicFun();

		/// <summary>
		/// Stays "N" until Page_Load replaces it with the ManagPower column; only the exact value
		/// "Y" unlocks the data query and the set-all buttons.
		/// </summary>
		string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// 在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode"); 
			myUserCode = Request.Cookies["ExamUserCode"]; 

			myUserName = new HttpCookie("ExamUserName"); 
			myUserName = Request.Cookies["ExamUserName"]; 


			myDeptID= new HttpCookie("ExamDeptID"); 
			myDeptID = Request.Cookies["ExamDeptID"];

			myUserStyle = new HttpCookie("ExamUserStyleInfo"); 
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex"); 
			myUserSex = Request.Cookies["ExamUserSex"];

			myUserLevel = new HttpCookie("ExamUserLevel"); 
			myUserLevel = Request.Cookies["ExamUserLevel"];

			// Only the user code cookie is tested; when it is missing or empty, the whole browser
			// window goes to Index.htm and Response.End stops the request.
			if((myUserCode==null) || (myUserCode.Value==""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else 
			{ 
				myUserCode.Value = Server.UrlDecode(myUserCode.Value) ;
				myUserName.Value =Server.UrlDecode( myUserName.Value );
				myDeptID.Value =Server.UrlDecode( myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value); 
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value); 
				myUserLevel.Value =Server.UrlDecode( myUserLevel.Value .ToString());
				// Computed on postbacks too, and Page_Load runs before control events, so the
				// click handlers below see the current permission.
				strPower = GetManagPower(myUserCode.Value);
				if(!IsPostBack)
				{
					//检查合法性
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>"); 
					else 
					{
							// With the style cookie at "Y", prompts, labels, pager texts and
							// column headers all go through objFun.ConvertGBBig; otherwise only
							// the plain-text confirm prompts are attached.
							if(myUserStyle.Value=="Y")
							{ 
								// A false answer from confirm returns false from the onclick and
								// cancels the postback, so the server handler never runs.
								LBApp.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定应用于所有选中人员吗")+"？')==false) return false;}");
								LBSetLook.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定设置所有考生均可以查看考卷吗")+"？')==false) return false;}");
								LBSetNotLook.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定设置所有考生均禁止查看考卷吗")+"？')==false) return false;}");
								//权限设定
								ImgLookPaper.ImageUrl="../image/BigImg/Head/LookPaperPowerB.gif";
								ImgManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
								// Zero counts are placeholders; LoadPower below overwrites both
								// labels with the real totals.
								labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
								labNowPage.Text =objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
								LBFirstPage.Text =objFun.ConvertGBBig(LBFirstPage.Text);//"第一页";
								LBPrevPage.Text =objFun.ConvertGBBig(LBPrevPage.Text);//"上一页";
								LBNextPage.Text =objFun.ConvertGBBig(LBNextPage.Text);//"下一页";
								LBLastPage.Text =objFun.ConvertGBBig(LBLastPage.Text);//"最后一页";
								DataGridInfo.Columns[1].HeaderText =objFun.ConvertGBBig("准考证号");
								DataGridInfo.Columns[2].HeaderText =objFun.ConvertGBBig("人员姓名");
								DataGridInfo.Columns[3].HeaderText =objFun.ConvertGBBig("查看考卷");
								DataGridInfo.Columns[4].HeaderText =objFun.ConvertGBBig("操作");
								LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
								LBApp.Text=objFun.ConvertGBBig(LBApp.Text);
							}
							else
							{ 
								LBApp.Attributes.Add("onclick","javascript:{if(confirm('确定应用于所有选中人员吗？')==false) return false;}");
								LBSetLook.Attributes.Add("onclick","javascript:{if(confirm('确定设置所有考生均可以查看考卷吗？')==false) return false;}");
								LBSetNotLook.Attributes.Add("onclick","javascript:{if(confirm('确定设置所有考生均禁止查看考卷吗？')==false) return false;}");
							}
				
						// The else binds to the inner style test, so the alert shows in either
						// style, and only when strPower is not "Y".
						if(strPower!="Y")
							if(myUserStyle.Value=="Y")
								Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>"); 
							else
								Response.Write("<script>alert('权限管理权限未开放！')</script>"); 
						// For level "C" an extra item with value "0" is added and selected;
						// LoadPower reads "0" as no department filter.
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						if (myUserLevel.Value=="C")
						{
							ListItem item = new ListItem("所有单位","0");
							DDLDept.Items.Add(item);
							DDLDept.Items.FindByText("所有单位").Selected =true;
						}
					 
			        //读取数据信息
						LoadPower();
					}
				}
			}
		}

		#region "辅助方法"
		//读取管理权限
		private string GetManagPower(string strUserCode)
		{
			// Returns the user's ManagPower text, or "" when there is no row or the column is
			// NULL. The finally block disposes the connection even if the query throws, and the
			// exception still propagates.
			String strCon= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strCon);
			try
			{
				myConn.Open();
				SqlCommand myCommand=new SqlCommand("select ManagPower from UserPower where UserCode=@UserCode",myConn);
				myCommand.Parameters.Add(new SqlParameter("@UserCode",strUserCode));
				object objValue=myCommand.ExecuteScalar();
				return (objValue==null || objValue==DBNull.Value) ? "" : objValue.ToString();
			}
			finally
			{
				myConn.Dispose();
			}
		}

        //加载数据
		private void LoadPower() 
		{
			// Three queries share one column list. Without strPower "Y", the filter matches only
			// an empty user code. Value "0" drops the department filter. Any other value keeps
			// users whose DeptID is in the set built by objFun.GetManagDeptID. Both data queries
			// skip UserInfo rows with Flag 'B'.
			string strsql="";
			if(strPower!="Y") 
				strsql="select b.UserName,a.UserCode,a.LookPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
			else
				if(DDLDept.SelectedItem.Value=="0")
					strsql="select b.UserName,a.UserCode,a.LookPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B'";
				else
					strsql="select b.UserName,a.UserCode,a.LookPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B'  and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			String strCon= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter adapt = new SqlDataAdapter(strsql,myConn);		
			DataSet ds=new DataSet();
			// Fill opens and closes the connection itself when it is closed, so no Open call is
			// needed here.
			adapt.Fill(ds,"PowerInfo");
			// The grid gets every row and pages on its own, so PageCount follows the row count;
			// with a page size of 20, 45 rows give PageCount 3.
			DataGridInfo.DataSource =ds.Tables["PowerInfo"].DefaultView;
			DataGridInfo.DataBind(); 
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text =objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text =objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text ="当前第"+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页";
				labRescordCount.Text ="总共"+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count+"</b></font>&nbsp;"+"条记录"+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+"页&nbsp;&nbsp;";			
			}
			adapt.Dispose();
			ds.Dispose();
			myConn.Dispose();		
		} 
		
		
		#endregion

		#region "网页控件事件"
    
		//查看第一页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;	  
			//读取数据信息
			LoadPower();	
		}

		//查看上一页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The bounds checks keep the index within 0 to PageCount-1, so clicks on the first or
			// last page do nothing.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				//读取数据信息
				LoadPower();
			}

		}

		//查看下一页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				//读取数据信息
				LoadPower();
			}
		}

		//最后一页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1; 
			//读取数据信息
			LoadPower();	
		}

        //选择人员所属部门
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Returns to the first page, because the old index may exceed the new filter's page
			// count.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		} 

		//分页处理
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadPower();
		}


		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
		{
			// ItemIndex is -1 for header, footer and pager rows. When the header binds, it stores
			// the two colours on the grid element for the onmouseout scripts of the data rows to
			// read back.
			if (e.Item.ItemIndex!=-1) 
			{ 
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if( (e.Item.ItemIndex%2)==0)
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
			// Cell 0 is read as the LookPaper flag and cell 1 as the user code, here and in the
			// update handlers. A value of "Y" checks the box, and only checked rows get the
			// SetLookPaper link.
			if ((e.Item.ItemType==ListItemType.Item|| e.Item.ItemType == ListItemType.AlternatingItem))
			{
				
				CheckBox cbLookPaper=((CheckBox)e.Item.FindControl("CBLookPaper")); 
				if(e.Item.Cells[0].Text.Trim()=="Y") 
					cbLookPaper.Checked=true;
				else
					cbLookPaper.Checked=false;

				if(cbLookPaper.Checked)
				{
					Label labLookSetPaper=(Label)(e.Item.FindControl("labLookSetPaper"));  
					labLookSetPaper.Text="<a href='#' onclick=javascript:SetLookPaper('"+Server.UrlEncode(e.Item.Cells[1].Text)+"') title='如不设置,所有试卷都可以查看'>设置查看试卷</a>";
				}
				
			}
	  
			 
		}

		

		//设定查看试卷权限
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Saves one row: the row's checkbox reflects the posted form, and it writes 'Y' or 'N'
			// for the user code in cell 1. A SysLogInfo entry records the change, the editor's
			// name from the cookie and the current time as text.
			string strUserKey=e.Item.Cells[1].Text.Trim();  
			string strSql="update UserPower set ";
			CheckBox cbLookPaper=((CheckBox)e.Item.FindControl("CBLookPaper")); 
			if(cbLookPaper.Checked)
				strSql=strSql+" LookPaper='Y'";
			else
				strSql=strSql+" LookPaper='N'";
			strSql=strSql+ " where UserCode=@UserCode";  
			string strCon= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strCon);
			try
			{
				myConn.Open();
				SqlCommand myCommand=new SqlCommand(strSql,myConn);
				myCommand.Parameters.Add(new SqlParameter("@UserCode",strUserKey));
				myCommand.ExecuteNonQuery();
				myCommand=new SqlCommand("insert into SysLogInfo(LogDisp,EditUser,EditDate) values(@LogDisp,@EditUser,@EditDate)",myConn);
				myCommand.Parameters.Add(new SqlParameter("@LogDisp","修改["+strUserKey+"]用户查看试卷权限！"));
				myCommand.Parameters.Add(new SqlParameter("@EditUser",myUserName.Value));
				myCommand.Parameters.Add(new SqlParameter("@EditDate",DateTime.Now.ToString()));
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myConn.Dispose();
			}
			//读取数据信息
			LoadPower();
			Response.Write("<script>alert('权限设定成功！')</script>"); 
		}
        
		#endregion
		#region "Web 窗体设计器生成的代码"
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit, so
		/// they are in place when Load and the postback events fire.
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
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBApp.Click += new System.EventHandler(this.LBApp_Click);
			this.LBSetLook.Click += new System.EventHandler(this.LBSetLook_Click);
			this.LBSetNotLook.Click += new System.EventHandler(this.LBSetNotLook_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// Either spelling of the label counts as select-all, since the label text may have
			// passed through objFun.ConvertGBBig.
			if((LBSelect.Text =="选中所有")||(LBSelect.Text =="選中所有"))
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox Ctr=(CheckBox)DataGridInfo.Items[i].FindControl("CBLookPaper");
					// Selecting skips disabled checkboxes, but clearing below unchecks every box.
					if(Ctr.Enabled==true)Ctr.Checked=true;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text =objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text ="取消所选";
			}
			else
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox Ctr=(CheckBox)DataGridInfo.Items[i].FindControl("CBLookPaper");
					Ctr.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text =objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text ="选中所有";
			}
		}

		/// <summary>
		/// Writes 'Y' or 'N' for every row on the current page from its checkbox, one UPDATE per
		/// row over one open connection.
		/// </summary>
		private void LBApp_Click(object sender, System.EventArgs e)
		{
			int k=0;
			string strCon= System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strCon);
			myConn.Open();
			SqlCommand myCommand=null;

			string strsql="";
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox Ctr=(CheckBox)DataGridInfo.Items[i].FindControl("CBLookPaper");
				if(Ctr.Checked)
					strsql="update UserPower set LookPaper='Y' where UserCode=@UserCode";
				else
					strsql="update UserPower set LookPaper='N' where UserCode=@UserCode";
				 
					// Counted for every row, so k equals Items.Count after the loop and the grid
					// returns to the first page.
					k=k+1;
					myCommand=new SqlCommand(strsql,myConn);
					myCommand.Parameters.Add(new SqlParameter("@UserCode",DataGridInfo.Items[i].Cells[1].Text.Trim()));
					myCommand.ExecuteNonQuery();
				 

			}
			myConn.Close();
			myConn.Dispose(); 
		 
			if(DataGridInfo.Items.Count==k) DataGridInfo.CurrentPageIndex=0;
			if(myUserStyle.Value == "Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有"); 
			else
				LBSelect.Text="选中所有";
			LoadPower();
		}

		private void LBSetLook_Click(object sender, System.EventArgs e)
		{
			// The set-all writes are skipped unless strPower is "Y".
			if(strPower!="Y") return;
			// No WHERE clause, so every UserPower row changes, not only the rows of the selected
			// department.
			objFun.ExecuteSql("update UserPower set LookPaper='Y'");
			LoadPower();
		}

		private void LBSetNotLook_Click(object sender, System.EventArgs e)
		{
			if(strPower!="Y") return;
			objFun.ExecuteSql("update UserPower set LookPaper='N'");
			LoadPower();
		}
	}
}
