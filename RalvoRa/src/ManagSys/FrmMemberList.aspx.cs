/*
 * Shows a paged grid of active members (Flag 'A') filtered by department and by a search field,
 * and lets users whose ManagUser right is 'Y' change a member's level, add points, and export the
 * list to a CSV file. Page_Load runs first on every request: it reads and URL-decodes the login
 * cookies and looks up strPower. On the first request it also fills the department list, grid and
 * counters. Every paging, edit and filter handler then adjusts the grid's state and calls
 * LoadUserInfo, which rebuilds the SQL and rebinds the grid. When the style cookie is "Y", label
 * text is passed through ConvertGBBig before display.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RalvoRa.ManagSys
{
	public class FrmMemberList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.Label labCount;
		protected System.Web.UI.WebControls.Label labSumPersion;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Image ImgManagMember;
		protected System.Web.UI.WebControls.Image ImgManagLevel;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image Image1;

		/// <summary>
		/// Each cookie field is assigned in Page_Load and read by the later handlers of the same
		/// request, so those handlers depend on Page_Load having run.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserLevel=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserDeptName=null;
		/// <summary>
		/// Shared helper used for scalar lookups (GetValues), statements (ExecuteSql), department
		/// lists and conditions, and ConvertGBBig text conversion.
		/// </summary>
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the selected department value; it is refreshed at the end of Page_Load and by the
		/// department-change and query handlers.
		/// </summary>
		protected string strDeptID="";
		/// <summary>
		/// Starts as "N" and is replaced by the user's ManagUser value. Only "Y" enables the
		/// counts, the full member list, and the update and top-up handlers.
		/// </summary>
		string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is overwritten at once by the request lookup, so a field ends up
			// null when the browser did not send that cookie.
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
			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];
			// Only the user code cookie is checked. Without it, the script sends the top window to
			// Index.htm, and Response.End stops the rest of the request.
			if (myUserCode==null || myUserCode.Value=="")		
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The other six cookies are dereferenced without a null check, so the page expects
				// them to arrive together with the user code.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);

				// Single quotes in the user code are doubled so the value stays inside the SQL
				// string literal.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagUser");
				// This runs on every request before any event handler. The selected field value is
				// later spliced into SQL text, so if it is not a bare name or alias.name, the
				// search text is cleared and no field condition is added.
				if(txtQuery.Text.Trim()!="" && !IsQueryField(DDLQuery.SelectedItem.Value))
					txtQuery.Text="";

				if(!IsPostBack)
				{
					// If CheckInfo returns anything other than "Yes", an alert is written and
					// Page_Load returns early. The grid, department list and strDeptID are then
					// left unfilled.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
						return;
					}

					objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Level "C" users get an extra entry with value "0". Throughout this page, "0"
					// means no department filter.
					if(myUserLevel.Value=="C")
					{
						DDLDept.SelectedIndex=-1;
						ListItem OriListItem=new ListItem("--所有单位--","0");
						DDLDept.Items.Add(OriListItem);
						DDLDept.Items.FindByText("--所有单位--").Selected = true;
					}

					LoadUserInfo();
					LoadCountInfo();
				}

				strDeptID=DDLDept.SelectedItem.Value;
			}
		}

		/// <summary>
		/// For example, "a.UserName" and " UserName " match. "a.UserName or 1" fails because text
		/// follows the name after a space.
		/// </summary>
		private bool IsQueryField(string strField)
		{
			return Regex.IsMatch(strField,@"^\s*\w+(\.\w+)?\s*$");
		}

		/// <summary>
		/// Without power, all three counters stay "0". With "0" selected, the current-department
		/// count reuses the total instead of running another query.
		/// </summary>
		private void LoadCountInfo()
		{
			string strCountDept="0";
			string strCountPersion="0";
			string strCountANDPersion="0";
			if(strPower=="Y")
			{
				strCountDept=objFun.GetValues("select Count(*) as CountDept from DeptInfo","CountDept");
				strCountPersion=objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A' ","CountPersion");
				// GetManagDeptID returns a condition placed after "where" on DeptInfo aliased b.
				// It restricts IDs to the departments reached from the selected one.
				if(DDLDept.SelectedItem.Value!="0")
					strCountANDPersion=objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A' and DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")","CountPersion");
				else
					strCountANDPersion=strCountPersion;
			}

			labCount.Text="共&nbsp;"+strCountDept+"&nbsp;个部门&nbsp;"+strCountPersion+"&nbsp;人";
			labSumPersion.Text="当前部门&nbsp;"+strCountANDPersion+"&nbsp;人";

			if(myUserStyle.Value=="Y")
			{
				labCount.Text=objFun.ConvertGBBig(labCount.Text);
				labSumPersion.Text=objFun.ConvertGBBig(labSumPersion.Text);
			}
		}

		/// <summary>
		/// The adapter's Fill opens and closes the connection itself. After binding, the item whose
		/// value equals strLevelID is selected. If no level has that ID, FindByValue returns null
		/// and the Selected access throws.
		/// </summary>
		private void LoadMemberLevel(System.Web.UI.WebControls.DropDownList DDLMemberLevel,string strLevelID)
		{
			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn); 
			SqlDataAdapter myAdapter =new SqlDataAdapter("select ID,LevelName from MemberLevel order by ID",myConn); 
			DataSet myDataSet=new DataSet();
			myAdapter.Fill(myDataSet,"MemberLevel");
			
			DDLMemberLevel.DataTextField="LevelName";
			DDLMemberLevel.DataValueField="ID";
			DDLMemberLevel.DataSource=myDataSet.Tables["MemberLevel"].DefaultView;
			DDLMemberLevel.DataBind();
			
			myAdapter.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();

			DDLMemberLevel.SelectedIndex=-1;
			DDLMemberLevel.Items.FindByValue(strLevelID).Selected=true;
		}

		/// <summary>
		/// Builds the member query from power, department and search state, binds it to
		/// DataGridInfo, and writes the record and page labels. Every handler that changes paging
		/// or editing calls this to redraw.
		/// </summary>
		private void LoadUserInfo()
		{
			string strQuery="";
			if(strPower=="Y")
				strQuery="select b.LevelRemove,b.RemoveValue,b.LevelFen,a.UserMember,a.ID,a.UserCode,a.UserName,c.DeptName,b.LevelName,a.UserFen,a.UPdateTime from UserInfo a,MemberLevel b,DeptInfo c where a.UserMember=b.ID and a.DeptID=c.ID ";
			else
			{
				// Without power, the extra a.ID=0 condition limits the list to a member with ID 0,
				// and an alert is written.
				strQuery="select b.LevelRemove,b.RemoveValue,b.LevelFen,a.UserMember,a.ID,a.UserCode,a.UserName,c.DeptName,b.LevelName,a.UserFen,a.UPdateTime from UserInfo a,MemberLevel b,DeptInfo c where a.UserMember=b.ID and a.ID=0 and a.DeptID=c.ID ";
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('用户管理权限未开放！')</script>");
			}
					

			if(DDLDept.SelectedItem.Value!="0")
				strQuery=strQuery+" and a.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			
			if(txtQuery.Text.Trim()!="")
			{
				// For the level field, the typed word is mapped to a UserLevel code (A, B or C).
				// Any other word adds no condition.
				if(DDLQuery.SelectedItem.Value.Trim()=="UserLevel")
				{
					switch(txtQuery.Text.Trim())
					{
						case "考生":
						case "学生":
							strQuery=strQuery+" and a.UserLevel='A'";
							break;
						case "老师":
							strQuery=strQuery+" and a.UserLevel='B'";
							break;
						case "管理员":
							strQuery=strQuery+" and a.UserLevel='C'";
							break;
					}

				}
				else
				{
					// The field name is spliced in as text, while the typed value goes through
					// @QueryText. For example, "Li" becomes "%Li%", a contains match.
					strQuery=strQuery+" and "+DDLQuery.SelectedItem.Value+" like @QueryText";
				}
			}
			strQuery=strQuery+" and a.Flag='A' order by a.UserCode,a.UserName";

			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn); 
			SqlDataAdapter myAdapter =new SqlDataAdapter(strQuery,myConn); 
			myAdapter.SelectCommand.Parameters.AddWithValue("@QueryText","%"+txtQuery.Text.Trim()+"%");
			DataSet myDataSet=new DataSet();
			myAdapter.Fill(myDataSet,"UserInfo");
			// DataBind throws when CurrentPageIndex is past the new page count, for example after
			// a filter shrinks the result. The catch resets to page 0 and binds again.
			try
			{
				DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				DataGridInfo.DataSource=myDataSet.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}

			if(myUserStyle.Value=="Y")
			{
				// PageCount is read after binding, so it reflects the rows just loaded. The page
				// shown is the zero-based index plus 1.
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}

			myAdapter.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the handlers are attached before the
		/// control events fire.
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
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgButUserExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButUserExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
			this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
			this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
		}

		/// <summary>
		/// PageCount and CurrentPageIndex come from the previous binding. For example, with 3 pages
		/// at index 2, Next does nothing; at index 0, Prev does nothing.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadUserInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadUserInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadUserInfo();
		}

		/// <summary>
		/// Handles the grid's built-in pager. It rebinds at the requested index.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadUserInfo();				
		}

		/// <summary>
		/// Rows with ItemIndex -1 (header, footer) set the grid attributes that onmouseout reads
		/// back to restore the row colour. Both row parities currently use white.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'"); 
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

			// For the row being edited, the level list is preselected from cell 9, the point box
			// is sized, and the date in cell 5 is shortened.
			if(e.Item.ItemType==ListItemType.EditItem)
			{
				DropDownList DDLMemberLevel=(DropDownList)e.Item.Cells[3].FindControl("DDLMemberLevel");
				LoadMemberLevel(DDLMemberLevel,e.Item.Cells[9].Text.Trim());
				TextBox txtLevelFen=(TextBox)e.Item.Cells[4].FindControl("txtLevelFen");
				txtLevelFen.Width=System.Web.UI.WebControls.Unit.Pixel(50);
				txtLevelFen.CssClass="Text";
				txtLevelFen.MaxLength=10;
				e.Item.Cells[5].Text=Convert.ToDateTime(e.Item.Cells[5].Text).ToShortDateString();
			}

			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// For rows whose cell 11 is "C", once the cell 5 date plus the cell 12 day count
				// has passed, that member's UserFen is set to 0 in the database. A blank cell 12
				// counts as 0 days. For example, an update 10 days ago with 7 in cell 12 triggers
				// the reset. The row already being bound still shows the old value until the next
				// load.
				if(e.Item.Cells[11].Text.Trim()=="C")
				{
					double dLevelRemove=0;
					if(e.Item.Cells[12].Text.Trim()=="")
						dLevelRemove=0;
					else
						dLevelRemove=Convert.ToDouble(e.Item.Cells[12].Text.Trim());
					if(DateTime.Now>Convert.ToDateTime(e.Item.Cells[5].Text.Trim()).AddDays(dLevelRemove))
						objFun.ExecuteSql("update UserInfo set UserFen=0 where UserCode='"+e.Item.Cells[0].Text.Trim()+"'");
				}
				e.Item.Cells[5].Text=Convert.ToDateTime(e.Item.Cells[5].Text).ToShortDateString();
				LinkButton LBAddFen=(LinkButton)e.Item.Cells[7].FindControl("LBAddFen");
				// Returning false from the confirm dialog cancels the postback for this top-up
				// link.
				LBAddFen.Attributes.Add("onclick","javascript:{if(confirm('确定要进行充值操作吗？')==false) return false;}");
			}
		}

		/// <summary>
		/// Unlike LoadCountInfo, this recount runs regardless of strPower, and for "0" it counts
		/// all active members.
		/// </summary>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();
			string strCountANDPersion="0";
			if(DDLDept.SelectedItem.Value!="0")
				strCountANDPersion=objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A' and  DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")","CountPersion");
			else
				strCountANDPersion=objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A'","CountPersion");

			labSumPersion.Text="当前部门&nbsp;"+strCountANDPersion+"&nbsp;人";
			if(myUserStyle.Value=="Y")
				labSumPersion.Text=objFun.ConvertGBBig(labSumPersion.Text);

			strDeptID=DDLDept.SelectedItem.Value;
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadUserInfo();

			strDeptID=DDLDept.SelectedItem.Value;
		}

		/// <summary>
		/// Sets the member's level to the chosen one, resets UserFen to that level's LevelFen
		/// (blank becomes 0), stamps UpdateTime and writes a log row. Cell 0 supplies the user code
		/// used as the key.
		/// </summary>
		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(strPower!="Y")
				return;
			string strUserCode=e.Item.Cells[0].Text.Trim();
			int intFenValue=0;
			DropDownList DDLMemberLevel=(DropDownList)e.Item.Cells[3].FindControl("DDLMemberLevel");
			TextBox txtLevelFen=(TextBox)e.Item.Cells[4].FindControl("txtLevelFen");
			int intMemberLevel=Convert.ToInt32(DDLMemberLevel.SelectedItem.Value);
			string strLevelFen=objFun.GetValues("select LevelFen from MemberLevel where ID='"+intMemberLevel+"'","LevelFen");
			if(strLevelFen.Trim()=="")
				strLevelFen="0";
			// Convert.ToInt32 throws if LevelFen is not a whole number.
			intFenValue=Convert.ToInt32(strLevelFen);

			objFun.ExecuteSql("update UserInfo set UserMember="+intMemberLevel+",UserFen="+intFenValue+",UpdateTime=getdate() where UserCode='"+strUserCode+"'"); 
			
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('对会员["+strUserCode+"]进行级别更改操作！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");

			// Leaving edit mode before reloading makes the row render as a normal item again.
			DataGridInfo.EditItemIndex=-1;
			LoadUserInfo();	
		}

		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;
			LoadUserInfo();		
		}
		
		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=-1;
			LoadUserInfo();	
		}

		/// <summary>
		/// The grid's delete command is used as the top-up action. It adds the amount in cell 10 to
		/// UserFen, so 100 points plus 50 gives 150.
		/// </summary>
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(strPower!="Y")
				return;
			string strUserCode=e.Item.Cells[0].Text.Trim();
			int intLevelFenValue=Convert.ToInt32(e.Item.Cells[10].Text.Trim());

			objFun.ExecuteSql("update UserInfo set UserFen=UserFen+"+intLevelFenValue+",UpdateTime=getdate() where UserCode='"+strUserCode+"'");
			// The reload happens before the log insert, so the grid already shows the new total.
			LoadUserInfo();
			
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('对会员["+strUserCode+"]进行充值操作！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
		}

		protected System.Web.UI.WebControls.ImageButton ImgButUserExp;

		/// <summary>
		/// Writes the filtered member list to PublicFile\ExpMemberInfo.csv under the parent folder,
		/// replacing any earlier file, then asks the browser to run ShowExpInfo. It applies the
		/// same department and search filters as LoadUserInfo.
		/// </summary>
		private void ImgButUserExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strQuery="";

			string strFileName=Server.MapPath("../")+"\\PublicFile\\ExpMemberInfo.csv";
			string strInfo="";
			if (System.IO.File.Exists(strFileName))
				System.IO.File.Delete(strFileName);
			// The file is written in GB2312 encoding so the Chinese header and names are stored in
			// that code page.
			StreamWriter objStreamWriter=new StreamWriter(strFileName,true,Encoding.GetEncoding("GB2312"));
			objStreamWriter.WriteLine("准考证号,考生姓名,所属部门,考生性别,手机号码,会员级别,会员积分,充值时间");

			strQuery="select c.LevelName,a.UserFen,a.UPdateTime,a.UserCode,a.UserName,a.UserSex,a.Worker,b.DeptName,a.HandCombNO from UserInfo a,DeptInfo b,MemberLevel c where  a.UserMember=c.ID and a.DeptID=b.ID ";

			if(DDLDept.SelectedItem.Value!="0")
				strQuery=strQuery+" and a.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";
			
			if(txtQuery.Text.Trim()!="")
			{
				if(DDLQuery.SelectedItem.Value.Trim()=="UserLevel")
				{
					switch(txtQuery.Text.Trim())
					{
						case "考生":
						case "学生":
							strQuery=strQuery+" and a.UserLevel='A'";
							break;
						case "老师":
							strQuery=strQuery+" and a.UserLevel='B'";
							break;
						case "管理员":
							strQuery=strQuery+" and a.UserLevel='C'";
							break;
					}

				}
				else
				{
					strQuery=strQuery+" and "+DDLQuery.SelectedItem.Value+" like @QueryText";
				}
			}
			strQuery=strQuery+" and a.Flag='A' order by a.UserCode,a.UserName";

			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn); 
			myConn.Open();
			SqlCommand myCommand=new SqlCommand(strQuery,myConn);
			myCommand.Parameters.AddWithValue("@QueryText","%"+txtQuery.Text.Trim()+"%");
			// CloseConnection makes closing the reader close the connection as well.
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while (myReader.Read()) 
			{
				strInfo="";
				strInfo=strInfo+myReader["UserCode"].ToString().Trim()+","; 
				strInfo=strInfo+myReader["UserName"].ToString().Trim()+",";
				strInfo=strInfo+myReader["DeptName"].ToString().Trim()+",";
				strInfo=strInfo+myReader["UserSex"].ToString().Trim()+",";
				// HandCombNO fills the fifth column, under the header's mobile number title. Each
				// line ends with a trailing comma.
				strInfo=strInfo+myReader["HandCombNO"].ToString().Trim()+",";
				strInfo=strInfo+myReader["LevelName"].ToString().Trim()+",";
				strInfo=strInfo+myReader["UserFen"].ToString().Trim()+",";
				strInfo=strInfo+myReader["UPdateTime"].ToString().Trim()+",";
				objStreamWriter.WriteLine(strInfo); 
			}

			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
			// Flushing and closing the writer releases the file before the client script is
			// registered.
			objStreamWriter.Flush();
			objStreamWriter.Close();
			this.Page.RegisterClientScriptBlock("ExpUserInfo","<script>ShowExpInfo()</script>");
		}

	}
}
