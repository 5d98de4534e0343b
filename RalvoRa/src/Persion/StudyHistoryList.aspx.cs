/*
 * Lists the logged-in user's finished practice records in a paged grid with an optional filter.
 * Page_Load checks the ExamUserCode cookie and reads two permission values on every request. On
 * the first request it also translates texts for the "Y" style and binds the grid. LoadInfo builds
 * a parameterized query over ExamUser and PaperInfo, binds it and writes the record and page
 * counters. Query and pager handlers change CurrentPageIndex and call LoadInfo again, and
 * ItemDataBound turns each row into links with a pass or fail mark based on the score ratio.
 */
namespace RalvoRa.Persion 
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;


	public class StudyHistoryList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageEditUserInfo;
		protected System.Web.UI.WebControls.Image ImageTaskHistory;
		protected System.Web.UI.WebControls.Image ImageExamHistory;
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

		//定义Cookies
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		//调用数据处理类
		private	PublicFun objFun=new PublicFun();
		/// <summary>
		/// Both flags are set in Page_Load on every request, postbacks included, because handlers
		/// run after Load and rebind the grid. ItemDataBound reads them to decide whether a row
		/// links to its paper.
		/// </summary>
		String strIsLookPaper="N";
		/// <summary>
		/// The user's LookPaper value from UserPower; "Y" lets this user open papers even when the
		/// system parameter is not "Y".
		/// </summary>
		String strPower="N";

		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// A missing or empty user code cookie sends the top frame to Index.htm and ends the
			// response.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The other four cookies are dereferenced without a null check, so they are
				// expected whenever the user code cookie is present.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				strPower=objFun.GetValues("select LookPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''") +"'","LookPaper");
				
				// A system-wide parameter; after trimming, blank text is treated as "N".
				strIsLookPaper=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookPaper'","ParmValue");
				strIsLookPaper=strIsLookPaper.Trim();
				if(strIsLookPaper=="")
				{
					strIsLookPaper="N";
				}
				if(!IsPostBack)
				{
					// When CheckInfo does not return "Yes", an alert is written and the grid is
					// never bound on this request.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
						return;
					}
					
					// For the "Y" style, header and button images switch to BigImg files and fixed
					// texts pass through ConvertGBBig. The counters get placeholder values of zero
					// and page 1, which LoadInfo overwrites right after.
					if(myUserStyle.Value=="Y")
					{
						this.ImageEditUserInfo.ImageUrl="../image/BigImg/Head/EditUserInfoA.gif" ;
						this.ImageTaskHistory.ImageUrl="../image/BigImg/Head/TaskHistoryInfoB.gif" ;
						this.ImageExamHistory.ImageUrl="../image/BigImg/Head/ExamHistoryInfoA.gif" ;
						this.ImageHelpInfo.ImageUrl="../image/BigImg/Head/TipInfoA.gif" ;	
						this.ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif" ;
						this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");													
							this.LBFirstPage.Text=objFun.ConvertGBBig(this.LBFirstPage.Text);
							this.LBPrevPage.Text=objFun.ConvertGBBig(this.LBPrevPage.Text);
							this.LBNextPage.Text=objFun.ConvertGBBig(this.LBNextPage.Text);
							this.LBLastPage.Text=objFun.ConvertGBBig(this.LBLastPage.Text);
						int i;
						for(i=0;i<this.DDLQuery.Items.Count ;i++)
						{ 
							this.DDLQuery.Items[i].Text=objFun.ConvertGBBig(this.DDLQuery.Items[i].Text);
						}
						// Header indexes 0 to 5 follow the grid's column order; cells 6 and 7,
						// read in ItemDataBound, get no header text here.
						this.DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("练习名称" );
						this.DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("练习科目" );
						this.DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("开始时间");
						this.DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("结束时间" );
						this.DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("练习得分" );
						this.DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("练习状态" );


					}
					LoadInfo();									
				}
			}
		}

		private void LoadInfo()
		{
			// The query keeps ExamUser rows of type 'B' for the current user whose Flag is neither
			// 'A' nor 'B', and it joins PaperInfo for PaperFen. GetCountFen is rounded to two
			// decimals, and flags C, D, E, G and Z are mapped to status text; any other flag
			// leaves FlagInfo NULL.
			string strSql1 = "";

			//训练测评
			strSql1="select b.PaperFen,a.PaperID,a.ExamName,a.Subject,a.StartTime,a.EndTime,ROUND(a.GetCountFen,2) as GetCountFen,FlagInfo="
				+ "case a.Flag "
				+ "when 'C' then " + "'考试完成' "				
				+ "when 'D' then " + "'客观题批改完成' "				
				+ "when 'E' then " + "'考试批改完成' "				
				+ "when 'G' then " + "'考试异常'  "
				+ "when 'Z' then " + "'作弊中止' "
				+ "end " 				
				+ " from ExamUser a,PaperInfo b where b.ID=a.PaperID and (a.Flag<>'A' and a.Flag<>'B') and a.ExamType='B' and a.UserCode=@UserCode";

			// The filter is added only for non-blank text; the column comes from the dropdown
			// value, bracketed by QuoteColumnName, and the value goes through @Query.
			if (this.txtQuery.Text.Trim() != "")
			{
				strSql1=strSql1+" and " + QuoteColumnName(this.DDLQuery.SelectedItem.Value) + " like @Query";
			}

			// Puts the highest PaperID first.
			strSql1=strSql1+"  order by PaperID desc";

			
			string strCon=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strCon);
			SqlDataAdapter myComm=new SqlDataAdapter(strSql1,myConn);
			myComm.SelectCommand.Parameters.Add("@UserCode", SqlDbType.NVarChar).Value = myUserCode.Value;
			// Same condition as the filter above, so @Query is added exactly when the SQL contains
			// its placeholder; the two checks must stay in step.
			if (this.txtQuery.Text.Trim() != "")
			{
				// Example: "math" becomes "%math%", a contains match; single quotes are removed
				// first.
				myComm.SelectCommand.Parameters.Add("@Query", SqlDbType.NVarChar).Value = "%" + this.txtQuery.Text.Trim().Replace("'", "") + "%";
			}
			DataSet objDataSet=new DataSet();
			// Fill opens the closed connection itself and closes it again when done.
			myComm.Fill(objDataSet,"ExamUser");

			// PageCount is set by DataBind, so the counters below must be built after this call.
			this.DataGridInfo.DataSource=objDataSet.Tables["ExamUser"].DefaultView;
			this.DataGridInfo.DataBind();

			if(myUserStyle.Value=="Y")
			{
				// The first number is the total row count over all pages; the second is the grid's
				// page count.
				this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>" + objDataSet.Tables["ExamUser"].Rows.Count.ToString() +"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>" + this.DataGridInfo.PageCount.ToString() +"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>" + System.Convert.ToString(DataGridInfo.CurrentPageIndex + 1) +"</B></font>"+objFun.ConvertGBBig("页");	
			}
			else
			{
				this.labNowPage.Text = "当前第"+"<font color='#0000C0'><B>" + System.Convert.ToString(DataGridInfo.CurrentPageIndex + 1) +"</B></font>"+"页";	
				this.labRescordCount.Text="总共" + "&nbsp;<font color='#0000C0'><b>" + objDataSet.Tables["ExamUser"].Rows.Count.ToString() +"</b></font>&nbsp;"+"条记录"+"&nbsp;<font color='#0000C0'><b>" + this.DataGridInfo.PageCount.ToString() +"</b></font>&nbsp;"+"页"+"&nbsp;&nbsp;";
			}
			myComm.Dispose();
			objDataSet.Dispose();
			myConn.Close();
			myConn.Dispose();
		}

		/// <summary>
		/// Brackets every dot-separated part and doubles any "]" inside it: "a.ExamName" becomes
		/// "[a].[ExamName]", and "x]y" becomes "[x]]y]".
		/// </summary>
		private static string QuoteColumnName(string strName)
		{
			string[] parts = strName.Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = "[" + parts[i].Trim().Replace("]", "]]") + "]";
			}
			return string.Join(".", parts);
		}

		/// <summary>
		/// Handles the grid's built-in pager; the new index must be set before rebinding.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows. That branch stores the oldValue
			// and singleValue attributes that each data row's onmouseout script reads back.
			if(e.Item.ItemIndex!=-1)
			{
				
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even rows restore singleValue and odd rows restore oldValue; both are #FFFFFF
				// here, so all rows return to white.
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
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");

			}
			if(e.Item.ItemType==ListItemType.Item|| e.Item.ItemType==ListItemType.AlternatingItem)
			{
				string strTemp1="";
				// A row links to LookSelfPaper.aspx with the PaperID from cell 6 when the system
				// parameter is "Y" or the user's own power is "Y"; otherwise the anchor has no
				// href.
				if(strIsLookPaper.Trim()=="Y")
				{
					strTemp1="href='LookSelfPaper.aspx?PaperID=" + e.Item.Cells[6].Text + "'";
				}
				else
				{
					if(strPower=="Y")
					{
						strTemp1="href='LookSelfPaper.aspx?PaperID=" + e.Item.Cells[6].Text + "'";
				        }
					else
					{
						strTemp1="";
					}
				}
				// A subject longer than 10 characters keeps its first 10 plus "…", with the full
				// text as the tooltip. For example, 12 characters show as 10 plus the mark. The
				// short branch decodes first so that existing entities are not encoded twice.
				if(e.Item.Cells[1].Text.Length>10)
				{
					e.Item.Cells[1].Text="<a title='" + Server.HtmlEncode(e.Item.Cells[1].Text)+ "'>" + Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,10)) + "…</a>";
				}
				else
				{
					e.Item.Cells[1].Text="<a title='" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text))+ "'>" +  Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[1].Text)) + "</a>";
				}
				// The same rule applies to the name at 20 characters, and the anchor opens in a
				// new window.
				if(e.Item.Cells[0].Text.Length>20)
				{
					e.Item.Cells[0].Text="<a " + strTemp1 + " title='" + Server.HtmlEncode(e.Item.Cells[0].Text) + "' Target='_blank'>" + Server.HtmlEncode(e.Item.Cells[0].Text.Substring(0,20)) + "…</a>";
				}
				else
				{
					e.Item.Cells[0].Text="<a " + strTemp1 + " title='" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text)) + "' Target='_blank'>" + Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[0].Text)) + "</a>";
				}
				double d1,d2;
				// Pass means the score in cell 4 is at least 60% of the total in cell 7: 60 of 100
				// gives 0.6 and passes, while 59.5 of 100 fails. With a zero total, a positive
				// score gives Infinity and passes, and a zero score gives NaN and fails.
				d1=System.Convert.ToDouble(e.Item.Cells[4].Text.Trim());
				d2=System.Convert.ToDouble(e.Item.Cells[7].Text.Trim());
				if(d1/d2>=0.6)
				{
					e.Item.Cells[4].Text=e.Item.Cells[4].Text + "<font color=green>(通过)</font>";
					
				}
				else
				{
					e.Item.Cells[4].Text=e.Item.Cells[4].Text + "<font color=red>(未通过)</font>";
				}

			}
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex = 0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the index from going below the first page.
			if (DataGridInfo.CurrentPageIndex > 0)
			{
				DataGridInfo.CurrentPageIndex--;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Uses the page count from the last binding, so the index never passes the final page.
			if (DataGridInfo.CurrentPageIndex < DataGridInfo.PageCount - 1)
			{
				DataGridInfo.CurrentPageIndex++;
				LoadInfo();
			}
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to the final page using the page count from the last binding.
			DataGridInfo.CurrentPageIndex = DataGridInfo.PageCount-1;
			LoadInfo();
		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resets to the first page, because the filtered result may have fewer pages than the
			// current index.
			this.DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent subscribes Page_Load, the grid events and the button clicks before
		/// base.OnInit runs.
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
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Used in Page_Load, where its image is swapped for the "Y" style.
		/// </summary>
		protected System.Web.UI.WebControls.Image ImageHelpInfo;
	}
}
