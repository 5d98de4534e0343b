/*
 * Lets a logged-in user post a new forum topic under the forum type named by the ID request value.
 * Page_Load rejects requests without the ExamUserCode cookie and URL-decodes the user cookies into
 * the page's fields. On first load it also enables anonymous posting only where the forum type
 * allows it. ImgButAdd_Click relies on those decoded fields and on intTypeID: it inserts the topic
 * row, writes its content in a separate parameterized update, then refreshes the opener and closes
 * the window.
 */
using System;
using System.Web; 
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.OnLineInter
{
	///<summary>
	///AddForumInfo 的摘要说明。
	///</summary>
	public class AddForumInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtTitleInfo;
		protected System.Web.UI.WebControls.CheckBox CheckAnony;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labForumTip;
		protected System.Web.UI.WebControls.Label labForumTitleTip;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtContent;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
	
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		private int intTypeID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//验证用户是否登录
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// Read on every request, postbacks included, because ImgButAdd_Click stores it as
			// TypeID; a missing value becomes 0, and non-numeric text throws FormatException.
			intTypeID=Convert.ToInt32(Request["ID"]);
			if (myUserCode==null || myUserCode.Value=="")
			{
				// Without a user code the top window is sent to Index.htm and Response.End stops
				// the page, so nothing below runs.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800001234手机号进行授权！')</script>");
					else
					{
						// The anonymous checkbox is enabled only when the forum type's IsAnony
						// value is exactly "Y".
						if (objFun.GetValues("select IsAnony from ForumType where ID=" + intTypeID,"IsAnony")=="Y")
							CheckAnony.Enabled=true;
						else
							CheckAnony.Enabled=false;

						// Style "Y" swaps in the larger button images and passes three texts
						// through ConvertGBBig; view state keeps these values on postbacks, so
						// this runs on first load only.
						if (myUserStyle.Value=="Y")
						{
							ImgButAdd.ImageUrl="../image/BigImg/button/butadd.gif";
							ImgButClose.ImageUrl="../image/BigImg/button/butclose.gif";
							CheckAnony.Text=objFun.ConvertGBBig(CheckAnony.Text);
							labForumTip.Text=objFun.ConvertGBBig(labForumTip.Text);
							labForumTitleTip.Text=objFun.ConvertGBBig(labForumTitleTip.Text);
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
		
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent()
		{    
			this.ImgButAdd.Click+=new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load+=new EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A blank or whitespace-only title only produces an alert, and nothing is written.
			if (txtTitleInfo.Text.Trim()=="")
				if (myUserStyle.Value=="Y")
					Response.Write("<script>alert('" + objFun.ConvertGBBig("请输入论坛主题") + "！')</script>");
				else
					Response.Write("<script>alert('请输入论坛主题！')</script>");
			else
			{
				string strSql="";
				string strName="";
				if (CheckAnony.Checked)
					strName="匿名发表";
				else
					strName=myUserName.Value;
				string strImage="";
				// Only the sex value 男 selects boy.gif; any other value, empty included, selects
				// gril.gif.
				if (myUserSex.Value=="男")
					strImage="../image/boy.gif";
				else
					strImage="../image/gril.gif";

				// Title and name are embedded in the SQL text, the title through CheckString and
				// the name with single quotes doubled; ReadNum starts at 1, UPID at 0 and Flag at
				// 'A'.
				strSql="insert into ForumList(TitleInfo,ReadNum,UserImg,InputUser,TypeID,UPID,Flag,UpdateTime) values("
					+ "'" + objFun.CheckString(txtTitleInfo.Text) + "',1,'"+ strImage +"','"+ strName.Replace("'","''") +"'," + intTypeID + ",0,'A','" + DateTime.Now.ToString() + "')";
				// The result of GetSqlID is taken as the new row's ID, which the content update
				// below targets; the content is sent as a Text parameter, not in the SQL text.
				int strNewsID=objFun.GetSqlID(strSql);
                string strSqlInfo = "Update ForumList set ContentInfo=@ContentInfo where ID=" + strNewsID;
                string myConnectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

                System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(myConnectionString);
                myConnection.Open();
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(strSqlInfo, myConnection);
                myCommand.Parameters.Add("@ContentInfo", System.Data.SqlDbType.Text).Value = txtContent.Value;
                myCommand.ExecuteNonQuery();
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();

				// Reloads the opening window so it lists the new topic, then closes this one.
				Response.Write("<script>window.opener.location.reload();</script>");
				Response.Write("<script>window.close();</script>");
			}
		}
	}
}
