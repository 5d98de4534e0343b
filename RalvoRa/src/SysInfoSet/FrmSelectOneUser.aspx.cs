/*
 * Single-user picker. Page_Load checks the login cookies and, on the first request, fills DDLDept
 * through objFun.LoadDeptInfo. For level-C users it also adds and selects an "all units" item with
 * value "A", then builds the option list. LoadUserList composes the user query from the department
 * value and optional search text, and writes HTML option markup into strUserList for the page
 * markup to emit. Changing the department or clicking the query button rebuilds the list from the
 * current dropdown value and text box.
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
	/// FrmSelectOneUser 的摘要说明。
	/// </summary>
	public class FrmSelectOneUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		private  System.Web.HttpCookie myUserLevel = null;

		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Protected so the .aspx markup can output it; holds option elements whose value is the
		/// user code and whose text is the user name, both HTML-encoded.
		/// </summary>
		protected string strUserList="";
		private string strFlag="";
	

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
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];

			strFlag=Request["strFlag"].ToString();

			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='../Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);

				if(!IsPostBack)
				{
					// Expires=0 makes the response expire immediately, so the browser asks for a
					// fresh list instead of reusing a cached one.
					Response.Expires=0;
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Only level "C" gets the "A" item, and selecting it makes the first list
					// cover every active user.
					if(myUserLevel.Value=="C")
					{
						System.Web.UI.WebControls.ListItem tmpitem=new ListItem("所有单位","A");
						DDLDept.Items.Add(tmpitem);
                        DDLDept.Items.FindByText("所有单位").Selected = true;
					}
					LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LoadUserList(string strDeptID,string strQuery)
		{
			string strsql="";

			strUserList="";

			// "A" lists every active user joined to a department. Any other value adds the
			// condition returned by objFun.GetManagDeptID, wrapped in parentheses so it combines
			// as a single term of the AND.
			if (strDeptID.Trim()=="A")
				strsql="select a.UserName as DeptUser,a.UserCode from UserInfo a,DeptInfo b where a.Flag='A' and a.DeptID=b.ID";
			else
				strsql="select a.UserName as DeptUser,a.UserCode from UserInfo a,DeptInfo b where a.Flag='A' and "+
					" a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value.ToString())+")";


			// Matches the text anywhere in the user name or in Worker; for example, "li" becomes
			// the pattern "%li%".
			if(strQuery.Trim()!="")
				strsql=strsql+" and (a.UserName like @Query or a.Worker like @Query)";

			strsql=strsql+" order by a.UserCode";

			string tmpConn="";
			tmpConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			strUserList="";
			SqlConnection myConnection = new SqlConnection(tmpConn);
			SqlCommand myCommand = new SqlCommand(strsql,myConnection);
			myCommand.Parameters.AddWithValue("@Query","%"+txtQuery.Text.Trim()+"%");
			myConnection.Open();
			// CloseConnection makes closing the reader close the connection as well.
			SqlDataReader dr=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(dr.Read())
			{
				// Both the code and the name are HTML-encoded, so characters such as < or " in the
				// data cannot break the option markup.
				strUserList=strUserList+"<option value=\""+HttpUtility.HtmlEncode(dr["UserCode"].ToString())+"\">"+HttpUtility.HtmlEncode(dr["DeptUser"].ToString())+"</option>";
			}
			dr.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();

		}

		/// <summary>
		/// The dropdown keeps its selection across postbacks, so the list is rebuilt for the newly
		/// chosen department together with the current search text.
		/// </summary>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
		}

		/// <summary>
		/// Reruns the same query so the search text is applied to the selected department.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
		}
	}
}
