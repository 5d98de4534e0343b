/*
 * Shows the signed-in user's score records as a searchable, paged grid, along with the sum of
 * their scores. Page_Load reads the login cookies and sends the browser to Index.htm when the user
 * code is missing. On the first request it binds the grid only when objFun.CheckInfo() returns
 * "Yes". Every paging or search handler first sets DataGridInfo.CurrentPageIndex and then calls
 * LoadInfo. LoadInfo re-runs the query, rebinds the grid and rewrites the count and page labels
 * for that index.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace RalvoRa.Persion
{
	public class FrmStudyFen : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageExamHistory;
		protected System.Web.UI.WebControls.Image ImgStudyFen;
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
		protected System.Web.UI.WebControls.Label labCountFen;
		private HttpCookie myUserCode=null,myUserName=null,myUserSex=null,myDeptID=null,myUserStyle=null;
		private PublicFun objFun=new PublicFun();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			// Only the user code cookie is checked here. Response.End stops the request, so no
			// cookie decoding or binding runs for a visitor without it.
			if(myUserCode==null||myUserCode.Value=="")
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
				// Postbacks skip this step because the paging and search handlers call LoadInfo
				// themselves.
				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000电话进行授权！')</script>");
					else
					{
						this.LoadInfo();
					}			
				}
			}
		}    
		/// <summary>
		/// Runs two queries with the same optional filter. The first is a scalar sum of StudyFen
		/// shown in labCountFen, and the second is the row query bound to the grid. The filter
		/// compares the column chosen in DDLQuery against the search text with a substring match.
		/// Single quotes are removed from the search text before it is concatenated.
		/// </summary>
		private void LoadInfo()    
		{
			string strSQL="";		
			string  strSQLCount = "select Sum(StudyFen) as CountFen from UserStudyFen where UserCode='"+myUserCode.Value.Replace("'","''")+"'";
			strSQL="select UserCode,ExamStudyName,StudyFen,InputDate,FormName=case ExamOrStudy when 'E' then '考试' when 'S' then '学习'end from UserStudyFen where UserCode=@UserCode";
			if(this.txtQuery.Text.Trim()!="")			
			{
				strSQL=strSQL+" and "+QuoteColumnName(this.DDLQuery.SelectedItem.Value)+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";
				strSQLCount=strSQLCount+" and "+QuoteColumnName(this.DDLQuery.SelectedItem.Value)+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";
			}	
			labCountFen.Text = objFun.GetValues(strSQLCount,"CountFen");				
			// A user with no matching rows gets an empty sum back, so the label falls back to "0分"
			// rather than showing blank.
			if(labCountFen.Text.Trim()=="")
				labCountFen.Text = "0分";
			// Rows come back with the highest ID first.
			strSQL+="  order by ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter sqlCMD=new SqlDataAdapter(strSQL,conn);
			sqlCMD.SelectCommand.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			DataSet objDataSet=new DataSet();
			sqlCMD.Fill(objDataSet,"ExamUser");
			this.DataGridInfo.DataSource=objDataSet.Tables["ExamUser"].DefaultView;
			this.DataGridInfo.DataBind();
			// When ExamUserStyleInfo is "Y", the fixed label text goes through
			// objFun.ConvertGBBig. The record count is the total row count of the filtered set,
			// not the rows on the current page. PageCount is read after DataBind, so it reflects
			// that set.
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["ExamUser"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+System.Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["ExamUser"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}	
			sqlCMD.Dispose();
			objDataSet.Dispose();
			conn.Dispose();			
		}
		/// <summary>
		/// Wraps a column name in brackets and doubles any closing bracket inside it, so the name
		/// stays one bracketed identifier. For example, a]b becomes [a]]b].
		/// </summary>
		private static string QuoteColumnName(string name)
		{
			return "["+name.Trim().Replace("]","]]")+"]";
		}
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			this.LoadInfo();			
		}

		/// <summary>
		/// Items with ItemIndex -1, such as the header, store the oldValue and singleValue
		/// attributes on the grid's table. Data rows read those attributes back in onmouseout to
		/// restore their colour after the hover colour. For example, ItemIndex 3 gives (3+2)%2 = 1
		/// and uses oldValue, while even indexes use singleValue. Both colours are white here.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(((e.Item.ItemIndex+2) % 2 == 0)) 
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{				   
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{														 
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
		}

		/// <summary>
		/// The guard keeps the index from going below zero.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex>0)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
				this.LoadInfo();				
			}
		}

		/// <summary>
		/// The guard stops at the last page of the most recent bind.
		/// </summary>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex<this.DataGridInfo.PageCount-1)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex+1;
				this.LoadInfo();					
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount-1;
			this.LoadInfo();				
		}
		/// <summary>
		/// A new search returns to page 0 so a smaller result set is not shown at a page index past
		/// its end.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the control handlers and Page_Load before the base Init
		/// runs, so they are in place for the Load and postback events.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
	}
}
