/*
 * Serves a page for managing time windows kept as rows in the Restrict table with Flag 'B'.
 * Page_Load reads the login cookies and sends users without a user code back to Index.htm. It also
 * reads the user's ManagSysSet permission into strPower on every request, including postbacks, and
 * on the first request calls LoadTimeInfo to fill the grid. The add and delete handlers run after
 * Page_Load, so they rely on strPower already being set. They write to Restrict, rebind the grid
 * through LoadTimeInfo and add a row to SysLogInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// ManagTime 的摘要说明。
	/// </summary>
	public class ManagTime : System.Web.UI.Page
	{
		
		/// <summary>
		/// Set from request cookies in Page_Load; each is null when the browser did not send that
		/// cookie.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;		
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load reads the UserPower row; the add and delete handlers only act
		/// when it is "Y".
		/// </summary>
		String strPower="N";

		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.WebControls.Image ImgManagLogo;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labSetTimeTip;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.Image ImgSysLog;
		protected System.Web.UI.WebControls.Image RubicTypeDim;
		protected System.Web.UI.WebControls.DropDownList DDLStartH;
		protected System.Web.UI.WebControls.DropDownList DDLStartM;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList DDLEndH;
		protected System.Web.UI.WebControls.DropDownList DDLEndM;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.Image ImgSetSys;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面		
			this.myUserCode = new HttpCookie("ExamUserCode");			
			// Replaces the HttpCookie created on the line above with the request's own cookie, or
			// null if the browser did not send one.
			myUserCode = Request.Cookies["ExamUserCode"];
			this.myUserName = new HttpCookie("ExamUserName");			
			myUserName = Request.Cookies["ExamUserName"];
			this.myDeptID = new HttpCookie("ExamDeptID");			
			myDeptID = Request.Cookies["ExamDeptID"];
			this.myUserStyle = new HttpCookie("ExamUserStyleInfo");			
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex = new HttpCookie("ExamUserSex");			
			myUserSex = Request.Cookies["ExamUserSex"];
			//若用户没有登陆则跳转到登陆界面
			if (myUserCode==null || myUserCode.Value=="")			
			{
				// Sends the top frame to Index.htm, and Response.End stops the request so no
				// further page code runs.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");				
				Response.End();
			}
			else
			{
				// Only ExamUserCode is checked for null, so the other four cookies must be present
				// whenever it is.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// The user code is escaped with SqlText before it goes into the query text.
				strPower=objFun.GetValues("select ManagSysSet from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","ManagSysSet");
				if (!IsPostBack)
				{
					// If CheckInfo does not return "Yes", the grid is not loaded and an alert is
					// shown instead.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// For style "Y", the image URLs change and the fixed labels and grid texts
						// are passed through objFun.ConvertGBBig.
						if (myUserStyle.Value=="Y")
						{
							ImgManagTime.ImageUrl="../image/BigImg/Head/SetNotTimeB.gif";
							ImgManagIP.ImageUrl="../image/BigImg/Head/SetNotIPA.gif";
							ImgExamWarn.ImageUrl="../image/BigImg/Head/ExamWarinInfoA.gif";
							RubicTypeDim.ImageUrl="../image/BigImg/Head/RubicTypeDimA.gif";
							ImgSysLog.ImageUrl="../image/BigImg/Head/SysLogA.gif";
							ImgButAdd.ImageUrl="../image/bigImg/button/butadd.gif";
							labSetTimeTip.Text=objFun.ConvertGBBig(labSetTimeTip.Text);
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("起始时间");	
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("终止时间");	
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("删除");	
							DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
							DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
						}
						LoadTimeInfo();
					}
				}	
			}					
		}
		/// <summary>
		/// Reads every Flag 'B' row, newest ID first, and binds them to DataGridInfo with a confirm
		/// prompt on each delete link.
		/// </summary>
		private void LoadTimeInfo()
		{
			String connString=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(connString);			
			SqlDataAdapter myCommand = new SqlDataAdapter("select * from [Restrict] where Flag='B' order by ID desc", myConn);
            DataSet ds = new DataSet();
            myCommand.Fill(ds, "Restrict");			
			int rowCount=ds.Tables["Restrict"].Rows.Count;
			// Pulls the page index back when rows were removed. With PageSize 10, 20 rows and
			// index 2, 2*10>=20, so the index becomes (20-1)/10=1. With 0 rows it becomes
			// Math.Max(0,-1/10)=0.
			if (DataGridInfo.CurrentPageIndex>0 && DataGridInfo.CurrentPageIndex*DataGridInfo.PageSize>=rowCount)
				DataGridInfo.CurrentPageIndex=Math.Max(0,(rowCount-1)/DataGridInfo.PageSize);
			DataGridInfo.DataSource =ds.Tables["Restrict"].DefaultView;
			DataGridInfo.DataBind();
			
			// After DataBind, Items holds only the rows of the current page, so only those delete
			// links get the prompt.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				LinkButton lb=(LinkButton)DataGridInfo.Items[i].FindControl("LBDel");
				if (myUserStyle.Value=="Y")
				{
					lb.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除吗") + "？')==false) return false;}");									
				}
				else
				{
					lb.Attributes.Add("onclick","javascript:{if(confirm('确定删除吗？')==false) return false;}");				
				}
				
			}		
			myCommand.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and grid handlers are attached
		/// before those events fire.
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
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Adds one window after checking permission, that both dates are filled in, and that both
		/// parse as dates with start not later than end.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strPower!="Y")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("系统配置权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('系统配置权限未开放！')</script>");
				}
				
				return;
			}
			if (this.txtStartDate.Text.Trim()=="")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("起始时间不可以为空") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('起始时间不可以为空！')</script>");
				}
				
				return;
			}
			if (this.txtEndDate.Text.Trim()=="")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("终止时间不可以为空") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('终止时间不可以为空！')</script>");
				}
				
				return;
			}
			//检验时间设置是否合法
			DateTime dtStart,dtEnd;
			// Each value is built as the date text, a space, the hour, a colon, the minute and
			// ":00". Equal start and end pass, because only start > end is rejected.
			if (!DateTime.TryParse(txtStartDate.Text.Trim() + " " + DDLStartH.SelectedItem.Value + ":" + DDLStartM.SelectedItem.Value + ":00",out dtStart) || !DateTime.TryParse(txtEndDate.Text.Trim() + " " + DDLEndH.SelectedItem.Value + ":" + DDLEndM.SelectedItem.Value + ":00",out dtEnd) || dtStart>dtEnd)
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("起止时间不能大于结止时间") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('起止时间不能大于结止时间！')</script>");
				}
				return;
			}

			int lngResult=0;
			// The same text that was checked above is stored, with quotes escaped, rather than a
			// reformatted DateTime.
			String strSql=txtStartDate.Text.Trim() + " " + DDLStartH.SelectedItem.Value + ":" + DDLStartM.SelectedItem.Value + ":00";
			String strEndSql=txtEndDate.Text.Trim() + " " + DDLEndH.SelectedItem.Value + ":" + DDLEndM.SelectedItem.Value + ":00";
			lngResult+=objFun.ExecuteSql("insert into [Restrict](StartSet,EndSet,Flag) values('" + SqlText(strSql) + "','" + SqlText(strEndSql) + "','B')");
			// A result of zero or less is treated as a failed insert.
			if (lngResult>0)
			{
				// The grid is rebound before the inputs are cleared, and the log row is written
				// only when the insert succeeded.
				LoadTimeInfo();
				txtStartDate.Text="";
				txtEndDate.Text="";
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加系统禁用时间信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");				
			}
			else
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("添加时间限制失败") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('添加时间限制失败！')</script>");
				}
				
			}
		}

		/// <summary>
		/// Deletes the row whose ID is shown in the grid's first cell, then rebinds and logs.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (strPower!="Y")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("系统配置权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('系统配置权限未开放！')</script>");
				}
				return;
			}
			
			// Convert.ToInt32 throws if that cell does not hold an integer.
			int lngId=Convert.ToInt32(e.Item.Cells[0].Text);			
			// The delete count is not checked; the grid is rebound and the log written either way.
			objFun.ExecuteSql("Delete from [Restrict]  where ID=" + lngId);							
			LoadTimeInfo();
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除系统禁用时间信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");				

		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, because LoadTimeInfo binds the page
			// that CurrentPageIndex names.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;			
			LoadTimeInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// handlers.
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");	
				if (e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");	
					// On mouse out, the row takes its colour back from a grid attribute. Even rows
					// read singleValue and odd rows read oldValue, and both are set to #FFFFFF
					// below.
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
				// Runs for the header, which is bound before the data rows, so the attributes
				// exist before the rows' onmouseout reads them.
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

		}

		//SQL 字符串常量转义
		private String SqlText(String strValue)
		{
			// Null becomes an empty string. Otherwise each single quote is doubled, so O'Neil
			// becomes O''Neil inside the quoted SQL text.
			if (strValue==null)
			{
				return "";
			}
			return strValue.Replace("'","''");
		}

	}
}
