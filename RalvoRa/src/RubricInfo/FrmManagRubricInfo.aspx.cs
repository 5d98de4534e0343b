/*
 * Lists, filters and bulk-edits exam questions stored in RubricInfo. Every request reads the login
 * cookies and the AddRubric, CheckRubric and ManagRubric flags. It reads the subject, lore and
 * type filters from the query string, and sends users without a user-code cookie to Index.htm.
 * LoadInfo builds the filtered query, binds DataGridInfo and writes the record and page counts.
 * Every paging, filter and action handler updates the page index or the checked rows, then calls
 * LoadInfo again to rebind. The action handlers rely on the fixed grid cell positions that
 * ItemDataBound also formats: cell 11 is used as the row ID and cells 12 to 15 as file names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.RubricInfo 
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
        protected System.Web.UI.WebControls.LinkButton LBCheck;
        protected System.Web.UI.WebControls.LinkButton LBDel;
        protected System.Web.UI.WebControls.Label labRescordCount;
        protected System.Web.UI.WebControls.Label labNowPage;
        protected System.Web.UI.WebControls.LinkButton LBFirstPage;
        protected System.Web.UI.WebControls.LinkButton LBPrevPage;
        protected System.Web.UI.WebControls.LinkButton LBNextPage;
        protected System.Web.UI.WebControls.LinkButton LBLastPage;
        protected System.Web.UI.WebControls.DropDownList DDLRubricType;
        protected System.Web.UI.WebControls.LinkButton LBNotUse;
        protected System.Web.UI.WebControls.LinkButton LBUse;
	
		/// <summary>
		/// The cookie fields are filled in Page_Load on every request.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Permission flags default to "N" and the filter IDs to "0". "0" means no filter in
		/// LoadInfo.
		/// </summary>
		string strManagPower="N";
		string strCheckPower="N";
		string strAddPower="N";
		string strSubjectID="0";
		string strLoreID="0";
		string strTypeID="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		
			myUserCode = new HttpCookie("ExamUserCode");
			// The cookie created above is replaced by the request's cookie, which is null when
			// absent. Only ExamUserCode is null-checked, so the other four are dereferenced
			// assuming they come with it.
			myUserCode =Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName =Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID =Request.Cookies["ExamDeptID"];

			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle =Request.Cookies["ExamUserStyleInfo"];

			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex =Request.Cookies["ExamUserSex"];

			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the request here, so nothing below runs for a logged-out
				// user.
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// A missing SubjectID converts to 0, which means no subject filter. A non-numeric
				// value makes Convert.ToInt32 throw.
				strSubjectID=objFun.CheckString(Convert.ToInt32(Request["SubjectID"]).ToString());
				// LoreID and TypeID fall back to "0" when absent. They stay strings and are later
				// passed as parameters.
				strLoreID=objFun.CheckString((Request["LoreID"] ?? "0").ToString()); 	
				strTypeID=objFun.CheckString((Request["TypeID"] ?? "0").ToString());
				// The three flags are read on postbacks too, so LoadInfo in the event handlers
				// sees the current permissions.
				strAddPower=objFun.GetValues("select AddRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddRubric");
				/////////////////////查询当前用户的信息//////////////////////////////////
				strCheckPower=objFun.GetValues("select CheckRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","CheckRubric");	
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");
				// Button setup and the first load happen only on the initial request. Later
				// requests rebind through the event handlers.
				if(!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
						Response.Write ("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// Only users with CheckRubric "Y" see the approve button.
						if(strCheckPower=="Y")
                            LBCheck.Visible =true;
						else
							LBCheck.Visible =false;
						//////////////////根据用户等级判断是否显示按钮/////////////////////////////
					
						if(myUserStyle.Value=="Y")
						{
							// With style "Y", every fixed text, including the confirm prompts, is
							// passed through ConvertGBBig. The header indexes 0 to 7 must match
							// the grid's column order.
							LBCheck.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定审核通过所有选中信息吗")+"？')==false) return false;}");
							LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("删除试题后可能会影响已考试卷信息，确定删除所有选中信息吗")+"？')==false) return false;}");
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							// Placeholder counts of 0 records, 0 pages and page 1, which LoadInfo
							// overwrites right after.
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+"0"+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>"+"1"+"</b></font>"+objFun.ConvertGBBig("页");
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);

							for(int i=0;i<this.DDLQuery.Items.Count;i++)
								this.DDLQuery.Items[i].Text=objFun.ConvertGBBig(this.DDLQuery.Items[i].Text);

							this.DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
							this.DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("所属科目");
							this.DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("题型");
							this.DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("试题内容");
							this.DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("所属题库");
							this.DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("是否审核");
							this.DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("修改");
							this.DataGridInfo.Columns[7].HeaderText=objFun.ConvertGBBig("查看");
							LBCheck.Text=objFun.ConvertGBBig(LBCheck.Text);LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
						}
						else
						{
							LBCheck.Attributes.Add("onclick","javascript:{if(confirm('确定审核通过所有选中信息吗？')==false) return false;}");
							LBDel.Attributes.Add("onclick","javascript:{if(confirm('删除试题后可能会影响已考试卷信息，确定删除所有选中信息吗？')==false) return false;}");
						}
						// Runs only when CheckInfo returns "Yes". Otherwise the alert is written
						// and the grid stays unbound.
						LoadInfo();
					}
				}
			}
		}
		/// <summary>
		/// Builds the select from the permission and filter fields, binds it to the grid at the
		/// current page index and updates the count labels. Managers see all rows, while others see
		/// only rows whose CreatNumberNO equals their user code.
		/// </summary>
		private void LoadInfo()
		{
			string strQuery="";
			if(strManagPower=="Y")
			{
				strQuery="select a.IsDel,a.OptionAnswer,a.OKAnswer,a.RubricFileName,a.VodFileName,a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				// The CASE expressions turn stored letter codes into display text; an unlisted
				// code yields NULL. ISCheck 'No' shows as reviewed, which is the value
				// LBCheck_Click writes.
				strQuery+="a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ,flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' when 'C' then '模拟题库' when 'D' then '竞赛题库' end,ISCheck=case a.ISCheck when 'No' then '已审核' when 'Yes' then '未审核' end";	
            	// A question appears only if its LoreName matches a SysParmInfo 'LoreInfo' row
            	// whose ParmValue equals the question's subject ID.
            	strQuery+=" from RubricInfo a,SubjectInfo b,SysParmInfo c where c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID  and c.ParmName=a.LoreName";
			}
			else
			{
				strQuery="select a.IsDel,a.OptionAnswer,a.OKAnswer,a.RubricFileName,a.VodFileName,a.CreatNumberNO,a.ID,b.SubjectName,b.EditUserCode,a.RubricType,a.RubricTitle,";
				strQuery+="a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end ,flag=case a.Flag when 'A' then '正规题库' when 'B' then '练习题库' when 'C' then '模拟题库' when 'D' then '竞赛题库' end,ISCheck=case a.ISCheck when 'No' then '已审核' when 'Yes' then '未审核' end";	
				strQuery+=" from RubricInfo a,SubjectInfo b,SysParmInfo c where c.ParmValue=b.ID and c.ParmMemo='LoreInfo' and a.SubjectID=b.ID   and c.ParmName=a.LoreName and a.CreatNumberNO=@UserCode";
				if(strAddPower!="Y")
				{
					Response.Write("<script>alert('题库管理权限未开放！')</script>");
					// Along with the alert, the condition a.ID=0 is added, limiting the list to a
					// row with ID 0.
					strQuery+=" and a.ID=0";
				}
			}

			// strSubjectID came from Convert.ToInt32, so only digits (possibly a leading minus)
			// are appended here.
			if(strSubjectID.Trim()!="0")
				strQuery+=" and b.ID="+strSubjectID.Trim();
			// The lore filter compares with the SysParmInfo row ID (c.ID), not with a column of
			// RubricInfo.
			if (strLoreID.Trim()!="0")
				strQuery+=" and c.ID=@LoreID";
			if(strTypeID.Trim()!="0")
				strQuery+=" and a.RubricType=@TypeID";
            // A DDLRubricType value of "0" lists all banks.
            if (this.DDLRubricType.SelectedItem.Value!="0")
				strQuery+=" and a.Flag=@Flag";

			string txtQ="";
			if(this.txtQuery.Text.Trim()!="")
			{
				txtQ=this.txtQuery.Text.Trim();

				// For three search fields, typed display words become stored letter codes. For
				// example, "难易程度" with the text "较难" searches for "B". Text not in a table is
				// searched as typed.
				switch(	this.DDLQuery.SelectedItem.Text.Trim())
				{
					case "题目题型":
						switch(txtQuery.Text.Trim())
						{
							case "单选题":txtQ="A";break;
							case "多选题":txtQ="B";break;
							case "判断题":txtQ="C";break;
							case "填空题":txtQ="D";break;
							case "简答题":txtQ="E";break;
							case "作文题":txtQ="F";break;
							case "论述题":txtQ="G";break;
							case "分析题":txtQ="H";break;
							case "操作题":txtQ="I";break;
							case "综合题":txtQ="J";break;
							default: break;
						}
						break;
					case "难易程度":
						switch(txtQuery.Text.Trim())
						{
							case "难":txtQ="A";break;
							case "较难":txtQ="B";break;
							case "中等":txtQ="C";break;
							case "较易":txtQ="D";break;
							case "容易":txtQ="E";break;
							default: break;
						}
						break;
					case "所属题库":
						switch(txtQuery.Text.Trim())
						{
							case "正规题库":txtQ="A";break;
							case "练习题库":txtQ="B";break;
							case "模拟题库":txtQ="C";break;
							case "竞赛题库":txtQ="D";break;
							default: break;
						}
						break;
				}
                
                // The column name comes from the selected DDLQuery item value. The search text is
                // matched with LIKE, inside % on both sides.
                strQuery+=" and "+this.DDLQuery.SelectedItem.Value+" like @Query";
			}
			strQuery+="  order by a.ID desc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter sqlda=new SqlDataAdapter(strQuery,conn);
			// All five parameters are always added, whether or not the query text uses them.
			sqlda.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			sqlda.SelectCommand.Parameters.AddWithValue("@LoreID",strLoreID.Trim());
			sqlda.SelectCommand.Parameters.AddWithValue("@TypeID",strTypeID.Trim());
			sqlda.SelectCommand.Parameters.AddWithValue("@Flag",this.DDLRubricType.SelectedItem.Value);
			// Single quotes are removed from the search text before it is wrapped, so "a'b"
			// searches for "%ab%".
			sqlda.SelectCommand.Parameters.AddWithValue("@Query","%"+txtQ.Trim().Replace("'","")+"%");
			DataSet ds=new DataSet();
			sqlda.Fill(ds,"RubricInfo");
			DataGridInfo.DataSource=ds.Tables["RubricInfo"].DefaultView;
			// PageCount and CurrentPageIndex are read after DataBind, so the labels reflect the
			// rows just bound.
			DataGridInfo.DataBind();
			if(myUserStyle.Value=="Y")
			{
                labRescordCount.Text = objFun.ConvertGBBig("总共") +
                    "&nbsp;<font color='#0000C0'><b>" + ds.Tables["RubricInfo"].Rows.Count + "</b></font>&nbsp;" +
                    objFun.ConvertGBBig("条记录") + "&nbsp;<font color='#0000C0'><b>" + this.DataGridInfo.PageCount + "</b></font>&nbsp;" +
                    objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页";
                labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>" + ds.Tables["RubricInfo"].Rows.Count + "</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>" + this.DataGridInfo.PageCount + "</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			// The DataSet is disposed after binding. The grid keeps its rendered items, and each
			// later request rebinds through LoadInfo.
			sqlda.Dispose();		ds.Dispose();		conn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.DDLRubricType.SelectedIndexChanged += new System.EventHandler(this.DDLRubricType_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBCheck.Click += new System.EventHandler(this.LBCheck_Click);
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

		/// <summary>
		/// Filter changes go back to page 0, because a smaller result may have fewer pages than the
		/// current index.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void DDLRubricType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}


		/// <summary>
		/// NewPageIndex comes from the grid's own pager links.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();
		}

		/// <summary>
		/// Rows with ItemIndex -1, such as the header, store the colours that the data rows'
		/// onmouseout scripts read back. Data rows get a hover colour and a white background in
		/// both branches.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if((e.Item.ItemIndex%2)==0)
				{				  
					e.Item.Attributes.Add("bgcolor","#FFFFFF");

                    e.Item.Attributes.Add("onmouseout", "this.bgColor=document.getElementById('DataGridInfo')." +
                        "getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			// Only data rows are reformatted; header, footer and pager rows keep their text.
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				// The subject (cell 1) is cut to 8 characters plus "…", with the full text in the
				// title. Decoding before encoding keeps already-encoded bound text from being
				// encoded twice.
				if(e.Item.Cells[1].Text.Trim().Length>8)
					e.Item.Cells[1].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text.Trim().Substring(0,8)))+"…</a>";
				else
					e.Item.Cells[1].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text.Trim()))+"</a>";
                // Question text (cell 3) is stripped of markup by RemoveHTML before the
                // 13-character cut. The title, however, keeps the encoded original.
                if (objFun.RemoveHTML(e.Item.Cells[3].Text.Trim()).Length > 13)
                    e.Item.Cells[3].Text = "<a  title='" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[3].Text)) + "'>" + Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[3].Text.Trim()).Substring(0, 13))) + "…</a>";
				else
					e.Item.Cells[3].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[3].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(objFun.RemoveHTML(e.Item.Cells[3].Text.Trim())))+"</a>";
				// Unreviewed questions show in red.
				if(e.Item.Cells[5].Text=="未审核")
					e.Item.Cells[5].Text="<font color='red'>未审核</font>";
				// "N" shows as "否". Any other value, including blank, shows as a red "是".
				if(e.Item.Cells[6].Text=="N")
					e.Item.Cells[6].Text="否";
				else
					e.Item.Cells[6].Text="<font color=red>是</font>";
				// The stored type code is replaced by GetRubricType's text. LBDel_Click later
				// compares this cell with the type name "操作题".
				e.Item.Cells[2].Text=objFun.GetRubricType(e.Item.Cells[2].Text.Trim(),"0");
				Label labEdit=(Label)e.Item.Cells[7].FindControl("labEdit");
				Label labLook=(Label)e.Item.Cells[8].FindControl("labLook");
				// Both links pass the row ID from cell 11 to client-side functions. The edit link
				// also passes 'Y'.
				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('"+e.Item.Cells[11].Text+"')>查看</a>";
				 labEdit.Text="<a href='#' onclick=javascript:EditRubricInfo('"+e.Item.Cells[11].Text+"','Y')>修改</a>";
			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			this.DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Moves back only above page 0, and forward only below the last page, so the index stays
		/// in range.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex>0)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			if(this.DataGridInfo.CurrentPageIndex<this.DataGridInfo.PageCount-1)
			{
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to PageCount - 1, using the page count from the last bind.
			this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount-1;
			LoadInfo();
		}

		/// <summary>
		/// For each checked row, deletes the question by the ID in cell 11 and removes the files
		/// named in cells 12 and 13 under PublicFile. It also removes cells 14 and 15 for operation
		/// questions, and writes one log row per deleted question.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			int intRecordCount=0;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			SqlCommand objCmd=null;
			for( int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox chkboxSelectInfo=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(chkboxSelectInfo.Checked)
				{
					intRecordCount++;
					// One shared open connection serves all row commands. The log insert goes
					// through ExecuteSql instead.
					objCmd=new SqlCommand("delete  from RubricInfo where ID="+DataGridInfo.Items[i].Cells[11].Text.Trim(),conn);
					objCmd.ExecuteNonQuery();
					if(DataGridInfo.Items[i].Cells[2].Text=="操作题")
					{
						File.Delete(Server.MapPath("../")+"\\PublicFile\\"+DataGridInfo.Items[i].Cells[14].Text.Trim());
						File.Delete(Server.MapPath("../")+"\\PublicFile\\"+DataGridInfo.Items[i].Cells[15].Text.Trim());
					}
					File.Delete(Server.MapPath("../")+"\\PublicFile\\"+DataGridInfo.Items[i].Cells[12].Text.Trim());
					File.Delete(Server.MapPath("../")+"\\PublicFile\\"+DataGridInfo.Items[i].Cells[13].Text.Trim());
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除题目信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
				}
			}
			conn.Close();
			conn.Dispose();
			// If every row on the page was deleted, that page may no longer exist, so paging
			// restarts at 0.
			if(DataGridInfo.Items.Count==intRecordCount)
				this.DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		/// <summary>
		/// Sets ISCheck to 'No' on each checked row, which LoadInfo displays as reviewed. One log
		/// row is written per question.
		/// </summary>
		private void LBCheck_Click(object sender, System.EventArgs e)
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			SqlCommand objCmd=null;
			string strSQL="";
			for( int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox chkboxSelectInfo=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(chkboxSelectInfo.Checked)
				{
					strSQL="Update RubricInfo set ISCheck='No' where ID="+DataGridInfo.Items[i].Cells[11].Text.Trim();
					objCmd=new SqlCommand(strSQL,conn);
					objCmd.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('审核题目信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
				}
			}
			conn.Close();
			conn.Dispose();
			LoadInfo();
		}

		/// <summary>
		/// Sets IsDel to 'Y' on each checked row and logs each one. LBUse_Click reverses this with
		/// 'N'.
		/// </summary>
		private void LBNotUse_Click(object sender, System.EventArgs e)
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			SqlCommand objCmd=null;
			string strSQL="";
			for( int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox chkboxSelectInfo=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(chkboxSelectInfo.Checked)
				{
					strSQL="Update RubricInfo set IsDel='Y' where ID="+DataGridInfo.Items[i].Cells[11].Text.Trim();
					objCmd=new SqlCommand(strSQL,conn);
					objCmd.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('禁用题目信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

				}
			}
			conn.Close();
			conn.Dispose();
			LoadInfo();
		}

		/// <summary>
		/// Sets IsDel back to 'N' on each checked row and logs each change before the grid is
		/// rebound.
		/// </summary>
		private void LBUse_Click(object sender, System.EventArgs e)
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			SqlCommand objCmd=null;
			string strSQL="";
			for( int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox chkboxSelectInfo=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(chkboxSelectInfo.Checked)
				{
					strSQL="Update RubricInfo set IsDel='N' where ID="+DataGridInfo.Items[i].Cells[11].Text.Trim();
					objCmd=new SqlCommand(strSQL,conn);
					objCmd.ExecuteNonQuery();
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('启用题目信息！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");
				}
			}
			conn.Close();
			conn.Dispose();
			LoadInfo();
		}
	}
}
