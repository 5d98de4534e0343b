/*
 * Lists the exam papers assigned to the signed-in user for review in a paged DataGrid and lets the
 * user mark the selected ones as reviewed. Page_Load reads the user from cookies and sends the
 * browser to Index.htm when the user code is missing. It loads the CheckPaper power on every
 * request, and on first load it sets captions and calls LoadInfo. LoadInfo queries PaperInfo,
 * clamps the page index and rebinds the grid and counters. Each paging, select and check handler
 * changes state first and then calls LoadInfo again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration;

namespace RalvoRa.PaperInfo
{
	public class CheckPaperList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBCheck;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		protected System.Web.UI.WebControls.Image ImgRacingSet;

		/// <summary>
		/// Cookie fields are filled from the request in Page_Load, and their values are URL-decoded
		/// there before any other method reads them.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun = new PublicFun();

		/// <summary>
		/// Holds the user's CheckPaper power; anything other than "Y" makes LoadInfo return an
		/// empty list.
		/// </summary>
		string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//初始化Cookie

			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];

			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];

			// Only the user code cookie is tested; Response.End stops the page, so nothing below
			// runs for an anonymous request.
			if(myUserCode==null || myUserCode.Value=="")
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
				
				// Runs on postbacks too, because the paging and check handlers call LoadInfo,
				// which reads strPower. The user code has its quotes doubled because it is
				// concatenated into the SQL.
				strPower=objFun.GetValues("select CheckPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","CheckPaper");
				
				if(!IsPostBack)
				{
					// When objFun.CheckInfo does not return "Yes", only an alert is written, and
					// the grid is never loaded.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// With style "Y", every visible caption, column header and link text is
						// passed through objFun.ConvertGBBig, and the tab images are set.
						// Otherwise the markup text is kept.
						if(myUserStyle.Value=="Y")
						{
							// Returning false from the confirm cancels the LBCheck postback, so
							// LBCheck_Click only runs after the user agrees.
							LBCheck.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定审核通过所有选中信息吗")+"？')==false) return false;}");
						
							ImageRndPaper.ImageUrl = "../image/BigImg/Head/RandPaperA.gif";
							ImageCustomPaper.ImageUrl = "../image/BigImg/Head/UserPaperA.gif";
							ImageCheckPaper.ImageUrl = "../image/BigImg/Head/CheckPaperB.gif";
							ImageManagPaper.ImageUrl = "../image/BigImg/Head/ManagPaperA.gif";
							ImageTempletPaper.ImageUrl = "../image/BigImg/Head/TempletPaperA.gif";

							labRescordCount.Text = objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text = objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");

							LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text);

							DataGridInfo.Columns[0].HeaderText = objFun.ConvertGBBig("选中");
							DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("考试名称");
							DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("考试科目");
							DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("考试总分");
							DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("难易程度");
							DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("考试时间");
							DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("发布人员");
							DataGridInfo.Columns[7].HeaderText = objFun.ConvertGBBig("查看");
							LBSelect.Text = objFun.ConvertGBBig(LBSelect.Text);
							LBCheck.Text = objFun.ConvertGBBig(LBCheck.Text);
						}
						else
							LBCheck.Attributes.Add("onclick","javascript:{if(confirm('确定审核通过所有选中信息吗？')==false) return false;}");


						LoadInfo();
					}
				}
			}

		}
		/// <summary>
		/// Rebinds the grid from the database on each call, so callers set CurrentPageIndex or
		/// change data first.
		/// </summary>
		private void LoadInfo()
		{
			string l_strSql="";
			// Lists papers with IsCheck 'Yes' whose CheckMan equals the user code. The case
			// expression maps the letters A to E onto difficulty labels, and any other letter
			// gives NULL.
			l_strSql = "select ID,ExamName,SubjectName,PaperFen,InputMan,PaperDiff=case PaperDiff when 'A' then '难' when 'B' then '较难'  when 'C' then '中等' when 'D' then '较易' when 'E' then '容易'end,ExamTime from PaperInfo  where  IsCheck='Yes' and CheckMan=@CheckMan";

			// Without the power, the extra condition limits the result to the row with ID 0.
			if(strPower!="Y")
				l_strSql +=" and ID=0";
			
			l_strSql +=" order by ID ";

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(strConn);
	
			SqlDataAdapter myAdapter = new SqlDataAdapter(l_strSql,myConn);
			myAdapter.SelectCommand.Parameters.AddWithValue("@CheckMan",myUserCode.Value);
			DataSet ds=new DataSet();

			myAdapter.Fill(ds,"PaperInfo");

			int l_intRows = ds.Tables["PaperInfo"].Rows.Count;
			// Pulls the page index back when it lies past the data, for example after rows were
			// reviewed away. With a page size of 10 and 25 rows, index 3 gives 30 >= 25, so the
			// index becomes (25-1)/10 = 2. With no rows it becomes 0.
			if(DataGridInfo.CurrentPageIndex*DataGridInfo.PageSize>=l_intRows)
				DataGridInfo.CurrentPageIndex = l_intRows>0 ? (l_intRows-1)/DataGridInfo.PageSize : 0;

			DataGridInfo.DataSource = ds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();

			if(myUserStyle.Value=="Y")
			{
				// The counter shows the row count and the grid's PageCount, which DataBind has
				// just computed.
				labRescordCount.Text = objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+((DataSet)ds).Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text = objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+((DataSet)ds).Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myAdapter.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and control handlers are
			// attached before any of those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBCheck.Click += new System.EventHandler(this.LBCheck_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// Adds hover colouring to data rows and, for items and alternating items, truncates long
		/// text and builds the view link.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items. The header's pass stores the two
			// colours on the grid that the rows' onmouseout scripts read back.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if((e.Item.ItemIndex) % 2 == 0)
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


			if(e.Item.ItemType== ListItemType.AlternatingItem || e.Item.ItemType== ListItemType.Item)
			{
					
				Label labExamName = (Label)(e.Item.Cells[1].FindControl("labExamName"));
							
				// Names over 18 characters show their first 18 plus an ellipsis, with the full
				// name in the title tooltip. Both parts are HTML-encoded.
				if(labExamName.Text.Length>18)
				{
					labExamName.Text ="<a title='"+HttpUtility.HtmlEncode(labExamName.Text)+"'>"+HttpUtility.HtmlEncode(labExamName.Text.Substring(0,18))+"…</a>";
				}
				else
					labExamName.Text = HttpUtility.HtmlEncode(labExamName.Text);

				// The subject cell follows the same rule at 10 characters.
				if(e.Item.Cells[2].Text.Length>10)
				{
					e.Item.Cells[2].Text ="<a title='"+HttpUtility.HtmlEncode(e.Item.Cells[2].Text)+"'>"+HttpUtility.HtmlEncode(e.Item.Cells[2].Text.Substring(0,10))+"…</a>";
				}
				else
					e.Item.Cells[2].Text = HttpUtility.HtmlEncode(e.Item.Cells[2].Text);
			
				Label labLook = (Label)(e.Item.Cells[7].FindControl("labLook"));
				// Cell 8 carries the paper ID, which LBCheck_Click also reads as @ID.
				labLook.Text="<a href='#' onclick=javascript:ShowPaperInfo('"+e.Item.Cells[8].Text+"');>"+labLook.Text+"</a>";

			}
		}

		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The button's own text is the toggle state, and either of the two spellings counts as
			// "select all". Only enabled checkboxes are ticked, while clearing unticks all of
			// them.
			if(LBSelect.Text ==  "选中所有" || LBSelect.Text ==  "選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{	
					CheckBox l_CheckBoxSelect=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
					if(l_CheckBoxSelect.Enabled)
						l_CheckBoxSelect.Checked=true;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";

			
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{	
					CheckBox l_CheckBoxSelect=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
					l_CheckBoxSelect.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";

			}
		}

		/// <summary>
		/// Uses one connection for all checked rows. Each row runs its update and SysTip delete as
		/// a single batch, then writes a log entry through objFun.ExecuteSql.
		/// </summary>
		private void LBCheck_Click(object sender, System.EventArgs e)
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();

			SqlCommand myComm=null;

			string strSQL="";

			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox l_CheckBoxSelect=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));
				if(l_CheckBoxSelect.Checked)
				{
					// IsCheck becomes 'No' and CheckMan takes the user name rather than the code,
					// so the row no longer matches LoadInfo's filter and drops out of the list
					// after the reload.
					strSQL="Update PaperInfo set IsCheck='No',CheckMan=@CheckMan where ID=@ID";
					strSQL+= ";Delete from SysTip where FormTable='PaperInfo' and GetNumber=@GetNumber and FormID=@ID";

					myComm = new SqlCommand(strSQL,myConn);
					myComm.Parameters.AddWithValue("@CheckMan",myUserName.Value);
					myComm.Parameters.AddWithValue("@GetNumber",myUserCode.Value);
					myComm.Parameters.AddWithValue("@ID",DataGridInfo.Items[i].Cells[8].Text.Trim());
					myComm.ExecuteNonQuery();

					// The user name is quote-doubled because this statement is built as a string.
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('审核考试试卷信息！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
				}
			}
			myConn.Close();
			myConn.Dispose();

			// Reloads after the updates so reviewed rows vanish. The select button is reset
			// because the reload leaves every checkbox unticked.
			LoadInfo();
			
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";

		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Guarded so the page index never goes below 0, and a click on the first page does
			// nothing.
			if(DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Stops at the last page. PageCount comes from the most recent bind.
			if(DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex +1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to PageCount-1. LoadInfo then clamps the index if the row count has shrunk
			// since that bind.
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount-1;
			LoadInfo();
		}
	}
}
