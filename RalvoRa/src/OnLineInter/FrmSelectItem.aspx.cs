/*
 * Builds an HTML option list in strUserList holding either active users or departments, filtered
 * by a department dropdown and an optional name search. Page_Load reads the login cookies, sends
 * visitors without a user code to ../Index.htm and reads the Flag request value. On the first load
 * it fills DDLDept, adds an all-units entry for level-C users, and fixes the mode controls
 * according to Flag. LoadUserList and RBLType_SelectedIndexChanged read RBLType and DDLDept
 * directly and rebuild strUserList from scratch on each call.
 */
using System;
using System.Data; 
using System.Data.SqlClient; 
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// FrmSelectItem 的摘要说明。
	/// </summary>
	public class FrmSelectItem : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.RadioButtonList RBLType;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserLevel=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Concatenated option elements, exposed to the page as a protected field. Each load resets
		/// it, so results never pile up across calls.
		/// </summary>
		protected string strUserList="";
		/// <summary>
		/// Sets the mode: A allows switching between users and departments, B fixes user mode, and
		/// C fixes department mode. Any other value leaves the controls unchanged.
		/// </summary>
		private string strFlag="A";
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
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"]; 
			if (myUserCode==null || myUserCode.Value=="")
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
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// ToString() throws when no Flag value is present in the request.
				strFlag=Request["Flag"].ToString(); 
				if (!IsPostBack)
				{ 
					Response.Expires=0;
					//加载部门列表
					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					ListItem listSelect;
					// Only level-C users get the selected all-units entry with value A, which the
					// load code treats as no department filter.
					if (myUserLevel.Value=="C")
					{
						listSelect=new ListItem("所有单位","A");
						DDLDept.Items.Add(listSelect);
						DDLDept.Items.FindByText("所有单位").Selected=true;
					} 
					// This first load uses the markup's RBLType selection. Each Flag case below
					// reloads after setting the controls, so the final list matches the chosen
					// mode.
					LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim()); 
					switch(strFlag)
					{
						case "A": //按部门选择指定用户框
							RBLType.Enabled=true;
							DDLDept.Enabled=true;
							txtQuery.Enabled=true;
							ImgButQuery.Visible=true;
							LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
							break;
						case "B":
							RBLType.Enabled=false;
							// Clearing the selection first leaves exactly one selected item once
							// the A item is selected.
							RBLType.SelectedIndex=-1;
							RBLType.Items.FindByValue("A").Selected=true;
							DDLDept.Enabled=true;
							txtQuery.Enabled=true;
							ImgButQuery.Visible=true;
							LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
							break;
						case "C"://按单位选择指定用户框
							RBLType.Enabled=false;
							RBLType.SelectedIndex=-1;
							RBLType.Items.FindByValue("B").Selected=true;
							ImgButQuery.Visible=false;
							DDLDept.Enabled=true;
							txtQuery.Enabled=false;
							LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
							break;
						default:
							break;
					} 
				}
			}
		} 
		//加载指定部门人员列表
		private void LoadUserList(string strDeptID,string strQuery)
		{
			string strSql="";
			// An RBLType value of A lists users; any other value lists departments.
			if (RBLType.SelectedItem.Value=="A")
			{
				strSql="";
				strUserList="";
				// Department value A means all units. Otherwise the condition comes from
				// GetManagDeptID for DDLDept's current selection.
				if (strDeptID.Trim()=="A")//所有单位
					strSql="select a.UserName as DeptUser,a.UserCode from UserInfo a,DeptInfo b where a.Flag='A' and a.DeptID=b.ID";
				else
					strSql="select a.UserName as DeptUser,a.UserCode from UserInfo a,DeptInfo b where a.Flag='A' and  a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
				//如果输入查询的话
				if (strQuery.Trim()!="")
					strSql=strSql+" and (a.UserName like @Query or a.Worker like @Query)"; 
				// A non-empty search becomes the @Query parameter wrapped in % wildcards and
				// matches UserName or Worker; searching "li", for example, binds "%li%". With an
				// empty search, the clause and the parameter are both left out.
				strSql=strSql+" order by a.UserName"; 
				//处理用户列表 
				string strConn;
				strConn="";
				strUserList="";
				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn=new SqlConnection(strConn);
				SqlCommand Commcd=new SqlCommand(strSql,conn);
				if (strQuery.Trim()!="")
					Commcd.Parameters.AddWithValue("@Query","%"+txtQuery.Text.Trim()+"%");
				conn.Open();
				// CloseConnection closes conn along with the reader.
				SqlDataReader objTrainInfo=Commcd.ExecuteReader(CommandBehavior.CloseConnection);
				// Values and texts are HTML-encoded so that quotes or angle brackets in names
				// cannot break the option markup.
				while (objTrainInfo.Read())
					strUserList=strUserList+"<option value=\""+Server.HtmlEncode(objTrainInfo["UserCode"].ToString())+"\">"+Server.HtmlEncode(objTrainInfo["DeptUser"].ToString())+"</option>"; 
				objTrainInfo.Close();
				Commcd.Dispose(); 
				conn.Close();
				conn.Dispose();
			}
			else
			{
				// Lists departments ordered by UPID and then ID: all of them for value A,
				// otherwise those matched by GetManagDeptID.
				string strNewSql="";
				if (DDLDept.SelectedItem.Value=="A")
					strNewSql="select ID,DeptName from DeptInfo order by UPID,ID";
				else
					strNewSql="select b.ID,b.DeptName from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+" order by b.UPID,b.ID";
				//处理用户列表 
				string strNewConn;
				strNewConn="";
				strUserList="";
				strNewConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn=new SqlConnection(strNewConn);
				SqlCommand Commcd=new SqlCommand(strNewSql,conn);
				conn.Open();
				SqlDataReader objTrainInfo=Commcd.ExecuteReader(CommandBehavior.CloseConnection);
				while (objTrainInfo.Read())
					strUserList=strUserList+"<option value=\""+Server.HtmlEncode(objTrainInfo["ID"].ToString())+"\">"+Server.HtmlEncode(objTrainInfo["DeptName"].ToString())+"</option>"; 
				objTrainInfo.Close();
				Commcd.Dispose(); 
				conn.Close();
				conn.Dispose();
			}
		}

		//选择部门发生改变时调用
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim()); 
		}

		//查询指定用户
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
		}

		/// <summary>
		/// User mode re-enables search and calls LoadUserList. Department mode hides the query
		/// button, disables search, and rebuilds the department list inline with the same two
		/// queries as LoadUserList's department branch.
		/// </summary>
		private void RBLType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//加载部门用户列表 
			if (RBLType.SelectedItem.Value=="A")
			{
				DDLDept.Enabled=true;
				txtQuery.Enabled=true;
				ImgButQuery.Visible=true;
				LoadUserList(DDLDept.SelectedItem.Value,txtQuery.Text.Trim());
			}
			else//加载部门
			{
				ImgButQuery.Visible=false;
				DDLDept.Enabled=true;
				txtQuery.Enabled=false;
				string strConn;
				strConn="";
				strUserList="";
				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn=new SqlConnection(strConn);
				SqlCommand Commcd=new SqlCommand(DDLDept.SelectedItem.Value=="A"?"select ID,DeptName from DeptInfo order by UPID,ID":"select b.ID,b.DeptName from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+" order by b.UPID,b.ID",conn);
				conn.Open();
				SqlDataReader objTrainInfo=Commcd.ExecuteReader(CommandBehavior.CloseConnection);
				while (objTrainInfo.Read())
					strUserList=strUserList+"<option value=\""+Server.HtmlEncode(objTrainInfo["ID"].ToString())+"\">"+Server.HtmlEncode(objTrainInfo["DeptName"].ToString())+"</option>"; 
				objTrainInfo.Close();
				Commcd.Dispose(); 
				conn.Close();
				conn.Dispose();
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
			this.RBLType.SelectedIndexChanged += new System.EventHandler(this.RBLType_SelectedIndexChanged);
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
