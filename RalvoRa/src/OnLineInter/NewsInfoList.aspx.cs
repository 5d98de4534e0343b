/*
 * Shows a paged grid of approved news items that the logged-in user may see, with the user
 * identified only by cookies. Page_Load reads the cookies into fields, sends the window to
 * Index.htm when the user-code cookie is missing or empty, and on first load may relabel the
 * controls, then calls LoadInfo. LoadInfo builds the query, fills and binds the grid, and rewrites
 * the record and page labels. The paging links and the query button set CurrentPageIndex and call
 * LoadInfo again. ItemDataBound turns each title cell into a link and marks items whose reader
 * list lacks the user.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace RalvoRa.OnLineInter
{
	public class NewsInfoList : System.Web.UI.Page
	{
		#region  控件的定义

		
		protected System.Web.UI.WebControls.Image ImgBrowNews;
		protected System.Web.UI.WebControls.Image ImgManagNews;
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
		protected System.Web.UI.WebControls.Image ImgInputNews;
		#endregion
		
		#region  变量的定义
		/// <summary>
		/// Set on every request in Page_Load and read later by LoadInfo and
		/// DataGridInfo_ItemDataBound, so those methods need Page_Load to have run first.
		/// </summary>
		HttpCookie  myUserCode = null;
		HttpCookie  myUserName = null;
		HttpCookie  myUserSex = null;
		HttpCookie  myDeptID = null;
		HttpCookie  myUserStyle = null;
		HttpCookie  myUserLevel = null;
		PublicFun objFun=new PublicFun();
		#endregion
		
		#region 窗体加载		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The new cookie is replaced at once by the request's cookie, which is null when the
			// browser did not send it.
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
			
			// Only the user-code cookie is checked here; the decodes below expect every other
			// cookie to be present as well.
			if (myUserCode==null || myUserCode.Value=="")
			{
				
				// Response.End stops the page, so nothing after this runs for a user who is not
				// logged in.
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
				if (!IsPostBack)
				{
					// When CheckInfo returns anything other than "Yes", an alert is written and
					// the return skips LoadInfo, so the grid stays empty.
					if (objFun.CheckInfo()!="Yes")
					{
							Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
							return;
					}
				
					if (myUserStyle.Value=="Y")
					{
							this.ImgBrowNews.ImageUrl="../image/BigImg/Head/BrowNewsB.gif";
							ImgManagNews.ImageUrl="../image/BigImg/Head/ManagNewsA.gif";
							ImgInputNews.ImageUrl="../image/BigImg/Head/InputNewsA.gif";
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							// These are placeholder counts (0 records, page 1) until LoadInfo
							// writes the real ones.
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;"+"<font color='#0000C0'><b>0</b></font>"+"&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);								
							
							//查询下拉框转换成繁体
							int i;
							for(i=0; i < DDLQuery.Items.Count;i++)
							{
								DDLQuery.Items[i].Text =objFun.ConvertGBBig(DDLQuery.Items[i].Text);
							}
							
							// Headers are set by column index 0 to 4, so the grid's column order
							// in the markup must match these labels.
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("状态");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("信息标题");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("发布人员");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("发布时间");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("浏览次数");							
					}
					
					// Runs only on first load; on postbacks the grid is rebound only by the paging
					// and query handlers.
					LoadInfo();
					if (myUserLevel.Value=="A")
					{
						ImgManagNews.Visible=false;
						ImgInputNews.Visible=false;
					}
					
				}
			}
			
		}

		#endregion
		
		#region 数据加载
		
		private void LoadInfo()
		{
			
			string strSql="";
			// A row is shown when BrowUserCode contains ",所有人员" or when the comma-wrapped list
			// contains the user code as a whole entry. For example, "a01,b02" becomes ",a01,b02,",
			// which matches user "b02" but not "b0". IsTop values other than 'N' or 'Y' give a
			// null label.
			strSql="select ReadUser,ID,TitleInfo,InputUser,Convert(char(10),InputTime,120) as InputTime,IsTopInfo=case IsTop when 'N' then '一般' when 'Y' then '置顶' end ,BrowNum from NewsInfo where IsCheck='Y' and (BrowUserCode like '%,所有人员%' or (','+BrowUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%')";
			
			if(txtQuery.Text.Trim() != "")
			{
				// The column compared is taken from the dropdown's selected value, and single
				// quotes are removed from the search text.
				strSql +=" and "+DDLQuery.SelectedItem.Value+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";
			}

			// Sorting IsTop descending puts 'Y' (pinned) rows before 'N' rows; within each group,
			// higher IDs come first.
			strSql +="  order by IsTop desc,ID desc";
			
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection ConnData=new SqlConnection(strConn);
			SqlDataAdapter Cmd=new SqlDataAdapter(strSql,ConnData);
			DataSet my=new  DataSet();
			// Fill opens and closes the connection itself.
			Cmd.Fill(my,"NewsInfo");
			
			// The whole result set is bound, and the DataGrid selects the current page from it, so
			// PageCount is valid only after DataBind.
			DataGridInfo.DataSource=my.Tables["NewsInfo"].DefaultView;
			DataGridInfo.DataBind();

			if(myUserStyle.Value == "Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;"+"<font color='#0000C0'><b>"+my.Tables["NewsInfo"].Rows.Count+"</b></font>"+"&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
	
				// CurrentPageIndex is zero-based, so 1 is added for display.
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
			
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页";
						
				labRescordCount.Text="总共"+"&nbsp;"+"<font color='#0000C0'><b>"+my.Tables["NewsInfo"].Rows.Count+"</b></font>"+"&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			Cmd.Dispose();
			my.Dispose();
			ConnData.Dispose();
		}
		#endregion
		
		#region 表格页处理

		private string EncodeText(string s)
		{
			// Also encodes apostrophes as &#39;, so the text can sit inside the single-quoted
			// title attribute built below.
			return Server.HtmlEncode(s).Replace("'","&#39;");
		}
		
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 设置当前页的索引到DataGrid控件的CurrentPageIndex属性
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();

		}
		
		/// <summary>
		/// Non-data rows have ItemIndex -1, and that branch stores oldValue and singleValue on the
		/// grid for the onmouseout scripts to read. Both branches use #FFFFFF, so even and odd rows
		/// look the same.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//设置鼠标的背影和离开时恢复原来的颜色
			if (e.Item.ItemIndex != -1) 
				{
					e.Item.Attributes.Add ("onmouseover","this.bgColor='#ebf5fa'");
					if ((e.Item.ItemIndex %2)== 0) 
					{
						e.Item.Attributes.Add ("bgcolor","#FFFFFF");
						e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
					} 
					else 
					{
						e.Item.Attributes.Add ("bgcolor","#FFFFFF");
						e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')"); 		
					}
				} 
			else 
				{
					DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
					DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
				}
			
			switch (e.Item.ItemType )
			{
				case ListItemType.Item : 
				case ListItemType.AlternatingItem :   //查找该遍中是否有该用户
					// Cell 6 is treated as a comma-separated list of user codes with a trailing
					// comma added. For example, ",u1,u2" becomes ",u1,u2,", which contains ",u2,".
					// When the user is absent, the title gets the red New marker.
					if ((e.Item.Cells[6].Text.Trim()+",").IndexOf(","+myUserCode.Value+",")==-1)
					{
							// New items are cut to 35 characters with "…", and read items to 30
							// characters with "...". The full text stays in the title tooltip, and
							// cell 5 is passed to ShowNewsInfo.
							if (e.Item.Cells[1].Text.Trim().Length>35)
							{
									e.Item.Cells[1].Text="<a href='#' title='"+EncodeText(e.Item.Cells[1].Text)+"' onclick=javascript:ShowNewsInfo('"+e.Item.Cells[5].Text+"')>"+EncodeText(e.Item.Cells[1].Text.Trim().Substring(0,35))+"…</a>　<font color=red>New</font>";
							}
							else
							{
									e.Item.Cells[1].Text="<a href='#' title='"+EncodeText(e.Item.Cells[1].Text)+"' onclick=javascript:ShowNewsInfo('"+e.Item.Cells[5].Text+"')>"+EncodeText(e.Item.Cells[1].Text.Trim())+"</a>　<font color=red>New</font>";
							}
					}
					else
					{
							if (e.Item.Cells[1].Text.Trim().Length>30)
							{
									e.Item.Cells[1].Text="<a href='#' title='"+EncodeText(e.Item.Cells[1].Text)+"' onclick=javascript:ShowNewsInfo('"+e.Item.Cells[5].Text+"')>"+EncodeText(e.Item.Cells[1].Text.Trim().Substring(0,30))+"...</a>";
							}
							else
							{
									e.Item.Cells[1].Text="<a href='#' title='"+EncodeText(e.Item.Cells[1].Text)+"' onclick=javascript:ShowNewsInfo('"+e.Item.Cells[5].Text+"')>"+EncodeText(e.Item.Cells[1].Text.Trim())+"</a>";
							}
					}
					// Compared against the label produced by the IsTopInfo CASE in the query.
					if (e.Item.Cells[0].Text.Trim()=="置顶")
					{
							e.Item.Cells[0].Text="<font color=red>置顶</font>";
					}

					break;		
			}
		}
		
		//首页 
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}
		//上一页 
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// This guard keeps the index from going below 0.
			if(DataGridInfo.CurrentPageIndex >0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
				LoadInfo();
			}
		}
		//下一页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// This guard stops at the last page, PageCount-1.
			if(DataGridInfo.CurrentPageIndex <DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
				LoadInfo();
			}
		}
		//末页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount-1;
			LoadInfo();
		}

		#endregion
		
		#region 查询处理
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The page is reset to the first one because a new filter may return fewer pages than
			// the current index.
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}
		#endregion
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit, so Load and the
		/// postback events reach them.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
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
