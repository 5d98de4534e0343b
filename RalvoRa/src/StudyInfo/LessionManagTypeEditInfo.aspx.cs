/*
 * Edits, deletes and adds LessionType entries in the TypeList table; these form a tree through
 * each row's UPID parent link, where 0 means top level. Page_Load runs on every request. It sends
 * a visitor without a user code cookie back to Index.htm, reads the ID from the request and the
 * user's two power flags, and on first load fills both parent lists and calls LoadInfo. The three
 * button handlers run after Page_Load and reuse those flags and strID. Each writes through
 * PublicFun, then resets the form, rebuilds both lists and reloads the tree in the SysMenuLeft
 * frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// LessionManagTypeEditInfo 的摘要说明。
	/// </summary>
	public class LessionManagTypeEditInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLUPType;
		protected System.Web.UI.WebControls.TextBox txtUPTypeName;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.DropDownList DDLNewUPType;
		protected System.Web.UI.WebControls.TextBox txtNewTypeName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;

		/// <summary>
		/// Browse and edit lists for the edit section. They are protected so the derived page class
		/// can emit them. The defaults are a fixed label for browse and the current user for edit,
		/// and LoadInfo overwrites them from the stored row.
		/// </summary>
		protected string strEBrowUserName="";
		protected string strEBrowUserCode="";
		protected string strEEditUserName="";
		protected string strEEditUserCode="";

		/// <summary>
		/// Matching defaults for the add section; no code here fills them from the database.
		/// </summary>
		protected string strNBrowUserName="";
		protected string strNBrowUserCode="";
		protected string strNEditUserName="";
		protected string strNEditUserCode="";

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// Both flags are read on every request in Page_Load. "Y" in either one enables all three
		/// actions, and ManagText alone decides whether department 0 or the user's own department
		/// is stored.
		/// </summary>
		private string strManagPower="N";
		private string strAddPower="N";
		
		/// <summary>
		/// Row being edited, parsed from the ID request value on every request, postbacks included;
		/// 0 means no row, which LoadInfo shows as an empty form.
		/// </summary>
		private int	strID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.myUserCode=new HttpCookie("ExamUserCode");
			this.myUserCode=Request.Cookies["ExamUserCode"];
			this.myUserName=new HttpCookie("ExamUserName");
			this.myUserName=Request.Cookies["ExamUserName"];
			this.myDeptID=new HttpCookie("ExamDeptID");
			this.myDeptID=Request.Cookies["ExamDeptID"];
			this.myUserStyle=new HttpCookie("ExamUserStyleInfo");
			this.myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex=new HttpCookie("ExamUserSex");
			this.myUserSex=Request.Cookies["ExamUserSex"];

			// Without a user code cookie, the script sends the top frame to Index.htm and
			// Response.End stops the request, so nothing below runs.
			if(this.myUserCode==null || myUserCode.Value=="")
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

				this.strID=Convert.ToInt32(Request["ID"].ToString());
				strEBrowUserName="所有人员";
				strEBrowUserCode="所有人员";
				strEEditUserName=myUserName.Value;
				strEEditUserCode=myUserCode.Value;
			
				strNBrowUserName="所有人员";
				strNBrowUserCode="所有人员";
				strNEditUserName=myUserName.Value;
				strNEditUserCode=myUserCode.Value;
			
				// Both flags are re-read on postbacks too, because the click handlers run after
				// Page_Load and test these fields. Quotes in the user code are doubled so the SQL
				// string literal stays closed.
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText");
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddText");

				if(!Page.IsPostBack)
				{
					if (strManagPower=="Y"||strAddPower=="Y")
					{
						// Each confirm script returns false on cancel, which stops the image
						// button from posting back.
						ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除课件体系信息吗？')==false) return false;}");
						ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要修改课件体系信息吗？')==false) return false;}");
						ImgButAdd.Attributes.Add("onclick","javascript:{if(confirm('确定要增加课件体系信息吗？')==false) return false;}");

						// Fills the list through PublicFun.GetType for the LessionType kind and
						// the current user, then puts a value 0 entry first to stand for the top
						// level.
						objFun.GetType(DDLUPType,"LessionType",myUserCode.Value,"Y");
						ListItem item = new ListItem ("顶级课件体系","0");
						DDLUPType.Items.Insert(0,item);	
						// Setting SelectedIndex to -1 clears the previous selection first, because
						// a DropDownList with two items marked Selected fails when rendered.
						DDLUPType.SelectedIndex=-1;
						DDLUPType.Items.FindByValue("0").Selected=true;

						objFun.GetType(DDLNewUPType,"LessionType",myUserCode.Value,"Y");
						ListItem item1 = new ListItem ("顶级课件体系","0");
						DDLNewUPType.Items.Insert(0,item1);	
						DDLNewUPType.SelectedIndex=-1;
						DDLNewUPType.Items.FindByValue("0").Selected=true;

						// Called only on first load; postbacks keep the control values from view
						// state.
						LoadInfo();
					}
					else
						Response.Write("<script>alert('电子教材管理权限未开放！');</script>");
				}
			}
		}

		/// <summary>
		/// Shows the row named by strID. For a nonzero ID it loads the row's name, its four access
		/// lists and its parent into both lists. For 0 it blanks the form and selects the top level
		/// in both lists.
		/// </summary>
		private void LoadInfo()
		{  
			if (strID!=0)
			{
				string strUpType="0";

				string DBstr=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection conn=new SqlConnection(DBstr);
				conn.Open();
				// strID is an int, so the concatenated value is always a number.
				SqlCommand cm=new SqlCommand("select * from TypeList where ID="+strID,conn);
				// CommandBehavior.CloseConnection ties the connection to the reader, so sr.Close
				// also closes conn.
				SqlDataReader sr=cm.ExecuteReader(CommandBehavior.CloseConnection);
				if (sr.Read())
				{
					// If no row matches, strUpType stays "0" and both lists fall back to the
					// top-level entry.
					strUpType=sr["UPID"].ToString();
					txtUPTypeName.Text=sr["TypeName"].ToString();

					strEBrowUserName=sr["BrowUserName"].ToString();
					strEBrowUserCode=sr["BrowUserCode"].ToString();
					strEEditUserName=sr["EditUserName"].ToString();
					strEEditUserCode=sr["EditUserCode"].ToString();
					// The edit and add handlers store each list wrapped in commas, and
					// Substring(1, Length-2) strips the outer pair, so ",u01,u02," becomes
					// "u01,u02". Only the browse code length is checked, and the other three are
					// cut the same way.
					if(strEBrowUserCode.Length>1)
					{
						strEBrowUserName=strEBrowUserName.Substring(1,strEBrowUserName.Length-2);
						strEBrowUserCode=strEBrowUserCode.Substring(1,strEBrowUserCode.Length-2);
						strEEditUserName=strEEditUserName.Substring(1,strEEditUserName.Length-2);
						strEEditUserCode=strEEditUserCode.Substring(1,strEEditUserCode.Length-2);
					}
				}
				sr.Close();
				cm.Dispose();
				conn.Close();
				conn.Dispose();

				DDLUPType.SelectedIndex=-1;
				// The add list also gets the current row's parent, so a new entry added from this
				// page defaults to being a sibling of the shown row.
				DDLUPType.Items.FindByValue(strUpType).Selected=true;

				DDLNewUPType.SelectedIndex=-1;
				DDLNewUPType.Items.FindByValue(strUpType).Selected=true;
			}
			else
			{
				// ID 0 (the tree's root link) gives a blank edit section, with the top level
				// selected in both lists.
				txtUPTypeName.Text="";

				DDLNewUPType.SelectedIndex=-1;

				DDLUPType.SelectedIndex=-1;
				DDLUPType.Items.FindByValue("0").Selected=true;
				DDLNewUPType.Items.FindByValue("0").Selected=true;

				strEBrowUserName="所有人员";
				strEBrowUserCode="所有人员";
				strEEditUserName=myUserName.Value;
				strEEditUserCode=myUserCode.Value;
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
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves the name, parent and access lists to row strID. strID is read from the request
		/// again on this postback, so the URL must still carry the ID.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strManagPower=="Y"||strAddPower=="Y")
			{
				string strBrowCode="";
				string strBrowName="";
				string strEditCode="";
				string strEditName="";			
				
				// Each posted list is wrapped in commas, for example ",u01,u02,". The tree pages
				// match a user with LIKE '%,code,%', so ",u01," does not match code u0. An empty
				// field becomes ",,", which the check below rejects.
				strBrowCode=","+Request.Form["txtEBUserCode"].ToString()+",";
				strBrowName=","+Request.Form["txtEBUserName"].ToString()+",";
				strEditCode=","+Request.Form["txtEEUserCode"].ToString()+",";
				strEditName=","+Request.Form["txtEEUserName"].ToString()+",";
			
				// Managers store department 0, and everyone else stores their own department from
				// the cookie.
				string strDept="0";
				if (strManagPower.Trim()=="Y")
					strDept="0";
				else
					strDept=(""+myDeptID.Value).Replace("'","''");

				if (txtUPTypeName.Text.Trim()=="")
					Response.Write("<script>alert('课件体系名称不可以为空！')</script>");
				else if(strBrowCode==",,"||strEditCode==",,")
					Response.Write("<script>alert('浏览人员和编辑人员不可以为空！')</script>");
				else
				{
					// UPID comes from the parent list as chosen now, so an edit can move the row
					// under another parent. InputTime is written with DateTime.Now.ToString(),
					// which uses the server's current culture format.
					objFun.ExecuteSql("Update TypeList set BrowUserCode='"+strBrowCode.Replace("'","''")+"',BrowUserName='"+strBrowName.Replace("'","''")+"',EditUserCode='"+strEditCode.Replace("'","''")+"',EditUserName='"+strEditName.Replace("'","''")+"',Flag='LessionType',InputUser='"+myUserCode.Value.Replace("'","''")+"',InputTime='"+System.DateTime.Now.ToString()+"',UPID="+DDLUPType.SelectedItem.Value+",InputDeptID='"+strDept+"',TypeName='"+objFun.CheckString(txtUPTypeName.Text.Trim())+"' where ID="+strID);
					
					// After saving, the form and both sections go back to their defaults. The left
					// frame reloads the tree so it shows the change, and both lists are rebuilt
					// from the database so they include renamed entries.
					txtUPTypeName.Text="";
					strEBrowUserName="所有人员";
					strEBrowUserCode="所有人员";
					strEEditUserName=myUserName.Value;
					strEEditUserCode=myUserCode.Value;
					strNBrowUserName="所有人员";
					strNBrowUserCode="所有人员";
					strNEditUserName=myUserName.Value;
					strNEditUserCode=myUserCode.Value;
					Response.Write("<script>alert('课件体系信息修改成功！')</script>");
					Response.Write("<script>window.parent.SysMenuLeft.location.href='LessionManagTypeTree.aspx'</script>");
					
					objFun.GetType(DDLUPType,"LessionType",myUserCode.Value,"Y");
					ListItem item = new ListItem ("顶级课件体系","0");
					DDLUPType.Items.Insert(0,item);	
					DDLUPType.SelectedIndex=-1;
					DDLUPType.Items.FindByValue("0").Selected=true;

					objFun.GetType(DDLNewUPType,"LessionType",myUserCode.Value,"Y");
					ListItem item1 = new ListItem ("顶级课件体系","0");
					DDLNewUPType.Items.Insert(0,item1);	
					DDLNewUPType.SelectedIndex=-1;
					DDLNewUPType.Items.FindByValue("0").Selected=true;
				}
			}
			else
				Response.Write("<script>alert('电子课件管理权限未开放！')</script>");

		}

		/// <summary>
		/// Deletes row strID only when no LessionInfo row refers to it and no TypeList row names it
		/// as parent. An empty GetValues result counts as none found, so any row pointing at it
		/// blocks the delete.
		/// </summary>
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strManagPower=="Y"||strAddPower=="Y")
			{
				if (objFun.GetValues("select ID from LessionInfo where LessionTypeID="+strID,"ID")!="")
					Response.Write("<script>alert('此课件体系存在课件,无法删除！')</script>");
				else if (objFun.GetValues("select ID from TypeList where UPID="+strID,"ID")!="")
					Response.Write("<script>alert('此课件体系存在下级课件体系,无法删除！')</script>");
				else
				{
					// strID stays set after the delete, but the form is cleared and the tree
					// reload below drops the deleted node.
					objFun.ExecuteSql("Delete from TypeList where ID="+strID);
					txtUPTypeName.Text="";

					strEBrowUserName="所有人员";
					strEBrowUserCode="所有人员";
					strEEditUserName=myUserName.Value;
					strEEditUserCode=myUserCode.Value;
					strNBrowUserName="所有人员";
					strNBrowUserCode="所有人员";
					strNEditUserName=myUserName.Value;
					strNEditUserCode=myUserCode.Value;
					Response.Write("<script>alert('课件体系信息删除成功！')</script>");
					Response.Write("<script>window.parent.SysMenuLeft.location.href='LessionManagTypeTree.aspx'</script>");

					objFun.GetType(DDLUPType,"LessionType",myUserCode.Value,"Y");
					ListItem item = new ListItem ("顶级课件体系","0");
					DDLUPType.Items.Insert(0,item);	
					DDLUPType.SelectedIndex=-1;
					DDLUPType.Items.FindByValue("0").Selected=true;

					objFun.GetType(DDLNewUPType,"LessionType",myUserCode.Value,"Y");
					ListItem item1 = new ListItem ("顶级课件体系","0");
					DDLNewUPType.Items.Insert(0,item1);	
					DDLNewUPType.SelectedIndex=-1;
					DDLNewUPType.Items.FindByValue("0").Selected=true;
				}
			}
			else
				Response.Write("<script>alert('电子课件管理权限未开放！')</script>");

		}

		/// <summary>
		/// Creates a new LessionType row under the parent chosen in the add list, using the add
		/// section's posted access lists. strID is not used, so the row being edited is left
		/// unchanged.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strManagPower=="Y"||strAddPower=="Y")
			{
				string strBrowCode="";
				string strBrowName="";
				string strEditCode="";
				string strEditName="";			
				
				strBrowCode=","+Request.Form["txtNBUserCode"].ToString()+",";
				strBrowName=","+Request.Form["txtNBUserName"].ToString()+",";
				strEditCode=","+Request.Form["txtNEUserCode"].ToString()+",";
				strEditName=","+Request.Form["txtNEUserName"].ToString()+",";

				string strDept="0";
				if (strManagPower.Trim()=="Y")
					strDept="0";
				else
					strDept=(""+myDeptID.Value).Replace("'","''");

				if (txtNewTypeName.Text.Trim()=="")
					Response.Write("<script>alert('新建课件体系名称不可以为空！')</script>");
				else if(strBrowCode==",,"||strEditCode==",,")
					Response.Write("<script>alert('浏览人员和编辑人员不可以为空！')</script>");
				else
				{
					// An existing row with the same kind, parent and name counts as a duplicate
					// and stops the insert.
					if (objFun.GetValues("Select ID From TypeList Where Flag='LessionType' and UpID="+DDLNewUPType.SelectedItem.Value+" and TypeName='"+objFun.CheckString(txtNewTypeName.Text)+"'")!="") 
						Response.Write("<script>alert('该课件体系已经存在！')</script>");
					else
					{
						// The insert sets no ID column. It stores the same comma-wrapped lists and
						// the same department rule as the edit handler.
						objFun.ExecuteSql("Insert into TypeList(TypeName,BrowUserCode,BrowUserName,EditUserCode,EditUserName,Flag,InputUser,InputTime,UPID,InputDeptID) values('"+objFun.CheckString(txtNewTypeName.Text.Trim())+"','"+strBrowCode.Replace("'","''")+"','"+strBrowName.Replace("'","''")+"','"+strEditCode.Replace("'","''")+"','"+strEditName.Replace("'","''")+"','LessionType','"+myUserCode.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"',"+DDLNewUPType.SelectedItem.Value+",'"+strDept+"')");
						txtNewTypeName.Text="";
						Response.Write("<script>alert('课件体系信息增加操作成功！')</script>");
						Response.Write("<script>window.parent.SysMenuLeft.location.href='LessionManagTypeTree.aspx'</script>");
						strEBrowUserName="所有人员";
						strEBrowUserCode="所有人员";
						strEEditUserName=myUserName.Value;
						strEEditUserCode=myUserCode.Value;

						strNBrowUserName="所有人员";
						strNBrowUserCode="所有人员";
						strNEditUserName=myUserName.Value;
						strNEditUserCode=myUserCode.Value;
					
						objFun.GetType(DDLUPType,"LessionType",myUserCode.Value,"Y");
						ListItem item = new ListItem ("顶级课件体系","0");
						DDLUPType.Items.Insert(0,item);	
						DDLUPType.SelectedIndex=-1;
						DDLUPType.Items.FindByValue("0").Selected=true;

						objFun.GetType(DDLNewUPType,"LessionType",myUserCode.Value,"Y");
						ListItem item1 = new ListItem ("顶级课件体系","0");
						DDLNewUPType.Items.Insert(0,item1);	
						DDLNewUPType.SelectedIndex=-1;
						DDLNewUPType.Items.FindByValue("0").Selected=true;
					}
				}
			}
			else
				Response.Write("<script>alert('电子课件管理权限未开放！')</script>");
		}
	}
}
