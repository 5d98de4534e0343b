/*
 * Shows a filtered, paged list of typing-exam grade records and lets the user select, delete,
 * clear or export them to a CSV file. Page_Load checks the login cookies and, on first load, fills
 * the unit list, sets the default dates and calls LoadInfo. Every filter, paging and delete
 * handler changes DataGridInfo.CurrentPageIndex or the data and then calls LoadInfo again to
 * rebind. LoadInfo and ImgExp_Click build the same filtered query from the unit, date, type and
 * keyword controls, so a change to the filter must be made in both.
 */
namespace RalvoRa.ZiExam
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;

	public class GradeList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageExamHistory;
		protected System.Web.UI.WebControls.Image ImageRubric;
		protected System.Web.UI.WebControls.Image ImageStand;
		protected System.Web.UI.WebControls.Image ImageGrade;
		protected System.Web.UI.WebControls.Image ImageParmSet;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImageHelpInfo;
		protected System.Web.UI.WebControls.CheckBox CBShow;

		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private System.Web.HttpCookie myUserLevel=null;
		protected System.Web.UI.WebControls.LinkButton LBDelAll;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ImgExp;
		private PublicFun objFun=new PublicFun();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得COOKIES
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// The new cookie object from the line above is replaced here, so the field holds the
			// request's cookie or null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new System.Web.HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// A missing or empty user-code cookie sends the whole browser window back to
			// Index.htm, and Response.End stops the page there.
			if(myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				// Only the user-code cookie is checked above, so the other five cookies must also
				// be present; a missing one throws when its Value is read.
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				if (!IsPostBack)
				{
					// If CheckInfo does not return "Yes", an alert is shown and nothing is bound,
					// so the grid stays empty.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						objFun.LoadDeptInfo(DDLDept, myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" users also get an "all units" item whose value "0" makes
						// LoadInfo skip the unit filter.
						if(myUserLevel.Value=="C")
						{
							System.Web.UI.WebControls.ListItem LDept=new System.Web.UI.WebControls.ListItem("--所有单位--","0");
							DDLDept.Items.Add(LDept);
							DDLDept.Items.FindByText("--所有单位--").Selected=true;
						}
						LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('确定清除所有成绩信息吗？')==false) return false;}");
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
						// By default the range covers the last seven days up to today, in the
						// server's short date format.
						txtStartDate.Text=DateTime.Now.AddDays(-7).ToShortDateString();
						txtEndDate.Text=DateTime.Now.ToShortDateString();
						LoadInfo();
					}
				}
			}
		}

		//加载成绩信息
		private void LoadInfo()
		{
			string strSql="";
			string strQuery="";
			// Joins grades to users and leaves out the row with ID 0. The grid reads the pass flag
			// from cell 7 and the record ID from cell 10, so the column order matters.
			strSql="select a.RightNum,a.ID,a.UserCode,a.UserName,a.Worker,AgeInfo,ROUND(a.FenValue,2) as FenValue,ROUND(Convert(Float,a.ResultFen),2) as ResultFen,a.IsPass,a.ExamDate from ZiGradeInfo a,UserInfo c where c.UserCode=a.UserCode and a.ID<>0";
			// With CBShow unchecked, only rows with ExamType 'A' are listed.
			if(!CBShow.Checked)strSql=strSql+" and a.ExamType='A'";
			// GetManagDeptID supplies the condition on DeptInfo b that picks which unit IDs are
			// matched.
			if(DDLDept.SelectedItem.Value!="0")strSql=strSql+" and c.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			// The dates are sent as text and the times are added in SQL, so the range runs from
			// midnight of the start day to 23:59:59 of the end day, both ends included.
			strSql=strSql+" and (a.ExamDate>=Convert(dateTime,@StartDate+' 00:00:00') and a.ExamDate<=Convert(dateTime,@EndDate+' 23:59:59'))";
			if(txtQuery.Text.Trim()!="")
			{
				strQuery=txtQuery.Text.Trim();
				// The column to search comes from the DDLQuery item value. The search text itself
				// is bound through @Query.
				strSql = strSql + " and " + DDLQuery.SelectedItem.Value+ " like @Query";
			}
			// Highest result comes first; rows with the same score are ordered by newest ID.
			strSql=strSql+"  order by a.ResultFen desc,a.ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);

			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConn);
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@StartDate",txtStartDate.Text.Trim()));
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@EndDate",txtEndDate.Text.Trim()));
			// Single quotes are removed and the text is wrapped in % signs for a contains match,
			// so "li'n" becomes "%lin%".
			if(strQuery!="")myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Query","%"+strQuery.Trim().Replace("'","")+"%"));
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"RubricInfo");
			// The full result is bound, and the DataGrid shows only the page given by
			// CurrentPageIndex.
			DataGridInfo.DataSource=myDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();

			//统计页数等信息
			labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			// The record count is the total number of rows found, not just the rows on the current
			// page.
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			myCommand.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load and click handlers are attached before
			// the base class raises events.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBDelAll.Click += new System.EventHandler(this.LBDelAll_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//查询
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new filter can return fewer pages, so the grid goes back to the first page.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		//单位切换，重新加载信息
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		//第一页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();		
		}

		//前一页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{	if(DataGridInfo.CurrentPageIndex>0)
			   {
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();			
			   }
		}
		//后一页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{	
			// PageCount comes from the last bind, so the grid only moves forward while a later
			// page exists.
			if(DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))	 
			 {
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			 }
		}
		//最后一页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to the last page as counted at the last bind.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}
		//翻页
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Handles the DataGrid's own pager links.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();		
		}

		//格式化数据行
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//添加行鼠标事件
			if(e.Item.ItemIndex!=-1)
			{
				// Data rows get a hover colour. On mouse-out, onmouseout restores the colour held
				// in the grid's singleValue or oldValue attribute.
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex % 2==0)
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
				// Header and footer rows have ItemIndex -1. They are used to set the colours that
				// onmouseout reads back.
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			//DataGrid列转换
			if(e.Item.ItemType==System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType==System.Web.UI.WebControls.ListItemType.AlternatingItem)
			{
				// Turns the status codes Y, N, Z and K into coloured labels. Any other value is
				// shown as it is.
				switch(e.Item.Cells[7].Text.Trim())
				{
						case "Y":
							e.Item.Cells[7].Text="<font color=green>通过</font>";
							break;
						case "N":
							e.Item.Cells[7].Text="<font color=red>未通过</font>";
							break;
						case "Z":
                            e.Item.Cells[7].Text = "<font color=red>未知</font>";
							break;
                        case "K":
							e.Item.Cells[7].Text="<font color=red>考试中</font>";
							break;

				}
			}
		}

		//选中全部
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// Whether to select or clear depends on the button's current text, in either character
			// form.
			if(LBSelect.Text=="选中所有"||LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					System.Web.UI.WebControls.CheckBox myCheck =(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Disabled checkboxes are skipped when selecting, but they are still cleared
					// in the other branch.
					if(myCheck.Enabled)myCheck.Checked=true;
				}
				// When the style cookie is "Y", the new label is converted with ConvertGBBig.
				if(myUserStyle.Value=="Y")LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					System.Web.UI.WebControls.CheckBox myCheck =(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					myCheck.Checked=false;
				}
				if(myUserStyle.Value=="Y")LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else LBSelect.Text="选中所有";
			}
		}

		//删除所有选中记录
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int k=0;
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCommand=null;
			// Items holds only the rows on the current page, so only checked rows on that page are
			// deleted, one command at a time on the same open connection.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				System.Web.UI.WebControls.CheckBox myCheck =(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(myCheck.Checked)
				{
					k=k+1;
					myCommand=new SqlCommand("delete  from ZiGradeInfo where ID=@ID",myConn);
					// The record ID is taken from the text of cell 10.
					myCommand.Parameters.Add(new SqlParameter("@ID",DataGridInfo.Items[i].Cells[10].Text.Trim()));
					myCommand.ExecuteNonQuery();
				}
			}
			myConn.Close();
			myConn.Dispose();
			// If every row on the page was deleted, that page may no longer exist. For example,
			// removing all rows of page 3 out of 3 leaves 2 pages, so the grid returns to page 0.
			if(DataGridInfo.Items.Count==k)DataGridInfo.CurrentPageIndex=0;
			LBSelect.Text="选中所有";
			LoadInfo();		
		}

		//清除所有成绩记录
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			// Empties the whole grade table whatever the filters are. The confirm dialog was
			// attached in Page_Load.
			objFun.ExecuteSql("truncate table ZiGradeInfo");
			LBSelect.Text="选中所有";
			LoadInfo();		
		}

		//导出excel
		private void ImgExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			//获取输出文件路径
			string strExpFile=Server.MapPath("../")+"\\PublicFile\\ExpZiGrade.csv";
			//获取文件保存内容
			string strRecord="";
			// The old file is deleted first, so append mode starts from an empty file. GB2312
			// keeps the Chinese headings readable.
			if(File.Exists(strExpFile))File.Delete(strExpFile);
			StreamWriter objWriter=new StreamWriter(strExpFile,true,System.Text.Encoding.GetEncoding("GB2312"));
			//写入标题行
			objWriter.WriteLine("准考证号,考生姓名,岗位信息,年龄信息,打字数量,考试总分,正确率,是否通过,考试时间");
			//查询条件
			string strQuery="";



			// Uses the same filter as LoadInfo, but IsPass codes other than Y and N become NULL,
			// which is written as an empty field.
			strSql="select a.RightNum,a.ID,a.UserCode,a.UserName,a.Worker,AgeInfo,ROUND(a.FenValue,2) as FenValue,ROUND(Convert(Float,a.ResultFen),2) as ResultFen,IsPass=case a.IsPass when 'Y' then '通过' when 'N' then '未通过' end,a.ExamDate from ZiGradeInfo a,UserInfo c where c.UserCode=a.UserCode and a.ID<>0";
			if(!CBShow.Checked)strSql=strSql+" and a.ExamType='A'";
			if(DDLDept.SelectedItem.Value!="0")strSql=strSql+" and c.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			strSql=strSql+" and (a.ExamDate>=Convert(dateTime,@StartDate+' 00:00:00') and a.ExamDate<=Convert(dateTime,@EndDate+' 23:59:59'))";
			if(txtQuery.Text.Trim()!="")
			{
				strQuery=txtQuery.Text.Trim();
				strSql = strSql + " and " + DDLQuery.SelectedItem.Value+ " like @Query";
			}
			strSql=strSql+"  order by a.ResultFen desc,a.ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(strSql,myConn);
			myCommand.Parameters.Add(new SqlParameter("@StartDate",txtStartDate.Text.Trim()));
			myCommand.Parameters.Add(new SqlParameter("@EndDate",txtEndDate.Text.Trim()));
			if(strQuery!="")myCommand.Parameters.Add(new SqlParameter("@Query","%"+strQuery.Trim().Replace("'","")+"%"));
			// CloseConnection makes closing the reader also close the connection.
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				// Fields are joined with plain commas in the same order as the heading row, and
				// each line ends with an extra comma.
				strRecord=strRecord+myReader["UserCode"].ToString().Trim()+",";
				strRecord=strRecord+myReader["UserName"].ToString().Trim()+",";
				strRecord=strRecord+myReader["Worker"].ToString().Trim()+",";
				strRecord=strRecord+myReader["AgeInfo"].ToString().Trim()+",";
				strRecord=strRecord+myReader["FenValue"].ToString().Trim()+",";
				strRecord=strRecord+myReader["ResultFen"].ToString().Trim()+",";
				strRecord=strRecord+myReader["RightNum"].ToString().Trim()+",";
				strRecord=strRecord+myReader["IsPass"].ToString().Trim()+",";
				strRecord=strRecord+myReader["ExamDate"].ToString().Trim()+",";
				objWriter.WriteLine(strRecord);
				strRecord="";
			}
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			objWriter.Flush();
			objWriter.Close();
			// After the page loads in the browser, it runs the client function ShowExpInfo,
			// registered under a fixed key.
			this.Page.RegisterClientScriptBlock("ExpUserInfo", "<script>ShowExpInfo()</script>");
		}
	}
}
