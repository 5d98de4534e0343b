/*
 * Code-behind for a page that lists users' five Y/N management flags in a paged grid, filtered by
 * department, and saves one user's flags at a time. Page_Load reads the login cookies on every
 * request and looks up the current user's own ManagPower flag into strPower. On first load it also
 * localises labels and fills the department list. LoadPower reads strPower and the selected
 * department, runs the query and rebinds the grid. The paging, department and save handlers all
 * end by calling LoadPower.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.PowerInfo
{
	public class ManagUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagSys;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		
		/// <summary>
		/// Each cookie field is reassigned from Request.Cookies in Page_Load, so these values only
		/// live for one request.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserLevel=null;
		PublicFun objFun=new PublicFun();
 
		/// <summary>
		/// Stays "N" unless the UserPower lookup in Page_Load returns "Y"; LoadPower shows rows
		/// only when it is "Y".
		/// </summary>
		String strPower="N";
		  
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new HttpCookie("ExamUserCode");	
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");	
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");	
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");	
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");	
			myUserSex=Request.Cookies["ExamUserSex"];   
			myUserLevel=new HttpCookie("ExamUserLevel");	
			myUserLevel=Request.Cookies["ExamUserLevel"];
			
			// Only the user-code cookie decides whether the visitor is sent back to Index.htm;
			// Response.End stops the rest of the page.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value); 
				myUserName.Value=Server.UrlDecode(myUserName.Value); 
				myDeptID.Value=Server.UrlDecode(myDeptID.Value); 
				myUserSex.Value=Server.UrlDecode(myUserSex.Value); 
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value); 
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value); 
				
				// Runs on postbacks as well, and Page_Load fires before postback event handlers,
				// so every later LoadPower call sees a current strPower.
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+SqlText(myUserCode.Value)+"'","ManagPower");
				
				if(!IsPostBack)
				{ 
				    // When CheckInfo does not return "Yes", only the alert is written and the grid
				    // and department list are left unfilled.
				    if(objFun.CheckInfo()!="Yes") Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
				    else
				    {
					    // When the style cookie is "Y", the labels, pager links and grid headers
					    // are passed through ConvertGBBig; otherwise the markup text is kept.
					    if(myUserStyle.Value=="Y")
					    {
						    ImgManagSys.ImageUrl="../image/BigImg/Head/SysSetPowerB.gif";
						    labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						    labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>"+"1"+"</b></font>"+objFun.ConvertGBBig("页");
						    LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						    LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						    LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						    LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);

						    DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("准考证号");
						    DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("人员姓名");
						    DataGridInfo.Columns[7].HeaderText=objFun.ConvertGBBig("用户管理");
						    DataGridInfo.Columns[8].HeaderText=objFun.ConvertGBBig("菜单管理");
						    DataGridInfo.Columns[9].HeaderText=objFun.ConvertGBBig("系统设置");
						    DataGridInfo.Columns[10].HeaderText=objFun.ConvertGBBig("成绩档案");
						    DataGridInfo.Columns[11].HeaderText=objFun.ConvertGBBig("权限管理");
						    DataGridInfo.Columns[12].HeaderText=objFun.ConvertGBBig("操作");
					    } 

 
					    if(strPower!="Y")
					    {
						    if(myUserStyle.Value=="Y") Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
						    else Response.Write("<script>alert('权限管理权限未开放！')</script>");
					    }
     
					    // A level of "C" adds an extra item with value "0", which LoadPower treats
					    // as no department filter.
					    objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					    if(myUserLevel.Value=="C")
					    {
						    ListItem newItem6=new ListItem("所有单位","0");
						    DDLDept.Items.Add(newItem6);
						    DDLDept.Items.FindByText("所有单位").Selected=true;
					    }
     					
					    LoadPower();
				    }
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside a quoted SQL literal, e.g. O'Neil becomes
		/// O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null) return value;
			return value.Replace("'","''");
		}

		private void LoadPower()
		{ 
			string strSelect;     
			// With strPower "Y", rows come from joining UserPower and UserInfo, skipping Flag 'B'
			// and UserLevel 'A'. A non-"0" department adds a DeptID subquery whose condition comes
			// from GetManagDeptID. Otherwise the same columns are selected but limited to an empty
			// user code.
			if(strPower=="Y")
			{ 
				if(DDLDept.SelectedItem.Value=="0")
					strSelect="select b.SysManager,b.UserName,a.UserCode,a.ManagUser,a.ManagMenu,a.ManagSysSet,a.ManagFolder,a.ManagPower from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
				else
					strSelect="select b.SysManager,b.UserName,a.UserCode,a.ManagUser,a.ManagMenu,a.ManagSysSet,a.ManagFolder,a.ManagPower from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A' and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}
			else
				strSelect="select b.SysManager,b.UserName,a.UserCode,a.ManagUser,a.ManagMenu,a.ManagSysSet,a.ManagFolder,a.ManagPower from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
			 
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cn=new SqlConnection(strConn);
			SqlDataAdapter ad=new SqlDataAdapter(strSelect,cn);
			DataSet ds=new DataSet();
			// Fill opens and closes the connection itself, so cn is never opened explicitly here.
			ad.Fill(ds,"PowerInfo");
			DataGridInfo.DataSource=ds.Tables["PowerInfo"].DefaultView;
			// DataBind is what sets PageCount, so the labels below must be built after it. With 25
			// rows and a page size of 10, PageCount is 3.
			DataGridInfo.DataBind();

			if(myUserStyle.Value=="Y")
			{  
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				// CurrentPageIndex is zero-based, so 1 is added to show page numbers starting at
				// 1.
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			cn.Dispose();ad.Dispose();ds.Dispose();
		}
 
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			// The grid data is not kept between requests, so every pager handler sets the index
			// and then calls LoadPower to requery.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Guarded so the index never goes below 0.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadPower();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Guarded so the index never passes the last page, PageCount-1.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadPower();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadPower();
		}
  
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reset to the first page because the new filter may return fewer pages than the
			// current index.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadPower();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//当鼠标停留时更改背景色
			if(e.Item.ItemIndex != -1) 
			{
				e.Item.Attributes.Add("onmouseover", "this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex%2==0)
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
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");
			} 

			// Only data rows carry the checkboxes; each cell is trimmed and then compared with
			// "Y".
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{ 
				CheckBox CBManagUser=(CheckBox)e.Item.FindControl("CBManagUser");
				CheckBox CBManagMenu=(CheckBox)e.Item.FindControl("CBManagMenu");
				CheckBox CBManagSysSet=(CheckBox)e.Item.FindControl("CBManagSysSet");
				CheckBox CBManagFolder=(CheckBox)e.Item.FindControl("CBManagFolder");
				CheckBox CBManagPower=(CheckBox)e.Item.FindControl("CBManagPower");
				// A row whose cell 13 is "Y" gets its ManagPower checkbox disabled.
				if(e.Item.Cells[13].Text=="Y") CBManagPower.Enabled=false;
				else CBManagPower.Enabled=true;

				// Cells 0 to 4 hold the five flags in the same order as the checkboxes CBManagUser
				// to CBManagPower.
				if(e.Item.Cells[0].Text.Trim()=="Y") CBManagUser.Checked=true;
				else CBManagUser.Checked=false;	
				if(e.Item.Cells[1].Text.Trim()=="Y") CBManagMenu.Checked=true;
				else CBManagMenu.Checked=false;	
				if(e.Item.Cells[2].Text.Trim()=="Y") CBManagSysSet.Checked=true;
				else CBManagSysSet.Checked=false;
				if(e.Item.Cells[3].Text.Trim()=="Y") CBManagFolder.Checked=true;
				else CBManagFolder.Checked=false;	
				if(e.Item.Cells[4].Text.Trim()=="Y") CBManagPower.Checked=true;
				else CBManagPower.Checked=false;	
			}
		}
		/// <summary>
		/// Bound to the grid's DeleteCommand, this saves the five checkboxes of the clicked row.
		/// Cell 5 supplies the UserCode used in the WHERE clause.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			string strUserCode=e.Item.Cells[5].Text.Trim();
			string strSql="update UserPower set ";

			CheckBox CBManagUser=(CheckBox)e.Item.FindControl("CBManagUser");
			CheckBox CBManagMenu=(CheckBox)e.Item.FindControl("CBManagMenu");
			CheckBox CBManagSysSet=(CheckBox)e.Item.FindControl("CBManagSysSet");
			CheckBox CBManagFolder=(CheckBox)e.Item.FindControl("CBManagFolder");
			CheckBox CBManagPower=(CheckBox)e.Item.FindControl("CBManagPower");
			// Every flag is always written as 'Y' or 'N'. With all boxes checked except Folder,
			// the set list becomes
			// ManagUser='Y',ManagMenu='Y',ManagSysSet='Y',ManagFolder='N',ManagPower='Y'.
			if(CBManagUser.Checked) strSql=strSql+" ManagUser='Y'";
			else strSql=strSql+" ManagUser='N'";
			if(CBManagMenu.Checked) strSql=strSql+",ManagMenu='Y'";
			else strSql=strSql+",ManagMenu='N'";
			if(CBManagSysSet.Checked) strSql=strSql+",ManagSysSet='Y'";
			else strSql=strSql+",ManagSysSet='N'";
			if(CBManagFolder.Checked) strSql=strSql+",ManagFolder='Y'";
			else strSql=strSql+",ManagFolder='N'";
			if(CBManagPower.Checked) strSql=strSql+",ManagPower='Y'";
			else strSql=strSql+",ManagPower='N'";  
 
			strSql=strSql+" where UserCode='"+SqlText(strUserCode)+"'";
			objFun.ExecuteSql(strSql);
			// A log row records the edited user code, the name from the cookie and the server's
			// current time as text.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+SqlText(strUserCode)+"]用户用户管理权限！','"+SqlText(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");
        
			// The grid is reloaded before the alert so the checkboxes show the values just saved.
			LoadPower();
			Response.Write("<script>alert('权限设定成功！')</script>");
 
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and control handlers are
			// attached before those events fire.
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
	}
}
