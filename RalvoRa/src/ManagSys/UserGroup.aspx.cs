/*
 * Shows the UserGroup table in a paged DataGrid and lets the user add, rename and delete groups.
 * Page_Load runs on every request before the grid and button handlers. It reads the login cookies
 * and sends the top frame to Index.htm when the user code cookie is missing or empty. It then
 * loads the ManagUser flag from UserPower into strPower, which every changing handler checks. Each
 * handler sets the grid's edit or page index, changes the table, rebinds through
 * LoadUserGroupInfo, and for changes writes a SysLogInfo row.
 */
namespace RalvoRa.ManagSys{

	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
    using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class UserGroup : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labUserGroupTip;
		protected System.Web.UI.WebControls.Label labAddUserGroupTip;
		protected System.Web.UI.WebControls.TextBox txtUserGroupName;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;


		/// <summary>
		/// These cookie fields are filled again in Page_Load on each request, so they hold only the
		/// current request's values.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null; 

		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Stays "N" until Page_Load replaces it with the ManagUser value; only "Y" allows changes.
		/// </summary>
		private string strPower="N";

		protected System.Web.UI.WebControls.Image ImgManagUser;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		    // Each new HttpCookie is replaced at once by the Request.Cookies lookup, so the field
		    // holds the request's cookie, or null when it is absent.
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
			
