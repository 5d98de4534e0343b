/*
 * Writes a user's system tips straight into the response as a 357-pixel table of white links that
 * open in mainFrame. It reads and URL-decodes the login cookies. A missing or empty user code
 * sends the top frame to Index.htm and ends the response. Otherwise a parameterized SysTip query
 * with FormType B and the user code returns the tips, newest ID first. When there are no tips, a
 * single centered row with a fixed message is written instead. The output is produced on every
 * request, postback or not.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace RalvoRa
{
	/// <summary>
	/// LoadMainTop 的摘要说明。
	/// </summary>
	public class LoadMainTop : System.Web.UI.Page
	{
		#region 系统中使用的属性
		/// <summary>
		/// Filled from the request cookies of the same names; a field is null when that cookie was
		/// not sent.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myDeptName=null;
		private HttpCookie myWorker=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		#endregion
		private PublicFun objFun=new PublicFun();

		#region 载入页面时
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptName=new HttpCookie("ExamDeptName");
			myDeptName=Request.Cookies["ExamDeptName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myWorker=new HttpCookie("ExamWorker");
			myWorker=Request.Cookies["ExamWorker"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Values are URL-decoded in place, and only for cookies the request carried.
			if (myUserCode!=null) myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			if (myUserName!=null) myUserName.Value=Server.UrlDecode(myUserName.Value);
			if (myDeptID!=null) myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			if (myDeptName!=null) myDeptName.Value=Server.UrlDecode(myDeptName.Value);
			if (myWorker!=null) myWorker.Value=Server.UrlDecode(myWorker.Value);
			if (myUserLevel!=null) myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
			if (myUserStyle!=null) myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			// Without a user code the script moves the top frame to Index.htm, and Response.End
			// stops any further output.
			if (myUserCode==null || myUserCode.Value=="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				string strMenu="";
				string strPan="";    
				string strSysInfo="";            
				strMenu=ConfigurationSettings.AppSettings["strConn"];  
				SqlConnection conn =new SqlConnection(strMenu);
				conn.Open();
				SqlCommand m_Comm =new SqlCommand("select InfoTitle,InfoURL from SysTip where FormType='B' and GetNumber=@GetNumber order by ID desc",conn);
				// The decoded cookie value is the parameter, so it is compared with GetNumber
				// after URL decoding.
				m_Comm.Parameters.AddWithValue("@GetNumber",myUserCode.Value);
				// With CloseConnection, closing the reader also closes conn.
				SqlDataReader m_MyD=m_Comm.ExecuteReader(CommandBehavior.CloseConnection);
				while (m_MyD.Read())
				{
					// strPan is still empty before the first row, so only that row writes the
					// table's opening tag; each later row adds only its own tr.
					if (strPan.Trim()=="")
						strPan="<TABLE width=357 border=0 cellPadding=0 cellSpacing=0><tr><TD>&nbsp;<font color='white'>※</font><a href='"+ m_MyD["InfoURL"]+"' onfocus=this.blur(); target='mainFrame'><font color='white'>"+ m_MyD["InfoTitle"] +"</font></a>&nbsp;&nbsp;</TD></TR>";	
					else
						strPan=strPan+"<tr><TD>&nbsp;<font color='white'>※</font><a href='"+ m_MyD["InfoURL"]+"' onfocus=this.blur(); target='mainFrame'><font color='white'>"+ m_MyD["InfoTitle"] +"</font></a>&nbsp;&nbsp;</TD></TR>";
				}
				m_MyD.Close();
				m_Comm.Dispose();
				conn.Close();
				conn.Dispose();      
				// The closing tag is added only when rows opened the table; otherwise the whole
				// fallback table is built in one string.
				if (strPan!="")
					strPan=strPan+"</table>";
				else
				{
					strSysInfo="目前无任何系统提示";
					strPan="<TABLE width=357 border=0 cellPadding=0 cellSpacing=0><tr><td align=center>&nbsp;<font color='#ffffff'>&nbsp;"+ strSysInfo +"</font></td></tr></table>";
				}
				// The markup goes directly into the response rather than into a control.
				Response.Write(strPan);
			}
		}
		#endregion     	

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the page
		/// reaches its load stage.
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
