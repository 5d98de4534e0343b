/*
 * Shows, adds, renames and deletes exam subjects in a paged DataGrid, limited by the current
 * user's subject permissions. Page_Load reads the login cookies on every request and stops with a
 * redirect when no user code is present. It then loads the AddSubject and ManagSubject flags from
 * UserPower; LoadSubjectInfo uses them to choose which subjects the grid may show. Every grid
 * command and the add button change the database or grid state and then call LoadSubjectInfo again
 * to rebind. Each change also writes a row to SysLogInfo.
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
namespace RalvoRa.ManagSys
{
	/// <summary>
	/// ManagSubjectInfo 的摘要说明。
	/// </summary>
	public class ManagSubjectInfo : System.Web.UI.Page
	{
		/// <summary>
		/// The cookie fields are set again in Page_Load on every request, so they hold only the
		/// current request's values.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;		
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// "N" stands until Page_Load reads UserPower; only the exact value "Y" grants the
		/// permission anywhere on this page.
		/// </summary>
		String strAddPower="N";
		String strManagPower="N";
	
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.TextBox txtSubjectName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labAddSubjectTip;
		protected System.Web.UI.WebControls.Image ImageSubject;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面		
			this.myUserCode = new HttpCookie("ExamUserCode");			
			// Each field ends up holding the cookie sent with the request, or null when the
			// browser did not send it.
			myUserCode = Request.Cookies["ExamUserCode"];
			this.myUserName = new HttpCookie("ExamUserName");			
			myUserName = Request.Cookies["ExamUserName"];
			this.myDeptID = new HttpCookie("ExamDeptID");			
			myDeptID = Request.Cookies["ExamDeptID"];
			this.myUserStyle = new HttpCookie("ExamUserStyleInfo");			
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex = new HttpCookie("ExamUserSex");			
			myUserSex = Request.Cookies["ExamUserSex"];
			//若用户没有登陆则跳转到登陆界面
			if (myUserCode==null || myUserCode.Value=="")			
			{
				// Sends the top frame to Index.htm; Response.End stops the request, so nothing
				// after this runs for a logged-out user.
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

				// The permission flags are read on postbacks too, because the grid and add
				// handlers check them and the fields keep no value between requests.
				strAddPower=objFun.GetValues("select AddSubject from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","AddSubject");
				strManagPower=objFun.GetValues("select ManagSubject from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","ManagSubject");
				if (!IsPostBack)
				{
					// When CheckInfo does not return "Yes", only the alert is written and the grid
					// is never bound on the first load.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// With style "Y", every fixed caption and column header is passed through
						// ConvertGBBig before the first bind.
						if (myUserStyle.Value=="Y")
						{
							ImgButAdd.ImageUrl="../image/BigImg/button/butAdd.gif";
							labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
							labAddSubjectTip.Text=objFun.ConvertGBBig(labAddSubjectTip.Text);
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("科目名称");	
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("设置浏览人员");	
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("设置编辑人员");	
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("设置知识点");		
							DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("创建人员");	
							DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("编辑");	
							DataGridInfo.Columns[7].HeaderText=objFun.ConvertGBBig("删除");
							DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
							DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
						}	
						LoadSubjectInfo();	
									
					}
				}	
			}					
		}
		private void LoadSubjectInfo()
		{
			String strSql="";
			// The three checks run in order and later ones overwrite strSql, so ManagSubject wins:
			// a user with both flags "Y" sees every subject, not just their own.
			if (strAddPower!="Y" && strManagPower!="Y")
			{
				// This query selects only rows with ID 0, and it is the statement used when the
				// user has neither permission.
				strSql="select ID,SubjectName,CreatUserName from SubjectInfo where  ID=0 order by ID desc";
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("科目管理权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('科目管理权限未开放！')</script>");
				}
			}			
			if (strAddPower=="Y")
			{
				// Add-only users see just the subjects whose CreatUserName matches their name
				// cookie.
				strSql="select ID,SubjectName,CreatUserName from SubjectInfo where CreatUserName='" + SqlText(myUserName.Value) + "' order by ID desc";				
				
			}
			if (strManagPower=="Y")
			{
				strSql="select ID,SubjectName,CreatUserName from SubjectInfo order by ID desc";				
			}            
			// Fill opens and closes the connection itself, so the code never calls Open; the
			// objects are then disposed after the bind.
			String connString=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(connString);			
			SqlDataAdapter myCommand = new SqlDataAdapter(strSql, myConn);
            DataSet ds = new DataSet();
            myCommand.Fill(ds, "SubjectInfo");			
			DataGridInfo.DataSource =ds.Tables["SubjectInfo"].DefaultView;
			DataGridInfo.DataBind();	
			myCommand.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the handlers are attached before Load
		/// and postback events are raised.
		/// </summary>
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
			// Changing EditItemIndex takes effect only when the grid is bound again, so the data
			// is reloaded.
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;			
			LoadSubjectInfo();
		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=-1;			
			LoadSubjectInfo();
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//检验信息
			int lngId=Convert.ToInt32(e.Item.Cells[0].Text.Trim());
			// The name is normalised the same way as on add: "、" becomes "及", "," becomes "，" and
			// spaces are removed, so "数学, 物理" is stored as "数学，物理".
			String strSubject=((TextBox)e.Item.Cells[1].Controls[0]).Text.Replace("、","及").Replace(",","，").Replace(" ","").Replace(",","，");
			// Leaving out the row's own ID lets a subject be saved under its current name while
			// still rejecting a name held by another subject.
			if (objFun.GetValues("select ID from SubjectInfo where SubjectName='" + SqlText(strSubject) + "' and ID<>" + lngId + "","ID")!="")
			{
				Response.Write("<script>alert('科目名称已经存在！')</script>");
				return;
			}			
			objFun.ExecuteSql("update SubjectInfo set SubjectName='" + SqlText(strSubject) + "' where ID="+lngId+"");		

			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改考试科目信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");					
			// Edit mode is left only after a successful save; on a duplicate name the early return
			// keeps the row editable.
			DataGridInfo.EditItemIndex=-1;			
			LoadSubjectInfo();

		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strAddPower!="Y" && strManagPower!="Y")
			{
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('" + objFun.ConvertGBBig("科目管理权限未开放") + "！')</script>");
				}
				else
				{
					Response.Write("<script>alert('科目管理权限未开放！')</script>");
				}
									
			}
			else
			{
				if (this.txtSubjectName.Text.Trim()!="")
				{
					// Runs the same normalisation as the update path before the duplicate check,
					// so names that differ only in spaces or commas count as equal.
					if (objFun.GetValues("select ID from SubjectInfo where SubjectName='" + objFun.CheckString(txtSubjectName.Text.Replace("、","及").Replace(",","，").Replace(" ","").Replace(",","，")) + "'","ID")!="")
					{
						Response.Write("<script>alert('科目名称已经存在！')</script>");
						return;
					}
					// The creator is stored wrapped in commas (",name," and ",code,") as the first
					// editor, and both browse columns start with the all-personnel value; GetSqlID
					// supplies the new subject's ID.
					int lngSubjectID=objFun.GetSqlID("insert into SubjectInfo(SubjectName,CreatUserName,CreatTime,EditUserName,EditUserCode,BrowUserName,BrowUserCode) values('" + objFun.CheckString(txtSubjectName.Text.Replace("、","及").Replace(",","，").Replace(" ","").Replace(",","，")) + "','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "',',"  + SqlText(myUserName.Value) + ",',',"  + SqlText(myUserCode.Value) + ",',',所有人员',',所有人员')");
					// Each subject gets a SysParmInfo row with ParmMemo 'LoreInfo' and its ID as
					// ParmValue; the delete handler removes the same row.
					objFun.ExecuteSql("insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('综合性知识','" + lngSubjectID + "','LoreInfo')");					
					LoadSubjectInfo();
					txtSubjectName.Text="";	
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加考试科目信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");					
				}
			}					
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int lngId=Convert.ToInt32(e.Item.Cells[0].Text);
			// A subject that any RubricInfo row still references cannot be deleted.
			if (objFun.GetValues("select ID from RubricInfo where SubjectID=" + lngId + "","ID")!="")
			{
				Response.Write("<script>alert('此科目中存在试题,无法删除！')</script>");
				return;
			}

			objFun.ExecuteSql("Delete from SubjectInfo  where ID=" + lngId + ";delete from SysParmInfo where ParmMemo='LoreInfo' and ParmValue='" + lngId +"'");					
			// When the only row on a later page is deleted, the grid steps back one page: page
			// index 2 with one item becomes page 1.
			if(DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0) DataGridInfo.CurrentPageIndex--;
			LoadSubjectInfo();
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除考试科目信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");					

		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;			
			LoadSubjectInfo();
		}
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items; that branch stores the colours
			// the rows' onmouseout handlers read back from the grid.
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");	
				// Both branches set white; they differ only in which grid attribute onmouseout
				// restores, singleValue for even rows and oldValue for odd ones.
				if (e.Item.ItemIndex%2==0)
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

			if (e.Item.ItemType==ListItemType.EditItem)
			{
				//对科目名称增加长度限制
				TextBox txtSubjectName=(TextBox)e.Item.Cells[1].Controls[0];
				// The edit box caps input at 50 characters in the browser.
				txtSubjectName.Width=216;		
				txtSubjectName.CssClass="Text";
                txtSubjectName.MaxLength=50;

			}
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				// The prefix goes only on display rows, so the edit row's TextBox still holds the
				// bare name that the update handler saves.
				e.Item.Cells[1].Text="示例科技--" + e.Item.Cells[1].Text;
				// A confirm that returns false cancels the delete postback in the browser.
				LinkButton myDel=(LinkButton)e.Item.Cells[7].FindControl("LBDel");
				if (myUserStyle.Value=="Y")
				{
					myDel.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定要删除吗") + "？')==false) return false;}");			
				}
				else
				{
					myDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");			
				}
					
				
				Label labSetBrowUser=(Label)e.Item.Cells[2].FindControl("labSetBrowUser");
				Label labSetEditUser=(Label)e.Item.Cells[3].FindControl("labSetEditUser");
				Label labSubjectLore=(Label)e.Item.Cells[4].FindControl("labSubjectLore");
								
				if (myUserStyle.Value=="Y")
				{
					// Cell 0 holds the subject ID, which the SetTypeUser links pass with 'E' for
					// editors or 'B' for browsers, and SetLoreInfo receives alone.
					labSetEditUser.Text="<a href='#' onclick=javascript:SetTypeUser('" + e.Item.Cells[0].Text + "','E');>" + objFun.ConvertGBBig(labSetEditUser.Text) + "</a>";
					labSetBrowUser.Text="<a href='#' onclick=javascript:SetTypeUser('" + e.Item.Cells[0].Text + "','B');>" + objFun.ConvertGBBig(labSetBrowUser.Text) + "</a>";
					labSubjectLore.Text="<a href='#' onclick=javascript:SetLoreInfo('" + e.Item.Cells[0].Text + "');><font color='red'>" + objFun.ConvertGBBig(labSubjectLore.Text) + "</font></a>";
				}
				else
				{
					labSetEditUser.Text="<a href='#' onclick=javascript:SetTypeUser('" + e.Item.Cells[0].Text + "','E');>" + labSetEditUser.Text + "</a>";								
					labSetBrowUser.Text="<a href='#' onclick=javascript:SetTypeUser('" + e.Item.Cells[0].Text + "','B');>" + labSetBrowUser.Text + "</a>";					
					labSubjectLore.Text="<a href='#' onclick=javascript:SetLoreInfo('" + e.Item.Cells[0].Text + "');><font color='red'>" + labSubjectLore.Text + "</font></a>";
				}
			}
		}

		//SQL 字符串常量转义
		private String SqlText(String strValue)
		{
			// A null value becomes an empty string instead of throwing.
			if (strValue==null)
			{
				return "";
			}
			// Doubling each single quote keeps a value inside its SQL literal: "O'Neil" becomes
			// "O''Neil".
			return strValue.Replace("'","''");
		}

	}
}
