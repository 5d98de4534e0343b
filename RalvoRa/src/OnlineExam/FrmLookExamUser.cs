/*
 * Lists the candidates of one exam paper for a user with exam-management power, and lets that user
 * filter, page, export and act on them in bulk. Page_Load reads the login cookies, sends the
 * browser to Index.htm when the user code is missing, and loads the ManagExam power and the
 * PaperID on every request. Only the first request fills the department, status and subject lists
 * and binds the grid. Every later postback handler sets DataGridInfo.CurrentPageIndex and calls
 * LoadInfo again, because nothing else rebinds the grid. The retake, delete and stop actions read
 * the checked rows' cells by fixed index, so the grid columns must stay in step with the query
 * LoadInfo runs.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnlineExam
{
	public class FrmLookExamUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image Image1;
		
		/// <summary>
		/// Login cookies, refilled on every request by Page_Load and URL-decoded there. Their Value
		/// is then read by LoadInfo, the export and the bulk actions.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private System.Web.HttpCookie myUserLevel=null;
		private System.Web.HttpCookie myUserDeptName=null;
        
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Starts as "N" and is replaced by UserPower.ManagExam on every request. Any value other
		/// than "Y" makes LoadInfo and the export show an alert and return no rows.
		/// </summary>
		string strPower="N";
		/// <summary>
		/// Read from the request on postbacks as well, because fields do not survive between
		/// requests. Every grid query and export is limited to this paper.
		/// </summary>
		private int intPaperID=0;
		/// <summary>
		/// Used only on the first request, to preselect DDLStatus from the Flag value. After that
		/// the dropdown keeps its own selection.
		/// </summary>
		private string strFlag="A";
        protected System.Web.UI.WebControls.Image ImageOnlistExam;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButExp;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;

		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelectPage;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.LinkButton LBSet;
		protected System.Web.UI.WebControls.LinkButton labPrint;
		protected System.Web.UI.WebControls.LinkButton LBStop;

		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLStatus;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Each field is first given a new cookie and then replaced by the request cookie, so
            // it ends up null when the browser did not send that cookie.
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

			// Only the user-code cookie is checked. When it is absent or empty, a script moves the
			// top window to Index.htm and Response.End stops the request, so none of the code
			// below runs.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Values are decoded in place, so later comparisons such as == "Y" or == "C" see
				// the decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);

				// Single quotes in the user code are doubled so that the code stays one SQL string
				// literal.
				strPower=objFun.GetValues("select ManagExam from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") +"'","ManagExam");
				// The request must carry an integer PaperID for the page to load.
				intPaperID=Convert.ToInt32(Request["PaperID"].ToString());
				if (!IsPostBack)
				{
					strFlag=Request["Flag"].ToString().Trim();
					// Flag must equal one of DDLStatus's item values; otherwise FindByValue
					// returns null and setting Selected throws.
					DDLStatus.Items.FindByValue(strFlag.Trim()).Selected=true;
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Level "C" users get an extra "all units" item with value 0, which LoadInfo
					// and the export treat as "no department filter".
					if (myUserLevel.Value=="C")
					{
						ListItem li1=new ListItem();
						li1.Text="--所有单位--";
						li1.Value="0";
						DDLDept.Items.Add(li1);
						DDLDept.Items.FindByText("--所有单位--").Selected=true;
					}

					// When the style cookie is "Y", every confirm text, caption and header is
					// passed through objFun.ConvertGBBig; otherwise the literal text is used. Each
					// confirm returns false on Cancel, which stops the postback.
					if (myUserStyle.Value=="Y")  
					{
						labPrint.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要打印相关准考证信息吗") + "？')==false) return false;}");				
						LBSet.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定将所有选中的考生设置重考吗") +"？')==false) return false;}");
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("只能删除未参加考试人员,确定删除所有选中信息吗") + "？')==false) return false;}");
						LBStop.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("停考后考生成绩为０分,确定停考所有选中信息吗") + "？')==false) return false;}");

						// Placeholder counts only; LoadInfo at the end of this block replaces both
						// labels.
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						labNowPage.Text=objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><b>1</b></font>" + objFun.ConvertGBBig("页");

						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);

						// Only headers 0 to 6 are relabelled here. The bulk handlers also read
						// cells 1, 6, 7 and 9 of these same grid items, so reordering columns
						// changes what they act on.
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("考生警号");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("考生姓名");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("考试名称");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("考试科目");
						DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("登陆") + "IP";
						DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("当前状态");

						LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
						LBSet.Text=objFun.ConvertGBBig(LBSet.Text);

						for (int iCount=0;iCount<DDLQuery.Items.Count;iCount++)
						{
							DDLQuery.Items[iCount].Text=objFun.ConvertGBBig(DDLQuery.Items[iCount].Text);
						}
				
					}
					else
					{
                        labPrint.Attributes.Add("onclick", "javascript:{if(confirm('确定要打印相关准考证信息吗？')==false) return false;}");
                        LBSet.Attributes.Add("onclick", "javascript:{if(confirm('确定将所有选中考生设置重考吗？')==false) return false;}");
                        LBDel.Attributes.Add("onclick", "javascript:{if(confirm('只能删除未参加考试人员,确定删除所有选中信息吗？')==false) return false;}");
                        LBStop.Attributes.Add("onclick", "javascript:{if(confirm('考试完成后方可设置停考,停考考生成绩为０分,确定停考所有选中信息吗？')==false) return false;}");

					}

					// LoadSubject must run before LoadInfo, because LoadInfo reads
					// DDLSubject.SelectedItem, which is null until the list is filled.
					LoadSubject();
					LoadInfo();
				}
			}
		}

		/// <summary>
		/// Fills the subject list newest ID first, then appends an "all subjects" item with value 0
		/// and selects it, so the first LoadInfo applies no subject filter. SqlDataAdapter.Fill
		/// opens and closes the connection itself.
		/// </summary>
		private void LoadSubject()
		{
			 string strSql="";
			strSql="select ID,SubjectName from SubjectInfo  order by ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			System.Data.SqlClient.SqlDataAdapter dcmd=new System.Data.SqlClient.SqlDataAdapter(strSql,objConn);
			System.Data.DataSet ds=new System.Data.DataSet();
			dcmd.Fill(ds,"SubjectList");
			this.DDLSubject.DataTextField="SubjectName";
			this.DDLSubject.DataValueField="ID";            
			this.DDLSubject.DataSource=ds.Tables["SubjectList"].DefaultView;
			this.DDLSubject.DataBind(); 

			dcmd.Dispose();
			ds.Dispose();
			objConn.Dispose();

			ListItem li1=new ListItem();
			li1.Text="--所有科目--";
			li1.Value="0";
			DDLSubject.Items.Add(li1);
			DDLSubject.Items.FindByValue("0").Selected=true;

		}

		/// <summary>
		/// Builds one SELECT from the filter controls and the page fields, binds it to DataGridInfo
		/// and refreshes the count labels. The CASE turns the one-letter Flag into a text label (A
		/// not taken, B in exam, C finished, D objective part graded, E graded, G abnormal, Z
		/// stopped for cheating) and keeps the raw letter as ExamStatus for sorting. A letter
		/// outside that list gives a NULL label.
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			strSql="select c.PaperStartTime,c.PaperEndTime,a.LastDate,c.ExamTime,a.ExamType,a.StartTime,a.LoginIP,b.UserName,a.UserCode,a.PaperID,a.ExamName,a.Subject,a.Flag as ExamStatus,Flag=case a.Flag when 'A' then '未参加考试' when 'B' then '正在考试'  when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '异常操作' when 'Z' then '作弊中止' end from ExamUser a,UserInfo b,PaperInfo c  where a.PaperID=c.ID and a.UserCode=b.UserCode ";
			
			// An empty IsLoopExam setting counts as "N". With "Y" only ExamType A rows are listed;
			// otherwise types A and B are.
			string strLoop=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLoopExam'","ParmValue").Trim();
			if (strLoop=="")
			{
				strLoop="N";
			}
			if (strLoop=="Y")
			{
				strSql += " and ExamType='A'";
			}
			else
			{
				strSql += " and (ExamType='A' or ExamType='B')";
			}

			
			// Value "0" means all departments. Any other value limits rows to departments matched
			// by the condition that objFun.GetManagDeptID returns.
			if (DDLDept.SelectedItem.Value!="0")
			{
				strSql=strSql + " and b.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}
			
			// Status "C" matches every finished flag (C, D or E), and "D" applies no flag filter
			// at all. Any other value is used as the flag itself; for example, "B" with paper 12
			// adds "a.Flag='B' and a.PaperID=12".
			if (DDLStatus.SelectedItem.Value.Trim()=="C")
			{
				strSql+=" and (a.Flag='C' or a.Flag='D' or  a.Flag='E') and a.PaperID=" + intPaperID ;
			}
			else if (DDLStatus.SelectedItem.Value.Trim()=="D")
			{
				strSql+=" and a.PaperID=" + intPaperID ;
			}
			else
			{
				strSql+=" and a.Flag='" + DDLStatus.SelectedItem.Value.Trim() + "' and a.PaperID=" + intPaperID ;
			}

			// Subject holds several names separated by '、'. Wrapping both sides in the separator
			// makes only whole entries match: "Law、Safety" becomes "、Law、Safety、", which
			// '%、Safety、%' matches but a subject named "Safe" does not.
			if (DDLSubject.SelectedItem.Value!="0")
			{
				strSql = strSql + " and ('、'+Subject+'、') like '%、" + this.DDLSubject.SelectedItem.Text +"、%'";
			}

			if (txtQuery.Text.Trim()!="")
			{
				// The DDLQuery item value is placed into the SQL as a column name, and single
				// quotes are removed from the search text.
				strSql=strSql + " and " + DDLQuery.SelectedItem.Value + " like '%" + this.txtQuery.Text.Trim().Replace("'","")+"%'";
			}
			// Besides the alert, this adds a.PaperID=0. Combined with the earlier a.PaperID
			// condition, it leaves no rows unless intPaperID is itself 0.
			if (strPower!="Y")      //无权限
			{

				if (myUserStyle.Value=="Y")  
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("在线监考管理权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('在线监考管理权限未开放！')</script>");
				}
				strSql+=" and a.PaperID=0";
			}
			// Within a paper, rows are sorted by the raw flag letter in descending order, so a Z
			// row comes before an A row.
			strSql+=" order by a.PaperID desc,ExamStatus desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			System.Data.SqlClient.SqlDataAdapter dcmd=new System.Data.SqlClient.SqlDataAdapter(strSql,objConn);
			System.Data.DataSet ds=new System.Data.DataSet();
			dcmd.Fill(ds,"ExamUser");

			// CurrentPageIndex must already be set by the caller, because DataBind pages the view
			// using that value.
			DataGridInfo.DataSource=ds.Tables["ExamUser"].DefaultView;
			DataGridInfo.DataBind();

			dcmd.Dispose();
			ds.Dispose();
			objConn.Dispose();


			
			// The labels show the total row count, the page count and a 1-based current page. For
			// example, with a page size of 20, 45 rows give PageCount 3, and CurrentPageIndex 0
			// shows as page 1.
			if (myUserStyle.Value=="Y")  
			{

				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["ExamUser"].Rows.Count+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["ExamUser"].Rows.Count+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;页&nbsp;&nbsp;";

			}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DDLStatus.SelectedIndexChanged += new System.EventHandler(this.DDLStatus_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgButExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButExp_Click);
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelectPage.Click += new System.EventHandler(this.LBSelectPage_Click);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBSet.Click += new System.EventHandler(this.LBSet_Click);
			this.labPrint.Click += new System.EventHandler(this.labPrint_Click);
			this.LBStop.Click += new System.EventHandler(this.LBStop_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// The query, subject, department and status handlers all return to page 0, so a smaller
		/// result cannot leave the index past its last page. Page_Load does not bind on postbacks,
		/// so each handler calls LoadInfo itself.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Sends retake orders for the checked rows on the current page, one batch per row, all on
		/// one open connection. Each batch runs on its own, so if one throws, the rows already
		/// executed stay changed.
		/// </summary>
		private void LBSet_Click(object sender, System.EventArgs e)
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			objConn.Open();
			System.Data.SqlClient.SqlCommand cmd=null;
			string strSql="";
			string strInfoURL="",strInfoTitle="";
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox objBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if (objBox.Checked)
				{
					string strStatus=DataGridInfo.Items[i].Cells[6].Text.Trim(); 
					
					// Cell 6 is compared with three exact labels: in exam, abnormal, and not
					// taken. Rows with any other status text get the full reset, which clears
					// times, score and IP and deletes CheckPaper. Rows in those three states only
					// have Flag set back to A.
					if (DataGridInfo.Items[i].Cells[6].Text.Trim()!="正在考试" && DataGridInfo.Items[i].Cells[6].Text.Trim()!="异常操作" && DataGridInfo.Items[i].Cells[6].Text.Trim()!="未参加考试")
					{
						strSql="update ExamUser set Flag='A',IsSave=0,StartTime='',EndTime='',GetCountFen=0,LoginIP='' where UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim() + ";delete from CheckPaper where  UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim();
					}
					else
					{
						strSql="update ExamUser set Flag='A' where UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim();
					}
                    	// Cell 9 is read as the exam type and picks the tip's page and title for
                    	// types A, B and C. For any other value the strings keep the previous
                    	// checked row's values, or stay empty for the first one.
                    	switch (DataGridInfo.Items[i].Cells[9].Text.Trim())
					{
                            case "A":
                            strInfoURL="LineStudyExam/ExamInfoList.aspx";
 							strInfoTitle="您有最新的考试信息！";
							break;
                            case "B":
                                strInfoURL = "LineStudyExam/TaskInfoList.aspx";
                                strInfoTitle = "您有最新的练习信息！";
                                break;
                            case "C":
                                strInfoURL = "LineStudyExam/TaskInfoList.aspx";
                                strInfoTitle = "您有最新的模拟考试信息！";
                                break;
					}
				
					// The tip is addressed to the candidate through GetNumber. SendNumber and
					// EditUser come from the current user's cookies as parameters, and the log
					// line records which candidate was reset.
					strSql+=";Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values('" + strInfoTitle + "','','" + strInfoURL + "','B','" + System.DateTime.Now.ToString() + "','A','" + DataGridInfo.Items[i].Cells[1].Text.Trim() +"',@SendNumber,'PaperInfo'," + DataGridInfo.Items[i].Cells[7].Text.Trim() + ")"; 
					strSql+=";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('设置[" + DataGridInfo.Items[i].Cells[1].Text.Trim() + "]考生重考！',@EditUser,'" + System.DateTime.Now.ToString()+"')";
					cmd=new System.Data.SqlClient.SqlCommand(strSql,objConn);
					cmd.Parameters.AddWithValue("@SendNumber",myUserCode.Value);
					cmd.Parameters.AddWithValue("@EditUser",myUserName.Value);
					cmd.ExecuteNonQuery();
				}
			}
			if (cmd!=null) cmd.Dispose();
			objConn.Close();
			objConn.Dispose();
			// Rebinding recreates the rows with unchecked boxes, so the select-page caption is put
			// back to its plain "select this page" text.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
			LBSelectPage.Text="选中当页";
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Only moves back from pages after the first; on page 0 nothing is rebound.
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
			// PageCount comes from the previous binding, so this stops on the last page that the
			// grid last knew about.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to the last page as counted by the previous binding.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}

		/// <summary>
		/// Handles the grid's own pager; the new index is applied before the rebind.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// Adds hover colouring and shortened text to the rows, and rewrites the status label of
		/// in-exam and not-taken rows from their times.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1. For them the branch below stores the two
			// colours on the grid itself, and each row's onmouseout reads them back. Both values
			// are white, so even and odd rows return to the same colour.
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

			// Only data rows have the label and cells read below.
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				Label objLabExam=(Label)e.Item.Cells[3].FindControl("labExamName");
				if (objLabExam.Text.Length>10)
				{
					// Exam names longer than 10 characters show their first 10 and an ellipsis,
					// with the full name, HTML-encoded, as the hover title. A 12-character name
					// shows 10 characters plus "…".
					objLabExam.Text="<a title='" + Server.HtmlEncode(objLabExam.Text) + "'>" + Server.HtmlEncode(objLabExam.Text.Substring(0,10)) + "…</a>";
				}
				else
					objLabExam.Text=Server.HtmlEncode(objLabExam.Text);
				// Subjects are cut to 8 characters in the same way. The "&nbsp;" that an empty
				// cell holds is left alone, so it is not encoded into visible text.
				if (e.Item.Cells[4].Text.Length>8)
				{
					e.Item.Cells[4].Text="<a title='" + Server.HtmlEncode(e.Item.Cells[4].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[4].Text.Substring(0,8)) + "…</a>";
				}
				else if (e.Item.Cells[4].Text!="&nbsp;")
					e.Item.Cells[4].Text=Server.HtmlEncode(e.Item.Cells[4].Text);

				// Cell 11 is read as the last date, cell 8 as the start time and cell 10 as the
				// allowed minutes. A last date on another day marks the candidate as having left
				// abnormally. On the same day, or with no last date, elapsed minutes are compared
				// with the allowance.
				if (e.Item.Cells[6].Text.Trim().IndexOf("正在考试")>-1)   //判断当前状态是正在考试中是否为异常
				{
					string strLastDate=e.Item.Cells[11].Text.Trim().Replace("&nbsp;","");
					if (strLastDate.Trim()!="")
					{
						if(Convert.ToDateTime(strLastDate.Trim()).ToShortDateString()!= System.DateTime.Now.ToShortDateString())
						{
							e.Item.Cells[6].Text="异常退出考场";
						}
						else
						{
							// The start time is parsed as a time of day on today's date, and "now"
							// is cut to the minute by ToShortTimeString. For example, a start at
							// 09:00 with 90 minutes allowed, checked at 10:31, gives 91 > 90, so
							// the row shows "left abnormally".
							System.DateTime dt1=Convert.ToDateTime(e.Item.Cells[8].Text.Trim());
							System.DateTime dt2=Convert.ToDateTime(System.DateTime.Now.ToShortTimeString());
							System.TimeSpan tsSpan=dt2-dt1;
							if(tsSpan.TotalMinutes>Convert.ToInt32(e.Item.Cells[10].Text))
							{
								e.Item.Cells[6].Text="异常退出考场";
							}
						}
					}
					else
					{
						System.DateTime dt1=Convert.ToDateTime(e.Item.Cells[8].Text.Trim());
						System.DateTime dt2=Convert.ToDateTime(System.DateTime.Now.ToShortTimeString());
						System.TimeSpan tsSpan=dt2-dt1;
						if(tsSpan.TotalMinutes>Convert.ToInt32(e.Item.Cells[10].Text))
						{
							e.Item.Cells[6].Text="异常退出考场";
						}

					}
				}

				// Cells 12 and 13 are read as the paper's open and close times. Before opening,
				// the label gets "not yet"; after closing, it gets "expired". The second test runs
				// independently and overwrites the first when both hold.
				if (e.Item.Cells[6].Text.Trim()=="未参加考试")  //未到时间无法参考
				{
					System.DateTime dt1=Convert.ToDateTime(e.Item.Cells[12].Text);
					System.DateTime dt2=Convert.ToDateTime(e.Item.Cells[13].Text);
					if (System.DateTime.Now<dt1)
					{
						e.Item.Cells[6].Text="未参加考试(<font color=red>未到</font>)";
					}
					if (System.DateTime.Now>dt2)
					{
						e.Item.Cells[6].Text="未参加考试(<font color=red>过期</font>)";
					}
				}
			}
		}

		/// <summary>
		/// Ignores the checkboxes. It scans every in-exam row of type A or B across all papers and
		/// applies the same timeout rule as DataGridInfo_ItemDataBound, settling each overdue row
		/// through UpdateUserFen.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			objConn.Open();
			System.Data.SqlClient.SqlCommand cmd=new System.Data.SqlClient.SqlCommand("select a.LastDate,b.ExamTime,a.UserCode,a.PaperID,a.StartTime from ExamUser a,PaperInfo b where b.ID=a.PaperID and  (a.ExamType='A' or a.ExamType='B') and a.Flag='B'",objConn);
			System.Data.SqlClient.SqlDataReader objDr=cmd.ExecuteReader(System.Data.CommandBehavior.Default);
			while(objDr.Read())
			{
				string strLastDate=objDr["LastDate"].ToString().Replace("&nbsp;","");
				if (strLastDate.Trim()!="")
				{
					if(Convert.ToDateTime(strLastDate.Trim()).ToShortDateString()!= System.DateTime.Now.ToShortDateString())
					{
						// UpdateUserFen opens its own connection, which is needed because this
						// reader still holds objConn until the loop ends.
						UpdateUserFen(objDr["PaperID"].ToString(),objDr["UserCode"].ToString());
					}
					else
					{
						System.DateTime dt1=Convert.ToDateTime(objDr["StartTime"]);
						System.DateTime dt2=Convert.ToDateTime(System.DateTime.Now.ToShortTimeString());
						System.TimeSpan tsSpan=dt2-dt1;
						if(tsSpan.TotalMinutes>Convert.ToInt32(objDr["ExamTime"]))
						{
							UpdateUserFen(objDr["PaperID"].ToString(),objDr["UserCode"].ToString());
						}
					}
				}
				else
				{
					System.DateTime dt1=Convert.ToDateTime(objDr["StartTime"]);
					System.DateTime dt2=Convert.ToDateTime(System.DateTime.Now.ToShortTimeString());
					System.TimeSpan tsSpan=dt2-dt1;
					if(tsSpan.TotalMinutes>Convert.ToInt32(objDr["ExamTime"]))
					{
						UpdateUserFen(objDr["PaperID"].ToString(),objDr["UserCode"].ToString());
					}
				}
			}
			objDr.Close();
			cmd.Dispose();
			objConn.Close();
			objConn.Dispose();

			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();

			// The success alert is written even when no row was overdue.
			Response.Write("<script>alert('异常退出考场，统一结算成功！')</script>");
		}

		/// <summary>
		/// Finishes one candidate's paper. It sums the scores in CheckPaper, chooses the final flag
		/// and stamps the end time and date. The local strFlag hides the field of the same name.
		/// </summary>
		private void UpdateUserFen(string strPaperID,string strUserCode)
		{
			// The parts are not zero-padded, so 9:05:07 is stored as "9:5:7".
			string strEndTime=System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString()+ ":" + System.DateTime.Now.Second.ToString();
			string strFlag="E";
			double jfen=0;
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			objConn.Open();
			System.Data.SqlClient.SqlCommand cmd=new System.Data.SqlClient.SqlCommand("select RubricSFen,RubricDFen,RubricBFen,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOFen from CheckPaper where UserCode='" + strUserCode + "' and PaperID='" + strPaperID + "'",objConn);
			System.Data.SqlClient.SqlDataReader objDr=cmd.ExecuteReader(System.Data.CommandBehavior.Default);
			if (objDr.Read())
			{
				// Any content in the A, C, T, AN or O score columns, or a true result from
				// objFun.HasZeroFen on RubricFFen, leaves the paper at D. Otherwise it is set to
				// E.
				if (objDr["RubricAFen"].ToString().Trim()!="" || objDr["RubricCFen"].ToString().Trim()!="" || objDr["RubricTFen"].ToString().Trim()!="" || objDr["RubricANFen"].ToString().Trim()!="" || objDr["RubricOFen"].ToString().Trim()!="" )
				{
					strFlag="D";
				}
				else if(objFun.HasZeroFen(objDr["RubricFFen"].ToString().Trim()))
				{
					strFlag="D";
				}
				else
				{
					strFlag="E";
				}

				// Each of the S, D, B and F columns holds scores separated by '|', and empty
				// pieces are skipped. For example, "2|0||3" plus "4" gives 9. Only these four
				// columns count toward GetCountFen.
				if (objDr["RubricSFen"].ToString().Trim()!="")
				{
					string[] str1=objDr["RubricSFen"].ToString().Trim().Split('|');
					for (int i=0;i<str1.Length;i++)
					{
						if (str1[i].Trim()!="")
						{
							jfen=jfen + Convert.ToDouble(str1[i].Trim());
						}
					}
				}
				if (objDr["RubricDFen"].ToString().Trim()!="")
				{
					string[] str1=objDr["RubricDFen"].ToString().Trim().Split('|');
					for (int i=0;i<str1.Length;i++)
					{
						if (str1[i].Trim()!="")
						{
							jfen=jfen + Convert.ToDouble(str1[i].Trim());
						}
					}
				}
				if (objDr["RubricBFen"].ToString().Trim()!="")
				{
					string[] str1=objDr["RubricBFen"].ToString().Trim().Split('|');
					for (int i=0;i<str1.Length;i++)
					{
						if (str1[i].Trim()!="")
						{
							jfen=jfen + Convert.ToDouble(str1[i].Trim());
						}
					}
				}
				if (objDr["RubricFFen"].ToString().Trim()!="")
				{
					string[] str1=objDr["RubricFFen"].ToString().Trim().Split('|');
					for (int i=0;i<str1.Length;i++)
					{
						if (str1[i].Trim()!="")
						{
							jfen=jfen + Convert.ToDouble(str1[i].Trim());
						}
					}
				}
				objFun.ExecuteSql("update ExamUser set GetCountFen=" + jfen + ",Flag='" + strFlag + "',EndTime='" + strEndTime +"',LastDate='" + System.DateTime.Now.ToShortDateString()+"' where UserCode='" + strUserCode + "' and PaperID='" + strPaperID+"'");
			}
			else
			{
				// Without a CheckPaper row, the candidate is closed with score 0 and flag E.
				objFun.ExecuteSql("update ExamUser set GetCountFen=0,Flag='E',EndTime='" + strEndTime +"',LastDate='" + System.DateTime.Now.ToShortDateString()+"' where UserCode='" + strUserCode + "' and PaperID='" + strPaperID+"'");
			}
			objDr.Close();
			cmd.Dispose();
			objConn.Close();
			objConn.Dispose();
		}
		/// <summary>
		/// Deletes the checked candidates who have not taken the exam, together with their paper
		/// data, marking rows and tips for this paper. IndexOf accepts the "(not yet)" and
		/// "(expired)" label forms as well.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			objConn.Open();
			System.Data.SqlClient.SqlCommand cmd=null;
			string strSql="";

			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox objBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if (objBox.Checked)
				{
					if (DataGridInfo.Items[i].Cells[6].Text.Trim().IndexOf("未参加考试")!=-1)
					{
						strSql= "delete from ExamUser where UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim() + ";delete from PaperData where UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim() + ";delete from CheckPaper where UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim() + ";delete from Systip where GetNumber='" + DataGridInfo.Items[i].Cells[1].Text.Trim() +"' and FormTable='PaperInfo' and FormID=" + DataGridInfo.Items[i].Cells[7].Text.Trim();
						// The log line goes through objFun.ExecuteSql, separately from the delete
						// batch, with quotes in the user name doubled.
						objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除[" + DataGridInfo.Items[i].Cells[1].Text.Trim() + "]考生考试记录！','" + myUserName.Value.Replace("'","''") +"','" + System.DateTime.Now.ToString()+"')");
					}
					if (strSql.Trim()!="")
					{
						cmd=new System.Data.SqlClient.SqlCommand(strSql,objConn);
						cmd.ExecuteNonQuery();
					}
				}
			}
			objConn.Close();
			objConn.Dispose();
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
			LBSelectPage.Text="选中当页";
		}

		private void labPrint_Click(object sender, System.EventArgs e)
		{
			// Calls the client-side PrintUser with the department value, the subject text (encoded
			// as a JavaScript string) and the subject ID. The key registers the block only once
			// per response.
			Page.RegisterClientScriptBlock("PrintUserScript","<script>PrintUser('"+DDLDept.SelectedItem.Value + "','" + HttpUtility.JavaScriptStringEncode(DDLSubject.SelectedItem.Text.Trim()) + "','" +  DDLSubject.SelectedItem.Value + "')</script>");
		}

		/// <summary>
		/// Stops the checked candidates. The log line is written for every checked row, but the
		/// update skips flags A and B, so candidates who have not started or are still in the exam
		/// are logged yet keep their flag and score.
		/// </summary>
		private void LBStop_Click(object sender, System.EventArgs e)
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
			objConn.Open();
			System.Data.SqlClient.SqlCommand cmd=null;
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox objBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if (objBox.Checked)
				{
					string strSql="insert into SysLogInfo(LogDisp,EditUser,EditDate) values('设置[" + DataGridInfo.Items[i].Cells[1].Text.Trim() + "]停考！',@EditUser,'" + System.DateTime.Now.ToString()+"');update ExamUser set Flag='Z',GetCountFen=0  where  Flag<>'A' and Flag<>'B' and UserCode='" + DataGridInfo.Items[i].Cells[1].Text.Trim()+"' and PaperID=" + DataGridInfo.Items[i].Cells[7].Text.Trim();
					cmd=new System.Data.SqlClient.SqlCommand(strSql,objConn);
					cmd.Parameters.AddWithValue("@EditUser",myUserName.Value);
					cmd.ExecuteNonQuery();
				}
			}
			if (cmd!=null) cmd.Dispose();
			objConn.Close();
			objConn.Dispose();
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
			LBSelectPage.Text="选中当页";
		}

		private void ImgButExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";

            // The export always overwrites one fixed file under PublicFile in the parent folder,
            // encoded as GB2312. The header row names eight columns.
            string strFile = Server.MapPath("../")+"\\PublicFile\\NoJoinExamUser.csv";
            string strValue = "";

            if (System.IO.File.Exists(strFile)) System.IO.File.Delete(strFile);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFile, true,System.Text.Encoding.GetEncoding("GB2312"));
            sw.WriteLine("准考证号,考生姓名,所属部门,所属工种,考试名称,考试科目,考试状态,考试时间");

			
			// Uses the same filters as LoadInfo, copied here, so a change to one query must be
			// made in the other too. This query also joins DeptInfo for the department and worker
			// columns.
			strSql="select a.LastDate,a.StartTime,b.Worker,d.DeptName,d.UPID,c.ExamTime,a.ExamType,a.StartTime,a.LoginIP,b.UserName,a.UserCode,a.PaperID,a.ExamName,a.Subject,a.Flag as ExamStatus,Flag=case a.Flag when 'A' then '未参加考试' when 'B' then '正在考试'  when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '异常操作' when 'Z' then '作弊中止' end from ExamUser a,UserInfo b,PaperInfo c,DeptInfo d  where b.DeptID=d.ID and a.PaperID=c.ID and a.UserCode=b.UserCode ";

            

            string strLoop=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLoopExam'","ParmValue").Trim();
			if (strLoop=="")
			{
				strLoop="N";
			}
			if (strLoop=="Y")
			{
				strSql += " and ExamType='A'";
			}
			else
			{
				strSql += " and (ExamType='A' or ExamType='B')";
			}

			
			if (DDLDept.SelectedItem.Value!="0")
			{
				strSql=strSql + " and b.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			}
			
			if (DDLStatus.SelectedItem.Value.Trim()=="C")
			{
				strSql+=" and (a.Flag='C' or a.Flag='D' or  a.Flag='E') and a.PaperID=" + intPaperID ;
			}
			else if (DDLStatus.SelectedItem.Value.Trim()=="D")
			{
				strSql+=" and a.PaperID=" + intPaperID ;
			}
			else
			{
				strSql+=" and a.Flag='" + DDLStatus.SelectedItem.Value.Trim() + "' and a.PaperID=" + intPaperID ;
			}

			if (DDLSubject.SelectedItem.Value!="0")
			{
				strSql = strSql + " and ('、'+Subject+'、') like '%、" + this.DDLSubject.SelectedItem.Text +"、%'";
			}

			if (txtQuery.Text.Trim()!="")
			{
				strSql=strSql + " and " + DDLQuery.SelectedItem.Value + " like '%" + this.txtQuery.Text.Trim().Replace("'","")+"%'";
			}
			if (strPower!="Y")      //无权限
			{

				if (myUserStyle.Value=="Y")  
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("在线监考管理权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('在线监考管理权限未开放！')</script>");
				}
				strSql+=" and a.PaperID=0";
			}
			strSql+=" order by a.PaperID desc,ExamStatus desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection objConn=new System.Data.SqlClient.SqlConnection(strConn);
            objConn.Open();
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, objConn);
			System.Data.SqlClient.SqlDataReader objDr=cmd.ExecuteReader(System.Data.CommandBehavior.Default);
			while(objDr.Read())
			{
                strValue = "";
                strValue = strValue + objDr["UserCode"].ToString().Trim() + ",";
                strValue = strValue + objDr["UserName"].ToString().Trim() + ",";
                // Top-level departments (UPID "0") show only their name. Others are written as the
                // parent's name, a backslash, then their own, with the parent looked up per row;
                // for example, UPID 5 named "North" with "Team 3" gives "North\Team 3".
                if (objDr["UPID"].ToString().Trim() == "0")
                {
                    strValue = strValue + objDr["DeptName"].ToString().Trim() + ",";
                }
                else
                {
                    strValue = strValue + objFun.GetValues("select DeptName from DeptInfo where ID=" + objDr["UPID"].ToString().Trim(), "DeptName") + "\\" + objDr["DeptName"].ToString().Trim() + ",";
                }
                strValue = strValue + objDr["Worker"].ToString().Trim() + ",";
                strValue = strValue + objDr["ExamName"].ToString().Trim() + ",";
                strValue = strValue + objDr["Subject"].ToString().Trim() + ",";
                strValue = strValue + objDr["Flag"].ToString().Trim() + ",";
                // The last column joins the last date and the start time with a space, and each
                // line ends with a trailing comma.
                strValue = strValue + objDr["LastDate"].ToString().Trim() + " " + objDr["StartTime"].ToString().Trim() + ",";
                sw.WriteLine(strValue);

			}
			objDr.Close();
			cmd.Dispose();
			objConn.Close();
			objConn.Dispose();
            // The writer is flushed and closed after the reader, and ShowExpInfo is then called on
            // the client.
            sw.Flush();
            sw.Close();

            this.Page.RegisterClientScriptBlock("ExamExp", "<script>ShowExpInfo()</script>");
        
		}

		private void LBSelectPage_Click(object sender, System.EventArgs e)
		{
			// The current caption decides the direction, and either form of the select caption
			// counts as "select". Disabled checkboxes are not ticked, but clearing unticks all of
			// them.
			if (LBSelectPage.Text=="选中当页" || LBSelectPage.Text=="選中当页")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox objSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(objSelect.Enabled)
					{
						objSelect.Checked=true;
					}
				}

				if (myUserStyle.Value=="Y")  
				{
					LBSelectPage.Text=objFun.ConvertGBBig("取消所选");
				}
				else
				{
					LBSelectPage.Text="取消所选";
				}
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox objSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					objSelect.Checked=false;
				}

				if (myUserStyle.Value=="Y")  
				{
					LBSelectPage.Text=objFun.ConvertGBBig("选中当页");
				}
				else
				{
					LBSelectPage.Text="选中当页";
				}
			}
		}

		/// <summary>
		/// A status change returns to page 0 and rebinds, like the other filters.
		/// </summary>
		private void DDLStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
	}
}
