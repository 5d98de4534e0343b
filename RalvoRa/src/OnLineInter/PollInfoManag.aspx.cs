/*
 * Lists the online polls in a paged grid, lets a user with poll-management rights start a poll,
 * and deletes checked polls in bulk. Each request first reads the login cookies and this user's
 * ManagPoll right into fields, and every handler relies on them. LoadQuestInfo is the single point
 * where data is read and bound. Every paging, start and delete handler changes state and then
 * calls it again. While binding, DataGridInfo_ItemDataBound turns the grid cells into script
 * links, using the cell layout that the SELECT in LoadQuestInfo produces.
 */
namespace RalvoRa.OnLineInter
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;
	
	public class PollInfoManag : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgBrowPoll;
		protected System.Web.UI.WebControls.Image ImgPollManage;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		
		#region 私有变量
		/// <summary>
		/// The cookie fields are filled from the request in Page_Load and then URL-decoded in
		/// place, so later handlers read decoded values.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private	HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load reads ManagPoll from UserPower. That value decides which query
		/// LoadQuestInfo runs and is passed into the edit script link.
		/// </summary>
		protected string strPower = "N";
		#endregion
		
		#region 页面初始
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
			// Without a user code cookie, the script sends the top frame to Index.htm and the
			// response ends, so no other handler runs.
			if (myUserCode == null || myUserCode.Value == "")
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
				// This runs on postbacks too. Paging, delete and start handlers call
				// LoadQuestInfo, which needs the current right. A user code with apostrophes is
				// kept intact by doubling them.
				strPower = objFun.GetValues("select ManagPoll from UserPower where UserCode='" + (myUserCode.Value == null ? "" : myUserCode.Value.Replace("'", "''")) + "'","ManagPoll");
				if (!Page.IsPostBack)
				{
					// The grid is loaded only when CheckInfo returns "Yes"; otherwise only the
					// alert is written.
					if(objFun.CheckInfo() != "Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// When the style cookie is "Y", the head images and every grid header and
						// pager label are passed through ConvertGBBig before the first bind.
						if(myUserStyle.Value == "Y")
						{
							ImgBrowPoll.ImageUrl = "../image/BigImg/Head/InputPollA.gif";
							ImgPollManage.ImageUrl = "../image/BigImg/Head/ManagPollB.gif";
							DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("在线调查主题");
							DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("创建时间");
							DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("结束时间");
							DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("当前状态");
							DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("创建人员");
							DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("修改");
							DataGridInfo.Columns[7].HeaderText = objFun.ConvertGBBig("删除");
							DataGridInfo.PagerStyle.PrevPageText = objFun.ConvertGBBig("上一页");
							DataGridInfo.PagerStyle.NextPageText = objFun.ConvertGBBig("下一页");
						}
						LoadQuestInfo();
					}
				}
			}
		}
		#endregion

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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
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

	#region 绑定数据
	/// <summary>
	/// On every call, all polls whose EndTime is before now are first marked ended ('C'), so the
	/// listed statuses are current. Then it binds either all polls, newest ID first, or, without
	/// the right, a query limited to ID=0, together with an alert. The count label shows rows and
	/// pages, and the page label is CurrentPageIndex+1, so index 0 shows page 1.
	/// </summary>
	private void LoadQuestInfo()
		{
			objFun.ExecuteSql("update OnlineDC set Status='C' where Convert(dateTime,EndTime)<Convert(dateTime,'" + DateTime.Now.ToString() + "')");
			string strSQL ="";
			if(strPower == "Y")
			{
				// The CASE maps status codes A, B and C to the not-started, running and ended
				// labels. DataGridInfo_ItemDataBound compares the not-started label in cell 5.
				strSQL = "select ID,TitleInfo,Convert(Char(10),CreatTime,120) as CreatTime,Convert(Char(10),EndTime,120) as EndTime,CreatUser," + 
						 "Status=case Status when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from OnlineDC order by ID desc";
			}
			else
			{
				strSQL = "select ID,TitleInfo,Convert(Char(10),CreatTime,120) as CreatTime,Convert(Char(10),EndTime,120) as EndTime,CreatUser," + 
						 "Status=case Status when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from OnlineDC where ID=0 order by ID desc";
				if(myUserStyle.Value == "Y")
				  Response.Write("<script>alert('" + objFun.ConvertGBBig("在线调查管理权限未开放") + "！')</script>");
				else
				  Response.Write("<script>alert('在线调查管理权限未开放！')</script>");
			}
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn =new SqlConnection(strConn);
			SqlDataAdapter myCommand = new SqlDataAdapter(strSQL, myConn);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OnlineQuest");
			// CurrentPageIndex is kept from the caller, so the paging handlers set it before
			// calling here.
			DataGridInfo.DataSource = ds.Tables["OnlineQuest"].DefaultView;
			DataGridInfo.DataBind();
			if(myUserStyle.Value == "Y")
			{
				labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + ds.Tables["OnlineQuest"].Rows.Count + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录")
					+ "&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>" + System.Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>"
					+ objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text = "当前第<font color='#0000C0'><B>" + System.Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>" + ds.Tables["OnlineQuest"].Rows.Count + 
						   "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myCommand.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}
		#endregion
		
		#region 翻页事件
		/// <summary>
		/// Built-in pager: this takes the requested index and rebinds, since the grid shows the new
		/// page only after a fresh DataBind.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadQuestInfo();
		}

		#endregion

		#region 数据项绑定处理
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows. Binding reaches the header first,
		/// which puts the oldValue and singleValue attributes on the grid. The rows' onmouseout
		/// script reads those attributes back to restore the white background after the hover
		/// colour.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex != - 1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex %2 == 0)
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
			
			// Cell layout taken from the query: cell 1 is the poll ID, cell 2 the title and cell 5
			// the status label. The label controls sit in cells 3 and 7, and the start button in
			// cell 8.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType ==  ListItemType.AlternatingItem)
			{				
				Label EditLab = (Label)e.Item.Cells[7].FindControl("labEdit");
				Label SetLab = (Label)e.Item.Cells[3].FindControl("labSet");
				LinkButton objLinkStart = (LinkButton)e.Item.Cells[8].FindControl("LBStart");
				objLinkStart.Enabled = false;
				// Only a not-started poll gets a working start button with a confirmation, an edit
				// link that passes the ID and strPower, and a set-options link. Every other status
				// shows disabled plain text.
				if(e.Item.Cells[5].Text.Trim()=="未开始")
				{
					objLinkStart.Attributes.Add("onclick","javascript:{if(confirm('开启调查后，无法修改，确定要设置开始吗？')==false) return false;}");
					EditLab.Text = "<a href='#' onclick=javascript:EditPollInfo('" + e.Item.Cells[1].Text + "','" + strPower +"')>修改</a>";
					SetLab.Text = "<a href='#' onclick=javascript:EditItemInfo('" + e.Item.Cells[1].Text + "')><font color='#ff6600'>设置选项</font></a>";
					SetLab.Enabled=true;
					objLinkStart.Enabled = true;
				}
				else
				{
					SetLab.Enabled=false;
					SetLab.Text = "设置选项";
					EditLab.Text = "修改";					
					EditLab.Enabled = false;
					objLinkStart.Enabled = false;
				}
				
				// Titles longer than 22 characters after trimming are cut. For example, a
				// 30-character title shows its first 22 characters plus "…". Both branches put the
				// full title, re-encoded with apostrophes as &#39;, into the tooltip and make it
				// open LookQuestInfo for the row ID.
				if(e.Item.Cells[2].Text.Trim().Length>22)
				{
					e.Item.Cells[2].Text = "<a href='#' onclick=javascript:LookQuestInfo('" + e.Item.Cells[1].Text + "'); title='" + 
										   HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(e.Item.Cells[2].Text)).Replace("'", "&#39;") + "'>" + e.Item.Cells[2].Text.Trim().Substring(0,22) + "…</a>";
				}
				else
				{
					e.Item.Cells[2].Text = "<a href='#' onclick=javascript:LookQuestInfo('" + e.Item.Cells[1].Text + "'); title='" + 
						                   HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(e.Item.Cells[2].Text)).Replace("'", "&#39;") + "'>" + e.Item.Cells[2].Text.Trim() + "</a>";
				}
			}
		}
		#endregion

		#region DataGrid的DeleteCommand方法
		/// <summary>
		/// Handles the grid's DeleteCommand by starting the poll, not by deleting it. It counts the
		/// poll's DCItem options. With zero options it alerts and returns unchanged; otherwise it
		/// sets the status to 'B' and rebinds.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int iPollID = Convert.ToInt32(e.Item.Cells[1].Text);
			SqlCommand myItemCommand = new SqlCommand("select count(*) from DCItem where DCID=@DCID", new SqlConnection(ConfigurationSettings.AppSettings["strConn"]));
			myItemCommand.Parameters.AddWithValue("@DCID", iPollID);
			myItemCommand.Connection.Open();
			int intItemCount = Convert.ToInt32(myItemCommand.ExecuteScalar());
			myItemCommand.Connection.Close();
			if(intItemCount == 0)
			{
				Response.Write("<script>alert('在线调查选项未输入，无法开启调查！')</script>");
				return;
			}
			objFun.ExecuteSql("update OnlineDC set Status='B' where ID=" + iPollID);
			LoadQuestInfo();
		}
		#endregion
	
		#region 翻页功能
		
		/// <summary>
		/// Each paging link sets CurrentPageIndex and rebinds through LoadQuestInfo.
		/// </summary>
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			//首页控制
			DataGridInfo.CurrentPageIndex = 0;
			LoadQuestInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			//上一页控制
			if(DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex -1;
				LoadQuestInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			//下一页控制
			if(DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount - 1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
				LoadQuestInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			//末页控制
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount - 1;
			LoadQuestInfo();
		}
		#endregion

		#region 批量删除

		/// <summary>
		/// The link's own text holds the toggle state. Either form of "select all" checks every
		/// enabled checkbox and switches the text to "cancel". Any other text unchecks every box,
		/// enabled or not, and switches back.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if(LBSelect.Text == "选中所有" || LBSelect.Text == "選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cbSelect = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(cbSelect.Enabled)
						cbSelect.Checked = true;
				}
				if(myUserStyle.Value == "Y")
					LBSelect.Text = objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text = "取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cbSelect = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					cbSelect.Checked = false;
				}
				if(myUserStyle.Value == "Y")
					LBSelect.Text = objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text = "选中所有";
			}
		}

		/// <summary>
		/// Deletes only the rows on the page currently shown. Each checked row runs one batch that
		/// removes the poll and its DCItem options on the shared open connection. A log entry with
		/// the user name is written through objFun for each deleted row.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn =new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCommand = null;
			string strSQL = "";
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox cbSelect = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(cbSelect.Checked==true)
				{
					strSQL = "Delete from OnlineDC  where ID=" + DataGridInfo.Items[i].Cells[1].Text.Trim() + ";Delete from DCItem where DCID=" + DataGridInfo.Items[i].Cells[1].Text.Trim();
					myCommand = new SqlCommand(strSQL , myConn);
					myCommand.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除在线调查信息！','" + (myUserName.Value == null ? "" : myUserName.Value.Replace("'", "''")) + "','" + DateTime.Now.ToString() + "')");
				}
			}
			myConn.Close();
			myConn.Dispose();
			// After deleting, the grid returns to the first page before rebinding, so it starts at
			// the top of the shorter list. The select link is reset to "select all" because no
			// boxes stay checked.
			DataGridInfo.CurrentPageIndex = 0;
			LoadQuestInfo();
			if(myUserStyle.Value == "Y")
				LBSelect.Text = objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text = "选中所有";
		}

		#endregion
	}
}
