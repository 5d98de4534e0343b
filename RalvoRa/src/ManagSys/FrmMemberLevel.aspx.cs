/*
 * Serves an admin page that lists, adds, edits and deletes member level rows (name, score,
 * deduction type, deduction value) in a paged DataGrid. Page_Load reads the identity cookies,
 * sends the browser away when the user code cookie is missing or empty, and loads the user's
 * ManagUser flag into strPower; in ASP.NET this happens before postback event handlers run.
 * LoadUserInfo is the one rebind path: the paging, edit, cancel, delete, update and insert
 * handlers change grid state or the table, then call it to refill the grid and the count labels.
 * Numeric inputs go through ToSqlNumber before being joined into SQL text.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Code21cnChart;

namespace RalvoRa.ManagSys
{
	public class FrmMemberLevel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagMember;
		protected System.Web.UI.WebControls.Image ImgManagLevel;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.TextBox txtLevelName;
		protected System.Web.UI.WebControls.TextBox txtLevelFen;
		protected System.Web.UI.WebControls.TextBox txtRemoveFen;
		protected System.Web.UI.WebControls.DropDownList DDLRemoveType;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		private HttpCookie myUserCode=null;										//定义COOKIES变量
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserDeptName=null;
		private PublicFun objFun=new PublicFun ();
		/// <summary>
		/// Starts as "N" and is replaced on each request by the ManagUser value; only "Y" lets
		/// LoadUserInfo select all rows and lets ImgButEdit_Click insert.
		/// </summary>
		private string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得已写入的COOKIES值
			myUserCode=new HttpCookie ("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];						
			myUserName=new HttpCookie ("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie ("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie ("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];
			// Only the user code cookie is checked, so the decoding below assumes every other
			// cookie is also present. Response.End stops the request after the redirect script.
			if(myUserCode==null || myUserCode.Value=="")				//用来判断是否有写入了才执行操作
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{												//对COOKIES值进行编码转换
				myUserCode.Value=Server.UrlDecode (myUserCode.Value);
				myUserName.Value=Server.UrlDecode (myUserName.Value);
				myDeptID.Value=Server.UrlDecode (myDeptID.Value);
				myUserSex.Value=Server.UrlDecode (myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode (myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode (myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode (myUserDeptName.Value);	
				// This runs on every request, postbacks included, so handlers always see the
				// current flag. Quotes in the user code are doubled to keep the literal intact.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagUser");
				if(!IsPostBack)
				{
					// Only on the first GET; the grid loads only when CheckInfo returns "Yes",
					// otherwise it stays empty until a later handler rebinds.
					if(objFun.CheckInfo()!="Yes")
						Response.Write ("<script>alert('"+"此版本暂未授权,请拔打(0)12300000000手机号进行授权！')</script>");
					else
						LoadUserInfo(); //调入绑定数据函数				
				}
			}
		}
		private void LoadUserInfo()
		{
			string strSql="";
			// RemoveName turns the LevelRemove code A–D into a display label; any other code
			// yields NULL because the CASE has no ELSE.
			if(strPower=="Y")
				strSql="select *,RemoveName=case LevelRemove when 'A' then '不做任何扣除' when 'B' then '按考试次数扣除' when 'C' then '按指定时间清除（天）' when 'D' then '按试卷定义积分扣除'  end from MemberLevel order by ID desc";
			else
			{
				// Same column list as the full query so the grid's bound columns still resolve,
				// but it returns only a row whose ID is 0, if one exists.
				strSql="select *,RemoveName=case LevelRemove when 'A' then '不做任何扣除' when 'B' then '按考试次数扣除' when 'C' then '按指定时间清除（天）' when 'D' then '按试卷定义积分扣除'  end from MemberLevel where ID=0  order by ID desc";
				// When the style cookie is "Y", text goes through ConvertGBBig; the labels below
				// follow the same rule.
				if(myUserStyle.Value=="Y")
					Response.Write ("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>"); 
				else
					Response.Write ("<script>alert('"+"用户管理权限未开放！')</script>"); 
			}
			
			string ConnString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];     // 连接字符串
			SqlConnection conn=new SqlConnection(ConnString);
			SqlDataAdapter mycommand=new SqlDataAdapter(strSql,conn);
			DataSet DS=new DataSet();
			// Fill opens and closes the closed connection by itself, so no explicit Open is
			// needed.
			mycommand.Fill (DS,"UserInfo");
			// DataBind throws when CurrentPageIndex is past the last page, such as after rows
			// vanish; the catch resets to page 0 and binds again.
			try
			{
				DataGridInfo.DataSource=DS.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}
			catch
			{
				DataGridInfo.CurrentPageIndex = 0;
				DataGridInfo.DataSource=DS.Tables["UserInfo"].DefaultView;
				DataGridInfo.DataBind();
			}
			if(myUserStyle.Value=="Y")
			{
				// Example: 23 rows with a page size of 10 give PageCount 3, and CurrentPageIndex 0
				// shows as page 1.
				labRescordCount.Text =objFun.ConvertGBBig("总共")+ "&nbsp;<font color='#0000C0'><b>" +DS.Tables["UserInfo"].Rows.Count.ToString()+ "</b></font>&nbsp;" + objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;" + objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text ="总共&nbsp;<font color='#0000C0'><b>" +DS.Tables["UserInfo"].Rows.Count.ToString()+ "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			mycommand.Dispose();
			DS.Dispose();
			conn.Dispose();
		}

		/// <summary>
		/// Trimmed text that parses as an invariant-culture float is returned bare (" 12.5 " gives
		/// 12.5). Anything else, including "", becomes a quoted literal with its quotes doubled
		/// ("abc" gives 'abc').
		/// </summary>
		private string ToSqlNumber(string strValue)
		{
			string strText=strValue.Trim();
			double dblValue;
			if(double.TryParse(strText,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out dblValue))
				return strText;
			return "'"+strText.Replace("'","''")+"'";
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
		/// The guard keeps the index from going below 0; nothing rebinds when already on the first
		/// page.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex =DataGridInfo.CurrentPageIndex-1;	
				LoadUserInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The bound uses PageCount from the last bind; on the last page the click does
			// nothing.
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex =DataGridInfo.CurrentPageIndex+1;		
				LoadUserInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadUserInfo();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadUserInfo();			
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items; those store oldValue and singleValue
		/// on the grid, which the rows' onmouseout scripts read back to restore the background
		/// after the hover colour. Even rows read singleValue, odd rows read oldValue.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex !=-1)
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
			// Clearing SelectedIndex first stops two items from being selected. Cell 7 must hold a
			// LevelRemove code that matches a list item value, because FindByValue returns null
			// otherwise.
			if(e.Item.ItemType ==ListItemType.EditItem)
			{
				TextBox txtEditName=(TextBox)e.Item.Cells[0].FindControl ("txtEditName");
				TextBox txtEditFen=(TextBox)e.Item.Cells[1].FindControl ("txtEditFen");
				DropDownList DDLRemove=(DropDownList)e.Item.Cells[2].FindControl ("DDLEditRemove");
				TextBox txtRemoveFen=(TextBox)e.Item.Cells[3].FindControl ("txtEditRemoveFen");
				DDLRemove.SelectedIndex =-1;
				DDLRemove.Items.FindByValue (e.Item.Cells[7].Text).Selected =true;
			}
			// Returning false from the confirm cancels the delete postback.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType ==ListItemType.AlternatingItem)
			{
				LinkButton lbDel=((LinkButton)e.Item.Cells[5].FindControl ("LBDel"));									//“删除”按纽
				lbDel.Attributes .Add ("onclick","javascript:{if(confirm('确定要进行删除操作吗？')==false) return false;}");	//控制删除时确定操作	
			}
		}

		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The index is relative to the current page; rebinding renders that row with its edit
			// template.
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;
			LoadUserInfo();
		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=-1;
			LoadUserInfo();
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 6 holds the row's ID, which is used as the key here and in the update.
			string strID=e.Item.Cells[6].Text.Trim();

			// Delete is refused while any UserInfo row's UserMember equals this level ID.
			if(objFun.GetValues("select ID from UserInfo where UserMember='"+strID+"'").Trim()!="")
				Response.Write ("<script>alert('"+"此会员级别存在会员信息无法删除！')</script>"); 
			else
			{
				objFun.ExecuteSql("delete  MemberLevel where ID='"+strID+"'");
				// Steps back a page when the only row on a later page is deleted, e.g. from page
				// index 2 to 1, so the rebind does not land on an empty page.
				if(DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0) DataGridInfo.CurrentPageIndex--;
				LoadUserInfo();	
			}		
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtEditName=(TextBox)e.Item.Cells[0].FindControl ("txtEditName");
			TextBox txtEditFen=(TextBox)e.Item.Cells[1].FindControl ("txtEditFen");
			DropDownList DDLRemove=(DropDownList)e.Item.Cells[2].FindControl ("DDLEditRemove");
			TextBox txtRemoveFen=(TextBox)e.Item.Cells[3].FindControl ("txtEditRemoveFen");
			string strID=e.Item.Cells[6].Text.Trim();
			// The name goes through CheckString, both scores through ToSqlNumber, and the
			// deduction code is taken from the selected list value.
			string strSql="update MemberLevel set LevelName='"+objFun.CheckString (txtEditName.Text)+"',LevelFen="+ToSqlNumber(txtEditFen.Text)+",LevelRemove='"+DDLRemove.SelectedItem.Value+"',RemoveValue="+ToSqlNumber(txtRemoveFen.Text)+" where ID="+strID;
			objFun.ExecuteSql (strSql);
			
			// Edit mode is cleared before the rebind so the row renders read-only again.
			DataGridInfo.EditItemIndex=-1;
			LoadUserInfo();
		}

		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The insert runs only when strPower is "Y". The checks below stop at the first
			// failure and show a single alert; a list value of "0" means no deduction type has
			// been chosen.
			if(strPower!="Y")
				return;
			if(txtLevelName.Text.Trim()=="")
				Response.Write ("<script>alert('"+"请输入会员名称！')</script>"); 
			else if(txtLevelFen.Text.Trim()=="")			
				Response.Write ("<script>alert('"+"请输入会员积分！')</script>"); 
			else if(DDLRemoveType.SelectedItem.Value=="0")
				Response.Write ("<script>alert('"+"请选择会员扣除方式！')</script>"); 
			else if(txtRemoveFen.Text.Trim()=="")			
				Response.Write ("<script>alert('"+"请输入扣除分值！')</script>"); 
			else
			{
				objFun.ExecuteSql("Insert into MemberLevel(LevelName,LevelFen,LevelRemove,RemoveValue) values('"+objFun.CheckString (txtLevelName.Text)+"',"+ToSqlNumber(txtLevelFen.Text)+",'"+DDLRemoveType.SelectedItem.Value+"',"+ToSqlNumber(txtRemoveFen.Text)+")");								
				// The grid rebinds before the form fields are cleared, so the new row appears even
				// though the inputs reset afterwards.
				LoadUserInfo();
				txtLevelName.Text="";
				txtLevelFen.Text="";
				// Setting -1 and then 0 clears the selection and then returns the list to its
				// first item.
				DDLRemoveType.SelectedIndex=-1;
				DDLRemoveType.SelectedIndex=0;
				txtRemoveFen.Text="";
			}
		}
	}
}
