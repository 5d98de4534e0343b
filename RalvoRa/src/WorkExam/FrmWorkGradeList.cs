/*
 * An ASP.NET page that lists finished work-exam results (WorkExamUser rows with Flag 'C', joined
 * to user, department and paper tables) in a paged DataGrid, filtered by department, subject, a
 * free-text column match and a paper date range. Page_Load reads the login cookies, turns away
 * users without a user code or at level "A", and on the first request fills the department and
 * subject lists before binding the grid. Each filter or paging handler sets
 * DataGridInfo.CurrentPageIndex and then calls LoadInfo, which rebuilds the query from the current
 * control values. The export handler rebinds with paging off, writes every row with a looked-up
 * grade label to a CSV file, then restores paging.
 */
namespace RalvoRa.WorkExam
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.IO;
	using System.Text;
	using System.Web.UI;

	public class FrmWorkGradeList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageGradeQuery;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.ImageButton ImgExap;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		/// <summary>
		/// Set from request cookies in Page_Load; LoadSubject and LoadInfo read the decoded values,
		/// so Page_Load must run before either.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex  = null;
		private HttpCookie myDeptID   = null;
		private HttpCookie myUserStyle   = null;
		private HttpCookie myUserLevel   = null;
		private PublicFun objFun = new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Each field ends up holding the request's cookie of that name, or null if the browser
			// sent none.
			myUserCode  = new HttpCookie("ExamUserCode");
			myUserCode  = Request.Cookies["ExamUserCode"];

			myUserName  = new HttpCookie("ExamUserName");
			myUserName  = Request.Cookies["ExamUserName"];

			myDeptID    = new HttpCookie("ExamDeptID");
			myDeptID    = Request.Cookies["ExamDeptID"];

			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex   = new HttpCookie("ExamUserSex");
			myUserSex   = Request.Cookies["ExamUserSex"];
			
			myUserLevel = new HttpCookie("ExamUserLevel");
			myUserLevel = Request.Cookies["ExamUserLevel"];

			// Without a user code, the script sends the top window to Index.htm and Response.End
			// ends the response so nothing else is rendered.
			if(myUserCode == null || myUserCode.Value == "")
			{
				Response.Write ("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				// Values are URL-decoded in place so the comparisons and queries below see the
				// plain text.
				myUserCode.Value  = Server.UrlDecode(myUserCode.Value);
				myUserName.Value  = Server.UrlDecode(myUserName.Value);
				myDeptID.Value    = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value   = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);

				// Level "A" gets an alert and nothing is loaded, so the lists and grid stay empty.
				if (myUserLevel.Value == "A")
				{
					Response.Write("<script>alert('成绩查询权限未开放！')</script>");
					return ;
				}

				// Lists and grid load only on the first request; on postback the controls keep
				// their view state and the event handlers rebind the grid.
				if (!this.IsPostBack)
				{
					if (objFun.CheckInfo() != "Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					
					// Level "C" users also get an all-departments item with value 0, selected by
					// default; LoadInfo treats 0 as no department filter.
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					if (myUserLevel.Value == "C")
					{
						ListItem DD = new ListItem("--所有单位--","0");
						DDLDept.Items.Add(DD);	
						DDLDept.Items.FindByText("--所有单位--").Selected = true;	
					}

					// LoadSubject must come first because LoadInfo reads DDLSubject's selection.
					LoadSubject();
					LoadInfo();
				}
			}
		}

		/// <summary>
		/// Lists SubjectInfo rows newest ID first: every subject when the user's
		/// UserPower.ManagSubject is "Y", otherwise those whose BrowUserCode starts with the
		/// everyone marker or whose comma-separated BrowUserCode or EditUserCode contains the user
		/// code. Wrapping the list in commas makes it an exact match: user 12 with list "3,12"
		/// gives ",3,12," containing ",12,", while user 1 finds no ",1,".
		/// </summary>
		private void LoadSubject()
		{
			string strSql = "";
			string strUserStyle = objFun.GetValues("select ManagSubject from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagSubject");
			if (strUserStyle == "Y")
			{
				strSql = "select ID,SubjectName from SubjectInfo order by ID desc";
			}
			else
			{
				strSql = "select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,' + @UserCode + ',%' or (','+EditUserCode+',') like '%,' + @UserCode + ',%') order by ID desc";
			}

			string strConn;
			SqlConnection myCn;
			SqlDataAdapter myCommand;
			DataSet myDs;

			strConn = ConfigurationSettings.AppSettings["strConn"];
			myCn = new SqlConnection(strConn);
			myCommand = new SqlDataAdapter(strSql,myCn);
			myCommand.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value);
			myDs = new DataSet();
			myCommand.Fill(myDs,"SubjectList");
			DDLSubject.DataTextField = "SubjectName";
			DDLSubject.DataValueField ="ID";
			DDLSubject.DataSource=myDs.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			myCommand.Dispose();
			myDs.Dispose();
			myCn.Dispose();	
			// A value-0 item inserted at index 0 becomes the default; LoadInfo skips the subject
			// filter for 0. Its text goes through ConvertGBBig when the style cookie is "Y".
			string strSubNo = "所有科目";
			if(myUserStyle.Value == "Y") strSubNo = objFun.ConvertGBBig(strSubNo);
			ListItem DD = new ListItem("--" + strSubNo + "--","0");
            
			DDLSubject.Items.Insert(0,DD);
		}

		/// <summary>
		/// Binds DataGridInfo at whatever CurrentPageIndex the caller set and fills the record and
		/// page labels from the same result.
		/// </summary>
		private void LoadInfo()
		{
			string strSql = "";
			// ROUND keeps two decimals of the total score.
			strSql = "select b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,a.SubjectName,ROUND(a.GetCountFen,2) as GetCountFen  from WorkExamUser a,UserInfo b,DeptInfo c,WorkPaperInfo d where d.ID=a.PaperID and a.UserCode=b.UserCode and b.DeptID=c.ID and a.Flag='C' ";
			
			if (DDLDept.SelectedItem.Value != "0")
			{
				// GetManagDeptID supplies a condition on DeptInfo aliased b, and users in any
				// department it selects are kept.
				strSql = strSql + " and b.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ")";
			}

			if (DDLSubject.SelectedIndex >=0)
			{
				// SubjectName may hold several names separated by 、, so both sides are wrapped
				// with it to match whole names: "Math" matches "Math、Physics" because
				// "、Math、Physics、" contains "、Math、". The match uses the item text, not its ID.
				if (DDLSubject.SelectedItem.Value != "0") strSql = strSql + " and ('、'+a.SubjectName+'、') like '%、" + DDLSubject.SelectedItem.Text.Replace("'","''") +"、%'";
			}

			if (txtQuery.Text.Trim() != "")
			{
				// DDLQuery's value is placed in the SQL as the column to search, and the trimmed
				// text, with apostrophes removed, is matched as a substring.
				strSql = strSql + " and " + DDLQuery.SelectedItem.Value + " like '%" + txtQuery.Text.Trim().Replace("'","") + "%'";
			}

			if (txtStartDate.Text.Trim() != "")
			{
				// Start dates compare from midnight and end dates up to 23:59:59, so a paper
				// counts when it starts on or after the start day and ends on or before the end
				// day.
				strSql = strSql + " and Convert(dateTime,d.PaperStartTime)>=Convert(dateTime,@StartDate + ' 00:00:00')";
			}

			if (txtEndDate.Text.Trim() != "")
			{
				strSql = strSql + " and Convert(dateTime,@EndDate + ' 23:59:59')>=Convert(dateTime,d.PaperEndTime)";
			}

			// Newest paper first, highest score first within each paper.
			strSql += " order by a.PaperID desc,a.GetCountFen desc";

			string strConn;
			SqlConnection myCn;
			SqlDataAdapter myCommand;
			DataSet myDs;

			strConn = ConfigurationSettings.AppSettings["strConn"];
			myCn = new SqlConnection(strConn);
			myCommand = new SqlDataAdapter(strSql,myCn);
			// Parameters are added only when their text box is non-empty, matching exactly the
			// placeholders appended above.
			if (txtStartDate.Text.Trim() != "") myCommand.SelectCommand.Parameters.AddWithValue("@StartDate", txtStartDate.Text.Trim());
			if (txtEndDate.Text.Trim() != "") myCommand.SelectCommand.Parameters.AddWithValue("@EndDate", txtEndDate.Text.Trim());
			myDs = new DataSet();
			// Fill opens the closed connection itself and closes it again afterwards.
			myCommand.Fill(myDs,"PaperInfo");
			DataGridInfo.DataSource=myDs.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();

			// The record count is every matching row, not just the shown page; PageCount comes
			// from DataBind, so 45 rows at a page size of 20 show 3 pages.
			if(myUserStyle.Value == "Y")
			{
				labRescordCount.Text = objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + myDs.Tables["PaperInfo"].Rows.Count + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				labNowPage.Text      = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) +"</B></font>" + objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text = "当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) +"</B></font>页";
				labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + myDs.Tables["PaperInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
			}

			myCommand.Dispose();
			myDs.Dispose();
			myCn.Dispose();		
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires all handlers, including Page_Load, before base.OnInit raises
		/// Init.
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
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgExap.Click += new System.Web.UI.ImageClickEventHandler(this.ImgExap_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Filter changes go back to page 0 so a shorter result never leaves the index past the
		/// last page.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		/// <summary>
		/// The bounds checks keep the index within 0..PageCount-1, since an out-of-range
		/// CurrentPageIndex makes DataGrid binding fail.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
				LoadInfo();
			}

		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount - 1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// PageCount is from the previous bind, which has the same filters because only the
			// index changes here.
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount - 1;
			LoadInfo();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// Rows with ItemIndex -1 (header and footer) store the restore colours on the grid as
		/// oldValue and singleValue; data rows get a hover colour and, on mouseout, read back one
		/// of the two attributes chosen by row parity.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 == 0) 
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

			// For data rows the labLook label in cell 5 becomes a link opening LookUserPaper.aspx
			// in a new window, with cell 6 as PaperID, cell 0 as UserCode and cell 1 as UserName,
			// each URL-encoded.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				Label myLookPaper =((Label)e.Item.Cells[5].FindControl("labLook"));
				
				myLookPaper.Text = "<a href=\"LookUserPaper.aspx?PaperID=" + Server.UrlEncode(e.Item.Cells[6].Text) + "&UserCode=" + Server.UrlEncode(e.Item.Cells[0].Text) + "&UserName=" + Server.UrlEncode(e.Item.Cells[1].Text) + "\"  Target='_blank'>" + myLookPaper.Text + "</a>";
			}	
		}

		private void ImgExap_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strValue = "";
			// The file under PublicFile is deleted and rewritten on every export, in GB2312.
			string strFileName = Server.MapPath("../") + "\\PublicFile\\WordGradeSort.csv";
			string strWriter = "";
			if (File.Exists(strFileName)) File.Delete(strFileName);
			StreamWriter myWriter = new StreamWriter(strFileName,true, Encoding.GetEncoding("GB2312"));
			myWriter.WriteLine("准考证号,考生姓名,测评名称,测评科目,总分,测评结果");
			// Paging is turned off and the grid rebound so Items holds every matching row; the old
			// setting is restored and the grid rebound afterwards.
			bool blnPaging = DataGridInfo.AllowPaging;
			DataGridInfo.AllowPaging = false;
			LoadInfo();
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				// Finds the WorkGradeReule label for the row's paper (cell 6) whose
				// MinValue..MaxValue range holds the score in cell 4, inclusive at both ends:
				// score 75 matches 60..79. No match gives the fallback text.
				strValue = objFun.GetValues("select ReuleName from WorkGradeReule where  PaperID=" + DataGridInfo.Items[i].Cells[6].Text + " and MinValue<=" + DataGridInfo.Items[i].Cells[4].Text.Trim() + " and " + DataGridInfo.Items[i].Cells[4].Text.Trim() + "<=MaxValue" ,"ReuleName");
				if (strValue.Trim() == "")strValue = "暂未找到相对应的测评结果！";
				strWriter = "";
				// Cells 0 to 4 and the label are joined with commas, ending in a trailing comma,
				// with the cell text written as rendered.
				strWriter = strWriter + DataGridInfo.Items[i].Cells[0].Text + ",";
				strWriter = strWriter + DataGridInfo.Items[i].Cells[1].Text + ",";
				strWriter = strWriter + DataGridInfo.Items[i].Cells[2].Text + ",";
				strWriter = strWriter + DataGridInfo.Items[i].Cells[3].Text + ",";
				strWriter = strWriter + DataGridInfo.Items[i].Cells[4].Text + ",";
				strWriter = strWriter + strValue + ",";
				myWriter.WriteLine(strWriter);
			}
			myWriter.Flush();
			myWriter.Close();
			DataGridInfo.AllowPaging = blnPaging;
			LoadInfo();
			// Adds a script block that calls ShowExpInfo when the page loads.
			this.RegisterClientScriptBlock("ExamExp","<script>ShowExpInfo()</script>");
		}
	}
}
