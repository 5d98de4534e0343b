/*
 * Shows the list of forum sections to a logged-in user. Page_Load reads the login cookies from the
 * request. If the user-code cookie is missing or empty, it sends the top window to Index.htm.
 * Otherwise it URL-decodes the cookie values and, on the first request only, binds the grid if
 * CheckInfo returns "Yes". LoadInfo joins each section with its manager's user name.
 * DataGridInfo_ItemDataBound then gives every data row hover colour scripts and turns the section
 * name into a link to ListForumInfo.aspx.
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
	public class ForumInfoList : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Image ImgBrowForum;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Image ImgForumType;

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
			// The HttpCookie built on the line above is thrown away. The field ends up holding
			// what Request.Cookies returns, which is null when the browser sent no such cookie.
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

			// Only the user-code cookie is tested here, yet the else branch reads all six cookie
			// values. So every one of them must be present once the user code is set.
			if( myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the page, so none of the code below runs for a request that
				// is not logged in.
				Response.End();
			}
			else
			{
				// Decoding writes back into the request's own cookie objects, so later code in
				// this request sees the decoded values.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);

				// The grid is bound only on the first request; a postback does not rebind it here.
				if(!IsPostBack)
				{    
					// Any return value other than the exact string "Yes" only writes an alert
					// script and leaves the grid unbound.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					}
					else
					{
						if(myUserStyle.Value == "Y")
						{
							this.ImgBrowForum.ImageUrl="../image/BigImg/Head/ForumBrowB.gif";
							this.ImgForumType.ImageUrl="../image/BigImg/Head/ForumTypeA.gif";
							// Header texts are set before LoadInfo calls DataBind, so the header
							// row built during binding uses them.
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("版块信息");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("版主信息");
						}
				
					    LoadInfo();

						// A level value of "A" hides the forum-type header image. The grid itself
						// is still bound.
						if(myUserLevel.Value=="A") 
						{
							this.ImgForumType.Visible = false; 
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
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// The inner join drops any section whose Manager has no matching UserInfo row. Fill opens
		/// the closed connection itself and closes it again afterwards.
		/// </summary>
		private void LoadInfo()
		{
			string strSql = "";  
			strSql = "select a.ID,a.TypeName,a.TypeInfo,b.UserName from ForumType a,UserInfo b where a.Manager=b.UserCode order by a.ID ";
			//连接数据库
			string strConnection = ConfigurationSettings.AppSettings["strConn"]; 
			SqlConnection myConnection = new SqlConnection(strConnection);
			SqlDataAdapter myDataAdapter = new SqlDataAdapter(strSql,myConnection);
			DataSet myDataSet = new DataSet();
			myDataAdapter.Fill(myDataSet,"ForumType");    
			// The grid's first column must contain the labels labTypeName and labID, which
			// DataGridInfo_ItemDataBound looks up.
			DataGridInfo.DataSource=myDataSet.Tables["ForumType"].DefaultView;
			DataGridInfo.DataBind();
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}
		
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{     
			// ItemIndex is -1 for the header, footer and separator rows. In that case the grid
			// gets the oldValue and singleValue attributes that the row onmouseout scripts read
			// back.
			if(e.Item.ItemIndex !=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'"); 
				// Even rows restore their colour from singleValue and odd rows from oldValue. For
				// example, row 0 reads singleValue and row 1 reads oldValue. Both values are
				// #FFFFFF, so every row goes back to white.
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

			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label labTypeName=(Label) e.Item.Cells[0].FindControl("labTypeName");
				Label labID=(Label) e.Item.Cells[0].FindControl("labID");
				// The ID is put into the link as it stands, while the name is HTML-encoded. For
				// example, ID 3 with the name A&B becomes <a
				// href='ListForumInfo.aspx?TypeID=3'><B>A&amp;B</b></a>.
				labTypeName.Text="<a href='ListForumInfo.aspx?TypeID=" + labID.Text + "'><B>" + Server.HtmlEncode(labTypeName.Text) + "</b></a>";
			}   
		}
	}
}
