/*
 * Lists exam papers that at least one examinee is assigned to. Users can filter the list by
 * subject and by a query field, page through it, delete papers with their dependent rows, and
 * build a make-up paper from an existing paper. Page_Load reads the login cookies and loads the
 * ManagPaper power into strPower. On the first request it localizes the texts, then calls
 * LoadSubject and then LoadInfo. Each filter, paging and delete handler sets CurrentPageIndex and
 * calls LoadInfo again, which rebuilds the SQL from the current control values. The grid's
 * DeleteCommand handler copies a paper, fills it with random questions through AddPaperData, and
 * then enrolls the selected examinees; rows are identified by the paper ID in grid cell 8.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// ManagPaperList 的摘要说明。
	/// </summary>
	public class ManagPaperList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;

		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		protected System.Web.UI.WebControls.Image ImgRacingSet;
		protected System.Web.UI.WebControls.LinkButton LBDelAll;
	
		/// <summary>
		/// Request cookies set at login; Page_Load replaces each reference and overwrites its Value
		/// with the URL-decoded text, which the later handlers read.
		/// </summary>
		private System.Web.HttpCookie  myUserCode=null;
		private System.Web.HttpCookie  myUserName=null;
		private System.Web.HttpCookie  myUserSex=null;
		private System.Web.HttpCookie  myDeptID=null;
		private System.Web.HttpCookie  myUserStyle=null;
		/// <summary>
		/// Shared helper for single-value lookups (GetValues), statement execution (ExecuteSql,
		/// GetSqlID) and text conversion (ConvertGBBig).
		/// </summary>
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load reads the ManagPaper flag; any value other than "Y" restricts
		/// LoadInfo to the user's own papers and makes LBDelAll_Click do nothing.
		/// </summary>
		private string strPower="N";

		/// <summary>
		/// Runs on every request, including postbacks, so strPower and the decoded cookie values
		/// are set again before any click handler uses them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//如果是系统管理员，则显示所有数据
			//如果是普通用户，只显示本人录入的试卷
			myUserCode=new HttpCookie("ExamUserCode");
			// The HttpCookie built on the line above is replaced at once; if the browser sent no
			// such cookie the reference becomes null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// 检查是否有进入权限
			if (myUserCode==null || myUserCode.Value=="")
			{
				// A missing or empty user code sends the whole frameset to Index.htm; Response.End
				// stops the page so no handler or data load runs afterwards.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");	
				Response.End();
			}
			else
			{
				// The decoded values are written back into the cookie objects, and every later SQL
				// string and label reads them from there.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//判断此人是否是管理员操作

				strPower=objFun.GetValues("select ManagPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPaper");			

				// Texts, confirm scripts and the first data load are set up once; on postbacks the
				// controls keep their state and the event handlers call LoadInfo themselves.
				if(!IsPostBack)
				{
					//对话框
                    Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:000000000！联系电话：00000000000！')</script>");
					// When the style cookie is "Y" every visible text goes through
					// objFun.ConvertGBBig, including the text of the confirm dialog on LBDel.
					if (myUserStyle.Value=="Y")
					{
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("删除后,此试卷所有考生将无法浏览试卷,确定删除所有选中信息吗")+"？')==false) return false;}");

						ImageRndPaper.ImageUrl="../image/BigImg/Head/RandPaperA.gif";
						ImageCustomPaper.ImageUrl="../image/BigImg/Head/UserPaperA.gif";
						ImageCheckPaper.ImageUrl="../image/BigImg/Head/CheckPaperA.gif";
						ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperB.gif";
						ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperA.gif";
						// Placeholder counts of zero records and zero pages; LoadInfo overwrites
						// them a few lines later.
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"
							+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);

						// Header indexes must match the column order declared in the page markup;
						// reordering the columns there would put these captions on the wrong
						// columns.
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("考试名称");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("考试科目");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("考试总分");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("考试时间");
						
						DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("打印");
						DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("查看");


						LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
						LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
					}
					else
					{
						// The LBDelAll confirm dialog is attached only in this branch; under style
						// "Y" the button posts back without asking.
						LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('清除后,此试卷所有考生将无法浏览试卷,确定清除所有试卷信息吗？')==false) return false;}");
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('删除后,此试卷所有考生将无法浏览试卷,确定删除所有选中信息吗？')==false) return false;}");
					}


					//读取科目目录
					LoadSubject();
					// Must follow LoadSubject, because LoadInfo reads DDLSubject.SelectedItem and
					// relies on the "0" entry being selected.
					LoadInfo();
				}
			}
		}
		/// <summary>
		/// Fills DDLSubject with SubjectInfo rows. A user whose ManagSubject flag is "Y" gets every
		/// subject. Anyone else gets subjects whose BrowUserCode begins with a comma and contains
		/// 所有人员, or whose comma-wrapped BrowUserCode or EditUserCode list holds the user code as a
		/// whole item. Example: the list "u1,u2" becomes ",u1,u2,", which matches ",u2," but not
		/// ",u,".
		/// </summary>
		private void LoadSubject()
		{
			//科目目录

			string strSql="";
			//如果是管理员有权操作所有科目
			if (objFun.GetValues("select ManagSubject from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSubject")=="Y")
				strSql="select ID,SubjectName from SubjectInfo order by ID desc";
			else
				strSql="select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%' or (','+EditUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%') order by ID desc";

			// A new connection is used per call; Fill opens and closes it itself, so no explicit
			// Open is needed.
			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConnection);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConnection);
			DataSet ds= new DataSet();
			myCommand.Fill(ds,"SubjectList");
			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=ds.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			myCommand.Dispose();
			ds.Dispose();
			myConnection.Dispose();
			// The "all subjects" entry is added after DataBind, so it sits last in the list. Its
			// value "0" is what LoadInfo treats as "no subject filter".
			ListItem item=new ListItem("--所有科目--","0");
			DDLSubject.Items.Add(item);
		    DDLSubject.Items.FindByValue("0").Selected=true;
		}

		/// <summary>
		/// Builds the paper query from the current filters, binds the whole result to the grid and
		/// writes the record and page counts. The grid does the paging itself from
		/// CurrentPageIndex, so callers set the index first and then call this method.
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			// Only papers with IsCheck "Yes" or "No" that have at least one ExamUser row are
			// shown. The CASE turns the difficulty codes A–E into text, and ExamName is selected
			// twice, once as OldExamName.
			strSql="select PaperStartTime,PaperEndTime,ExamName as OldExamName,ID,ExamName,SubjectName,PaperFen,InputMan,PaperDiff=case PaperDiff when 'A' then '难' when 'B' then '较难' "+ 
				" when 'C' then '中等' when 'D' then '较易' when 'E' then '容易'end,ExamTime,PaperStatus from PaperInfo " + 
				" where  (IsCheck='Yes' or IsCheck='No') and ID in (select DISTINCT PaperID from ExamUser) ";

            // SubjectName may hold several subjects separated by '、'. Wrapping it in '、' on both
            // sides makes the match whole-item only: "数学、物理" becomes "、数学、物理、", which matches
            // "%、物理、%" but would not match a subject named "物".
            if (DDLSubject.SelectedItem.Value != "0")
                strSql += " and ('、'+SubjectName+'、') like '%、" + DDLSubject.SelectedItem.Text.Replace("'","''") + "、%'";
			// The DDLQuery value is used as a column name in the WHERE clause. PaperStatus is
			// handled separately because users type the status name, not its stored code.
			if (DDLQuery.SelectedItem.Value!="PaperStatus")
			{
				if (txtQuery.Text.Trim()!="")
				{
					// Single quotes in the search text are removed rather than doubled before the
					// text goes into the LIKE pattern.
					strSql=strSql+" and "+DDLQuery.SelectedItem.Value+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";
				}
			}
			else
			{
				// Maps the four status names to codes A–D, the reverse of the mapping in
				// DataGridInfo_ItemDataBound; any other text adds no status condition.
				switch(txtQuery.Text.Trim())
				{
					case "正规试卷":
						strSql=strSql+" and PaperStatus='A'";
						break;
					case "练习试卷":
						strSql=strSql+" and PaperStatus='B'";
						break;
					case "模拟试卷":
						strSql=strSql+" and PaperStatus='C'";
						break;
					case "竞赛试卷":
						strSql=strSql+" and PaperStatus='D'";
						break;
				}
			}

			// Without the ManagPaper power, only papers whose InputMan equals the cookie user name
			// are listed.
			if (strPower!="Y")
				strSql=strSql+" and InputMan='"+myUserName.Value.Replace("'","''")+"'";
			strSql=strSql+" order by ID desc";
				
			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConnection);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConnection);
			DataSet ds= new DataSet();
			// The full result is loaded into memory; DataBind then shows only the page at
			// CurrentPageIndex and sets PageCount.
			myCommand.Fill(ds,"PaperInfo");
			DataGridInfo.DataSource=ds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();
			
			//显示数据信息
			if (myUserStyle.Value=="Y")
			{
				// The counts come from the full table and from the grid's PageCount after binding.
				// Example: 25 rows with a page size of 10 give "25 records, 3 pages".
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PaperInfo"].Rows.Count+"</b></font>&nbsp;"
					+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页";
				labRescordCount.Text="总共"+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["PaperInfo"].Rows.Count+"</b></font>&nbsp;"
					+"条记录"+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount+"</b></font>&nbsp;"+"页"+"&nbsp;&nbsp;";
			}
			myCommand.Dispose();
			ds.Dispose();
			myConnection.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler, including Page_Load, before base.OnInit
		/// runs, so the attachments are in place for the rest of the page life cycle.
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
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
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

		/// <summary>
		/// Moves back to the first page before rebinding, since a narrower filter can leave the old
		/// page index past the new last page.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Same reset as the query button; AutoPostBack on the list, if enabled in the markup,
		/// would raise this on each change.
		/// </summary>
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Deletes every checked paper on the current page together with its rows in PaperData,
		/// PaperDataTmp, ExamUser, CheckPaper, GradeReule, UserStudyFen and SysTip, writing one log
		/// entry per paper.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConnection);
			myConnection.Open();
			SqlCommand myCommand=null;
			string strSQL="";
			// Only the rows on the current page are visited; checked boxes on other pages do not
			// survive a page change, because LoadInfo rebinds the grid.
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if (myCheckBox.Checked)
				{
					// Cell 8 holds the paper ID. Every statement in the batch is keyed by it, so
					// the batch removes exactly one paper's data.
					strSQL="delete from  PaperInfo where ID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					strSQL=strSQL+";delete from PaperData where PaperID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					strSQL=strSQL+";delete from PaperDataTmp where PaperID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					strSQL=strSQL+";delete from ExamUser where PaperID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					strSQL=strSQL+";delete from CheckPaper where  PaperID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					strSQL=strSQL+";delete from GradeReule where  PaperID="+DataGridInfo.Items[i].Cells[8].Text.Trim();
					// Only exam scores (ExamOrStudy 'E') for this paper are removed; study records
					// with the same FormID are kept.
					strSQL=strSQL+";delete UserStudyFen where FormID="+DataGridInfo.Items[i].Cells[8].Text.Trim()+" and ExamOrStudy='E'";
					//补充，把系统提示中的信息也删除
					strSQL=strSQL+";Delete from SysTip where FormTable='PaperInfo'  and FormID="+DataGridInfo.Items[i].Cells[8].Text.Trim();

					// One command per selected paper on the connection opened above; the batched
					// statements run in the order they were appended.
					myCommand=new SqlCommand(strSQL,myConnection);
					myCommand.ExecuteNonQuery();
					//加入日志
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除考试试卷信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
				}
			}
			//关闭连接
			myConnection.Close();
			myConnection.Dispose();
			// Rebinding recreates the checkboxes unchecked, so LBSelect is reset to its "select
			// all" text to match.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
			if (myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}

		/// <summary>
		/// Clears every exam paper in the system, whatever the current filter, but only for users
		/// whose ManagPaper flag is "Y". Study scores and GradeReule rows with PaperID 0 are kept.
		/// </summary>
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			//清楚所有考试试卷
			if (strPower!="Y")
				return;
			// All statements go to the database as one batch through objFun.ExecuteSql.
			objFun.ExecuteSql("delete UserStudyFen where ExamOrStudy='E';delete from PaperData;delete from GradeReule where PaperID<>0;delete from PaperInfo;delete from PaperDataTmp;delete from  ExamUser;delete from  CheckPaper;delete from  SysTip where FormTable='PaperInfo'");
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
			if (myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}

		/// <summary>
		/// The first-page button sets the index to 0 unconditionally and rebinds.
		/// </summary>
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();		
		}

		/// <summary>
		/// The index is moved back only above zero, so pressing the button on the first page does
		/// nothing.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();		
			}
		}

		/// <summary>
		/// Example: with PageCount 3 and the index at 2, the test 2 &lt; 2 fails and the click does
		/// nothing.
		/// </summary>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();		
			}
		}

		/// <summary>
		/// Jumps to PageCount-1, taken from the previous bind.
		/// </summary>
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();		
		}

		/// <summary>
		/// Handles the grid's built-in pager, which sends the target index in e.NewPageIndex.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex =e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// Runs for every grid row as it binds. It adds hover colours, builds the per-row links,
		/// turns off actions that do not apply, and turns status codes into text.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//创建模板列内其它控件鼠标事件
			//鼠标悬停:onmouseover="this.bgColor='#99ccff'"
			//鼠标离开:onmouseout="this.bgColor='#FFFFFF'"
			if (e.Item.ItemIndex!=-1)
			{
				// The highlight colour is set on mouseover. Mouseout restores a colour stored as
				// an attribute on the grid element, which the header branch below sets.
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");;
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");;
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{	
				// The header row has ItemIndex -1 and binds before the data rows. The colours
				// stored here on the grid element are what the data rows' onmouseout scripts read
				// back by the id 'DataGridInfo'.
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			// Header, footer and pager rows skip the rest; only data rows have these controls.
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				Label labExamName=(Label)e.Item.FindControl("labExamName");
				Label labPrintPaper=(Label)e.Item.FindControl("labPrintPaper");
				Label labPrintAnswer=(Label)e.Item.FindControl("labPrintAnswer");
				
				
				//还没有考生参加过考试时，补考功能不可用
				LinkButton myLinkButton=(LinkButton)e.Item.Cells[9].FindControl("LBExam");
				// The make-up action needs at least one examinee of this paper whose Flag is not
				// 'A'. Otherwise the button is disabled and its tooltip explains why.
				if (objFun.GetValues("select UserCode from ExamUser where Flag<>'A' and PaperID="+e.Item.Cells[8].Text,"UserCode")!="")
					myLinkButton.Attributes.Add("onclick","javascript:{if(confirm('确定要生成补考试卷吗？')==false) return false;}");
				else
				{
					myLinkButton.Enabled=false;
					myLinkButton.Attributes.Add("title","还未开考,无法设置");
				}

				// The fixed prefix is added before the length check, so it counts toward the 18
				// characters.
				labExamName.Text="示例科技--"+labExamName.Text;
				string strExamName=labExamName.Text;
				labExamName.Text=Server.HtmlEncode(strExamName);
				// Long names are cut to 18 characters plus "…", with the full encoded name as the
				// tooltip. Example: a 25-character string shows its first 18 characters.
				if (strExamName.Length>18)
					labExamName.Text="<a title=\""+Server.HtmlEncode(strExamName)+"\">"+Server.HtmlEncode(strExamName.Substring(0,18))+"…</a>";
				string strSubjectText=e.Item.Cells[2].Text;
				// DataGrid renders an empty cell as "&nbsp;", which is left as is so it is not
				// encoded into visible text.
				if (strSubjectText!="&nbsp;")
					e.Item.Cells[2].Text=Server.HtmlEncode(strSubjectText);
				// Subjects longer than 10 characters are truncated the same way, with the full
				// text as the tooltip.
				if (strSubjectText.Length>10)
					e.Item.Cells[2].Text="<a title=\""+Server.HtmlEncode(strSubjectText)+"\">"+Server.HtmlEncode(strSubjectText.Substring(0,10))+"…</a>";

				Label labLook=(Label)e.Item.FindControl("labLook");
				Label labActive=(Label)e.Item.FindControl("labActive");
				Label labEdit=(Label)e.Item.FindControl("labEdit");
				Label labAddUser=(Label)e.Item.FindControl("labAddUser");

				//判断试卷是否过期
				DateTime fromDateValue=Convert.ToDateTime(e.Item.Cells[12].Text);
				// Once the end time has passed, adding examinees is turned off and the label shows
				// the validity period as a tooltip.
				if (DateTime.Now>fromDateValue)
				{
					labAddUser.Enabled=false;
					labAddUser.Text="<a title='试卷有效期："+e.Item.Cells[11].Text+"--"+e.Item.Cells[12].Text+"'>"+labAddUser.Text+"</a>";
				}
				// Only while the paper is still valid does the label become a link that calls
				// AddJoinExamUser with the paper ID and the URL-encoded cell 10.
				if (labAddUser.Enabled)
					labAddUser.Text="<a href='#' title='补录参加考试人员' onclick=javascript:AddJoinExamUser('"+e.Item.Cells[8].Text+"','"+Server.UrlEncode(e.Item.Cells[10].Text)+"');><font color=#ff6600>"+labAddUser.Text+"</font></a>";
				labLook.Text="<a href='#' onclick=javascript:ShowPaperInfo('"+e.Item.Cells[8].Text+"');>"+labLook.Text+"</a>";
				// Same test as the make-up button, but inverted: editing is allowed only while no
				// examinee of this paper has a Flag other than 'A'.
				if (objFun.GetValues("select UserCode from ExamUser where PaperID="+e.Item.Cells[8].Text+" and Flag<>'A'","UserCode")!="")
					labEdit.Enabled=false;
				else
					labEdit.Text="<a href='RndAddPaper.aspx?ID="+e.Item.Cells[8].Text+"'>"+labEdit.Text+"</a>";;
				labActive.Text="<a href='CustomAddPaper.aspx?ID="+e.Item.Cells[8].Text+"'>"+labActive.Text+"</a>";
				labPrintPaper.Text="<a href='PrintWebPaperInfo.aspx?ID="+e.Item.Cells[8].Text+"' target='_blank'>试卷</a>";
				labPrintAnswer.Text="<a href='PrintWebAnswerInfo.aspx?ID="+e.Item.Cells[8].Text+"' target='_blank'>答案</a>";

				// Turns the status codes A–D into the names that the PaperStatus search in
				// LoadInfo accepts; any other code is shown as stored.
				switch (e.Item.Cells[5].Text.Trim())
				{
					case "A":       
						e.Item.Cells[5].Text="正规试卷";
						break;
					case "B":       
						e.Item.Cells[5].Text="练习试卷";
						break;
					case "C":       
						e.Item.Cells[5].Text="模拟试卷";
						break;
					case "D":       
						e.Item.Cells[5].Text="竞赛试卷";
						break;
				}
			}
			
		}

		/// <summary>
		/// Toggles all checkboxes on the current page. The mode comes from the button's own text,
		/// and both spellings are compared because the text may have gone through ConvertGBBig.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if (LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Disabled checkboxes are skipped when selecting but are still cleared in the
					// other branch.
					if (myCheckBox.Enabled==true)
						myCheckBox.Checked=true;
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					myCheckBox.Checked=false;
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Builds a make-up paper from the paper in the clicked row. It copies the PaperInfo row
		/// and its grading rules, picks random questions for the copy, then gives each chosen
		/// examinee a PaperData row, an ExamUser row and a SysTip notice. If question selection
		/// fails, or any of that throws, the new paper's PaperInfo, GradeReule and SysTip rows are
		/// deleted.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int intID=0;
			string strSQL="";

			// The make-up window always runs from 1:00 on the day it is generated to 1:00 three
			// days later, using the server's short date format.
			string NowDate=DateTime.Now.ToShortDateString()+" 1:00:00";
			string FinalDate=DateTime.Now.AddDays(3).ToShortDateString()+" 1:00:00";
			//添加补考试卷信息
			strSQL="insert into PaperInfo(StudyPlanID,RubricTypeName,OutPutType,MemberFen,ExamName,SubjectName,PaperFen,PaperDiff,RubricDist,FenDist,LoreDist,MemoDist,ExamTime,PaperStartTime,PaperEndTime,IsCheck,CheckMan,Flag,PaperStatus,InputMan,InputTime)";
			// The copy keeps the original's question and score settings, appends "（补考）" to the
			// name, and records the current user and date as creator.
			strSQL=strSQL+" select StudyPlanID,RubricTypeName,OutPutType,MemberFen,ExamName+'（补考）',SubjectName,PaperFen,PaperDiff,RubricDist,FenDist,LoreDist,MemoDist,ExamTime,'"+NowDate+"','"+FinalDate+"',IsCheck,CheckMan,Flag,PaperStatus,'"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToShortDateString()+"'";
			strSQL=strSQL+"  from PaperInfo where ID="+e.Item.Cells[8].Text.Trim();
			// intID is used as the new paper's ID in every step that follows, including every
			// cleanup.
			intID=objFun.GetSqlID(strSQL);
			//复制评分标准
			strSQL="insert into GradeReule(ReuleName,MinValue,MaxValue,PaperID,StandFlag) select ReuleName,MinValue,MaxValue,"+intID+",StandFlag from GradeReule where PaperID="+e.Item.Cells[8].Text.Trim();
			objFun.ExecuteSql(strSQL);

			//组织试题
			string strLore="";
			string RubricDist="",LoreDist="",SubjectName="",PaperDiff="",strPaperName="";
			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConnection);
			myConnection.Open();
			// Reads the question, knowledge-point and subject settings back from the new row; they
			// equal the original's because they were copied.
			SqlCommand myCommand=new SqlCommand("select a.ExamName,a.RubricDist,a.LoreDist,a.SubjectName,a.PaperDiff from PaperInfo a where  a.ID="+intID,myConnection);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if (myReader.Read())
			{
				RubricDist=myReader["RubricDist"].ToString();
				LoreDist=myReader["LoreDist"].ToString();
				SubjectName=myReader["SubjectName"].ToString();
				PaperDiff=myReader["PaperDiff"].ToString();
				strPaperName=myReader["ExamName"].ToString();
			}
			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();

			//科目获取科目ID
			string[] strSubject=SubjectName.Split('、');
			string strSqlSubject="";
			string strSubjectID="";
			for (int i=0;i<strSubject.Length;i++)
				if(strSqlSubject.Trim().Length==0)
					strSqlSubject="SubjectName='"+strSubject[i].Trim().Replace("'","''")+"'";
				else
					strSqlSubject=strSqlSubject+" or SubjectName='"+strSubject[i].Trim().Replace("'","''")+"'";
			//执行获取科目ID
			myConnection=new SqlConnection(strConnection);
			myConnection.Open();
			myCommand=new SqlCommand("select ID from SubjectInfo  where ("+strSqlSubject+")",myConnection);
			myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			// Collects the matching IDs into a clause such as "SubjectID=3 or SubjectID=7", which
			// AddPaperData puts inside parentheses.
			while (myReader.Read())
				if(strSubjectID.Trim().Length==0)
					strSubjectID="SubjectID="+myReader["ID"].ToString().Trim();
				else
					strSubjectID=strSubjectID+" or SubjectID="+myReader["ID"].ToString().Trim();
			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();
			//知识点
			string[] strLoreID=LoreDist.Split('#');
			for (int i=0;i<strLoreID.Length;i++)
				if(strLore.Trim().Length==0)
					strLore=" (LoreName='"+strLoreID[i]+"' ";
				else
					strLore=strLore+" or LoreName='"+strLoreID[i]+"' ";
			strLore=strLore+")";
			//及格分数 指补考及格分：<
			string strMinCount=objFun.GetValues("select MaxValue from GradeReule where PaperID="+e.Item.Cells[8].Text.Trim()+" and StandFlag='D'","MaxValue");
			if (strMinCount.Trim()=="")
				strMinCount="59.9";

			//获取人员名单(表里有哪些人),根据参数判断生成成绩不及格或全部
			string strWhere="";
			// The IsLastExam setting picks who gets the make-up. Empty or "A" means Flag 'E'
			// examinees at or below the mark, "B" means Flag 'A' examinees, and anything else
			// means both groups.
			string LastParam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLastExam'","ParmValue").Trim();
			if (LastParam=="" || LastParam=="A")	//后参加考试不合格
				strWhere="select UserCode from ExamUser where PaperID="+e.Item.Cells[8].Text.Trim()+" and Flag='E' and GetCountFen<="+strMinCount;
			else if(LastParam=="B")	//重新参加考试
				strWhere="select UserCode from ExamUser where PaperID="+e.Item.Cells[8].Text.Trim()+" and Flag='A'";
			else			//（后参加考试不合格 or 重新参加考试 ）
				strWhere="select UserCode from ExamUser where PaperID="+e.Item.Cells[8].Text.Trim()+" and ((Flag='E' and GetCountFen<="+strMinCount+") or Flag='A')";

			// AddPaperData returns 0 only when every question type had enough candidates and the
			// PaperDataTmp row was written.
			if (AddPaperData(intID,RubricDist.Trim(),LoreDist.Trim(),strLore,strSubjectID,PaperDiff)==0)
			{
				try
				{
					myConnection=new SqlConnection(strConnection);
					myConnection.Open();
					myCommand=new SqlCommand(strWhere,myConnection);			
					myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
					while(myReader.Read())
					{
						strSQL="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
						// Each examinee gets a copy of the single PaperDataTmp question set.
						// SortInfo is fixed with ten "ID" entries, one per question column.
						strSQL=strSQL+" select PaperID,'"+myReader["UserCode"].ToString().Replace("'","''")+"' as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' as SortInfo from PaperDataTmp where PaperID="+intID;	
						//生成补考试卷需要将原来的“Y”改为“A”
						strSQL=strSQL+";update PaperInfo set Flag='A' where ID="+intID;
						//将该补考人员加入考生库
						strSQL=strSQL+";Insert into ExamUser(UserCode,PaperID,ExamName,Subject,GetCountFen,ExamType,Flag) values('"+myReader["UserCode"].ToString().Replace("'","''")+"',"+intID+",'"+strPaperName.Replace("'","''")+"','"+SubjectName.Replace("'","''")+"','0','A','A')";
						//生成补考试卷后要提示参试人员
						strSQL=strSQL+";Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values("+
							"'您有最新的补考信息！','','LineStudyExam/ExamInfoList.aspx','B','"+DateTime.Now.ToString()+"','A','"+myReader["UserCode"].ToString().Replace("'","''")+"','"+myUserCode.Value.Replace("'","''")+"','PaperInfo',"+intID+")";


                        strSQL = strSQL + ";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('随机组补考试卷生成成功！','" + myUserName.Value.Replace("'","''") + "','" + DateTime.Now.ToString()  +"')";
						// Each examinee's batch runs on its own; the update setting Flag 'A' on
						// the new paper is repeated in every batch.
						objFun.ExecuteSql(strSQL);
					}
					myReader.Close();
					myCommand.Dispose();
					myConnection.Close();
					myConnection.Dispose();
					// Shows the result and reloads the list after 500 ms, so the new paper appears
					// once its ExamUser rows exist.
					Response.Write ("<script>alert('考试补考试卷生成成功！')</script>");
					Response.Write ("<script>setTimeout(function(){window.location='ManagPaperList.aspx'},500)</script>");
				}
				catch
				{
					// Undoes the new paper's GradeReule, PaperInfo and SysTip rows when an
					// exception is thrown while enrolling examinees.
					strSQL="delete from GradeReule where PaperID="+intID+";Delete from PaperInfo where ID="+intID+";delete from SysTip where FormTable='PaperInfo' and FormID="+intID;
					objFun.ExecuteSql(strSQL);
					Response.Write ("<script>alert('新建补考试卷信息失败！')</script>");
				}
			}
			else
			{
				// Same cleanup for the case where AddPaperData reported failure.
				strSQL="delete from GradeReule where PaperID="+intID+";Delete from PaperInfo where ID="+intID+";delete from SysTip where FormTable='PaperInfo' and FormID="+intID;
				objFun.ExecuteSql(strSQL);
				Response.Write ("<script>alert('新建补考试卷信息失败！')</script>");
			}
		}
		/// <summary>
		/// Picks random question IDs for one paper and stores them in PaperDataTmp. Entries 0–8 of
		/// the '#'-separated strRubric are counts for RubricType 'A' to 'I', and entry 9 is a fixed
		/// list. Returns 1 when any type has fewer candidates than requested or when the insert
		/// reports no change, and 0 otherwise.
		/// </summary>
		private int AddPaperData(int intPaperID,string strRubric,string strLore,string strSqlLore,string strSubjectID,string strPaperDiff)
		{
			string strA="";
			string strB="";
			string strC="";
			string strD="";
			string strE="";
			string strF="";
			string strG="";
			string strH="";
			string strI="";
			// A single Random serves every type within one call.
			Random ra=new Random();
			int intOut=0;
			bool isRandom=true;
			string[] strRubricData=strRubric.Split('#');
			string[] strLoreData=strLore.Split('#');
			//根据科目知识点题型按设置的指标随机出题
			//只有设有科目的试题和设有知识点的试题才进行随机组织
			string strFlag="A";//A有效、B无效
			//按题型和动态比例随机选题
			//替换条件String strSqlLore前加上了and
			string strSQL="select ID from RubricInfo where IsDel='N' and Flag='"+strFlag+"' and ISCheck='no' and ("+strSubjectID+") and "+strSqlLore.Trim()+" and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))";	
			string strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConnection);
			DataSet ds=new DataSet();
			// A count of 0 skips the type, leaving its column empty.
			if (Convert.ToInt32(strRubricData[0])>0)
			{
				//大题数量
				int intCount=Convert.ToInt32(strRubricData[0]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='A'",myConnection);
				myCommand.Fill(ds,"AExamData");
				// Too few candidates ends the whole method with 1, so no PaperDataTmp row is
				// written.
				if (ds.Tables["AExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["AExamData"].Rows.Count;	//可选试题数量,随机策略可能会导致无法完全选中所有的试题
				while(isRandom)
				{
					if (intCount==0)
						break;
					// Draws a random row index in [0, i). Drawing again until intCount picks are
					// unique always ends here, because the check above guarantees at least
					// intCount rows.
					int strNo=ra.Next(i);
					string strOut=ds.Tables["AExamData"].Rows[strNo]["ID"].ToString()+"#";
					// IDs are stored as "id#". Prefixing '#' makes the test match whole IDs only.
					// Example: with strA "112#", looking for "#12#" inside "#112#" finds nothing,
					// so 12 can still be picked.
					if (("#"+strA).IndexOf("#"+strOut,0)!=-1)
						continue;
					strA=strA+strOut;
					intCount=intCount-1;
				}
				// Clears the tables so the next type fills a fresh table in the same DataSet.
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			// Entries 1 to 8 repeat the same selection for RubricType 'B' to 'I', building strB to
			// strI.
			if (Convert.ToInt32(strRubricData[1])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[1]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='B'",myConnection);
				myCommand.Fill(ds,"BExamData");
				if (ds.Tables["BExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["BExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["BExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strB).IndexOf("#"+strOut,0)!=-1)
						continue;;
					strB=strB+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			if (Convert.ToInt32(strRubricData[2])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[2]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='C'",myConnection);
				myCommand.Fill(ds,"CExamData");
				if (ds.Tables["CExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["CExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["CExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strC).IndexOf("#"+strOut,0)!=-1)
						continue;
					strC=strC+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			if (Convert.ToInt32(strRubricData[3])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[3]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='D'",myConnection);
				myCommand.Fill(ds,"DExamData");
				if (ds.Tables["DExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["DExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["DExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strD).IndexOf("#"+strOut,0)!=-1)
						continue;
					strD=strD+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			// Entry 4, RubricType 'E'; the result goes into strE.
			if (Convert.ToInt32(strRubricData[4])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[4]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='E'",myConnection);
				myCommand.Fill(ds,"EExamData");
				if (ds.Tables["EExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["EExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["EExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strE).IndexOf("#"+strOut,0)!=-1)
						continue;
					strE=strE+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			if (Convert.ToInt32(strRubricData[5])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[5]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='F'",myConnection);
				myCommand.Fill(ds,"FExamData");
				if (ds.Tables["FExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["FExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["FExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strF).IndexOf("#"+strOut,0)!=-1)
						continue;
					strF=strF+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			if (Convert.ToInt32(strRubricData[6])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[6]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='G'",myConnection);
				myCommand.Fill(ds,"GExamData");
				if (ds.Tables["GExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["GExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["GExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strG).IndexOf("#"+strOut,0)!=-1)
						continue;
					strG=strG+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			// Entry 7, RubricType 'H'; the result goes into strH.
			if (Convert.ToInt32(strRubricData[7])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[7]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='H'",myConnection);
				myCommand.Fill(ds,"HExamData");
				if (ds.Tables["HExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["HExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["HExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strH).IndexOf("#"+strOut,0)!=-1)
						continue;
					strH=strH+strOut;
					intCount=intCount-1;
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			// Entry 8, RubricType 'I', is the last counted type.
			if (Convert.ToInt32(strRubricData[8])>0)
			{
				int intCount=Convert.ToInt32(strRubricData[8]);
				SqlDataAdapter myCommand=new SqlDataAdapter(strSQL+" and RubricType='I'",myConnection);
				myCommand.Fill(ds,"IExamData");
				if (ds.Tables["IExamData"].Rows.Count<intCount) { myCommand.Dispose(); return 1; }
				int i=ds.Tables["IExamData"].Rows.Count;	//可选试题数量
				while(isRandom)
				{
					if (intCount==0)
						break;
					int strNo=ra.Next(i);
					string strOut=ds.Tables["IExamData"].Rows[strNo]["ID"].ToString()+"#";
					if (("#"+strI).IndexOf("#"+strOut,0)!=-1)
						continue;
					strI=strI+strOut;
					intCount=intCount-1;			
				}
				ds.Tables.Clear();
				myCommand.Dispose();
			}
			//随机出题完毕
			ds.Clear();
			ds.Dispose();
			myConnection.Dispose();
			string strPublic=string.Empty;
			// Entry 9 is a list of IDs joined by '_', with "0" meaning none. Example: "4_8"
			// becomes "4#8#", the same form as the random lists.
			if (strRubricData[9].ToString().Trim()!="0")
				strPublic=strRubricData[9].Trim().Replace("_","#")+"#";
			else
				strPublic="";
			//插入到试卷临时数据表里
			strSQL="Insert into PaperDataTmp(PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ) values("+intPaperID+",'"+strA+"','"+strB+"','"+strC+"','"+strD+"','"+strE+"','"+strF+"','"+strG+"','"+strH+"','"+strI+"','"+strPublic+"')";
			// A nonzero result from ExecuteSql is taken as success and mapped to the 0 that the
			// caller expects.
			if (objFun.ExecuteSql(strSQL)!=0)
				intOut=0;
			else
				intOut=1;
			return  intOut;
		}

	}
}
