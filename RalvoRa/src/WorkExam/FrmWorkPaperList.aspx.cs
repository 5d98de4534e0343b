/*
 * Lists work papers in a paged grid for the signed-in user, filtered by subject and a free-text
 * condition, and lets the user delete selected papers or clear them all. Page_Load reads the user
 * cookies, sends the browser to Index.htm when the user code is missing, and reads the ManagPaper
 * permission into strPower. On the first load it fills the subject list and then the grid. Every
 * filter, paging and delete handler ends by calling LoadInfo, which rebuilds the query from the
 * current controls and rebinds the grid and its counters. Because the cookies and strPower are
 * loaded in Page_Load on every request, the handlers depend on it having run first.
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

	public class FrmWorkPaperList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.LinkButton LBDelAll;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		//Cookies对象
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		//自定义函数对象
		PublicFun objFun=new PublicFun();
		//权限定义
		string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//Cookies信息
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced at once by the request's cookie, which is null when
			// the browser did not send it.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			//检验Cookies信息
			if (myUserCode==null || myUserCode.Value=="") 
			{
				// The script sends the whole frame set to Index.htm, and Response.End stops
				// processing so no later code runs for this request.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else 
			{
				// Only the user code is null-checked, so this path requires that the other four
				// cookies were set along with it.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//取得管理权限
				strPower=objFun.GetValues("select ManagPaper from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagPaper");

				// strPower is read on every request, postbacks included, because LoadInfo and
				// LBDelAll_Click test it.
				if (!IsPostBack)
				{
					// Unless CheckInfo returns "Yes", an alert is written and neither list is
					// loaded.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						//提示操作信息
						LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('清除后,此试卷所有考生将无法浏览试卷,确定清除所有试卷信息吗？')==false) return false;}");
						// When the user cancels the confirm, the script returns false, which stops
						// the postback so the delete handler never runs.
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('删除后,此试卷所有考生将无法浏览试卷,确定删除所有选中信息吗？')==false) return false;}");

						//装载信息
						LoadSubject();
						// LoadSubject must run before LoadInfo, since LoadInfo reads
						// DDLSubject.SelectedItem, which at that point is the "0" all-subjects
						// item.
						LoadInfo();
					}
				}
			}
		}

		/// <summary>
		/// Users with ManagSubject "Y" see every subject. Others see only subjects whose
		/// BrowUserCode starts with a comma and the marker text, or whose browse or edit lists
		/// contain their code. Each list is wrapped in commas so that only whole codes match:
		/// "a1,b2" becomes ",a1,b2,", which matches '%,b2,%' for user b2 but not for user b.
		/// </summary>
		private void LoadSubject()
		{
			string strSql="";
			
			//管理权限
			if(objFun.GetValues("select ManagSubject from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagSubject")=="Y")
				strSql="select ID,SubjectName from SubjectInfo order by ID desc";
			else
				strSql="select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (',' + BrowUserCode + ',') like '%," + myUserCode.Value.Replace("'","''") + ",%' or (',' + EditUserCode + ',') like '%," + myUserCode.Value.Replace("'","''") + ",%') order by ID desc";
			
			string myconn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myconnection=new SqlConnection(myconn);

			//绑定学科信息
			SqlDataAdapter myda=new SqlDataAdapter(strSql,myconnection);
			DataSet myds=new DataSet();
			myda.Fill(myds,"SubjectList");
			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=myds.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			myda.Dispose();
			myds.Dispose();
			myconnection.Dispose();
			// The all-subjects item with value "0" is added after binding, so it comes last in the
			// list yet starts selected. LoadInfo treats "0" as no subject filter.
			ListItem allitem=new ListItem("--所有科目--","0");
			DDLSubject.Items.Add(allitem);
			DDLSubject.Items.FindByValue("0").Selected=true;
		}

		//装载试卷信息
		private void LoadInfo()
		{
			// The always-true base condition ID<>-1 lets each filter below be appended with " and
			// ...".
			string strSql="";
			strSql="select ID,ExamName,SubjectName,InputMan from WorkPaperInfo  where ID<>-1";
			
			bool bSubject=false;
			bool bQuery=false;

			//学科查询
			if(DDLSubject.SelectedItem.Value!="0")
			{
				// The subject filter matches the name with LIKE wrapped in %, so selecting "Math"
				// also returns papers under "Applied Math".
				strSql=strSql+ " and SubjectName like @SubjectName";
				bSubject=true;
			}

			//条件查询
			if (txtQuery.Text.Trim()!="")
			{
				// The column to search is DDLQuery's selected value, placed directly into the SQL.
				// The typed text is passed through @QueryText.
				strSql=strSql + " and " + DDLQuery.SelectedItem.Value + " like @QueryText";
				bQuery=true;
			}

			//权限控制
			if(strPower!="Y")
			{
				// Without ManagPaper "Y", the user gets an alert, converted by ConvertGBBig when
				// the style cookie is "Y". " and ID=0" is then appended, so the grid binds only
				// rows with ID 0.
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('" + objFun.ConvertGBBig("试卷管理权限未开放") +"！')</script>");
				else
					Response.Write("<script>alert('试卷管理权限未开放！')</script>");
				strSql+=" and ID=0";
			}
			// Highest ID first.
			strSql+=" order by ID desc";

			//绑定信息
			string myconn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myconnection=new SqlConnection(myconn);
			SqlCommand mycommand=new SqlCommand(strSql,myconnection);
			// A parameter is added only when its clause was appended, as tracked by bSubject and
			// bQuery.
			if(bSubject)
				mycommand.Parameters.Add("@SubjectName",SqlDbType.NVarChar).Value="%" + DDLSubject.SelectedItem.Text + "%";
			if(bQuery)
				mycommand.Parameters.Add("@QueryText",SqlDbType.NVarChar).Value="%" + txtQuery.Text.Trim().Replace("'","") + "%";
			SqlDataAdapter myda=new SqlDataAdapter(mycommand);
			DataSet myds=new DataSet();
			myda.Fill(myds,"PaperInfo");
			// The full result set is bound and the DataGrid shows only page CurrentPageIndex.
			// PageCount is known only after DataBind, which is why the labels are set afterwards.
			DataGridInfo.DataSource=myds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();


			//显示参数
			if(myUserStyle.Value=="Y")
			{		
				// The record count is the size of the whole result, not of the current page.
				labRescordCount.Text=objFun.ConvertGBBig("总共") + "&nbsp;<font color='#0000C0'><b>" + myds.Tables["PaperInfo"].Rows.Count.ToString() + "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				// The page is shown 1-based, so CurrentPageIndex 0 displays as page 1.
				labNowPage.Text=objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>"+ Convert.ToString(DataGridInfo.CurrentPageIndex+1) +"</B></font>" +  objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第" + "<font color='#0000C0'><B>"+ Convert.ToString(DataGridInfo.CurrentPageIndex+1) +"</B></font>" + "页";
				labRescordCount.Text="总共&nbsp;" + "<font color='#0000C0'><b>" + myds.Tables["PaperInfo"].Rows.Count.ToString() + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;" + "页" + "&nbsp;&nbsp;";
			}

			myda.Dispose();
			myds.Dispose();
			myconnection.Dispose();

		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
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

		#region 自定义方法
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The index is reset because the new filter may give fewer pages than the current one.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is reset for the same reason as a new query.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		//删除指定试卷
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			//打开数据库,数据链接
			string myconn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myconnection=new SqlConnection(myconn);
			myconnection.Open();
			SqlCommand mycommand=null;
			string strSql="";

			//循环删除选中试卷
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				// The row's ID is taken from cell 4, the same cell the view and edit links use.
				CheckBox mycheckdel = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				// Each checked row gets one batch that deletes the paper and its rows in four
				// related tables. The batch runs on the connection opened above, and a log entry
				// is then written for each deleted paper.
				if(mycheckdel.Checked)
				{
					//删除试卷信息
					strSql="delete from  WorkPaperInfo where ID=" + DataGridInfo.Items[i].Cells[4].Text.Trim();
					//删除考生信息
					strSql=strSql + ";delete from WorkExamUser where PaperID=" + DataGridInfo.Items[i].Cells[4].Text.Trim();
					//删除试题
					strSql=strSql + ";delete from WorkPaperData where PaperID=" + DataGridInfo.Items[i].Cells[4].Text.Trim();
					//删除阅卷评分细则表
					strSql=strSql + ";delete from WorkGradeReule where PaperID=" + DataGridInfo.Items[i].Cells[4].Text.Trim();
					//删除系统提示栏信息
					strSql=strSql + ";Delete from SysTip where FormTable='WorkPaperInfo'  and FormID=" + DataGridInfo.Items[i].Cells[4].Text.Trim();
					
					//执行删除
					mycommand=new SqlCommand(strSql,myconnection);
					mycommand.ExecuteNonQuery();

					//记录操作信息
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除职业测评考试试卷信息！','" + myUserName.Value.Replace("'","''") + "','" + System.DateTime.Now.ToString() + "')");
				}
			}

			//关闭连接
			myconnection.Close();
			myconnection.Dispose();

			//装载试卷
			DataGridInfo.CurrentPageIndex=0;
			// LBSelect is reset to its select-all text because LBSelect_Click chooses its mode
			// from that text.
			LoadInfo();
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
	
		}

		//清空指定试卷
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			// Without ManagPaper "Y" the handler does nothing, not even reload the grid.
			if(strPower!="Y")
				return;
			//试卷、考生、试题、阅卷评分细则表及系统提示栏信息
			objFun.ExecuteSql("delete from WorkPaperInfo where ID<>0;delete from WorkExamUser;delete from WorkPaperData;delete from  WorkGradeReule;delete from  SysTip where FormTable='WorkPaperInfo'");
		
			//装载试卷
			DataGridInfo.CurrentPageIndex=0;
			// The reload is the same as after a selective delete, starting again at page 0.
			LoadInfo();
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
			
		}

		//第一页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		//前一页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index from going below 0.
			if (DataGridInfo.CurrentPageIndex>0) 
			{
				DataGridInfo.CurrentPageIndex-=1;
				LoadInfo();
			}
		}

		//下一页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The index advances only while it is before the last page: with PageCount 3, index 2
			// stays put.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1) 
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		//末一页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}

		//翻页
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// e.NewPageIndex comes from the grid's own pager links.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		//数据绑定效果
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows. On those rows the grid itself
			// gets the oldValue and singleValue attributes, which the data rows' onmouseout
			// scripts read to restore their background.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex % 2 == 0)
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

			// Only data rows are shortened and given links.
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				//截取名称
				Label mylbname=(Label)e.Item.FindControl("labExamName");
				// For example, a 40-character name shows its first 30 characters and an ellipsis,
				// with the full name in the title tooltip. Both branches HTML-encode the text.
				if (mylbname.Text.Length>30)
				{
					mylbname.Text="<a title='" + Server.HtmlEncode(mylbname.Text) + "'>" + Server.HtmlEncode(mylbname.Text.Substring(0,30))+"…</a>";
				}
				else
					mylbname.Text=Server.HtmlEncode(mylbname.Text);

				//截取科目
				if (e.Item.Cells[2].Text.Length>15)
				{
					// Cell 2 holds the subject name and is cut at 15 characters, in the same way
					// as the name.
					e.Item.Cells[2].Text="<a title='" + Server.HtmlEncode(e.Item.Cells[2].Text) + "'>" + Server.HtmlEncode(e.Item.Cells[2].Text.Substring(0,15))+"…</a>";
				}

				//控制浏览编辑连接
				Label mylblook=(Label)e.Item.FindControl("labLook");
				Label mylblactive=(Label)e.Item.FindControl("labActive");
				// The view link calls the client function ShowPaperInfo with the paper ID. The
				// edit link opens AddPaperInfo.aspx with the same ID.
				mylblook.Text="<a href='#' onclick=javascript:ShowPaperInfo('" + e.Item.Cells[4].Text + "');>" + mylblook.Text + "</a>";
				mylblactive.Text="<a href='AddPaperInfo.aspx?ID=" + e.Item.Cells[4].Text + "'>" + mylblactive.Text + "</a>";
				

			}	
		}

		//选中所有
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The mode is chosen by the link's text, which accepts either of the two spellings of
			// the select-all label.
			if(LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox mycheck = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Selecting all skips disabled checkboxes, while clearing below unchecks every
					// row.
					if(mycheck.Enabled==true)
						mycheck.Checked=true;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox mycheck = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					mycheck.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}



		#endregion

	}
}
