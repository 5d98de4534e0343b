/*
 * Edits the stored user list of one record. The query string supplies ID and Flag: "E" targets the
 * edit users of a SubjectInfo row, "B" its browse users, and "G" the members of a UserGroup row.
 * On the first request with a nonzero ID, Page_Load sets labTitle and calls LoadUserInfo.
 * LoadUserInfo loads the stored names and codes into strReUserName and strReUserCode for the
 * markup, with their leading character removed. ImgButAdd_Click reads the txtusername and txtname
 * form fields, prefixes a comma if needed, writes both to the columns matching Flag, and closes
 * the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.SysInfoSet
{
	/// <summary>
	/// FrmSetBrowEditUser 的摘要说明。
	/// </summary>
	public class FrmSetBrowEditUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTitle;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;

		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;

		PublicFun objFun=new PublicFun();
		int intID=0;
		string strFlag="";
		protected string strReUserName="";
		protected string strReUserCode="";


		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			
			// ID and Flag are read before the login check, so a missing or non-numeric ID makes
			// the request fail at this point.
			intID=Convert.ToInt32(Request["ID"].ToString());
			strFlag=Convert.ToString(Request["Flag"].ToString());

			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// An ID of 0 or a postback leaves the title and the stored lists unset.
				if(intID!=0 && !IsPostBack)
				{
					switch(strFlag.Trim())
					{
						case "E":
							labTitle.Text="设置编辑人员";
							break;
						case "B":
							labTitle.Text="设置浏览人员";
							break;
						case "G":
							labTitle.Text="设置用户组人员";
							break;
					}
					LoadUserInfo();
						
				}
			}
		}

		private void LoadUserInfo()
		{
			string Connstr="";
			string strsql="";

			// Flag selects both the table and the column pair, and aliases them to UserName and
			// UserCode so the reading code below is shared.
			switch (strFlag.Trim())
			{
				case "E":
					strsql="Select EditUserName as UserName,EditUserCode as UserCode from SubjectInfo where ID="+intID;
					break;
				case "B":
					strsql="Select BrowUserName as UserName,BrowUserCode as UserCode from SubjectInfo where ID="+intID;
					break;
				case "G":
					strsql="Select UserName,UserCode from UserGroup where ID="+intID;
					break;
			}
			Connstr = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(Connstr);
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand(strsql,myConnection);
			SqlDataReader dr=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first row is read; ID identifies a single record.
			if(dr.Read())
			{
				strReUserName=dr["UserName"].ToString();
				strReUserCode=dr["UserCode"].ToString();
				// Stored lists start with a comma, so the first character is dropped for display;
				// for example, ",u1,u2," becomes "u1,u2,".
				if(strReUserCode.Trim()!="")
				{
					strReUserCode=strReUserCode.Substring(1,strReUserCode.Length-1);
					strReUserName=strReUserName.Substring(1,strReUserName.Length-1);
				}
			}
			dr.Close();
			myConnection.Close();
			myConnection.Dispose();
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
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strUserCode="";
			string strUserName="";

			// These are plain form fields posted from the page markup, not server controls.
			strUserCode=Request.Form["txtusername"].ToString();
			strUserName=Request.Form["txtname"].ToString();
			
			if (strUserCode=="")
			{
				Response.Write("<script>alert('请选择人员信息！')</script>");
				return;
			}
			
			// Adds a leading comma so a stored list such as ",u1,u2," has every code enclosed in
			// commas, which lets a pattern like '%,u2,%' match whole codes only.
			if(strUserCode.Substring(0,1)!=",")
			{
				strUserCode=","+strUserCode;
				strUserName=","+strUserName;
			}

			string strsql="";
			switch(strFlag.Trim())
			{
				case "E":
					// Text values have their quotes doubled; intID was produced by Convert.ToInt32
					// and so is always numeric.
					strsql="Update SubjectInfo set  EditUserCode='"+strUserCode.Trim().Replace("'","''")+"',EditUserName='"+strUserName.Trim().Replace("'","''")+
						"' where ID="+intID;
					break;
				case "B":
					strsql="Update SubjectInfo set  BrowUserCode='"+strUserCode.Trim().Replace("'","''")+"',BrowUserName='"+strUserName.Trim().Replace("'","''")+
						"' where ID="+intID;
					break;
				case "G":
					strsql="Update UserGroup set  UserCode='"+strUserCode.Trim().Replace("'","''")+"',UserName='"+strUserName.Trim().Replace("'","''")+"' where ID="+intID;
					break;
			}
			objFun.ExecuteSql(strsql);
			// The popup closes once the update has been run.
			Response.Write("<script>window.close();</script>");
		}
	}
}
