/*
 * Lists exam questions from WorkRubric, joined to their subject and knowledge point, in a paged
 * DataGrid, and lets the user enable, disable or delete the checked rows in bulk. Page_Load reads
 * the login cookies and sends the browser to Index.htm when there is no user code. It then reads
 * the SubjectID, LoreID and TypeID filters from the query string and the add and manage
 * permissions from UserPower. On the first request it calls LoadInfo. Each paging, query and
 * bulk-action handler sets CurrentPageIndex as needed and then calls LoadInfo again, which
 * rebuilds the query and rebinds the grid from the database.
 */
using System;



using System.Data;

using System.Data.SqlClient;



using System.Web;

using System.Web.SessionState;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using System.Configuration;





namespace RalvoRa.WorkExam
{
	/// <summary>
	/// FrmManagRubricInfo 的摘要说明。
	/// </summary>
	public class FrmManagRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBUse;
		protected System.Web.UI.WebControls.LinkButton LBNotUse;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;

		/// <summary>
		/// Login cookies filled in Page_Load, where their values are URL-decoded in place. The user
		/// code filters rows and reads permissions, the user name goes into log rows, and the style
		/// flag picks ConvertGBBig output.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Protected so the page markup can read it; becomes "Y" when the user has either add or
		/// manage permission.
		/// </summary>
		protected string IsEdit="N";
		/// <summary>
		/// "Y" lets LoadInfo list every question; otherwise only the user's own questions are
		/// listed.
		/// </summary>
		private string strManagPower="N";
		private string strAddPower="N";
		/// <summary>
		/// Filter IDs taken from the query string; "0" means LoadInfo adds no condition for that
		/// filter.
		/// </summary>
		private string strSubjectID="0";
		private string strLoreID="0";
		private string strTypeID="0";



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			myUserCode=new HttpCookie("ExamUserCode");
			// The new HttpCookie is replaced by the request's cookie, which is null when absent;
			// only myUserCode is null-checked below.
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the request here, so nothing below runs for a user who is not
				// logged in.
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// Convert.ToInt32 turns a missing SubjectID into 0 and throws on non-numeric text,
				// so strSubjectID always holds integer text, e.g. "5".
				strSubjectID=objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
				// LoreID and TypeID default to "0" but are not converted to numbers; LoadInfo
				// passes them as SQL parameters.
				strLoreID=objFun.CheckString((Request["LoreID"] ?? "0").ToString());
				strTypeID=objFun.CheckString((Request["TypeID"] ?? "0").ToString());


