/*
 * Shows the signed-in user a paged grid of their type 'B' exam papers that still hold a
 * zero-scored rubric entry and total less than 100. Page_Load reads the exam cookies and sends the
 * browser back to Index.htm when the user code is missing. On a first request it calls LoadInfo
 * only when objFun.CheckInfo returns "Yes". LoadInfo reruns the query and rebinds the grid each
 * time; all paging handlers first set CurrentPageIndex and then call it, while ItemDataBound adds
 * hover colours and turns the first two cells into shortened links.
 */
namespace RalvoRa.LineStudyExam
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class FrmWoringList : System.Web.UI.Page
	{
		//Cookie定义
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;

		protected System.Web.UI.WebControls.DataGrid DataGridInfo;

		PublicFun objFun=new PublicFun();

		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;

		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImageStudyWCB;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得用户编码
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced at once by the request's cookie, so these fields are
			// null when the browser sent no such cookie.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
					
			if((myUserCode==null) || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the request, so the browser gets only the redirect script.
				Response.End();
			}
			else
			{
				// Only ExamUserCode was null-checked, so these lines require the other four
				// cookies to be present as well.
				myUserCode.Value =Server.UrlDecode(myUserCode.Value);
				myUserName.Value =Server.UrlDecode(myUserName.Value);
				myDeptID.Value =Server.UrlDecode(myDeptID.Value);
				myUserSex.Value =Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// Data is loaded on the first request only; later postbacks rebind only through
				// the paging handlers below.
				if (!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
						LoadInfo();
				}
			}

		}
		private void LoadInfo()
		{
			//定义连结串
			string strSql="";
			strSql="select a.PaperID,a.ExamName,a.Subject,a.StartTime,a.EndTime,ROUND(a.GetCountFen,2) as GetCountFen,a.Flag as FlagInfo from ExamUser a,CheckPaper b where b.UserCode=a.UserCode and b.PaperID=a.PaperID and "; 
			// A row qualifies when any of the nine rubric columns contains a 0 directly before a
			// pipe, for example '0|5|' or '10|'.
			strSql=strSql + "(b.RubricSFen like '%0|%' or RubricDFen like '%0|%' or RubricBFen like '%0|%' or RubricFFen like '%0|%' or RubricAFen like '%0|%' or RubricCFen like '%0|%' or RubricTFen like '%0|%' or RubricANFen like '%0|%' or RubricOFen like '%0|%') and ";
			// Rows flagged A or B and full scores of 100 are left out; the user code is bound as
			// the @UserCode parameter below.
			strSql=strSql + "(a.Flag<>'A' and a.Flag<>'B') and a.ExamType='B' and a.GetCountFen<>100 and a.UserCode=@UserCode  order by a.PaperID desc";
		
			//定义连接变量
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConn);
			myCommand.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet myDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed.
			myCommand.Fill(myDataSet,"ExamUser");
			// The full result is bound, and the grid shows the slice for CurrentPageIndex, so that
			// index must be set before this call.
			DataGridInfo.DataSource=myDataSet.Tables["ExamUser"].DefaultView;
			DataGridInfo.DataBind();

			//当前第几页
			labNowPage.Text="当前第<font color='#0000C0'><B>" + Convert.ToString(DataGridInfo.CurrentPageIndex+1) + "</B></font>页" ;
			// Example: 23 rows at a page size of 10 give PageCount 3, and the label reads 23
			// records, 3 pages.
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>" + Convert.ToString(myDataSet.Tables["ExamUser"].Rows.Count) + "</b></font>&nbsp;条记录&nbsp;" + "<font color='#0000C0'><b>" + Convert.ToString(DataGridInfo.PageCount) + "</b></font>&nbsp;页&nbsp;&nbsp;";
			
			myCommand.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid keeps no data source across postbacks, so the new index is shown only after
			// LoadInfo rebinds.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//首先判断是否是DataGrid的Item或AlternatingItem，因为Header或Footer不能当作数据源的的项绑定到DataGrid
			if (e.Item.ItemIndex != -1)
			{
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				
				//当鼠标移开时根据奇偶行进行不同的自定义属性操作
				if(e.Item.ItemIndex%2==0)
				{
					//由于单数行与标题属性是相同的，故在自定义属性时也要定义成标题属性
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					//双数行采用数据类属性
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");//自定义属性，该值为数据类的颜色值
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");//自定义属性，该值为标题的颜色值
			}

			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				string strTemp="";
				// The text of cell 6 becomes the PaperID query value of the link built for cell 0.
				strTemp="href='LookSelfPaper.aspx?PaperID="+ e.Item.Cells[6].Text +"'";
				// Text over 10 characters is cut to 10 plus an ellipsis with the full text in the
				// tooltip; shorter text is decoded before encoding so entities already in the cell
				// are not encoded twice.
				if(e.Item.Cells[1].Text.Length>10)
					e.Item.Cells[1].Text="<a title='"+ Server.HtmlEncode(e.Item.Cells[1].Text) +"'>" + Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,10)) + "…</a>";
				else
					e.Item.Cells[1].Text="<a title='"+ Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)) +"'>" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)) + "</a>";
				
				// Same scheme at 30 characters, and the link opens the paper in a new window.
				if(e.Item.Cells[0].Text.Length>30)
					e.Item.Cells[0].Text="<a "+ strTemp + " title='"+ Server.HtmlEncode(e.Item.Cells[0].Text) +"' Target='_blank'>" + Server.HtmlEncode(e.Item.Cells[0].Text.Substring(0,30)) + "...</a>";
				else
					e.Item.Cells[0].Text="<a " + strTemp + " title='"+ Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text)) +"' Target='_blank'>" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text)) + "</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Guards against a negative index on the first page.
			if (DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex - 1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// On the last page this does nothing, since no higher index exists.
			if (DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount - 1)
			{
				DataGridInfo.CurrentPageIndex = DataGridInfo.CurrentPageIndex + 1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount -1;
			LoadInfo();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired before base.OnInit so that Page_Load is attached before the Load
			// event fires.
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
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
