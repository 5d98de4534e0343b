/*
 * Lists SysTip messages where the signed-in user is either the receiver or the sender, with
 * search, paging, select-all and delete of the checked rows. Page_Load checks the login cookie
 * and, on the first request, passes the fixed texts through objFun.ConvertGBBig when
 * ExamUserStyleInfo is "Y". It then binds only when objFun.CheckInfo() returns "Yes". The handlers
 * change DataGridInfo.CurrentPageIndex or the database and then call LoadInfo. LoadInfo rebinds
 * the grid and then edits the bound rows' title and flag cells. Delete and the title links both
 * read the message ID from cell 4 of each row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace RalvoRa.Persion
{
	public class HelpInfoList : System.Web.UI.Page
	{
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
		protected System.Web.UI.WebControls.Image ImageHelpInfo;
		private HttpCookie myUserCode=null,myUserName=null,myUserSex=null,myDeptID=null,myUserStyle=null;
		private PublicFun objFun=new PublicFun();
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
			// Only the user code cookie is checked. Response.End stops the request before any
			// other cookie is decoded.
			if(myUserCode==null||myUserCode.Value=="")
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
				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						// Asks for confirmation before delete posts back. Returning false from the
						// browser confirm cancels the postback.
						this.LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中消息吗？')==false) return false;}");
						// When ExamUserStyleInfo is "Y", the images switch to the BigImg set and
						// the link, dropdown and header texts are rewritten through ConvertGBBig.
						// The delete confirmation is set again with converted text. Column headers
						// 0 to 3 are changed by position, so they depend on the grid's column
						// order.
						if(myUserStyle.Value=="Y")
						{
							ImageHelpInfo.ImageUrl="../image/BigImg/Head/TipInfoB.gif";
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
							LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
							// Shows zero counts and page 1 first. LoadInfo overwrites these labels
							// right after.
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
							for(int i=0;i<DDLQuery.Items.Count;i++)
								DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
							this.LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除所有选中消息吗")+"？')==false) return false;}");
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("新/旧");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("消息标题");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("发送时间");
						}
						LoadInfo();
					}			
				}
			}
		}
		/// <summary>
		/// Keeps the raw Flag as SortFlag and adds a display Flag where 'A' shows 新 and 'B' shows
		/// 旧. Sorting by SortFlag puts 'A' rows before 'B' rows, and within each group the highest
		/// ID comes first. The optional filter matches the DDLQuery column against the search text
		/// with single quotes removed.
		/// </summary>
		private void LoadInfo()                              
		{
			string strSQL="";			
			strSQL="select ID,InfoTitle,InputTime,Flag as SortFlag,Flag=case Flag when 'A' then '新' when 'B' then '旧' end from SysTip where FormType='A' and (GetNumber=@UserCode or SendNumber=@UserCode)";
			if(this.txtQuery.Text.Trim()!="")			
			{
				strSQL=strSQL+" and "+QuoteColumnName(this.DDLQuery.SelectedItem.Value)+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";
			}	
			strSQL+="  order by SortFlag,ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter sqlCMD=new SqlDataAdapter(strSQL,conn);
			sqlCMD.SelectCommand.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value.Trim()));
			DataSet objDataSet=new DataSet();
			sqlCMD.Fill(objDataSet,"TipInfo");
			this.DataGridInfo.DataSource=objDataSet.Tables["TipInfo"].DefaultView;
			this.DataGridInfo.DataBind();		
			// The record count is every row of the filtered set, not just the current page.
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["TipInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+System.Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["TipInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}	
			sqlCMD.Dispose();
			objDataSet.Dispose();
			conn.Dispose();				
			// Runs after DataBind, so it changes only the rows on the current page. A title over
			// 30 characters after trimming is cut to its first 30 plus "...". For example, a
			// 42-character title shows 30 characters and then "...". The title is HTML-encoded
			// inside a link that passes the cell 4 value to ShowHelpInfo. The 新 flag in cell 1 is
			// shown in red.
			for(int s=0;s<this.DataGridInfo.Items.Count;s++)
			{
				Label lab=(Label)DataGridInfo.Items[s].FindControl("labTitle");  
				if(lab.Text.Trim().Length>30)
					lab.Text=lab.Text.Trim().Substring(0,30)+"...";
				lab.Text="<a href='#'  onclick=javascript:ShowHelpInfo('"+DataGridInfo.Items[s].Cells[4].Text+"')>"+Server.HtmlEncode(lab.Text.Trim())+"</a>";
				if(DataGridInfo.Items[s].Cells[1].Text=="新")
					DataGridInfo.Items[s].Cells[1].Text="<font color='red'>新</font>";
			}
		}
		/// <summary>
		/// Bracket-quotes a column name, doubling any closing bracket inside it. For example, a]b
		/// becomes [a]]b].
		/// </summary>
		private static string QuoteColumnName(string name)
		{
			return "["+name.Trim().Replace("]","]]")+"]";
		}
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			this.LoadInfo();			
		}

		/// <summary>
		/// Items with ItemIndex -1, such as the header, put the oldValue and singleValue colours on
		/// the grid's table. Data rows read them back in onmouseout after the onmouseover colour.
		/// Odd indexes use oldValue and even ones use singleValue, and both are white.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(((e.Item.ItemIndex+2) % 2 == 0)) 
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{				   
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add ("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{														 
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
		}
		/// <summary>
		/// Chooses the action from the link's current text, accepting both the simplified 选中所有 and
		/// the ConvertGBBig form 選中所有. Selecting checks only enabled boxes, while clearing unchecks
		/// every box. The text then flips so the next click does the opposite.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if(this.LBSelect.Text=="选中所有" || this.LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox c=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(c.Enabled)
						c.Checked=true;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox c=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					c.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Deletes each checked row on the current page by its cell 4 ID, one command per row over
		/// a single open connection. If every row on the page was deleted, the index returns to 0
		/// because that page may no longer exist. For example, deleting all 5 rows of page 3
		/// reloads page 1. Rebinding clears the checkboxes, so the select link is reset to its
		/// select-all text.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int DelCount=0;
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);			
			conn.Open();
			SqlCommand cmd = null;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox c=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(c.Checked)
				{
					DelCount=DelCount+1;	
					string updSQL="";
					updSQL="delete  from SysTip where ID=@ID";							
					cmd = new SqlCommand(updSQL,conn);
					cmd.Parameters.Add(new SqlParameter("@ID",DataGridInfo.Items[i].Cells[4].Text.Trim()));
					cmd.ExecuteNonQuery();				
				}
			}
			conn.Close();
			conn.Dispose();

			// When the page had no rows, DelCount is 0 and equals Items.Count, so the index is
			// also reset in that case.
			if(DelCount==this.DataGridInfo.Items.Count)
				this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex>0)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
				this.LoadInfo();				
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex<this.DataGridInfo.PageCount-1)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex+1;
				this.LoadInfo();					
			}
		}

		/// <summary>
		/// Jumps to the grid's last page, PageCount - 1.
		/// </summary>
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount-1;
			this.LoadInfo();				
		}
		/// <summary>
		/// A new search starts at page 0 so the index is not past the end of a smaller result.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadInfo();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the click, paging and binding handlers and Page_Load before
		/// base.OnInit, so they are in place for the later page events.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
	}
}
