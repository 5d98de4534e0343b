/*
 * Lists, for each active user and each LoreName of the subjects, how much of that point's question
 * set the user has answered and what share was right. Page_Load checks the login cookie and reads
 * the user's ManagExam power on every request. On first load it fills the department, subject and
 * LoreName lists, then binds the grid through LoadInfo. Each filter change and paging control sets
 * DataGridInfo.CurrentPageIndex and calls LoadInfo again, which rebuilds the query from the
 * current list selections. DataGridInfo_ItemDataBound fills two percentage labels per row from a
 * question count and GetWriteSum.
 */
using System;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

namespace RalvoRa.OnlineExam
{
	///<summary>
	///StudyList 的摘要说明。
	///</summary>
	public class StudyList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image ImageOnlistExam;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.DropDownList DDLLoreName;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
	
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private System.Web.HttpCookie myUserLevel=null;
		private System.Web.HttpCookie myUserDeptName=null;
		private PublicFun objFun=new PublicFun();
		private string strPower="N";

//页面初始化加载
		private void Page_Load(object sender, System.EventArgs e)
		{		  
			//验证用户是否登录
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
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
			myUserDeptName=new System.Web.HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];

			// Without a user code the top window goes to Index.htm and Response.End stops the
			// page, so no list or grid is loaded.
			if (myUserCode==null || myUserCode.Value=="")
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
                myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
                myUserDeptName.Value = Server.UrlDecode(myUserDeptName.Value);
				//用户权限检测
				strPower=objFun.GetValues("select ManagExam from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagExam");
			
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", only an alert is written and the lists
					// and grid stay unfilled.
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800001234手机号进行授权！')</script>");
					else
					{
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" users get an extra item with value "0" at the end of the list,
						// which LoadInfo treats as no department filter. Other users have their
						// own department selected; this requires their DeptID to be among the
						// items LoadDeptInfo added, since FindByValue returns null otherwise.
						if (myUserLevel.Value=="C")
						{
							System.Web.UI.WebControls.ListItem myItem=new System.Web.UI.WebControls.ListItem("--所有单位--","0");
							DDLDept.Items.Add(myItem);
						}
						else
						{
							// Clearing the selection first keeps just one item selected; a
							// DropDownList with several selected items throws when rendered.
							DDLDept.SelectedIndex=-1;
							DDLDept.Items.FindByValue(myDeptID.Value).Selected=true;
						}
						// Order matters: LoadLoreName reads the subject that LoadSubject leaves
						// selected, and LoadInfo reads the selections of all three lists.
						LoadSubject();
						LoadLoreName();
						LoadInfo();
					}
				}
			}
		}

	    private void LoadSubject()
		{
			// Subjects are bound highest ID first; with no explicit selection, the first bound
			// item is the selected one.
			string strSql="select ID,SubjectName from SubjectInfo  order by ID desc";
            string myConnectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(myConnectionString);
            System.Data.SqlClient.SqlDataAdapter myDataAdapter = new System.Data.SqlClient.SqlDataAdapter(strSql, myConnection);

            System.Data.DataSet myDataSet = new System.Data.DataSet();
            myDataAdapter.Fill(myDataSet, "SubjectList");

			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=myDataSet.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}

		private void LoadLoreName()
		{
			// With no subject selected, the LoreName list is left as it was.
			if (DDLSubject.SelectedIndex!=-1)
			{
				string strSql="select ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@ParmValue";
                string myConnectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

				System.Data.SqlClient.SqlConnection myConnection=new System.Data.SqlClient.SqlConnection(myConnectionString);
				System.Data.SqlClient.SqlDataAdapter myDataAdapter=new System.Data.SqlClient.SqlDataAdapter(strSql,myConnection);
				// A LoreName row belongs to a subject through ParmValue holding the subject's ID;
				// the name serves as both text and value.
				myDataAdapter.SelectCommand.Parameters.AddWithValue("@ParmValue", DDLSubject.SelectedItem.Value);

				System.Data.DataSet  myDataSet=new System.Data.DataSet();
				myDataAdapter.Fill(myDataSet,"LoreName");

				DDLLoreName.DataTextField="ParmName";
				DDLLoreName.DataValueField="ParmName";
				DDLLoreName.DataSource=myDataSet.Tables["LoreName"].DefaultView;
				DDLLoreName.DataBind();
			
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				myConnection.Dispose();

				// The "all" item with value "0" is appended after binding, so it sits last and the
				// first real LoreName stays selected by default.
				System.Web.UI.WebControls.ListItem myItem=new System.Web.UI.WebControls.ListItem("--所有知识点--","0");
				DDLLoreName.Items.Add(myItem);
			}
		}


		private void LoadInfo()
		{
			// No condition relates users to subjects, so each active user is paired with every
			// LoreName row of every subject; the filters below narrow that product.
			string strSql="select a.ID,c.UserCode,c.UserName,a.SubjectName,b.ParmName from SubjectInfo a,SysParmInfo b,UserInfo c,DeptInfo d "
						+ "where c.DeptID=d.ID and c.Flag='A' and  b.ParmMemo='LoreInfo' and b.ParmValue=a.ID ";

			// Unless ManagExam is "Y", only a subject with ID 0 can match, so such users normally
			// see an empty grid.
			if (strPower!="Y")
				strSql=strSql + " and a.ID=0";

			// Value "0" means all departments; otherwise the department condition comes from
			// GetManagDeptID and is inserted as SQL text.
			if (DDLDept.SelectedItem.Value!="0")
				strSql=strSql + " and c.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ")";

			if (DDLSubject.SelectedItem.Value!="0")
				strSql=strSql + " and a.ID=@SubjectID";

			if (DDLLoreName.SelectedItem.Value!="0")
				strSql=strSql + " and b.ParmName=@LoreName";

			// The chosen column name goes into the SQL text rather than a parameter, so the search
			// runs only when IsColumnName accepts it; otherwise the search box is ignored without
			// notice. The search text is matched as a substring through @QueryText.
			bool blnQuery=txtQuery.Text.Trim()!="" && IsColumnName(DDLQuery.SelectedItem.Value);
			if (blnQuery)
				strSql=strSql + " and " + DDLQuery.SelectedItem.Value + " like '%' + @QueryText + '%'";

			strSql=strSql + " order by d.UPID,d.ID,c.UserCode,c.UserName ";

            string myConnectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(myConnectionString);
            System.Data.SqlClient.SqlDataAdapter myDataAdapter = new System.Data.SqlClient.SqlDataAdapter(strSql, myConnection);

			// These checks must mirror the ones that appended the placeholders, so each @ name in
			// the query gets exactly one value.
			if (DDLSubject.SelectedItem.Value!="0")
				myDataAdapter.SelectCommand.Parameters.AddWithValue("@SubjectID", DDLSubject.SelectedItem.Value);

			if (DDLLoreName.SelectedItem.Value!="0")
				myDataAdapter.SelectCommand.Parameters.AddWithValue("@LoreName", DDLLoreName.SelectedItem.Value);

			if (blnQuery)
				myDataAdapter.SelectCommand.Parameters.AddWithValue("@QueryText", txtQuery.Text.Trim());

            System.Data.DataSet myDataSet = new System.Data.DataSet();
            myDataAdapter.Fill(myDataSet, "StudyUser");

			DataGridInfo.DataSource=myDataSet.Tables["StudyUser"].DefaultView;
			DataGridInfo.DataBind();
			
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();

			//显示当前页/共几页
			labNowPage.Text="当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex + 1) + "</B></font>页";
			// The record count covers all pages, while PageCount comes from the grid's own paging
			// of the bound view; the page number is shown 1-based.
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>" + myDataSet.Tables["StudyUser"].Rows.Count.ToString() + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + DataGridInfo.PageCount.ToString() + "</b></font>&nbsp;页&nbsp;&nbsp;";
		}

		private static bool IsColumnName(string strName)
		{
			// Accepts a plain identifier or one dotted pair: "UserCode" and "c.UserName" pass,
			// while "c.UserName;--", "a.b.c" and an empty string fail.
			return strName!=null && Regex.IsMatch(strName, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");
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
		
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent()
		{    
			this.DDLSubject.SelectedIndexChanged+=new EventHandler(this.DDLSubject_SelectedIndexChanged);

			this.DDLLoreName.SelectedIndexChanged+=new EventHandler(this.DDLLoreName_SelectedIndexChanged);

			this.ImgButQuery.Click+=new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);

			this.DDLDept.SelectedIndexChanged+=new EventHandler(this.DDLDept_SelectedIndexChanged);

			this.DataGridInfo.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);

			this.LBFirstPage.Click+=new EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click+=new EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click+=new EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click+=new EventHandler(this.LBLastPage_Click);
			this.Load+=new EventHandler(this.Page_Load);
		}
		#endregion

		private void DDLLoreName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A filter change returns to the first page before rebinding, because the new result
			// may have fewer pages than the current index, and DataGrid rejects an index past its
			// last page.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();		
		}

		/// <summary>
		/// The LoreName list is reloaded first, so LoadInfo filters by a LoreName of the new
		/// subject rather than one left from the old subject.
		/// </summary>
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadLoreName();
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();		
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();	
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Previous and Next move only within 0 to PageCount - 1 as counted at the last bind; at
		/// either end nothing is rebound.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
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

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();		
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header, footer and pager. On the header, the grid gets the
			// oldValue and singleValue attributes that each row's onmouseout script reads to
			// restore its colour. Both are white, so even and odd rows look alike.
			if (e.Item.ItemIndex !=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex % 2 ==0)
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

			// Only data rows get the figures. The user code is read from cell 0, the LoreName from
			// cell 3 and the subject ID from cell 6, and the labels labCompStatus and
			// labTrueStatus are expected in cells 4 and 5.
			if (((e.Item.ItemType==ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)))
			{
				Label myCompStatus=(Label)e.Item.Cells[4].FindControl("labCompStatus");
				Label myTrueStatus=(Label)e.Item.Cells[5].FindControl("labTrueStatus");
				double mySum=0;
				double mayRubricCount,myTrueNumber,myFalseNumber;
				// Counts the subject's questions for this LoreName that have flag 'B' and type A,
				// B or C; this is the denominator of the completion rate.
				mayRubricCount=Convert.ToDouble(objFun.GetValues("select count(*) as CountInfo from RubricInfo where flag='B' and SubjectID=" + e.Item.Cells[6].Text + " and (RubricType='A' or RubricType='B' or RubricType='C') and LoreName='"+ e.Item.Cells[3].Text.Trim().Replace("'","''") +"'","CountInfo"));
				
				myTrueNumber=0;
				myFalseNumber=0;
				string[] mStar=GetWriteSum(e.Item.Cells[0].Text.Trim(),e.Item.Cells[6].Text.Trim(),e.Item.Cells[3].Text.Trim()).Split(',');
				myTrueNumber=Convert.ToDouble(mStar[0]);
				myFalseNumber=Convert.ToDouble(mStar[1]);
				// Completion is answered over available: 20 questions with 6 right and 2 wrong
				// give (6 + 2) / 20 * 100 = 40.00%; with no questions it shows 0.00%.
				if (mayRubricCount!=0)
					mySum=(myTrueNumber + myFalseNumber)/mayRubricCount*100;
				else
					mySum=0;
				myCompStatus.Text=mySum.ToString("0.00") + "%";

				// Correctness is right over answered, so the same 6 and 2 give 75.00%. With no
				// wrong answers it is 100 if any are right and 0 if none were answered, so no
				// division by zero occurs.
				if (myFalseNumber!=0)
					mySum=myTrueNumber/(myTrueNumber + myFalseNumber)*100;
				else if (myTrueNumber!=0)
					mySum=100;
				else
					mySum=0;
				myTrueStatus.Text=mySum.ToString("0.00") + "%";			
			}
		}

		/// <summary>
		/// Returns "right,wrong" counts for one user, subject and LoreName from the first matching
		/// StudyHistory row, or "0,0" when there is none.
		/// </summary>
		private string GetWriteSum(string strUserCode,string strSubjectID,string strLoreName)
		{
			string strValue="0,0";
			int i=0,j=0;
			string strSql="";

            string myConnectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(myConnectionString);
            myConnection.Open();
            strSql = "select RubricCountYS,RubricCountYD,RubricCountYB,RubricCountNS,RubricCountNB,RubricCountND from StudyHistory where UserCode=@UserCode and SubjectID=@SubjectID and LoreName=@LoreName";

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(strSql, myConnection);
            myCommand.Parameters.AddWithValue("@UserCode", strUserCode);
            myCommand.Parameters.AddWithValue("@SubjectID", strSubjectID);
            myCommand.Parameters.AddWithValue("@LoreName", strLoreName);
            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

			if (myReader.Read())
			{
				// Each count is the number of commas in three joined columns: "12,15," joined with
				// "" and "30," holds three commas, so i is 3. Null columns become empty strings
				// and add nothing.
				strSql=myReader["RubricCountYS"].ToString() + myReader["RubricCountYD"].ToString() + myReader["RubricCountYB"].ToString();
				i=strSql.Split(',').Length-1;
				strSql=myReader["RubricCountNS"].ToString() + myReader["RubricCountND"].ToString() + myReader["RubricCountNB"].ToString();
				j=strSql.Split(',').Length-1;

				strValue = i.ToString() + "," + j.ToString();
			}
			else
				strValue="0,0";

			// Closing the reader also closes the connection, because of
			// CommandBehavior.CloseConnection.
			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();

			return strValue;
		}
	}
}
