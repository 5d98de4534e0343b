/*
 * Lists question records for editing in a paged DataGrid, filtered by subject, lore, question
 * type, bank flag and a free-text search. Page_Load reads the login cookies, sends users without a
 * user code to Index.htm, reads the filter ids from the request and looks up the user's two rubric
 * permissions. On the first request it may convert the labels with ConvertGBBig and then calls
 * LoadInfo. The search button, the bank dropdown and the paging links each set CurrentPageIndex
 * and call LoadInfo again, which rebuilds the SQL, binds the grid and updates the count labels.
 * ItemDataBound then shortens the text cells and builds the view and edit links.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalvoRa.RubricInfo
{
	public class FrmEditRubricInfo : System.Web.UI.Page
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
		/// Filled in Page_Load from the request cookies; each Value is replaced with its
		/// URL-decoded form before any use.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		PublicFun objFun = new PublicFun();
		/// <summary>
		/// Both power flags stay "N" until Page_Load reads UserPower; only the exact value "Y"
		/// grants a power in LoadInfo and ItemDataBound.
		/// </summary>
		string strAddPower = "N";
		string strManagPower = "N";
		/// <summary>
		/// LoadInfo sets this to "Y" when either power is "Y", otherwise "N".
		/// </summary>
		protected string IsEdit = "N";

		/// <summary>
		/// "0" means no filter for each of these ids, which come from the request in Page_Load.
		/// </summary>
		private string strSubjectID = "0";
		private string strLoreID = "0";
		private string strTypeID = "0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new cookie is at once replaced by the request cookie, so the field ends up null
			// when the browser did not send it.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];		
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];	
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];	
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];					
			if(myUserCode == null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the page here, so nothing below runs without a user code.
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);		
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);		
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// A missing SubjectID converts to 0 and so means no filter; a non-numeric value
				// throws before the query is built. The result is integer text, which is why
				// LoadInfo appends it straight into the SQL.
				strSubjectID = objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
				strLoreID=objFun.CheckString(Request["LoreID"] ?? "0");			
				strTypeID=objFun.CheckString(Request["TypeID"] ?? "0");

				//根据当前用户编号读权限
				strAddPower = objFun.GetValues("SELECT AddRubric FROM UserPower WHERE UserCode='" +  myUserCode.Value.Replace("'","''")  +  "'","AddRubric");	
				// GetValues returns the named column from the query; any result other than "Y"
				// leaves the user without that power.
				strManagPower = objFun.GetValues("SELECT ManagRubric FROM UserPower WHERE UserCode='" +  myUserCode.Value.Replace("'","''")  +  "'","ManagRubric");
				
				// Labels and the first grid load happen only on the first request; postbacks rely
				// on the event handlers to call LoadInfo.
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", an alert is written and the grid is
					// never loaded.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					// With style "Y", all fixed texts, the search choices and the headers of grid
					// columns 0 to 5 are passed through ConvertGBBig.
					if(myUserStyle.Value=="Y")
					{
                        this.ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
						labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
                        labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>"+"1"+"</b></font>"+objFun.ConvertGBBig("页");
						LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
						LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
						LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
						LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						for(int i=0;i<DDLQuery.Items.Count;i++)
							DDLQuery.Items[i].Text=objFun.ConvertGBBig(DDLQuery.Items[i].Text);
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
		/// The three branches select the same columns and differ only in their row filter. Managers
		/// see every row. Users with add power see only subjects whose comma-separated EditUserCode
		/// lists their code. Anyone else gets a.ID=0, which leaves the grid empty and ends in an
		/// alert.
		/// </summary>
		private void LoadInfo()
		{
			string strSelect="";
			string strQuery="";
			if(strManagPower=="Y")
			{
				IsEdit="Y";
				// The CASE expressions turn the stored letters into display words: difficulty A to
				// E, bank flag A to D. Any other letter gives NULL.
				strSelect="SELECT a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				strSelect=strSelect+" a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' "; 
				strSelect=strSelect+" when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ";
				strSelect=strSelect+",flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' ";
				strSelect=strSelect+" when 'C' then '模拟题库' when 'D' then '竞赛题库' end "; 
				strSelect=strSelect+" FROM RubricInfo a,SubjectInfo b,SysParmInfo c ";
				strSelect=strSelect+" WHERE c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID  and c.ParmName=a.LoreName";
			}
			else if(strAddPower=="Y")
			{
				IsEdit="Y";
				strSelect="SELECT a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				strSelect=strSelect+"a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' "; 
				strSelect=strSelect+"when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ";
				strSelect=strSelect+",flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' ";
				strSelect=strSelect+"when 'C' then '模拟题库' when 'D' then '竞赛题库' end "; 
				strSelect=strSelect+" FROM RubricInfo a,SubjectInfo b,SysParmInfo c ";
				strSelect=strSelect+" WHERE c.ParmValue=b.ID and c.ParmMemo='LoreInfo' ";
				// Wrapping both sides in commas matches whole codes only: with EditUserCode
				// "u1,u2", ",u1,u2," matches '%,u2,%' but a user "u" finds no match in '%,u,%'.
				strSelect=strSelect+" and a.SubjectID=b.ID  and c.ParmName=a.LoreName and (','+b.EditUserCode+',') like '%," + myUserCode.Value.Replace("'","''") + ",%'";	
			}
			else
			{
				IsEdit="N";
				strSelect="SELECT a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				strSelect=strSelect+"a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' "; 
				strSelect=strSelect+"when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ";
				strSelect=strSelect+",flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' ";
				strSelect=strSelect+"when 'C' then '模拟题库' when 'D' then '竞赛题库' end "; 
				strSelect=strSelect+" FROM RubricInfo a,SubjectInfo b,SysParmInfo c ";
				strSelect=strSelect+" WHERE c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID and c.ParmName=a.LoreName and a.ID=0";
			}
			if(strSubjectID.Trim() != "0")
				strSelect += " and b.ID=" + strSubjectID.Trim();	//科目条件查询
			if(strLoreID.Trim() != "0")
				strSelect += " and c.ID=@LoreID";	//章节条件查询
			if(strTypeID.Trim() != "0")
				strSelect += " and a.RubricType=@TypeID";	//题型条件查询
			// The DDLRubricType value "0" means all banks.
			if(DDLRubricType.SelectedItem.Value!="0")
				strSelect += " and a.Flag=@Flag";	//题库条件查询

			if(txtQuery.Text.Trim()!="")
			{
				strQuery=txtQuery.Text.Trim();
				// For three search columns, the typed display word is turned into the stored
				// letter code. For example, choosing the difficulty column and typing "较难"
				// searches for "B". Text that matches no case is searched as typed.
				switch(DDLQuery.SelectedItem.Text.Trim())
				{
					case "题目题型":
						switch(txtQuery.Text.Trim())
						{
							case "单选题":
								strQuery="A";
								break;
							case "多选题":
								strQuery="B";
								break;
							case "判断题":
								strQuery="C";
								break;
							case "填空题":
								strQuery="D";
								break;
							case "简答题":
								strQuery="E";
								break;
							case "作文题":
								strQuery="F";
								break;
							case "论述题":
								strQuery="G";
								break;
							case "分析题":
								strQuery="H";
								break;
							case "操作题":
								strQuery="I";
								break;
							case "综合题":
								strQuery="J";
								break;
						}
						break;		
					case "难易程度":
						switch(txtQuery.Text.Trim())
						{
							case "难":
								strQuery="A";
								break;
							case "较难":
								strQuery="B";
								break;
							case "中等":
								strQuery="C";
								break;
							case "较易":
								strQuery="D";
								break;
							case "容易":
								strQuery="E";
								break;
						} 
						break;	
					case "所属题库":
						switch(txtQuery.Text.Trim())
						{
							case "正规题库":
								strQuery="A";
								break;
							case "练习题库":
								strQuery="B";
								break;
							case "模拟题库":
								strQuery="C";
								break;
							case "竞赛题库":
								strQuery="D";
								break;
						}
						break;
				}
				// The item Value of DDLQuery supplies the column expression, while the item Text
				// above picks which word mapping applies.
				strSelect=strSelect + " and " + DDLQuery.SelectedItem.Value + " like @Query";
			}
			
			// Newest records first, assuming a higher ID means a newer record.
			strSelect+="  order by a.ID desc";
			string strString;
			strString=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(strString);
			SqlDataAdapter myCommand = new SqlDataAdapter(strSelect, myConnection);
			// Each parameter is added under the same condition as its clause above, so every
			// placeholder in the SQL has a value; the two sets of conditions must change together.
			if(strLoreID.Trim() != "0")
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@LoreID", strLoreID.Trim()));
			if(strTypeID.Trim() != "0")
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@TypeID", strTypeID.Trim()));
			if(DDLRubricType.SelectedItem.Value!="0")
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Flag", DDLRubricType.SelectedItem.Value));
			if(txtQuery.Text.Trim()!="")
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Query", "%" + strQuery.Trim().Replace("'","") + "%"));
			DataSet myDataSet = new DataSet();
			// Fill opens and closes the connection itself.
			myCommand.Fill(myDataSet,"RubricInfo");
			// The DataGrid shows only the page at CurrentPageIndex; PageCount is computed from all
			// fetched rows during DataBind, so the labels below must come after it.
			DataGridInfo.DataSource = myDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();
			if(myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{                
				labNowPage.Text="当前第<font color='#0000C0'><B>" +System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";		
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["RubricInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			myCommand.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
			// The alert is written after binding, so the empty grid still renders.
			if(IsEdit=="N")
				Response.Write("<script>alert('题库编辑权限未开放！')</script>");
		}

		#region Web窗体设计程序生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{  
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.DDLRubricType.SelectedIndexChanged += new System.EventHandler(this.DDLRubricType_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The search resets to the first page because the new filter can change the row count and
		/// leave the old index past the end.
		/// </summary>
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

		/// <summary>
		/// The grid's own pager supplies the target index in NewPageIndex.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// ItemIndex is -1 for the header, footer and pager. The header pass stores the two colours
		/// on the grid that the rows' onmouseout scripts read back.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
		{
			if(e.Item.ItemIndex != -1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if((e.Item.ItemIndex % 2)==0)						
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
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// The subject name is cut to 8 characters with an ellipsis, and the full text goes
				// in the title tooltip. Decoding before encoding keeps text that already holds
				// entities from being encoded twice.
				if(e.Item.Cells[0].Text.Trim().Length>8)
					e.Item.Cells[0].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text.Trim().Substring(0,8)))+"…</a>";
				else
					e.Item.Cells[0].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text.Trim()))+"</a>";
				// The question content has its HTML removed before the 18-character length check
				// and the cut, so markup does not count toward the limit.
				if((objFun.RemoveHTML(e.Item.Cells[2].Text.Trim())).Length>18)
					e.Item.Cells[2].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[2].Text.Trim()).Substring(0,18)))+"…</a>";
				else
					e.Item.Cells[2].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[2].Text.Trim())))+"</a>";				

				Label labEdit;
				Label labLook;
				// Cells 4 and 5 hold template labels. The cell 8 value is passed to the
				// client-side ShowRubricInfo and EditRubricInfo functions.
				labEdit = (Label) e.Item.Cells[4].FindControl("labEdit");
				labLook = (Label) e.Item.Cells[5].FindControl("labLook");
				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('" + e.Item.Cells[8].Text + "')>查看</a>";	
				// For add-power users the edit link needs cell 7 to equal their code exactly,
				// while the SQL matched that code inside a comma list. Managers get the link on
				// every row. When neither holds, labEdit keeps its markup text.
				if(strAddPower=="Y" && e.Item.Cells[7].Text==myUserCode.Value)
					labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('" +  e.Item.Cells[8].Text  +  "','Y')>修改</a>";					
				else if(strManagPower=="Y")
					labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('" +  e.Item.Cells[8].Text  +  "','Y')>修改</a>";					
				//试题类型
				e.Item.Cells[1].Text=objFun.GetRubricType(e.Item.Cells[1].Text.Trim(),"0");
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}
		
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard stops the index from going below zero on the first page.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}
		
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The guard stops the index from going past the last page.
			if(DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}
		
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// PageCount comes from the previous binding, so the last page is the one computed
			// under the current filter.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();
		}
	}
}
