/*
 * Shows rows of ZiRubricInfo in a paged DataGrid for the user named in the request cookies, with a
 * search filter, a select-all toggle and bulk delete. Page_Load reads the cookies and loads the
 * user's AddRubric and ManagRubric flags from UserPower on every request, then binds the grid on
 * first load only. Every search, paging and delete handler sets CurrentPageIndex and then calls
 * LoadInfo to rebind, and LoadInfo relies on those flags being loaded already.
 * DataGridInfo_ItemDataBound reshapes each bound row, and cell 6 of each row holds the record ID
 * used by both the edit link and delete.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.ZiExam
{
	public class RubricList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageRubric;
		protected System.Web.UI.WebControls.Image ImageStand;
		protected System.Web.UI.WebControls.Image ImageGrade;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.Image ImageParmSet;
		/// <summary>
		/// Request cookies for the current user. They are reassigned on each request in Page_Load
		/// and their values are URL-decoded there before use.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID =null;
		private HttpCookie myUserStyle = null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// "Y" flags read from UserPower. LoadInfo uses them to choose which rows the user may see.
		/// </summary>
		private string strAddPower;
		private string strManagPower;
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID =new HttpCookie("ExamDeptID");
			myDeptID =Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			// A missing or empty user code sends the top window to Index.htm, and Response.End
			// stops the rest of the page.
			if(myUserCode==null || myUserCode.Value =="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value  = Server.UrlDecode(myUserName.Value);		
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value  = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// Single quotes are doubled so the code can be embedded in the quoted SQL literal
				// below.
				string strSafeUserCode=(myUserCode.Value==null)?"":myUserCode.Value.Replace("'","''");
				// These run on postbacks too, because Page_Load fires before the click and paging
				// handlers, and those handlers call LoadInfo, which reads these flags.
				strAddPower=objFun.GetValues("select AddRubric from UserPower where UserCode='"+strSafeUserCode+"'","AddRubric");
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+strSafeUserCode+"'","ManagRubric");			
				if (!IsPostBack)//如果是第一次运行
				{
					// If CheckInfo returns anything other than "Yes", only an alert is written and
					// the grid stays unbound.
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					else
					{
						// The client-side confirm returns false when cancelled, which stops the
						// postback to LBDel_Click.
						LBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
						LoadInfo();					
					}
				}
			}
		}
		private void LoadInfo()
		{
			string SqlStr="";
			string strQuery="";
			// Manage rights show every row and add rights show only the user's own rows. Otherwise
			// the query is limited to ID=0. Each base query already has a where clause, so the
			// search filter can simply append " and ...".
			if(strManagPower=="Y")
				SqlStr="select * from ZiRubricInfo where ID<>0";
			else if(strAddPower=="Y")
				SqlStr="select * from ZiRubricInfo where InputUser=@InputUser ";
			else
				SqlStr="select * from ZiRubricInfo where  ID=0";
			if(txtQuery.Text.Trim()!="")
			{
				strQuery = txtQuery.Text.Trim();
				// The column name comes from the dropdown value, and quotes are removed from the
				// search text. For example, the input " ab'c " becomes " and <column> like
				// '%abc%'".
				SqlStr=SqlStr+" and "+DDLQuery.SelectedItem.Value +" like '%"+strQuery.Trim().Replace("'","")+"%'";
			}
			SqlStr=SqlStr+"  order by ID desc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			SqlDataAdapter objAdapter=new SqlDataAdapter(SqlStr,objConn);
			// @InputUser is always added. Only the add-rights query references it, and a missing
			// name cookie yields an empty string.
			objAdapter.SelectCommand.Parameters.Add(new SqlParameter("@InputUser",(myUserName==null || myUserName.Value==null)?"":myUserName.Value));
			DataSet objDataSet=new DataSet();
			objAdapter.Fill(objDataSet,"RubricInfo");
			DataGridInfo.DataSource=objDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();
			// PageCount is only valid after DataBind. With a page size of 10, for example, 25 rows
			// give PageCount 3, and the label shows the zero-based index plus one.
			labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			objAdapter.Dispose();
			objDataSet.Dispose();
			objConn.Dispose();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Event handlers are wired before base.OnInit, so they are attached before Load fires.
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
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
			// A new search starts at the first page, because the old index could exceed the
			// filtered result's page count.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();			
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)//第一页
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();			
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)//上一页
		{
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=(DataGridInfo.CurrentPageIndex-1);
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)//下一页
		{
			// The upper bound is PageCount-1, so on the last page the click does nothing.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=(DataGridInfo.CurrentPageIndex+1);
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)//尾页
		{
			DataGridInfo.CurrentPageIndex=(DataGridInfo.PageCount-1);
			LoadInfo();
		}
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();			
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items. Those items store the colours
			// that the row mouseout scripts read back from the grid element.
			if(e.Item.ItemIndex !=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex %2==0)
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

			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item)
			{
				// Text longer than 32 characters after RemoveHTML is cut to 32 characters plus an
				// ellipsis. The full encoded text, with apostrophes as &#39;, goes in the title
				// attribute so it does not end the single-quoted value.
				if(objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Length >32)
					e.Item.Cells[1].Text="<a  title='"+Server.HtmlEncode(e.Item.Cells[1].Text).Replace("'","&#39;")+"'>"+Server.HtmlEncode(objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Substring(0,32))+"…</a>";
				else
					e.Item.Cells[1].Text="<a  title='"+Server.HtmlEncode(e.Item.Cells[1].Text).Replace("'","&#39;")+"'>"+Server.HtmlEncode(e.Item.Cells[1].Text.Trim())+"</a>";
				// Only the code "A" maps to the first label, and any other value gets the second
				// one.
				if(e.Item.Cells[2].Text=="A")
					e.Item.Cells[2].Text="正规题库";
				else
					e.Item.Cells[2].Text="练习题库";	
				Label l;
				l = (Label)e.Item.Cells[5].FindControl("labEdit");
				// Cell 6 carries the record ID that is passed to the client-side EditRubricInfo
				// function.
				l.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[6].Text+"')>修改</a>";
			}
		}

		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The toggle state is kept in the button text, and both character forms of the select
			// label are accepted.
			if(LBSelect.Text=="选中所有" ||LBSelect.Text=="選中所有")
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{	
					CheckBox Sel;
					Sel = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Select-all skips disabled checkboxes, but clearing unchecks every box.
					if(Sel.Enabled==true)
						Sel.Checked=true;
				}
				// When the style cookie is "Y", the new label is passed through ConvertGBBig.
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{	
					CheckBox Sel;
					Sel = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					Sel.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			objConn.Open();
			SqlCommand objCommand=null;
			for(int j=0;j<DataGridInfo.Items.Count;j++)
			{
				CheckBox Sel;
				Sel = (CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
				if(Sel.Checked)
				{
					i++;
					// Each checked row is deleted by the ID text in cell 6, one command per row,
					// on a single open connection.
					objCommand = new SqlCommand("delete  from ZiRubricInfo where ID="+DataGridInfo.Items[j].Cells[6].Text.Trim()+"",objConn);
					objCommand.ExecuteNonQuery(); 
				}
			}
			objConn.Close();
			objConn.Dispose();
			// If every row on the current page was deleted, the grid goes back to page 0, so the
			// rebind does not land on a page that may no longer exist.
			if(DataGridInfo.Items.Count==i)
			{
				DataGridInfo.CurrentPageIndex=0;
			}
			LBSelect.Text="选中所有";
			LoadInfo();		
		}
	}
}
