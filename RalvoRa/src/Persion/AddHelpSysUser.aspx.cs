/*
 * Lets a signed-in user send a help message, either to the user named by the UserCode query value
 * or to a group chosen from UserInfo. Page_Load reads the identity cookies on every request and
 * sends visitors without a user code back to Index.htm. On the first load it also prepares the
 * form. The Send click runs later, on a postback, and reuses the cookies and the query values
 * captured in Page_Load. For each recipient it writes two SysTip rows: the message itself, then a
 * notice that points to that message.
 */
namespace RalvoRa.Persion
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// 发送求助信息
	/// </summary>
	public class AddHelpSysUser : System.Web.UI.Page
	{
		#region  内部变量声明
		/// <summary>
		/// 声明绑定值
		/// </summary>
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labTitleTip;
		protected System.Web.UI.WebControls.Label labContentTip;
		protected System.Web.UI.WebControls.TextBox txtContentInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButSend;
		protected System.Web.UI.WebControls.TextBox txtTitleInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.CheckBox CBAll;

		#endregion

		#region  内部类、变量声明
		/// <summary>
		/// These start out null and are filled from the request cookies in Page_Load on every
		/// request, postbacks included, so ImgButSend_Click can read them.
		/// </summary>
		private HttpCookie myUserCode=null; 
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the quote-doubled UserCode query value, where empty means no single recipient,
		/// until the send loop overwrites it with each recipient's code.
		/// </summary>
		private string strUserCode="";
		private string strTitleInfo="";
		#endregion
		
		#region  Page_Load 
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//身份验证
			myUserCode=new HttpCookie("ExamUserCode");
			// The HttpCookie created on the line before is discarded, because the field now holds
			// whatever the request sent, or null if the cookie is absent.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			strUserCode=Request["UserCode"].ToString().Trim().Replace("'","''");
			strTitleInfo=objFun.CheckString(Request["TitleInfo"].ToString());
			// Response.End stops the page here, so none of the decoding or form setup below runs
			// for a visitor without a user code.
			if (myUserCode == null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{	
				//解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				if (!Page.IsPostBack) 
				{
					// When the check does not return "Yes", an alert is written and the rest of
					// the first-load setup is skipped.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
						return;
					}
					// A non-empty TitleInfo makes this a reply, so "Exam" becomes "Re:Exam".
					if (strTitleInfo.Trim()!="")
						txtTitleInfo.Text="Re:"+strTitleInfo;
					if (myUserStyle.Value=="Y")
					{
						ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif";
						ImgButSend.ImageUrl="../image/BigImg/button/butSend.gif";

						this.labTitleTip.Text=objFun.ConvertGBBig(this.labTitleTip.Text);
						this.labContentTip.Text=objFun.ConvertGBBig(this.labContentTip.Text);
						this.labTip.Text=objFun.ConvertGBBig(this.labTip.Text);
					}
					// The all-users checkbox can be used only when the sender's SysManager column
					// is exactly "Y".
					if ((objFun.GetValues("select SysManager from UserInfo where UserCode='"+myUserCode.Value.Replace("'","''")+"'","SysManager"))!="Y")
						this.CBAll.Enabled=false;
					else
						this.CBAll.Enabled=true;
					// If the user cancels the confirm box, the script returns false and the
					// postback is not sent.
					ImgButSend.Attributes.Add("onclick","javascript:{if(confirm('确定要发送相关信息！')==false) return false;}");		
				}  
			}
		}
		#endregion

		#region 自动产生代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButSend.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);  
		}
		#endregion 


		#region 发送
		private void ImgButSend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// If the title is blank, the user only gets an alert and nothing is written.
			if (txtTitleInfo.Text.Trim()=="")
				if (myUserStyle.Value=="Y")
				Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入信息标题")+"！');</script>");
				else
					Response.Write("<script>alert('请输入信息标题！');</script>");
			else
			{
				string strSql="";
				string strConn="";
				// Recipients are chosen by two tests. If the checkbox is ticked, the recipients
				// are every user with Flag 'A' and UserLevel 'A'. Otherwise, with no UserCode,
				// they are the sender's department members at level B or C, and with a UserCode
				// they are only that user.
				if(strUserCode.Trim()=="")
				{ 
					if (CBAll.Checked)
						strSql="select UserCode from UserInfo where Flag='A' and UserLevel='A'";
					else
						strSql="select UserCode from UserInfo where DeptID='"+ myDeptID.Value.Replace("'","''") +"' and (UserLevel='C' or UserLevel='B' )";
				}
				else
				{
					if (CBAll.Checked)
						strSql="select UserCode from UserInfo where Flag='A' and UserLevel='A'";
					else
						strSql="select UserCode from UserInfo where UserCode='"+ strUserCode +"'";
				}

				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn=new SqlConnection(strConn);//连接对象
				conn.Open();
				SqlCommand myCommand=new SqlCommand(strSql,conn);
				// CloseConnection makes closing the reader also close conn.
				SqlDataReader myDataReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);

				while(myDataReader.Read())
				{
					strUserCode=myDataReader["UserCode"].ToString();

					// The message row has FormType 'A', GetNumber set to the recipient and
					// SendNumber set to the sender. Single quotes are removed from the title and
					// content.
					strSql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(" 
						+ "'" + txtTitleInfo.Text.Trim().Replace("'","")
						+ "','" + txtContentInfo.Text.Trim().Replace("'","")
						+ "','','A','" 
						+ System.DateTime.Now.ToString() + "','A','"
						+ strUserCode.Trim().Replace("'","''") +"','"
						+ myUserCode.Value.Replace("'","''") + "','','')";

					//返回ID
					int strID= objFun.GetSqlID(strSql);
						
					//归档信息 
					strSql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values('有一条求助信息等待您的处理！','','Persion/HelpInfoList.aspx',"
						+ "'B','" 
						+ System.DateTime.Now.ToString() + "','A','"
						+ strUserCode.Trim().Replace("'","''") +"','"
						+ myUserCode.Value.Replace("'","''") + "','SysTip',"+ strID +")";
					objFun.ExecuteSql(strSql);
				}
				myDataReader.Close();
				conn.Close();
				conn.Dispose();
				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("发送信息成功")+"！');</script>");
				else
					Response.Write("<script>alert('发送信息成功！');</script>");

				// The window closes only after the success alert has been written.
				Response.Write("<script>window.close();</script>");

			}
		}
		#endregion

	}
}
