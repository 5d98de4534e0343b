/*
 * Shows the sections of one chapter in a paged grid that can be filtered by a chosen column, with
 * a record count, the current page number and first, previous, next and last buttons. Page_Load
 * reads the Exam* cookies, returns users with no user code to Index.htm and converts SubjectID and
 * ItemID to integers. On the first request, if CheckInfo returns "Yes", it sets the labels and
 * binds through LoadItemInfo. Each query, paging or pager click sets CurrentPageIndex first and
 * then calls LoadItemInfo, which rebuilds the query from txtQuery and DDLQuery, rebinds and
 * refreshes both labels. ItemDataBound then turns titles into tooltipped links and fills each
 * row's view link.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// FrmStudyItemInfo 的摘要说明。
	/// </summary>
	public class FrmStudyItemInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButReturn;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;

		System.Web.HttpCookie myUserCode=null;
		System.Web.HttpCookie myUserName=null;
		System.Web.HttpCookie myUserSex=null;
		System.Web.HttpCookie myDeptID=null;
		System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Carried through so the return button can go back to the chapter list of the same
		/// subject.
		/// </summary>
		protected string intSubjectID="0";
		/// <summary>
		/// The chapter whose sections are listed; like intSubjectID, it is the integer form of its
		/// query value, and "0" when that value is missing.
		/// </summary>
		string intItemID="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			// Convert.ToInt32 yields 0 for a missing value and throws for a non-numeric one; the
			// resulting integer strings are what go into the SQL and the return URL.
			intSubjectID=System.Convert.ToInt32(Request["SubjectID"]).ToString();
			intItemID=System.Convert.ToInt32(Request["ItemID"]).ToString();
			if (myUserCode==null||myUserCode.Value=="")
			{
				// Sends the top frame to Index.htm and ends the response before any cookie is
				// decoded.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			if (!IsPostBack)
			{
				if (objFun.CheckInfo()!="Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");	
				}
				else
				{
					//根据不同人群添加字符
					if (myUserStyle.Value=="Y")
					{
						// For style "Y", the buttons use images from image/BigImg/button and the
						// static texts go through objFun.ConvertGBBig. Only the DDLQuery item
						// texts are changed, so the selected Value used by the query stays the
						// same.
						ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
						ImgButReturn.ImageUrl="../image/BigImg/button/butReturn.gif";
						// The count text starts at zero rows and zero pages; LoadItemInfo replaces
						// it right after binding.
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						for (int i=0;i<DDLQuery.Items.Count;i++)
							DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("小节标题");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("阅读次数");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("添加人员");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("查看");
					}
					LoadItemInfo();		
				}
			}
		}

		/// <summary>
		/// Lists the ItemInfo rows of the current chapter, joined to UserInfo on the input user.
		/// When txtQuery is not blank, the DDLQuery value names the column to search, and its
		/// bracket-quoted form is matched against the query text as a substring.
		/// </summary>
		private void LoadItemInfo()
		{
			string intsql="";
			intsql="select a.ID,a.TitleInfo,a.ReadNum,a.InputMan,b.UserName from ItemInfo a,UserInfo b where a.InputMan=b.UserCode and a.ItemID="+intItemID;
			if (txtQuery.Text.Trim()!="")
			{
				// A column name cannot be passed as a parameter, so it goes through
				// QuoteColumnName. For example, a value of a.TitleInfo adds: and [a].[TitleInfo]
				// like '%'+@Query+'%'.
				intsql=intsql+" and "+QuoteColumnName(DDLQuery.SelectedItem.Value)+" like '%'+@Query+'%'";
			}
			intsql=intsql+"  order by a.ID";
			string intConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection MyConn=new SqlConnection(intConn);
			SqlDataAdapter MyAdapter=new SqlDataAdapter(intsql,MyConn);
			// The parameter is added even when the filter is not used; apostrophes are removed
			// first, so a query of ab'c searches for abc.
			MyAdapter.SelectCommand.Parameters.AddWithValue("@Query",txtQuery.Text.Trim().Replace("'",""));
			DataSet MyDataSet=new DataSet();
			MyAdapter.Fill(MyDataSet,"ItemInfo");
			DataGridInfo.DataSource=MyDataSet.Tables["ItemInfo"].DefaultView;
			// DataBind pages the whole result by CurrentPageIndex; the PageCount read below comes
			// from this bind.
			DataGridInfo.DataBind();
			if (myUserStyle.Value=="Y")
			{
				// Both branches report the row count of the whole result rather than of this page,
				// plus PageCount. For example, 25 rows at a page size of 10 give 25 records and 3
				// pages.
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+MyDataSet.Tables["ItemInfo"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
			}
			else
			{
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+MyDataSet.Tables["ItemInfo"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			// labNowPage now holds only the 1-based page number, so index 2 shows 3; this replaces
			// the fuller text set in Page_Load.
			labNowPage.Text=System.Convert.ToString(DataGridInfo.CurrentPageIndex+1);
			MyAdapter.Dispose();
			MyDataSet.Dispose();
			MyConn.Dispose();
		}

		/// <summary>
		/// Splits a possibly qualified name on dots and bracket-quotes each part. A part already in
		/// brackets is unwrapped and its doubled ]] restored first, so brackets are not added
		/// twice. Examples: "a.TitleInfo" becomes "[a].[TitleInfo]", "[a].[x]]y]" stays
		/// "[a].[x]]y]", and "x]y" becomes "[x]]y]".
		/// </summary>
		private static string QuoteColumnName(string strColumn)
		{
			string[] parts=strColumn.Trim().Split('.');
			for (int i=0;i<parts.Length;i++)
			{
				string part=parts[i].Trim();
				if (part.StartsWith("[")&&part.EndsWith("]")&&part.Length>=2)
					part=part.Substring(1,part.Length-2).Replace("]]","]");
				parts[i]="["+part.Replace("]","]]")+"]";
			}
			return string.Join(".",parts);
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
			this.ImgButReturn.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButReturn_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resets to the first page so a smaller filtered result cannot leave the grid on a
			// page past its end.
			DataGridInfo.CurrentPageIndex=0;
			LoadItemInfo();
		}

		private void ImgButReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the chapter list of the same subject; FrmStudyInfo reads only SubjectID,
			// so ItemID=0 has no effect there.
			Response.Redirect("FrmStudyInfo.aspx?SubjectID="+intSubjectID+"&ItemID=0");
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves to the page chosen in the grid's own pager and queries again.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadItemInfo();
		}

		/// <summary>
		/// The hover colours work as in FrmStudyInfo: header-type rows set the grid's oldValue and
		/// singleValue attributes, and data rows restore from one of them on mouse-out according to
		/// index parity.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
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

			if (e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				//添加各区段的链接
				string strTitle=Server.HtmlDecode(e.Item.Cells[0].Text).Trim();
				// The cell text is HTML-decoded before measuring and encoded again when written,
				// so each entity counts as one character and is not encoded twice. Titles over 32
				// characters show their first 32 plus "…", with the whole title in the tooltip.
				if (strTitle.Length>32)
				{
					e.Item.Cells[0].Text="<a  title=\""+Server.HtmlEncode(strTitle)+"\">"+Server.HtmlEncode(strTitle.Substring(0,32))+"…</a>";
				}
				else
				{
					e.Item.Cells[0].Text="<a  title=\""+Server.HtmlEncode(strTitle)+"\">"+Server.HtmlEncode(strTitle)+"</a>";
				}
				//添加查看链接
				Label labLook=((Label)e.Item.Cells[3].FindControl("labLook"));
				// The view link passes cell 5's text to the page script ShowItemInfo. Cell 3 must
				// hold a Label with ID labLook, otherwise the Text assignment throws a
				// NullReferenceException.
				labLook.Text="<a href='#' onclick=javascript:ShowItemInfo('"+e.Item.Cells[5].Text+"')>查看</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			// Each pager button sets the page index first and then calls LoadItemInfo, which binds
			// at that index.
			DataGridInfo.CurrentPageIndex=0;
			LoadItemInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Previous does nothing when the grid is already on the first page.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadItemInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Next does nothing when the grid is already on the last page.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadItemInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to index PageCount-1 and binds again.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadItemInfo();
		}
	}
}
