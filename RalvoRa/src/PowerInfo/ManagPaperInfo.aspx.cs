/*
 * Lets a logged-in user view and edit five paper-related permission flags (add, check, manage,
 * template, racing) for other users, filtered by department. Page_Load reads the login cookies and
 * sends the browser to Index.htm when the user code is missing or empty. It also reads the
 * viewer's own ManagPower flag into strPower. On the first request it translates captions when the
 * style cookie is "Y", fills the department list and calls LoadPower; every paging and department
 * handler moves CurrentPageIndex and then calls LoadPower again. ItemDataBound turns the stored
 * Y/N cells into checkbox states, and the grid's Delete command writes those states back and logs
 * the change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.PowerInfo
{
	public class ManagPaperInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagPaper;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImgLookPaper;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;

		/// <summary>
		/// These fields are filled again from the request cookies on every Page_Load, so they
		/// describe the current viewer only for the current request.
		/// </summary>
		private HttpCookie myUserCode = null; 
		private HttpCookie myUserName = null;

		private HttpCookie myUserSex = null;

		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private HttpCookie myUserLevel = null;

		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load reads the viewer's ManagPower; LoadPower treats any value
		/// other than "Y" as no access and runs a query matching UserCode='', which returns only a
		/// row whose user code is empty.
		/// </summary>
		private string strPower="N";							


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new cookie object is replaced at once by the request cookie, so a field is null
			// when the browser did not send that cookie.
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
			myUserLevel = new HttpCookie("ExamUserLevel");
			myUserLevel = Request.Cookies["ExamUserLevel"];

			// Response.End stops the request after the redirect script is written, so only the
			// else branch goes on to read the cookie values.
			if((myUserCode==null) || (myUserCode.Value=="")) 
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Values are decoded in place, so later tests such as "Y" or "C" compare against
				// the decoded text.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
				// Doubling single quotes keeps the user code inside the SQL string literal; the
				// returned flag decides what LoadPower shows.
				strPower = objFun.GetValues("select ManagPower from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPower");			//对应管理员的权限 库读取

				// Setup runs only on the first request; on postbacks the grid and dropdown keep
				// their state and each event handler calls LoadPower itself.
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", only an alert is written and the grid
					// is never loaded.
					if(objFun.CheckInfo()!="Yes")									
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						if(myUserStyle.Value=="Y")
						{
							ImgLookPaper.ImageUrl = "../image/BigImg/Head/LookPaperPowerA.gif";
							ImgManagPaper.ImageUrl = "../image/BigImg/Head/ManagPaperB.gif";
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
							LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text);
							// Indexes 5 to 12 must match the grid's column order: ItemDataBound
							// reads raw flags from cells 0 to 4, and the update handler reads the
							// user code from cell 5.
							DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("准考证号");
							DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("人员姓名");
							DataGridInfo.Columns[7].HeaderText = objFun.ConvertGBBig("添加试卷");
							DataGridInfo.Columns[8].HeaderText = objFun.ConvertGBBig("审核试卷");
							DataGridInfo.Columns[9].HeaderText = objFun.ConvertGBBig("管理试卷");
							DataGridInfo.Columns[10].HeaderText = objFun.ConvertGBBig("试卷模板");
							DataGridInfo.Columns[11].HeaderText = objFun.ConvertGBBig("竞赛设置");
							DataGridInfo.Columns[12].HeaderText = objFun.ConvertGBBig("操作");
						}

						// The alert does not stop loading; the department list is still filled and
						// LoadPower then shows only rows whose user code is empty.
						if(strPower!="Y")
						{
							if(myUserStyle.Value=="Y")
								Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
							else
								Response.Write("<script>alert('权限管理权限未开放！')</script>");
						}

						//加载部门
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" viewers get an extra "所有单位" item with value "0", and it starts
						// selected; LoadPower reads value "0" as no department filter.
						if(myUserLevel.Value=="C")
						{
							ListItem ListItemInfo = new ListItem("所有单位","0");
							DDLDept.Items.Add(ListItemInfo);
							DDLDept.Items.FindByText("所有单位").Selected=true;
						}

						LoadPower();
					}
				}
			}
		}

		#region 加载权限
		/// <summary>
		/// Rebinds the whole result set on every call and lets the grid cut it into pages, then
		/// writes the total row count, page count and current page into the labels.
		/// </summary>
		private void LoadPower()
		{
			string strSql = "";
			if(strPower!="Y")
				strSql = "select b.UserName,a.UserCode,a.PaperTemple,a.ManagRacing,a.CheckPaper,a.AddPaper,a.ManagPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
			else
			{
				// Any value other than "0" is passed to GetManagDeptID, and its result becomes the
				// WHERE condition of the DeptInfo subquery.
				if(DDLDept.SelectedItem.Value=="0")
					strSql = "select b.UserName,a.UserCode,a.PaperTemple,a.ManagRacing,a.CheckPaper,a.AddPaper,a.ManagPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
				else
					strSql = "select b.UserName,a.UserCode,a.PaperTemple,a.ManagRacing,a.CheckPaper,a.AddPaper,a.ManagPaper from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'  and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(strConn);
			SqlDataAdapter myCommand = new SqlDataAdapter(strSql,myConnection);
			DataSet ds = new DataSet();
			myCommand.Fill(ds,"PowerInfo");
			DataGridInfo.DataSource=ds.Tables["PowerInfo"].DefaultView;
			DataGridInfo.DataBind();
			// The current page is shown one-based: CurrentPageIndex 0 shows as page 1, and with 23
			// rows and a page size of 10, PageCount is 3.
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text = "当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["PowerInfo"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}

			myCommand.Dispose();
			ds.Dispose();
			myConnection.Dispose();
		}
		#endregion

		#region 首页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}
		#endregion

		#region 前页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Keeps the index at 0 or above; on the first page the click does nothing and the grid
			// is not reloaded.
			if(DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadPower();
			}
		}
		#endregion

		#region 后页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Stops at the last page: with PageCount 3 the index can rise only to 2.
			if((DataGridInfo.CurrentPageIndex < (DataGridInfo.PageCount - 1)))
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadPower();
			}
		}
		#endregion

		#region 尾页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadPower();
		}
		#endregion

		#region 单位改变时
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Goes back to the first page because the new department may have fewer pages than the
			// current index.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}
		#endregion

		#region 换页显示
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Handles the grid's own pager, which supplies the target page in NewPageIndex.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadPower();
		}
		#endregion
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The event handlers have to be wired before base.OnInit runs so that they are in place
		/// when the page's later events fire.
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

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer rows; for those the grid gets the oldValue and
			// singleValue attributes, which the rows' onmouseout scripts read to restore their
			// colour.
			if(e.Item.ItemIndex!=-1)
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

			// Only data rows contain the checkboxes; a trimmed cell text of exactly "Y" ticks the
			// box and anything else clears it.
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				CheckBox CBAddPaperInfo = (CheckBox)e.Item.FindControl("CBAddPaper");
				CheckBox CBCheckPaperInfo = (CheckBox)e.Item.FindControl("CBCheckPaper");
				CheckBox CBManagPaperInfo = (CheckBox)e.Item.FindControl("CBManagPaper");
				CheckBox CBTemplePaperInfo = (CheckBox)e.Item.FindControl("CBTemplePaper");
				CheckBox CBRacingInfo = (CheckBox)e.Item.FindControl("CBRacing");
				if(e.Item.Cells[0].Text.Trim()=="Y")CBAddPaperInfo.Checked=true;else CBAddPaperInfo.Checked=false;
				if(e.Item.Cells[1].Text.Trim()=="Y")CBCheckPaperInfo.Checked=true;else CBCheckPaperInfo.Checked=false;
				if(e.Item.Cells[2].Text.Trim()=="Y")CBManagPaperInfo.Checked=true;else CBManagPaperInfo.Checked=false;
				if(e.Item.Cells[3].Text.Trim()=="Y")CBTemplePaperInfo.Checked=true;else CBTemplePaperInfo.Checked=false;
				if(e.Item.Cells[4].Text.Trim()=="Y")CBRacingInfo.Checked=true;else CBRacingInfo.Checked=false;
			}
		}

		/// <summary>
		/// The grid's Delete command saves the row instead of deleting it. It writes all five
		/// checkbox states to the user named in cell 5; for example, ticking only add and racing
		/// gives "AddPaper='Y',CheckPaper='N',ManagPaper='N',PaperTemple='N',ManagRacing='Y'".
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strUserCode = e.Item.Cells[5].Text.Trim();
			string strSql = "update UserPower set ";
			CheckBox CBAddPaperInfo = (CheckBox)e.Item.FindControl("CBAddPaper");
			CheckBox CBCheckPaperInfo = (CheckBox)e.Item.FindControl("CBCheckPaper");
			CheckBox CBManagPaperInfo = (CheckBox)e.Item.FindControl("CBManagPaper");
			CheckBox CBTemplePaperInfo = (CheckBox)e.Item.FindControl("CBTemplePaper");
			CheckBox CBRacingInfo = (CheckBox)e.Item.FindControl("CBRacing");
			if(CBAddPaperInfo.Checked)strSql+=" AddPaper='Y'";else strSql+=" AddPaper='N'";
			if(CBCheckPaperInfo.Checked)strSql+=",CheckPaper='Y'";else strSql+=",CheckPaper='N'";
			if(CBManagPaperInfo.Checked)strSql+=",ManagPaper='Y'";else strSql+=",ManagPaper='N'";
			if(CBTemplePaperInfo.Checked)strSql+=",PaperTemple='Y'";else strSql+=",PaperTemple='N'";
			if(CBRacingInfo.Checked)strSql+=",ManagRacing='Y'";else strSql+=",ManagRacing='N'";
			strSql = strSql+" where UserCode='"+strUserCode.Replace("'","''")+"'";
			objFun.ExecuteSql(strSql);
			// The log records the edited user code, the editor's name from the cookie and the
			// server time as text.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+strUserCode.Replace("'","''")+"]用户试卷管理权限！','" + myUserName.Value.Replace("'","''") + "','" + DateTime.Now.ToString() + "')");
			// The rebind shows the stored flags again before the success alert is written.
			LoadPower();
			Response.Write("<script>alert('权限设定成功！')</script>");

		}

	}
}
