/*
 * Lists ItemInfo rows for one ItemID in a paged DataGrid, with an optional LIKE search on a column
 * picked from DDLQuery. Page_Load reads the login cookies, sends visitors without ExamUserCode to
 * Index.htm, and looks up the user's AddText and ManagText flags on every request. On the first
 * request only, it may restyle the page texts and then calls LoadItemInfo. The query button, the
 * paging links and the grid pager each set CurrentPageIndex and then call LoadItemInfo again,
 * which rebuilds the SQL from the flags set during Load. ItemDataBound turns each data row's
 * title, view and edit cells into links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalvoRa.RubricInfo
{
	public class FrmItemInfo : System.Web.UI.Page
	{
		protected DropDownList DDLQuery;
		protected TextBox txtQuery;
		protected ImageButton ImgButQuery;
		protected DataGrid DataGridInfo;
		protected Label labRescordCount;
		protected Label labNowPage;
		protected LinkButton LBFirstPage;
		protected LinkButton LBPrevPage;
		protected LinkButton LBNextPage;
		protected LinkButton LBLastPage;
		protected ImageButton ImgButReturn;

		#region 变量
		HttpCookie myUserCode = null;
		HttpCookie myUserName = null;
		HttpCookie myUserSex = null;
		HttpCookie myDeptID = null;
		HttpCookie myUserStyle = null;
		
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Set from UserPower in Page_Load. LoadItemInfo compares them only against "Y", so any
		/// other value counts as no power.
		/// </summary>
		string strAddPower = "N";
		string strManagPower = "N";
		
		/// <summary>
		/// Used by ImgButReturn_Click to build the return address.
		/// </summary>
		protected string intSubjectID = "0";
		/// <summary>
		/// Set to "Y" or "N" by LoadItemInfo, depending on which query branch ran.
		/// </summary>
		protected string IsEdit = "N";
		protected string intItemID = "0";
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			
			// A missing SubjectID gives Convert.ToInt32(null) = 0, so the value is "0". A
			// non-numeric SubjectID throws a FormatException here.
			intSubjectID = objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
			// Calling ToString on a missing ItemID throws, so every request to this page must
			// carry ItemID.
			intItemID = objFun.CheckString(Request["ItemID"].ToString());
			
			// A missing or empty user code makes the browser load Index.htm in the top window.
			// Response.End then stops the page, so nothing below runs for that request.
			if (myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The other four cookies are used without a null check, so they must be present
				// whenever ExamUserCode is.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				
				// Doubling single quotes keeps the user code inside the SQL string literal. Both
				// flags are read on postbacks as well, before any click handler calls
				// LoadItemInfo.
				strAddPower = objFun.GetValues("select AddText from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "AddText");
				strManagPower = objFun.GetValues("select ManagText from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagText");
				
				// Postbacks skip this block. The controls keep their texts from view state, and
				// the grid is reloaded only by the event handlers.
				if (!IsPostBack)
				{
					
					// If CheckInfo returns anything other than "Yes", the page shows only an alert
					// and the grid is never loaded.
					if (objFun.CheckInfo() != "Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					}
					else
					{
						
						// The "Y" style swaps the button images and passes every fixed text
						// through objFun.ConvertGBBig. The counters start at 0 records, 0 pages
						// and page 1 until LoadItemInfo fills in the real numbers.
						if (myUserStyle.Value == "Y")//页面风格变换
						{
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							ImgButReturn.ImageUrl="../image/BigImg/button/butReturn.gif";
							
							labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
							labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><b>1</b></font>" + objFun.ConvertGBBig("页");
							
							
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
							
							for (int k = 0; k < DDLQuery.Items.Count; k++)
							{
								DDLQuery.Items[k].Text = objFun.ConvertGBBig(DDLQuery.Items[k].Text);
							}
							
							// The column indexes follow the grid's markup order. ItemDataBound
							// uses the same positions for the edit cell (3) and the view cell (4).
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("小节标题");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("阅读次数");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("添加人员");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("修改");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("查看");
						}
						LoadItemInfo();
					}
				}
			}
		}
		#region 自定义函数
		private void LoadItemInfo()//加载小节信息
		{
			string sqlstr = "";
			
			// Manage power sees every row of the ItemID. Add power sees only rows whose InputMan
			// is the current user. All other users are limited to a.ID=0.
			if (strManagPower == "Y")
			{
				IsEdit = "Y";
				sqlstr = "select a.ID,a.TitleInfo,a.ReadNum,a.InputMan,b.UserName from ItemInfo a,UserInfo b where a.InputMan=b.UserCode and a.ItemID=@ItemID";
			}
			else if (strAddPower == "Y")
			{
				IsEdit = "Y";
				sqlstr = "select a.ID,a.TitleInfo,a.ReadNum,a.InputMan,b.UserName from ItemInfo a,UserInfo b where a.InputMan=b.UserCode and a.InputMan=@InputMan and a.ItemID=@ItemID";
			}
			else
			{
				IsEdit = "N";
				sqlstr = "select a.ID,a.TitleInfo,a.ReadNum,a.InputMan,b.UserName from ItemInfo a,UserInfo b where a.InputMan=b.UserCode and a.ID=0 and a.ItemID=@ItemID";
			}
			
			
			// The column name comes from the drop-down value and is bracket-quoted. The search
			// text goes in the @Query parameter instead of the SQL string.
			if (txtQuery.Text.Trim() != "")
			{
				sqlstr = sqlstr + " and " + QuoteColumnName(DDLQuery.SelectedItem.Value) + " like @Query";
			}
			
			// Newest rows come first, since the highest ID is listed at the top.
			sqlstr = sqlstr+"  order by a.ID desc";
			
			string strConnection = ConfigurationSettings.AppSettings["strConn"];
			
			
			SqlConnection myConn = new SqlConnection(strConnection);
			SqlDataAdapter MyComn = new SqlDataAdapter(sqlstr, myConn);
			// All three parameters are added in every case, but the SQL text uses only the ones
			// its branch appended.
			MyComn.SelectCommand.Parameters.Add(new SqlParameter("@ItemID", intItemID));
			MyComn.SelectCommand.Parameters.Add(new SqlParameter("@InputMan", myUserCode.Value));
			// Single quotes are removed and the text is wrapped in wildcards, so "abc" becomes
			// "%abc%" and matches anywhere in the column.
			MyComn.SelectCommand.Parameters.Add(new SqlParameter("@Query", "%" + txtQuery.Text.Trim().Replace("'", "") + "%"));
			
			DataSet MyDs = new DataSet();
			
			// Fill opens the closed connection itself and closes it again when done.
			MyComn.Fill(MyDs, "ItemInfo");
			
			// The whole result is bound, and the grid shows only the page at CurrentPageIndex.
			// PageCount comes from the row count and the grid's PageSize.
			DataGridInfo.DataSource = MyDs.Tables["ItemInfo"].DefaultView;
			DataGridInfo.DataBind();
			if (myUserStyle.Value == "Y")//页面风格变换
			{
				// The counters show the total row count, PageCount and CurrentPageIndex + 1. For
				// example, 25 rows with a page size of 10 show 25 records, 3 pages, and "page 1"
				// when the index is 0.
				labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + MyDs.Tables["ItemInfo"].Rows.Count + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>" + objFun.ConvertGBBig("页");
				
			}
			else
			{
				labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
				labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + MyDs.Tables["ItemInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			
			
			
			MyComn.Dispose();
			MyDs.Dispose();
			myConn.Dispose();
		}

		/// <summary>
		/// Quotes each part of the name separately, so "a.TitleInfo" becomes "[a].[TitleInfo]". A
		/// "]" inside a part is doubled, so "User]Name" becomes "[User]]Name]".
		/// </summary>
		private static string QuoteColumnName(string name)//将字段名各部分作为标识符引用
		{
			SqlCommandBuilder builder = new SqlCommandBuilder();
			string[] parts = name.Trim().Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = builder.QuoteIdentifier(parts[i].Trim());
			}
			return string.Join(".", parts);
		}
		#endregion
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the event handlers, including
		/// Page_Load, are attached before those events fire.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgButReturn.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The search resets to the first page so that a smaller result does not leave the
			// index past its last page.
			DataGridInfo.CurrentPageIndex = 0;
			LoadItemInfo();
		}

		private void ImgButReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ItemID=0 is sent back together with the SubjectID read from this request.
			Response.Redirect("FrmBookInfo.aspx?SubjectID=" + intSubjectID + "&ItemID=0");
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadItemInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header, footer and pager rows. The header binds first and
			// stores the grid attributes that the onmouseout scripts read back.
			if (e.Item.ItemIndex != -1)
			{
				// On hover a row turns #ebf5fa. On mouse-out it returns to the grid's singleValue
				// or oldValue attribute, and both are set to white.
				e.Item.Attributes.Add("onmouseover", "this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 == 0)
				{
					//交替色变为白色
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
				DataGridInfo.Attributes.Add("oldValue", "#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");
			}
			
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Label labEdit1 = (Label) e.Item.Cells[3].FindControl("labEdit");
				Label labLook = (Label) e.Item.Cells[4].FindControl("labLook");
				
				// The bound title is decoded and then re-encoded. In the title attribute,
				// apostrophes become &#39; because that attribute is wrapped in single quotes.
				string strTitle = Server.HtmlDecode(e.Item.Cells[0].Text).Trim();
				string strTitleAttr = Server.HtmlEncode(strTitle).Replace("'", "&#39;");
				// A 45-character title shows its first 30 characters followed by "…", and the full
				// title appears as the link's tooltip.
				if (strTitle.Length > 30)
				{
					e.Item.Cells[0].Text = "<a  title='" + strTitleAttr + "'>" + Server.HtmlEncode(strTitle.Substring(0, 30)) + "…</a>";
				}
				else
				{
					e.Item.Cells[0].Text = "<a  title='" + strTitleAttr + "'>" + Server.HtmlEncode(strTitle) + "</a>";
				}
				
				// The text of cell 6 is the row key passed to the client-side ShowItemInfo and
				// EditItemInfo functions. EditItemInfo also receives the page's ItemID and "Y".
				labLook.Text = "<a href='#' onclick=javascript:ShowItemInfo('" + e.Item.Cells[6].Text + "')>查看</a>";
				labEdit1.Text = "<a href='#' onclick=javascript:EditItemInfo('" + e.Item.Cells[6].Text + "','" + intItemID + "','Y')>修改</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadItemInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// On the first page the click does nothing and the grid is not reloaded.
			if (DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
				LoadItemInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index at PageCount - 1 or below, so a click on the last page
			// does nothing.
			if (DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount - 1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
				LoadItemInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps straight to the final page index, PageCount - 1.
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount - 1;
			LoadItemInfo();
		}
	}
}
