/*
 * Lists archived exam grades for the signed-in user. Users can filter them by folder, by a search
 * field and by folder access rights, and can delete, move or export rows where they have edit
 * rights. Page_Load reads the identity cookies and sends anyone without a user code back to
 * Index.htm. On the first request it fills both folder lists and calls LoadInfo. Most postback
 * handlers set the grid's page index, change data where needed, then call LoadInfo, which rebuilds
 * the query and rebinds the grid and both count labels. ItemDataBound decorates each row and
 * disables its checkbox unless the user code is in that row's cell-9 code list, and the delete and
 * move handlers read those checkboxes. The export button repeats LoadInfo's filter but writes a
 * CSV file instead of binding.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Data.SqlClient;

using System.Configuration;
using System.IO;
using System.Text;

namespace RalvoRa.GradeInfo
{
	public class GradeArchiveList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageGradeQuery;
		protected System.Web.UI.WebControls.Image ImageExamAnlies;
		protected System.Web.UI.WebControls.Image ImageGradeSort;
		protected System.Web.UI.WebControls.Image ImageGradeArchive;
		protected System.Web.UI.WebControls.DropDownList DDLArchiveFolder;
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
		protected System.Web.UI.WebControls.LinkButton LBDelAll;
		protected System.Web.UI.WebControls.LinkButton LBMove;
		protected System.Web.UI.WebControls.DropDownList DDLMoveFolder;
		protected System.Web.UI.WebControls.CheckBox CBShowType;
		protected System.Web.UI.WebControls.ImageButton ImgExp;
		protected System.Web.UI.WebControls.Image ImgStudyFen;
	
		/// <summary>
		/// The six cookies are filled in Page_Load and read by the handlers. Code, name,
		/// department, sex and style are URL-decoded there, while the level is compared as it
		/// arrives.
		/// </summary>
		HttpCookie myUserCode=null;     //用户编码;
		HttpCookie myUserName=null;     //用户姓名;
		HttpCookie myUserSex=null;      //用户性别;
		HttpCookie myDeptID=null;        //用户单位;
		HttpCookie myUserStyle=null;   //显示样式;
		HttpCookie myUserLevel=null;   //用户级别;

		RalvoRa.PublicFun  objFun = new RalvoRa.PublicFun();
    /// <summary>
    /// Image folder name; Page_Load switches it to "BigImg" when the style cookie is Y.
    /// </summary>
    protected string strImgForm="Default";
	  /// <summary>
	  /// Holds the selected archive folder value, copied from DDLArchiveFolder by Page_Load and by
	  /// the search and folder-change handlers.
	  /// </summary>
	  protected string strFolderID="0";

		//转义SQL字符串中的单引号
		private static string SqlSafe(string value)
		{
			// Null becomes an empty string so callers can splice the result straight into SQL
			// text. Each single quote is doubled, so a code a'b ends up inside the literal as
			// 'a''b'.
			if(value==null) return "";
			return value.Replace("'","''");
		}

		/// <summary>
		/// Runs on every request before the postback event handlers. A missing user code ends the
		/// response here, so no handler runs. Level A only gets an alert. Grid labels, folder lists
		/// and the first LoadInfo are set up only when the request is not a postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
      //用户的认证信息获取
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			
			myUserName =new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID= Request.Cookies["ExamDeptID"];
			
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle= Request.Cookies["ExamUserStyleInfo"];
			
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			//权限的判断 
			if(myUserCode==null || myUserCode.Value=="")
			{
				// The script replaces the top frame with Index.htm on the client, and Response.End
				// stops all further server processing.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				//对信息进行解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//权限判断统一采用：A:管理员；B：考试管理员,C:教师(有出卷权)，F:教师(无出卷权，但可阅卷考试)，K:学生(可参加考试)；L学生(只能参加练习);M:一般人员(可参加同等级考试)；N:一般人员(只能参加练习)。
				if(myUserLevel.Value=="A") 
					Response.Write ("<script>alert('成绩归档权限未开放！')</script>");	

				//页面信启动初始化构造
				else if(this.IsPostBack ==false)
				{
					// Any result from CheckInfo other than "Yes" shows an alert and leaves the
					// folders and grid empty.
					if(objFun.CheckInfo()!="Yes")
						Response.Write ("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");	
					else
					{	
						//判断该用户的模式类型，中文和英文等，类型为Y为汉字,类型为N为英文,类型为B为繁体字
						if(myUserStyle.Value=="Y")
						{							
							//按钮的效果类型
							LBMove.Attributes.Add("onclick", "javascript:{if(confirm('确定移植所有选中信息吗？')==false) return false;}"); 
							// On cancel each confirm handler returns false, which stops the
							// postback so the server-side click handler never runs. Both style
							// branches attach the same three prompts.
							LBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
							LBDelAll.Attributes.Add("onclick", "javascript:{if(confirm('确定清除所有成绩档案信息吗？')==false) return false;}");

							//样式
							ImageGradeQuery.ImageUrl="../image/BigImg/Head/QueryGradeA.gif";
							ImageExamAnlies.ImageUrl="../image/BigImg/Head/ExamAnliesA.gif";
							ImageGradeSort.ImageUrl="../image/BigImg/Head/GradeRowsA.gif";
							ImageGradeArchive.ImageUrl="../image/BigImg/Head/GradeArchiveB.gif";
							ImgButQuery.ImageUrl = "../image/BigImg/Button/butQuery.gif";

							// Only style Y switches the header images and the image folder; the
							// other branch keeps the images set in the markup.
							strImgForm="BigImg";
							//分页导航设置

							this.labRescordCount.Text = objFun.ConvertGBBig("总共") +"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+ "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" + objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							// The labels start at zero records and page 1; the LoadInfo call at
							// the end of this block overwrites them with real counts.
							this.labNowPage.Text = objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页") ;
							LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text) ;
							LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text) ;
							LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text) ;
							LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text) ;

							// Header texts for columns 0 to 6 pass through ConvertGBBig, so the
							// grid must define at least seven columns.
							DataGridInfo.Columns[0].HeaderText = objFun.ConvertGBBig("选中"); 
							DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("准考证号"); 
							DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("考生姓名"); 
							DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("考试名称"); 
							DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("考试科目"); 
							DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("总分"); 
							DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("操作"); 

              LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
							LBDel.Text=objFun.ConvertGBBig(LBDel.Text);

							//DDLQuery
							for(int z=0;z<DDLQuery.Items.Count;z++)
								DDLQuery.Items[z].Text=objFun.ConvertGBBig(DDLQuery.Items[z].Text);

						}
						else
						{					
							//按钮的效果类型
							LBMove.Attributes.Add("onclick", "javascript:{if(confirm('确定移植所有选中信息吗？')==false) return false;}"); 
							LBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
							LBDelAll.Attributes.Add("onclick", "javascript:{if(confirm('确定清除所有成绩档案信息吗？')==false) return false;}");

						}

						//加载成绩档案柜
						objFun.GetFolderInfo(DDLArchiveFolder, "select ID,FolderName from GradeFolder where UPID=0 and  ((','+EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or (','+BrowUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or BrowUserCode like ',%所有人员%')", "1" ,myUserCode.Value);
            // The archive list holds folders whose edit or browse list contains the user, or whose
            // browse list carries the 所有人员 marker. The move list holds only folders the user can
            // edit. Each gets a value-"0" item at the top, which LoadInfo, the export and LBMove
            // treat as no folder chosen.
            string strMsg="请选择成绩档案柜";
						if(myUserStyle.Value=="Y") strMsg=objFun.ConvertGBBig(strMsg);
						ListItem newItem =new ListItem ("--"+strMsg+"--","0");
						DDLArchiveFolder.Items.Insert (0,newItem);
						//选择移动柜
						objFun.GetFolderInfo(DDLMoveFolder, "select ID,FolderName from GradeFolder where UPID=0 and  ((','+EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%')", "1" ,myUserCode.Value);
						if(myUserStyle.Value=="Y") strMsg=objFun.ConvertGBBig(strMsg);
						DDLMoveFolder.Items.Insert (0,newItem);
						//将变量进行赋值
						strFolderID=DDLArchiveFolder.SelectedItem.Value; 
								
						//加载信息
						LoadInfo();


					}


				}


			}

		}

		/// <summary>
		/// Builds one SELECT that joins archive rows to their folder, binds it to DataGridInfo and
		/// rewrites the record and page labels. Callers set CurrentPageIndex first. Each call
		/// reloads every matching row and the grid shows only the current page of them.
		/// </summary>
		private void LoadInfo()
		{
			//创建sql字符串：传入一个成绩档案柜，找出该档案柜对应的学生考试成绩信息
			string strSql="";

			// ROUND keeps two decimals, so 87.456 shows as 87.46. The access clause added below
			// admits a row when its folder's browse list holds the 所有人员 marker or either list
			// holds the user code. Lists are wrapped in commas, so code 12 matches ",5,12," but
			// not ",112,".
			strSql="select a.ID,b.EditUserCode,a.ExamName,a.SubjectName,a.PaperFen,ROUND(a.GetOldCountFen,2) as GetOldCountFen,ROUND(a.GetCountFen,2) as GetCountFen,a.UserCode,a.UserName from  GradeArchiveFile a,GradeFolder b where b.ID=a.FolderID " ;

			//判断是否选择了卷柜选择
			bool blnFolder=false;
			// SelectedIndex>=0 covers an empty list. Value "0" is the placeholder and leaves out
			// the folder clause, so every visible folder is listed.
			if(DDLArchiveFolder.SelectedIndex>=0&&DDLArchiveFolder.SelectedItem.Value!="0")
			{
				// When CBShowType is checked, a later clause keeps only the highest ID per
				// UserCode across the whole archive table, not per folder. For example, a user
				// with row 5 in this folder and row 9 in another shows nothing here.
				strSql=strSql+" and a.FolderID=@FolderID";
				blnFolder=true;
			}



			//判断是否加入查询条件
			if(txtQuery.Text.Trim()!="")
				strSql=strSql+" and "+ DDLQuery.SelectedItem.Value+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";


			//查询权限设定和用户查询设定
			if(CBShowType.Checked==true)
				strSql=strSql+"  and (b.BrowUserCode like '%,所有人员%' or (','+b.BrowUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or (','+b.EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%') and a.ID in(select Max(ID) from GradeArchiveFile group by UserCode)";
			
			else
				strSql=strSql+"  and (b.BrowUserCode like '%,所有人员%' or (','+b.BrowUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or (','+b.EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%')";


			//进行连接
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			// SqlDataAdapter.Fill opens a closed connection and closes it again, so no Open call
			// is needed.
			SqlConnection myConn = new SqlConnection(strConn);

			
			//产生数据集，进行绑定
			SqlDataAdapter myDataAdapter=new SqlDataAdapter(strSql,myConn);
			// The parameter is added only when the folder clause was appended; without the clause
			// there is no @FolderID placeholder to match.
			if(blnFolder)
				myDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@FolderID",DDLArchiveFolder.SelectedItem.Value));
      DataSet myds=new DataSet();
			myDataAdapter.Fill(myds,"PaperInfo");
      
			DataGridInfo.DataSource=myds.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();

			//分页页数获取
			if(myUserStyle.Value=="Y") 
			{
				// The record count is all matching rows, while PageCount comes from the grid after
				// binding. For example, 45 rows with a page size of 20 read as 45 records and 3
				// pages.
				this.labRescordCount.Text = objFun.ConvertGBBig("总共") +"&nbsp;<font color='#0000C0'><b>"+ myds.Tables["PaperInfo"].Rows.Count.ToString() +"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+ "&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;" + objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				this.labNowPage.Text = objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页") ;
						

			}
			else
			{
				this.labNowPage.Text = "当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页" ;
				this.labRescordCount.Text = "总共&nbsp;<font color='#0000C0'><b>"+ myds.Tables["PaperInfo"].Rows.Count.ToString() +"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;" ;
				
			}

			//释放变量
			myDataAdapter.Dispose();
			myds.Dispose();
			myConn.Close();
			myConn.Dispose() ;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the page raises those events.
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
			this.DDLArchiveFolder.SelectedIndexChanged += new System.EventHandler(this.DDLArchiveFolder_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgExp.Click += new ImageClickEventHandler(this.ImgExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new DataGridItemEventHandler(DataGridInfo_ItemDataBound); 
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBDelAll.Click += new System.EventHandler(this.LBDelAll_Click);
			this.LBMove.Click += new System.EventHandler(this.LBMove_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The page index resets to 0 because the new filter may yield fewer pages than the current
		/// index.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 查询按钮
			strFolderID=DDLArchiveFolder.SelectedItem.Value; 
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
		
		}

		/// <summary>
		/// Resets to page 0 for the same reason as the search button, since another folder may hold
		/// fewer pages.
		/// </summary>
		private void DDLArchiveFolder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
      //加载信息
			strFolderID=DDLArchiveFolder.SelectedItem.Value; 
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
		}

		#region 分页转置
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			//首页
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();          

		}

		/// <summary>
		/// The guard keeps the index at 0 or above, so clicking on the first page does nothing.
		/// </summary>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			//上一页
			if(DataGridInfo.CurrentPageIndex >0)
			{	
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();          
			}
		}

		/// <summary>
		/// The guard keeps the index below PageCount, so clicking on the last page does nothing.
		/// </summary>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			//下一页
			if(DataGridInfo.CurrentPageIndex <DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();          
			}
		}

		/// <summary>
		/// Jumps to the last page using the PageCount the grid holds before rebinding.
		/// </summary>
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			//尾页
			//加载信息
			DataGridInfo.CurrentPageIndex =DataGridInfo.PageCount-1;
			LoadInfo();          

		}

		/// <summary>
		/// Serves the grid's built-in pager, which supplies the target index in e.NewPageIndex.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//翻页显示
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadInfo();                    
		}
		#endregion

		/// <summary>
		/// ItemIndex is -1 for header and footer rows. There the grid gets the oldValue and
		/// singleValue attributes that the data rows' onmouseout script reads back. Both are white,
		/// so even and odd rows return to the same color after hover.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if(e.Item.ItemIndex!= -1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if ((e.Item.ItemIndex % 2)==0)
				{
					//背景色处理
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					//背景色处理
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}

			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue", "#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");
			}


			if(e.Item.ItemType == ListItemType.Item ||e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Long names are cut for display and keep the full text as a tooltip. A
				// 20-character exam name shows its first 16 characters plus "…", and subject names
				// are cut at 10.
				if(e.Item.Cells[3].Text.Length>16)
					e.Item.Cells[3].Text ="<a title=\""+Server.HtmlEncode(e.Item.Cells[3].Text) +"\">"+Server.HtmlEncode(e.Item.Cells[3].Text.Substring(0,16))+ "…</a>" ;
				if(e.Item.Cells[4].Text.Length>10)
					e.Item.Cells[4].Text ="<a title=\""+Server.HtmlEncode(e.Item.Cells[4].Text) +"\">"+Server.HtmlEncode(e.Item.Cells[4].Text.Substring(0,10))+ "…</a>" ;

				// Cell 7 must contain both labels; the casts and the Text access fail if either is
				// missing.
				Label LBCtl=(Label)(e.Item.Cells[7]).FindControl ("labLook");				
				Label LBHistory=(Label)(e.Item.Cells[7]).FindControl ("labHistory");				
				
				if(myUserStyle.Value=="Y") 
				{
					LBCtl.Text = objFun.ConvertGBBig(LBCtl.Text);
					LBHistory.Text = objFun.ConvertGBBig(LBHistory.Text);
				}

				// The view link passes cell 8 as ID and cells 1 and 2 as user code and name, each
				// URL-encoded, and opens in a new window. The history link passes only the user
				// code.
				LBCtl.Text="<a href=\"LookArchiveUserPaper.aspx?ID="+Server.UrlEncode(e.Item.Cells[8].Text)+"&amp;UserCode="+Server.UrlEncode(e.Item.Cells[1].Text) +"&amp;UserName="+Server.UrlEncode(e.Item.Cells[2].Text) +"\"  Target='_blank'>"+LBCtl.Text+"</a>";
				LBHistory.Text="<a href=\"LookUserHistory.aspx?UserCode="+Server.UrlEncode(e.Item.Cells[1].Text) +"\"  Target='_blank'>"+LBHistory.Text+"</a>";

				//判断权限，没有权限的档案柜不允许 移动和删除操作
				CheckBox cb=(CheckBox)(e.Item.Cells[0]).FindControl("CheckBoxSelect");
				// Both sides are wrapped in commas so only whole codes match. User 12 against the
				// list "112,5" gives ",112,5," without ",12,", so the box is disabled.
				if((","+e.Item.Cells[9].Text+",").IndexOf(","+myUserCode.Value+",")<0)
					cb.Enabled=false;


			}

		}
		#region 单条记录操作——选中所有、删除、移动操作
		/// <summary>
		/// Toggles on the link's current text, accepting the simplified and traditional forms, then
		/// flips the text to the other action.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			//选中所有			
			if(LBSelect.Text=="选中所有"||LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cb=(CheckBox)(DataGridInfo.Items[i]).FindControl("CheckBoxSelect");
					// Disabled boxes, which belong to rows the user cannot edit, stay unchecked.
					if(cb.Enabled==true)
						cb.Checked =true;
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
					CheckBox cb=(CheckBox)(DataGridInfo.Items[i]).FindControl("CheckBoxSelect");
					cb.Checked =false;
				}
				if(myUserStyle.Value=="Y") 
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Deletes each checked row of the current page by ID, one statement per row, then reloads
		/// from page 0 and reports success.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			//删除
			string strSql="";
			// The checkboxes are read from items restored on postback, before LoadInfo rebinds and
			// replaces them.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox cb=(CheckBox)(DataGridInfo.Items[i]).FindControl("CheckBoxSelect");
				if(cb.Checked)
				{
					//构造sql语句					
					strSql="delete from  GradeArchiveFile where ID="+Convert.ToInt64(((TableCell)DataGridInfo.Items[i].Cells[8]).Text).ToString();
					objFun.ExecuteSql(strSql);					
				}
			}
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
			
			// The toggle text is reset because the rebind leaves every box unchecked.
			if(myUserStyle.Value=="Y") 
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";

			if(myUserStyle.Value=="Y") 
				Response.Write ("<script>alert('"+objFun.ConvertGBBig("删除成绩档案操作成功！")+"')</script>");	
			else
				Response.Write ("<script>alert('删除成绩档案操作成功！')</script>");	
		}

		/// <summary>
		/// Removes archive rows from every folder whose edit list holds the user. It ignores the
		/// selected folder, the search text and the checkboxes, so the client confirm is its only
		/// prompt.
		/// </summary>
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			//清空所有数据信息
			objFun.ExecuteSql("delete from GradeArchiveFile where FolderID in (select ID from GradeFolder where (','+EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%')");
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
			
			if(myUserStyle.Value=="Y") 
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";

			if(myUserStyle.Value=="Y") 
				Response.Write ("<script>alert('"+objFun.ConvertGBBig("删除成绩档案操作成功！")+"')</script>");	
			else
				Response.Write ("<script>alert('删除成绩档案操作成功！')</script>");	
		}

		/// <summary>
		/// Moves each checked row of the current page into the folder chosen in DDLMoveFolder,
		/// reloads, writes one log entry and reports success.
		/// </summary>
		private void LBMove_Click(object sender, System.EventArgs e)
		{
			//移动操作，选中对应的目标柜进行移动操作
			if(DDLMoveFolder.SelectedItem.Value=="0")
			{
				if(myUserStyle.Value=="Y") 
					Response.Write ("<script>alert('"+objFun.ConvertGBBig("请选择成绩档案柜！")+"')</script>");	
				else
					Response.Write ("<script>alert('请选择成绩档案柜！')</script>");	
				// Stops on the "0" placeholder before any row is touched.
				return;
			}
			//移动操作

			string strSql="";
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox cb=(CheckBox)(DataGridInfo.Items[i]).FindControl("CheckBoxSelect");
				// The target value goes through Convert.ToInt64, so a non-numeric value throws
				// before that row's update runs. Each checked row is updated separately.
				if(cb.Checked)
				{
					//构造sql语句,更新成绩档案对应的柜子					
					strSql="update GradeArchiveFile set FolderID="+Convert.ToInt64(DDLMoveFolder.SelectedItem.Value).ToString()+" where ID="+Convert.ToInt64(((TableCell)DataGridInfo.Items[i].Cells[8]).Text).ToString();
					objFun.ExecuteSql(strSql);					
				}
			}
			//加载信息
			DataGridInfo.CurrentPageIndex =0;
			// The log entry is written once per click after the reload, even when no box was
			// checked.
			LoadInfo();

			//记录操作日志
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('将档案考试成绩进行移植操作！','"+SqlSafe(myUserName.Value)+"','"+DateTime.Now.ToString()+"')");
			
				
			//移植成功提示
			if(myUserStyle.Value=="Y") 
				Response.Write ("<script>alert('"+objFun.ConvertGBBig("成绩归档移植操作成功！")+"')</script>");	
			else
				Response.Write ("<script>alert('成绩归档移植操作成功！')</script>");	
		}
		#endregion

		/// <summary>
		/// Writes the rows matching the current filter to a GB2312 CSV file, then has the returned
		/// page call the client function ShowExpInfo.
		/// </summary>
		private void ImgExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
		  //建立文件，进行文件写入操作	
      string strSql="";

			// MapPath("../") resolves the parent of this page's folder, so the file lands in its
			// PublicFile folder under a fixed name that each export overwrites.
			string strExpFile=Server.MapPath("../")+"\\PublicFile\\ExpFloderGradeInfo.csv";
      string Exprowstr="";

			// The old file is deleted first because the writer opens in append mode; without this,
			// rows would pile up behind earlier exports.
			if(System.IO.File.Exists(strExpFile))
			{
                System.IO.File.Delete(strExpFile);
			}

			StreamWriter swFromFile2 = new StreamWriter(strExpFile, true ,System.Text.Encoding.GetEncoding("GB2312"));
			swFromFile2.WriteLine ("准考证号,考生姓名,考试名称,考试科目,原得分,现得分,当前标识");
			// The filter matches LoadInfo, but scores are not rounded. The CASE maps Flag codes C,
			// D, E, G and Z to text, and any other code gives NULL, which is written as an empty
			// field.
			strSql="select a.UserCode,a.UserName,a.ExamName,a.SubjectName,a.GetOldCountFen,a.GetCountFen,Flag=case a.Flag when 'C' then '考试完成' when 'D' then '客观题批改完成' when 'E' then '考试批改完成' when 'G' then '考试异常' when 'Z' then '作弊中止' end " +
             " from GradeArchiveFile a,GradeFolder b where b.ID=a.FolderID ";

			//判断是否选择了卷柜选择
			bool blnFolder=false;
			if(DDLArchiveFolder.SelectedIndex>=0&&DDLArchiveFolder.SelectedItem.Value!="0")
			{
				strSql=strSql+" and a.FolderID=@FolderID";
				blnFolder=true;
			}



			//判断是否加入查询条件
			if(txtQuery.Text.Trim()!="")
				strSql=strSql+" and "+ DDLQuery.SelectedItem.Value+" like '%"+txtQuery.Text.Trim().Replace("'","")+"%'";


			//查询权限设定和用户查询设定
			if(CBShowType.Checked==true)
				strSql=strSql+"  and (b.BrowUserCode like '%,所有人员%' or (','+b.BrowUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or (','+b.EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%') and a.ID in(select Max(ID) from GradeArchiveFile group by UserCode)";
			
			else
				strSql=strSql+"  and (b.BrowUserCode like '%,所有人员%' or (','+b.BrowUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%' or (','+b.EditUserCode+',') like '%,"+SqlSafe(myUserCode.Value)+",%')";
		



			string strConn=ConfigurationSettings.AppSettings["strConn"];

			SqlConnection myConn = new SqlConnection(strConn);
			myConn.Open();

			SqlCommand myCommand = new SqlCommand(strSql,myConn);
			if(blnFolder)
				myCommand.Parameters.Add(new SqlParameter("@FolderID",DDLArchiveFolder.SelectedItem.Value));
			SqlDataReader myDataReader;
			// CloseConnection makes closing the reader close the connection as well.
			myDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

			while(myDataReader.Read())
			{
       
				Exprowstr=Exprowstr+myDataReader["UserCode"].ToString().Trim()+",";
       
				Exprowstr=Exprowstr+myDataReader["UserName"].ToString().Trim()+",";
       
				Exprowstr=Exprowstr+myDataReader["ExamName"].ToString().Trim()+",";
     
				Exprowstr=Exprowstr+myDataReader["SubjectName"].ToString().Trim()+",";
				Exprowstr=Exprowstr+myDataReader["GetOldCountFen"].ToString().Trim()+",";
				Exprowstr=Exprowstr+myDataReader["GetCountFen"].ToString().Trim()+",";


				Exprowstr=Exprowstr+myDataReader["Flag"].ToString().Trim()+",";

			
				// Every line ends with a comma, so a row such as U1,Name,Exam,Math,80,85,考试完成,
				// carries an empty eighth field after the seven headers.
				swFromFile2.WriteLine (Exprowstr);
				Exprowstr="";
			}

			//释放资源
			myDataReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();

			// The writer is flushed and closed so the file is complete on disk before the response
			// is sent.
			swFromFile2.Flush();	
      swFromFile2.Close();

			//弹出新的窗口用来进行下载
			Page.RegisterClientScriptBlock("ExpUserInfo",("<script>ShowExpInfo()</script>"));
		}


	}
}
