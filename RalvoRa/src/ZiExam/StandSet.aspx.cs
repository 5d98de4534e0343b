/*
 * Maintains the ZiStandInfo table (post, age range, level name, PassNum and FenValue) through a
 * paged DataGrid, with an add form, inline editing and multi-row delete. Page_Load runs first on
 * every request: it reads the login cookies, sends users without a user code back to Index.htm,
 * and reloads the ManagRubric permission into strManagPower before any click handler runs. Add,
 * update and delete check that strManagPower is "Y". Paging and edit handlers only change grid
 * state (CurrentPageIndex, EditItemIndex) and then call LoadInfo, which re-reads the whole table
 * and rebinds, so the grid always reflects the database after each change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// StandSet 的摘要说明。
	/// </summary>
	public class StandSet : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageRubric;
		protected System.Web.UI.WebControls.Image ImageStand;
		protected System.Web.UI.WebControls.Image ImageGrade;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.TextBox txtWorker;
		protected System.Web.UI.WebControls.TextBox txtAgeStart;
		protected System.Web.UI.WebControls.TextBox txtAgeEnd;
		protected System.Web.UI.WebControls.TextBox txtLevelName;
		protected System.Web.UI.WebControls.TextBox txtPassNum;
		protected System.Web.UI.WebControls.Image ImageParmSet;
		protected System.Web.UI.WebControls.TextBox txtFenValue;
		/// <summary>
		/// Login details read from cookies in Page_Load and URL-decoded there before use.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;

		/// <summary>
		/// A value of "Y" makes the select-all captions go through ConvertGBBig.
		/// </summary>
		HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Starts as "N" so the write actions stay blocked unless the per-request lookup in
		/// Page_Load returns "Y".
		/// </summary>
		string strManagPower="N";
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is immediately replaced by the request's cookie, so these fields
			// are null when the browser did not send that cookie; only myUserCode is tested below.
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

			// With no user code the whole frame set goes to Index.htm and Response.End stops the
			// request before any event handler runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// Single quotes are doubled so the user code stays inside the SQL string literal;
				// the ManagRubric value returned becomes the permission flag for this request.
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");
				// FenValue is reset to "100" and locked on every request, so new rows are always
				// inserted with a total of 100.
				txtFenValue.Enabled=false;
				txtFenValue.Text="100";

				if(!IsPostBack)
				{

					// When CheckInfo does not return "Yes", an alert is written and the grid is
					// never bound on first load.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
						return;
					}


					// The browser confirm returns false on Cancel, which stops the postback, so
					// LBDel_Click runs only after the user agrees.
					LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}"); 
					LoadInfo();
				}
				
			}
			

		}

		/// <summary>
		/// Loads every ZiStandInfo row, newest ID first, and binds the full view; the DataGrid
		/// shows only the slice for CurrentPageIndex, so each page change re-reads the whole table.
		/// For example, with 25 rows and a page size of 10, PageCount is 3 and page index 2 shows
		/// rows 21 to 25.
		/// </summary>
		private void LoadInfo()
		{
			string sql="";
			sql="select * from ZiStandInfo  order by ID desc";
			string ConnStr=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection mycn=new SqlConnection(ConnStr);
			SqlDataAdapter da=new SqlDataAdapter(sql,mycn);     
			DataSet ds=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			da.Fill(ds,"RubricInfo");
			DataGridInfo.DataSource=ds.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();

			// CurrentPageIndex is zero-based, so one is added for display: index 0 shows as page
			// 1.
			labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ds.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString() +"</b></font>&nbsp;页&nbsp;&nbsp;";
			da.Dispose();
			ds.Dispose();
			mycn.Dispose();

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
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
			this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
			this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Checks permission and then each field in turn, stopping at the first failure with an
		/// alert, before inserting a new row.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(strManagPower!="Y")
			{
				Response.Write("<script>alert('试题总管理权限未开放！')</script>");
				return;
			}
			if(txtWorker.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入岗位名称！')</script>");
				return;
	
			}

			if(txtAgeStart.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入起始年龄！')</script>");
				return;
	
			}
			if(txtAgeEnd.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入终止年龄！')</script>");
				return;
	
			}
			// Convert.ToInt16 throws for non-numeric text or values outside -32768 to 32767; a
			// start of 30 with an end of 25 is rejected here.
			if(Convert.ToInt16(txtAgeStart.Text.Trim())>Convert.ToInt16(txtAgeEnd.Text.Trim()))
			{
				Response.Write("<script>alert('起始年龄不能大于终止年龄！')</script>");
				return;
	
			}
			if(txtLevelName.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入级别名称！')</script>");
				return;
	
			}
			if(txtPassNum.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入通字字数！')</script>");
				return;
	
			}
			if(txtFenValue.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入总分值！')</script>");
				return;
	
			}
			

			string StrInsert;
			// Text fields have single quotes doubled; the ages go in as the trimmed text that
			// passed the Int16 parse above; PassNum and FenValue pass through Convert.ToInt32, so
			// non-numeric input throws before any SQL runs.
			StrInsert="insert into ZiStandInfo(Worker,AgeStart,AgeEnd,LevelName,PassNum,FenValue) values('"+txtWorker.Text.Trim().Replace("'","''")+"',"+txtAgeStart.Text.Trim()+","+txtAgeEnd.Text.Trim()+",'"+txtLevelName.Text.Trim().Replace("'","''")+"',"+Convert.ToInt32(txtPassNum.Text.Trim())+","+Convert.ToInt32(txtFenValue.Text.Trim())+")";
			objFun.ExecuteSql(StrInsert);

			// The grid is reloaded so the new row appears first, then the form is cleared, with
			// FenValue going back to its fixed 100.
			LoadInfo();
			txtWorker.Text="";
			txtAgeStart.Text="";
			txtAgeEnd.Text="";
			txtLevelName.Text="";
			txtPassNum.Text="";
			txtFenValue.Text="100";
			
			
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index from dropping below 0 on the first page.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// PageCount comes from the last bind, so the guard stops on the last page; for
			// example, with PageCount 3 the index cannot pass 2.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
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

		/// <summary>
		/// Handles the grid's own pager links, which supply the target page in NewPageIndex.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows; those stamp the grid with the
			// oldValue and singleValue colours that data rows read back in onmouseout to restore
			// their background.
			if(e.Item.ItemIndex!=-1) 
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even rows restore from singleValue and odd rows from oldValue; both are white,
				// so every row returns to #FFFFFF after hover.
				if((e.Item.ItemIndex%2) ==0)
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


			// In the row being edited, cells 1 to 6 hold the bound columns' TextBoxes as their
			// first control, so this index order must match the grid's column layout.
			if(e.Item.ItemType==ListItemType.EditItem)
			{
				TextBox txtWorker=(TextBox)e.Item.Cells[1].Controls[0];
				TextBox txtAgeStart=(TextBox)e.Item.Cells[2].Controls[0];
				TextBox txtAgeEnd=(TextBox)e.Item.Cells[3].Controls[0];
				TextBox txtLevelName=(TextBox)e.Item.Cells[4].Controls[0];
				TextBox txtPassNum=(TextBox)e.Item.Cells[5].Controls[0];
				TextBox txtFenValue=(TextBox)e.Item.Cells[6].Controls[0];

				txtWorker.CssClass="text";
				txtAgeStart.CssClass="text";
				txtAgeEnd.CssClass="text";
				txtLevelName.CssClass="text";
				txtPassNum.CssClass="text";
				txtFenValue.CssClass="text";

				
				txtAgeStart.MaxLength=3;
				txtAgeEnd.MaxLength=3;
				txtAgeStart.Width=Unit.Pixel(50);
				txtAgeEnd.Width=Unit.Pixel(50);
				txtLevelName.Width=Unit.Pixel(100);
				txtPassNum.Width=Unit.Pixel(50);
				txtFenValue.Width=Unit.Pixel(50);
				txtFenValue.Enabled=false;


				// Keypresses outside character codes 48 to 57 (the digits 0 to 9) are dropped,
				// while pasting and the input method editor are disabled, so these boxes accept
				// only typed digits.
				txtAgeStart.Attributes.Add("onpaste"," return false");
				txtAgeStart.Attributes.Add("style"," IME-MODE: disabled");
				txtAgeStart.Attributes.Add("onkeypress"," javascript:if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;");
				
				txtAgeEnd.Attributes.Add("onpaste"," return false");
				txtAgeEnd.Attributes.Add("style"," IME-MODE: disabled");
				txtAgeEnd.Attributes.Add("onkeypress"," javascript:if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;");
				
				txtPassNum.Attributes.Add("onpaste"," return false");
				txtPassNum.Attributes.Add("style"," IME-MODE: disabled");
				txtPassNum.Attributes.Add("onkeypress"," javascript:if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;");
				
				txtFenValue.Attributes.Add("onpaste"," return false");
				txtFenValue.Attributes.Add("style"," IME-MODE: disabled");
				txtFenValue.Attributes.Add("onkeypress"," javascript:if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;");
			}
			
		}

		/// <summary>
		/// Toggles on the current caption and accepts both the simplified and traditional forms,
		/// since ConvertGBBig may have changed it; selecting skips disabled checkboxes, while
		/// clearing unchecks all of them.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if(LBSelect.Text=="选中所有" ||LBSelect.Text=="選中所有")
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cb_select=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(cb_select.Enabled)
						cb_select.Checked=true;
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
					CheckBox cb_select=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					cb_select.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Deletes every checked row on the current page by the ID held in cell 8, using one open
		/// connection and a parameterised command per row.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			if(strManagPower!="Y")
			{
				Response.Write("<script>alert('试题总管理权限未开放！')</script>");
				return;
			}
			int iChe=0;
			string ConnStr=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(ConnStr);
			myConn.Open();
			SqlCommand myComm=null;



			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox cb_select=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(cb_select.Checked)
				{
					iChe+=1;

					myComm=new SqlCommand("delete  from ZiStandInfo where ID=@ID",myConn);
					myComm.Parameters.AddWithValue("@ID",DataGridInfo.Items[i].Cells[8].Text.Trim());
					myComm.ExecuteNonQuery();

				}
			}

			myConn.Close();
			myConn.Dispose();

			// If every row on the page was deleted, the index returns to the first page; for
			// example, deleting all 4 rows of page 3 shows page 1.
			if(DataGridInfo.Items.Count==iChe)
				DataGridInfo.CurrentPageIndex=0;

			// The caption is reset to the simplified text whatever the user's style setting.
			LBSelect.Text="选中所有";
			LoadInfo();
	
		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting EditItemIndex to -1 leaves edit mode; LoadInfo rebinds so the row renders as
			// read-only again.
			DataGridInfo.EditItemIndex=-1;
			LoadInfo();	
		}

		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// EditItemIndex is set before LoadInfo so the rebind renders the clicked row with
			// TextBoxes, which ItemDataBound then formats.
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;//刷新前修改EditItemIndex
			LoadInfo();	//刷新
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(strManagPower!="Y")
			{
				Response.Write("<script>alert('试题总管理权限未开放！')</script>");
				return;
			}
			// Cell 8 holds the row ID; Convert.ToInt32 throws if that cell is not numeric.
			int ID=Convert.ToInt32(e.Item.Cells[8].Text.Trim());
			TextBox txtWorker=(TextBox)e.Item.Cells[1].Controls[0];
			TextBox txtAgeStart=(TextBox)e.Item.Cells[2].Controls[0];
			TextBox txtAgeEnd=(TextBox)e.Item.Cells[3].Controls[0];
			TextBox txtLevelName=(TextBox)e.Item.Cells[4].Controls[0];
			TextBox txtPassNum=(TextBox)e.Item.Cells[5].Controls[0];
			TextBox txtFenValue=(TextBox)e.Item.Cells[6].Controls[0];

			
			// Uses the same checks, in the same order, as the add form.
			if(txtWorker.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入岗位名称！')</script>");
				return;
			}
			if(txtAgeStart.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入起始年龄！')</script>");
				return;
	
			}
			if(txtAgeEnd.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入终止年龄！')</script>");
				return;
	
			}
			if(Convert.ToInt16(txtAgeStart.Text.Trim())>Convert.ToInt16(txtAgeEnd.Text.Trim()))
			{
				Response.Write("<script>alert('起始年龄不能大于终止年龄！')</script>");
				return;
	
			}
			if(txtLevelName.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入级别名称！')</script>");
				return;
	
			}
			if(txtPassNum.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入通字字数！')</script>");
				return;
	
			}
			if(txtFenValue.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入总分值！')</script>");
				return;
	
			}

			// Builds the UPDATE the same way as the insert: quotes doubled in text fields, ages as
			// the checked text, and the two counts passed through Convert.ToInt32.
			objFun.ExecuteSql("update ZiStandInfo set Worker='"+txtWorker.Text.Trim().Replace("'","''")+"',AgeStart="+txtAgeStart.Text.Trim()+",AgeEnd="+txtAgeEnd.Text.Trim()+",LevelName='"+txtLevelName.Text.Trim().Replace("'","''")+"',PassNum="+Convert.ToInt32(txtPassNum.Text.Trim())+",FenValue="+Convert.ToInt32(txtFenValue.Text.Trim())+" where ID="+ID);
			// Edit mode is cleared before the reload so the saved row shows read-only.
			DataGridInfo.EditItemIndex=-1;
			LoadInfo();	
		
		}
	}
}
