/*
 * Lists study plans for the signed-in user, with search, paging and batch delete. Page_Load reads
 * the user's cookies and looks up their add and manage rights in UserPower before anything else
 * runs, because LoadInfo uses those rights to filter the rows. The search, paging and delete
 * handlers each set the grid's CurrentPageIndex and then call LoadInfo, which queries
 * StudyPlanInfo again and rebinds the grid. Column 5 of each grid row holds the plan ID, which
 * both the edit link and the delete statements use.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	/// PlanList 的摘要说明。
	/// </summary>
	public class PlanList : System.Web.UI.Page
	{

		#region 声明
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
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImgNewStudyPlanB;
		/// <summary>
		/// "Y" when the user has add or manage rights, otherwise "N"; protected so the page markup
		/// can read it.
		/// </summary>
		protected string strPower="N";
		/// <summary>
		/// Add and manage flags come from the UserPower row for the user; anything other than "Y"
		/// counts as no right.
		/// </summary>
		private string strAddPower="N"; 
		private string strManagPower="N"; 
		/// <summary>
		/// Cookie fields are filled again on every request by Page_Load.
		/// </summary>
		private System.Web.HttpCookie myUserCode = null;		
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		private PublicFun objFun=new PublicFun();
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode");
			// Replaces the cookie built on the line above with the one the browser sent, which is
			// null if none was sent.
			myUserCode = Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];

			myDeptID= new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];

			myUserStyle= new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			// Without a user code, the top frame is sent to Index.htm and the response ends, so
			// nothing below runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			// Doubling single quotes keeps the user code inside the SQL string literal.
			strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagText");
			strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","AddText");
			if(strAddPower=="Y" || strManagPower=="Y")
				strPower="Y";
			else
				strPower="N";
			// Only the first request loads the list here; on postbacks the grid keeps its view
			// state and each handler reloads it.
			if(!Page.IsPostBack)
			{
				
				LoadInfo();
				// Returning false from the confirm dialog cancels the delete postback.
				LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所选学习任务吗？')==false) return false;}");
				txtQuery.Attributes.Add("onkeydown","SubmitKeyClick('ImgButQuery');");
			}
		}
		//载入列表
		private void LoadInfo()
		{
			string strSqlSub="";
			strSqlSub="select a.ID,a.PlanName,a.StudyLongTime,b.UserName,a.InputTime from StudyPlanInfo a,UserInfo b  where a.InputMan=b.UserCode ";
			if(this.txtQuery.Text.Trim()!="")
			{
				// The dropdown's selected value is used as the column to search, with the text
				// wrapped in % for a substring match.
				strSqlSub=strSqlSub + " and " + this.DDLQuery.SelectedItem.Value + " like '%" + objFun.CheckString(this.txtQuery.Text.Trim()) + "%'";
			}
			// With neither right, the query is limited to ID 0 and an alert is written to the
			// page; with manage rights no owner filter is added.
			if(strManagPower!="Y" && strAddPower!="Y")
			{
				strSqlSub=strSqlSub + " and a.ID=0"; 
				Response.Write("<script>alert('学习任务管理权限未开放！')</script>");
			}
			else if(strAddPower=="Y" && strManagPower=="N")
				strSqlSub=strSqlSub + " and a.InputMan='" + myUserCode.Value.Replace("'","''") + "'";

			strSqlSub +="  order by a.ID desc";
			
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myComm=new SqlDataAdapter(strSqlSub,myConn);
			DataSet MyDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed.
			myComm.Fill(MyDataSet,"StudyPlanInfo");
			DataGridInfo.DataSource=MyDataSet.Tables["StudyPlanInfo"].DefaultView;
			DataGridInfo.DataBind();
			// CurrentPageIndex is zero-based, so index 0 shows as page 1.
			this.labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>页";
			// The row count covers every page; PageCount is read after DataBind, e.g. 25 rows with
			// a page size of 10 gives 3 pages.
			this.labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + MyDataSet.Tables["StudyPlanInfo"].Rows.Count.ToString() + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;页&nbsp;&nbsp;";
			myComm.Dispose();    
			MyDataSet.Dispose();   
			myConn.Dispose();
		}

		#region//查询
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search starts at page 0, so the index never points past the end of a smaller
			// result.
			this.DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		#endregion

		#region//首页前页后页尾页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			LoadInfo();		
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// On the first page nothing happens.
				if(this.DataGridInfo.CurrentPageIndex>0)
				{
					this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
					LoadInfo();
				}
			}
			catch
			{
				// Any failure while paging falls back to reloading page 0.
				this.DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// On the last page nothing happens.
				if(this.DataGridInfo.CurrentPageIndex<this.DataGridInfo.PageCount-1)
				{
					this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex+1;
					LoadInfo();
				}
			}
			catch
			{
				this.DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no rows, PageCount - 1 is -1, which the grid rejects, so the catch falls
				// back to page 0.
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount-1;
				LoadInfo();
			}
			catch
			{
				this.DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}
		#endregion

		#region//列表、翻页、建库、修改、删除
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try
			{
				this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
				LoadInfo();
			}
			catch
			{
				this.DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		/// <summary>
		/// Sets up the row hover colours and turns the title into an edit link.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows; the header branch sets the
			// oldValue and singleValue attributes that the mouseout script reads back.
			if(e.Item.ItemIndex != -1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows both get white, so the alternating branches differ only in
				// which grid attribute restores the colour.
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
						
			// Only data rows hold the hours, title and ID cells.
			if(e.Item.ItemType== ListItemType.Item ||e.Item.ItemType== ListItemType.AlternatingItem)
			{
				// Cell 2 is the study time; the hours unit is appended for display.
				e.Item.Cells[2].Text=e.Item.Cells[2].Text + "小时";
				Label labTitleInfo=(Label)(e.Item.Cells[1].FindControl("labTitleInfo"));
				string strBText=HttpUtility.HtmlEncode(labTitleInfo.Text.Trim());
				// The title is HTML-encoded for both the link text and the tooltip; the link
				// passes the plan ID from cell 5 to EditInfo.
				labTitleInfo.Text="<a onclick=javascript:EditInfo('" + e.Item.Cells[5].Text + "','Y') href='#' title=\"" + strBText + "\">" + HttpUtility.HtmlEncode(labTitleInfo.Text) + "</a>";
			}
		}
		#endregion

		#region "删除所选内容"
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The button's own text records which mode it is in, so select and clear alternate on
			// each click.
			if(this.LBSelect.Text=="选中所有")
			{
				for(int i=0;i<this.DataGridInfo.Items.Count;i++)
				{
					CheckBox CheckBoxSelect=(CheckBox)(this.DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
					// Disabled checkboxes are left unchecked.
					if(CheckBoxSelect.Enabled==true)
						CheckBoxSelect.Checked=true;
				}
				this.LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<this.DataGridInfo.Items.Count;i++)
				{
					CheckBox CheckBoxSelect=(CheckBox)(this.DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
					CheckBoxSelect.Checked=false;
				}
				this.LBSelect.Text="选中所有";
			}
		
		}

		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int intSelected=0;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			System.Data.SqlClient.SqlCommand myCommand=null;
			for(int i=0;i<this.DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect=(CheckBox)(this.DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
				if(CheckBoxSelect.Checked==true)
				{
					intSelected=intSelected+1;
					// For each checked row, one batch deletes the plan's score rows, tips and
					// assigned users, then the plan itself.
					myCommand=new System.Data.SqlClient.SqlCommand("delete UserStudyFen where FormID=" + this.DataGridInfo.Items[i].Cells[5].Text.Trim() + " and ExamOrStudy='S';delete from SysTip where FormTable='StudyPlanInfo' and FormID=" + this.DataGridInfo.Items[i].Cells[5].Text.Trim() + ";delete from StudyUser where PlanID=" + this.DataGridInfo.Items[i].Cells[5].Text.Trim() + ";delete  from StudyPlanInfo where ID=" + this.DataGridInfo.Items[i].Cells[5].Text.Trim(),myConn);
					myCommand.ExecuteNonQuery();
				}
			}
			myConn.Close();
			myConn.Dispose();
			// When every row on the page was deleted, the grid returns to page 0 so the index does
			// not point past the new last page.
			if(this.DataGridInfo.Items.Count==intSelected)
				this.DataGridInfo.CurrentPageIndex=0;
			// Resets the select button, since the reload clears all checkboxes.
			this.LBSelect.Text="选中所有";
			LoadInfo();
		}
		#endregion
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired in InitializeComponent before base.OnInit, so they are in place
			// before the Load event fires.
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
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
