/*
 * Lets an administrator view and set which rubric items each user may mark when checking papers,
 * grouped by department. Page_Load identifies the user from cookies and reads the caller's
 * ManagPower flag into strPower on every request. On first load it fills the department list and
 * calls LoadPower. LoadPower queries UserPower joined to UserInfo and binds the grid, and
 * ItemDataBound turns each row's Y/N cells into checkbox states. The pager links, department list
 * and grid pager set CurrentPageIndex and rebind through LoadPower, while the grid's Delete
 * command writes the checkboxes back and logs the change.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace RalvoRa.PowerInfo
{

	/// <summary>
	/// 管理员对批改试卷权限的管理类
	/// </summary>
	public class ManagCheckPaper : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImgCheckPaper;
		protected System.Web.UI.WebControls.Image ImgLookExam;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;

		/// <summary>
		/// The cookie fields are filled on each request in Page_Load, which replaces them with
		/// URL-decoded values that LoadPower and the Delete handler read later in the same request.
		/// </summary>
		System.Web.HttpCookie myUserCode = null;
		System.Web.HttpCookie myUserName = null;
		System.Web.HttpCookie myUserSex = null;
		System.Web.HttpCookie myDeptID = null;
		System.Web.HttpCookie myUserStyle = null;
		System.Web.HttpCookie myUserLevel = null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Holds the caller's ManagPower flag; LoadPower lists users only when it is "Y", and the
		/// default "N" applies until Page_Load reads it.
		/// </summary>
		string strPower="N";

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
		

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlQuote(string strValue)
		{
			return strValue==null ? strValue : strValue.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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

			// A missing or empty ExamUserCode cookie sends the top window to Index.htm and ends
			// the response, so nothing below runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Once ExamUserCode is present, the other five cookies are decoded without null
				// checks, so they are expected to be set alongside it.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				// This runs on every request, postbacks included, because page fields start fresh
				// each time and LoadPower depends on strPower.
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+SqlQuote(myUserCode.Value)+"'","ManagPower");
				if(!Page.IsPostBack)
				{
					// Any result other than "Yes" only shows an alert and skips the whole grid
					// setup.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// The headers of grid columns 8 to 14 come from GetRubricType, called with
						// the letters D through J in that fixed pairing and "0" as the second
						// argument.
						DataGridInfo.Columns[8].HeaderText=objFun.GetRubricType("D","0");
						DataGridInfo.Columns[9].HeaderText=objFun.GetRubricType("E","0");
						DataGridInfo.Columns[10].HeaderText=objFun.GetRubricType("F","0");
						DataGridInfo.Columns[11].HeaderText=objFun.GetRubricType("G","0");
						DataGridInfo.Columns[12].HeaderText=objFun.GetRubricType("H","0");
						DataGridInfo.Columns[13].HeaderText=objFun.GetRubricType("I","0");
						DataGridInfo.Columns[14].HeaderText=objFun.GetRubricType("J","0");

						// Without the flag the alert is shown but loading continues, and LoadPower
						// then uses its restricted query.
						if(strPower!="Y")
						{
							if(myUserStyle.Value=="Y")
								Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
							else
								Response.Write("<script>alert('权限管理权限未开放！')</script>");
						}
						// LoadPower later reads DDLDept.SelectedItem, so the list filled here must
						// have a selected item by then.
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level C users also get an "所有单位" entry with value "0". It is selected
						// here, which makes LoadPower skip the department filter.
						if(myUserLevel.Value=="C")
						{
							System.Web.UI.WebControls.ListItem otherItem=new System.Web.UI.WebControls.ListItem("所有单位","0");
							DDLDept.Items.Add(otherItem);
							DDLDept.Items.FindByText("所有单位").Selected=true;
						}
				
						LoadPower();
					}
				}
			}
		}

		/// <summary>
		/// Builds the query for the current power and department, fills a DataSet, and binds it to
		/// the grid at its CurrentPageIndex. It then writes the record and page labels. Every
		/// paging and saving handler calls it to refresh.
		/// </summary>
		private void LoadPower()
		{
			string strSql="";
			if(strPower!="Y")
			{
				// Without ManagPower the query matches only rows whose UserCode is empty, so
				// regular users are not listed.
				strSql="select b.UserName,a.UserCode,a.CheckRubricF,a.CheckRubricO,a.CheckRubricA,a.CheckRubricC,a.CheckRubricT,a.CheckRubricAN,a.CheckRubricJ from UserPower a,UserInfo b where a.UserCode=b.UserCode and a.UserCode=''";
			}
			else
			{
				if(DDLDept.SelectedItem.Value=="0")
				{
					// Value "0" lists users from all departments, still excluding UserInfo rows
					// with Flag 'B' or UserLevel 'A'.
					strSql="select b.UserName,a.UserCode,a.CheckRubricF,a.CheckRubricO,a.CheckRubricA,a.CheckRubricC,a.CheckRubricT,a.CheckRubricAN,a.CheckRubricJ from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A'";
				}
				else
				{
					// GetManagDeptID supplies the WHERE condition on DeptInfo for the chosen
					// department, and it is inserted into the subquery as is.
					strSql="select b.UserName,a.UserCode,a.CheckRubricF,a.CheckRubricO,a.CheckRubricA,a.CheckRubricC,a.CheckRubricT,a.CheckRubricAN,a.CheckRubricJ from UserPower a,UserInfo b where a.UserCode=b.UserCode and b.Flag<>'B' and b.UserLevel<>'A' and b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
				}
			}
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myDataAdapter=new SqlDataAdapter(strSql,myConn);
			DataSet objDataSet=new DataSet();
			// Fill opens the closed connection itself and closes it afterwards, so no explicit
			// Open is needed.
			myDataAdapter.Fill(objDataSet,"PowerInfo");
			DataGridInfo.DataSource=objDataSet.Tables["PowerInfo"].DefaultView;
			DataGridInfo.DataBind();
			// For style "Y", each Chinese label fragment passes through ConvertGBBig; otherwise
			// the text is used as written.
			if(myUserStyle.Value=="Y")
			{
				// PageCount is read after DataBind; for example, 23 rows at a page size of 10 give
				// 3 pages.
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				// CurrentPageIndex is zero-based, so 1 is added for display.
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["PowerInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myDataAdapter.Dispose();
			objDataSet.Dispose();
			myConn.Close();
		}


		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index from going below 0 when already on the first page.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadPower();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The guard stops at index PageCount-1; with 3 pages, clicking on index 2 does
			// nothing.
			if(DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex + 1;
				LoadPower();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to the zero-based index of the last page and rebinds.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadPower();
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is reset to 0 because the new department may have fewer pages than the
			// current index.
			DataGridInfo.CurrentPageIndex=0;
			LoadPower();		
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Handles the grid's own pager by applying the requested index and rebinding.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadPower();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows. That branch stores oldValue and
			// singleValue on the grid, which the row onmouseout scripts read back to restore the
			// colour.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even rows restore from singleValue and odd rows from oldValue; both are set to
				// white, so all rows look alike.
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
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)//如果是表身项目
			{
				Label labCheckSetPaper=(Label)e.Item.FindControl("labCheckSetPaper");
				// Cell 6 holds the user code, which is URL-encoded into the client-side
				// SetCheckPaper call; the tooltip says leaving it unset allows checking all
				// papers.
				labCheckSetPaper.Text="<a href='#' onclick=javascript:SetCheckPaper('"+Server.UrlEncode(e.Item.Cells[6].Text)+"') title='如不设置,所有试卷都可以批改'>设置批改试卷</a>";
				CheckBox CBRubricF=(CheckBox)e.Item.FindControl("CBRubricF");
				CheckBox CBRubricA=(CheckBox)e.Item.FindControl("CBRubricA");
				CheckBox CBRubricC=(CheckBox)e.Item.FindControl("CBRubricC");
				CheckBox CBRubricT=(CheckBox)e.Item.FindControl("CBRubricT");
				CheckBox CBRubricAN=(CheckBox)e.Item.FindControl("CBRubricAN");
				CheckBox CBRubricO=(CheckBox)e.Item.FindControl("CBRubricO");
				CheckBox CBRubricJ=(CheckBox)e.Item.FindControl("CBRubricJ");

				// Each checkbox mirrors one cell: 17 for J, and 0 to 5 for F, A, C, T, AN and O.
				// Only a trimmed "Y" checks the box.
				if(e.Item.Cells[17].Text.Trim()=="Y")
					CBRubricJ.Checked=true;
				else
					CBRubricJ.Checked=false;

				if(e.Item.Cells[0].Text.Trim()=="Y")
					CBRubricF.Checked=true;
				else
					CBRubricF.Checked=false;
				if(e.Item.Cells[1].Text.Trim()=="Y")
					CBRubricA.Checked=true;
				else
					CBRubricA.Checked=false;
				if(e.Item.Cells[2].Text.Trim()=="Y")
					CBRubricC.Checked=true;
				else
					CBRubricC.Checked=false;
				if(e.Item.Cells[3].Text.Trim()=="Y")
					CBRubricT.Checked=true;
				else
					CBRubricT.Checked=false;
				if(e.Item.Cells[4].Text.Trim()=="Y")
					CBRubricAN.Checked=true;
				else
					CBRubricAN.Checked=false;
				if(e.Item.Cells[5].Text.Trim()=="Y")
					CBRubricO.Checked=true;
				else
					CBRubricO.Checked=false;
			}
		}

		/// <summary>
		/// Bound to the grid's Delete command, this handler saves one row. It writes the row's
		/// checkboxes to UserPower as Y or N, logs the change, rebinds and shows a confirmation.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The user code comes from cell 6, the same cell the paper-setting link uses.
			string strUserCode=e.Item.Cells[6].Text.Trim();
			string strAddSql="update UserPower set ";
			CheckBox CBRubricF=(CheckBox)e.Item.FindControl("CBRubricF");
			CheckBox CBRubricA=(CheckBox)e.Item.FindControl("CBRubricA");
			CheckBox CBRubricC=(CheckBox)e.Item.FindControl("CBRubricC");
			CheckBox CBRubricT=(CheckBox)e.Item.FindControl("CBRubricT");
			CheckBox CBRubricAN=(CheckBox)e.Item.FindControl("CBRubricAN");
			CheckBox CBRubricO=(CheckBox)e.Item.FindControl("CBRubricO");
			CheckBox CBRubricJ=(CheckBox)e.Item.FindControl("CBRubricJ");

			// Only the first assignment has no leading comma; with only F checked, the text
			// becomes " CheckRubricF='Y',CheckRubricA='N',…,CheckRubricJ='N'".
			if(CBRubricF.Checked==true)
				strAddSql+=" CheckRubricF='Y'";
			else
				strAddSql+=" CheckRubricF='N'";
			if(CBRubricA.Checked==true)
				strAddSql+=",CheckRubricA='Y'";
			else
				strAddSql+=",CheckRubricA='N'";
			if(CBRubricC.Checked==true)
				strAddSql+=",CheckRubricC='Y'";
			else
				strAddSql+=",CheckRubricC='N'";
			if(CBRubricT.Checked==true)
				strAddSql+=",CheckRubricT='Y'";
			else
				strAddSql+=",CheckRubricT='N'";
			if(CBRubricAN.Checked==true)
				strAddSql+=",CheckRubricAN='Y'";
			else
				strAddSql+=",CheckRubricAN='N'";
			if(CBRubricO.Checked==true)
				strAddSql+=",CheckRubricO='Y'";
			else
				strAddSql+=",CheckRubricO='N'";
			if(CBRubricJ.Checked==true)
				strAddSql+=",CheckRubricJ='Y'";
			else
				strAddSql+=",CheckRubricJ='N'";

			strAddSql+=" where UserCode='"+SqlQuote(strUserCode)+"'";
			objFun.ExecuteSql(strAddSql);
			// The log row records the changed user code, the editor's name from the cookie, and
			// DateTime.Now in the server culture's default format.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+SqlQuote(strUserCode)+"]用户批改试卷权限！','"+SqlQuote(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
			// Rebinding before the alert shows the stored values in the grid.
			LoadPower();
			Response.Write("<script>alert('权限设定成功！')</script>");		
		}
	}
}
