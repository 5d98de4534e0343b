/*
 * Shows the topics of one forum type and lets the user search, page through them or jump to
 * another type. On the first request, Page_Load requires the ExamUserCode cookie and a "Yes" from
 * CheckInfo. It then fills the labels, the jump list (LoadType) and the topic grid (LoadInfo).
 * When the ExamUserStyleInfo cookie is "Y", all visible text is passed through ConvertGBBig. On
 * postbacks the controls come back from view state, and each paging or search handler only sets
 * CurrentPageIndex and calls LoadInfo again. intTypeID is read from the TypeID query value on
 * every request and is used in all queries and links.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// ListForumInfo 的摘要说明。
	/// </summary>
	public class ListForumInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DropDownList DDLJumpForum;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImgBrowForum;
		protected System.Web.UI.WebControls.Image ImgForumType;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Label labBKInfo;
	
		//调用类的方法所用到的参量的定义
		private HttpCookie myUserCode=null; 
		private HttpCookie myUserName=null; 
		private HttpCookie myUserSex=null; 
		private HttpCookie myDeptID=null; 
		private HttpCookie myUserStyle=null; 
		private PublicFun objFun=new PublicFun();   //调用类的方法所用到的变量的定义

		//论坛类别的ID
		protected int intTypeID=0;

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
			// Convert.ToInt32 turns a missing TypeID into 0, and a non-numeric TypeID throws a
			// FormatException.
			intTypeID=Convert.ToInt32(Request["TypeID"]);

			//检验是否有进入该功能的权限
			if(myUserCode==null || myUserCode.Value=="")
			{
				// With no login cookie, the script sends the top frame to Index.htm, and
				// Response.End stops the rest of the page from running.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else			
			{
				// The cookie values are URL-decoded before use, so comparisons such as
				// myUserStyle.Value=="Y" see the plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// Setup runs only on the first request; on postbacks the event handlers below
				// rebind the grid themselves.
				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						labTip.Text="<b><font color=red>论坛公告：</font></b>";
						//面包屑及文字以繁体显示
						if(myUserStyle.Value=="Y")
						{
							labTip.Text="<b><font color=red>"+objFun.ConvertGBBig("论坛公告")+"：</font></b>";
							ImgBrowForum.ImageUrl="../image/BigImg/Head/ForumBrowB.gif";
							ImgForumType.ImageUrl="../image/BigImg/Head/ForumTypeA.gif";
							labBKInfo.Text=objFun.ConvertGBBig(labBKInfo.Text);
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							// These zero totals and "page 1" are placeholders; LoadInfo rewrites
							// both labels once it has bound the data.
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>"+"1"+"</b></font>"+objFun.ConvertGBBig("页");
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
							for(int i=0;i<DDLQuery.Items.Count;i++)
								DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
							// The header indexes follow the column order of the grid, which
							// ItemDataBound also relies on when it reads the ID from Cells[5].
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("状态");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("论坛标题");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("发布人员");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("更新时间");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("阅读次数");
						}
						// GetValues takes a query and the column to return. Because intTypeID is
						// an int, it goes into the SQL as a plain number.
						labBKInfo.Text=labBKInfo.Text+"→"+objFun.GetValues("select TypeName from ForumType  where ID="+intTypeID,"TypeName");
						labTip.Text=labTip.Text+objFun.GetValues("select TipInfo from ForumType where ID="+intTypeID,"TipInfo");
						LoadType();
						LoadInfo();
					}
				}
			}
		}

		/// <summary>
		/// Binds every forum type by ID into the jump list, then adds a prompt item with value "0"
		/// and selects it. The prompt is added after DataBind because binding rebuilds the item
		/// list. Since it is the selected item, DDLJumpForum_SelectedIndexChanged can tell a real
		/// choice from the prompt.
		/// </summary>
		private void LoadType()
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnectionInfo=new SqlConnection(strConn);
			SqlDataAdapter myCommandInfo=new SqlDataAdapter("select ID,TypeName from ForumType order by ID ",myConnectionInfo);
			System.Data.DataSet myDataSetInfo=new System.Data.DataSet();
			myCommandInfo.Fill(myDataSetInfo,"ForumType");
			DDLJumpForum.DataTextField="TypeName";
			DDLJumpForum.DataValueField="ID";
			DDLJumpForum.DataSource=myDataSetInfo.Tables["ForumType"].DefaultView;
			DDLJumpForum.DataBind();
			myCommandInfo.Dispose();
			myDataSetInfo.Dispose();
			myConnectionInfo.Dispose();
			string strTypeInfo="跳转论坛至";
			if(myUserStyle.Value=="Y")
				strTypeInfo=objFun.ConvertGBBig("跳转论坛至");
			System.Web.UI.WebControls.ListItem MyList=new System.Web.UI.WebControls.ListItem(strTypeInfo+"......","0");
			DDLJumpForum.Items.Add(MyList);
			DDLJumpForum.Items.FindByValue("0").Selected=true;
		}

		/// <summary>
		/// Loads the top-level posts (UPID=0) of the current type into the grid and writes the
		/// record, page-count and current-page labels. Flag 'A' is shown as ordinary and 'T' as
		/// pinned; any other value gives NULL. Rows are sorted by flag, then by newest update, then
		/// by ID.
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			//查询题目
			strSql="select ID,TitleInfo,ReadNum,InputUser,Convert(char(10),UpdateTime,120) as UpDateTime,Flag=case Flag when 'A' then '一般' when 'T' then '置顶' end from ForumList where TypeID="+intTypeID+" and UPID=0";
			if(txtQuery.Text.Trim()!="")
				strSql=strSql+" and ["+DDLQuery.SelectedItem.Value.Replace("]","]]")+"] like @Query";
			strSql=strSql+" order by Flag desc,UpdateTime Desc,ID desc";
			//创建连接字符串
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnectionInfo=new SqlConnection(strConn);
			SqlDataAdapter myCommandInfo=new SqlDataAdapter(strSql, myConnectionInfo);
			if(txtQuery.Text.Trim()!="")
				myCommandInfo.SelectCommand.Parameters.Add("@Query",SqlDbType.NVarChar).Value="%"+txtQuery.Text.Trim()+"%";
			System.Data.DataSet myDataSetInfo=new System.Data.DataSet();
			// All matching rows are fetched and bound. The grid's CurrentPageIndex picks which
			// page shows, and PageCount is read only after DataBind so that it reflects this
			// result.
			myCommandInfo.Fill(myDataSetInfo, "ForumList");
			DataGridInfo.DataSource=myDataSetInfo.Tables["ForumList"].DefaultView;
			DataGridInfo.DataBind();
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSetInfo.Tables["ForumList"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else		//以下显示当前页共多少页
			{
				// CurrentPageIndex is zero-based, so 1 is added for display; index 2 shows as page
				// 3.
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSetInfo.Tables["ForumList"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myCommandInfo.Dispose();
			myDataSetInfo.Dispose();
			myConnectionInfo.Dispose();
		}
		
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}
		
		/// <summary>
		/// Sets row colours and hover scripts, and turns the flag and title cells into display
		/// HTML. ItemIndex is -1 for header, footer and pager items. On those, the colours that the
		/// rows' onmouseout scripts read back are stored as attributes of the grid.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//注册控件的行事件
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex % 2 ==0)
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
			//是否显示供阅读标记
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// labFlag holds the Flag text from the query. Pinned topics are shown in red, and
				// every other value, including an empty one, is shown as ordinary.
				System.Web.UI.WebControls.Label labFlag=((System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labFlag"));
				System.Web.UI.WebControls.Label labTitleInfo=((System.Web.UI.WebControls.Label)e.Item.Cells[1].FindControl("labTitleInfo"));
				if(labFlag.Text=="置顶")
					labFlag.Text="<font color=red>置顶</font>";
				else
					labFlag.Text="一般";
				// The full title is HTML-encoded and its single quotes become &#39;, so it can sit
				// inside the single-quoted title attribute as a tooltip.
				string tip=Server.HtmlEncode(labTitleInfo.Text.Trim()).Replace("'","&#39;");
				// Titles longer than 34 characters are cut: a 40-character title shows its first
				// 34 characters plus "…", and the tooltip keeps the whole text. Cells[5] supplies
				// the topic ID for the link.
				if(labTitleInfo.Text.Length>34)
					labTitleInfo.Text="<a href='ShowForumInfo.aspx?UPID="+intTypeID+"&ID="+e.Item.Cells[5].Text+"' title='"+tip+"'>"+Server.HtmlEncode(labTitleInfo.Text.Substring(0,34))+"…</a>";
				else
					labTitleInfo.Text="<a href='ShowForumInfo.aspx?UPID="+intTypeID+"&ID="+e.Item.Cells[5].Text+"' title='"+tip+"'>"+Server.HtmlEncode(labTitleInfo.Text)+"</a>";
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit, so
		/// they are in place before the Load event fires.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButQuery.Click+=new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DDLJumpForum.SelectedIndexChanged+=new System.EventHandler(this.DDLJumpForum_SelectedIndexChanged);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click+=new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click+=new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click+=new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click+=new System.EventHandler(this.LBLastPage_Click);		
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search goes back to the first page, because the old index may lie beyond the
			// pages of the new result.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLJumpForum_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The value "0" is the prompt item added by LoadType, so picking it does nothing.
			if(DDLJumpForum.SelectedItem.Value!="0")
				Response.Redirect("ListForumInfo.aspx?TypeID="+DDLJumpForum.SelectedItem.Value);
		}
		#region 分页按钮
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Only moves back when not already on the first page, which keeps the index from going
			// below 0.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Only moves forward while a later page exists; with 3 pages the last valid index is
			// 2.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to the last page, whose index is PageCount-1.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}
		#endregion

	}
}
