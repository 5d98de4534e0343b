/*
 * Lists the ZXTCInfo records the logged-in user may view, with a view link or a "时间未到" notice.
 * Page_Load applies the same cookie login guard as the management list. On the first request, once
 * CheckInfo returns "Yes", it binds the grid through LoadInfo and hides ImgZXTCGL for level "A".
 * ItemDataBound shortens titles and picks the status cell's content by comparing the current time
 * with the row's start and end times.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnLineInter
{
	public class ZXTCTPList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgZXTCTP;
		protected System.Web.UI.WebControls.Image ImgZXTCGL;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
	
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// A decoded value of "A" hides the management image.
		/// </summary>
		private HttpCookie myUserLevel=null;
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
			
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End keeps the grid from binding for a request without a user code.
				Response.End();
			}
			else
			{	
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);

				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					else
					{
						LoadInfo();
						if(myUserLevel.Value=="A")
							ImgZXTCGL.Visible=false;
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
			// 获得连接字符串
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			// 声明连接对象
			SqlConnection myConn=new SqlConnection(strConn);
			// Started or finished records (Flag not 'A') are visible when open to all, or when
			// AllowUserCode contains the user code or "所有人员". Wrapping the list in commas makes
			// user "12" match ",5,12," but not ",112,". Grid cell indexes come from the grid
			// columns, not from this select order.
			SqlDataAdapter myCommand=new SqlDataAdapter("select StartTime,EndTime,ID,TitleInfo,CreatTime,CreatUser,Flag=case Flag when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from ZXTCInfo where Flag<>'A' and (IsAlllook='Y' or (IsAllLook='N' and ((','+AllowUserCode+',') like '%,'+@UserCode+',%' or AllowUserCode like '%所有人员%'))) order by ID desc",myConn);
			// The user code is passed as a parameter rather than concatenated.
			myCommand.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet DS=new DataSet();
			myCommand.Fill(DS,"ZXTCInfo");
			
			
			DataGridInfo.DataSource=DS.Tables["ZXTCInfo"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose();
			DS.Dispose();
			myConn.Dispose();
		}
		

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}


		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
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

			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// The title attribute is double-quoted, and HtmlEncode also encodes double quotes.
				if(e.Item.Cells[1].Text.Trim().Length>30)
					e.Item.Cells[1].Text="<a title=\""+Server.HtmlEncode(e.Item.Cells[1].Text)+"\">"+Server.HtmlEncode(e.Item.Cells[1].Text.Trim().Substring(0,30))+"…</a>";
				else
					e.Item.Cells[1].Text="<a title=\""+Server.HtmlEncode(e.Item.Cells[1].Text)+"\">"+Server.HtmlEncode(e.Item.Cells[1].Text.Trim())+"</a>";

				// Empty values render as "&nbsp;" in bound cells, so it is stripped before the
				// emptiness test.
				string st=e.Item.Cells[6].Text.Trim().Replace("&nbsp;","");
				string en=e.Item.Cells[7].Text.Trim().Replace("&nbsp;","");

				// With no start time, the window becomes now to now plus 7 days. ToString drops
				// milliseconds, so dtst is not later than Now and the row falls into the view-link
				// branch.
				if(st=="")
				{
					st=System.DateTime.Now.ToString();
					en=System.DateTime.Now.AddDays(7).ToString();
				}
				DateTime dtst=System.Convert.ToDateTime(st);
				DateTime dten=System.Convert.ToDateTime(en);

				
				// Before the start the cell shows "时间未到". After the end and while running, it
				// shows the same LookZXTCInfo.aspx link for the row's ID.
				if(System.DateTime.Now<dtst)
					e.Item.Cells[5].Text="时间未到";
				else if(System.DateTime.Now>dten)
					e.Item.Cells[5].Text="<a href='LookZXTCInfo.aspx?ID="+e.Item.Cells[0].Text+"'>查看</a>";
				else
					e.Item.Cells[5].Text="<a href='LookZXTCInfo.aspx?ID="+e.Item.Cells[0].Text+"'>查看</a>";
			}
		}
	}
}
