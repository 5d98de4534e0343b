/*
 * Shows a paged ranking of exam results, filtered by department, subject and a quick-search field,
 * and exports the full ranking to a CSV file. Page_Load checks the login cookies and access level,
 * fills the department and subject lists, then calls LoadInfo. Every filter change, page change
 * and export also goes through LoadInfo. LoadInfo builds and runs the query, then replays the
 * ranking over rows on earlier pages so that DataGridInfo_ItemDataBound, which gives each row its
 * rank as it is bound, continues the numbering. The two methods share the rank state in four
 * instance fields, and the tie rule comes from the SumGradeSort setting kept in ViewState.
 */
namespace RalvoRa.GradeInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class GradeSortList : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.CheckBox CheckBoxDesc;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.ImageButton ImgButExp;
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private HttpCookie myUserLevel = null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Count of rows ranked so far in the current binding; while it is zero, the next row
		/// counts as the first and gets rank 1.
		/// </summary>
		private long intItem = 0;
		/// <summary>
		/// Last rank given out, kept as a string and raised by parsing it back to a number.
		/// </summary>
		private string strSort = "1";
		/// <summary>
		/// Score of the previously ranked row, compared with the next row's score to detect ties.
		/// </summary>
		private double dblFen = 0;
		/// <summary>
		/// Score of the row being ranked; it is copied into dblFen once that row's rank is set.
		/// </summary>
		private double dblTmp = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode");
			// Each cookie field ends up holding the request's cookie, or null if the browser did
			// not send it, because the freshly created HttpCookie is replaced at once.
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

			// Without a user code the script sends the top window back to Index.htm, and
			// Response.End stops all further processing.
			if (myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}

			// Cookie values are URL-decoded in place, so later comparisons and queries see plain
			// text.
			myUserCode.Value = Server.UrlDecode(myUserCode.Value);
			myUserName.Value = Server.UrlDecode(myUserName.Value);
			myDeptID.Value = Server.UrlDecode(myDeptID.Value);
			myUserSex.Value = Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

			// Setup runs only on the first request; postbacks keep the list contents, selections
			// and ViewState from it.
			if (!IsPostBack) 
			{
				if (objFun.CheckInfo() != "Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					return;
				}

				// Level "A" users get an alert and an unbound page, because the lists and grid are
				// never loaded.
				if (myUserLevel.Value == "A")
				{
					Response.Write("<script>alert('成绩排行权限未开放！')</script>");
					return;
				}
				//个性设置
				if (myUserStyle.Value == "Y")
				{
					// Style "Y" swaps the header images and passes the grid headers and query
					// options through objFun.ConvertGBBig.
					ImageGradeQuery.ImageUrl = "../image/BigImg/Head/QueryGradeA.gif";
					ImageExamAnlies.ImageUrl = "../image/BigImg/Head/ExamAnliesA.gif";					
					ImageGradeSort.ImageUrl = "../image/BigImg/Head/GradeRowsB.gif";
					ImageGradeArchive.ImageUrl ="../image/BigImg/Head/GradeArchiveA.gif";
					ImgButQuery.ImageUrl = "../image/BigImg/Button/butQuery.gif";
				
					DataGridInfo.Columns[0].HeaderText = objFun.ConvertGBBig("准考证号");
					DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("考生姓名");
					DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("考试名称");
					DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("考试科目");
					DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("总分");
					DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("当前标识");
					DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("排名");

					for (int intI=0;intI<DDLQuery.Items.Count;intI++) DDLQuery.Items[intI].Text = objFun.ConvertGBBig(DDLQuery.Items[intI].Text);
				}
				
				//部门列表			    
				objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
                // Level "C" gets an extra "all units" entry with value "0", which LoadInfo treats
                // as no department filter, and that entry starts out selected.
                if (myUserLevel.Value == "C")
				{

					ListItem liTemp = new ListItem("--所有单位--","0");
					DDLDept.Items.Add(liTemp);
					DDLDept.Items.FindByText("--所有单位--").Selected = true; 
				}
		
				// A blank setting defaults to "Y". It is stored in ViewState so that paging,
				// filtering and export postbacks apply the same tie rule without querying again.
				string strSumGradeSort = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='SumGradeSort'","ParmValue").Trim();
				if (strSumGradeSort.Trim() == "") strSumGradeSort = "Y";
				ViewState["SumGradeSort"] = strSumGradeSort;
				// 加载科目列表
				LoadSubject();		
				//绑定数据
				LoadInfo();
			}
		}
		#region 数据加载
		//加载考试科目
		private void LoadSubject()
		{
			string strSQL = "";
			// Users whose ManagSubject is "Y" see every subject. Other users see subjects matching
			// the all-staff pattern, or subjects whose browse or edit lists hold their code as a
			// whole comma-delimited entry; for example, user 12 matches ",12,34," but not ",123,".
			if (objFun.GetValues("select ManagSubject from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagSubject") == "Y")
				strSQL = "select ID,SubjectName from SubjectInfo order by ID desc";
			else
				strSQL = "select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,' + @UserCode + ',%' or (','+EditUserCode+',') like '%,' + @UserCode + ',%') order by ID desc";			 		

			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter Myda=new SqlDataAdapter(strSQL, myConn);			
			Myda.SelectCommand.Parameters.Add(new SqlParameter("@UserCode", myUserCode.Value));
			
			DataSet ds=new DataSet();
			Myda.Fill(ds,"SubjectList");
			DDLSubject.DataTextField = "SubjectName";
			DDLSubject.DataValueField = "ID";
			DDLSubject.DataSource = ds.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			Myda.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}
		//加载成绩排行列表
		private void LoadInfo()
		{
			intItem=0;
			strSort = "1";
			dblFen = 0;
			dblTmp = 0;
			string strSQL = "";
			// A blank IsGradeSort defaults to "N", which ranks only ExamType 'A'; "Y" also takes
			// in 'B'. Rows with Flag 'A' or 'B' are always left out.
			string strMulty = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsGradeSort'","ParmValue").Trim();
			if (strMulty.Trim() == "") strMulty = "N";
			strSQL = "select b.UserName,c.DeptName,a.UserCode,a.PaperID,a.ExamName,a.Subject,ROUND(a.GetCountFen,2) as GetCountFen," +
				"Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' "+
				" when 'Z' then '作弊中止' end " +
				" from ExamUser a,UserInfo b,DeptInfo c where "+
				" a.UserCode=b.UserCode and b.DeptID=c.ID and (a.Flag<>'A' and a.Flag<>'B')";
			if (strMulty.Trim() == "Y")
				strSQL = strSQL + " and  (a.ExamType='A' or a.ExamType='B' )";			
			else
				strSQL = strSQL + " and  a.ExamType='A'";			
			//部门条件
			if (DDLDept.SelectedIndex != -1)
			{
                // A department value other than "0" limits rows to the departments returned by
                // GetManagDeptID; with no selection at all, the query requires DeptID=0.
                if (DDLDept.SelectedItem.Value != "0")
					strSQL = strSQL + " and b.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ")";
			}
			else
				strSQL = strSQL + " and b.DeptID=0 ";
			//科目考试
			bool blnSubject = DDLSubject.SelectedIndex != -1 && DDLSubject.SelectedItem.Value != "0";
			// Wrapping both sides in '、' matches the selected subject name only as a whole entry
			// in the list of subjects. The parameter takes the item text, not the ID.
			if (blnSubject)
				strSQL = strSQL + " and ('、' + a.Subject + '、') like '%、' + @Subject + '、%'";
			//快速查询条件
			bool blnQuery = txtQuery.Text.Trim() != "";
			// The column searched is the selected DDLQuery value, and the search text is matched
			// as a substring.
			if (blnQuery) strSQL = strSQL + " and " + DDLQuery.SelectedItem.Value + " like '%' + @Query + '%'";			
			//排序条件
			if (CheckBoxDesc.Checked) 
				strSQL = strSQL + " order by a.GetCountFen asc,datediff(minute,convert(datetime,a.starttime),convert(dateTime,a.EndTime)) desc,a.PaperID desc,a.UserCode asc ";
			else
				strSQL = strSQL + " order by a.GetCountFen desc,datediff(minute,convert(datetime,a.starttime),convert(dateTime,a.EndTime)),a.PaperID desc,a.UserCode asc ";
			
			
			// The order chosen above sets the rank: highest score first, then the shorter exam
			// time, PaperID descending and UserCode. CheckBoxDesc reverses score and time, so rank
			// 1 then goes to the lowest score.
			string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter Myda=new SqlDataAdapter(strSQL, myConn);			
			if (blnSubject)
				Myda.SelectCommand.Parameters.Add(new SqlParameter("@Subject", DDLSubject.SelectedItem.Text));
			if (blnQuery)
				Myda.SelectCommand.Parameters.Add(new SqlParameter("@Query", txtQuery.Text.Trim().Replace("'","")));
			
			DataSet ds=new DataSet();
			Myda.Fill(ds,"PaperInfo");
			//前面各页的排名累计
			int intStart = DataGridInfo.CurrentPageIndex * DataGridInfo.PageSize;
			DataTable dtTemp = ds.Tables["PaperInfo"];
			for (int intI=0;intI<intStart && intI<dtTemp.Rows.Count;intI++)
			{
				dblTmp = dtTemp.Rows[intI]["GetCountFen"] == DBNull.Value ? 0 : Convert.ToDouble(dtTemp.Rows[intI]["GetCountFen"]);
				// When SumGradeSort is "N", a score equal to the previous one keeps the same rank;
				// otherwise every row takes the next rank.
				if (intItem == 0) strSort = "1";
				else if (!(ViewState["SumGradeSort"].ToString() == "N" && dblFen == dblTmp)) strSort = Convert.ToString(Convert.ToInt16(strSort) + 1);
				intItem++;
				dblFen = dblTmp;
			}
			// Binding fires DataGridInfo_ItemDataBound once per visible row, carrying on from the
			// state the replay left.
			DataGridInfo.DataSource = ds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();
			Myda.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}
		#endregion
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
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
			this.ImgButExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButExp_Click);
			this.DataGridInfo.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search can shrink the result, so the grid goes back to the first page before
			// reloading.
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}
		//切换科目
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}
		//切换部门
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}
		/// <summary>
		/// LoadInfo must run again after the page index changes, because it replays the ranking up
		/// to the new page's first row.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();
		}
		//鼠标事件添加
		private void DataGridInfo_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Data rows get hover colours. The header row, with ItemIndex -1, sets the grid
			// attributes that the onmouseout scripts read to restore the colour.
			if (e.Item.ItemIndex != -1)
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
			//计算排名
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Long exam names (over 14 characters) and subjects (over 10) are cut short, and
				// the full text is kept in the link title.
				if (e.Item.Cells[2].Text.Length > 14)
					e.Item.Cells[2].Text = "<a title='" + Server.HtmlEncode(e.Item.Cells[2].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,14)) + "…</a>";	
				if (e.Item.Cells[3].Text.Length > 10)
					e.Item.Cells[3].Text = "<a title='" + Server.HtmlEncode(e.Item.Cells[3].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[3].Text.Substring(0,10)) + "…</a>";	
				// The score is read from the displayed cell, which holds the value already rounded
				// to 2 places in SQL, the same value the replay loop reads from the table.
				if (e.Item.Cells[4].Text.Trim() != "") dblTmp = Convert.ToDouble(e.Item.Cells[4].Text.Trim());
				else dblTmp = 0;
				Label labTemp = (Label)e.Item.FindControl("labSort");
				if(intItem != 0)
				{
					intItem++;					
					// For example, with SumGradeSort "N", scores 90, 90, 85 get ranks 1, 1, 2;
					// with "Y" they get 1, 2, 3.
					if (ViewState["SumGradeSort"].ToString() == "N" && dblFen == dblTmp)
					{
						labTemp.Text = Convert.ToString(strSort);
						strSort = labTemp.Text.Trim();
					}
					else						
					{
						labTemp.Text = Convert.ToString(Convert.ToInt16(strSort) + 1);
						strSort = labTemp.Text.Trim();
					}
				}
				else
				{
					labTemp.Text = "1";
					strSort = "1";
					intItem++;
				}
				dblFen = dblTmp;	
			}
		}
		//导出数据
		private void ImgButExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The export always goes to the same file, which is deleted first so the append-mode
			// writer starts empty. The file is encoded as GB2312.
			string strFlName = Server.MapPath("../") + "\\PublicFile\\GradeSort.csv";
			string strALL = "";
			if (System.IO.File.Exists(strFlName)) System.IO.File.Delete(strFlName);
			System.IO.StreamWriter sw = new System.IO.StreamWriter(strFlName,true,System.Text.Encoding.GetEncoding("GB2312"));
			sw.WriteLine("准考证号,考生姓名,考试名称,考试科目,考试状态,总分,排名");
			int intPage = DataGridInfo.CurrentPageIndex;
			// Paging is turned off and the grid is reloaded so every row is bound once and ranked
			// from 1. The export then reads those bound cells.
			DataGridInfo.AllowPaging = false;
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
			//遍历输出数据
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				Label labTemp = (Label)DataGridInfo.Items[i].Cells[6].FindControl("labSort");
				strALL = "";
				strALL = strALL + DataGridInfo.Items[i].Cells[0].Text + ",";	
				strALL = strALL + DataGridInfo.Items[i].Cells[1].Text + ",";	
				strALL = strALL + DataGridInfo.Items[i].Cells[2].Text + ",";	
				strALL = strALL + DataGridInfo.Items[i].Cells[3].Text + ",";	
				// The status cell (5) is written before the score cell (4) to match the header
				// line, and each line ends with a trailing comma.
				strALL = strALL + DataGridInfo.Items[i].Cells[5].Text + ",";	
				strALL = strALL + DataGridInfo.Items[i].Cells[4].Text + ",";	
				strALL = strALL + labTemp.Text + ",";										
				sw.WriteLine(strALL);
			}			
			sw.Flush();
			sw.Close();
			DataGridInfo.AllowPaging = true;
			// The saved page index and paging are restored and the grid is rebound, so the user
			// sees the page they were on; then the client script reports the export.
			DataGridInfo.CurrentPageIndex = intPage;
			LoadInfo();
			this.Page.RegisterClientScriptBlock("ExamExp","<script>ShowExpInfo()</script>");
		}
	}
}
