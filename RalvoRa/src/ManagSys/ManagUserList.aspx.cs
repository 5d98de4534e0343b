/*
 * Lists users in a paged grid for management, filtered by department, a search field and active
 * status, and exports the same filtered set to a CSV file. Page_Load reads the login cookies,
 * sends visitors without a user code back to the index page, and looks up the user's management
 * permission. On the first request only, it also prepares the department list, captions and
 * confirm prompts, then loads the grid. LoadUserInfo builds the query from the permission,
 * department and search controls and rebinds the grid; the paging, query and department handlers
 * set CurrentPageIndex and then call it when a move is possible. ImgButUserExp_Click repeats the
 * filter logic but streams the rows into a file instead of the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
//导入csv格式需要的包
using System.IO;
using System.Text;

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// The control fields are bound by name to the server controls in the page markup and are wired
	/// to their handlers in InitializeComponent.
	/// </summary>
	public class ManagUserList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagUser;
		protected System.Web.UI.WebControls.Image ImgManagDept;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBNotUse;
		protected System.Web.UI.WebControls.LinkButton LBUser;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.Image ImgManagWork;
		protected System.Web.UI.WebControls.Image ImgCheckUser;
		protected System.Web.UI.WebControls.Label LBSend;
		protected System.Web.UI.HtmlControls.HtmlInputFile UPUserData;
		protected System.Web.UI.WebControls.ImageButton ImgButUserInput;
		protected System.Web.UI.WebControls.ImageButton ImgButUserExp;
		protected System.Web.UI.WebControls.Label labShowCount;
		/// <summary>
		/// Login cookies are read at the start of every request, and Page_Load replaces each Value
		/// with its URL-decoded form, so later code works on decoded text.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserDeptName=null;
		/// <summary>
		/// Shared helper used for single-value lookups, the department list, department conditions
		/// and caption text.
		/// </summary>
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the selected department value, refreshed on every request and again after the
		/// department or query handlers reload the grid.
		/// </summary>
		protected string strDeptID="";
		/// <summary>
		/// Holds Y when the UserPower lookup allows user management; any other value makes
		/// LoadUserInfo restrict the rows and hide the import button.
		/// </summary>
		private string strPower="N";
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
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			myUserDeptName=new HttpCookie("ExamDeptName");
			myUserDeptName=Request.Cookies["ExamDeptName"];
			// A missing or empty user code cookie means there is no login, so the script sends the
			// top window to the index page and Response.End stops the request before anything
			// below runs.
			if(myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{	
				// Values are decoded in place, and the other cookies are dereferenced directly, so
				// the rest of the page assumes every login cookie is present once the user code
				// is.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);
				// Single quotes are doubled so the user code stays one SQL string literal, and the
				// returned ManagUser value becomes strPower.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagUser");
				// Setup runs only on the first request; on postbacks the controls keep their items
				// and texts through view state.
				if(! IsPostBack)
				{
					// Shows a fixed alert notice once per page visit.
					Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:100000001！联系电话：00000000000！')</script>");
					// The report link carries the decoded department and level as query string
					// values and opens in a new window.
					this.labShowCount.Text="<a href='FrmShowCountUser.aspx?DeptID="+myDeptID.Value+"&UserLevel=" + myUserLevel.Value + "' target='_blank'>统计报表</a>";
					// The SMS link is enabled only when the HandComb system parameter equals 1.
					if( objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='HandComb'","ParmValue")=="1")
					{
					    this.LBSend.Enabled=true;
					    this.LBSend.Text="<a href='#' onclick=javascript:ShowSendUser();>发送手机短信</a>";
					}	
					else	
						this.LBSend.Enabled=false;
	                objFun.LoadDeptInfo(this.DDLDept, myDeptID.Value, myUserCode.Value,myUserLevel.Value);
	                // Level C users also get an all-units entry with value 0, which LoadUserInfo
	                // and the export treat as having no department filter.
	                if (myUserLevel.Value=="C")
	                {
		                // The selection is cleared first because a DropDownList throws when more
		                // than one item is marked selected at render time.
		                this.DDLDept.SelectedIndex=-1;
		                ListItem li=new ListItem("--所有单位--","0");
		                this.DDLDept.Items.Add(li);
		                this.DDLDept.Items.FindByText("--所有单位--").Selected=true;
		                
	                }
													
				    // Returning false from the confirm dialog cancels the postback, so the handler
				    // runs only when the user accepts; the disable and delete links below use the
				    // same pattern.
				    this.ImgButUserInput.Attributes.Add("onclick","javascript:{if(confirm('确定要批量导入人员名单吗？')==false) return false;}"); 

				
					//为图片加入客户端动态图片
					if(myUserStyle.Value=="Y")
					{
						//加入删除判断
		                this.LBNotUse.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定禁用所有选中人员吗")+"？')==false) return false;}");
		                this.LBDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除所有选中人员吗")+"？')==false) return false;}");

						//相关图片处理
						ImgManagUser.ImageUrl="../image/BigImg/Head/ManagUserB.gif";
						// Under style Y, the header and button images switch to the big image set,
						// and the captions, pager labels, query options and grid headers all pass
						// through ConvertGBBig.
						ImgManagDept.ImageUrl="../image/BigImg/Head/ManagDeptA.gif";
						ImgManagWork.ImageUrl="../image/BigImg/Head/ManagWorkA.gif";
						ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
						ImgCheckUser.ImageUrl="../image/BigImg/Head/CheckUserA.gif";
						// Placeholder counts of 0 records and page 1 stay until LoadUserInfo
						// writes the real figures.
						this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")
							+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
						this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
						this.LBFirstPage.Text=objFun.ConvertGBBig(this.LBFirstPage.Text);
						this.LBPrevPage.Text=objFun.ConvertGBBig(this.LBPrevPage.Text);
						this.LBNextPage.Text=objFun.ConvertGBBig(this.LBNextPage.Text);
						this.LBLastPage.Text=objFun.ConvertGBBig(this.LBLastPage.Text);
						// Only each query option's text is converted and its value is left alone,
						// because LoadUserInfo uses the value as the column name.
						for(int i=0;i<this.DDLQuery.Items.Count;i++)
							this.DDLQuery.Items[i].Text=objFun.ConvertGBBig(this.DDLQuery.Items[i].Text);
						//表格控件内容
						this.DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
						this.DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("准考证号");
						this.DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("用户姓名");
						this.DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("所属部门");
						this.DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("所属职务");
						this.DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("用户级别");
						this.DataGridInfo.Columns[6].HeaderText=objFun.ConvertGBBig("使用状态");
						// Headers for columns 7 and 9 keep their markup text; LoadUserInfo reads
						// those two cells for the checkbox lock and the edit key.
						this.DataGridInfo.Columns[8].HeaderText=objFun.ConvertGBBig("编辑");
						this.LBSelect.Text=objFun.ConvertGBBig(this.LBSelect.Text);
						this.LBNotUse.Text=objFun.ConvertGBBig(this.LBNotUse.Text);
						this.LBDel.Text=objFun.ConvertGBBig(this.LBDel.Text);
					}
					else
					{
						//加入删除判断
						this.LBNotUse.Attributes.Add("onclick","javascript:{if(confirm('确定禁用所有选中人员吗？')==false) return false;}");
						this.LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中人员吗？')==false) return false;}");
					}
					// The grid loads only after the department list and captions exist, because
					// LoadUserInfo reads DDLDept and myUserStyle.
					this.LoadUserInfo();

				}
				// This runs on postbacks too, so strDeptID reflects the current selection before
				// any event handler runs.
				this.strDeptID=this.DDLDept.SelectedItem.Value;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers must be attached here, before Load, so the postback events raised after
		/// Page_Load find them.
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
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgButUserExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButUserExp_Click);
			this.ImgButUserInput.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButUserInput_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBNotUse.Click += new System.EventHandler(this.LBNotUse_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 自定义函数

		/// <summary>
		/// Rebinds the grid at the current page index using permission, department, search text and
		/// active status, then refreshes the record and page labels and each visible row's edit
		/// link and checkbox.
		/// </summary>
		private void LoadUserInfo()
		{
			string strSql="";
			// Set only when the search adds a LIKE test, so the parameter is attached only if the
			// SQL names it.
			bool blnLike=false;
			//根据管理权限构造查询语句
			if(this.strPower=="Y")
				strSql="select a.ID,a.UserCode,a.UserName,b.DeptName,a.Worker,UserLevel=case a.UserLevel when 'A' then '考生' when 'B' then '分管员'  when 'C' then '管理员' end ,Flag=case a.Flag when 'A' then '正常' when 'B' then '禁用' end,a.SysManager from UserInfo a,DeptInfo b where a.DeptID=b.ID ";
			else
			{
				// Without permission the query adds a.ID=0, so only a row with ID 0 could match,
				// and the import button is hidden.
				strSql="select a.ID,a.UserCode,a.UserName,b.DeptName,a.Worker,UserLevel=case a.UserLevel when 'A' then '考生' when 'B' then '分管员'  when 'C' then '管理员' end ,Flag=case a.Flag when 'A' then '正常' when 'B' then '禁用' end,a.SysManager from UserInfo a,DeptInfo b where a.ID=0 and a.DeptID=b.ID ";
				if(this.myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("用户管理权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('用户管理权限未开放！')</script>");
				this.ImgButUserInput.Visible=false;
			}
			// Value 0 is the all-units entry; any other department adds the condition text from
			// GetManagDeptID as a subquery on DeptInfo.
			if(this.DDLDept.SelectedItem.Value !="0")
				strSql+=" and a.DeptID in (select b.ID from DeptInfo b where "+this.objFun.GetManagDeptID(this.DDLDept.SelectedItem.Value)+")";
			//添加查询
			if(this.txtQuery.Text.Trim()!="")
				if(this.DDLQuery.SelectedItem.Value.Trim()=="UserLevel")
				{
					// A user-level search maps a display label to its stored code, for example 分管员
					// gives a.UserLevel='B'; text that matches no case adds no filter, so every
					// level is listed.
					switch(this.txtQuery.Text.Trim())
					{
						case "考生":
						case "学生":
							strSql+=" and a.UserLevel='A'";
							break;
						case "分管员":
							strSql+=" and a.UserLevel='B'";
							break;
						case "管理员":
							strSql+=" and a.UserLevel='C'";
							break;
					}
				}
				else
				{
					// Other fields use the option value as the column, bracketed by
					// QuoteColumnName, and compare it with the search text through a parameter.
					strSql+=" and "+this.QuoteColumnName(this.DDLQuery.SelectedItem.Value)+" like @QueryText";
					blnLike=true;
				}
			//添加展示条件
			strSql+=" and a.Flag='A' order by a.UserCode,a.UserName";

			string myConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnSql=new SqlConnection(myConn);
			SqlDataAdapter daSql=new SqlDataAdapter(strSql,cnSql);
			// The text is wrapped in % on both sides, so a search for li matches any value
			// containing li.
			if(blnLike)
				daSql.SelectCommand.Parameters.Add("@QueryText",SqlDbType.NVarChar).Value="%"+this.txtQuery.Text.Trim()+"%";
			DataSet dsInfo=new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			daSql.Fill(dsInfo,"UserInfo");
			try
			{
				this.DataGridInfo.DataSource=dsInfo.Tables["UserInfo"].DefaultView;
				this.DataGridInfo.DataBind();
			}
			catch
			{
				// If binding throws, as the DataGrid does when CurrentPageIndex lies beyond the
				// pages of a smaller result, the grid falls back to page 0 and binds again.
				this.DataGridInfo.CurrentPageIndex=0;
				this.DataGridInfo.DataSource=dsInfo.Tables["UserInfo"].DefaultView;
				this.DataGridInfo.DataBind();
			}
			//显示记录及分页信息
			if(this.myUserStyle.Value=="Y")
			{
				// The record count comes from the table and the page count from the grid after
				// binding; the page shown is CurrentPageIndex+1, so index 2 displays as page 3.
				this.labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+dsInfo.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")
					+"&nbsp;<font color='#0000C0'><b>"+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				this.labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				this.labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(this.DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				this.labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+dsInfo.Tables["UserInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"
					+this.DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}
			daSql.Dispose();
			dsInfo.Dispose();
			cnSql.Dispose();

			//设置编辑链接及选中状态
			for(int i=0;i<this.DataGridInfo.Items.Count;i++)
			{
				// Grid items exist only for the rows of the current page, so edit links and
				// checkbox states are set for that page alone.
				System.Web.UI.WebControls.CheckBox lbk=(System.Web.UI.WebControls.CheckBox)this.DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				System.Web.UI.WebControls.Label labEdit=(System.Web.UI.WebControls.Label)this.DataGridInfo.Items[i].FindControl("labEdit");
				// The cell 9 text is the key passed to the client EditUserInfo function.
				labEdit.Text="<a href='#' onclick=javascript:EditUserInfo('"+this.DataGridInfo.Items[i].Cells[9].Text+"');>修改</a>";
				// A row whose cell 7 text is Y gets a disabled checkbox, which select-all then
				// skips.
				if(this.DataGridInfo.Items[i].Cells[7].Text.Trim()=="Y")
					lbk.Enabled=false;
				else
					lbk.Enabled=true;
			}
		}

		/// <summary>
		/// Wraps each dot-separated part in brackets and doubles any closing bracket; for example,
		/// a.UserName becomes [a].[UserName] and x]y becomes [x]]y].
		/// </summary>
		private string QuoteColumnName(string strName)
		{
			string[] arrParts=strName.Trim().Split('.');
			for(int i=0;i<arrParts.Length;i++)
				arrParts[i]="["+arrParts[i].Trim().Replace("]","]]")+"]";
			return string.Join(".",arrParts);
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The pager's new index is applied before reloading so that the requested page is
			// bound.
			this.DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			this.LoadUserInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//设置数据表格各行属性
			if(e.Item.ItemIndex !=-1)
			{
				//设置鼠标移动时加亮颜色
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows both use white; onmouseout restores the colour from the
				// singleValue or oldValue attribute that the header branch sets on the grid.
				if(e.Item.ItemIndex%2 ==0)
				{
					//设置单双行替换色
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					//恢复原色
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					//恢复原色
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				//获取原始颜色
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				// The header item has index -1 and binds before the rows, so it stores the restore
				// colours on the grid before any row needs them.
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
		}

		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new department starts at page 0, so the old index cannot exceed the new page
			// count.
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadUserInfo();

			//再次获取当前部门人数
			string strCountPersion="0";
			if(this.DDLDept.SelectedItem.Value !="0")
				strCountPersion=this.objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A' and  DeptID in (select b.ID from DeptInfo b where "+this.objFun.GetManagDeptID(this.DDLDept.SelectedItem.Value)+")","CountPersion");
			else
				strCountPersion=this.objFun.GetValues("select Count(*) as CountPersion from UserInfo where Flag='A'","CountPersion");
			
			this.strDeptID=this.DDLDept.SelectedItem.Value;

		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//查询数据
			this.DataGridInfo.CurrentPageIndex=0;
			// The page index is reset first, so a new search always starts on its first page.
			this.LoadUserInfo();

			this.strDeptID=this.DDLDept.SelectedItem.Value;
		}

		private void LBSelect_Click(object sender, System.EventArgs e)
		{

			//选中所有
			if(this.LBSelect.Text=="选中所有"||this.LBSelect.Text=="選中所有")
			{
				// The two label spellings cover text left plain or passed through ConvertGBBig,
				// and only enabled checkboxes get checked.
				for(int i=0;i<this.DataGridInfo.Items.Count;i++)
				{
					//定位控件
					System.Web.UI.WebControls.CheckBox lbk=(System.Web.UI.WebControls.CheckBox)this.DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(lbk.Enabled==true)
						lbk.Checked=true;
				}
				// The label flips to the clear-all caption in the same style, so the next click
				// takes the other branch.
				if(this.myUserStyle.Value=="Y")
					this.LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					this.LBSelect.Text="取消所选";

			}
			else
			{
				//取消选中
				for(int i=0;i<this.DataGridInfo.Items.Count;i++)
				{
					//定位控件
					System.Web.UI.WebControls.CheckBox lbk=(System.Web.UI.WebControls.CheckBox)this.DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Clearing unchecks every row, whether enabled or not.
					lbk.Checked=false;
				}
				if(this.myUserStyle.Value=="Y")
					this.LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					this.LBSelect.Text="选中所有";

			}
		
		}

		private void LBDel_Click(object sender, System.EventArgs e)
		{
           // Writes the same alert notice and changes no rows; the disable handler below does the
           // same.
           this.Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:100000001！联系电话：00000000000！')</script>");
		}
		private void LBNotUse_Click(object sender, System.EventArgs e)
		{
            this.Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:100000001！联系电话：00000000000！')</script>");
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			//移到首页
			this.DataGridInfo.CurrentPageIndex=0;
			this.LoadUserInfo();

		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			//移到上页
			if(this.DataGridInfo.CurrentPageIndex>0)
			{
				// The guard above keeps the index at 0 or more.
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex-1;
				this.LoadUserInfo();
			}

		}
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			//移到下页
			if(this.DataGridInfo.CurrentPageIndex<(this.DataGridInfo.PageCount-1))
			{
				// PageCount here comes from the previous bind, which the grid keeps across
				// postbacks.
				this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.CurrentPageIndex+1;
				this.LoadUserInfo();
			}
			
		}
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			//移到最后页
			this.DataGridInfo.CurrentPageIndex=this.DataGridInfo.PageCount-1;
			// The last index is PageCount-1 from the previous bind; for example, 25 rows at 10 per
			// page give index 2.
			this.LoadUserInfo();
		}


		private void ImgButUserInput_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
             // Only writes the alert notice; nothing is imported.
             this.Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:100000001！联系电话：00000000000！')</script>");
		}

		/// <summary>
		/// Writes the active users of the current filter to a GB2312 CSV under PublicFile, then
		/// registers a script that runs ShowExpInfo in the browser.
		/// </summary>
		private void ImgButUserExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string strSql = "";
            bool blnLike = false;
            //获取发布数据参数
            string strFileName = this.Server.MapPath("../") + "\\PublicFile\\ExpUserInfo.csv";
            // Any earlier export file is deleted before the writer opens in append mode, so the
            // file holds only this export.
            string strRowInfo = "";
            //导出选择项目数据
            //判断文件是否存在

            if (System.IO.File.Exists(strFileName))
                System.IO.File.Delete(strFileName);
            //指向写入对象
            System.IO.StreamWriter objWrite = new System.IO.StreamWriter(strFileName, true,Encoding.GetEncoding("GB2312"));
            //写入表头
            objWrite.WriteLine("准考证号,考生姓名,所属部门,手机号码,所属职务,入职时间,考生性别,用户级别");
            //构造查询语句
            strSql = "select a.InputUnit,a.UserCode,a.UserName,a.UserSex,a.Worker,b.DeptName,a.HandCombNO,UserLevel=case a.UserLevel when 'A' then '考生' when 'B' then '老师'  when 'C' then '管理员' end from UserInfo a,DeptInfo b where a.DeptID=b.ID ";
            // The filters mirror LoadUserInfo, except that the level search also accepts 老师 for B,
            // matching the label this query returns.
            if (this.DDLDept.SelectedItem.Value != "0")
                strSql += " and a.DeptID in (select b.ID from DeptInfo b where " + this.objFun.GetManagDeptID(this.DDLDept.SelectedItem.Value) + ")";
            //添加查询
            if (this.txtQuery.Text.Trim() != "")
                if (this.DDLQuery.SelectedItem.Value.Trim() == "UserLevel")
                {
                    switch (this.txtQuery.Text.Trim())
                    {
                        case "考生":
                        case "学生":
                            strSql += " and a.UserLevel='A'";
                            break;
                        case "分管员":
                        case "老师":
                            strSql += " and a.UserLevel='B'";
                            break;
                        case "管理员":
                            strSql += " and a.UserLevel='C'";
                            break;
                    }
                }
                else
                {
                    // The search column is bracketed by QuoteColumnName, and the text is bound as
                    // a %-wrapped parameter.
                    strSql += " and " + this.QuoteColumnName(this.DDLQuery.SelectedItem.Value) + " like @QueryText";
                    blnLike = true;
                }
            //添加展示条件
            strSql += " and a.Flag='A' order by a.UserCode,a.UserName";

            string myConn = ConfigurationSettings.AppSettings["strConn"].ToString();
            SqlConnection cnSql = new SqlConnection(myConn);
            cnSql.Open();
            SqlCommand myCommand = new SqlCommand(strSql, cnSql);
            if (blnLike)
                myCommand.Parameters.Add("@QueryText", SqlDbType.NVarChar).Value = "%" + this.txtQuery.Text.Trim() + "%";
            // CloseConnection makes dr.Close also close cnSql.
            SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            while (dr.Read())
            {
                //开始写入
                strRowInfo += dr["UserCode"].ToString().Trim() + ",";
                strRowInfo += dr["UserName"].ToString().Trim() + ",";
                strRowInfo += dr["DeptName"].ToString().Trim() + ",";
                strRowInfo += dr["HandCombNO"].ToString().Trim() + ",";
                strRowInfo += dr["Worker"].ToString().Trim() + ",";
                strRowInfo += dr["InputUnit"].ToString().Trim() + ",";
                strRowInfo += dr["UserSex"].ToString().Trim() + ",";
                strRowInfo += dr["UserLevel"].ToString().Trim() + ",";
                objWrite.WriteLine(strRowInfo);
                //临时变量复原
                strRowInfo = "";

            }
            dr.Close();
            myCommand.Dispose();
            cnSql.Close();
            cnSql.Dispose();
            //关闭写入对象
            objWrite.Flush();
            objWrite.Close();
            //打开下载页面
            this.Page.RegisterClientScriptBlock("ExpUserInfo", "<script>ShowExpInfo()</script>");


		}

		#endregion
	}
}
