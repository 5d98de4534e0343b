/*
 * Lists the textbook subjects that the signed-in user may browse, filtered by the category id in
 * the query string and by an optional search. Page_Load applies the same ExamUserCode cookie check
 * as the tree page and reads ID. On first load it calls LoadInfo and makes Enter in the search box
 * trigger the query button. LoadInfo rebuilds the query and rebinds the grid on every call.
 * Because of that, the search button, the four paging links and the grid's own pager each just set
 * CurrentPageIndex and call LoadInfo. ItemDataBound turns each title into a truncated link and
 * shortens the other two text columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// ShowSubjectList 的摘要说明。
	/// </summary>
	public class ShowSubjectList : System.Web.UI.Page
	{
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
		/// <summary>
		/// Category id taken from the query string; 0 means no category filter.
		/// </summary>
		int intTypeID=0;
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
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
				// Read on every request, including postbacks, because LoadInfo filters by it; a
				// missing or non-numeric ID throws here.
				intTypeID=Convert.ToInt32(Request["ID"].ToString());
				if (!IsPostBack)
				{
					LoadInfo();
					// Added only on first load; control attributes are kept in view state, so the
					// handler survives postbacks.
					txtQuery.Attributes.Add("onkeydown","SubmitKeyClick('ImgButQuery');");
				}
			}
		}

		private void LoadInfo()
		{
			string queryStr="";
			// With id 0 no b.ID condition is added, so subjects from every browsable subject
			// category are listed.
			if(intTypeID==0)
				queryStr="select a.ID,a.SubjectName,a.InputUnit,a.InputUser from BookInfo a,TypeList b where a.SubjectTypeID=b.ID and b.Flag='SubjectType'";
			else
				queryStr="select a.ID,a.SubjectName,a.InputUnit,a.InputUser from BookInfo a,TypeList b where a.SubjectTypeID=b.ID and b.Flag='SubjectType' and b.ID="+intTypeID;
			// Same whole-entry comma test as the category tree: the user code must appear in
			// BrowUserCode, or the list must hold the shared marker.
			queryStr=queryStr+" and (b.BrowUserCode like '%,'+@UserCode+',%' or b.BrowUserCode like '%,所有人员,%')";
			//添加查询条件
			if (txtQuery.Text.Trim() !="")
			{
				// The compared column comes from the selected drop-down value, and the search text
				// is bound through @Query.
				queryStr=queryStr+" and "+DDLQuery.SelectedItem.Value+" like @Query";
			}
			queryStr+="  order by a.SortInfo,a.ID desc";
			string myStrConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myCon =new SqlConnection(myStrConn);
			SqlDataAdapter myDataAdapter=new SqlDataAdapter(queryStr,myCon);
			myDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			// This test must match the one above so that @Query is supplied exactly when the SQL
			// refers to it; the % on both sides makes it match anywhere in the column.
			if (txtQuery.Text.Trim() !="")
			{
				myDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@Query","%"+txtQuery.Text.Trim()+"%"));
			}
			DataSet myDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed.
			myDataAdapter.Fill(myDataSet,"SubjectInfo");
			DataGridInfo.DataSource=myDataSet.Tables["SubjectInfo"].DefaultView;
			// The whole result set is bound, and the grid picks out the current page itself, so
			// CurrentPageIndex must be set before this call.
			DataGridInfo.DataBind();

			this.labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			// Rows.Count is the total number of matches, and PageCount is read after DataBind; for
			// example, 45 rows with a page size of 20 show as 3 pages.
			this.labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["SubjectInfo"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";

			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myCon.Dispose();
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.btn_Query);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.btn_FirstPage);
			this.LBPrevPage.Click += new System.EventHandler(this.btn_PrevPage);
			this.LBNextPage.Click += new System.EventHandler(this.btn_NextPage);
			this.LBLastPage.Click += new System.EventHandler(this.btn_LastPage);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btn_Query(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the first page so a narrower result cannot leave the index past its last
			// page.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void btn_FirstPage(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void btn_PrevPage(object sender, System.EventArgs e)
		{
			try
			{
				// Steps back only from index 1 or higher; if rebinding throws, the catch rebinds
				// at page 0.
				if(DataGridInfo.CurrentPageIndex>0)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
					LoadInfo();
				}
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void btn_NextPage(object sender, System.EventArgs e)
		{
			try
			{
				// Advances only while a later page exists; for example, with 3 pages the index
				// stops at 2.
				if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
					LoadInfo();
				}
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void btn_LastPage(object sender, System.EventArgs e)
		{
			try
			{
				// If PageCount is 0 this sets -1, which the grid rejects, so the catch falls back
				// to page 0.
				DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
				LoadInfo();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try
			{
				// Path for the grid's built-in pager links; a rejected page index falls back to
				// page 0 in the same way.
				DataGridInfo.CurrentPageIndex=e.NewPageIndex;
				LoadInfo();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex -1 marks header, footer and pager rows; these store the two colours on the
			// grid that the row scripts read back on mouse-out.
			if(e.Item.ItemIndex!=-1)
			{
				//---当鼠标经过时---//
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even rows restore singleValue and odd rows restore oldValue on mouse-out; both
				// rows and both stored values are white.
				if (e.Item.ItemIndex % 2 == 0)
				{	
					e.Item.Attributes.Add("bgcolor", "#FFFFFF"); 
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')"); 
				}     
				else 
				{ 
					e.Item.Attributes.Add("bgcolor", "#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				} 
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			// Only data rows carry the title label and the text cells handled below.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				//教材标题
				Label labTitleInfoTmp=(Label)e.Item.Cells[0].FindControl("labTitleInfo");
				string strTmp=labTitleInfoTmp.Text.Trim();
				// Titles over 28 characters show their first 28 characters followed by an
				// ellipsis, so a 30-character title loses 2; the full title goes in the tooltip,
				// and Cells[3] supplies the subject id for the link.
				if(strTmp.Length>28)
					labTitleInfoTmp.Text="<a href='FrmShowSubjectInfo.aspx?SubjectID="+e.Item.Cells[3].Text+"' target='mainFrame' title='"+Server.HtmlEncode(strTmp)+"'>"+Server.HtmlEncode(labTitleInfoTmp.Text.Substring(0,28))+"…</a>";
				else
					labTitleInfoTmp.Text="<a href='FrmShowSubjectInfo.aspx?SubjectID="+e.Item.Cells[3].Text+"' target='mainFrame' title='"+Server.HtmlEncode(strTmp)+"'>"+Server.HtmlEncode(labTitleInfoTmp.Text)+"</a>";
				// Cell 1 is cut to 10 characters and cell 2 to 8, each keeping the full text as a
				// tooltip; shorter cells are left as they are.
				if(e.Item.Cells[1].Text.Length>10)
					e.Item.Cells[1].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[1].Text)+"'>"+Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,10))+"…</a>";
				if(e.Item.Cells[2].Text.Length>8)
					e.Item.Cells[2].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[2].Text)+"'>"+Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,8))+"…</a>";
			}
		}
	}
}
