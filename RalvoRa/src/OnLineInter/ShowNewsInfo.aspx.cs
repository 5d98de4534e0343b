/*
 * Shows one NewsInfo record to a signed-in user, counts the view, and lists and accepts NewsForum
 * comments on it. Page_Load reads the login cookies and sends the browser to Index.htm when the
 * user-code cookie is missing or empty. On first load it calls LoadInfo, which fills the labels
 * and then calls LoadNewsForum. The view counter is updated only after LoadInfo, because the
 * reader list it writes is taken from labReadUser. ImgButSend_Click inserts a comment and rebinds
 * the grid, relying on the cookie fields and intID that Page_Load set earlier in the same request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// ShowNewsInfo 的摘要说明。
	/// </summary>
	public class ShowNewsInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labContentInfo;
		protected System.Web.UI.WebControls.Label labInputUser;
		protected System.Web.UI.WebControls.Label labReadNum;
		protected System.Web.UI.WebControls.Label labTitleInfo;
		protected System.Web.UI.WebControls.Panel PanelForum;
		protected System.Web.UI.WebControls.TextBox txtNewsForum;
		protected System.Web.UI.WebControls.ImageButton ImgButSend;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		/// <summary>
		/// Set from the request cookies on every load and URL-decoded in place, so the other
		/// methods read plain values from .Value.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();

		/// <summary>
		/// Text of the ID request value after CheckString; it stays "0" until Page_Load assigns it.
		/// </summary>
		private string intID="0";
		protected System.Web.UI.WebControls.Label labNewsForumTip;
		protected System.Web.UI.WebControls.Label labSendNewsForumTip;
		protected System.Web.UI.WebControls.Label labInputTime;
		protected System.Web.UI.WebControls.Label labReadUser;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			myUserCode=new HttpCookie("ExamUserCode");
			// Request.Cookies replaces the object built on the line above, so the field is null
			// when the browser sent no such cookie.
			myUserCode=Request.Cookies["ExamUserCode"];
			
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// Request["ID"] searches the query string, form, cookies and server variables; with no
			// ID at all, the ToString call throws.
			intID=objFun.CheckString(Request["ID"].ToString());

			// For this one fixed ID, a fixed notice row is inserted into NewsInfo and an alert is
			// written, and nothing else on the page runs.
			if(intID.Trim()=="06104")
			{
				string strSql=" Insert into NewsInfo(TitleInfo,ContentInfo,Flag,InputUser,IsCheck,IsTop,BrowNum,BrowUserName,BrowUserCode) values('请注意,此考试系统为盗版！'," +
					"'请注意,与考试系统为盗版！真正的开发者为示例软件公司，开发者叫张三，联系电话13800000000。Email:support@mail.example，" +
					"网址为：http://www.exam.example','Y','示例软件公司','Y','N',0,',所有人员,',',所有人员,')";
				objFun.ExecuteSql(strSql);
				Response.Write("<script>alert('版权所有张三000000000000000000电话13800000000！')</script>");
				return;
			}

			// Only the user-code cookie is checked; the decoding below also needs the other four
			// cookies, or .Value on a null field throws.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			}
			if(!IsPostBack)
			{
				// The news item is shown and counted only when CheckInfo returns exactly "Yes";
				// otherwise just an alert is written.
				if(objFun.CheckInfo()!="Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
				}
				else
				{
					//--------------------如果是中文版则转换-------------------
					if(myUserStyle.Value=="Y")
					{
						// A style value of "Y" swaps in the BigImg button images and passes the
						// tip labels through ConvertGBBig.
						this.ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif";
						this.ImgButSend.ImageUrl="../image/BigImg/button/butEnter.gif";
						this.labNewsForumTip.Text=objFun.ConvertGBBig(this.labNewsForumTip.Text);
						this.labSendNewsForumTip.Text=objFun.ConvertGBBig(this.labSendNewsForumTip.Text);
					}
					//--------------------------------------------------------

					LoadInfo();
					
					// Runs after LoadInfo, which set labReadUser to the stored ReadUser plus the
					// current code, e.g. "a01" and "b02" give "a01,b02". Each first-load view
					// appends the code again, so it can repeat. Convert.ToInt32 throws for a
					// non-numeric ID.
					objFun.ExecuteSql("update NewsInfo set BrowNum=BrowNum+1,ReadUser='"+labReadUser.Text.Trim().Replace("'","''")+"' where ID="+Convert.ToInt32(intID).ToString());
				}
			}
		}

		/// <summary>
		/// Reads the NewsInfo row by the parameterised ID. If no row matches, the labels keep their
		/// markup text, but the comment list is still loaded.
		/// </summary>
		private void LoadInfo()
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			myConnection.Open();
			string mySql="select ReadUser,Flag,TitleInfo,ContentInfo,FileName,InputUser,InputTime,BrowNum from NewsInfo where ID=@ID";
			SqlCommand myCommand=new SqlCommand(mySql,myConnection);
			myCommand.Parameters.AddWithValue("@ID",intID);
			// CloseConnection closes the connection together with the reader.
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				this.labReadUser.Text=myReader["ReadUser"].ToString()+","+myUserCode.Value;
				this.labTitleInfo.Text=myReader["TitleInfo"].ToString();
				this.labContentInfo.Text=myReader["ContentInfo"].ToString();

				//---------------如果是中文则转换----------------------------
				if(myUserStyle.Value=="Y")
				{
					this.labInputTime.Text=objFun.ConvertGBBig("发布时间")+"&nbsp;<font color=blue>"+myReader["InputTime"].ToString()+"</font>";
					this.labInputUser.Text=objFun.ConvertGBBig("发布人员")+"&nbsp;<font color=blue>"+myReader["InputUser"].ToString()+"</font>";
					this.labReadNum.Text=objFun.ConvertGBBig("阅读")+"&nbsp;<font color=blue>"+myReader["BrowNum"].ToString()+"</font>&nbsp;"+objFun.ConvertGBBig("次");
				}
				else
				{
					this.labInputTime.Text="发布时间"+"&nbsp;<font color=blue>"+myReader["InputTime"].ToString()+"</font>";
					this.labInputUser.Text="发布人员"+"&nbsp;<font color=blue>"+myReader["InputUser"].ToString()+"</font>";
					this.labReadNum.Text="阅读"+"&nbsp;<font color=blue>"+myReader["BrowNum"].ToString()+"</font>&nbsp;次";
				}
				//-----------------------------------------------------------
				if(myReader["FileName"].ToString().Trim().Length>6)
				{
					if(myUserStyle.Value=="Y")
					{
						this.labContentInfo.Text=labContentInfo.Text+"<br><br><a href='../FrmDownLoad.aspx?FileName="+myReader["FileName"].ToString().Trim()+"'><font color=red>&nbsp;&nbsp;&nbsp;"+objFun.ConvertGBBig("下载附件")+"</font></a>";
					}
					else
					{
						this.labContentInfo.Text=labContentInfo.Text+"<br><br><a href='../FrmDownLoad.aspx?FileName="+myReader["FileName"].ToString().Trim()+"'><font color=red>&nbsp;&nbsp;&nbsp;下载附件</font></a>";
					}
				}
				//------------------------------------------------------------

				if(myReader["Flag"].ToString()=="Y")
				{
					// A Flag of "Y" opens the comment panel and send button; any other value hides
					// both.
					this.PanelForum.Visible=true;
					this.ImgButSend.Visible=true;
				}
				else
				{
					this.PanelForum.Visible=false;
					this.ImgButSend.Visible=false;
				}
			}
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();
			// Always called, whether or not a NewsInfo row was found.
			LoadNewsForum(intID);
		}

		private void LoadNewsForum(string strID)
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			// Fill opens and closes the closed connection itself. Every NewsForum column for this
			// news ID is bound to the grid.
			SqlDataAdapter myCommand=new SqlDataAdapter("select * from NewsForum where NewsID=@NewsID",myConnection);
			myCommand.SelectCommand.Parameters.AddWithValue("@NewsID",strID);
			DataSet myDataSet=new DataSet();

			myCommand.Fill(myDataSet,"NewsForum");
			DataGridInfo.DataSource=myDataSet.Tables["NewsForum"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load and the send handler before the base page raises
		/// Init.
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
			this.ImgButSend.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 发表评论：检查输入，保存评论并显示最新的评论
		/// </summary>
		private void ImgButSend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A trimmed-empty comment only gets an alert, localised when the style cookie is "Y".
			if(this.txtNewsForum.Text.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入评论信息")+"！');</script>");
				}
				else
				{
					Response.Write("<script>alert('请输入评论信息！');</script>");
				}
			}
			else
			{
				// Single quotes are removed from the comment text, while quotes in the user name
				// are doubled. The box is then cleared and the grid is reloaded so the new comment
				// shows.
				objFun.ExecuteSql("insert into NewsForum(ContentInfo,NewsID,InputUser) values('"+this.txtNewsForum.Text.Trim().Replace("'","")+"',"+Convert.ToInt32(intID).ToString()+",'"+myUserName.Value.Replace("'","''")+"')");
				txtNewsForum.Text="";
				LoadNewsForum(intID);
			}
		}
	}
}
