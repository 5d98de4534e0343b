/*
 * Lists exam question records in a paged DataGrid. The list is filtered by subject, knowledge
 * point, question type, bank flag, a free-text search and the signed-in user's rights. Page_Load
 * reads the login cookies, sends the browser to Index.htm when the user-code cookie is missing or
 * empty, and looks up the add and manage rights; on the first request it converts labels when the
 * style cookie is "Y" and then calls LoadInfo. LoadInfo builds the SQL from the current filters,
 * binds the grid and writes the record and page counts. The search, bank-type and paging handlers
 * set CurrentPageIndex (the previous and next links only while the move is in range) and call
 * LoadInfo again, while ItemDataBound shortens text cells and adds the view and edit links for
 * each row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
	
namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// FrmQueryRubricInfo 的摘要说明。
	/// </summary>
	public class FrmQueryRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.DropDownList DDLRubricType;
		/// <summary>
		/// Filled by Page_Load on every request, which ASP.NET runs before the postback event
		/// handlers, so LoadInfo and ItemDataBound can read myUserCode and myUserStyle.
		/// </summary>
		HttpCookie myUserCode=null,myUserName=null,myUserSex=null,myDeptID=null,myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// "0" in the ID fields means no filter in LoadInfo. The power fields hold whatever
		/// GetValues returns, and only "Y" grants a right.
		/// </summary>
		string strAddPower="N",strManagPower="N",strSubjectID="0",strLoreID="0",strTypeID="0";
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];	
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID= Request.Cookies["ExamDeptID"];
			myUserStyle= new HttpCookie("ExamUserStyleInfo");		
			myUserStyle= Request.Cookies["ExamUserStyleInfo"];				
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex= Request.Cookies["ExamUserSex"];
			// With no user code the script sends the top window to Index.htm, and Response.End
			// stops the page, so nothing below runs.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Values are URL-decoded in place, so later comparisons, such as the row's
				// EditUserCode against the user code, use the decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// Single quotes are doubled so the user code stays inside the SQL string literal.
				strAddPower=objFun.GetValues("select AddRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddRubric");
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");
				// Convert.ToInt32 turns a missing parameter into 0, which means no subject filter;
				// "12" stays "12", and non-numeric text throws a FormatException.
				strSubjectID=objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
				strLoreID=objFun.CheckString(Convert.ToInt32(Request["LoreID"]).ToString());
				// TypeID is not converted to a number; LoadInfo quotes it and doubles its single
				// quotes instead.
				strTypeID=objFun.CheckString(Request["TypeID"]==null?"0":Request["TypeID"]);
				int i;
				// Postbacks skip this block, so the grid is rebound only by the event handlers.
				if (!IsPostBack)
				{
					// If the licence check does not return "Yes", an alert is written and the grid
					// is never bound.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					if (myUserStyle.Value=="Y")
					{
						((System.Web.UI.WebControls.Image)ImgButQuery).ImageUrl="../image/BigImg/button/butQuery.gif";
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						for (i=0;i<((System.Web.UI.WebControls.ListControl)DDLQuery).Items.Count;i++)
							((System.Web.UI.WebControls.ListControl)DDLQuery).Items[i].Text=objFun.ConvertGBBig(((System.Web.UI.WebControls.ListControl)DDLQuery).Items[i].Text);
						// Header text is set by column index, so indexes 0 to 5 must match the
						// column order declared in the page markup.
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("所属科目");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("题型");					
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("试题内容");					
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("所属题库");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("修改");					
						DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("查看");
					}
					LoadInfo();
				}
			}
		}
		/// <summary>
		/// The CASE expressions turn the stored letter codes for difficulty (A to E) and bank flag
		/// (A to D) into display labels.
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			strSql="select a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
			strSql=strSql+"a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ,flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' when 'C' then '模拟题库' when 'D' then '竞赛题库' end ";
			// A SysParmInfo row with ParmMemo 'LoreInfo' links a subject ID (ParmValue) to a
			// knowledge-point name (ParmName), so only questions whose LoreName is registered for
			// their subject are returned.
			strSql=strSql+" from RubricInfo a,SubjectInfo b,SysParmInfo c where c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID  and c.ParmName=a.LoreName";
			// Users without the manage right see only subjects browsable by ",所有人员" or listing
			// them in BrowUserCode or EditUserCode. Wrapping each list in commas matches whole
			// items: ",5,12,40," is like "%,12,%", but user "1" finds no ",1," in it.
			if (strManagPower!="Y")
				strSql=strSql+" and (b.BrowUserCode like '%,所有人员%' or (','+b.BrowUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%' or (','+b.EditUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%')";
			// strSubjectID and strLoreID came from integers, so they are appended unquoted.
			if (strSubjectID.Trim()!="0")
				strSql=strSql+" and b.ID="+strSubjectID.Trim();
			if (strLoreID.Trim()!="0")
				strSql=strSql+" and c.ID="+strLoreID.Trim();
			if(strTypeID.Trim() != "0")
				strSql=strSql+" and a.RubricType='"+strTypeID.Trim().Replace("'","''")+"'";
			// The "0" item of DDLRubricType means all banks.
			if(DDLRubricType.SelectedItem.Value != "0")
				strSql=strSql+" and a.Flag='"+DDLRubricType.SelectedItem.Value+"'";
			if (txtQuery.Text.Trim()!="")
			{
				string strValues=txtQuery.Text.Trim();
				// For these three options the typed label is mapped to its stored letter; for
				// example, 难易程度 with "较难" searches for "B". Text that matches no label is searched
				// as typed.
				switch(((System.Web.UI.WebControls.ListControl)DDLQuery).SelectedItem.Text.Trim())
				{
					case "题目题型":
						switch (txtQuery.Text.Trim())
						{
							case "单选题":
								strValues="A";
								break;
							case "多选题":
								strValues="B";
								break;
							case "判断题":
								strValues="C";
								break;
							case "填空题":
								strValues="D";
								break;
							case "简答题":
								strValues="E";
								break;
							case "作文题":
								strValues="F";
								break;
							case "论述题":
								strValues="G";
								break;
							case "分析题":
								strValues="H";
								break;
							case "操作题":
								strValues="I";
								break;
							case "综合题":
								strValues="J";
								break;
						}
						break;
					case "难易程度":
						switch (txtQuery.Text.Trim())
						{
							case "难":
								strValues="A";
								break;
							case "较难":
								strValues="B";
								break;
							case "中等":
								strValues="C";
								break;
							case "较易":
								strValues="D";
								break;
							case "容易":
								strValues="E";
								break;
						}
						break;
					case "所属题库":
						switch(txtQuery.Text.Trim())
						{
							case "正规题库":
								strValues="A";
								break;
							case "练习题库":
								strValues="B";
								break;
							case "模拟题库":
								strValues="C";
								break;
							case "竞赛题库":
								strValues="D";
								break;
						}
						break;
				}
				// The selected item's Value names the column to search. Quotes are removed, and
				// the % signs give a contains match.
				strSql=strSql+" and "+DDLQuery.SelectedItem.Value+" like '%"+strValues.Trim().Replace("'","")+"%'";
			}
			// Newest records, with the highest ID, come first.
			strSql=strSql+"  order by a.ID desc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConn);
			DataSet myDataSet=new DataSet();
			// The whole result is loaded, and the DataGrid's own paging shows one page; for
			// example, 45 rows with a page size of 10 give a PageCount of 5.
			myCommand.Fill(myDataSet,"RubricInfo");
			DataGridInfo.DataSource=myDataSet.Tables["RubricInfo"].DefaultView ;
			DataGridInfo.DataBind();
			if (myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				// CurrentPageIndex is zero-based, so 1 is added for display.
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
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
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.DDLRubricType.SelectedIndexChanged += new System.EventHandler(this.DDLRubricType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Searching returns to page 0 so that a smaller result cannot leave the index past its
		/// last page.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)//查找按钮
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo(); 
		}

		/// <summary>
		/// Changing the bank type likewise restarts at page 0 before reloading.
		/// </summary>
		private void DDLRubricType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo(); 
		}
		/// <summary>
		/// Handles the grid's built-in pager, then rebinds with the new index.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// ItemIndex is -1 for the header and footer. There the grid gets the oldValue and
		/// singleValue attributes that each row's onmouseout reads back to restore its colour after
		/// the hover colour.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)//根据鼠标停留位置自动改变背景色
		{
			if (e.Item.ItemIndex!=-1)
			{
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex%2==0)
				{
					((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("bgcolor","#FFFFFF");
					((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("bgcolor","#FFFFFF");
					((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				((System.Web.UI.WebControls.WebControl)DataGridInfo).Attributes.Add("oldValue","#FFFFFF");
				((System.Web.UI.WebControls.WebControl)DataGridInfo).Attributes.Add("singleValue","#FFFFFF");
			}
			// Only data rows carry the cells and labels used below.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// The subject name is cut to 8 characters with an ellipsis, and the full name goes
				// in the title tooltip. Decoding before encoding keeps entities already in the
				// cell from being encoded twice.
				if (e.Item.Cells[0].Text.Trim().Length>8) 
					e.Item.Cells[0].Text = "<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text.Trim().Substring(0,8)))+"…</a>";
				else
					e.Item.Cells[0].Text = "<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text.Trim()))+"</a>";
				// The question text is stripped of HTML by RemoveHTML before its length is
				// measured, then cut to 18 characters in the same way.
				if (objFun.RemoveHTML(e.Item.Cells[2].Text.Trim()).Length>18) 
					e.Item.Cells[2].Text = "<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[2].Text.Trim()).Substring(0,18)))+"…</a>";
				else
					e.Item.Cells[2].Text = "<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[2].Text.Trim())))+"</a>";
				// Replaces the stored type code in cell 1 with the name returned by GetRubricType.
				e.Item.Cells[1].Text=objFun.GetRubricType(e.Item.Cells[1].Text,"0");
				Label labEdit = (Label)e.Item.Cells[4].FindControl("labEdit");
				Label labLook = (Label)e.Item.Cells[5].FindControl("labLook");
				// Cell 8 supplies the key passed to the client-side ShowRubricInfo and
				// EditRubricInfo scripts.
				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('"+e.Item.Cells[8].Text+"')>查看</a>";
				// The edit link appears when the user has the add right and the row's EditUserCode
				// (cell 7) equals their user code exactly, or when they have the manage right;
				// otherwise labEdit keeps the text it already has.
				if (strAddPower=="Y" && e.Item.Cells[7].Text==myUserCode.Value)
					labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[8].Text+"')>修改</a>";
				else if (strManagPower=="Y")
					labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[8].Text+"')>修改</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();	
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index from going below 0 on the first page.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();	
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The guard stops at PageCount-1 on the last page.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Math.Max keeps the index at 0 when an empty result gives a PageCount of 0.
			DataGridInfo.CurrentPageIndex=Math.Max(DataGridInfo.PageCount-1,0);
			LoadInfo();
		}
	}
}
