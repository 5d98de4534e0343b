/*
 * Supplies the data for a multi-user picker, rebuilding it on every request because no IsPostBack
 * test is made. After the login cookie check, it runs three queries. The first fills strDept with
 * departments, and ChildMenu adds indented descendants. The second fills strUserList with active
 * users and puts their count in LBWaited. The third lists the same users again as comma-terminated
 * parallel strings. Level "C" sees top-level departments and all users, with codes shown in
 * brackets. Other levels are limited by objFun.GetManagDeptID of their own department.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.SysInfoSet
{
	public class FrmSelectUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LBWaited;
		protected System.Web.UI.WebControls.TextBox txtQuery;

        private System.Web.HttpCookie myUserCode = null;
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        private System.Web.HttpCookie myUserLevel = null;

		PublicFun objFun=new PublicFun();
		/// <summary>
		/// These protected strings are written into the page markup; strUserList and strDept hold
		/// option elements.
		/// </summary>
		protected string strUserList="";
		protected string strList="";
		protected string strDept="";
		protected string strUserName="";
		/// <summary>
		/// strUserName, strUserCode, strDeptName, strDeptID and strWorker are parallel: the n-th
		/// comma-separated entry of each comes from the same row, and every entry is followed by a
		/// comma.
		/// </summary>
		protected string strUserCode="";
		protected string strDeptName="";
		protected string strDeptID="";
        protected string strWorker = "";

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

			string strFlag=Request["strFlag"].ToString();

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

				Response.Expires=0;
			
				string deptstrsql;
				string strsql;
				string strallusersql;
				// Level "C" starts from departments with UpID 0; other levels start from the
				// departments the GetManagDeptID condition selects.
				if(myUserLevel.Value=="C")
				{
					///　用户级别为C级，显示所有部门及所有用户
					deptstrsql="Select ID,DeptName From DeptInfo Where UpID=0 order by UPID,SortInfo asc ";

					/////　用户级别为C级，显示所有部门及所有用户
					strsql="Select a.UserCode,a.UserName as 'Name',DeptName,a.Worker From UserInfo a,DeptInfo b Where a.DeptID=b.ID and  a.Flag='A'  order by b.UPID,b.SortInfo,a.userlevel,a.UserCode";

					/////　用户级别为C级，显示所有部门及所有用户
					strallusersql="Select A.UserName,A.UserCode,B.ID as 'DeptID',B.DeptName,a.Worker From UserInfo A,DeptInfo B Where A.DeptID= B.ID and  a.Flag='A' order by b.UPID,b.SortInfo,a.UserLevel,a.UserCode";
				}
				else
				{
				
					/////////////////////////显示部门///////////////////////
					deptstrsql="Select b.ID,b.DeptName From DeptInfo b where "+objFun.GetManagDeptID(myDeptID.Value)+" order by b.UPID,b.SortInfo";

					///////////////////////显示组内成员///////////////////////
					strsql="Select a.UserCode,a.UserName as 'Name',DeptName,a.Worker From UserInfo a,DeptInfo b Where a.Flag='A' and "+
						"a.DeptID=b.ID and ("+objFun.GetManagDeptID(myDeptID.Value)+") order by b.UPID,b.SortInfo,a.userlevel,a.UserCode";

					///////////////////////显示全部成员///////////////////////
					strallusersql="Select A.UserName,A.UserCode,B.ID as 'DeptID',B.DeptName,a.Worker From UserInfo A,DeptInfo B Where a.Flag='A' and "+
						"A.DeptID= B.ID and ("+objFun.GetManagDeptID(myDeptID.Value)+") order by b.UPID,b.SortInfo,a.userlevel,a.UserCode";

				}
				string connectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection = new SqlConnection(connectionString);
				myConnection.Open();
				
				SqlCommand myCommand = new SqlCommand(deptstrsql,myConnection);
				SqlDataReader dr=myCommand.ExecuteReader();
				while(dr.Read())
				{
					// The ID goes into the value unencoded, while the name is HTML-encoded.
					strDept=strDept+"<option value='"+ dr["ID"].ToString()+"'>";
					strDept=strDept+ Server.HtmlEncode(dr["DeptName"].ToString());
					strDept=strDept+"</option>";
					// ChildMenu opens its own connection because this reader is still open on
					// myConnection while the descendants are read.
					ChildMenu(dr["ID"].ToString(),1);
				}
				// The "all departments" option with value 0 is appended after the tree and marked
				// as selected.
				strDept=strDept+"<option value='0' Selected=true>所有部门</option>";
				myCommand.Dispose();
				myConnection.Close();
				// myCommand stays bound to myConnection, so reopening the connection and swapping
				// CommandText is enough to run the next query.
				connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				myConnection.ConnectionString=connectionString;
				myConnection.Open();
				
				myCommand.CommandText=strsql;
				dr=myCommand.ExecuteReader();
				// Counts the user rows read; the total is shown in LBWaited.
				int IntWaited=0;
				while(dr.Read())
				{
					IntWaited=IntWaited+1;
					if (myUserLevel.Value !="C")
					{
						// After HTML-encoding, any remaining single quote becomes &#39; so it
						// cannot end the single-quoted value attribute.
						strUserList=strUserList+"<option value='"+Server.HtmlEncode(dr["UserCode"].ToString()).Replace("'","&#39;")+"'>";
						strUserList=strUserList+Server.HtmlEncode(dr["Name"].ToString());
						strUserList=strUserList+"</option>";
					}
					else
					{
						strUserList=strUserList+"<option value='"+Server.HtmlEncode(dr["UserCode"].ToString()).Replace("'","&#39;")+"'>";
						// Level "C" shows the code before the name; for example, code 1001
						// displays as "[1001]" followed by the name.
						strUserList=strUserList+"["+Server.HtmlEncode(dr["UserCode"].ToString())+"]";
						strUserList=strUserList+Server.HtmlEncode(dr["Name"].ToString());
						strUserList=strUserList+"</option>";
					}
				}
				myCommand.Dispose();
				myConnection.Close();
				LBWaited.Text=IntWaited.ToString();
				IntWaited=0;

				connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				myConnection.ConnectionString=connectionString;
				myConnection.Open();
				
				myCommand.CommandText=strallusersql;
				dr=myCommand.ExecuteReader();
				while(dr.Read())
				{
					// Uses the same display form as strUserList, with the bracketed code only for
					// level "C", and is encoded for use inside a JavaScript string.
					if (myUserLevel.Value !="C")
						strUserName=strUserName+HttpUtility.JavaScriptStringEncode(dr["UserName"].ToString())+",";
					else
						strUserName=strUserName+HttpUtility.JavaScriptStringEncode("["+dr["UserCode"].ToString()+"]"+dr["UserName"].ToString())+",";


					strUserCode=strUserCode+HttpUtility.JavaScriptStringEncode(dr["UserCode"].ToString())+",";
					strDeptName=strDeptName+HttpUtility.JavaScriptStringEncode(dr["DeptName"].ToString())+",";
					strDeptID=strDeptID+dr["DeptID"].ToString()+",";
                    strWorker = strWorker + HttpUtility.JavaScriptStringEncode(dr["Worker"].ToString()) + ",";
				}
				myCommand.Dispose();
				myConnection.Close();
				dr.Close();
			}
		}


		/// <summary>
		/// Appends, depth first, the departments whose UpID is id and then each of their
		/// descendants. Leavel sets the prefix: Leavel-1 "|" characters followed by one "├". For
		/// example, level 1 gives "├" and level 3 gives "||├". Each call opens its own connection
		/// and keeps it open while its children recurse.
		/// </summary>
		private void ChildMenu(string id,int Leavel)
		{
			string connectionString;
			string strsql;
			connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			myConnection.Open();
			strsql="Select ID,DeptName From DeptInfo Where UpID = @UpID order by UPID,SortInfo";
			SqlCommand myCommand = new SqlCommand(strsql,myConnection);
			myCommand.Parameters.AddWithValue("@UpID",id);
			SqlDataReader dr=myCommand.ExecuteReader();
			while(dr.Read())
			{
				strDept=strDept+"<option value='" + dr["ID"].ToString() + "'>";
				for(int i=0;i<Leavel;i++)
				{
					if(i<Leavel-1)
						strDept=strDept+"|";
					else
						strDept=strDept+"├";
				}
				strDept=strDept+Server.HtmlEncode(dr["DeptName"].ToString())+"</option>";
				ChildMenu(dr["ID"].ToString(),Leavel+1);
			}
			myCommand.Dispose();
			myConnection.Close();
			dr.Close();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
