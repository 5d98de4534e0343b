/*
 * Lists users whose Flag is 'B' in a paged DataGrid and lets the operator delete them or set them
 * to Flag 'A', writing a SysLogInfo entry for each action. Page_Load reads the login cookies on
 * every request and redirects to Index.htm when the user code is missing. It also looks up
 * strPower, which LoadUserInfo later uses to decide which rows can appear. On the first request it
 * fills the department list, prepares texts and confirm prompts, then calls LoadUserInfo. Each
 * later postback handler changes the page index or the data and calls LoadUserInfo again to
 * rebuild the grid from the current filters.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// CheckUser 的摘要说明。
	/// </summary>
	public class CheckUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagUser;
		protected System.Web.UI.WebControls.Image ImgManagDept;
		protected System.Web.UI.WebControls.Image ImgManagWork;
		protected System.Web.UI.WebControls.Image ImgCheckUser;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBUse;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		/// <summary>
		/// Hold the login cookies read in Page_Load; their decoded values feed the queries, the log
		/// entries and the myUserStyle "Y" check that picks converted texts across the page.
		/// </summary>
		HttpCookie myUserCode = null;
		HttpCookie myUserName = null;
		HttpCookie myUserSex = null;
		HttpCookie myDeptID = null;
		HttpCookie myUserLevel = null;
		HttpCookie myUserStyle = null;
		HttpCookie myUserDeptName = null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Defaults to "N"; LoadUserInfo applies the normal user query only when this is "Y".
		/// </summary>
		string strPower="N";

	
		private void Page_Load(object sender, System.EventArgs e)
		{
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

			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];
			// A missing or empty user code ends the request: the script sends the top frame to
			// Index.htm, and Response.End stops the rest of the page from running.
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
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);
				// Runs on postbacks too, because the paging and button handlers call LoadUserInfo,
				// which reads strPower; quotes in the user code are doubled because it is placed
				// in the SQL text.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagUser");


        if (!IsPostBack)
        {

  
					// When CheckInfo returns anything but "Yes", only an alert is written and the
					// grid is not loaded on this first request.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{

					
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Level C users get an extra item with value "0"; LoadUserInfo adds no
					// department condition for "0", so choosing it lists every department.
					if(myUserLevel.Value=="C")
					{
						System.Web.UI.WebControls.ListItem listAllItem=new ListItem("--所有单位--","0");
						DDLDept.Items.Add(listAllItem);	
						DDLDept.Items.FindByText("--所有单位--").Selected=true;
					}
				
				
					if(myUserStyle.Value=="Y")
					{
						// Returning false cancels the postback when the prompt is declined, so
						// LBDel_Click runs only after confirmation.
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除所有选中人员吗") + "？')==false) return false;}"); 
						LBUse.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定启用所有选中人员吗") + "？')==false) return false;}"); 
						
						ImgManagUser.ImageUrl="../image/BigImg/Head/ManagUserA.gif";
						ImgManagDept.ImageUrl="../image/BigImg/Head/ManagDeptA.gif";
						ImgManagWork.ImageUrl="../image/BigImg/Head/ManagWorkA.gif";
						ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";

						ImgCheckUser.ImageUrl="../image/BigImg/Head/CheckUserB.gif";
						
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						for(int i=0;i<DDLQuery.Items.Count;i++)
						    DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
				
						// Header texts are set by index, so the column order in the markup
						// matters: column 1 holds the user code that LBDel_Click and LBUse_Click
						// read from Cells[1], and LoadUserInfo checks column 7 for "Y".
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("准考证号");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("用户姓名");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("所属部门");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("所属职务");
						DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("用户级别");
						DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("使用状态");
						LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
						LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
						LBUse.Text=objFun.ConvertGBBig(LBUse.Text);
						
						
						
					}
					else
					{
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中人员吗？')==false) return false;}"); 
						LBUse.Attributes.Add("onclick","javascript:{if(confirm('确定启用所有选中人员吗？')==false) return false;}"); 
					}
					LoadUserInfo();
					}
				}
			}
			
		}
		/// <summary>
		/// Builds the select from the current filters, fills a DataSet, binds it at
		/// DataGridInfo.CurrentPageIndex, writes record and page counts, then sets each row's check
		/// box; callers set the page index before calling.
		/// </summary>
		private void LoadUserInfo()
		{
			string strSql="";
			if(strPower=="Y")
				strSql = "select a.ID,a.UserCode,a.UserName,b.DeptName,a.Worker,UserLevel=case a.UserLevel when 'A' then '考生' when 'B' then '老师'  when 'C' then '管理员' end ,Flag=case a.Flag when 'A' then '正常' when 'B' then '禁用' end,a.SysManager from UserInfo a,DeptInfo b where a.DeptID=b.ID ";
			else
			{
				// Without the power flag, the a.ID=0 condition restricts the result to rows whose
				// ID is 0, and an alert is written.
				strSql = "select a.ID,a.UserCode,a.UserName,b.DeptName,a.Worker,UserLevel=case a.UserLevel when 'A' then '考生' when 'B' then '老师'  when 'C' then '管理员' end ,Flag=case a.Flag when 'A' then '正常' when 'B' then '禁用' end,a.SysManager from UserInfo a,DeptInfo b where a.ID=0 and a.DeptID=b.ID ";
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('" + objFun.ConvertGBBig("用户管理权限未开放") + "！')</script>");
				else
					Response.Write("<script>alert('用户管理权限未开放！')</script>");		
			}
			// The department condition from GetManagDeptID is wrapped in parentheses so it stays
			// one term among the AND conditions.
			if(DDLDept.SelectedItem.Value!="0")
				strSql += " and (" + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ")";
			bool bLikeQuery=false;
			if(txtQuery.Text.Trim()!="")
				if(DDLQuery.SelectedItem.Value.Trim()=="UserLevel")
				{
					// Level searches compare the whole trimmed text with fixed labels and map them
					// to codes, e.g. the teacher label adds a.UserLevel='B'; text that matches no
					// label adds no condition.
					switch (txtQuery.Text.Trim())
					{
						case "学生":
						case "考生":
							strSql+=" and a.UserLevel='A'";
							break;
						case "老师":
							strSql+=" and a.UserLevel='B'";
							break;
						case "管理员":
							strSql+=" and a.UserLevel='C'";
							break;
					}
				}
				else
				{
					// Any other field uses the selected item's value as the column expression in a
					// LIKE against @Query, which is bound below as the text wrapped in %, so "li"
					// becomes "%li%" and matches anywhere.
					strSql+=" and " + DDLQuery.SelectedItem.Value + " like @Query";
					bLikeQuery=true;
				}
			
			// Added to every query, so only Flag 'B' users are listed; when LBUse_Click sets Flag
			// to 'A', those users drop out on the next load.
			strSql+=" and a.Flag='B'";
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection  myConn=new SqlConnection (strConn);
			SqlDataAdapter myDataAdapter=new SqlDataAdapter(strSql,myConn);
			if(bLikeQuery)
				myDataAdapter.SelectCommand.Parameters.AddWithValue("@Query","%" + txtQuery.Text.Trim() + "%");
			DataSet myDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			myDataAdapter.Fill(myDataSet,"UserInfo");
			

			// If the stored page index is past the pages of the new result, as after filtering or
			// deleting shrinks it, DataBind throws; the catch falls back to the first page and
			// binds again.
			try
				{
					DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
					DataGridInfo.DataBind();
				}
				catch
				{
					DataGridInfo.CurrentPageIndex=0;
					DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
					DataGridInfo.DataBind();
				}
			
			if(myUserStyle.Value=="Y")
			{
				// Rows.Count is the total across all pages, while PageCount comes from the grid
				// after binding, e.g. 23 rows at a page size of 10 show 23 records and 3 pages.
				labRescordCount.Text=objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + myDataSet.Tables["UserInfo"].Rows.Count + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;" + objFun.ConvertGBBig("页")+ "&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+ "<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>" + objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>" + myDataSet.Tables["UserInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
			}
				
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();	
			
			CheckBox CheckBoxSelect;	
			// Runs after binding, so it covers only the rows of the current page; rows with "Y" in
			// column 7 get a disabled box, which the select-all in LBSelect_Click skips.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(DataGridInfo.Items[i].Cells[7].Text.Trim()=="Y")
					CheckBoxSelect.Enabled=false;
				else
					CheckBoxSelect.Enabled=true;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers before base.OnInit, so they are in place
		/// before Load and the postback events fire.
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBUse.Click += new System.EventHandler(this.LBUse_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadUserInfo();
		}

		/// <summary>
		/// The header item has ItemIndex -1 and binds before the data rows; it stores the colours
		/// on the grid that each row's onmouseout reads back by element id. Both branches and both
		/// attributes use the same white, so alternate rows look the same.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex != -1) 
			{ 
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2==0)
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
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new department changes the result set, so paging restarts at the first page.
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();	
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();	
		}

		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The current link text decides the direction, and both the plain and the converted
			// form are accepted; after acting, the text flips to the opposite label.
			if(LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Only enabled boxes are checked, so rows disabled in LoadUserInfo stay
					// unselected; the clearing branch below unchecks every box.
					if(CheckBoxSelect.Enabled)
						CheckBoxSelect.Checked=true;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
	    			LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					CheckBoxSelect.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
	    			LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Deletes each checked row's user from UserInfo and UserPower over one open connection,
		/// writes one log entry per user through objFun.ExecuteSql, then reloads the grid.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int iCount=0;
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection (strConn);
			myConn.Open();
			SqlCommand    myCommand=null;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(CheckBoxSelect.Checked)
				{
					iCount++;
					myCommand=new SqlCommand 
						("delete  from UserInfo where UserCode=@UserCode;Delete from UserPower where UserCode=@UserCode"
						  ,myConn);
					// Cells[1] holds the user code; the same parameter feeds both statements in
					// the batch.
					myCommand.Parameters.AddWithValue("@UserCode",DataGridInfo.Items[i].Cells[1].Text.Trim());
					myCommand.ExecuteNonQuery();
					// The user code and user name have their quotes doubled because they are
					// placed in the SQL string; EditDate is DateTime.Now as text.
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除[" + DataGridInfo.Items[i].Cells[1].Text.Trim().Replace("'","''") + "]用户信息！','" + myUserName.Value.Replace("'","''") +  "','" + DateTime.Now +"')");
				
				}
			}
			if(myCommand!=null)
				myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			
			// If every row on the page was deleted, the index returns to 0; e.g. after deleting
			// all 4 rows of the last page, the old index would point past the end.
			if(DataGridInfo.Items.Count==iCount)
				DataGridInfo.CurrentPageIndex=0;
			// The rebound grid starts with every box cleared, so the link text returns to the
			// select-all label.
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
    			LBSelect.Text="选中所有";
			LoadUserInfo();	
		}

		/// <summary>
		/// Sets each checked user's Flag to 'A', logs it, and passes the user code to AddUserPaper
		/// and AddUserWorkPaper; because the list shows only Flag 'B', these users drop out on the
		/// reload.
		/// </summary>
		private void LBUse_Click(object sender, System.EventArgs e)
		{
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection (strConn);
			myConn.Open();
			SqlCommand    myCommand=null;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(CheckBoxSelect.Checked)
				{
					myCommand=new SqlCommand 
						("Update UserInfo set Flag='A' where UserCode=@UserCode"
						  ,myConn);
					myCommand.Parameters.AddWithValue("@UserCode",DataGridInfo.Items[i].Cells[1].Text.Trim());
					myCommand.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('启用[" + DataGridInfo.Items[i].Cells[1].Text.Trim().Replace("'","''") + "]用户信息！','" + myUserName.Value.Replace("'","''") +  "','" + DateTime.Now +"')");

					//考生作试卷与作业
					objFun.AddUserPaper(DataGridInfo.Items[i].Cells[1].Text.Trim());
					objFun.AddUserWorkPaper(DataGridInfo.Items[i].Cells[1].Text.Trim());			
				}
			}
			if(myCommand!=null)
				myCommand.Dispose();
			myConn.Close();
			
			LoadUserInfo();	
			
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
    			LBSelect.Text="选中所有";
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();	
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Previous and next move only while the index stays within 0 to PageCount-1, while
			// first and last set those bounds directly.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadUserInfo();	
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadUserInfo();	
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadUserInfo();	
		}


	}
}