				// Both permission columns are "Y"/"N" style flags; the user code has its single
				// quotes doubled because it is placed inside a quoted SQL literal.
				strAddPower=objFun.GetValues("select AddRubric from UserPower where UserCode='"+EscapeSql(myUserCode.Value)+"'","AddRubric");
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+EscapeSql(myUserCode.Value)+"'","ManagRubric");
				if(strAddPower=="Y" || strManagPower=="Y")
					IsEdit="Y";

				// Postbacks do not reload here; each event handler calls LoadInfo itself after
				// Page_Load.
				if (! IsPostBack)
				{
					// Unless CheckInfo returns "Yes", the grid is never filled and the delete
					// confirmation is never attached.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}

					// Returning false from the confirm dialog cancels the delete postback.
					LBDel.Attributes.Add("onclick","javascript:{if(confirm('删除试题后可能会影响已考试卷信息，确定删除所有选中信息吗？')==false) return false;}");
					LoadInfo();
				}
			}
		}

		/// <summary>
		/// Checks the dropdown value before it is pasted into the SQL text as a column name: each
		/// dot-separated part must be non-empty and use only letters, digits or underscores. For
		/// example, "a.RubricTitle" passes, while "a..b" and "a.Title desc" fail.
		/// </summary>
		private bool IsColumnName(string strName)
		{
			if(strName==null || strName=="")
				return false;
			foreach(string strPart in strName.Split('.'))
			{
				if(strPart=="")
					return false;
				foreach(char c in strPart)
				{
					if(!Char.IsLetterOrDigit(c) && c!='_')
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Doubles single quotes so a value such as O'Neil becomes O''Neil inside a quoted literal;
		/// null yields an empty string.
		/// </summary>
		private string EscapeSql(string strValue)
		{
			if(strValue==null)
				return "";
			return strValue.Replace("'","''");
		}

		/// <summary>
		/// Builds the filtered query, fills a DataSet, binds it to the grid at the current
		/// CurrentPageIndex and writes the record-count and page labels. Callers set the page index
		/// before calling it.
		/// </summary>
		private void LoadInfo()
		{
			string strSQL="";
			// Managers see every question; the else branch limits rows to those whose
			// CreatNumberNO equals the logged-in user code.
			if(strManagPower=="Y")
			{
				strSQL="select a.IsDel,a.OptionAnswer,a.OKAnswer,a.CreatNumberNO,a.ID,b.SubjectName,"
					+"b.EditUserCode,a.RubricType,a.RubricTitle,"
					+"a.LoreName from WorkRubric a,SubjectInfo b,SysParmInfo c where c.ParmValue=b.ID and "
					+"c.ParmMemo='LoreInfo' and a.SubjectID=b.ID  and c.ParmName=a.LoreName";
			}
			else
			{
				strSQL="select a.IsDel,a.OptionAnswer,a.OKAnswer,a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				strSQL=strSQL+"a.LoreName  from WorkRubric a,SubjectInfo b,SysParmInfo c "
					+"where c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID   and c.ParmName=a.LoreName and a.CreatNumberNO=@UserCode";
				// A user with neither permission gets an alert, and the a.ID=0 condition narrows
				// the result to rows with ID 0.
				if(strAddPower !="Y")
				{
					Response.Write("<script>alert('题库管理权限未开放！')</script>");
					strSQL=strSQL+" and a.ID=0";
				}
			}
			// strSubjectID is integer text from Page_Load and is appended directly, e.g. " and
			// b.ID=5". LoreID is matched against SysParmInfo.ID, and TypeID against RubricType.
			if(strSubjectID.Trim() !="0")
				strSQL=strSQL+" and b.ID="+strSubjectID.Trim();
			if(strLoreID.Trim() !="0")
				strSQL=strSQL+" and c.ID=@LoreID";
			if(strTypeID.Trim() != "0")
				strSQL=strSQL+" and a.RubricType=@TypeID";
			string strValues="";
			// The search clause is added only when the text is non-empty and the column name
			// passes IsColumnName. For example, column a.RubricTitle with text "tree" matches any
			// title containing "tree".
			if(txtQuery.Text.Trim()!="" && IsColumnName(DDLQuery.SelectedItem.Value))
			{
				strValues=txtQuery.Text.Trim(); 
				strSQL=strSQL+" and "+DDLQuery.SelectedItem.Value+" like '%'+@QueryValue+'%'";
			}
			strSQL=strSQL+"  order by a.ID desc";

			string mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(mySqlConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSQL,myConn);
			// All four parameters are added every time; the SQL text refers only to those whose
			// clauses were appended above.
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@LoreID",strLoreID.Trim()));
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@TypeID",strTypeID.Trim()));
			// Apostrophes are removed from the search text before it is bound.
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@QueryValue",strValues.Trim().Replace("'","")));
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"RubricInfo");
			DataGridInfo.DataSource=myDataSet.Tables["RubricInfo"].DefaultView;
			// PageCount is read after DataBind, so it reflects the rows just bound.
			DataGridInfo.DataBind();
			// When the style flag is "Y", the fixed label words go through ConvertGBBig; otherwise
			// they are written as they are.
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;" ;
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;" ;
			}
			myCommand.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();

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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBUse.Click += new System.EventHandler(this.LBUse_Click);
			this.LBNotUse.Click += new System.EventHandler(this.LBNotUse_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLRubricType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows. For those, the colours are stored
			// on the grid element, and each data row's onmouseout reads them back to undo the
			// hover colour.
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
				((System.Web.UI.WebControls.WebControl)this.DataGridInfo).Attributes.Add("oldValue","#FFFFFF");
				((System.Web.UI.WebControls.WebControl)this.DataGridInfo).Attributes.Add("singleValue","#FFFFFF");
			}
			// Cell 8 holds the question ID used by the view and edit links and by the bulk
			// actions.
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				// The text is HTML-decoded before it is re-encoded, so text already bound as
				// entities is not encoded twice. A 14-character value shows its first 10
				// characters plus "…", with the full text in the tooltip.
				if((e.Item.Cells[1].Text.Trim()).Length>10)
					e.Item.Cells[1].Text="<a  title='"+ Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)) +"'>" +Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text.Trim().Substring(0,10)))+"…</a>";
				else
					e.Item.Cells[1].Text="<a  title='"+ Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)) +"'>" +Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text.Trim()))+"</a>";

				// The length is measured after RemoveHTML, so markup does not count toward the
				// 20-character limit.
				if((objFun.RemoveHTML(e.Item.Cells[2].Text.Trim())).Length>20)
					e.Item.Cells[2].Text="<a  title='"+ e.Item.Cells[2].Text +"'>"+objFun.RemoveHTML(e.Item.Cells[2].Text.Trim()).Substring(0,20)+"…</a>";
				else
					e.Item.Cells[2].Text="<a  title='"+ e.Item.Cells[2].Text +"'>"+ e.Item.Cells[2].Text.Trim()+"</a>";

				// "N" is shown as 否 (no); any other value is shown as a red 是 (yes).
				if(e.Item.Cells[3].Text=="N")
					e.Item.Cells[3].Text="否";
				else
					e.Item.Cells[3].Text="<font color=red>是</font>";

				// The template labels labEdit and labLook must exist in cells 4 and 5, or the Text
				// assignments below throw.
				Label labEdit=(Label)e.Item.Cells[4].FindControl("labEdit");
				Label labLook=(Label)e.Item.Cells[5].FindControl("labLook");

				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('"+e.Item.Cells[8].Text+"')>查看</a>";
				labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[8].Text+"','Y')>修改</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// The bounds checks keep the index within 0 to PageCount-1; the first and last page
		/// buttons set it directly.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}

		/// <summary>
		/// Uses one open connection for all checked rows, issuing one parameterised delete and one
		/// log insert per row. If every row on the page was deleted, the index is reset to 0, e.g.
		/// after clearing all the rows on the last page.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int Num=0;
			string mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(mySqlConn);
			myConn.Open();
			SqlCommand myCommand=null;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect;
				CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(CheckBoxSelect.Checked)
				{
					Num=Num+1;
					myCommand=new SqlCommand("delete  from WorkRubric where ID=@ID",myConn);
					myCommand.Parameters.Add(new SqlParameter("@ID",DataGridInfo.Items[i].Cells[8].Text.Trim()));
					myCommand.ExecuteNonQuery();

					// The log row is written through objFun.ExecuteSql, separate from myConn; the
					// user name is escaped and the date is formatted with the server's culture.
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除题目信息！','"+EscapeSql(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
				}
			}
			myConn.Close();
			myConn.Dispose();
			if(DataGridInfo.Items.Count==Num)
				DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}




		/// <summary>
		/// Marks the checked rows IsDel='Y' and keeps them, unlike LBDel_Click; LBUse_Click below
		/// sets them back to 'N' the same way.
		/// </summary>
		private void LBNotUse_Click(object sender, System.EventArgs e)
		{
			string mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(mySqlConn);
			myConn.Open();
			SqlCommand myCommand=null;
			string strSql="";
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect;
				CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(CheckBoxSelect.Checked)
				{
					strSql="Update WorkRubric set IsDel='Y' where ID=@ID";
					myCommand=new SqlCommand(strSql,myConn);
					myCommand.Parameters.Add(new SqlParameter("@ID",DataGridInfo.Items[i].Cells[8].Text.Trim()));
					myCommand.ExecuteNonQuery();

					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('禁用题目信息！','"+EscapeSql(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
				}
			}
			myConn.Close();
			myConn.Dispose();
			LoadInfo();
		}

		private void LBUse_Click(object sender, System.EventArgs e)
		{
			string mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(mySqlConn);
			myConn.Open();
			SqlCommand myCommand=null;
			string strSql="";
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox CheckBoxSelect;
				CheckBoxSelect=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(CheckBoxSelect.Checked)
				{
					strSql="Update WorkRubric set IsDel='N' where ID=@ID";
					myCommand=new SqlCommand(strSql,myConn);
					myCommand.Parameters.Add(new SqlParameter("@ID",DataGridInfo.Items[i].Cells[8].Text.Trim()));
					myCommand.ExecuteNonQuery();

					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('启用题目信息！','"+EscapeSql(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
				}
			}
			myConn.Close();
			myConn.Dispose();
			LoadInfo();
		}

	}
}
