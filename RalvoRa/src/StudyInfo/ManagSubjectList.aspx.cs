/*
 * Shows a paged, searchable grid of e-textbook records (BookInfo rows joined to their SubjectType
 * entry in TypeList) and lets users with add or manage rights delete them. Page_Load reads the
 * login cookies, sends the browser to Index.htm when the user-code cookie is missing or empty,
 * loads the user's add and manage flags, and reads the type filter from the ID request value.
 * LoadInfo rebuilds the query from those flags, the type filter and the search box, then binds the
 * grid and refreshes the page labels. Every search, paging and delete handler sets
 * CurrentPageIndex first and then calls LoadInfo again.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	/// ManagSubject 的摘要说明。
	/// </summary>
	public class ManagSubjectList : System.Web.UI.Page
	{
	
		#region 声明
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
		protected string strPower="N";
		/// <summary>
		/// Holds "Y" or another value from UserPower. Page_Load sets this and the manage flag on
		/// every request, before postback event handlers run, so DeleteCommand and LoadInfo see
		/// current values.
		/// </summary>
		private string strAddPower="N"; 
		private string strManagPower="N"; 
		/// <summary>
		/// A value of 0 lists every subject type; any other value limits the list to that TypeList
		/// ID.
		/// </summary>
		private int intTypeID=0;
		private System.Web.HttpCookie myUserCode = null;		
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		private PublicFun ObjFun=new PublicFun();

		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode");
			// This replaces the new cookie with the one the browser sent, which is null if it was
			// not sent; only the user-code cookie is checked below.
			myUserCode = Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];

			myDeptID= new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];

			myUserStyle= new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Reloads the top frame at the index page and ends the response, so nothing below
				// runs for a user who is not logged in.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// The cookie values are stored URL-encoded and are decoded in place before use.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			//管理权限
			strManagPower=ObjFun.GetValues("select ManagText from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagText");
			strAddPower=ObjFun.GetValues("select AddText from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","AddText");
			// This is read on postbacks too, so the type filter from the query string applies to
			// every reload.
			intTypeID=Convert.ToInt32(Request["ID"].ToString());
			if(!Page.IsPostBack)
			{
				
				LoadInfo();
				// Control attributes persist through view state, so the Enter-key hook is added
				// only on the first load.
				txtQuery.Attributes.Add("onkeydown","SubmitKeyClick('ImgButQuery');");
			}
		}
		//载入列表
		private void LoadInfo()
		{
			string strSqlSub="";
			if(intTypeID==0)
				strSqlSub="select a.ID,a.SubjectName,a.InputUnit,a.InputUser from BookInfo a,TypeList b where a.SubjectTypeID=b.ID and b.Flag='SubjectType'";
			else
				strSqlSub="select a.ID,a.SubjectName,a.InputUnit,a.InputUser from BookInfo a,TypeList b where a.SubjectTypeID=b.ID and b.Flag='SubjectType' and b.ID=" + intTypeID;
			// There are three cases. With neither flag "Y", the "a.ID=0" condition keeps out
			// normal rows and an alert is written. With add "Y" and manage "N", the list is
			// limited to the user's own types. Otherwise no extra condition is added.
			if(strAddPower!="Y" && strManagPower!="Y")
			{
				strSqlSub=strSqlSub + " and a.ID=0"; 
				Response.Write("<script>alert('电子教材管理权限未开放！')</script>");
			}
			else if(strAddPower=="Y" && strManagPower=="N")
			{
				// EditUserCode is matched as a comma-wrapped list. For example, ",u1,u2," matches
				// the pattern for user u1, and InputUser matches the type's creator.
				strSqlSub=strSqlSub + " and (b.EditUserCode like '%," + myUserCode.Value.Replace("'","''") +",%' or b.InputUser='" + myUserCode.Value.Replace("'","''") + "')";
			}
			if(this.txtQuery.Text.Trim()!="")
			{
				// The dropdown value is used as the column name, and the search text passes
				// through CheckString before it goes into the LIKE pattern.
				strSqlSub=strSqlSub + " and " + this.DDLQuery.SelectedItem.Value + " like '%" + ObjFun.CheckString(this.txtQuery.Text.Trim()) + "%'";
			}
			strSqlSub +="  order by a.SortInfo,a.ID desc";
			
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myComm=new SqlDataAdapter(strSqlSub,myConn);
			DataSet MyDataSet=new DataSet();
			myComm.Fill(MyDataSet,"SubjectInfo");
			// The grid pages the full result itself, using whatever CurrentPageIndex the caller
			// set before calling LoadInfo.
			DataGridInfo.DataSource=MyDataSet.Tables["SubjectInfo"].DefaultView;
			DataGridInfo.DataBind();
			this.labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>页";
			// Rows.Count is the total for all pages, not for the page shown.
			this.labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + MyDataSet.Tables["SubjectInfo"].Rows.Count.ToString() + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;页&nbsp;&nbsp;";
			// Fill opened and closed the connection itself, so only disposal remains.
			myComm.Dispose();    
			MyDataSet.Dispose();   
			myConn.Dispose();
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
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region//查询
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new filter can shrink the result, so the search goes back to the first page.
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
				// This guard stops the index from going below page 0.
				if(this.DataGridInfo.CurrentPageIndex>0)
				{
					this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
					LoadInfo();
				}
			}
			catch
			{
				// On any error during paging, the grid falls back to the first page.
				this.DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This guard stops at the last page, which is PageCount-1.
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
				// When there are no pages, -1 is rejected by the grid and the catch falls back to
				// page 0.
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

		#region//列表、翻页、修改、删除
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

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer rows. The header branch stores the two restore
			// colours on the grid, and onmouseout on data rows reads them back: even rows use
			// singleValue and odd rows use oldValue.
			if(e.Item.ItemIndex != -1)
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
						
			if(e.Item.ItemType== ListItemType.Item ||e.Item.ItemType== ListItemType.AlternatingItem)
			{
				// The cell layout is: 0 is the title label, 1 and 2 are text columns, 3 is the
				// edit link, 4 is the delete button and 5 is the record ID.
				LinkButton LBDel=(LinkButton)(e.Item.Cells[4].FindControl("LBDel"));
				LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
				Label labTitleInfo=(Label)(e.Item.Cells[0].FindControl("labTitleInfo"));
				string strBText=labTitleInfo.Text.Trim();
				// Titles over 20 characters are cut. For example, a 25-character title shows its
				// first 20 characters plus "…", and the full text appears in the tooltip.
				if(strBText.Length>20)
				{
					labTitleInfo.Text="<a href='FrmManagShowSubject.aspx?SubjectID=" + e.Item.Cells[5].Text + "' target='mainFrame' title='" + Server.HtmlEncode(strBText).Replace("'","&#39;") + "'>" + Server.HtmlEncode(labTitleInfo.Text.Substring(0,20)).Replace("'","&#39;") + "…</a>";
				}
				else
				{
					labTitleInfo.Text="<a href='FrmManagShowSubject.aspx?SubjectID=" + e.Item.Cells[5].Text + "' target='mainFrame' title='" + Server.HtmlEncode(strBText).Replace("'","&#39;") + "'>" + Server.HtmlEncode(labTitleInfo.Text).Replace("'","&#39;") + "</a>";
				}
				e.Item.Cells[3].Text="<a href='FrmNewSubject.aspx?ID=" + e.Item.Cells[5].Text +"'>修改</a>";
				// Column 1 is cut at 10 characters and column 2 at 8, with the full text kept in
				// the title attribute.
				if(e.Item.Cells[1].Text.Length>10)
					e.Item.Cells[1].Text="<a title='" + Server.HtmlEncode(e.Item.Cells[1].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,10)) + "…</a>";
				if(e.Item.Cells[2].Text.Length>8)
					e.Item.Cells[2].Text="<a title='" + Server.HtmlEncode(e.Item.Cells[2].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,8)) + "…</a>";
			}
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rights are checked again on the server, because the delete button is rendered for
			// every row.
			if(strAddPower=="Y" || strManagPower=="Y")
			{
				int intID=Convert.ToInt32(e.Item.Cells[5].Text);
				// A book is deleted only when no type-'A' study plan refers to it and it has no
				// BookItem rows. An empty result from GetValues is taken to mean no row was found.
				if(ObjFun.GetValues("select ID from StudyPlanInfo where StudyType='A' and StudyDocID=" + intID,"ID")=="")
				{
					if(ObjFun.GetValues("select ID from BookItem where SubjectID=" + intID,"ID")=="")
					{
						ObjFun.ExecuteSql("Delete from BookInfo  where ID=" + intID + ";delete from BookItem where SubjectID=" + intID);
						// If the only row on a later page was deleted, the grid steps back one
						// page so the index stays within the new page count.
						if(DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0) DataGridInfo.CurrentPageIndex--;
						LoadInfo();
					}
					else
						Response.Write("<script>alert('此教材中存在章节或题库信息,无法删除！')</script>");
				}
				else
					Response.Write("<script>alert('此电子教材学习任务中有引用,无法删除！')</script>");

			}
			else
				Response.Write("<script>alert('电子教材管理权限未开放！')</script>");
			
		}
		#endregion
	}
}
