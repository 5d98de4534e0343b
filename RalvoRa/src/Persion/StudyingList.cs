/*
 * Shows the signed-in user's study records in a paged DataGrid, with an optional filter on a
 * column chosen in DDLQuery. Page_Load reads the identity cookies and sends a visitor with no
 * ExamUserCode back to Index.htm. On the first request it runs objFun.CheckInfo, relabels controls
 * through objFun.ConvertGBBig when the style cookie is "Y", and calls LoadInfo. The pager links,
 * the grid's own pager and the query button set DataGridInfo.CurrentPageIndex before calling
 * LoadInfo, which re-runs the query and rebinds. DataGridInfo_ItemDataBound runs during each bind
 * to add hover colours and turn each row's raw times into a percentage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

namespace RalvoRa.Persion
{
	/// <summary>
	/// StudyingList 的摘要说明。
	/// </summary>
	public class StudyingList : System.Web.UI.Page
	{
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
		protected System.Web.UI.WebControls.Image Image1;
	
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
		/// <summary>
		/// These are set from the request cookies on each Page_Load. The new HttpCookie made just
		/// before each lookup is replaced by the request's cookie, which is null when the browser
		/// sent none.
		/// </summary>
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun =new PublicFun();
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");//cookie
			myUserCode = Request.Cookies["ExamUserCode"];//cookie

			myUserName = new HttpCookie("ExamUserName");//cookie
			myUserName = Request.Cookies["ExamUserName"];//cookie

			myDeptID = new HttpCookie("ExamDeptID");//cookie
			myDeptID = Request.Cookies["ExamDeptID"];//cookie

			myUserStyle = new HttpCookie("ExamUserStyleInfo");//cookie
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];//cookie

			myUserSex = new HttpCookie("ExamUserSex");//cookie
			myUserSex = Request.Cookies["ExamUserSex"];//cookie

			// Only ExamUserCode is checked. Response.End stops the request here, so nothing below
			// runs for a visitor without it.
			if( myUserCode==null ||myUserCode.Value=="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else{
				// The values are decoded in place, so the later "Y" comparisons and the @UserCode
				// parameter see decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// Setup runs only on the first request. On postbacks the event handlers call
				// LoadInfo themselves, and label texts set here are carried in view state.
				if (!this.IsPostBack)
				{	
					// Any result other than "Yes" writes an alert and returns, so the grid is
					// never bound.
					if( objFun.CheckInfo()!="Yes" ){
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					// With style "Y", fixed captions and the current control texts go through
					// objFun.ConvertGBBig. The labels show 0 records, 0 pages and page 1 until
					// LoadInfo replaces them.
					if (myUserStyle.Value=="Y")
					{
						this.ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
						this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						this.LBFirstPage.Text=objFun.ConvertGBBig(this.LBFirstPage.Text);
						this.LBPrevPage.Text=objFun.ConvertGBBig(this.LBPrevPage.Text);
						this.LBNextPage.Text=objFun.ConvertGBBig(this.LBNextPage.Text);
						this.LBLastPage.Text=objFun.ConvertGBBig(this.LBLastPage.Text);
						for(int i=0;i<this.DDLQuery.Items.Count;i++)
							this.DDLQuery.Items[i].Text=objFun.ConvertGBBig(this.DDLQuery.Items[i].Text);
					}
					this.LoadInfo();
				}
			}
		}
		private void LoadInfo()
		{
			
			string strSql="";
			// CountStudy divides the user's CountTime by the plan's StudyLongTime. The three
			// tables are joined on plan ID and user code, and the rows are limited to the
			// signed-in user through @UserCode.
			strSql="select c.CountTime/a.StudyLongTime as CountStudy,a.ID,a.PlanName,a.StudyLongTime,b.UserName,c.CountTime,c.LoginIP,c.LastDate from StudyPlanInfo a,UserInfo b,StudyUser c " ;
			strSql=strSql+" where a.ID=c.PlanID and c.UserCode=b.UserCode and c.UserCode=@UserCode";
			if(txtQuery.Text.Trim()!="")
				strSql=strSql+" and "+this.DDLQuery.SelectedItem.Value+" like @QueryText";
			// Rows are ordered newest plan ID first.
			strSql=strSql+"  order by a.ID desc";

			//2、读取和显示数据表信息
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection DataConn = new System.Data.SqlClient.SqlConnection(strConn);
			System.Data.SqlClient.SqlDataAdapter ExaminationAdapter=new System.Data.SqlClient.SqlDataAdapter(strSql,DataConn);
			ExaminationAdapter.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserCode",myUserCode.Value));
			if(txtQuery.Text.Trim()!="")
				ExaminationAdapter.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@QueryText","%"+objFun.CheckString(this.txtQuery.Text.Trim())+"%"));
			//3、创建一个DataSet
			DataSet ExamDataSet =new DataSet();
			// Fill opens the closed connection and closes it again itself, so no explicit Open is
			// needed.
			ExaminationAdapter.Fill(ExamDataSet,"StudyPlanInfo");
			//4、绑定数据到DataGrid
			this.DataGridInfo.DataSource=ExamDataSet.Tables["StudyPlanInfo"].DefaultView;
			// Paging uses the CurrentPageIndex that the caller has already set. PageCount is
			// computed by this bind, so the labels are built after it.
			this.DataGridInfo.DataBind();
			if (myUserStyle.Value=="Y")
			{
				// The record count covers all matching rows, not just the page shown. The page
				// label is 1-based, so CurrentPageIndex 0 shows page 1.
				this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ExamDataSet.Tables["StudyPlanInfo"].Rows.Count.ToString()
					+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()
					+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				this.labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				this.labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+ExamDataSet.Tables["StudyPlanInfo"].Rows.Count.ToString()
					+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()
					+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			ExaminationAdapter.Dispose();
			ExamDataSet.Dispose();
			DataConn.Dispose();
		}

		/// <summary>
		/// The grid does not change pages by itself. The requested index is applied and then the
		/// data is bound again.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			
			this.LoadInfo();
		}
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items. Those set the grid's oldValue
			// and singleValue attributes, which the rows' onmouseout scripts read back to restore
			// their colour.
			if(e.Item.ItemIndex!=-1){
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows get the same white background but read different grid
				// attributes on mouse-out.
				if (e.Item.ItemIndex%2 == 0)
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
			else{
				this.DataGridInfo.Attributes.Add ("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add ("singleValue","#FFFFFF");
			}
			// Only data rows carry the bound cells read below.
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				Label objLabTitle=(Label)e.Item.Cells[0].FindControl("labTitleInfo");
				double long1=Convert.ToDouble(e.Item.Cells[5].Text.Trim());
				double long2=Convert.ToDouble(e.Item.Cells[6].Text.Trim());
				// The value is cell 5 divided by 60, divided by cell 6, times 100. For example,
				// 5400 and 60 give 5400/60/60*100 = 150.00, shown in green; anything under 100 is
				// red. Because this is double division, a 0 in cell 6 gives Infinity or NaN rather
				// than an exception.
				double countStudy=long1/60.0/long2*100;
				if(countStudy>=100)
					e.Item.Cells[1].Text="<font color=green>"+countStudy.ToString("0.00")+"%</font>";
				else
					e.Item.Cells[1].Text="<font color=red>"+countStudy.ToString("0.00")+"%</font>";
				// The title label's text is HTML-encoded. Cell 4's text is passed unchanged as the
				// ShowInfo argument.
				objLabTitle.Text="<a href='#' onclick=javascript:ShowInfo('"+e.Item.Cells[4].Text+"')>"+Server.HtmlEncode(objLabTitle.Text)+"</a>";
			} 
		

		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Prev does nothing on the first page, and Next does nothing on the last, so no reload
			// happens there.
			if( DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if( DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1) )
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Math.Max keeps the index at 0 when the grid has no pages; PageCount 0 would
			// otherwise give -1.
			DataGridInfo.CurrentPageIndex = Math.Max(DataGridInfo.PageCount-1,0);
			LoadInfo();		
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query restarts at page one, so the old index cannot point past the end of a
			// smaller result.
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();	
		}
	}
}
