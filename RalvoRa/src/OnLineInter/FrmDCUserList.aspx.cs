/*
 * Lists polls to a logged-in user, with the same cookie login, URL decoding and CheckInfo gate as
 * the forum pages. Before each load, LoadInfo sets Status to C on every OnlineDC row whose EndTime
 * is earlier than the server's current time. It then binds every poll whose status is not A,
 * newest ID first, with the status codes turned into text labels by the SQL. Changing page sets
 * the grid's page index and calls LoadInfo again, so the status update also runs on paging. While
 * binding, the title cell is stripped of HTML and shortened, and the third cell becomes a link to
 * view the poll.
 */
using System;
using System.Configuration;
using System.Data;   
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Code21cnChart;

namespace RalvoRa.OnLineInter
{
	public class FrmDCUserList : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Image ImgBrowPoll;
		protected System.Web.UI.WebControls.Image ImgPollManage;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo; 

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle =null;
		private HttpCookie myUserLevel=null;
		private PublicFun objFun=new PublicFun();
 
		private void Page_Load(object sender, System.EventArgs e)
		{
			//检测用户是否已经登录systemf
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
			myUserLevel = new HttpCookie("ExamUserLevel");
			myUserLevel = Request.Cookies["ExamUserLevel"];
			
			if (myUserCode == null || myUserCode.Value == "")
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
				myUserLevel.Value = Server.UrlDecode(myUserLevel.Value); 

				if (!IsPostBack)
				{  
					if (objFun.CheckInfo() != "Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					}
					else
					{                    
						LoadInfo(); 
						// A level value of "A" hides the poll-management header image once the
						// grid has been bound.
						if (myUserLevel.Value == "A") 
						{
							this.ImgPollManage.Visible = false;
						}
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
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void LoadInfo()
		{
			
			// The current time is sent as DateTime.Now.ToString(), which follows the server's
			// culture. SQL Server's Convert must be able to parse that format for the comparison
			// to work. Both sides are converted to datetime before comparing.
			objFun.ExecuteSql("update OnlineDC set Status='C' where Convert(dateTime,EndTime)<Convert(dateTime,'" + DateTime.Now.ToString() + "')");

			// The CASE maps status A, B and C to text labels; any other code gives NULL. Status A
			// rows are left out by the WHERE clause. Convert style 120 cut to Char(10) leaves only
			// the date part as yyyy-mm-dd.
			string strSql="select ID,TitleInfo,Convert(Char(10),EndTime,120) as EndTime,CreatUser,Status=case Status when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from OnlineDC where  Status<>'A' order by ID desc";

			//连接数据库
			string strConnection = ConfigurationSettings.AppSettings["strConn"]; 
			SqlConnection myConnection = new SqlConnection(strConnection);
			SqlDataAdapter myDataAdapter = new SqlDataAdapter(strSql,myConnection);
			DataSet myDataSet = new DataSet();    
			myDataAdapter.Fill(myDataSet,"OnlineQuest");    
			DataGridInfo.DataSource=myDataSet.Tables["OnlineQuest"].DefaultView;
			DataGridInfo.DataBind();
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}

		/// <summary>
		/// Setting CurrentPageIndex before LoadInfo calls DataBind makes that bind show the newly
		/// chosen page.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}
		
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{     
			// Rows with ItemIndex -1 (header, footer, separator) set the grid attributes that the
			// row onmouseout scripts read. Both are #FFFFFF.
			if (e.Item.ItemIndex !=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'"); 
				if(e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF") ;
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF") ;
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
				 
			} 
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
			
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{ 
				// The title cell is first stripped of HTML by RemoveHTML and trimmed. Both
				// branches below work on that stripped text.
				e.Item.Cells[1].Text=objFun.RemoveHTML(e.Item.Cells[1].Text).Trim();

				// Titles longer than 35 characters show their first 35 characters plus "…", while
				// the full text goes into the title tooltip. For example, a 40-character title
				// shows 35 characters. Decoding and then re-encoding the text makes the tooltip
				// uniformly HTML-encoded, and single quotes become &#39;.
				if(e.Item.Cells[1].Text.Trim().Length>35)
				{
					e.Item.Cells[1].Text="<a title=\"" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)).Replace("'","&#39;") + "\">" + e.Item.Cells[1].Text.Trim().Substring(0,35) + "…</a>";
				}
				else
				{
					e.Item.Cells[1].Text="<a title=\"" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)).Replace("'","&#39;") + "\">" + e.Item.Cells[1].Text.Trim() + "</a>";
				}

				// The third cell's own bound text is replaced. The ID passed to LookQuestInfo
				// comes from the first cell.
				e.Item.Cells[2].Text="<a href='#' onclick=javascript:LookQuestInfo('" + e.Item.Cells[0].Text + "');><font color='#ff6600'>投票查看</font></a>";

			}
		}
	}
}
