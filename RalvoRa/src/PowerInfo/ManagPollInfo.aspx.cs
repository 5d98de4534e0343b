/*
 * Shows a paged grid of users with two Y/N flags, AddPoll and ManagPoll, taken from UserPower
 * joined to UserInfo, and lets a user with ManagPower "Y" change these flags row by row. Page_Load
 * reads the login cookies, sends the browser to Index.htm when the user-code cookie is missing or
 * empty, and on first load fills the department list and calls LoadPower. LoadPower is the one
 * path that queries and binds the grid. Each paging, department and save handler sets
 * CurrentPageIndex first and then calls LoadPower again. strPower is looked up on every request
 * and decides which query LoadPower runs.
 */
namespace RalvoRa.PowerInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Data.SqlClient;

	public class ManagPollInfo : System.Web.UI.Page
	{
 
		#region 声明全局变量
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
 
		/// <summary>
		/// Login cookies read in Page_Load. Only myUserCode is checked for null there, so the
		/// others are expected to exist whenever the user-code cookie does.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun(); 
		/// <summary>
		/// ManagPower flag of the current user, reloaded on each request in Page_Load. It stays "N"
		/// until then, and only "Y" lets LoadPower list users.
		/// </summary>
		private string strPower="N";
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
 			//
			//Get user information
			//
			myUserCode = new HttpCookie("ExamUserCode");
			// The HttpCookie built on the line above is replaced at once by the request's cookie,
			// which is null when the browser sent none.
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle= new HttpCookie("ExamUserStyleInfo");
			myUserStyle= Request.Cookies["ExamUserStyleInfo"];
			myUserSex= new HttpCookie("ExamUserSex");
			myUserSex= Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel= Request.Cookies["ExamUserLevel"];
 			// Without a user code, a script sends the top window to Index.htm and Response.End
 			// stops the request, so nothing below runs.
 			if (myUserCode==null||myUserCode.Value=="") 
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// 在此处放置初始化页的用户代码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				// Runs on postbacks too, so every handler that calls LoadPower sees the current
				// ManagPower value. Single quotes are doubled to keep the code inside the SQL
				// literal.
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPower");
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", only an alert is written and neither
					// departments nor the grid are loaded.
					if(objFun.CheckInfo()!="Yes") 
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Lacking the power only raises an alert. Loading goes on, and LoadPower
						// then runs its query that requires an empty UserCode.
						if(strPower!="Y")
						{
							if(myUserStyle.Value=="Y") 
								Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
							else
								Response.Write("<script>alert('权限管理权限未开放！')</script>");
						}
 						//加载部门信息
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" users get an extra item with value "0", selected, which
						// LoadPower reads as all departments.
						if(myUserLevel.Value=="C")
						{
							ListItem lItem =new ListItem("所有单位","0");
							DDLDept.Items.Add(lItem);
							DDLDept.Items.FindByText("所有单位").Selected=true;
						}
						//加载权限信息
						LoadPower();
					}
				}
			}
		}
		/////////////////////////////////////////////////////////////
		//
		//加载权限信息
		//
		/////////////////////////////////////////////////////////////
		private void LoadPower()
		{
			string strSql="";
			// One of three queries is chosen. With department "0", it lists every user whose Flag
			// is not 'B' and whose level is not 'A'. Otherwise the same list is limited to the
			// DeptInfo IDs matched by the condition GetManagDeptID returns. Without the power,
			// only rows with an empty UserCode can match.
			if(strPower=="Y")
			{
				if(DDLDept.SelectedItem.Value=="0") 
					strSql="select b.UserName,a.UserCode,a.AddPoll,a.ManagPoll from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
				else
					strSql="select b.UserName,a.UserCode,a.AddPoll,a.ManagPoll from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'  and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}
			else
				strSql="select b.UserName,a.UserCode,a.AddPoll,a.ManagPoll from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
 			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection	myConn = new SqlConnection(strConn);
			SqlDataAdapter	MyCommand =new SqlDataAdapter(strSql,myConn);
			DataSet			MyDataSet = new DataSet();
			// The full result is bound on each call and the grid shows the page at
			// CurrentPageIndex, so callers set that index before calling.
			MyCommand.Fill(MyDataSet,"PowerInfo");
			DataGridInfo.DataSource=MyDataSet.Tables["PowerInfo"].DefaultView;
			DataGridInfo.DataBind();
 			// The labels show row count, page count and the 1-based current page. For example, 45
 			// rows at a page size of 20 give 3 pages, and index 2 shows as page 3. With style "Y"
 			// the fixed text goes through ConvertGBBig.
 			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+MyDataSet.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+MyDataSet.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			// Fill opens and closes the connection itself, so only disposal remains here.
			MyCommand.Dispose();
			MyDataSet.Dispose();
			myConn.Dispose();
		}
		////////////////////////////////////////////////////////////
		//
		//End of 加载权限信息
		//
		////////////////////////////////////////////////////////////
		////////////////////////////////////////////////////////////
		//
		//分页控件(页的切换)
		//
		///////////////////////////////////////////////////////////
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}

		/// <summary>
		/// On the first page nothing changes and no reload happens.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// 将 CurrentPageIndex 属性设置为小于当前值。
			if(DataGridInfo .CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex -=1;
				LoadPower();
			}
		}

		/// <summary>
		/// Moves only when a later page exists, PageCount - 1 being the last index from the
		/// previous bind.
		/// </summary>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// 将 CurrentPageIndex 属性设置为大于当前值。
			if(DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))
			{
				DataGridInfo.CurrentPageIndex +=1;
				LoadPower();
			}
		}

		/// <summary>
		/// Uses PageCount from the previous bind to jump to the last index.
		/// </summary>
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// 将 CurrentPageIndex 属性设置为控件中的最后一页。
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadPower();
		}
		////////////////////////////////////////////////////////////
		//
		//End of 分页控件
		//
		///////////////////////////////////////////////////////////

		
		
		
		//////////////////////////////////////////////////////////
		//下拉框事件
		//////////////////////////////////////////////////////////
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A different department can have fewer pages, so paging restarts at index 0 before
			// the reload.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}
		//////////////////////////////////////////////////////////
		//End of 下拉框事件
		//////////////////////////////////////////////////////////
		//
		//数据列表事件
		//
		//////////////////////////////////////////////////////////
		private void DataGridInfo_PageIndexChanged(Object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadPower();
		}
 		//DataGrid的数据绑定到时的事件
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex -1 marks header and footer items. These only seed the grid's oldValue and
			// singleValue attributes, which the rows' onmouseout scripts read back. Data rows get
			// a hover color and restore it on leave. Even rows read singleValue and odd rows read
			// oldValue, and both hold #FFFFFF.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex%2==0) 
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
			//单元格绑定
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item  )
			{
				// Cells 0 and 1 supply the flag text. A trimmed value of "Y" ticks CBAddPoll or
				// CBManagPoll, and any other value clears it.
				CheckBox lCBWPower=(CheckBox)e.Item.FindControl("CBAddPoll");
				CheckBox lCBSPower=(CheckBox)e.Item.FindControl("CBManagPoll");
				if(e.Item.Cells[0].Text.Trim()=="Y") 
					lCBWPower.Checked=true;
				else
					lCBWPower.Checked=false;

				if(e.Item.Cells[1].Text.Trim()=="Y") 
					lCBSPower.Checked=true;
				else
					lCBSPower.Checked=false;
			}
		}
		/// <summary>
		/// Writes both checkbox states of one row back to UserPower for the user code in cell 2,
		/// then adds a SysLogInfo row with the editor's name and the current time. For example,
		/// AddPoll ticked and ManagPoll clear give "AddPoll='Y',ManagPoll='N'".
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strUserCode=e.Item.Cells[2].Text.Trim();
			string strSql="update UserPower set ";
			CheckBox lCBWPower=(CheckBox)e.Item.FindControl("CBAddPoll");
			CheckBox lCBSPower=(CheckBox)e.Item.FindControl("CBManagPoll");

			if(lCBWPower.Checked) 
				strSql=strSql+" AddPoll='Y'";
			else
				strSql=strSql+" AddPoll='N'";	
			if(lCBSPower.Checked) 
				strSql=strSql+",ManagPoll='Y'";
			else
				strSql=strSql+",ManagPoll='N'";		
			strSql=strSql+" where UserCode='"+strUserCode.Replace("'","''")+"'";
			objFun.ExecuteSql(strSql);
            objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+strUserCode.Replace("'","''")+"]用户在线调查权限！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");    
			//重载数据
			LoadPower();
			//提示信息
			Response.Write("<script>alert('权限设定成功！')</script>");
		}
		//////////////////////////////////////////////////////////
		//End of 数据列表事件
		//////////////////////////////////////////////////////////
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
