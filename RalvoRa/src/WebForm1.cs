/*
 * Serves a signed-in home page that checks five login cookies and, when the user code is present,
 * leaves the page to show lists built from the database. Page_Load runs first: it sends the
 * browser back to Index.htm if any cookie is missing or the user code is empty; otherwise it shows
 * an alert on the first request. Each Load method reads the decoded user code from the cookie
 * fields, runs a top-8 query, and writes an HTML table into one label. The tables are padded to
 * eight entries, so those methods must run after Page_Load has filled and checked the cookies.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		/// <summary>
		/// The four labels ending in Info receive raw HTML tables built by the Load methods below.
		/// </summary>
		protected System.Web.UI.WebControls.Label labNewsTip;
		protected System.Web.UI.WebControls.Label labSuccSort;
		protected System.Web.UI.WebControls.Label labForumTip;
		protected System.Web.UI.WebControls.Label labPollTip;
		protected System.Web.UI.WebControls.Label labNewsInfo;
		protected System.Web.UI.WebControls.Label labPollInfo;
		protected System.Web.UI.WebControls.Label labForumInfo;
		protected System.Web.UI.WebControls.Label labGradeInfo;

		//声明公共变量
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle = null;
		private System.Web.HttpCookie myUserLevel=null;
		private PublicFun objFun = new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			//解密存储用户代码Cookie
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Missing any one of the five cookies counts as not signed in, so the page writes a
			// redirect script to the top window and ends the response before any Value is touched.
			if (myUserCode == null || myUserName == null || myDeptID == null || myUserLevel == null || myUserStyle == null)
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Values are URL-decoded in place, so every later read of these fields sees plain
			// text.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value); 
			myUserLevel.Value=Server.UrlDecode(myUserLevel.Value); 
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value); 
			//如果用户没有进入系统的话﹐则调到登陆系统界面
			if (myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}else
			{
				// The alert is written only on the first request, not on postbacks.
				if(!IsPostBack)
					Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:100000000！联系电话：00000000000！')</script>");
			}
		}
		private void LoadNewsInfo()
		{
			// Rows are kept when they are checked and the BrowUserCode list holds either the
			// all-users entry or a comma followed by text starting with the user code; pinned rows
			// come first, then newest ID.
			string mySql="select top 8 ID,TitleInfo from NewsInfo where IsCheck='Y' and (BrowUserCode like '%,所有人员%' or BrowUserCode like '%,'+@UserCode+'%')  order by IsTop desc,ID desc";
			string strConnMain="";//返回连接
			// Starts at 1 so that after the read loop nCount equals rows read plus one, which the
			// padding loop relies on.
			int nCount=1;//统计条数
			string strTemp="";//临时变量
			string myHtml="<table cellSpacing='0' cellPadding='0' border='0' width='350' align=center>";
			strConnMain=System.Configuration.ConfigurationSettings.AppSettings["strConn"];  
			
			SqlConnection myConn=new SqlConnection(strConnMain);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(mySql,myConn);
			// A null cookie value is passed as an empty string.
			myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value ?? "");
			// CloseConnection makes closing the reader also close the connection.
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				// Column 1 is TitleInfo and column 0 is ID, following the select list order.
				strTemp=myReader[1].ToString();

				// Titles longer than 20 characters are cut to 20 plus an ellipsis, so a
				// 25-character title shows as 21 characters.
				if(strTemp.Length>20)
					strTemp=strTemp.Substring(0,20)+"…";
				// Truncation happens before HtmlEncode, so an encoded entity is never cut in half;
				// the ID goes into the client-side ShowNewsInfo call.
				myHtml=myHtml+"<a href='#' onclick=javascript:ShowNewsInfo('"+myReader[0].ToString()+"');>"+Server.HtmlEncode(strTemp)+"</a>";
				
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
				nCount=nCount+1;
			}
			// Pads the table to eight entries: with 3 rows read, nCount is 4 and 5 blank entries
			// follow; with 8 rows, nCount is 9 and none are added.
			for(int i=0;i<9-nCount;i++)
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
			}
			myHtml=myHtml+"</table>";
			// The command and connection are released after the HTML is fully built.
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			labNewsInfo.Text=myHtml;
			
		}
		private void LoadGradeInfo()
		{
			string mySql="";//SQL语句
			// The user code is placed inside a quoted SQL literal with single quotes doubled; the
			// LookPaper value returned decides below whether exam names become links.
			string strLook=objFun.GetValues("select LookPaper from UserPower where UserCode='"+(myUserCode.Value ?? "").Replace("'","''")+"'","LookPaper");
			// Keeps type-A exams whose Flag is neither A nor B, rounds the score to two decimals,
			// and lists the newest PaperID first.
			mySql="select top 8 PaperID,ExamName,Subject,StartTime,EndTime,ROUND(GetCountFen,2) as GetCountFen from ExamUser where (Flag<>'A' and Flag<>'B') and ExamType='A' and UserCode=@UserCode order by PaperID desc" ;
			string strConnMain="";//返回连接
			int nCount=1;//统计条数
			string strTemp="";//临时变量
			string myHtml="<table cellSpacing='0' cellPadding='0' border='0'  width='350' align=center>";
			strConnMain=System.Configuration.ConfigurationSettings.AppSettings["strConn"];  
			
			SqlConnection myConn=new SqlConnection(strConnMain);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(mySql,myConn);
			myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value ?? "");
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				strTemp=myReader["ExamName"].ToString();

				// Exam names are cut at 18 characters rather than 20, leaving room for the score.
				if(strTemp.Length>18)
					strTemp=strTemp.Substring(0,18)+"…";
				// Only the exact value "Y" turns the name into a link that opens LookSelfPaper for
				// this PaperID in a new window.
				if(strLook=="Y")
					strTemp="<a href='Persion/LookSelfPaper.aspx?PaperID="+myReader["PaperID"].ToString()+"' target=_blank>"+strTemp+"</a>";

				myHtml=myHtml+"<tr>";
				// The score is shown in red after the name, followed by the 分 unit.
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;<font color='#003399'>"+strTemp+"</font>&nbsp;&nbsp;<font color=red>("+myReader["GetCountFen"].ToString()+"分)</font>";
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
				nCount=nCount+1;
			}
			for(int i=0;i<9-nCount;i++)
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
			}
			myHtml=myHtml+"</table>";
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			labGradeInfo.Text=myHtml;
		}

		/*
		 * 功能：加载学习论坛信息
		 */
		private void LoadForumInfo()
		{
			// Unlike the other lists, this query has no per-user filter; it takes top-level posts
			// (UPID=0), ordered by Flag and then by latest UpdateTime.
			string mySql="select top 8 ID,TitleInfo,TypeID from ForumList where UPID=0  order by Flag desc,UpdateTime Desc";
			string strConnMain="";//返回连接
			int nCount=1;//统计条数
			string strTemp="";//临时变量
			string myHtml="<table cellSpacing='0' cellPadding='0' border='0'  width='350' align=center>";
			strConnMain=ConfigurationSettings.AppSettings["strConn"];  
			SqlConnection myConn=new SqlConnection(strConnMain);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(mySql,myConn);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				strTemp=myReader[1].ToString();

				if(strTemp.Length>20)
					strTemp=strTemp.Substring(0,20)+"…";
				// The third column, TypeID, is sent as the UPID query parameter of the forum link.
				myHtml=myHtml+"<a href='OnLineInter/ShowForumInfo.aspx?ID="+myReader[0].ToString()+"&UPID="+myReader[2].ToString()+"'>"+Server.HtmlEncode(strTemp)+"</a>";
				
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
				nCount=nCount+1;
			}
			for(int i=0;i<9-nCount;i++)
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
			}
			myHtml=myHtml+"</table>";
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			labForumInfo.Text=myHtml;
			
		}
		private void LoadPollInfo()
		{
			// Shows surveys whose Status is not A and that are either open to everyone or have the
			// user code after a comma in InputUser.
			string mySql="select Top 8 ID,TitleInfo from OnlineQuest where Status<>'A' and (IsAllLook='Y' or InputUser like '%,'+@UserCode+'%') order by ID desc";
			string strConnMain="";//返回连接
			int nCount=1;//统计条数
			string strTemp="";//临时变量
			string myHtml="<table cellSpacing='0' cellPadding='0' border='0'  width='350' align=center>";
			strConnMain=ConfigurationSettings.AppSettings["strConn"];  
			
			SqlConnection myConn=new SqlConnection(strConnMain);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(mySql,myConn);
			myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value ?? "");
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				strTemp=myReader[1].ToString();

				if(strTemp.Length>20)
					strTemp=strTemp.Substring(0,20)+"…";
				// The ID is passed to the client-side LookQuestInfo function instead of a URL.
				myHtml=myHtml+"<a href='#' onclick=javascript:LookQuestInfo('"+myReader[0].ToString()+"');>"+Server.HtmlEncode(strTemp)+"</a>";
				
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
				nCount=nCount+1;
			}
			for(int i=0;i<9-nCount;i++)
			{
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/LeftHeadDan.jpg'>&nbsp;";
				myHtml=myHtml+"</td>";
				myHtml=myHtml+"</tr>";
				myHtml=myHtml+"<tr>";
				myHtml=myHtml+"<td><IMG src='image/MainLine.gif'></td>";
				myHtml=myHtml+"</tr>";
			}
			myHtml=myHtml+"</table>";
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			labPollInfo.Text=myHtml;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs, so the
		/// handler is registered before the page loads.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
