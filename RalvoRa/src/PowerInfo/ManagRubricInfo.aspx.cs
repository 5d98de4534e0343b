/*
 * Lets a user with management rights view and change three question-bank permission flags (add,
 * check, manage) for users, filtered by department, in a paged DataGrid. Page_Load reads the login
 * cookies and the caller's ManagPower flag into fields, and on first load sets up labels and the
 * department list before calling LoadPower. LoadPower is the single place that queries UserPower
 * joined with UserInfo, binds the grid and refreshes the record and page labels. Every paging,
 * department and save handler changes grid state first and then calls LoadPower to rebind, and
 * ItemDataBound turns each row's Y/N cells into checkbox states.
 */
namespace RalvoRa.PowerInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	/// Code-behind page whose handlers are wired in InitializeComponent; all state beyond the grid
	/// and dropdown lives for one request only.
	/// </summary>
	public class ManagRubricInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Cookie fields are filled from the request in Page_Load and URL-decoded in place, so
		/// later reads see decoded values.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null; 
		private HttpCookie myUserLevel=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load reads ManagPower; the warning and LoadPower treat anything
		/// other than "Y" as no access.
		/// </summary>
		private string strPower="N";
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImgRubric;
		protected System.Web.UI.WebControls.Image ImgSubject;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImgBook;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName= new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID= new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle= new HttpCookie("ExamUserStyleInfo"); 
			myUserStyle=Request.Cookies["ExamUserStyleInfo"]; 
			myUserSex= new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"]; 
			myUserLevel= new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"]; 
			// Without a user-code cookie the response becomes a script that sends the top window
			// to Index.htm, and Response.End stops the rest of the page.
			if (myUserCode == null || myUserCode.Value =="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
				// Single quotes in the user code are doubled so the value stays inside the SQL
				// string literal.
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+Convert.ToString(myUserCode.Value).Replace("'","''")+"'","ManagPower");
				if (!IsPostBack)
				{
					// If CheckInfo does not return "Yes", the page shows an alert and returns
					// before the department list and grid are loaded.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					// When the style cookie is "Y", every visible caption, including the grid
					// headers for columns 3 to 8, is passed through ConvertGBBig.
					if (myUserStyle.Value=="Y")
					{
						ImgRubric.ImageUrl="../image/BigImg/Head/RubricPowerB.gif";
						ImgBook.ImageUrl="../image/BigImg/Head/BookPowerA.gif";
						ImgSubject.ImageUrl="../image/BigImg/Head/SubjectPowerA.gif";
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("准考证号");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("人员姓名");
						DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("添加题库信息");
						DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("审核题库信息");
						DataGridInfo.Columns[7].HeaderText=objFun.ConvertGBBig("管理题库信息");
						DataGridInfo.Columns[8].HeaderText=objFun.ConvertGBBig("操作");
					}

					// The else belongs to the inner if, so both branches run only when strPower is
					// not "Y".
					if (strPower!="Y")
						if (myUserStyle.Value=="Y") 
							Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
						else
							Response.Write("<script>alert('权限管理权限未开放！')</script>");
					// Department choices come from LoadDeptInfo, which is given the caller's
					// department, user code and level.
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Level "C" users get an extra entry with value "0", preselected; LoadPower
					// treats "0" as no department filter.
					if (myUserLevel.Value=="C")
					{
						ListItem lit=new ListItem("所有单位","0");
						DDLDept.Items.Add(lit);
						DDLDept.Items.FindByText("所有单位").Selected=true;
					}								
					// The grid is bound only on the first request; postbacks rebind through the
					// event handlers instead.
					LoadPower();
				}
			}
		}

		private void LoadPower()
		{
			string StrSql="";
			// Without the power the fixed query is used and the department filter is not
			// consulted; with it, value "0" lists all users except Flag 'B' and UserLevel 'A', and
			// any other value adds a DeptInfo subquery whose condition GetManagDeptID builds.
			if (strPower!="Y")
				StrSql="select b.UserName,a.UserCode,a.CheckRubric,a.AddRubric,a.ManagRubric from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
			else
				if (DDLDept.SelectedItem.Value=="0")
					StrSql="select b.UserName,a.UserCode,a.CheckRubric,a.AddRubric,a.ManagRubric from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
				else
					StrSql="select b.UserName,a.UserCode,a.CheckRubric,a.AddRubric,a.ManagRubric from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'  and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection MyConn=new SqlConnection(strConn);
			SqlDataAdapter MyCommand=new SqlDataAdapter(StrSql,MyConn);
			DataSet ds=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed.
			MyCommand.Fill(ds,"PowerInfo");
			DataGridInfo.DataSource = ds.Tables["PowerInfo"].DefaultView;
			DataGridInfo.DataBind();
			if (myUserStyle.Value=="Y")
			{
				// PageCount is read after DataBind; with 23 rows and a page size of 10 it is 3,
				// and CurrentPageIndex 0 is shown as page 1.
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else	
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			MyCommand.Dispose();
			ds.Dispose();
			MyConn.Dispose();
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// On the first page nothing happens and the grid is not reloaded.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadPower();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// With PageCount 3 and index 2, 2 < 2 fails, so the last page stays put.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadPower();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// PageCount comes from the previous bind, which keeps the same data as this rebind.
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount - 1;
			LoadPower();
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Returns to the first page because the old index may exceed the page count of the new
			// department's result.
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
			// Header, footer and pager items have ItemIndex -1; that branch stores the grid
			// attributes that the rows' onmouseout scripts read to restore their colour.
			if(e.Item.ItemIndex != -1)
			{  
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows read different attributes, oldValue and singleValue, both set
				// to the same white here.
				if(e.Item.ItemIndex % 2 == 0)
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

			// Only data rows carry the three checkboxes, so header and pager items are skipped.
			if(e.Item.ItemType==ListItemType.Item |e.Item.ItemType==ListItemType.AlternatingItem)
			{
				CheckBox CBAddRubric;
				CheckBox CBCheckRubric;
				CheckBox CBManagRubric;
				CBAddRubric=(CheckBox)e.Item.FindControl("CBAddRubric");
				CBCheckRubric=(CheckBox)e.Item.FindControl("CBCheckRubric");
				CBManagRubric=(CheckBox)e.Item.FindControl("CBManagRubric");
				// Cells 0, 1 and 2 drive CBAddRubric, CBCheckRubric and CBManagRubric; the cell
				// text is trimmed before comparison, and anything other than "Y" clears the box.
				if (e.Item.Cells[0].Text.Trim()=="Y")
					CBAddRubric.Checked=true;
				else
					CBAddRubric.Checked=false;
				if (e.Item.Cells[1].Text.Trim()=="Y")
					CBCheckRubric.Checked=true;
				else
					CBCheckRubric.Checked=false;
				if (e.Item.Cells[2].Text.Trim()=="Y")
					CBManagRubric.Checked=true;
				else
					CBManagRubric.Checked=false;
			}
		}


		/// <summary>
		/// Wired to the grid's DeleteCommand, this saves the row's three checkbox states rather
		/// than removing anything.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 3 holds the row's user code, the column headed 准考证号.
			string UserCode=e.Item.Cells[3].Text.Trim();
			string StrSql="update UserPower set ";
			CheckBox CBAddRubric;
			CheckBox CBCheckRubric;
			CheckBox CBManagRubric;
			CBAddRubric=(CheckBox)e.Item.FindControl("CBAddRubric");
			CBCheckRubric=(CheckBox)e.Item.FindControl("CBCheckRubric");
			CBManagRubric=(CheckBox)e.Item.FindControl("CBManagRubric");
			// The first flag has no leading comma and the rest do; with boxes checked, unchecked,
			// checked the statement reads "update UserPower set
			// AddRubric='Y',CheckRubric='N',ManagRubric='Y' where UserCode='…'".
			if(CBAddRubric.Checked)
				StrSql=StrSql+" AddRubric='Y'";
			else
				StrSql=StrSql+" AddRubric='N'";
			if(CBCheckRubric.Checked)
				StrSql=StrSql+",CheckRubric='Y'";
			else
				StrSql=StrSql+",CheckRubric='N'";
			if(CBManagRubric.Checked)
				StrSql=StrSql+",ManagRubric='Y'";
			else
				StrSql=StrSql+",ManagRubric='N'";
			StrSql=StrSql+" where UserCode='"+UserCode.Replace("'","''")+"'"; 
			objFun.ExecuteSql(StrSql);
			// Logs the change with the edited user code, the current user's name and the server's
			// current time as a string.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+UserCode.Replace("'","''")+"]用户题库管理权限！','"+Convert.ToString(myUserName.Value).Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
			// Rebinding after the update makes the checkboxes reflect what was stored.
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
			// InitializeComponent runs before base.OnInit so that all handlers, Page_Load
			// included, are attached before the Load and postback events fire.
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
