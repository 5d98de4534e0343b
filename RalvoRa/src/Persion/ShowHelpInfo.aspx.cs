/*
 * Shows one system tip message to a logged-in user and then marks it as handled. Page_Load
 * requires the ExamUserCode cookie and URL-decodes the user cookies. On the first request it
 * checks CheckInfo, switches images and label texts for the "Y" style, fills the controls through
 * LoadInfo, and then updates the tip row and deletes rows linked to it. The reply button passes
 * the sender's code and the title on to AddHelpSysUser.aspx.
 */
namespace RalvoRa.Persion 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

	public class ShowHelpInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTitleInfo;
		protected System.Web.UI.WebControls.TextBox txtContentInfo;
		protected System.Web.UI.WebControls.Label labInputUserName;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labTitleTip;
		protected System.Web.UI.WebControls.Label labContentTip;
		protected System.Web.UI.WebControls.Label labInputUserTip;
		protected System.Web.UI.WebControls.Label labInputUserTimeTip;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		protected System.Web.UI.WebControls.Label labInputUserCode;
		protected System.Web.UI.WebControls.ImageButton ImgButRep;

		//调用数据处理类
		private	PublicFun objFun=new PublicFun();


		//定义Cookies
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// Holds the ID query value after Convert.ToInt32 and CheckString, so it is spliced into
		/// both SQL statements as a digit string; it stays "0" until Page_Load sets it.
		/// </summary>
		private string intID="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// The lookup result replaces the new cookie from the line above, so each field is null
			// whenever the browser did not send that cookie.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Convert.ToInt32 returns 0 for a missing ID, so a request without ID reads as "0"; a
			// non-numeric ID throws FormatException.
			intID=objFun.CheckString(System.Convert.ToInt32(Request["ID"]).ToString());
			// A missing or empty user code cookie sends the top frame to Index.htm and ends the
			// response, so nothing below runs for that request.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The other four cookies are expected whenever the user code cookie is present;
				// each is dereferenced here without a null check.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", an alert is written and Page_Load
					// returns, so the tip is neither loaded nor marked.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					
					if(myUserStyle.Value=="Y")
					{
						this.ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif" ;
						this.ImgButRep.ImageUrl="../image/BigImg/button/butRep.gif" ;
						labTitleTip.Text=objFun.ConvertGBBig(labTitleTip.Text);
						labContentTip.Text=objFun.ConvertGBBig(labContentTip.Text);
						labInputUserTip.Text=objFun.ConvertGBBig(labInputUserTip.Text);
						labInputUserTimeTip.Text=objFun.ConvertGBBig(labInputUserTimeTip.Text);
						labTip.Text=objFun.ConvertGBBig(labTip.Text);
					}
					LoadInfo();									
					// Runs after LoadInfo, so the row is read before its Flag becomes 'B'; the
					// delete removes rows whose FormTable is 'SysTip' and whose FormID equals this
					// ID. This happens only on the first request, never on postbacks.
					objFun.ExecuteSql("update SysTip set Flag='B' where ID="+intID+";delete from Systip where  FormTable='SysTip' and FormID="+intID);
				}
			}
		}

		/// <summary>
		/// Reads the tip row with this ID into the labels and the text box; when no row matches,
		/// the controls keep their markup text. The sender's name comes from UserInfo through
		/// GetValues, with single quotes in the code doubled.
		/// </summary>
		private void LoadInfo()
		{
			
			SqlConnection myConn111=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
			myConn111.Open();
			SqlCommand myComm111=new SqlCommand("select InfoTitle,InfoContent,SendNumber,InputTime from SysTip where ID="+intID,myConn111);
			SqlDataReader objRecord;
			objRecord=myComm111.ExecuteReader(CommandBehavior.Default);
			if(objRecord.Read())
			{
				labTitleInfo.Text=objRecord["InfoTitle"].ToString();
				labInputTime.Text=objRecord["InputTime"].ToString();
				txtContentInfo.Text=objRecord["InfoContent"].ToString();
				labInputUserName.Text=objFun.GetValues("select UserName from UserInfo where UserCode='"+objRecord["SendNumber"].ToString().Replace("'","''")+"'","UserName");
				labInputUserCode.Text=objRecord["SendNumber"].ToString();
			
			}
			objRecord.Close();
			myConn111.Close();
			myConn111.Dispose();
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
			this.ImgButRep.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButRep_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Uses the sender code and the title that LoadInfo put into the labels on the first
		/// request and that come back with the postback. Both are URL-encoded so that spaces and
		/// ampersands survive in the query string.
		/// </summary>
		private void ImgButRep_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("AddHelpSysUser.aspx?UserCode=" + Server.UrlEncode(this.labInputUserCode.Text)+ "&TitleInfo=" + Server.UrlEncode(this.labTitleInfo.Text.Trim()));
		}

	}
}
