/*
 * Serves a grade search page for completed exams, and lets the user archive, message or export the
 * listed grades. Page_Load checks the login cookies and the user's level, and on the first request
 * sets up the skin, the filters and the archive-folder list. LoadInfo builds one filtered SQL
 * query from the department, subject, search text and date controls, and binds the result to a
 * paged DataGrid. The paging, sorting and filter handlers change the page index or the sort state
 * in ViewState and then call LoadInfo again. The two archive handlers first copy question rows
 * through InsertExamRubricInfo, then move each grade into GradeArchiveFile in one batch that
 * deletes the source rows after the insert. ImgExp_Click writes the same filtered set to a CSV
 * file.
 */
namespace RalvoRa.GradeInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		QueryGradeList 的摘要说明。
	/// </summary>
	public class QueryGradeList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImageGradeQuery;
		protected System.Web.UI.WebControls.Image ImageExamAnlies;
		protected System.Web.UI.WebControls.Image ImageGradeSort;
		protected System.Web.UI.WebControls.Image ImageGradeArchive;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.DropDownList DDLArchiveFolder;

		/// <summary>
		/// Login state read from request cookies on every request; Page_Load URL-decodes their
		/// values in place, and every later handler reads the decoded text.
		/// </summary>
		System.Web.HttpCookie myUserCode=null;
		System.Web.HttpCookie myUserName=null;
		System.Web.HttpCookie myUserSex=null;
		System.Web.HttpCookie myDeptID=null;
		System.Web.HttpCookie myUserStyle=null;
		System.Web.HttpCookie myUserLevel=null;
		/// <summary>
		/// Shared helper used for single-value lookups, SQL execution, dropdown loading and text
		/// conversion throughout the page.
		/// </summary>
		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// Set to "BigImg" during the first load when the user's style cookie is "Y"; otherwise it
		/// keeps "Default".
		/// </summary>
		protected string strImgForm="Default";//皮肤显示风格 Default,BigImg

		/// <summary>
		/// The four filter fields below are refreshed from the controls on every authorised request
		/// and again in the filter handlers; the code on this page only assigns them.
		/// </summary>
		protected string strSubejctID="0";//查询科目
		protected string strStartDate="";//查询起始日期	
		protected string strEndDate="";//查询结束日期
		protected string strDeptID="0";//查询部门ID
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.LinkButton LBSend;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ImgExp;
		protected System.Web.UI.WebControls.Image ImgStudyFen;

		/// <summary>
		/// Runs on every request. The cookie check and the level check come before all else, so a
		/// missing login or a level "A" user never reaches the grid setup or any rebinding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//接受用户登录信息
			myUserCode   = new System.Web.HttpCookie("ExamUserCode");
			myUserCode   = Request.Cookies["ExamUserCode"];
			myUserName   = new System.Web.HttpCookie("ExamUserName");
			myUserName   = Request.Cookies["ExamUserName"];
			myDeptID     = new System.Web.HttpCookie("ExamDeptID");
			myDeptID     = Request.Cookies["ExamDeptID"];
			myUserStyle	 = new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle  = Request.Cookies["ExamUserStyleInfo"];
			myUserSex    = new System.Web.HttpCookie("ExamUserSex");
			myUserSex    = Request.Cookies["ExamUserSex"];
			myUserLevel  = new System.Web.HttpCookie("ExamUserLevel");
			myUserLevel  = Request.Cookies["ExamUserLevel"];

			// With no user code, the script sends the top window to Index.htm, and Response.End
			// stops the request, so no handler runs for that request.
			if(myUserCode==null || myUserCode.Value=="")//认证是否合法
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				//解码操作
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value	 = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value  = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);

				// Level "A" users get only an alert; the grid stays empty because LoadInfo is
				// never called for them.
				if(myUserLevel.Value=="A")//操作权限是否合法
					Response.Write("<script>alert('成绩查询权限未开放！')</script>");
				else
				{
					// The one-time setup is kept out of postbacks so that ViewState keeps the sort
					// state, grid paging and dropdown selections between requests.
					if (! IsPostBack)
					{
						Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:100000000！联系电话：10000000000！')</script>");
						// The default sort is GetCountFen descending; DataGridInfo_SortCommand
						// toggles these two keys later, and LoadInfo puts them straight into the
						// ORDER BY clause.
						this.ViewState["SortInfo"]="GetCountFen";
						this.ViewState["SortDesc"]="desc";
		
						//绑定按钮事件
						if(objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='HandComb'","ParmValue")=="1")
						{
							// The send button is enabled only when the HandComb row in SysParmInfo
							// holds "1"; the confirm script cancels the postback when the user
							// declines.
							LBSend.Enabled=true;
							LBSend.Attributes.Add("onclick","javascript:{if(confirm('确定发送所有选中成绩信息到考生手机上吗？')==false) return false;}");
						}
						else
							LBSend.Enabled=false;

						strSubejctID="0";
						strDeptID="0";
						// The department list is loaded from the user's department, code and level
						// before the level "C" extra option is appended.
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);

						//特别号的用户再把全部部门显示给他看
						if(myUserLevel.Value=="C")
						{
							// Value "0" means no department filter in LoadInfo, the archive query
							// and the export. For level "C" this option is added last and
							// selected, so those users start with all units.
							ListItem li= new ListItem("--所有单位--","0");
							DDLDept.Items.Add(li);
							DDLDept.Items.FindByText("--所有单位--").Selected=true;
						}
						
						
						if(myUserStyle.Value=="Y")
						{
							// With style "Y", every fixed caption, header text and dropdown entry
							// is passed through objFun.ConvertGBBig, and header images switch to
							// the BigImg set.
							LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定归档所有选中信息吗")+"？')==false) return false;}");
							this.ImageGradeQuery.ImageUrl="../image/BigImg/Head/QueryGradeB.gif";
							this.ImageExamAnlies.ImageUrl="../image/BigImg/Head/ExamAnliesA.gif";
							this.ImageGradeSort.ImageUrl="../image/BigImg/Head/GradeRowsA.gif";
							this.ImageGradeArchive.ImageUrl="../image/BigImg/Head/GradeArchiveA.gif";
							this.ImgButQuery.ImageUrl="../image/BigImg/Button/butQuery.gif";
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;"+"<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>"+"1"+"</b></font>"+objFun.ConvertGBBig("页");
							//一些LinkButton
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
		
							strImgForm="BigImg";
							//成绩列表区样式格式化
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("准考证号");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("考生姓名");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("考试名称");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("考试科目");
							DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("总分");
							DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("当前标识");
							DataGridInfo.Columns[7].HeaderText=objFun.ConvertGBBig("操作");
							//归档的LinkButton
							LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
							LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
							
							// Only the entry texts are converted; the values stay as they are
							// because LoadInfo puts the selected value straight into the WHERE
							// clause.
							for(int i=0;i<DDLQuery.Items.Count;i++)
							{
								DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
							}
						}
						else//默认状态下
						{
							// Only the default style wires a confirm prompt to LBSelect; under
							// style "Y" only LBDel gets one.
							LBSelect.Attributes.Add("onclick","javascript:{if(confirm('确定归档所有成绩信息吗？')==false) return false;}");
							LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定归档所有选中信息吗？')==false) return false;}");
						}
						
						// LoadSubject must run before LoadInfo, because LoadInfo reads
						// DDLSubject's selection to build its subject filter.
						LoadSubject();
						LoadInfo();
		
						// Folders are limited to top-level ones (UPID=0) whose EditUserCode list
						// holds the user. Wrapping both sides in commas matches whole list
						// members: for EditUserCode "u1,u2" the text ",u1,u2," matches "%,u2,%",
						// but a code "u" would not match.
						objFun.GetFolderInfo(DDLArchiveFolder,"select ID,FolderName from GradeFolder where UPID=0 and  (','+EditUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%'","1",myUserCode.Value);
						//1.增加归档类型选择
						string strTmpInfo="选择档案柜";
						if(myUserStyle.Value=="Y")
							strTmpInfo=objFun.ConvertGBBig(strTmpInfo);

						// The placeholder gets value "0"; both archive handlers refuse to run
						// while it is selected.
						ListItem li1=new ListItem("--"+strTmpInfo+"--","0");
						this.DDLArchiveFolder.Items.Insert(0,li1);
					}
					// Runs on postbacks as well, after the controls have been restored from the
					// posted data.
					strSubejctID=this.DDLSubject.SelectedItem.Text;
					strDeptID=this.DDLDept.SelectedItem.Value;
					strStartDate=this.txtStartDate.Text.Trim();
					strEndDate=this.txtEndDate.Text.Trim();
				}
			}
		}

		/// <summary>
		/// Fills DDLSubject with the subjects this user may see, newest ID first. A ManagSubject
		/// value of "Y" in UserPower grants the full list.
		/// </summary>
		private void LoadSubject()
		{
			string strSql="";

			if(objFun.GetValues("select ManagSubject from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSubject")=="Y")
			{
				strSql="select ID,SubjectName from SubjectInfo order by ID desc";
			}
			else
			{
				// Without subject-manager rights, a subject is listed when its BrowUserCode
				// matches the fixed all-staff pattern, or when @UserCode is a whole member of the
				// comma-wrapped BrowUserCode or EditUserCode list.
				strSql="select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,'+@UserCode+',%' or (','+EditUserCode+',') like '%,'+@UserCode+',%') order by ID desc";
			}

			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myCon = new System.Data.SqlClient.SqlConnection(strConn);
			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(strSql,myCon);
			// The parameter is added for both queries; the unrestricted query never refers to
			// @UserCode.
			myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserCode",myUserCode.Value));
			DataSet myData = new DataSet();
			myCommand.Fill(myData,"SubjectList");
			
			this.DDLSubject.DataTextField = "SubjectName";
			this.DDLSubject.DataValueField = "ID";
			this.DDLSubject.DataSource=myData.Tables["SubjectList"].DefaultView;
			// DataBind replaces the list's items, so the "all subjects" entry must be inserted
			// after binding to survive.
			this.DDLSubject.DataBind();
			myCommand.Dispose();
			myData.Dispose();
			myCon.Dispose();
			
			string strTmpInfo="所有科目";
			if(myUserStyle.Value=="Y")
				strTmpInfo=objFun.ConvertGBBig(strTmpInfo);

			// Value "0" at index 0 turns off the subject filter in LoadInfo and the other queries.
			ListItem li= new ListItem("--"+strTmpInfo+"--","0");
			this.DDLSubject.Items.Insert(0,li);
		}
		//加载列表信息
		private void LoadInfo()
		{
			// Rebuilds the full result set on each call and lets the DataGrid's built-in paging
			// pick the rows for CurrentPageIndex. Every handler that changes a filter, page or
			// sort ends here. The query ends with ORDER BY taken from ViewState SortInfo and
			// SortDesc, then a.PaperID desc to order rows that share a sort value.
			string strSql="";
			// Flags 'A' and 'B' are left out, and the CASE turns the remaining flag letters into
			// display labels. TimeSpan is the exam's length in seconds, and ExamTime comes from
			// PaperInfo; DataGridInfo_ItemDataBound uses both.
			strSql=" select d.ExamTime,DATEDIFF(second,startTime,Endtime) as TimeSpan,a.StartTime,a.EndTime,b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,a.ExamName as ExamNameA,a.Subject,ROUND(a.GetOldCountFen,2) as GetOldCountFen,ROUND(a.GetCountFen,2) as GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常'  when 'Z' then '作弊中止' end  from ExamUser a,UserInfo b,DeptInfo c,PaperInfo d where d.ID=a.PaperID and a.UserCode=b.UserCode and b.DeptID=c.ID and (a.Flag<>'A' and a.Flag<>'B') ";

			// When the IsLookTestExam setting is "Y", rows of ExamType 'C' are shown next to type
			// 'A'; otherwise only type 'A' rows are shown.
			string strIsLookTestExam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookTestExam'","ParmValue").Trim();

			if(strIsLookTestExam=="Y")
				strSql+=" and  (a.ExamType='A' or a.ExamType='C') ";
			else
				strSql+=" and  a.ExamType='A' ";

			// GetManagDeptID returns the SQL condition text that is placed in the department
			// subquery.
			if(DDLDept.SelectedItem.Value!="0")//里面过滤部门
				strSql+=" and b.DeptID in (select b.ID from DeptInfo b where "+(objFun.GetManagDeptID(DDLDept.SelectedItem.Value))+")";
		
			// a.Subject can hold several names joined by '、'. Wrapping both the column and the
			// parameter in that mark matches whole names only: "A、B" becomes "、A、B、", which
			// matches subject "B" but not a subject named "A、"-prefix fragments.
			if(this.DDLSubject.SelectedIndex>=0 && this.DDLSubject.SelectedItem.Value!="0")
				strSql+=" and ('、'+a.Subject+'、') like '%、'+@Subject+'、%'";


			// The selected DDLQuery value is used as the column to search, and @Query matches
			// anywhere inside it.
			if(txtQuery.Text.Trim()!="")
				strSql+=" and "+this.DDLQuery.SelectedItem.Value+" like '%'+@Query+'%'";
			
			// Both date filters compare a.LastDate as a datetime; an empty box adds no condition.
			if(txtStartDate.Text.Trim()!="")
				strSql+=" and Convert(dateTime,a.LastDate)>=Convert(dateTime,@StartDate)";
			if(txtEndDate.Text.Trim()!="")
				strSql+=" and Convert(dateTime,@EndDate)>=Convert(dateTime,a.LastDate)";
				

			//排序字段
			
			strSql+="  order by "+this.ViewState["SortInfo"].ToString()+" "+this.ViewState["SortDesc"].ToString()+",a.PaperID desc";
			
		
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myCon = new System.Data.SqlClient.SqlConnection(strConn);
			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(strSql,myCon);
			// The start date is padded to midnight and the end date to 23:59:59, so the end day
			// counts in full: "2020-01-05" as the end date keeps rows up to the last second of
			// that day. All four parameters are always added, even when the SQL does not use them.
			myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StartDate",txtStartDate.Text.Trim()+" 00:00:00"));
			myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EndDate",txtEndDate.Text.Trim()+" 23:59:59"));
			// The subject filter passes the selected item's text, not its ID value.
			myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Subject",(this.DDLSubject.SelectedIndex>=0 ? this.DDLSubject.SelectedItem.Text : "")));
			myCommand.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Query",txtQuery.Text.Trim().Replace("'","")));
			DataSet myData = new DataSet();
			myCommand.Fill(myData,"PaperInfo");

			// PageCount is read only after DataBind, when it reflects the rows just bound.
			DataGridInfo.DataSource=myData.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();

			//对不同风格的来进行处理
			if(myUserStyle.Value=="Y")
			{
				// Both style branches show the total row count, the page count and the 1-based
				// current page. For example, CurrentPageIndex 2 shows page 3.
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myData.Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;"+"<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共"+"&nbsp;<font color='#0000C0'><b>"+myData.Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+"条记录"+"&nbsp;"+"<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+"页"+"&nbsp;&nbsp;";
			}
			
			myCommand.Dispose();
			myData.Dispose();
			myCon.Dispose();
		}
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the event handlers, including
		/// Page_Load, are attached before the page raises them.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGridInfo_SortCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBSend.Click += new System.EventHandler(this.LBSend_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
		//查询数据
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The search button, the subject change and the department change all do the same
			// work: copy the filters, return to the first page and rebind.
			strSubejctID=this.DDLSubject.SelectedItem.Text;
			strDeptID=this.DDLDept.SelectedItem.Value;
			strStartDate=this.txtStartDate.Text.Trim();
			strEndDate=this.txtEndDate.Text.Trim();

			// Going back to page 0 keeps the index valid when the new filter returns fewer pages.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		//科目查询
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strSubejctID=this.DDLSubject.SelectedItem.Text;
			strDeptID=this.DDLDept.SelectedItem.Value;
			strStartDate=this.txtStartDate.Text.Trim();
			strEndDate=this.txtEndDate.Text.Trim();

			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		//部门加载
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strSubejctID=this.DDLSubject.SelectedItem.Text;
			strDeptID=this.DDLDept.SelectedItem.Value;
			strStartDate=this.txtStartDate.Text.Trim();
			strEndDate=this.txtEndDate.Text.Trim();

			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		//首页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			// Each paging button changes CurrentPageIndex and then rebinds; LoadInfo does not
			// reset the index.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		//上页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Previous and next check their bounds first. On the first or last page the click does
			// nothing and causes no rebind.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}
		//下页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// PageCount here is still the value from the last binding, carried over in ViewState.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}
		//尾页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// The last page is PageCount-1 because CurrentPageIndex counts from zero: 5 pages
			// gives index 4.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}
		//列表分页
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Handles the grid's own pager and uses the index the event supplies.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}
		//修改颜色等
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Data rows have ItemIndex 0 or higher; the header and footer have -1. Rows get a
			// hover colour, and on mouseout they read a colour back from the singleValue or
			// oldValue attribute that the -1 branch sets on the grid. Both the even and odd
			// branches currently use white.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex%2==0)
				{	e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{	e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{	DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			//标题排序样式
			if (e.Item.ItemType==ListItemType.Header) //判断
			{
				// Puts an arrow in the header cell of the current sort column: "↑" for desc and
				// "↓" for asc. Any other sort key, including the default, marks cell 6.
				if(this.ViewState["SortDesc"].ToString()=="desc")
				{
					switch(this.ViewState["SortInfo"].ToString())
					{
						case "GetOldCountFen":
							e.Item.Cells[5].Controls.Add(new LiteralControl("↑"));
							break;
						case "GetCountFen":
							e.Item.Cells[6].Controls.Add(new LiteralControl("↑"));
							break;
						case "TimeSpan":
							e.Item.Cells[4].Controls.Add(new LiteralControl("↑"));
							break;
						default:
							e.Item.Cells[6].Controls.Add(new LiteralControl("↑"));
							break;
					}
				}
				else
				{
					switch(this.ViewState["SortInfo"].ToString())
					{
						case "GetCountFen":
							e.Item.Cells[6].Controls.Add(new LiteralControl("↓"));
							break;
						case "GetOldCountFen":
							e.Item.Cells[5].Controls.Add(new LiteralControl("↓"));
							break;
						case "TimeSpan":
							e.Item.Cells[4].Controls.Add(new LiteralControl("↓"));
							break;
						default:
							e.Item.Cells[6].Controls.Add(new LiteralControl("↓"));
							break;
					}
				}
			}
			//列表内容显示
			if((e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem))
			{
				// The prefix is added before the length test, so it counts toward the 13-character
				// limit. The prefix is 6 characters long, so any exam name longer than 7
				// characters is cut off, and the full text goes in the title tooltip.
				e.Item.Cells[3].Text="示例软件--"+e.Item.Cells[3].Text;

				// Both branches HTML-encode the text before it goes back into the cell. The long
				// branch also encodes the title, because the cell's Text is written out as raw
				// markup.
				if(e.Item.Cells[3].Text.Length>13)
				{
					e.Item.Cells[3].Text="<a title='"+Server.HtmlEncode(e.Item.Cells[3].Text)+"'>"+Server.HtmlEncode(e.Item.Cells[3].Text.Substring(0,13))+"…</a>";
				}
				else
					e.Item.Cells[3].Text=Server.HtmlEncode(e.Item.Cells[3].Text);

				// Cell 4 holds the TimeSpan seconds, and a null renders as "&nbsp;", so an empty
				// cell is shown as "0分".
				if(e.Item.Cells[4].Text.Trim().Replace("&nbsp;","") =="")
					e.Item.Cells[4].Text="0分";
				else
				{
					// The elapsed seconds are parsed here. Cell 13 is parsed as a whole number of
					// minutes and used as the time limit below.
					int intTimeLimit=System.Convert.ToInt32(e.Item.Cells[4].Text.Replace("&nbsp;",""));
						
					// When the duration is negative, the limit from cell 13 is shown in its place.
					if(intTimeLimit<0)//修复网络异常无法计算用时的问题
					{
						intTimeLimit=System.Convert.ToInt16(e.Item.Cells[13].Text.ToString().Trim().Replace("&nbsp;",""));
						e.Item.Cells[4].Text=intTimeLimit.ToString()+"分";
					}
					else if(System.Convert.ToInt16(e.Item.Cells[13].Text.ToString().Trim().Replace("&nbsp;",""))<=(System.Convert.ToInt32(e.Item.Cells[4].Text.Replace("&nbsp;",""))/60))
					{
						intTimeLimit=System.Convert.ToInt16(e.Item.Cells[13].Text.Trim().Replace("&nbsp;",""));
						e.Item.Cells[4].Text=intTimeLimit.ToString()+"分";
					}
					else
					{
					// Within the limit, the duration is shown as minutes plus any remaining
					// seconds. For 125 seconds with a 60-minute limit: 60 <= 125/60 = 2 is false,
					// so the cell shows "2分5秒". For 3700 seconds, 3700/60 = 61 is at least 60, so
					// the branch above shows "60分" instead.
					int secondNumber=System.Convert.ToInt32(e.Item.Cells[4].Text.Replace("&nbsp;",""))%60;
					int intminNumber=System.Convert.ToInt32(e.Item.Cells[4].Text.Replace("&nbsp;",""))/60;
					if(secondNumber==0)
						e.Item.Cells[4].Text=intminNumber.ToString()+"分";
					else
						e.Item.Cells[4].Text=intminNumber.ToString()+"分"+secondNumber+"秒";
					}
				}
				

				//根据用户风格上的链接变化处理
				Label labLook=(Label)e.Item.Cells[8].FindControl("labLook");//查看
				// The three labels come from the template in cell 8. Their text is converted first
				// under style "Y", and then wrapped in links whatever the style.
				Label labPrint=(Label)e.Item.Cells[8].FindControl("labPrint");//打印
				Label labAnGarde=(Label)e.Item.Cells[8].FindControl("labAnGarde");//成绩分析
				if(myUserStyle.Value=="Y")
				{
					labLook.Text=objFun.ConvertGBBig(labLook.Text);
					labPrint.Text=objFun.ConvertGBBig(labPrint.Text);
					labAnGarde.Text=objFun.ConvertGBBig(labAnGarde.Text);
				}
					// Cell 9 supplies the PaperID, cell 1 the user code and cell 2 the user name.
					// The view link URL-encodes each one, and the script links encode the text
					// both for JavaScript and for the HTML attribute.
					labLook.Text="<a href='LookUserPaper.aspx?PaperID="+Server.UrlEncode(e.Item.Cells[9].Text)+"&UserCode="+Server.UrlEncode(e.Item.Cells[1].Text)+"&UserName="+Server.UrlEncode(e.Item.Cells[2].Text)+"'  Target='_blank'>"+labLook.Text+"</a>";
					labPrint.Text="<a href='#' onclick=\"javascript:ShowGradeInfo('"+e.Item.Cells[9].Text+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(e.Item.Cells[1].Text))+"')\">"+labPrint.Text+"</a>";
					
					//成绩分析打印
					labAnGarde.Text="<a href='#' onclick=\"javascript:ShowAnGradeInfo('"+e.Item.Cells[9].Text+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(e.Item.Cells[1].Text))+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(e.Item.Cells[2].Text))+"','"+e.Item.Cells[6].Text+"')\">"+labAnGarde.Text+"</a>";
			}
		}
		//选中归档
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// Archives every grade that matches the current filters, not just the visible page. A
			// folder must be chosen first; the placeholder value "0" only produces an alert.
			if(DDLArchiveFolder.SelectedItem.Value=="0")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择成绩档案柜！")+"')</script>");
				else
					Response.Write("<script>alert('请选择成绩档案柜！')</script>");

				return ;
			}
			else
			{
				string strSql="";
				// SqlNumber parses the folder ID as a number before it is placed into SQL text, so
				// a value that is not a number throws instead of being sent on.
				string strFolderID=SqlNumber(DDLArchiveFolder.SelectedItem.Value);
				// Only rows with a CheckPaper record for the same user and paper are archived.
				// Rows of ExamType 'C' are left out whatever the IsLookTestExam setting is, so
				// this set can differ from the grid's.
				strSql="select b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,a.ExamName as ExamNameA,a.Subject,ROUND(a.GetOldCountFen,2) as GetOldCountFen,ROUND(a.GetCountFen,2) as GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' end  from ExamUser a,UserInfo b,DeptInfo c where  a.UserCode=b.UserCode and b.DeptID=c.ID and (a.Flag<>'A' and a.Flag<>'B') and  a.ExamType<>'C' and exists(select ID from CheckPaper e where e.UserCode=a.UserCode and e.PaperID=a.PaperID) ";//没有答卷的成绩不归档

				if(DDLDept.SelectedItem.Value!="0")//里面过滤部门
					strSql+=" and b.DeptID in (select b.ID from DeptInfo b where "+(objFun.GetManagDeptID(DDLDept.SelectedItem.Value))+")";
		
				if(this.DDLSubject.SelectedIndex>=0 && this.DDLSubject.SelectedItem.Value!="0")
					strSql+=" and ('、'+a.Subject+'、') like '%、'+@Subject+'、%'";

				if(txtQuery.Text.Trim()!="")//快速查询
					strSql+=" and "+this.DDLQuery.SelectedItem.Value+" like '%'+@Query+'%'";

				if(txtStartDate.Text.Trim()!="")
					strSql+=" and Convert(dateTime,a.LastDate)>=Convert(dateTime,@StartDate)";
				if(txtEndDate.Text.Trim()!="")
					strSql+=" and Convert(dateTime,@EndDate)>=Convert(dateTime,a.LastDate)";

				string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				System.Data.SqlClient.SqlConnection myCon = new System.Data.SqlClient.SqlConnection(strConn);
				System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(strSql,myCon);
				myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StartDate",txtStartDate.Text.Trim()+" 00:00:00"));
				myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EndDate",txtEndDate.Text.Trim()+" 23:59:59"));
				myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Subject",(this.DDLSubject.SelectedIndex>=0 ? this.DDLSubject.SelectedItem.Text : "")));
				myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Query",txtQuery.Text.Trim().Replace("'","")));
				// The reader keeps this connection busy for the whole loop. InsertExamRubricInfo
				// opens its own connection, and the per-row SQL goes through objFun.ExecuteSql.
				myCon.Open();
				System.Data.SqlClient.SqlDataReader dr=myCommand.ExecuteReader();
				while(dr.Read())
				{
					//将用户ID列表给存档
					//==开始
					InsertExamRubricInfo(dr["UserCode"].ToString(),dr["PaperID"].ToString());
					// The question rows are copied before this row's archive batch, because that
					// batch deletes the PaperData row InsertExamRubricInfo reads.
					string strUserCode=SqlString(dr["UserCode"].ToString());
					string strUserName=SqlString(dr["UserName"].ToString());
					string strPaperID=SqlNumber(dr["PaperID"].ToString());
					// One batch holds the insert and then three deletes. The INSERT...SELECT joins
					// PaperInfo, CheckPaper, ExamUser and PaperData, so it must run before the
					// deletes remove those rows, and it inserts nothing when any of them is
					// missing. InputTime is today's short date.
					strSql="insert into GradeArchiveFile(LastDate,FolderID,ExamName,SubjectName,PaperFen,PaperDiff,RubricDist,FenDist,LoreDist,MemoDist,ExamTime,StartTime,EndTime,GetOldCountFen,GetCountFen,Flag,";
					strSql+="UserCode,UserName,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,SortInfo,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,";
					strSql+="RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAWrite,RubricAOK,RubricAFen,RubricCWrite,RubricCOK,RubricCFen,RubricTWrite,RubricTOK,RubricTFen,";
					strSql+="RubricANWrite,RubricANOK,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,InputUser,InputTime,RubricJ,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ,RubricUserAFen,RubricUserTFen,RubricUserAnFen) ";
					strSql+=" select c.LastDate,"+strFolderID+" as FolderID,a.ExamName,a.SubjectName,a.PaperFen,a.PaperDiff,a.RubricDist,a.FenDist,a.LoreDist,a.MemoDist,a.ExamTime,c.StartTime,c.EndTime,ROUND(c.GetOldCountFen,2) as GetOldCountFen,ROUND(c.GetCountFen,2) as GetCountFen,c.Flag,";
					strSql+="'"+strUserCode+"' as UserCode, '"+strUserName+"' as UserName,d.RubricS,d.RubricD,d.RubricB,d.RubricF,d.RubricA,d.RubricC,d.RubricT,d.RubricAN,d.RubricO,d.SortInfo,";
					strSql+="b.RubricSWrite,b.RubricSOK,b.RubricSFen,b.RubricDWrite,b.RubricDOK,b.RubricDFen,b.RubricBWrite,b.RubricBOK,b.RubricBFen,b.RubricFWrite,b.RubricFOK,b.RubricFFen,b.RubricAWrite,b.RubricAOK,b.RubricAFen,b.RubricCWrite,";
					strSql+="b.RubricCOK,b.RubricCFen,b.RubricTWrite,b.RubricTOK,b.RubricTFen,b.RubricANWrite,b.RubricANOK,b.RubricANFen,b.RubricOWrite,b.RubricOOK,b.RubricOFen,b.CheckUserS,b.CheckUserD,b.CheckUserB,b.CheckUserF,b.CheckUserA,b.CheckUserC,";
					strSql+="b.CheckUserT,b.CheckUserAN,b.CheckUserO,'"+myUserName.Value.Replace("'","''")+"' as InputUser,'"+System.DateTime.Now.ToShortDateString()+"' as InputTime,d.RubricJ,b.RubricJWrite,b.RubricJOK,b.RubricJFen,b.CheckUserJ,b.RubricUserAFen,b.RubricUserTFen,b.RubricUserAnFen from PaperInfo a,CheckPaper b,ExamUser c,PaperData d where c.UserCode='"+strUserCode+"' and c.PaperID="+strPaperID;
					strSql+=" and a.ID=c.PaperID and d.PaperID=c.PaperID and d.UserCode=c.UserCode and c.PaperID=b.PaperID and c.UserCode=b.UserCode";
						
					// PaperData, ExamUser and CheckPaper rows for this user and paper are removed
					// after the copy. The outer query already required CheckPaper, so no extra
					// check is added here.
					strSql+=";delete from PaperData where UserCode='"+strUserCode+"' and PaperID="+strPaperID;
					strSql+=";delete from ExamUser where UserCode='"+strUserCode+"' and PaperID="+strPaperID;
					strSql+=";delete from CheckPaper where UserCode='"+strUserCode+"' and PaperID="+strPaperID;


					objFun.ExecuteSql(strSql);//执行归档操作
					//==结束
				}
				dr.Close();
				myCommand.Dispose();
				myCon.Close();
				myCon.Dispose();
		

				//重新加载
				DataGridInfo.CurrentPageIndex=0;
				// The grid rebinds from page 0 after the archive, so archived rows drop out of the
				// list. A log row and a success alert follow, whatever the number of rows
				// archived.
				LoadInfo();
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("归档所有");
				else
					LBSelect.Text="归档所有";

				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('将考试成绩进行归档操作！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

				if(myUserStyle.Value=="Y")		//将考试成绩归档操作成功！
					Response.Write("<script>alert('"+objFun.ConvertGBBig("成绩归档操作成功！")+"')</script>");
				else	
					Response.Write("<script>alert('成绩归档操作成功！')</script>");
				
			}
		}
		//指定归档
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			// Archives only the checked rows. DataGridInfo.Items holds only the current page, so
			// checked rows on other pages are not seen.
			if(DDLArchiveFolder.SelectedItem.Value=="0")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择成绩档案柜！")+"')</script>");
				else
					Response.Write("<script>alert('请选择成绩档案柜！')</script>");

				return ;
			}
			else
			{
				string strSql="";
				// The folder check and numeric parse work as in LBSelect_Click.
				string strFolderID=SqlNumber(DDLArchiveFolder.SelectedItem.Value);

				//循环进行归档
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					// The row's user code, name and PaperID come from cells 1, 2 and 9 of the
					// bound grid row.
					CheckBox chk=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(chk.Checked)
					{
						// As in LBSelect_Click, the questions are copied before the batch deletes
						// the PaperData row they are read from.
						InsertExamRubricInfo(((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[1].Text,((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[9].Text);
						string strUserCode=SqlString(((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[1].Text);
						string strUserName=SqlString(((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[2].Text);
						string strPaperID=SqlNumber(((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[9].Text);
						strSql="insert into GradeArchiveFile(LastDate,FolderID,ExamName,SubjectName,PaperFen,PaperDiff,RubricDist,FenDist,LoreDist,MemoDist,ExamTime,StartTime,EndTime,GetOldCountFen,GetCountFen,Flag,";
						strSql+="UserCode,UserName,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,SortInfo,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,";
						strSql+="RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAWrite,RubricAOK,RubricAFen,RubricCWrite,RubricCOK,RubricCFen,RubricTWrite,RubricTOK,RubricTFen,";
						strSql+="RubricANWrite,RubricANOK,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,InputUser,InputTime,RubricJ,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ,RubricUserAFen,RubricUserTFen,RubricUserANFen) ";
						strSql+=" select c.LastDate,"+strFolderID+" as FolderID,a.ExamName,a.SubjectName,a.PaperFen,a.PaperDiff,a.RubricDist,a.FenDist,a.LoreDist,a.MemoDist,a.ExamTime,c.StartTime,c.EndTime,ROUND(c.GetOldCountFen,2) as GetOldCountFen,ROUND(c.GetCountFen,2) as GetCountFen,c.Flag,";
						strSql+="'"+strUserCode+"' as UserCode, '"+strUserName+"' as UserName,d.RubricS,d.RubricD,d.RubricB,d.RubricF,d.RubricA,d.RubricC,d.RubricT,d.RubricAN,d.RubricO,d.SortInfo,";
						strSql+="b.RubricSWrite,b.RubricSOK,b.RubricSFen,b.RubricDWrite,b.RubricDOK,b.RubricDFen,b.RubricBWrite,b.RubricBOK,b.RubricBFen,b.RubricFWrite,b.RubricFOK,b.RubricFFen,b.RubricAWrite,b.RubricAOK,b.RubricAFen,b.RubricCWrite,";
						strSql+="b.RubricCOK,b.RubricCFen,b.RubricTWrite,b.RubricTOK,b.RubricTFen,b.RubricANWrite,b.RubricANOK,b.RubricANFen,b.RubricOWrite,b.RubricOOK,b.RubricOFen,b.CheckUserS,b.CheckUserD,b.CheckUserB,b.CheckUserF,b.CheckUserA,b.CheckUserC,";
						// This insert takes InputTime from the PaperStartTime column, where
						// LBSelect_Click uses today's date.
						strSql+="b.CheckUserT,b.CheckUserAN,b.CheckUserO,'"+myUserName.Value.Replace("'","''")+"' as InputUser,PaperStartTime as InputTime,d.RubricJ,b.RubricJWrite,b.RubricJOK,b.RubricJFen,b.CheckUserJ,b.RubricUserAFen,b.RubricUserTFen,b.RubricUserANFen from PaperInfo a,CheckPaper b,ExamUser c,PaperData d where c.UserCode='"+strUserCode+"' and c.PaperID="+strPaperID;
						strSql+=" and a.ID=c.PaperID and d.PaperID=c.PaperID and d.UserCode=c.UserCode and c.PaperID=b.PaperID and c.UserCode=b.UserCode";
						
						// These rows are not pre-filtered by CheckPaper, so each delete checks for
						// a CheckPaper row. A grade with no answer sheet is neither archived (the
						// insert join finds nothing) nor deleted.
						strSql+=";delete from PaperData where UserCode='"+strUserCode+"' and PaperID="+strPaperID+" and exists(select ID from CheckPaper e where e.UserCode=PaperData.UserCode and e.PaperID=PaperData.PaperID)";//没有答卷的成绩不归档，也不删除
						strSql+=";delete from ExamUser where UserCode='"+strUserCode+"' and PaperID="+strPaperID+" and exists(select ID from CheckPaper e where e.UserCode=ExamUser.UserCode and e.PaperID=ExamUser.PaperID)";
						// CheckPaper is deleted last, so the EXISTS checks in the two deletes
						// above still see it.
						strSql+=";delete from CheckPaper where UserCode='"+strUserCode+"' and PaperID="+strPaperID;


						objFun.ExecuteSql(strSql);//执行归档操作
					}
				}

				//重新加载
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("归档所有");
				else
					LBSelect.Text="归档所有";

				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('将考试成绩进行归档操作！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

				if(myUserStyle.Value=="Y")		//将考试成绩归档操作成功！
					Response.Write("<script>alert('"+objFun.ConvertGBBig("成绩归档操作成功！")+"')</script>");
				else	
					Response.Write("<script>alert('成绩归档操作成功！')</script>");

			}
		}
		//将试题列表附带保存
		private void InsertExamRubricInfo(string strTmpUserCode,string strTmpPaperID)
		{
			// Copies into ExamRubricInfo each question from RubricInfo that this user's paper used
			// and that ExamRubricInfo does not hold yet, so archived grades can still point to
			// their questions.
			string strTypeRubricID="";

			string strOldLiID="";//原来的试题列表

			string strNewLiID="";//部存在试题列表

			//进行重复登录的操作处理
			string strSql1="select RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ from PaperData where UserCode=@UserCode and PaperID=@PaperID";
			
			// This read uses its own connection, because a caller may still have an open reader on
			// its own.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myCon = new System.Data.SqlClient.SqlConnection(strConn);
			myCon.Open();
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(strSql1,myCon);
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserCode",strTmpUserCode));
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PaperID",SqlNumber(strTmpPaperID)));
			// Only the first PaperData row is read; when there is none, the ID list stays empty.
			System.Data.SqlClient.SqlDataReader myInfo=myCommand.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
			if(myInfo.Read())
			{
				// The ten question-type columns are joined with no separator between them, and '#'
				// is then replaced with commas. This relies on each column's value ending in '#'.
				strTypeRubricID=myInfo["RubricS"].ToString()+myInfo["RubricD"].ToString()+myInfo["RubricB"].ToString()+myInfo["RubricF"].ToString()+myInfo["RubricA"].ToString()+myInfo["RubricC"].ToString()+myInfo["RubricT"].ToString()+myInfo["RubricAN"].ToString()+myInfo["RubricO"].ToString()+myInfo["RubricJ"].ToString();
			}
			myInfo.Close();
			myCommand.Dispose();
			myCon.Close();
			myCon.Dispose();


			strTypeRubricID=strTypeRubricID.Replace("#",",");
			
			// A trailing "0" closes the list after the last comma; an empty list becomes "0,0" so
			// that IN(...) is still valid SQL. For example, "12#15#" becomes "12,15," and then
			// "12,15,0".
			if(strTypeRubricID.Length>0)
				strTypeRubricID=strTypeRubricID+"0";//为了防止最后没有数据的情况
			else	
				strTypeRubricID="0,0";

			// This single-argument GetValues call asks for the IDs that are already in
			// ExamRubricInfo.
			strOldLiID=objFun.GetValues("select ID from ExamRubricInfo where ID in("+strTypeRubricID+")");
			
			// The leading comma lets the test below look for ",id,". This only matches if the
			// returned text puts a comma after each ID.
			if(strOldLiID.Length>0)
				strOldLiID=","+strOldLiID;
			else
				strOldLiID=",0,";

			// Each ID not found in the existing list goes into strNewLiID, and "0" is checked the
			// same way as the others. With the list "12,15,0" and existing text ",12,", the new
			// list becomes "15,0,".
			string[] m=strTypeRubricID.Split(',');
			for(int k=0;k<m.Length;k++)
				if(strOldLiID.IndexOf (","+m[k]+",")<=-1)
					strNewLiID=strNewLiID+m[k]+",";

			// The new list is closed the same way, so the IN(...) clause in the insert below is
			// never empty.
			if(strNewLiID.Length>0)
				strNewLiID=strNewLiID+"0";
			else
				strNewLiID="0,0";
			//原始的试题列表存储

			string strAddSql="insert into ExamRubricInfo(ID,SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) ";
			// Copies the columns one for one, keeping RubricInfo's IDs, for the new IDs only.
			strAddSql+=" select ID,SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel from RubricInfo where ID in ("+strNewLiID+")";
			
			objFun.ExecuteSql(strAddSql);

		}

		/// <summary>
		/// Doubles each single quote for use inside a quoted SQL literal, so "O'Neil" becomes
		/// "O''Neil".
		/// </summary>
		private static string SqlString(string strValue)
		{
			return strValue.Replace("'","''");
		}

		/// <summary>
		/// Trims the text and parses it as a 64-bit integer, so " 42 " becomes "42". Text that is
		/// not a number, such as "&amp;nbsp;", throws a FormatException.
		/// </summary>
		private static string SqlNumber(string strValue)
		{
			return System.Convert.ToInt64(strValue.Trim()).ToString();
		}

		//选中发送成绩信息
		private void LBSend_Click(object sender, System.EventArgs e)
		{
			// Only the checked rows on the current grid page are handled.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox chk=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(chk.Checked)
				{
					// The message is built from cell 10 as the exam label in parentheses and cell
					// 6 as the score followed by "分", and is sent to the user code in cell 1.
					objFun.SendHandSet(((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[1].Text.Trim(),"考试系统提醒：您的("+((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[10].Text.Trim()+")考试成绩为"+((System.Web.UI.WebControls.TableRow)DataGridInfo.Items[i]).Cells[6].Text.Trim()+"分",myUserName.Value);
				}
			}
	
			// The success alert is shown even when no row was checked.
			Response.Write("<script>alert('考试成绩发送手机短信操作成功！')</script>");
		}
		//成绩信息导出
		private void ImgExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Exports every row that matches the current filters, not just the current page, to a
			// fixed GB2312-encoded CSV file in PublicFile. The client script ShowExpInfo is then
			// registered.
			string strSql="";
			//导出CSV格式
						
			//创建导出文件信息
			string fileFullName = Server.MapPath("../")+"\\PublicFile\\ExpGradeInfo.csv";
			string strTmpStr="";

			// The writer below opens in append mode, so the old file is deleted first to make sure
			// each export starts empty.
			if(System.IO.File.Exists(fileFullName))
				System.IO.File.Delete(fileFullName);

			System.IO.StreamWriter sw = new System.IO.StreamWriter(fileFullName,true,System.Text.Encoding.GetEncoding("GB2312"));
			sw.WriteLine("准考证号,考生姓名,所属部门,所属职务,考试名称,考试科目,考试原得分,考试现得分,登陆IP,考试时间,考试用时,当前标识");

			// This query uses the same filters as LoadInfo but adds LoginIP, LastDate, Worker and
			// UPID. It orders by a.PaperID only, ignoring the grid's sort. Scores are not rounded
			// here.
			strSql=" select d.ExamTime,DATEDIFF(second,a.startTime,a.Endtime) as TimeSpan,a.LoginIP,a.StartTime,a.EndTime,a.LastDate,b.Worker,b.UserName,c.DeptName,c.UPID,a.UserCode,a.PaperID,a.ExamName,a.Subject,a.GetOldCountFen,a.GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' when 'Z' then '作弊中止' end  from ExamUser a,UserInfo b,DeptInfo c,PaperInfo d where d.ID=a.PaperID and a.UserCode=b.UserCode and b.DeptID=c.ID and (a.Flag<>'A' and a.Flag<>'B') ";

			string strIsLookTestExam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookTestExam'","ParmValue").Trim();

			if(strIsLookTestExam=="Y")
				strSql+=" and  (a.ExamType='A' or a.ExamType='C') ";
			else
				strSql+=" and  a.ExamType='A' ";

			if(DDLDept.SelectedItem.Value!="0")//里面过滤部门
				strSql+=" and b.DeptID in (select b.ID from DeptInfo b where "+(objFun.GetManagDeptID(DDLDept.SelectedItem.Value))+")";
		
			if(this.DDLSubject.SelectedIndex>=0 && this.DDLSubject.SelectedItem.Value!="0")
				strSql+=" and ('、'+a.Subject+'、') like '%、'+@Subject+'、%'";


			if(txtQuery.Text.Trim()!="")
				strSql+=" and "+this.DDLQuery.SelectedItem.Value+" like '%'+@Query+'%'";
			
			if(txtStartDate.Text.Trim()!="")
				strSql+=" and Convert(dateTime,a.LastDate)>=Convert(dateTime,@StartDate)";
			if(txtEndDate.Text.Trim()!="")
				strSql+=" and Convert(dateTime,@EndDate)>=Convert(dateTime,a.LastDate)";
				
			strSql+=" order by a.PaperID desc";
			

			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myCon = new System.Data.SqlClient.SqlConnection(strConn);
			myCon.Open();
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(strSql,myCon);
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StartDate",txtStartDate.Text.Trim()+" 00:00:00"));
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EndDate",txtEndDate.Text.Trim()+" 23:59:59"));
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Subject",(this.DDLSubject.SelectedIndex>=0 ? this.DDLSubject.SelectedItem.Text : "")));
			myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Query",txtQuery.Text.Trim().Replace("'","")));
			// Every CSV field is trimmed and followed by a comma, so each line ends with a
			// trailing comma.
			System.Data.SqlClient.SqlDataReader dr=myCommand.ExecuteReader();
			while(dr.Read())
			{
				strTmpStr="";

				strTmpStr=strTmpStr+dr["UserCode"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["UserName"].ToString().Trim()+",";
				// A department with a non-zero UPID is written as "parent\child", using a separate
				// lookup of the parent department's name for each row.
				if(dr["UPID"].ToString().Trim()=="0")
					strTmpStr=strTmpStr+dr["DeptName"].ToString().Trim()+",";
				else
					strTmpStr=strTmpStr+objFun.GetValues("select DeptName from DeptInfo where ID="+dr["UPID"].ToString().Trim(),"DeptName")+"\\"+dr["DeptName"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["Worker"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["ExamName"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["Subject"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["GetOldCountFen"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["GetCountFen"].ToString().Trim()+",";
				strTmpStr=strTmpStr+dr["LoginIP"].ToString().Trim()+",";
				// The exam-time field joins LastDate with StartTime and EndTime as "date
				// start---date end".
				strTmpStr=strTmpStr+dr["LastDate"].ToString().Trim()+" "+dr["StartTime"].ToString().Trim()+"---"+dr["LastDate"].ToString().Trim()+" "+dr["EndTime"].ToString().Trim()+",";
				
				// This uses the same duration rules as DataGridInfo_ItemDataBound, but reads
				// ExamTime and TimeSpan from the reader instead of from grid cells.
				bool blnNoTimeSpan=(dr["TimeSpan"].ToString().Trim().Replace("&nbsp;","")=="");
				int intTimeLimit=(blnNoTimeSpan ? 0 : System.Convert.ToInt32(dr["TimeSpan"].ToString().Trim().Replace("&nbsp;","")));
						
				// A null TimeSpan gives "0分", and a negative one gives the time limit. A duration
				// at or over the limit also gives the limit; otherwise minutes and seconds are
				// written, for example 125 seconds with a 60-minute limit gives "2分5秒".
				if(blnNoTimeSpan)
					strTmpStr=strTmpStr+"0分,";
				else if(intTimeLimit<0)//修复网络异常无法计算用时的问题
				{
					intTimeLimit=System.Convert.ToInt16(dr["ExamTime"].ToString().Trim().Replace("&nbsp;",""));
					strTmpStr=strTmpStr+intTimeLimit.ToString()+"分,";
				}
				else if(System.Convert.ToInt16(dr["ExamTime"].ToString().Trim().Replace("&nbsp;",""))<=(System.Convert.ToInt32(dr["TimeSpan"].ToString().Trim().Replace("&nbsp;",""))/60))
				{
					intTimeLimit=System.Convert.ToInt16(dr["ExamTime"].ToString().Trim().Replace("&nbsp;",""));
					strTmpStr=strTmpStr+intTimeLimit.ToString()+"分,";
				}
				else
				{
					int secondNumber=System.Convert.ToInt32(dr["TimeSpan"].ToString().Trim().Replace("&nbsp;",""))%60;
					int intminNumber=System.Convert.ToInt32(dr["TimeSpan"].ToString().Trim().Replace("&nbsp;",""))/60;
					if(secondNumber==0)
						strTmpStr=strTmpStr+intminNumber.ToString()+"分,";
					else
						strTmpStr=strTmpStr+intminNumber.ToString()+"分"+secondNumber+"秒,";
				}
				
				strTmpStr=strTmpStr+dr["Flag"].ToString().Trim()+",";
				
				

				sw.WriteLine(strTmpStr);
			}
			dr.Close();
			myCommand.Dispose();
			myCon.Close();
			myCon.Dispose();
			sw.Flush();
			sw.Close();
			// The file is flushed and closed before the script is registered, so the export is
			// complete by the time the client runs ShowExpInfo.
			this.Page.RegisterClientScriptBlock("ExpUserInfo","<script>ShowExpInfo()</script>");
		}
		//排序设置
		private void DataGridInfo_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// An empty or "desc" state turns into "asc"; any other state turns into "desc". The
			// clicked column always becomes the sort key. So clicking a new column while the
			// current sort is descending starts it ascending.
			if(this.ViewState["SortDesc"].ToString()=="" || this.ViewState["SortDesc"].ToString()=="desc")
			{
				this.ViewState["SortDesc"]="asc";
				this.ViewState["SortInfo"]=e.SortExpression.ToString();
			}
			else
			{
				this.ViewState["SortDesc"]="desc";
				this.ViewState["SortInfo"]=e.SortExpression.ToString();
			}

			// Sorting goes back to page 0, and LoadInfo then applies the new ORDER BY.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
	}
}
