/*
 * Edits the exam notes stored in SysInfo and the ExamWarnShow flag stored in SysParmInfo.
 * Page_Load checks the login cookies and returns to Index.htm when the user-code cookie is missing
 * or empty. It reads the ManagSysSet permission on every request, and on the first load fills the
 * hidden notes field and the radio list. ImgButEdit_Click saves both values only when the
 * permission is "Y" and the notes are not blank, then reloads the notes.
 */
namespace RalvoRa.ManagSys
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	public class ManagExamWarn : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtExamMemo;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.Image ImgSysLog;
		protected System.Web.UI.WebControls.Image RubicTypeDim;
		protected System.Web.UI.WebControls.Image ImgSetSys;
		protected System.Web.UI.WebControls.RadioButtonList RBLShowType;

		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();

		string strPower="N";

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
			if (myUserCode==null||myUserCode.Value=="") 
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
				// Read on every request, postbacks included, so ImgButEdit_Click tests the
				// permission as it stands now.
				strPower=objFun.GetValues("select ManagSysSet from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSysSet");

				if (!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						if (myUserStyle.Value=="Y")
						{
							ImgManagTime.ImageUrl="../image/BigImg/Head/SetNotTimeA.gif";
							ImgManagIP.ImageUrl="../image/BigImg/Head/SetNotIPA.gif";
							ImgExamWarn.ImageUrl="../image/BigImg/Head/ExamWarinInfoA.gif";
							RubicTypeDim.ImageUrl="../image/BigImg/Head/RubicTypeDimA.gif";
							ImgSysLog.ImageUrl="../image/BigImg/Head/SysLogA.gif";
							ImgButEdit.ImageUrl="../image/bigImg/button/butenter.gif";
						}
						txtExamMemo.Value=objFun.GetValues("select ExamEemo from SysInfo","ExamEemo");

						string tmpShowType=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='ExamWarnShow'","ParmValue").Trim();
						// An empty result means no ExamWarnShow row exists yet, so "Y" is selected
						// and the row is inserted; the update in ImgButEdit_Click needs that row
						// to exist.
						if (tmpShowType.Trim()=="")
						{
							RBLShowType.SelectedIndex=-1;
							RBLShowType.Items.FindByValue("Y").Selected=true;

							objFun.ExecuteSql("Insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('考试注意事项显示','Y','ExamWarnShow')");
						}
						else
						{
							RBLShowType.SelectedIndex=-1;
							// The selection is cleared first so only the stored value ends up
							// selected; the stored value must match a radio item, or FindByValue
							// returns null.
							RBLShowType.Items.FindByValue(tmpShowType).Selected=true;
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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Checks run in order: permission, then blank notes, then the save, so nothing is written
		/// unless both earlier checks pass.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strPower.Trim()!="Y")
			{
				Response.Write("<script>alert('系统设置权限未开放！')</script>");
			}
			else if (txtExamMemo.Value.Trim()=="")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入考试注意事项")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请输入考试注意事项！')</script>");
				}
			}
			else
			{
				string strSql;
				// The update has no WHERE clause, so it writes the notes into every SysInfo row.
				strSql="Update SysInfo set ExamEemo=@ExamEemo";
							
				string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection objConn=new SqlConnection(strConn);
				objConn.Open();
				SqlCommand objCmd=new SqlCommand(strSql,objConn);
                              
				// The notes go in as an NText parameter, so the text is not joined into the SQL
				// string.
				objCmd.Parameters.Add("@ExamEemo",SqlDbType.NText).Value=txtExamMemo.Value;            
           
				objCmd.ExecuteNonQuery();
				objCmd.Dispose();
				objConn.Close();
				objConn.Dispose();

				// Updates the flag row created on first load; if that row is missing, this update
				// changes nothing.
				objFun.ExecuteSql("update SysParmInfo set ParmValue='"+RBLShowType.SelectedItem.Value.Replace("'","''")+"' where ParmMemo='ExamWarnShow'");

				// Reloads from the table so the field shows what was actually stored.
				txtExamMemo.Value=objFun.GetValues("select ExamEemo from SysInfo","ExamEemo");
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("保存考试注意事项操作成功")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('保存考试注意事项操作成功！')</script>");
				}
			}
		}

	}
}
