/*
 * Lists the summed StudyFen values per user for users whose Flag is 'A', filtered by date range,
 * department and an optional text search, in a paged, sortable DataGrid, and can export the same
 * rows to a CSV file. Page_Load checks the login cookies and reads the caller's ManagUser flag
 * into strPower. On the first request it sets defaults and calls LoadUserInfo. Each later event
 * handler changes the grid page index or the sort state kept in ViewState, then calls LoadUserInfo
 * again to rebuild the query and rebind. ImgButExp_Click builds the same filtered query without
 * ordering and writes the rows to a file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace RalvoRa.GradeInfo
{
	public class ManagStudyFen : System.Web.UI.Page
	{
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserLevel=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserDeptName=null;
		PublicFun objFun=new  PublicFun();
		/// <summary>
		/// Holds the ManagUser value fetched in Page_Load. Only "Y" lets LoadUserInfo and
		/// ImgButExp_Click query without the extra a.ID=0 condition, and any other value also hides
		/// the export button.
		/// </summary>
		string strPower="N";


		protected System.Web.UI.WebControls.Image ImgStudyFen;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButExp;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImageGradeQuery;
		protected System.Web.UI.WebControls.Image ImageExamAnlies;
		protected System.Web.UI.WebControls.Image ImageGradeSort;
		protected System.Web.UI.WebControls.Image ImageGradeArchive;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
	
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

			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];

			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];


			// Without a user code cookie, the browser's top window is sent to Index.htm and
			// Response.End stops the request, so nothing below runs.
			if (myUserCode==null ||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>"); 	
				Response.End();
				return;
			}
			else
			{
				// Each cookie value is URL-decoded in place before it is compared or passed on
				// below.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);


				// Quotes in the user code are doubled so it stays inside the SQL string literal,
				// and the returned ManagUser column becomes strPower.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagUser");


				// Defaults and the first load happen only on the initial request; postbacks rely
				// on view state and the event handlers to reload the grid.
				if (!IsPostBack)
				{
					// If objFun.CheckInfo does not return "Yes", an alert is written and the first
					// load is skipped, leaving the grid unbound.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('"+"此版本暂未授权,请拔打400-000-0000电话进行授权！"+"')</script>");
						return;
					}


					// The date range defaults to the whole current year, e.g. in year Y the boxes
					// show Y-01-01 and Y-12-31. The default sort is SumStudyFen descending.
					txtStartDate.Text=DateTime.Now.Year.ToString()+"-01-01";
					txtEndDate.Text=DateTime.Now.Year.ToString()+"-12-31";
					ViewState["SortInfo"]="SumStudyFen";
					ViewState["SortDesc"]="desc";

					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// For level C users an extra entry with value "0" is added and selected, and
					// LoadUserInfo treats "0" as no department filter.
					if (myUserLevel.Value=="C")
					{
						DDLDept.SelectedIndex=-1;						
						ListItem LX=new ListItem("--所有单位--","0");
						DDLDept.Items.Add(LX);

						DDLDept.Items.FindByText("--所有单位--").Selected=true;
					}

					// Returning false from the confirm dialog cancels the postback, so
					// ImgButExp_Click runs only after the user agrees.
					ImgButExp.Attributes.Add("onclick","javascript:{if(confirm('确定要批量导出人员学分信息吗？')==false) return false;}");

					LoadUserInfo();
				
				}


			}






		}


		/// <summary>
		/// Builds the summing query from the current filters, binds it to the grid at its current
		/// page index, and refreshes the record and page count labels. Every handler that changes
		/// the page, the sort or the filters calls it.
		/// </summary>
		private void LoadUserInfo()
		{
			string strInfo="";

			// "Y" selects every matching row. Otherwise the query is also limited to a.ID=0, an
			// alert is written and the export button is hidden.
			if (strPower=="Y")
				strInfo="select a.UserCode,a.UserName,b.DeptName,a.Worker,sum(c.StudyFen) as SumStudyFen from UserInfo a,DeptInfo b,UserStudyFen c where c.UserCode=a.UserCode and a.DeptID=b.ID ";
			else
			{
				strInfo="select a.UserCode,a.UserName,b.DeptName,a.Worker,sum(c.StudyFen) as SumStudyFen from UserInfo a,DeptInfo b,UserStudyFen c where c.UserCode=a.UserCode and a.DeptID=b.ID and a.ID=0 ";


				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('"+"用户管理权限未开放！"+"')</script>");
				ImgButExp.Visible=false;
			}

			// Both dates go in as parameters and are converted by SQL Server, so any text it can
			// convert to datetime is accepted, and both bounds are inclusive.
			strInfo=strInfo+" and  Convert(dateTime,c.InputDate)>=Convert(dateTime,@StartDate) and Convert(dateTime,c.InputDate)<=Convert(dateTime,@EndDate)";


			// Any department other than "0" adds an IN subquery whose condition comes from
			// objFun.GetManagDeptID.
			if (DDLDept.SelectedItem.Value!="0")
			{
				strInfo=strInfo+" and a.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}



			// The search column name is the selected DDLQuery value, and the search text goes in
			// as @Query wrapped in % on both sides for a substring match. An empty box adds no
			// condition.
			if (txtQuery.Text.Trim()!="")
				strInfo=strInfo+" and "+DDLQuery.SelectedItem.Value+" like '%'+@Query+'%'";

			// Grouping by the four user columns makes sum(c.StudyFen) one total per user.
			strInfo=strInfo+" and a.Flag='A'  group by a.UserCode,a.UserName,b.DeptName,a.Worker ";


			String strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection =new SqlConnection(strConnection);

			// The ORDER BY comes from the ViewState sort column and direction, set on first load
			// or by DataGridInfo_SortCommand.
			SqlDataAdapter myCommand =new SqlDataAdapter(strInfo+" order by "+ViewState["SortInfo"]+" "+ViewState["SortDesc"], myConnection);
			myCommand.SelectCommand.Parameters.AddWithValue("@StartDate",txtStartDate.Text.Trim());
			myCommand.SelectCommand.Parameters.AddWithValue("@EndDate",txtEndDate.Text.Trim());
			myCommand.SelectCommand.Parameters.AddWithValue("@Query",txtQuery.Text.Trim());
			DataSet myDataSet =new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			myCommand.Fill(myDataSet,"UserInfo");


			// DataBind throws when CurrentPageIndex is past the last page, as after a narrower
			// filter shrinks the result. The catch resets to page 0 and binds again.
			try
			{
				DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;

				DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}

			// The labels show total rows and pages and the one-based current page; e.g. 45 rows
			// with a page size of 20 give 3 pages. With style "Y" the fixed texts pass through
			// objFun.ConvertGBBig.
			if (myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myCommand.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}

		/// <summary>
		/// The grid's pager supplies the new index, and LoadUserInfo must rebind for it to show.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadUserInfo();
		}

		/// <summary>
		/// Adds hover colouring to data rows, a detail link on each data row, and a sort arrow in
		/// the header.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer have ItemIndex -1 and store on the grid the two colours that the
			// row onmouseout handlers read back. Even rows restore from singleValue and odd rows
			// from oldValue, and both are set to #FFFFFF here.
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

			if (e.Item.ItemType==ListItemType.Item ||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label labGradeList=(Label)e.Item.Cells[4].FindControl("labGradeList");
						
				
				// The link passes the row's first cell text and the current date range, each
				// URL-encoded, to the client function ShowExamGrade.
				labGradeList.Text="<a href='#' onclick=javascript:ShowExamGrade('"+Server.UrlEncode(e.Item.Cells[0].Text)+"','"+Server.UrlEncode(this.txtStartDate.Text.Trim())+"','"+Server.UrlEncode(this.txtEndDate.Text.Trim())+"')><font color='#ff6600'>"+"明细"+"</font></a>";			
			}

			if (e.Item.ItemType==ListItemType.Header)
			{
				
				// Only the SumStudyFen column gets an arrow, in header cell 3: ↑ while the sort is
				// descending and ↓ while ascending.
				if (ViewState["SortDesc"].ToString()=="desc")
				{
					switch(ViewState["SortInfo"].ToString())
					{						
						case "SumStudyFen":
							e.Item.Cells[3].Controls.Add(new LiteralControl("↑"));
							break;	
					
					}

				}
				else
				{
					switch(ViewState["SortInfo"].ToString())
					{						
						case "SumStudyFen":
							e.Item.Cells[3].Controls.Add(new LiteralControl("↓"));
							break;
					}
				}
			}
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A department change restarts at page 0, so the index is not left past the end of a
			// smaller result.
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query restarts at page 0 for the same reason as a department change.
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
		}
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index within 0..PageCount-1; on the first page the click does
			// nothing.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadUserInfo();
			}
		
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// On the last page the click does nothing, so the index never passes PageCount-1.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadUserInfo();
			}
		
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Math.Max keeps the index at 0 when PageCount is 0, where PageCount-1 would be -1.
			DataGridInfo.CurrentPageIndex=Math.Max(DataGridInfo.PageCount-1,0);
			LoadUserInfo();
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
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgButExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGridInfo_SortCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		/// <summary>
		/// Writes the filtered rows to UserStudyFen.csv in the PublicFile folder one level above
		/// this page, in GB2312, then registers a script block that calls ShowExpInfo on the
		/// client.
		/// </summary>
		private void ImgButExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strInfo="";
			string filePath=Server.MapPath("../")+"\\PublicFile\\"+"UserStudyFen.csv";
			string strLine="";			

			// The old file is deleted first, so the append-mode writer starts an empty file.
			if (File.Exists(filePath))  
				File.Delete(filePath);   


			StreamWriter sw = new StreamWriter(filePath,true,System.Text.Encoding.GetEncoding("GB2312"));
			sw.WriteLine("准考证号,考生姓名,所属部门,所属职务,总学分");


			if (strPower=="Y")
				strInfo="select a.UserCode,a.UserName,b.DeptName,a.Worker,sum(c.StudyFen) as SumStudyFen from UserInfo a,DeptInfo b,UserStudyFen c where c.UserCode=a.UserCode and a.DeptID=b.ID ";
			else
				strInfo="select a.UserCode,a.UserName,b.DeptName,a.Worker,sum(c.StudyFen) as SumStudyFen from UserInfo a,DeptInfo b,UserStudyFen c where c.UserCode=a.UserCode and a.DeptID=b.ID and a.ID=0 ";


			
			strInfo=strInfo+" and  Convert(dateTime,c.InputDate)>=Convert(dateTime,@StartDate) and Convert(dateTime,c.InputDate)<=Convert(dateTime,@EndDate)";



			if (DDLDept.SelectedItem.Value!="0")
			{
				strInfo=strInfo+" and a.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";				
			}



			if (txtQuery.Text.Trim()!="")
				strInfo=strInfo+" and "+DDLQuery.SelectedItem.Value+" like '%'+@Query+'%'";

							
			// Uses the same filters as LoadUserInfo but no ORDER BY, so rows come in whatever
			// order SQL Server returns.
			strInfo=strInfo+" and a.Flag='A'  group by a.UserCode,a.UserName,b.DeptName,a.Worker ";




			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection =new SqlConnection(strConnection);		
			myConnection.Open();
			SqlCommand myCommand =new SqlCommand(strInfo, myConnection);
			myCommand.Parameters.AddWithValue("@StartDate",txtStartDate.Text.Trim());
			myCommand.Parameters.AddWithValue("@EndDate",txtEndDate.Text.Trim());
			myCommand.Parameters.AddWithValue("@Query",txtQuery.Text.Trim());
			// CloseConnection makes closing the reader also close the connection.
			SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);


			while (myReader.Read())
			{
		
				// Each line holds the five columns separated by commas, with a trailing comma
				// after the total.
				strLine="";

				strLine=strLine+myReader["UserCode"].ToString().Trim()+",";
				strLine=strLine+myReader["UserName"].ToString().Trim()+",";
				strLine=strLine+myReader["DeptName"].ToString().Trim()+",";
				strLine=strLine+myReader["Worker"].ToString().Trim()+",";
				strLine=strLine+myReader["SumStudyFen"].ToString().Trim()+",";
				
				sw.WriteLine (strLine);
			}

			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();

			sw.Flush();   
			sw.Close();
			
			this.Page.RegisterClientScriptBlock("ExamExp","<script>ShowExpInfo()</script>");


		}

		/// <summary>
		/// Sorting on any column switches direction: an empty or desc state becomes asc and any
		/// other becomes desc, and the clicked column replaces SortInfo. For example, two clicks on
		/// SumStudyFen from the default give asc, then desc.
		/// </summary>
		private void DataGridInfo_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if (ViewState["SortDesc"].ToString()=="" ||ViewState["SortDesc"].ToString()=="desc")
			{
				ViewState["SortDesc"]="asc";
				ViewState["SortInfo"]=e.SortExpression.ToString(); 
			}
			else
			{
				ViewState["SortDesc"]="desc";
				ViewState["SortInfo"]=e.SortExpression.ToString(); 
			}

			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
		}
	}
}
