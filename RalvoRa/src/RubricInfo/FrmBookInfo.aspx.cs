/*
 * Lists, adds, renames and deletes the chapter rows of SubjectItem in a paged DataGrid, filtered
 * by the SubjectID query value. Every load reads the login cookies, redirects a visitor with no
 * user code to Index.htm, and fetches the user's AddText and ManagText flags from UserPower. Those
 * flags decide which rows LoadItemInfo selects and whether adding is allowed. The grid is bound on
 * the first load and rebound by every edit, cancel, update, delete and paging handler, each of
 * which sets EditItemIndex or CurrentPageIndex before calling LoadItemInfo. ItemDataBound adds
 * hover colours, a delete confirmation, text truncation and a link to FrmItemInfo.aspx to each
 * data row.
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

namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// FrmBookInfo 的摘要说明。
	/// </summary>
	
	public class FrmBookInfo : System.Web.UI.Page
	{
		private HttpCookie myUserCode=null;	
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;	
		private HttpCookie myDeptID=null;	
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Only the exact value "Y" grants a right. "N" remains when the UserPower queries are
		/// never run. intSubjectID "0" means no subject is chosen.
		/// </summary>
		private string strAddPower="N",strManagPower="N",intSubjectID="0";
		protected System.Web.UI.WebControls.Label labAddItemTip;
		protected System.Web.UI.WebControls.TextBox txtItemName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			// Convert.ToInt32 turns a missing SubjectID into 0 and throws on non-numeric text, so
			// CheckString receives integer digits; for example, ?SubjectID=12 gives "12".
			intSubjectID=objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
			// 在此处放置用户代码以初始化页面
			if ((myUserCode==null)||(myUserCode.Value==""))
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
				// The flags are fetched on postbacks too, because LoadItemInfo and ImgButAdd_Click
				// read them during event handling.
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","AddText");
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","ManagText");
				if (!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// Column 0 is not relabelled. The update and delete handlers and the link
						// builder read that cell as the row ID.
						if (myUserStyle.Value=="Y")
						{
							//添加按钮
							ImgButAdd.ImageUrl="../image/BigImg/button/butAdd.gif";
							//添加说明
							labAddItemTip.Text=objFun.ConvertGBBig(labAddItemTip.Text);
							//表头
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("章节名称");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("设置内容");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("所属科目");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("创建人员");
							DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("编辑");
							DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("删除");
							//分页
							DataGridInfo.PagerStyle.PrevPageText =objFun.ConvertGBBig("上一页");
							DataGridInfo.PagerStyle.NextPageText =objFun.ConvertGBBig("下一页");
						}
						// The grid is bound here only when the CheckInfo test passes. On
						// postbacks, the grid handlers rebind it instead.
						LoadItemInfo();
					}
				}
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
		/// O'Neil becomes O''Neil. A null value yields an empty string.
		/// </summary>
		private string SqlText(string strValue)
		{
			if (strValue==null)
				return "";
			return strValue.Replace("'","''");
		}
		
		private void LoadItemInfo()
		{
			string strSqlInfo="";
			// There are four queries. Managers see every chapter, while other users see only rows
			// whose InputUser equals their decoded name. SubjectID "0" drops the subject filter in
			// favour of the visibility test on SubjectInfo.
			if (strManagPower=="Y")
			{
				// The visibility test matches a BrowUserCode that starts with a comma and contains
				// 所有人员, or a user code inside the BrowUserCode or EditUserCode list wrapped in
				// commas. For example, code 7 matches ",3,7,12," via '%,7,%', but code 17 does
				// not.
				if (intSubjectID=="0")
					strSqlInfo="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and (b.BrowUserCode like ',%所有人员%' or  (','+b.BrowUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%' or (','+b.EditUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%') order by a.ID";				
				else
					strSqlInfo="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and b.ID=" + intSubjectID + " order by a.ID";									
			}
			else
			{
				if (intSubjectID=="0")
					strSqlInfo="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and (b.BrowUserCode like ',%所有人员%' or  (','+b.BrowUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%' or (','+b.EditUserCode+',') like '%," + SqlText(myUserCode.Value) + ",%') and a.InputUser='" + SqlText(myUserName.Value) + "' order by a.ID";								
				else
					strSqlInfo="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and b.ID=" + intSubjectID + " and a.InputUser='" + SqlText(myUserName.Value) + "' order by a.ID";				
			}
			// Fill opens the closed connection and closes it again after reading, so there is no
			// explicit Open here.
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter dcmd=new SqlDataAdapter(strSqlInfo,objConn);
			DataSet objDataSet=new DataSet();
			dcmd.Fill(objDataSet,"SubjectInfo");			
			DataGridInfo.DataSource=objDataSet.Tables["SubjectInfo"].DefaultView;
			DataGridInfo.DataBind();
			dcmd.Dispose();
			objDataSet.Dispose();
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
			// Setting EditItemIndex and then rebinding makes the grid render that row with edit
			// controls.
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;		
			LoadItemInfo();				
		}
		
		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=-1;
			LoadItemInfo();
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row ID comes from cell 0 and the new name from the first control in cell 1,
			// which is the TextBox the edit row renders. Convert.ToInt32 throws if cell 0 is not
			// numeric.
			int intTipID=Convert.ToInt32(e.Item.Cells[0].Text.Trim());
			TextBox txtSubjectName=(TextBox)e.Item.Cells[1].Controls[0];
			string strSubjectName=txtSubjectName.Text;
			objFun.ExecuteSql("update SubjectItem set ItemName='" + SqlText(strSubjectName) + "' where ID=" + intTipID);
			// EditItemIndex is reset to -1 before rebinding so the saved row returns to display
			// mode.
			DataGridInfo.EditItemIndex=-1;
			LoadItemInfo();
		}
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Adding needs a chosen subject and at least one "Y" flag. A blank name does nothing
			// and shows no message.
			if (intSubjectID.Trim()==""||intSubjectID.Trim()=="0")
				Response.Write("<script>alert('请选择相关科目信息！')</script>");
			else
				if ((strAddPower=="Y")||(strManagPower=="Y"))
				{
					if (txtItemName.Text.Trim()!="")
					{
						// The new chapter gets UPID '0', which makes it top-level and is what
						// FrmBookTree.LoadTreeNode lists. InputUser is the decoded name that the
						// non-manager filter in LoadItemInfo compares against.
						objFun.ExecuteSql("Insert into SubjectItem(ItemName,SubjectID,UPID,InputUser,InputTime) values('" + SqlText(txtItemName.Text.Trim()) + "','" + intSubjectID + "','0','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");
						objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加书籍章节信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");							
						LoadItemInfo();
						// The box is cleared after the rebind so the next entry starts empty.
						txtItemName.Text="";
					}
				}
				else
					if (myUserStyle.Value=="Y")
						Response.Write("<script>alert('" + objFun.ConvertGBBig("添加书籍权限未开放") + "！')</script>");
					else
						Response.Write("<script>alert('添加书籍权限未开放！')</script>");
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// A single batch deletes the chapter and the ItemInfo rows whose ItemID points at it.
			int intTip=Convert.ToInt32(e.Item.Cells[0].Text);
			objFun.ExecuteSql("Delete from SubjectItem  where ID=" + intTip + ";delete from ItemInfo where ItemID=" + intTip);
			// Items.Count still reflects the page before deletion. If that page held one row and
			// is not the first, the index steps back; for example, page 2 becomes 1, so the rebind
			// does not land past the last page.
			if(DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0) DataGridInfo.CurrentPageIndex--;
			LoadItemInfo();
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除书籍章节信息！','" + SqlText(myUserName.Value) + "','" + DateTime.Now.ToString() + "')");			
		}

		
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the page index changes. LoadItemInfo reruns the query and the grid shows that
			// slice.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadItemInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Data rows have an index of 0 or more. Header, footer and pager rows have -1, and for
			// those the grid receives the oldValue and singleValue colours that each row's
			// onmouseout reads back.
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows both start white. They differ only in which grid attribute
				// restores their colour after hover.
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
			// Edit rows get a 216-pixel box limited to 50 characters.
			if (e.Item.ItemType==ListItemType.EditItem)
			{
				TextBox txtKind=(TextBox)e.Item.Cells[1].Controls[0];
				txtKind.Width=216;
				txtKind.CssClass="Text";
				txtKind.MaxLength=50;
			}
			//LinkButton
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				LinkButton objLBDel = (LinkButton)(e.Item.Cells[6].FindControl("LBDel"));
				if (myUserStyle.Value=="Y")
					objLBDel.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定要删除吗") + "？')==false) return false;}");
				else
					objLBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定要删除吗？')==false) return false;}");
				// Cell 3 is cut to 8 characters and cell 1 to 15, each followed by an ellipsis;
				// for example, a 20-character chapter name shows its first 15 characters.
				if (e.Item.Cells[3].Text.Length>8)
					e.Item.Cells[3].Text=e.Item.Cells[3].Text.Substring(0,8)+"…";			
				if (e.Item.Cells[1].Text.Length>15)
					e.Item.Cells[1].Text=e.Item.Cells[1].Text.Substring(0,15)+"…";			
				Label labItemID=(Label)e.Item.Cells[2].FindControl("labSetItem");				
				// The link takes SubjectID from cell 7 and ItemID from cell 0, which is the same
				// query shape the tree uses for chapter nodes.
				if (myUserStyle.Value=="Y")
					labItemID.Text="<a href='FrmItemInfo.aspx?SubjectID=" + e.Item.Cells[7].Text + "&ItemID=" + e.Item.Cells[0].Text + "'><font color='red'>" + objFun.ConvertGBBig(labItemID.Text) + "</font></a>";
				else
					labItemID.Text="<a href='FrmItemInfo.aspx?SubjectID=" + e.Item.Cells[7].Text + "&ItemID=" + e.Item.Cells[0].Text + "'><font color='red'>" + labItemID.Text + "</font></a>";
			}
		}
	}
}
