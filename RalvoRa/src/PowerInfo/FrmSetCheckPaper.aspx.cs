/*
 * Lets a user with management rights choose which papers another user may mark. The other user is
 * named by the request's UserCode value, and the choice is stored as a comma-delimited list in
 * UserPower.CheckPaperID. Page_Load redirects visitors without ExamUserCode, then on every request
 * reads the signed-in user's ManagPower into strPower. On the first request with power "Y", it
 * lists papers referenced in ExamUser and ticks those already in the stored list.
 * ImgButDefault_Click checks strPower again, rebuilds the list from the ticked boxes and writes it
 * back.
 */
using System;
using System.Web;

namespace RalvoRa.PowerInfo
{
	/// <summary>
	/// FrmSetCheckPaper 的摘要说明。
	/// </summary>
	public class FrmSetCheckPaper : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.Label labTitle;
		protected System.Web.UI.WebControls.CheckBoxList CBLPaperList;
	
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
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private System.Web.HttpCookie myUserLevel=null;
		PublicFun objFun =new PublicFun();

		
		/// <summary>
		/// Starts as "N" and is reloaded from UserPower in Page_Load, which runs before the click
		/// handler on a postback.
		/// </summary>
		string strPower="N";//allowType
		string strUserCode="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");//cookie
			myUserCode = Request.Cookies["ExamUserCode"];//cookie

			myUserName = new HttpCookie("ExamUserName");//cookie
			myUserName = Request.Cookies["ExamUserName"];//cookie

			myDeptID = new HttpCookie("ExamDeptID");//cookie
			myDeptID = Request.Cookies["ExamDeptID"];//cookie

			myUserStyle = new HttpCookie("ExamUserStyleInfo");//cookie
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];//cookie

			myUserSex = new HttpCookie("ExamUserSex");//cookie
			myUserSex = Request.Cookies["ExamUserSex"];//cookie

			myUserLevel = new HttpCookie("ExamUserLevel");//cookie
			myUserLevel = Request.Cookies["ExamUserLevel"];//cookie

			if( myUserCode==null ||myUserCode.Value=="" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				Response.Expires=0;
				// This is the user being edited, not the signed-in user. The Request indexer looks
				// in the query string, form, cookies and server variables.
				strUserCode=Server.UrlDecode(Request["UserCode"].ToString());
				//权限配置
				strPower=objFun.GetValues("select ManagPower from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPower");
				if (!this.IsPostBack)
				{
					
					this.labTitle.Text="设置用户〖"+Server.HtmlEncode(strUserCode)+"〗批改试卷的范围";
					if (strPower!="Y"){
						if (myUserStyle.Value=="Y")
							Response.Write("<script>alert('"+Convert.ToString("权限管理权限未开放")+"！')</script>");
						else
							Response.Write("<script>alert('权限管理权限未开放！')</script>");
					}
					else{
						this.CBLPaperList.DataTextField="ExamName";
						this.CBLPaperList.DataValueField="ID";
						// Only papers that at least one ExamUser row refers to are offered, newest
						// ID first.
						this.CBLPaperList.DataSource=objFun.RetrunDataView("select ID,ExamName from PaperInfo where ID in(select DISTINCT PaperID from ExamUser) order by ID desc");
						this.CBLPaperList.DataBind();

	
						try{
							string strTemp=objFun.GetValues("select CheckPaperID from UserPower where UserCode='"+strUserCode.Trim().Replace("'","''")+"'","CheckPaperID");
							if(strTemp.Trim()!=""){
								// The stored form is like ",7,3,". Splitting gives empty pieces at
								// both ends, which are skipped, and IDs that are no longer listed
								// fail FindByValue and are skipped too.
								string[] strPaper=strTemp.Split(Convert.ToChar(","));
								for(int i=0;i<strPaper.Length;i++){
									if(strPaper[i].Trim()!="" && this.CBLPaperList.Items.FindByValue(strPaper[i].Trim())!=null)
										this.CBLPaperList.Items.FindByValue(strPaper[i].Trim()).Selected=true;
								}
							}
						}
						catch{
							// Any exception while reading or ticking shows this alert, but the
							// bound list stays on the page.
							Response.Write("<script>alert('由于部分试卷已删除，所以批改试卷范围未读齐全！')</script>");
						}
					}
				}
			}
		}

		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// Checked again on the postback, because the button stays on the page even when the
			// right is missing.
			if (strPower!="Y")
				return;
			// Ticked IDs are appended each followed by a comma. For example, ticking 7 then 3
			// gives ",7,3,".
			string strPaperID=",";
			for(int i=0;i<this.CBLPaperList.Items.Count;i++)
				if(this.CBLPaperList.Items[i].Selected)
					strPaperID=strPaperID+this.CBLPaperList.Items[i].Value+",";
			// With nothing ticked, the string is only "," and is stored as empty.
			if (strPaperID.Trim()==",")
				strPaperID="";
			// The UPDATE changes only an existing UserPower row for the edited user.
			objFun.ExecuteSql("update UserPower set CheckPaperID='"+strPaperID.Replace("'","''")+"' where UserCode='"+strUserCode.Trim().Replace("'","''")+"'");
			Response.Write("<script>alert('设置批改试卷范围操作成功！')</script>");

		}
}
}
