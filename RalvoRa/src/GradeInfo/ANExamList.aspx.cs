/*
 * Lists exam papers that have been taken, for analysis, and links each row to further analysis
 * pages. Page_Load reads the login cookies and sends users without a user code back to Index.htm.
 * Level "A" users only see an alert. On the first request it checks CheckInfo, may convert visible
 * text with ConvertGBBig, then fills the subject list and the grid. Every later filter or paging
 * postback adjusts DataGridInfo.CurrentPageIndex and calls LoadInfo, which re-runs the whole query
 * each time. ItemDataBound shortens long text and builds the per-row links.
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

namespace RalvoRa.GradeInfo
{
	/// <summary>
	/// ANExamList 的摘要说明。
	/// </summary>
	public class ANExamList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageGradeQuery;
		protected System.Web.UI.WebControls.Image ImageExamAnlies;
		protected System.Web.UI.WebControls.Image ImageGradeSort;
		protected System.Web.UI.WebControls.Image ImageGradeArchive;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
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
		protected System.Web.UI.WebControls.Image ImgStudyFen;

		/// <summary>
		/// Each field holds the cookie the browser sent, or null if it sent none. Later methods
		/// read these fields, so Page_Load must fill them first.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myDeptName=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserLevel=null;

		private PublicFun objFun=new PublicFun();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The new cookie is at once replaced by the request's cookie, so the field ends up
			// null when that cookie is missing. Only the user code is checked for null before the
			// values are used.
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myDeptName=new System.Web.HttpCookie("ExamDeptName");
			myDeptName=Request.Cookies["ExamDeptName"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new System.Web.HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];

			// With no user code, the script redirects the top frame to Index.htm, and Response.End
			// stops all further processing.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				//解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myDeptName.Value=Server.UrlDecode(myDeptName.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// A level of "A" gets only an alert, and nothing is bound.
				if (myUserLevel.Value=="A")
					Response.Write("<script>alert('考试分析权限未开放！')</script>");
				else
				{				
					// The lists and grid are filled only on the first request. On postbacks they
					// come from view state, and the event handlers rebind the grid.
					if (!IsPostBack)
					{
						//授权区
						string reyurnVal;
						// The result must be exactly "Yes". Any other result shows an alert, and
						// neither list nor grid is loaded.
						reyurnVal=objFun.CheckInfo();
						if (reyurnVal!="Yes")
							Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
						else
						{
							// A style of "Y" passes displayed text through ConvertGBBig. Header
							// indexes 1 to 6 must match the column order declared for
							// DataGridInfo.
							if (myUserStyle.Value=="Y")
							{								
								//图片控键
								ImageGradeQuery.ImageUrl="../image/BigImg/Head/QueryGradeA.gif";
								ImageExamAnlies.ImageUrl="../image/BigImg/Head/ExamAnliesB.gif";
								ImageGradeSort.ImageUrl="../image/BigImg/Head/GradeRowsA.gif";				
								ImageGradeArchive.ImageUrl="../image/BigImg/Head/GradeArchiveA.gif";	
								ImgButQuery.ImageUrl="../image/BigImg/Button/butQuery.gif";

								//页面语言转化
								labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
								labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
								// The link texts come from the markup and are converted in place.
								LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
								LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
								LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
								LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);

								DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("考试名称");
								DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("考试科目");
								DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("试卷总分");
								DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("难易程度");
								DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("考试时间")+"(分)";
								DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("综合分析");
								
								// Only each option's Text is converted. The Values stay as they
								// are, because LoadInfo inserts them into SQL.
								for (int i=0;i<DDLQuery.Items.Count;i++)
									DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
							}						
							// LoadSubject must run before LoadInfo. LoadInfo reads
							// DDLSubject.SelectedItem, which after LoadSubject is the inserted "0"
							// item.
							LoadSubject();
							LoadInfo();
						}
					}
				}
			}
		}
		/// <summary>
		/// UserPower.ManagSubject equal to "Y" lists all subjects. Otherwise only subjects whose
		/// comma-separated EditUserCode holds the user code are listed. Wrapping both sides in
		/// commas makes the match exact: with EditUserCode "u1,u12", the text ",u1,u12," contains
		/// ",u1," but not ",u2,".
		/// </summary>
		private void LoadSubject()
		{
			string sqlstr="";
			//科目列表联动
			if (objFun.GetValues("select ManagSubject from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSubject")=="Y" ) 
				sqlstr="select ID,SubjectName from SubjectInfo order by ID desc"; //所有科目
			else
				sqlstr="select ID,SubjectName from SubjectInfo where  (','+EditUserCode+',') like '%,'+@UserCode+',%' order by ID desc"; //分派科目

			string strConnection=ConfigurationSettings.AppSettings["strConn"];    
			SqlConnection conn = new SqlConnection(strConnection);
			SqlDataAdapter sda=new SqlDataAdapter(sqlstr,conn);
			// The parameter is added in both cases, though only the assigned-subjects query refers
			// to it.
			sda.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet ds=new DataSet();
			sda.Fill(ds,"SubjectList");
			DDLSubject.DataTextField="SubjectName"; 
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource = ds.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			sda.Dispose();
			ds.Dispose();
			conn.Dispose();

			// The "--all--" item with value "0" is inserted after DataBind so binding does not
			// remove it. It sits first and is selected by default, and LoadInfo reads "0" as no
			// subject filter.
			string guestInfo="所有科目";
			if (myUserStyle.Value=="Y") //繁体
				guestInfo=objFun.ConvertGBBig(guestInfo);
			ListItem gradeALL =new ListItem("--"+ guestInfo +"--","0"); 
			DDLSubject.Items.Insert(0,gradeALL);
		}

		/// <summary>
		/// Selects papers whose status is not 'C' and whose ID appears in ExamUser, newest ID
		/// first. PaperDiff letters A to E are mapped to difficulty words, and any other value
		/// gives NULL.
		/// </summary>
		private void LoadInfo()
		{
			string sqlstr="";
			sqlstr="select a.Flag,a.ID,a.ExamName,a.SubjectName,a.PaperFen,a.ExamTime,PaperDiff=case a.PaperDiff when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end  from PaperInfo a where a.PaperStatus<>'C' and ID in (select DISTINCT PaperID from ExamUser) ";
			//科目查询
			if (DDLSubject.SelectedItem.Value!="0" && DDLSubject.SelectedItem.Value!="0" )
				sqlstr=sqlstr + " and ('、'+a.SubjectName+'、') like '%、'+@SubjectName+'、%'";

			//精确查询
			if (txtQuery.Text.Trim() != "")
				sqlstr= sqlstr + " and " + DDLQuery.SelectedItem.Value + " like '%'+@Query+'%'";

			string returnVal;
			// Without ManagPaper "Y", only papers whose InputMan equals the user-name cookie are
			// shown. An absent name value binds an empty string.
			returnVal=objFun.GetValues("select ManagPaper from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagPaper");			
			if (returnVal!="Y")
				sqlstr = sqlstr + " and a.InputMan=@InputMan";

			sqlstr = sqlstr + "  order by a.ID desc ";
			string strConnection=ConfigurationSettings.AppSettings["strConn"];    
			SqlConnection conn = new SqlConnection(strConnection);
			SqlDataAdapter sda=new SqlDataAdapter(sqlstr,conn);
			sda.SelectCommand.Parameters.AddWithValue("@SubjectName",DDLSubject.SelectedItem.Text);
			// Single quotes are removed from the search text before it is bound.
			sda.SelectCommand.Parameters.AddWithValue("@Query",txtQuery.Text.Trim().Replace("'",""));
			sda.SelectCommand.Parameters.AddWithValue("@InputMan",myUserName.Value==null?"":myUserName.Value);
			DataSet ds=new DataSet();
			// All matching rows are loaded. DataGridInfo then shows only the slice for
			// CurrentPageIndex, and PageCount follows from the grid's page size.
			sda.Fill(ds,"PaperInfo");
			DataGridInfo.DataSource = ds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();
			// The labels show the total rows, the page count and the 1-based current page. For
			// example, 23 rows with a page size of 10 show 3 pages, and index 2 shows page 3.
			if (myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PaperInfo"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["PaperInfo"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			sda.Dispose();
			ds.Dispose();
			conn.Dispose();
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
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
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

		#region 精确查询
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search returns to the first page, so the old index cannot exceed the new page
			// count.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		#endregion

		#region 科目属性联动
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the subject also resets to the first page before rebinding.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		#endregion

		#region 翻转控件类
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Stays on the first page when already there.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Stays on the last page when already there.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}

		private void DataGridInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Handles the grid's own pager, using the index the grid supplies.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}
		#endregion

		#region 表格数据绑定
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer. There the colours are stored as grid
			// attributes, which each data row's onmouseout script reads back to restore its
			// background.
			if (e.Item.ItemIndex!=-1) 
			{ 
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");

				// Even and odd rows read different attributes, both set to white, so all rows look
				// the same.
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

			// Only data rows have the template labels and cells handled below.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem) 
			{										
				Label labExamName=(Label)e.Item.Cells[1].FindControl("labExamName");						
				// The fixed prefix is added before the length test, so it counts toward the
				// 16-character limit. strShow keeps the full prefixed name for the tooltip and the
				// link parameters.
				labExamName.Text="示例软件--"+labExamName.Text;
				string strShow=labExamName.Text.Trim();
				if (labExamName.Text.Length>16)
					labExamName.Text="<a title='"+Server.HtmlEncode(strShow)+"'>" + Server.HtmlEncode(labExamName.Text.Substring(0,16)) + "…</a>";
				else
					labExamName.Text=Server.HtmlEncode(labExamName.Text);

				// The subject cell is cut to 10 characters with a tooltip. "&nbsp;" is what the
				// grid renders for an empty value, and it is left unencoded.
				if (e.Item.Cells[2].Text.Length>10)
					e.Item.Cells[2].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[2].Text)+"'>" + Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,10))+ "…</a>";
				else if (e.Item.Cells[2].Text!="&nbsp;")
					e.Item.Cells[2].Text=Server.HtmlEncode(e.Item.Cells[2].Text);
			
				// Appends a minutes unit to the exam time in cell 5.
				e.Item.Cells[5].Text=e.Item.Cells[5].Text + "分钟";
				
				// The labels come from the template columns in cells 6 and 7, and the markup must
				// declare these IDs.
				Label labLook=(Label)e.Item.Cells[6].FindControl("labLook");
				Label labCount=(Label)e.Item.Cells[7].FindControl("labCount");
				Label labLore=(Label)e.Item.Cells[7].FindControl("labLore");
				Label labRubric=(Label)e.Item.Cells[7].FindControl("labRubric");
				if (myUserStyle.Value=="Y")
				{
					labLook.Text=objFun.ConvertGBBig(labLook.Text);
					labCount.Text=objFun.ConvertGBBig(labCount.Text);
					labLore.Text=objFun.ConvertGBBig(labLore.Text);
					labRubric.Text=objFun.ConvertGBBig(labRubric.Text);
				}

				// Cell 0 holds the paper ID, which every link passes on.
				labLook.Text="<a href='#' onclick=javascript:ShowANExamInfo('"+ e.Item.Cells[0].Text +"')>"+ labLook.Text +"</a>";	
				// Department, level and paper ID are passed on the query string. Only the
				// department name is URL-encoded.
				labCount.Text="<a href='CountReport.aspx?DeptID=" + myDeptID.Value + "&DeptName="+ Server.UrlEncode(myDeptName.Value) + "&Level="+ myUserLevel.Value +"&PaperID="+ e.Item.Cells[0].Text +"' target='_break'>"+ labCount.Text +"</a>";

				labLore.Text="<a href='FrmLoreNameANList.aspx?DeptID=" + myDeptID.Value + "&ExamName="+ Server.UrlEncode(strShow) + "&Level="+ myUserLevel.Value +"&PaperID="+ e.Item.Cells[0].Text +"' target='_break'>"+ labLore.Text +"</a>";//知识点分析

				// When cell 8 is "C", the rubric label gets only a tooltip saying the analysis is
				// not offered, instead of a link.
				if (e.Item.Cells[8].Text.Trim()!="C")
					labRubric.Text="<a href='FrmRubricList.aspx?ExamName="+ Server.UrlEncode(strShow) +"&PaperID="+ e.Item.Cells[0].Text +"' target='_break'>"+ labRubric.Text +"</a>";
				else
					labRubric.Text="<a title='此试卷是所有考生不一致,不提供分析功能'>"+ labRubric.Text +"</a>";
			}				
		} 
		#endregion
	}
}
