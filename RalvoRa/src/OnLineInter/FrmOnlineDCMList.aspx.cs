/*
 * Lists online surveys from OnlineDC in a paged DataGrid, and lets a user start a survey, page
 * through the list, check or clear every row's checkbox, and delete the checked surveys. Page_Load
 * reads the login cookies and sends visitors without a user code back to Index.htm. On every
 * request it also looks up strPower; on the first load it binds the grid through LoadQuestInfo.
 * Each paging, start and delete handler changes state and then calls LoadQuestInfo again, which
 * closes expired surveys before reading the list. When the ExamUserStyleInfo cookie is "Y", the
 * visible texts pass through objFun.ConvertGBBig.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient; 
using System.Configuration;
using System.Management; 
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// FrmOnlineDCMList 的摘要说明。
	/// </summary>
	public class FrmOnlineDCMList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgBrowPoll;
		protected System.Web.UI.WebControls.Image ImgPollManage;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the current user's ManagPoll value, read on every request. "Y" lists all surveys,
		/// and the value is passed to the client-side EditPollInfo call for each row.
		/// </summary>
		protected string strPower="N";
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			//得到用户名  
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced straight away by the request cookie, so a field ends
			// up null when the browser did not send that cookie.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"]; 
			// A missing or empty user code sends the top window to Index.htm and ends the
			// response, so nothing below runs.
			if (myUserCode==null || myUserCode.Value=="")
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
				// Single quotes in the user code are doubled so the value stays inside the SQL
				// literal. This runs on postbacks too, so handlers that call LoadQuestInfo see the
				// current permission.
				strPower=objFun.GetValues("select ManagPoll from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPoll");

				if (!IsPostBack)
				{
					// If CheckInfo does not return "Yes", only an alert is written and the grid is
					// never bound.
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						// The browser confirm returns false on cancel, which stops the postback,
						// so LBDel_Click runs only after the user confirms.
						LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
						LoadQuestInfo();
					}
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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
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
		//装载在线调查信息
		private void LoadQuestInfo()
		{
			DateTime myDate=System.DateTime.Now;
			// Before listing, any survey whose EndTime is earlier than the server's current time
			// is set to status C. The time is sent as DateTime.ToString() text, so SQL Server must
			// be able to parse the server culture's format.
			objFun.ExecuteSql("update OnlineDC set Status='C' where Convert(dateTime,EndTime)<Convert(dateTime,'"+myDate.ToString()+"')");
			string strSql="";
			// Users with the permission see every survey, highest ID first. The CASE turns status
			// codes A, B and C into display text, and DataGridInfo_ItemDataBound compares against
			// that text.
			if (strPower=="Y")
				strSql="select ID,TitleInfo,Convert(Char(10),CreatTime,120) as CreatTime,Convert(Char(10),EndTime,120) as EndTime,CreatUser,Status=case Status when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from OnlineDC order by ID desc";
			else
			{
				// Without the permission the same columns are selected but limited to ID=0, and an
				// alert says management is not open.
				strSql="select ID,TitleInfo,Convert(Char(10),CreatTime,120) as CreatTime,Convert(Char(10),EndTime,120) as EndTime,CreatUser,Status=case Status when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from OnlineDC where ID=0 order by ID desc";
				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("在线调查管理权限未开放") +"！')</script>");
				else
					Response.Write("<script>alert('在线调查管理权限未开放！')</script>"); 
			}
			string strConn;
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter objCommand=new SqlDataAdapter(strSql,conn);
			DataSet objDataSet=new DataSet();
			objCommand.Fill(objDataSet,"OnlineQuest");
			// The DataGrid pages the full view itself, so PageCount and CurrentPageIndex below
			// reflect this binding. For example, 25 rows at 10 per page give PageCount 3, and
			// index 0 is shown as page 1.
			DataGridInfo.DataSource=objDataSet.Tables["OnlineQuest"].DefaultView;
			DataGridInfo.DataBind();

			if (myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["OnlineQuest"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;"; 
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["OnlineQuest"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;"; 
			}
			//关闭连接
			objCommand.Dispose();
			objDataSet.Dispose();
			conn.Dispose(); 
		}
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadQuestInfo();
		}
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{  
			// ItemIndex is -1 for header, footer and pager rows. Those rows set the oldValue and
			// singleValue attributes on the grid, which each data row's onmouseout reads to
			// restore its colour after the hover colour.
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
			// The cell indexes follow the grid's column order: 1 is the ID, 2 the title, 3 the
			// options label, 5 the status text, 7 the edit label and 8 the start link. Reordering
			// columns means changing these.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label lab;
				Label labSet;
				LinkButton objLK;
				lab=(Label) e.Item.Cells[7].FindControl("labEdit");
				labSet=(Label) e.Item.Cells[3].FindControl("labSet");
				objLK=(LinkButton) e.Item.Cells[8].FindControl("LBStart");
				objLK.Enabled=false;
				// Only surveys still in the not-started state get working edit, option and start
				// links. Running or closed surveys show disabled plain text.
				if (e.Item.Cells[5].Text.Trim()=="未开始")
				{
					objLK.Attributes.Add("onclick","javascript:{if(confirm('开启调查后，无法修改，确定要设置开始吗？')==false) return false;}");
					lab.Text="<a href='#' onclick=javascript:EditPollInfo('"+e.Item.Cells[1].Text+"','"+strPower+"')>修改</a>"; 
					labSet.Text="<a href='#' onclick=javascript:EditItemInfo('"+e.Item.Cells[1].Text+"')><font color='#ff6600'>设置选项</font></a>"; 
					labSet.Enabled=true;
					objLK.Enabled=true;
				}
				else
				{
					labSet.Enabled=false;
					labSet.Text="设置选项"; 
					lab.Text="修改";
					lab.Enabled=false;
					objLK.Enabled=false;
				}
				// The title is stripped of HTML and decoded, then re-encoded for output. Titles
				// longer than 22 characters show their first 22 plus an ellipsis, with the full
				// text in the tooltip; for example, a 30-character title loses its last 8. Quotes
				// become &#39; so they cannot end the title attribute.
				string strTitle=Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[2].Text)).Trim();
				if (strTitle.Length>22)
					e.Item.Cells[2].Text="<a href='#' onclick=javascript:LookQuestInfo('"+e.Item.Cells[1].Text+"'); title='"+Server.HtmlEncode(strTitle).Replace("'","&#39;")+"'>"+Server.HtmlEncode(strTitle.Substring(0,22))+"…</a>";
				else
					e.Item.Cells[2].Text="<a href='#' onclick=javascript:LookQuestInfo('"+e.Item.Cells[1].Text+"'); title='"+Server.HtmlEncode(strTitle).Replace("'","&#39;")+"'>"+Server.HtmlEncode(strTitle)+"</a>";
			} 
		}
		/// <summary>
		/// Handles the grid's Delete command for a row. It sets that survey to status B only when
		/// GetValues returns a DCItem ID for it; otherwise it alerts that the options are not
		/// entered.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int myID;
			myID=Convert.ToInt32(e.Item.Cells[1].Text);
			if (objFun.GetValues("select ID from DCItem where DCID="+myID,"ID")!="")
			{
				objFun.ExecuteSql("update OnlineDC set Status='B' where ID="+myID);
				LoadQuestInfo();
			}
			else
				Response.Write("<script>alert('在线调查选项未输入，无法开启调查！')</script>");
		}
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadQuestInfo();
		}
		/// <summary>
		/// These guards keep the index within 0..PageCount-1. At either end the handler does
		/// nothing and skips the reload.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadQuestInfo();
			}
		}
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadQuestInfo();
			}
		}
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadQuestInfo();
		}
		//按此按钮选中或取消表中所有复选框
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			CheckBox cbSelect; 
			// The link text is the toggle state. Both character forms of the select-all text are
			// accepted because ConvertGBBig may have converted it.
			if (LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					cbSelect=(CheckBox) DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Selecting skips disabled checkboxes, while clearing unchecks all of them.
					if (cbSelect.Enabled==true)
						cbSelect.Checked=true;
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
					cbSelect=(CheckBox) DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					cbSelect.Checked=false; 
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// One open connection serves every delete. Each checked row removes the survey and its
		/// DCUser and DCItem rows in one three-statement batch, then writes a SysLogInfo entry.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string strConn;
			CheckBox cbSelect;
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			string strSql="";
			SqlCommand objCmd=null;   
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				cbSelect=(CheckBox) DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if (cbSelect.Checked==true)
				{
					strSql="Delete from OnlineDC  where ID="+DataGridInfo.Items[i].Cells[1].Text.Trim()+";delete from DCUser where DCID="+DataGridInfo.Items[i].Cells[1].Text.Trim()+";Delete from DCItem where DCID="+DataGridInfo.Items[i].Cells[1].Text.Trim();
					objCmd=new SqlCommand(strSql,conn);
					objCmd.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除在线调查信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')"); 
				}
			}
			conn.Close();
			conn.Dispose();
			// The grid returns to page 0 because the current page may no longer exist, and the
			// select-all link is reset to its starting text.
			DataGridInfo.CurrentPageIndex=0;
			LoadQuestInfo();
			if (myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}
	}
}
