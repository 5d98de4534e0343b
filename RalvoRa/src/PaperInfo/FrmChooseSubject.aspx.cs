/*
 * Builds the list of subjects that the user named by the ExamUserCode cookie may edit or browse,
 * and hands it to the page markup as an HTML option list plus three comma-separated strings.
 * Page_Load sends the browser back to the login page when that cookie is missing or empty.
 * Otherwise it URL-decodes the cookies and calls LoadSubjectList on the first request only.
 * LoadSubjectList calls ReturnLoreName once per subject row, so the n-th entries of
 * strSubjectName, strSubjectID and strLoreName all describe the same subject.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.Configuration;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// FrmChooseSubject 的摘要说明。
	/// </summary>
	public class FrmChooseSubject : System.Web.UI.Page
	{
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// These four strings are filled only by LoadSubjectList and read by the page markup. Every
		/// entry in the three comma lists ends with a comma, so three subjects give "1,2,3," rather
		/// than "1,2,3".
		/// </summary>
		protected string strSubjectName="";
		protected string strSubjectID="";
		protected string strSubjectList="";
		protected string strLoreName="";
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];//如果用户选择记住用户名和密码。则cookie文件中有内容
			// A missing or empty user-code cookie ends the response here, after the script has
			// sent the top frame to Index.htm.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				//先把用户单位编号解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				Response.Expires=0;
				// Because the strings are built only on the first request, they are empty on
				// postbacks, as they start as "" on each request.
				if(!IsPostBack)
				{
					//从数据库中获取科目名称
					LoadSubjectList();
				}
			}
		}
		private void LoadSubjectList()
		{
			// The query wraps both the column and the user code in commas, so LIKE matches whole
			// entries only. With EditUserCode "a1,b2", the test ",a1,b2," like "%,b2,%" matches
			// user "b2" but not "b". A row whose BrowUserCode starts with a comma and contains the
			// marker in the query is shown to every user.
			string strLocalConn,strSQL;
			//choose data
			strSQL="select ID,SubjectName from SubjectInfo where ((','+EditUserCode+',') like '%,'+@UserCode+',%' or (','+BrowUserCode+',') like '%,'+@UserCode+',%' or BrowUserCode like ',%所有人员%') order by ID desc";

			//create param
			strLocalConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strLocalConn);
			SqlCommand myCmd=new SqlCommand(strSQL,objConn);
			myCmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			objConn.Open();
			
			// CloseConnection makes drTemp.Close also close objConn.
			SqlDataReader drTemp=myCmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			while(drTemp.Read())
			{
				// Commas inside names become full-width commas so that a name cannot split the
				// comma-separated lists. The ID is written without quotes into the value
				// attribute.
				strSubjectList=strSubjectList+"<option value="+drTemp["ID"].ToString()+">"+Server.HtmlEncode(drTemp["SubjectName"].ToString().Replace(",","，"))+"</option>";
				strSubjectName+=HttpUtility.JavaScriptStringEncode(drTemp["SubjectName"].ToString().Replace(",","，"))+",";
				strSubjectID+=drTemp["ID"].ToString()+",";
				
				// Each subject row runs its own lookup. Its knowledge points come back joined by
				// "|" and the subject's entry ends with ",", e.g. "A|B|,C|,".
				strLoreName+=ReturnLoreName(drTemp["ID"].ToString())+",";
			}
			drTemp.Close();

			myCmd.Dispose();
			
			objConn.Close();
			objConn.Dispose();
		}

		/// <summary>
		/// 根据传递进来的科目编号返回知识点的列表
		/// </summary>
		/// <param name="strSubjectID">科目编号</param>
		private string ReturnLoreName(string strSubjectID)
		{
			// Returns "" for a subject with no LoreInfo rows; otherwise each name is followed by
			// "|".
			string strResult="";
			string strLocalConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strLocalConn);
			objConn.Open();            
			SqlCommand objCmd=new SqlCommand("select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID",objConn);
			objCmd.Parameters.AddWithValue("@SubjectID",strSubjectID);
			SqlDataReader drTemp=objCmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			while(drTemp.Read())
			{
				strResult+=HttpUtility.JavaScriptStringEncode(drTemp["ParmName"].ToString().Replace(",","，"))+"|";
			}
			drTemp.Close();
			objCmd.Dispose();
			objConn.Close();
			objConn.Dispose();
			return strResult;
		}
	}
}
