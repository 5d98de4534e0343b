/*
 * Lists the study plans assigned to the user named by the ExamUserCode cookie in a paged DataGrid,
 * with an optional filter. Page_Load sends the browser to Index.htm when that cookie is missing;
 * otherwise it decodes the user cookies and binds once. Every search and paging handler sets
 * CurrentPageIndex and then calls LoadInfo, which re-queries all rows and rebinds. ItemDataBound
 * rewrites each row's cells by position: a progress percentage, a date range, and a title link
 * that is active only inside the plan's date window.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Configuration;
	using System.Web.UI.WebControls;

	/// <summary>
	/// 考试安排
	/// </summary>
	public class FrmStudyList : System.Web.UI.Page
	{
		/// <summary>
		/// Login cookies are read again on each request; each field stays null if the browser did
		/// not send that cookie.
		/// </summary>
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		private PublicFun objFun=new PublicFun();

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

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			if (myUserCode==null || myUserCode.Value=="")
			{
				// Response.End stops the page here, so the else branch runs only for a user with a
				// non-empty code cookie.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The other four cookies are assumed present whenever ExamUserCode is; a missing
				// one throws NullReferenceException here.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					LoadInfo();
					txtQuery.Attributes.Add("onkeydown","SubmitKeyClick('ImgButQuery');");
				}
			}
		}

		/// <summary>
		/// 加载信息
		/// </summary>
		private void LoadInfo()
		{
			string strSearch="";
			// Every matching row is fetched on each call, and the DataGrid's own paging then shows
			// the slice for CurrentPageIndex.
			strSearch="select a.PlanStartTime,a.PlanEndTime,c.CountTime,a.StudyLongTime,c.CountTime/a.StudyLongTime as CountStudy,a.StudyDocID,a.StudyType,a.ID,a.PlanName,a.StudyLongTime,b.UserName,a.InputTime from StudyPlanInfo a,UserInfo b,StudyUser c  where c.UserCode=@UserCode and c.PlanID=a.ID and a.InputMan=b.UserCode ";
			if(txtQuery.Text.Trim()!="")
			{
				// The column name comes directly from the DDLQuery item value, and the search text
				// passes through objFun.CheckString before it is placed in a LIKE '%…%' pattern.
				strSearch+=" and "+DDLQuery.SelectedItem.Value+" like '%"+objFun.CheckString(txtQuery.Text.Trim())+"%'";
			}
			strSearch+="  order by a.ID desc";
			String strConnection=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection SqlConnectionObj =new global::System.Data.SqlClient.SqlConnection(strConnection);
			SqlDataAdapter MyCommand = new SqlDataAdapter(strSearch, SqlConnectionObj);
			MyCommand.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet dsPageContents = new DataSet();
			MyCommand.Fill(dsPageContents,"StudyPlanInfo");
			DataGridInfo.DataSource=dsPageContents.Tables["StudyPlanInfo"].DefaultView;
			DataGridInfo.DataBind();
			labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			// This counts all fetched rows, not only the rows on the current page.
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+dsPageContents.Tables["StudyPlanInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";

			MyCommand.Dispose();
			dsPageContents.Dispose();
			SqlConnectionObj.Dispose();
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes back to page 0 because the new filter may produce fewer pages than the current
			// index.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(DataGridInfo.CurrentPageIndex>0)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
					LoadInfo();
				}
			}
			catch
			{
				// If binding fails, for instance because the stored index no longer fits the
				// fetched rows, the grid falls back to page 0.
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
					LoadInfo();
				}
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
				LoadInfo();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try
			{
				DataGridInfo.CurrentPageIndex=e.NewPageIndex;
				LoadInfo();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo();
			}
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header and footer, so only data rows get hover colours; the
			// other branch stores oldValue and singleValue on the grid for the rows' onmouseout
			// script to restore.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex%2==0)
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

			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				///计算日期
				e.Item.Cells[4].Text=e.Item.Cells[10].Text+"--"+e.Item.Cells[11].Text;
				double intTmpUseTime=System.Convert.ToDouble(e.Item.Cells[8].Text.Trim());
				double intSubjectTime=System.Convert.ToDouble(e.Item.Cells[9].Text.Trim());
				// Cells[8] divided by 60 is compared with Cells[9]. Values 90 and 2 give
				// 90/60/2*100 = 75.00%, shown in red since 90 < 120; 150 and 2 give 125.00% in
				// green. A zero in Cells[9] gives Infinity or NaN, not an exception.
				double intPer=System.Convert.ToDouble(intTmpUseTime/60/intSubjectTime*100);
				if(intTmpUseTime>=intSubjectTime*60)
					e.Item.Cells[1].Text="<font color=green>"+intPer.ToString("0.00")+"%</font>";
				else
					e.Item.Cells[1].Text="<font color=red>"+intPer.ToString("0.00")+"%</font>";
				e.Item.Cells[2].Text=e.Item.Cells[2].Text+"小时";

				Label labTitleInfo=(Label)e.Item.Cells[1].FindControl("labTitleInfo");
				// The encoded title is kept in strTitleInfo for use as the link's title attribute.
				labTitleInfo.Text=Server.HtmlEncode(labTitleInfo.Text);
				string strTitleInfo=labTitleInfo.Text.Trim();

				DateTime PlanStartTime=System.Convert.ToDateTime(e.Item.Cells[10].Text);
				DateTime PlanEndTime=System.Convert.ToDateTime(e.Item.Cells[11].Text);
				// Outside the start–end window the label is disabled and wrapped in an anchor with
				// no href, whose tooltip shows the valid period.
				if(System.DateTime.Now<PlanStartTime)
				{
					labTitleInfo.Enabled=false;
					labTitleInfo.Text="<a title='学习有效期："+e.Item.Cells[10].Text+"--"+e.Item.Cells[11].Text+"'>"+labTitleInfo.Text+"</a>";
				}
				if(System.DateTime.Now>PlanEndTime)
				{
					labTitleInfo.Enabled=false;
					labTitleInfo.Text="<a title='学习有效期："+e.Item.Cells[10].Text+"--"+e.Item.Cells[11].Text+"'>"+labTitleInfo.Text+"</a>";
				}
				if(labTitleInfo.Enabled)
				{
					// StudyType "A" links to ShowSStudyDocInfo and any other value to
					// ShowLStudyDocInfo, passing the plan ID from Cells[5] and the document ID
					// from Cells[7].
					if(e.Item.Cells[6].Text.Trim()=="A")
						labTitleInfo.Text="<a href='ShowSStudyDocInfo.aspx?PlanID="+e.Item.Cells[5].Text+"&DocID="+e.Item.Cells[7].Text+"' title='"+strTitleInfo+"'>"+labTitleInfo.Text+"</a>";
					else
						labTitleInfo.Text="<a href='ShowLStudyDocInfo.aspx?PlanID="+e.Item.Cells[5].Text+"&DocID="+e.Item.Cells[7].Text+"' title='"+strTitleInfo+"'>"+labTitleInfo.Text+"</a>";
				}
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
	}
}
