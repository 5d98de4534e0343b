/*
 * Lists the system tips addressed to a user as links that open in mainFrame, and exposes the
 * markup through strSysTip for the page to render. On first load an empty labUserCode takes the
 * ExamUserCode cookie value. A parameterized query on SysTip rows with FormType B then returns
 * that user's tips, newest ID first. When there are no tips, a fixed message is used instead.
 * Unless the ExamUserStyleInfo cookie is Y, the fixed texts go through objFun.ConvertGBBig.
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
	/// FrmTip 的摘要说明。
	/// </summary>
	public class FrmTip : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labUserCode;
		protected string strSysTip="";
		protected string strConstTip="查看所有提示";
		private PublicFun objFun=new PublicFun();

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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		#region 载入页面时
		private void Page_Load(object sender, System.EventArgs e)
		{
			HttpCookie myUserCode=new HttpCookie("ExamUserCode");
			HttpCookie myUserStyle=new HttpCookie("ExamUserStyleInfo");
			// A missing cookie is replaced by an empty one, so the decoding and comparisons below
			// never see null.
			myUserCode=Request.Cookies["ExamUserCode"] ?? new HttpCookie("ExamUserCode","");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"] ?? new HttpCookie("ExamUserStyleInfo","");
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			if (!IsPostBack)
			{
				// The query below always reads labUserCode, so the label's text decides whose tips
				// are listed.
				if (labUserCode.Text.Trim()=="")   
					labUserCode.Text=myUserCode.Value.Trim();
				if (myUserStyle.Value!="Y") 
					strConstTip=objFun.ConvertGBBig(strConstTip);
			}
			string strMenu="";            
			string strPan="";    

			strMenu=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn =new SqlConnection(strMenu);
			conn.Open();
			SqlCommand m_Comm =new SqlCommand("select InfoTitle,InfoURL from SysTip where FormType='B' and GetNumber=@GetNumber order by ID desc",conn);
			m_Comm.Parameters.AddWithValue("@GetNumber",labUserCode.Text);
			// With CloseConnection, closing the reader also closes conn.
			SqlDataReader m_MyD=m_Comm.ExecuteReader(CommandBehavior.CloseConnection);
			while (m_MyD.Read())
					strPan+="<font color='red'>※</font><a href='"+ m_MyD["InfoURL"]+"' target='mainFrame'>"+ m_MyD["InfoTitle"] +"</a>&nbsp;&nbsp;";
			m_MyD.Close();
			m_Comm.Dispose();
			conn.Close();
			conn.Dispose();  
			strSysTip=strPan;  
			if (strSysTip.Trim()=="")
			{
				strSysTip="目前没有任何提示消息";
				if (myUserStyle.Value!="Y") 
					strSysTip=objFun.ConvertGBBig(strSysTip);
			}
		}
		#endregion
	}
}
