/*
 * Adds or edits typing-test texts in ZiRubricInfo. An ID query value of "0", or none, means add
 * mode, where ImgButEdit inserts one row per bank checked in CBLFlag. Any other ID loads that row,
 * and ImgButEdit updates its text. Page_Load runs on every request, including the postback that
 * raises ImgButEdit_Click, so the login check and the AddRubric and ManagRubric flags from
 * UserPower are set before the handler reads them. "Y" in ManagRubric allows any row; "Y" in
 * AddRubric allows only rows whose InputUser is the current user name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.ZiExam
{
	/// <summary>
	/// EditRubric 的摘要说明。
	/// </summary>
	public class EditZiRubric : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labFlagTip;
		protected System.Web.UI.WebControls.CheckBoxList CBLFlag;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.TextBox txtRubricDoc;
		protected System.Web.UI.WebControls.Label labDocTip;

		//定义Cookie
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		private string strAddPower;
		private string strManagPower;

		//定义公共方法类
		private PublicFun objFun = new PublicFun();
		private string intID="0";
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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

			// A missing ID parses to 0 and becomes "0", which selects add mode; non-numeric text
			// throws here.
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			//判断考生是否已登录
			if(myUserCode==null || myUserCode.Value == "")   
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

				strAddPower=objFun.GetValues("select AddRubric from UserPower where UserCode='" + EscapeSql(myUserCode.Value) + "'","AddRubric");
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='" + EscapeSql(myUserCode.Value) + "'","ManagRubric");


				if (!IsPostBack)
				{
					//检查是否授权
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					else
					{
						// The button first runs the client script CheckData; a false return
						// cancels the postback, so ImgButEdit_Click only runs when it returns
						// true.
						ImgButEdit.Attributes.Add("onclick","return CheckData();");

						// Only edit mode loads a row; in add mode the form starts empty with the
						// bank list enabled.
						if(intID!="0")
							LoadInfo();
					}
				}
			}
		}

		//转义SQL字符串中的单引号
		private static string EscapeSql(string strValue)
		{
			if(strValue==null)
				return "";
			return strValue.Replace("'","''");
		}

		private void LoadInfo()
		{
			string strsql="";

			//执行SQL语句
			string myConnString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(myConnString);
			objConn.Open();
			// Managers load by ID alone, and adders only a row entered under their decoded user
			// name. Anyone else gets a query for ID=0.
			if(strManagPower=="Y")
				strsql="select * from ZiRubricInfo where ID=" + intID;
            else if(strAddPower=="Y")
				strsql="select * from ZiRubricInfo where InputUser='" + EscapeSql(myUserName.Value) + "' and ID=" + intID;
			else
				strsql="select * from ZiRubricInfo where  ID=0";

			SqlCommand objCmd=new SqlCommand(strsql, objConn);
			SqlDataReader myDataReader=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if (myDataReader.Read())
			{
				// The list is cleared, set to the row's Flag and disabled, because the update
				// below never changes Flag.
				CBLFlag.SelectedIndex=-1;
				CBLFlag.Enabled=false;
				CBLFlag.Items.FindByValue(myDataReader["Flag"].ToString()).Selected=true;
				txtRubricDoc.Text=myDataReader["RubricDoc"].ToString();
				
			}
			myDataReader.Close();
			objConn.Close();
			objConn.Dispose();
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

		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The flags are checked again on the postback, so a user with neither flag set to "Y"
			// gets an alert and nothing is written.
			if(strAddPower!="Y" && strManagPower!="Y")
			{				
				Response.Write("<script>alert('题库管理权限未开放！')</script>");	
				return;				
			}
			if(txtRubricDoc.Text.Trim()=="")
			{
				Response.Write("<script>alert('请输入打字内容！')</script>");
				return;
			}
			string strsql="";
			if(intID.Trim()=="0")   //如果是添加
			{
				if(CBLFlag.SelectedIndex==-1)
					Response.Write("<script>alert('请选择所属题库！')</script>");
				else
				{
					// Each checked bank gets its own insert with the same text, so checking two
					// banks creates two rows.
					for(int i=0;i<CBLFlag.Items.Count;i++)
					{
						if(CBLFlag.Items[i].Selected)
						{
							strsql="insert into ZiRubricInfo(RubricDoc,InputUser,InputTime,Flag) values('";
							// The text goes through objFun.CheckString and the user name through
							// EscapeSql. The date is the server's short date string, and Flag is
							// the checked item's value.
							strsql=strsql + objFun.CheckString(txtRubricDoc.Text) + "','";
							strsql=strsql + EscapeSql(myUserName.Value) + "','";
							strsql=strsql + DateTime.Now.ToShortDateString() + "','";
							strsql=strsql + CBLFlag.Items[i].Value + "')";

							objFun.ExecuteSql(strsql);
						}
					}

					// The form is cleared for the next entry, and the script reloads the opener so
					// its list shows the new rows; this window stays open.
					CBLFlag.SelectedIndex=-1;				
					txtRubricDoc.Text="";
		
					Response.Write("<script>alert('添加打字试题操作成功！');window.opener.location.reload();</script>");	
				}
			}
			else  
			{
				strsql="update ZiRubricInfo set RubricDoc='" + objFun.CheckString(txtRubricDoc.Text) + "',";
		
				strsql+="InputUser='" + EscapeSql(myUserName.Value) + "',";
				strsql+="InputTime='" + DateTime.Now.ToShortDateString() + "' where ID=" + intID;
				// Without ManagRubric the update must also match InputUser, so an adder changes
				// only rows under their own name. Because InputUser is rewritten to the current
				// user, a manager's edit moves the row to the manager's name.
				if(strManagPower!="Y")
					strsql+=" and InputUser='" + EscapeSql(myUserName.Value) + "'";
				objFun.ExecuteSql(strsql);

				CBLFlag.SelectedIndex=-1;
				txtRubricDoc.Text="";
				
				Response.Write("<script>alert('修改打字试题操作成功！');window.opener.location.reload();window.close();</script>");	
			}
		}
	
	}
}
