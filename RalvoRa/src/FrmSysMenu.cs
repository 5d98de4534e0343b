/*
 * Builds the HTML of the navigation menu for a logged-in user and puts it in the labMenu label.
 * Page_Load reads the login cookies. When the user code is missing or empty it sends the top frame
 * to Index.htm. Otherwise, on first load, it queries MainMenu rows in MenuSort order and writes a
 * clickable title block for each row, then calls ShowChildMenu to add that row's ChildMenu links.
 * A fixed support section follows the database menus. The matching ids KBn, KBnParent and KBnChild
 * tie each title to its child block for the expandItM script.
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
namespace RalvoRa
{
	/// <summary>
	/// FrmSysMenu 的摘要说明。
	/// </summary>
	public class FrmSysMenu : System.Web.UI.Page
	{
		/// <summary>
		/// Receives the whole generated menu markup as text on first load.
		/// </summary>
		protected System.Web.UI.WebControls.Label labMenu;
 
		#region 系统中使用的属性
		/// <summary>
		/// Filled from the request cookies of the same names in Page_Load; a field stays null when
		/// the browser sent no such cookie.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myDeptName=null;
		private HttpCookie myWorker=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		#endregion

		/// <summary>
		/// Used by ShowChildMenu to read SysParmInfo values by ParmMemo.
		/// </summary>
		private PublicFun objFun=new PublicFun();

		#region 载入页面时
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is replaced at once by the request's cookie, so the field ends
			// up null when that cookie is absent.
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
			// A missing or empty user code means no login: the script moves the top frame to
			// Index.htm, and Response.End stops the rest of the page.
			if (myUserCode==null || myUserCode.Value=="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The menu is built only on the first load; on postback this method leaves labMenu
				// alone.
				if (!IsPostBack)
				{
					string m_strSql="",strCnt="",strMenuEt="",strChildMenu="";
					int i=0;
					string chilID="";
					m_strSql=ConfigurationSettings.AppSettings["strConn"];  
					SqlConnection m_Conn =new SqlConnection(m_strSql);
					// Level A users see only main menus flagged A; any other level sees every main
					// menu that is not hidden. Both queries take the MenuSort ordering appended
					// next.
					if (myUserLevel.Value=="A")
						strCnt="select ID,MenuTitle,MenuICO from MainMenu where Flag='A' and IsHide='N' ";
					else
						strCnt="select ID,MenuTitle,MenuICO from MainMenu where  IsHide='N' ";
					strCnt+=" order by MenuSort";
					SqlDataAdapter m_MyCommand =new SqlDataAdapter(strCnt,m_Conn);
					DataSet m_MyDataSet =new DataSet();
					// Fill opens and closes the connection itself, so no explicit Open is needed.
					m_MyCommand.Fill(m_MyDataSet,"MainMenu");
					int j=0;
					// At the top of each pass i is set to j+1, the 1-based number of the row being
					// written. With 3 rows the passes run for j=0, 1 and 2, and the loop stops
					// once i reaches 3. With no rows the body never runs.
					while (i<m_MyDataSet.Tables["MainMenu"].Rows.Count)
					{
						i=j+1;
						// Row j becomes menu KB(j+1): the first row gets KB1 and the parent div
						// KB1Parent. The same id goes to ShowChildMenu, which builds KB1Child.
						chilID="KB"+i;
						strMenuEt=chilID+"Parent";
						strChildMenu+="<div id='"+ strMenuEt +"' class='parent'>";
						strChildMenu+="<table border=0 cellpadding=0 cellspacing=0 width=142>";
						strChildMenu+="<tr style='cursor:hand;'>";
						// The title link calls expandItM with the block id and the title cell id
						// menuTitleKBn; MenuICO and MenuTitle are inserted as stored.
						strChildMenu+="<a href='#'  onClick=expandItM('"+chilID+"','menuTitle"+chilID+"'); onfocus=this.blur();><td height=26 width=142 background='Image/MenuA.jpg' id='menuTitle"+chilID+"' class=menu_title><p><span><img style='POSITION: relative; TOP: -3px' src='"+ m_MyDataSet.Tables["MainMenu"].Rows[j]["MenuICO"].ToString() +"' border=0 width=16px height=16px>&nbsp;<font color='#183D69'>"+ m_MyDataSet.Tables["MainMenu"].Rows[j]["MenuTitle"].ToString()+"</font></span></p></td></a>";
						strChildMenu+="</tr>";
						strChildMenu+="</table>";
						// Passes the menu number, the block id and this row's ID; the returned
						// child div is nested inside the parent div before it closes.
						strChildMenu+=ShowChildMenu(i,chilID,m_MyDataSet.Tables["MainMenu"].Rows[j]["ID"].ToString());
						strChildMenu+="</div>";
						j++;
					}
					// bassDesign is fixed at 1, so the support section below is always appended.
					string bassDesign="1";
					if (bassDesign=="1")
					{ 
						// The support block uses the fixed id KB000, which cannot equal any
						// numbered KBn id built from database rows.
						strChildMenu+="<div id='KB000Parent' class='parent'>";
						strChildMenu+="<table border=0 cellpadding=0 cellspacing=0 width=142>";
						strChildMenu+="<tr style='cursor:hand;'>";
						strChildMenu+="<a href='#JSZC' onClick=\"expandItM('KB000','menuTitleKB000'); return false\" onfocus=this.blur();><td height=26 width=142 background='image/MenuA.jpg' id='menuTitleKB000' class=menu_title><p><span><img style='POSITION: relative; TOP: -3px' src='image/MenuICO/Menu65.gif' border=0 width=16px height=16px>&nbsp;<font color='#183D69'>技术支持信息</font></span></p></td></a>";
						strChildMenu+="</tr>";
						strChildMenu+="</table>";
						strChildMenu+="</div>";
						strChildMenu+="<div id='KB000Child' class='child'>";
						strChildMenu+="<table border=0 cellpadding=0 cellspacing=0>";
						strChildMenu+="<tr>";
						strChildMenu+="<td height=26 width=142 background='image/MenuC.jpg'  class=menu_title2><a href='FrmMain.aspx' onclick=javascript:ShowAboutUS(); onfocus=this.blur();  target ='mainFrame'><p><span style='POSITION: relative; TOP: 1px'><img src='image/MenuICO/MenuAbus.gif' border=0 width=16px height=16px>&nbsp; 系统关于信息</span></p></a></td>";
						strChildMenu+="</tr>";
						strChildMenu+="</table>";
						// This extra contact row is added only for users whose level is not A.
						if (myUserLevel.Value!="A")
						{
							strChildMenu+="<table border=0 cellpadding=0 cellspacing=0>";
							strChildMenu+="<tr>";
							strChildMenu+="<td height=26 width=142 background='image/MenuC.jpg'  class=menu_title2><a  onfocus=this.blur(); target ='mainFrame'><p><span style='POSITION: relative; TOP: 1px'><img src='image/MenuICO/Menu30.gif' border=0 width=16px height=16px>&nbsp; 电话:555-0100</span></p></a></td>";
							strChildMenu+="</tr>";
							strChildMenu+="</table>";
						}
						strChildMenu+="<table border=0 cellpadding=0 cellspacing=0>";
						strChildMenu+="<tr>";
						strChildMenu+="<td height=26 width=142 background='image/MenuC.jpg'  class=menu_title2><a href='http://www.exam-vendor.example' target=_blank  onfocus=this.blur();  target ='mainFrame'><p><span style='POSITION: relative; TOP: 1px'><img src='image/MenuICO/Menu66.gif' border=0 width=16px height=16px>&nbsp; 官方服务网站</span></p></a></td>";
						strChildMenu+="</tr>";
						strChildMenu+="</table>";			
						strChildMenu+="<table border=0 cellpadding=0 cellspacing=0>";
						strChildMenu+="<tr>";
						strChildMenu+="<td height=26 width=142 background='image/MenuC.jpg'  class=menu_title2><a href='mailto:support@exam-vendor.example' onfocus=this.blur(); target ='mainFrame'><p><span style='POSITION: relative; TOP: 1px'><img src='image/MenuICO/Choose2.gif' border=0 width=16px height=16px>&nbsp; 邮件:在线发送</span></p></a></td>";
						strChildMenu+="</tr>";
						strChildMenu+="</table>";

						strChildMenu+="</div>";
					}
					// Assigned once, after all blocks are built; the data objects are released
					// afterwards.
					labMenu.Text=strChildMenu;  
					m_MyDataSet.Clear();             
					m_MyDataSet.Dispose();              
					m_MyCommand.Dispose();          
					m_Conn.Dispose();    
				}
			}
		}
		#endregion

		#region 展开所有子菜单
		/// <summary>
		/// Returns a div with id strID plus "Child" that holds one table per non-hidden ChildMenu
		/// row whose UPID equals strUPID, in MenuSort order. Two SysParmInfo flags can drop rows by
		/// title keyword. A TrgetFlag of 1 opens the link in a new window; any other value targets
		/// mainFrame. When no rows match, the result is an empty child div.
		/// </summary>
		private string ShowChildMenu(int Mi,string strID,string strUPID)
		{
			string strMenu="";
			string strSQL="";
			string strMenuSt="";
			string strMenuEt="";
			int i=0;
			string chilID="";
			// Both flags are trimmed, and only the exact value N turns a filter on; any other
			// value, including empty, keeps those rows.
			string strIsShowJS=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowJS'","ParmValue").Trim();
			string strIsShowDZ=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowDZ'","ParmValue").Trim();
			strMenuEt= strID+"Child";
			strMenuSt+="<div id='"+ strMenuEt +"' class='child'>";
			strMenu=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection m_Conn =new SqlConnection(strMenu);
			strSQL="select ID,MenuTitle,MenuURL,TrgetFlag,MenuICO from ChildMenu where UPID="+ strUPID +" and IsHide='N' ";
			// With IsShowJS set to N, child titles containing the given keyword are left out;
			// IsShowDZ set to N excludes titles containing either of two further keywords.
			if (strIsShowJS=="N")
				strSQL+=" and MenuTitle not like '%竞赛%'";
			if (strIsShowDZ=="N")
				strSQL+=" and (MenuTitle not like '%汉字%' and MenuTitle not like '%打字%' )";
			strSQL+=" order by MenuSort";
			SqlDataAdapter m_MyCommand =new SqlDataAdapter(strSQL,m_Conn);
			DataSet m_MyDataSet =new DataSet();
			m_MyCommand.Fill(m_MyDataSet,"ChildMenu");
			while (i<m_MyDataSet.Tables["ChildMenu"].Rows.Count)
			{
				int j=i;
				j++;
				chilID="KBC"+Mi+j;
				strMenuSt+="<table border=0 cellpadding=0 cellspacing=0>";
				strMenuSt+="<tr>";
				// A TrgetFlag cell of "1" opens MenuURL in a new window. Any other value,
				// including an empty cell, opens it in the mainFrame frame.
				if (m_MyDataSet.Tables["ChildMenu"].Rows[i]["TrgetFlag"].ToString()=="1")
					strMenuSt+="<td height=26 width=142 background='Image/MenuC.jpg'  class=menu_title2><a href='"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuURL"].ToString() +"' onfocus=this.blur(); target=_blank><p><span style='POSITION: relative; TOP: 1px'><img src='"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuICO"].ToString() +"' border=0 width=16px height=16px>&nbsp; <font color='#143F61'>"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuTitle"].ToString() +"</font></span></p></a></td>";
				else
					strMenuSt+="<td height=26 width=142 background='Image/MenuC.jpg'  class=menu_title2><a href='"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuURL"].ToString() +"' onfocus=this.blur(); target ='mainFrame'><p><span style='POSITION: relative; TOP: 1px'><img src='"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuICO"].ToString() +"' border=0 width=16px height=16px>&nbsp; <font color='#143F61'>"+ m_MyDataSet.Tables["ChildMenu"].Rows[i]["MenuTitle"].ToString() +"</font></span></p></a></td>";
				strMenuSt+="</tr>";
				strMenuSt+="</table>";
				i++;
			}
			// The data set, adapter and connection are released before the string is finished.
			m_MyDataSet.Clear();             
			m_MyDataSet.Dispose();              
			m_MyCommand.Dispose();          
			m_Conn.Dispose();    
			// The closing div is added after the loop, so zero rows still give a complete, empty
			// child block.
			strMenuSt+="</div>";
			return	strMenuSt;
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
