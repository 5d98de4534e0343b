/*
 * Shows one user's result for one paper as a printable sheet and prompts the browser to print it.
 * Page_Load checks the login cookies. On the first request it may convert the caption labels, then
 * reads PaperID and UserCode from the request. It loads the matching ExamUser row joined to
 * UserInfo into the labels and writes a delayed print prompt.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace RalvoRa.GradeInfo
{
	public class PrintUserGrade : System.Web.UI.Page
	{

		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		PublicFun objFun=new  PublicFun();

		protected System.Web.UI.WebControls.Label labUserName;
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labUserCodeTip;
		protected System.Web.UI.WebControls.Label labUserCode;
		protected System.Web.UI.WebControls.Label labUserNameTip;
		protected System.Web.UI.WebControls.Label labExamNameTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labGradeTip;
		protected System.Web.UI.WebControls.Label labGrade;
		protected System.Web.UI.WebControls.Label labUserQZ;
		protected System.Web.UI.WebControls.Label labManagerQZ;
		protected System.Web.UI.WebControls.Label labTip;
	
		private void Page_Load(object sender, System.EventArgs e)
		{		
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			// A missing or empty user code cookie sends the top window to Index.htm and ends the
			// response.
			if (myUserCode==null ||myUserCode.Value=="")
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


				if (!IsPostBack)
				{

					// If CheckInfo does not return "Yes", an alert is written and the page returns
					// with its labels unfilled and no print prompt.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('"+"此版本暂未授权,请拔打(0)13800000000手机号进行授权！"+"')</script>");
						return;
					}

					// With style "Y", the markup text of each caption label is passed through
					// objFun.ConvertGBBig before display.
					if (myUserStyle.Value=="Y")
					{
						labUserCodeTip.Text=objFun.ConvertGBBig(labUserCodeTip.Text);
						labUserNameTip.Text=objFun.ConvertGBBig(labUserNameTip.Text);
						labExamNameTip.Text=objFun.ConvertGBBig(labExamNameTip.Text);
						labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
						labGradeTip.Text=objFun.ConvertGBBig(labGradeTip.Text);
						labUserQZ.Text=objFun.ConvertGBBig(labUserQZ.Text);
						labManagerQZ.Text=objFun.ConvertGBBig(labManagerQZ.Text);
						labTip.Text=objFun.ConvertGBBig(labTip.Text);
					}


					string strInfo="";
					// PaperID is parsed as an integer before it goes into the SQL text, so a
					// non-numeric value throws and a missing one becomes 0. Both values also pass
					// through objFun.CheckString.
					string strPaperID=objFun.CheckString(Convert.ToInt32(Request["PaperID"]).ToString());
					string strUserCode=objFun.CheckString(Request["UserCode"].ToString());
					if(Request.Cookies["ExamUserLevel"].Value=="A")//考生只能打印自己的成绩
						strUserCode=objFun.CheckString(myUserCode.Value);

					// Both values are concatenated into the SQL text, and at most the first
					// matching row is read.
					strInfo="select a.UserCode,a.Subject,a.GetCountFen,a.ExamName,b.UserName from ExamUser a,UserInfo b where a.UserCode=b.UserCode and a.PaperID="+strPaperID+" and a.UserCode='"+strUserCode+"'";


					string strConnection=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection myConnection =new SqlConnection(strConnection);		
					myConnection.Open();
					SqlCommand myCommand =new SqlCommand(strInfo, myConnection);
					SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				
					// When no row matches, the value labels keep their markup text and the print
					// prompt is still written.
					if (myReader.Read())
					{				
						labUserCode.Text=myReader["UserCode"].ToString();
						labUserName.Text=myReader["UserName"].ToString();
						labExamName.Text=myReader["ExamName"].ToString();
						labSubject.Text=myReader["Subject"].ToString();
						labGrade.Text=myReader["GetCountFen"].ToString()+"分";

					}

					myReader.Close();
					myConnection.Close();
					myConnection.Dispose();

					// The confirm dialog appears after a 1000 ms delay, and window.print is called
					// only if the user accepts.
					if (myUserStyle.Value=="Y")
						Response.Write("<script>setTimeout(function(){ if (confirm('"+objFun.ConvertGBBig("确定要打印成绩单吗")+"？')) { window.print();} },1000)</script>");
					else
						Response.Write("<script>setTimeout(function(){ if (confirm('"+"确定要打印成绩单吗？"+"')) { window.print();} },1000)</script>");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
