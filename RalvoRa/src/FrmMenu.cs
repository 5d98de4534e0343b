/*
 * Builds the navigation page for a logged-in user from login cookies and the menu tables.
 * Page_Load reads the cookies into the fields and URL-decodes them. It sends the browser's top
 * frame to Index.htm when the user code is missing or empty. On a first request it fills the user
 * labels, calls LoadMenu and looks up the user's photo. LoadMenu queries MainMenu, calls
 * ShowChildMenu for each row to get that menu's child rows as HTML, and puts the whole markup into
 * LabMenu. Both menu methods read the cookie fields that Page_Load sets, so they must run after
 * it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa
{
	/// <summary>
	/// FrmMenu 的摘要说明。
	/// </summary>
	public class FrmMenu : System.Web.UI.Page
	{
		/// <summary>
		/// These label fields bind by name to server controls on the page; the *Tip labels hold
		/// caption text that can be passed through ConvertGBBig.
		/// </summary>
		protected System.Web.UI.WebControls.Label labUserName;
		protected System.Web.UI.WebControls.Label labDeptName;
		protected System.Web.UI.WebControls.Label labWorkerName;
		protected System.Web.UI.WebControls.Label labUserTip;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.Label labWorkerTip;
		protected System.Web.UI.WebControls.Label LabMenu;
		protected System.Web.UI.WebControls.Label labImg;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.Label labUserCode;
		/// <summary>
		/// Default photo file name; replaced on first load when the user's UserPhoto column holds a
		/// non-blank value.
		/// </summary>
		protected string strImg="SysUserImg.gif";		

		/// <summary>
		/// Each cookie field is filled from the request on every Page_Load and is null when the
		/// browser did not send that cookie.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myDeptName=null;
		private HttpCookie myWorker=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		
		/// <summary>
		/// objFun supplies GetValues, a single-value query helper taking SQL and a column name, and
		/// ConvertGBBig, used here on every visible caption when the style cookie is "Y".
		/// </summary>
		PublicFun objFun=new PublicFun();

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


            // Cookie values arrive URL-encoded, so "a%20b" becomes "a b" here; the null checks
            // keep absent cookies from throwing.
            if (myUserCode != null) myUserCode.Value = Server.UrlDecode(myUserCode.Value);
            if (myUserName != null) myUserName.Value = Server.UrlDecode(myUserName.Value);
            if (myDeptID != null) myDeptID.Value = Server.UrlDecode(myDeptID.Value);
            if (myDeptName != null) myDeptName.Value = Server.UrlDecode(myDeptName.Value);
            if (myWorker != null) myWorker.Value = Server.UrlDecode(myWorker.Value);
            if (myUserLevel != null) myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
            if (myUserStyle != null) myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

            // A missing or empty user code means no login. The script sends the top frame to
            // Index.htm, and Response.End stops the rest of the page from running.
            if ((myUserCode == null) || (myUserCode.Value == ""))
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {

                // On postback the labels and LabMenu keep their text through view state, so the
                // menu queries run only on the first request.
                if (!IsPostBack)
                {
                    // A style value of "Y" selects converted text for the four caption labels and
                    // for every menu title built below.
                    if (myUserStyle.Value == "Y")
                    {
                        labUserTip.Text = objFun.ConvertGBBig(labUserTip.Text);
                        labDeptTip.Text = objFun.ConvertGBBig(labDeptTip.Text);
                        labWorkerTip.Text = objFun.ConvertGBBig(labWorkerTip.Text);
                        labUserCodeTip.Text = objFun.ConvertGBBig(labUserCodeTip.Text);
                    }

                    labUserName.Text = Server.UrlDecode(myUserName.Value);
                    labDeptName.Text = Server.UrlDecode(myDeptName.Value);
                    labWorkerName.Text = Server.UrlDecode(myWorker.Value);
                    labUserCode.Text = Server.UrlDecode(myUserCode.Value);

                    LoadMenu();

                    // Doubling single quotes keeps the user code inside the SQL literal, so "ab'c"
                    // is sent as 'ab''c'.
                    string strUserPhoto = objFun.GetValues("select UserPhoto from UserInfo where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "UserPhoto");


                    // A blank or whitespace-only photo value falls back to the default image.
                    if (strUserPhoto.Trim() == "")
                        strImg = "SysUserImg.gif";
                    else
                        strImg = strUserPhoto;
                }
            }

		}

		/// <summary>
		/// Builds one HTML table per top-level menu row, in MenuSort order.
		/// </summary>
		private void LoadMenu()
		{
			string strResult="";
			string strConn="";
			string strSql="";

			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);

			// Level "A" sees only rows flagged 'A'; every other level, including a missing level
			// value, sees all non-hidden rows.
			if(myUserLevel.Value=="A")
				strSql="select ID,MenuTitle,MenuLength from MainMenu where Flag='A' and IsHide='N' order by MenuSort";
			else
				strSql="select ID,MenuTitle,MenuLength from MainMenu where IsHide='N' order by MenuSort";

			SqlDataAdapter myda=new SqlDataAdapter(strSql,myConn);
			DataSet myds=new DataSet();
			// Fill opens and closes the connection itself when it is closed, so no explicit Open
			// is needed.
			myda.Fill(myds,"MainMenu");

			for(int i=0;i<myds.Tables["MainMenu"].Rows.Count;i++)
			{

				strResult+="<table cellpadding=0 cellspacing=0 width=157 align=center border='0'>";
				strResult+="<tr style='cursor:hand;'>";
				// Title and panel ids share the row ID. For ID 3 and MenuLength 80 the click
				// handler is menuChange(menu3,80,menuTitle3), which pairs with the div id=menu3
				// built below.
				strResult+="<td height=25 class=menu_title onmouseover=this.className='menu_title2'; onmouseout=this.className='menu_title'; background=image/MenuItemBG1.jpg  id=menuTitle"+myds.Tables["MainMenu"].Rows[i]["ID"].ToString()+" onclick='menuChange(menu"+myds.Tables["MainMenu"].Rows[i]["ID"].ToString()+","+myds.Tables["MainMenu"].Rows[i]["MenuLength"].ToString()+",menuTitle"+myds.Tables["MainMenu"].Rows[i]["ID"].ToString()+");'>";
				strResult+="<p align='left'>";

				if (myUserStyle.Value != "Y")
					strResult+="<span>&nbsp;&nbsp;&nbsp;&nbsp;<font color='#000000'>"+myds.Tables["MainMenu"].Rows[i]["MenuTitle"].ToString()+"</font></span> </p></td></tr>";
				else
					strResult+="<span>&nbsp;&nbsp;&nbsp;&nbsp;<font color='#000000'>"+objFun.ConvertGBBig(myds.Tables["MainMenu"].Rows[i]["MenuTitle"].ToString())+"</font></span> </p></td></tr>";

				// The child panel starts hidden, with zero height and zero opacity; the
				// client-side menuChange call on the title reveals it.
				strResult+="<tr><td><div class=sec_menu style='width:157px;height:0px;filter:alpha(Opacity=0);overflow:auto;display:none' id=menu"+myds.Tables["MainMenu"].Rows[i]["ID"].ToString()+">";
				strResult+="<table cellpadding=0 cellspacing=0 align=center width=135 style='position:relative;top:10px;'>";
				strResult+=ShowChildMenu(myds.Tables["MainMenu"].Rows[i]["ID"].ToString());				
				strResult+=" </table></div></td> </tr></table>";
			}

			// When the WriteInfo setting is "1", a fixed support section is appended. It uses id
			// suffix 0 (menu0/menuTitle0) and a fixed length of 100 in place of a database row.
			string strIsWriteInfo=System.Configuration.ConfigurationSettings.AppSettings["WriteInfo"];

			if(strIsWriteInfo=="1")
			{
				strResult+="<table cellpadding=0 cellspacing=0 width=157 align=center border='0'>";
				strResult+="<tr style='cursor:hand;'>";
				strResult+="<td height=25 class=menu_title onmouseover=this.className='menu_title2'; onmouseout=this.className='menu_title'; background=image/MenuItemBG1.jpg  id=menuTitle0 onclick='menuChange(menu0,"+100+",menuTitle0);'>";
				strResult+="<p align='left'>";

				if (myUserStyle.Value != "Y")
					strResult+="<span>&nbsp;&nbsp;&nbsp;&nbsp;<font color='#000000'>技术支持信息</font></span> </p></td></tr>";
				else
					strResult+="<span>&nbsp;&nbsp;&nbsp;&nbsp;<font color='#000000'>"+objFun.ConvertGBBig("技术支持信息")+"</font></span> </p></td></tr>";

				strResult+="<tr><td><div class=sec_menu style='width:157px;height:0px;filter:alpha(Opacity=0);overflow:auto;display:none' id=menu0>";
				strResult+="<table cellpadding=0 cellspacing=0 align=center width=135 style='position:relative;top:10px;'>";
				strResult+="<tr bgcolor='#F1FBFE'  style='cursor:hand' width=100%>";
				strResult+="<td height=20  onmouseout=javascript:this.bgColor='#F1FBFE'; onmousemove=javascript:this.bgColor='#ebf5fa'; >";
				if (myUserStyle.Value != "Y")
					strResult+="<a href='FrmMain.aspx' onclick=javascript:ShowAboutUS(); onfocus=this.blur();><img src=image/point.gif width='16' height='16'>平凡考试学习系统</a> ";
				else
					strResult+="<a href='FrmMain.aspx' onclick=javascript:ShowAboutUS();  onfocus=this.blur();><img src=image/point.gif width='16' height='16'>"+objFun.ConvertGBBig("平凡考试学习系统")+"</a> ";
				strResult+="</td></tr>";

				strResult+="<tr bgcolor='#F1FBFE'  style='cursor:hand' width=100%>";
				strResult+="<td height=20  onmouseout=javascript:this.bgColor='#F1FBFE'; onmousemove=javascript:this.bgColor='#ebf5fa'; >";
				if (myUserStyle.Value != "Y")
					strResult+="<a onfocus=this.blur();><img src=image/point.gif width='16' height='16'>电话:000-00000000</a> ";
				else
					strResult+="<a onfocus=this.blur();><img src=image/point.gif width='16' height='16'>"+objFun.ConvertGBBig("电话:000-00000000")+"</a> ";
				strResult+="</td></tr>";
				
				strResult+="<tr bgcolor='#F1FBFE'  style='cursor:hand' width=100%>";
				strResult+="<td height=20  onmouseout=javascript:this.bgColor='#F1FBFE'; onmousemove=javascript:this.bgColor='#ebf5fa'; >";
				if (myUserStyle.Value != "Y")
					strResult+="<a href='http://www.exam-support.example' target=_blank onfocus=this.blur();><img src=image/point.gif width='16' height='16'>官方服务网站</a> ";
				else
					strResult+="<a href='http://www.exam-support.example' target=_blank onfocus=this.blur();><img src=image/point.gif width='16' height='16'>"+objFun.ConvertGBBig("官方服务网站")+"</a> ";
				strResult+="</td></tr>";

				strResult+="<tr bgcolor='#F1FBFE'  style='cursor:hand' width=100%>";
				strResult+="<td height=20  onmouseout=javascript:this.bgColor='#F1FBFE'; onmousemove=javascript:this.bgColor='#ebf5fa'; >";
				if (myUserStyle.Value != "Y")
					strResult+="<a href='mailto:support@exam-support.example' onfocus=this.blur();><img src=image/point.gif width='16' height='16'>邮件:在线发送</a> ";
				else
					strResult+="<a href='mailto:support@exam-support.example' onfocus=this.blur();><img src=image/point.gif width='16' height='16'>"+objFun.ConvertGBBig("邮件:在线发送")+"</a> ";
				strResult+="</td></tr>";

				strResult+=" </table></div></td> </tr></table>";
	
			}
	
			strResult+="</td></tr>";
			// Disposing releases the adapter, data set and connection once the rows have been
			// turned into markup.
			myda.Dispose();
			myds.Dispose();
			myConn.Dispose();

			// Label.Text is rendered without HTML encoding, so the built tables appear as markup.
			LabMenu.Text=strResult;
		
		}

		/// <summary>
		/// Returns the child rows of one top-level menu as tr elements; it is called once per
		/// MainMenu row.
		/// </summary>
		private string ShowChildMenu(string strUPID)
		{
			string strResult="";

            //析取节假日考试竞赛开关
            string isShowJS = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowJS'", "ParmValue").Trim();
            // Both switches are read from SysParmInfo on every call, and trimmed so padded values
            // still compare equal to "N".
            string isShowDZ = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowDZ'", "ParmValue").Trim();



			string strConn="";
			string strSql="";
			string strTitle="";

			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);

			strSql="select ID,MenuTitle,MenuURL,TrgetFlag from ChildMenu where UPID='"+strUPID+"' and IsHide='N'";
            // An "N" switch drops child rows whose title contains the competition keyword, or the
            // typing and Chinese-character keywords for the second switch. Any other value,
            // including blank, keeps them.
            if (isShowJS == "N")
                strSql += " and MenuTitle not like '%竞赛%'";
            if (isShowDZ == "N")
                strSql += " and (MenuTitle not like '%汉字%' and MenuTitle not like '%打字%' )";

            // ORDER BY is appended last because the optional filters above must stay inside the
            // WHERE clause.
            strSql+=" order by MenuSort";

			SqlDataAdapter myda=new SqlDataAdapter(strSql,myConn);
			DataSet myds=new DataSet();
			myda.Fill(myds,"ChildMenu");
			for(int i=0;i<myds.Tables["ChildMenu"].Rows.Count;i++)
			{
				strResult+="<tr bgcolor='#F1FBFE'  style='cursor:hand' width=100%>";
				strResult+="<td height=20  onmouseout=javascript:this.bgColor='#F1FBFE'; onmousemove=javascript:this.bgColor='#ebf5fa'; >";	
											
				if (myUserStyle.Value != "Y")
					strTitle=myds.Tables["ChildMenu"].Rows[i]["MenuTitle"].ToString();
				else
					strTitle=objFun.ConvertGBBig(myds.Tables["ChildMenu"].Rows[i]["MenuTitle"].ToString());

				// TrgetFlag "0" opens the link in the frame named mainFrame; any other value opens
				// a new window.
				if(myds.Tables["ChildMenu"].Rows[i]["TrgetFlag"].ToString()=="0")
					strResult+="<a href="+ myds.Tables["ChildMenu"].Rows[i]["MenuURL"].ToString() +"  target='mainFrame' onfocus=this.blur();><img src=image/point.gif width='16' height='16'>&nbsp;"+strTitle+"</a> ";
				else
					strResult+="<a href="+ myds.Tables["ChildMenu"].Rows[i]["MenuURL"].ToString() +" target='_blank' onfocus=this.blur();><img src=image/point.gif width='16' height='16'>&nbsp;"+strTitle+"</a> ";				
			
				strResult+="</td></tr>";
			}
			myda.Dispose();
			myds.Dispose();
			myConn.Dispose();
			
			return strResult;

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached to the
		/// Load event before the page raises it.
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