			// Only the user code cookie is checked here. Response.End stops the page after the
			// redirect script is written.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");      
				Response.End();
				return;
			}
			
			// Values are URL-decoded in place, so later comparisons and SQL text use the decoded
			// form.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			// The flag is looked up on postbacks too, because the grid and button handlers test
			// strPower.
			strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+objFun.CheckString(myUserCode.Value)+"'","ManagUser");

			if(!IsPostBack)
			{
			  // The grid is bound only when CheckInfo returns "Yes"; otherwise only the alert is
			  // written.
			  if(objFun.CheckInfo()!="Yes")
			    Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
			  else 
			  {
			    if(myUserStyle.Value=="Y")
			    {
				   ImgButAdd.ImageUrl="../image/BigImg/button/butAdd.gif";
				   labUserGroupTip.Text=objFun.ConvertGBBig(labUserGroupTip.Text);
				   labAddUserGroupTip.Text=objFun.ConvertGBBig(labAddUserGroupTip.Text);

			       // Column 0 is not retitled; it holds the group ID that the update, delete and
			       // set-user code read from Cells[0].
			       DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("用户组名称");
				   DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("设置组成人员");
				   DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("编辑人员");
				   DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("编辑时间");
				   DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("编辑");
				   DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("删除");
			       DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
				   DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
				}
				LoadUserGroupInfo();
			  }     
			}
		}

		/// <summary>
		/// Without the "Y" power, the query matches only a row whose ID is 0 and an alert is
		/// written. With the power, all groups are listed, newest ID first. Callers set
		/// EditItemIndex or CurrentPageIndex before calling, and the bind uses them.
		/// </summary>
		private void LoadUserGroupInfo()
		{
			string strSql="";
			if(strPower!="Y")
			{
				strSql="select ID,GroupName,EditUser,EditDate from UserGroup where  ID=0 order by ID desc";
				if(myUserStyle.Value=="Y")
			  {
				 Response.Write("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>");
			  }
			  else
			  {
				 Response.Write("<script>alert('用户管理权限未开放！')</script>");
			  }
			}
			else strSql="select ID,GroupName,EditUser,EditDate from UserGroup order by ID desc";
			
			// SqlDataAdapter.Fill opens the closed connection and closes it again, so no explicit
			// Open is needed before the disposals below.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection sqlConn=new SqlConnection(strConn);
			SqlDataAdapter sqlDap=new SqlDataAdapter(strSql,sqlConn);
			DataSet DataGridDataSet = new DataSet();
			sqlDap.Fill(DataGridDataSet,"UserGroupInfo");

			DataGridInfo.DataSource = DataGridDataSet.Tables["UserGroupInfo"].DefaultView;
			DataGridInfo.DataBind();
			
			sqlDap.Dispose();
			sqlConn.Dispose();
			DataGridDataSet.Dispose();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
			this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
			this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		  // Rebinding with this index renders the clicked row with a TextBox, which ItemDataBound
		  // then sizes.
		  DataGridInfo.EditItemIndex=e.Item.ItemIndex;
          LoadUserGroupInfo();
		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// An index of -1 leaves edit mode without saving.
			DataGridInfo.EditItemIndex=-1;
            LoadUserGroupInfo();
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Without the power this returns silently, so the row stays in edit mode.
			if(strPower!="Y") return;
			int ID=Convert.ToInt32(e.Item.Cells[0].Text.Trim());
			// In the edit row, Controls[0] of cell 1 is the TextBox the grid creates for the name
			// column.
			string GroupName=objFun.CheckString(((TextBox)e.Item.Cells[1].Controls[0]).Text);

			// The duplicate check matches any row with this name, including the row being edited.
			// Saving an unchanged name therefore shows the alert and keeps edit mode.
			if(objFun.GetValues("select ID from UserGroup where GroupName='"+GroupName+"'","ID")!="")
			{
				Response.Write("<script>alert('用户组名称已经存在！')</script>");
				return;
			}

			objFun.ExecuteSql("update UserGroup set GroupName='"+GroupName+"' where ID="+ID);
			DataGridInfo.EditItemIndex=-1;
            LoadUserGroupInfo();
			// The log gets the full date and time, while new groups store only the short date.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改用户组信息！','"+objFun.CheckString(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		  if(strPower=="Y")
		  {
			// A blank name is ignored with no message.
			if(txtUserGroupName.Text.Trim()!="")	
			{
				if(objFun.GetValues("select ID from UserGroup where GroupName='"+objFun.CheckString(txtUserGroupName.Text)+"'","ID")!="")
				{
					Response.Write("<script>alert('用户组名称已经存在！')</script>");
					return;
				}

				// UserCode and UserName start as empty strings for a new group.
				objFun.ExecuteSql("insert into UserGroup(GroupName,EditUser,EditDate,UserCode,UserName) values('"+objFun.CheckString(txtUserGroupName.Text)+"','"+objFun.CheckString(myUserName.Value)+"','"+DateTime.Now.ToShortDateString()+"','','')");		
				LoadUserGroupInfo();
				// The box is cleared only after a successful insert and rebind.
				txtUserGroupName.Text="";
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加用户组信息！','"+objFun.CheckString(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
			}
		  }
		  else
		  {
			 if(myUserStyle.Value=="Y")
			 {
				Response.Write("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>");
			 }
			 else
			 {
			    Response.Write("<script>alert('用户管理权限未开放！')</script>");
			 }
		  }
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(strPower!="Y") return;
			int ID=Convert.ToInt32(e.Item.Cells[0].Text);
			objFun.ExecuteSql("Delete from UserGroup  where ID="+ID);
			// When the deleted row was the only one on a later page, the grid steps back a page so
			// the rebind does not show an empty page. For example, index 2 with one item becomes
			// 1.
			if(DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0) DataGridInfo.CurrentPageIndex--;
            LoadUserGroupInfo();
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除用户组信息！','"+objFun.CheckString(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex =e.NewPageIndex;
            LoadUserGroupInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows. For these, the grid gets the
			// oldValue and singleValue attributes that the row onmouseout scripts read to restore
			// the color.
			if(e.Item.ItemIndex!=-1)
		    {
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Both branches set white. Even rows restore from singleValue and odd rows from
				// oldValue.
				if(e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
		    }
			else
			{
			   DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
			   DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

            if(e.Item.ItemType==ListItemType.EditItem)
			{
				// Gives the edit box a fixed 216-pixel width and a 50-character limit.
				TextBox Box=(TextBox)e.Item.Cells[1].Controls[0];
				Box.Width=Unit.Pixel(216);
				Box.CssClass="Text";
				Box.MaxLength=50;
			}

			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Returning false from the confirm prompt stops the delete postback.
				LinkButton LB=(LinkButton)e.Item.Cells[6].FindControl("LBDel");
				if(myUserStyle.Value=="Y")
			      LB.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除吗")+"？')==false) return false;}");
				else
                 LB.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
                // The label text in cell 2 becomes a red link that calls the client function
                // SetTypeUser with the row ID and 'G'.
                Label LBSetUser=(Label)e.Item.Cells[2].FindControl("labSetUser");

				if(myUserStyle.Value=="Y") 
			      LBSetUser.Text="<a href='#' onclick=javascript:SetTypeUser('"+e.Item.Cells[0].Text+"','G');><font color='red'>"+objFun.ConvertGBBig(LBSetUser.Text)+"</font></a>";
				else
 			      LBSetUser.Text="<a href='#' onclick=javascript:SetTypeUser('"+e.Item.Cells[0].Text+"','G');><font color='red'>"+LBSetUser.Text+"</font></a>";

			}
		}
	}
}
