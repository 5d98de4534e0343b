/*
 * Lists learners' study-plan progress, filtered by department and optional search text, with
 * paging, column sorting and CSV export. Page_Load reads the login cookies and sends users with no
 * user code to Index.htm. It then reads the user's add and manage permission flags and, on first
 * load, fills the department list and loads the grid. Each query, department, paging and sort
 * handler sets DataGridInfo.CurrentPageIndex and calls LoadInfo, which rebuilds the SQL from the
 * controls, the permission flags and the ViewState sort keys. ImgExp_Click runs the same filters
 * and writes the rows to a server-side CSV file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Web.Security;
using System.Management;


namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// FrmUserStudying 的摘要说明。
	/// </summary>
	public class FrmUserStudying : System.Web.UI.Page
	{
		#region 对象声明
		protected System.Web.UI.WebControls.DropDownList DDLDept;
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
		protected System.Web.UI.WebControls.Image ImgStudyUserIngB;
		protected System.Web.UI.WebControls.ImageButton ImgExp;

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null; 
		private HttpCookie myUserLevel=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserDeptName=null;
		/// <summary>
		/// "Y"/"N" flags, replaced in each Page_Load by the ManagText and AddText values of the
		/// user's UserPower row.
		/// </summary>
		private string strAddPower="N";
		private string strManagPower="N";
		/// <summary>
		/// Value of the selected department, set at the end of each Page_Load and again on
		/// department change.
		/// </summary>
		protected string strDeptID="0";
		private PublicFun objFun=new PublicFun(); 
		#endregion
		
		#region 页面导航
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each field ends up holding the request's cookie of that name, or null when the
			// browser did not send it.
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

			// Without a user code the response gets only a script sending the top window to
			// Index.htm, and processing stops there.
			if ((myUserCode==null) || (myUserCode.Value==""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>"); 
				Response.End();
				return;
			}
			else
			{
				//解密中文部门和姓名==========
				myUserCode.Value=Server.UrlDecode(myUserCode.Value); 
				myUserName.Value=Server.UrlDecode(myUserName.Value); 
				myDeptID.Value=Server.UrlDecode(myDeptID.Value); 
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myUserDeptName.Value=Server.UrlDecode(myUserDeptName.Value);
				//=============================

				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText"); 
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddText"); 
				
				if(!IsPostBack) 
				{
					// The default order is CountStudy descending. It must be set before LoadInfo,
					// whose ORDER BY reads these keys.
					ViewState["SortInfo"]="CountStudy";
					ViewState["SortDesc"]="desc"; 
					// Level "B" users get only their own department. Others get the list from
					// LoadDeptInfo, and level "C" also gets an all-departments item with value "0"
					// at index 0, which LoadInfo treats as no department filter.
					if (myUserLevel.Value.Trim()=="B") 
					{
                        ListItem LTI=new ListItem(myUserDeptName.Value,myDeptID.Value); 
						DDLDept.Items.Add(LTI); 
					} 
					else
					{	
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						if (myUserLevel.Value=="C") 
						{ 
							DDLDept.SelectedIndex=-1;
							ListItem tmpLTI=new ListItem("所有部门","0");
							DDLDept.Items.Insert(0,tmpLTI); 
						}
					}
					LoadInfo(); 

					// Keydown in the search box calls the page script SubmitKeyClick with the
					// query button's id.
					txtQuery.Attributes.Add("onkeydown","SubmitKeyClick('ImgButQuery');");
				}	
				// Runs before any postback event handler, so strDeptID matches the posted
				// selection.
				strDeptID=DDLDept.SelectedItem.Value; 
			}
		} 
		#endregion

		#region 刷新数据源
		/// <summary>
		/// 加载数据源
		/// </summary>
		private void LoadInfo()
		{
            string strSQL="";
			 
			// CountStudy is the raw CountTime/StudyLongTime ratio, used only for sorting.
			// ItemDataBound shows a separate percentage instead: CountTime 1800 and StudyLongTime
			// 60 give 1800/60/60*100 = 50.00%.
			strSQL="select c.CountTime/a.StudyLongTime as CountStudy,a.ID,a.PlanName,a.StudyLongTime,b.UserName,c.CountTime,c.LoginIP,c.LastDate from StudyPlanInfo a,UserInfo b,StudyUser c "+
				" where a.ID=c.PlanID and c.UserCode=b.UserCode ";
			// The subquery condition comes from GetManagDeptID for the chosen department.
			if (DDLDept.SelectedItem.Value!="0") strSQL=strSQL+" and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";

			// The selected DDLQuery value is placed in the SQL as a column name, and the search
			// text is bound as @QueryText wrapped in % for a contains match.
			if (txtQuery.Text.Trim()!="") strSQL+=" and "+DDLQuery.SelectedItem.Value+" like @QueryText"; 
			// With neither flag "Y", a.ID=0 is appended and an alert is written. Add-only users
			// see only plans whose InputMan is their own user code; ManagText "Y" applies no such
			// filter.
			if ((strManagPower!="Y") && (strAddPower!="Y"))
			{
				strSQL=strSQL+" and a.ID=0"; 
				Response.Write("<script>alert('学习任务管理权限未开放！')</script>"); 
			}
			else
				if ((strAddPower=="Y") && (strManagPower=="N")) strSQL=strSQL+" and a.InputMan=@InputMan";  

			strSQL=strSQL+"  order by "+ViewState["SortInfo"]+" "+ViewState["SortDesc"];  
			 
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter dateadapter=new SqlDataAdapter(strSQL,conn);
			// Both parameters are always added; the SQL references only those its filters
			// appended.
			dateadapter.SelectCommand.Parameters.Add(new SqlParameter("@InputMan",myUserCode.Value));
			dateadapter.SelectCommand.Parameters.Add(new SqlParameter("@QueryText","%"+txtQuery.Text.Trim()+"%"));
			DataSet DS=new DataSet();
			// Fill opens and closes the connection itself, so conn is never opened here.
			dateadapter.Fill(DS,"StudyPlanInfo");
			DataGridInfo.DataSource=DS.Tables["StudyPlanInfo"].DefaultView; 
			DataGridInfo.DataBind(); 

			// The record count is all rows returned, not the rows on the current page; the page
			// count comes from the grid after binding.
			labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
			labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+DS.Tables["StudyPlanInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";

			dateadapter.Dispose();
			DS.Dispose();
			conn.Dispose();
		}
		#endregion
		
		#region 查询事件
		/// <summary>
		/// 查询事件
		/// </summary> 
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search starts again at the first page.
			DataGridInfo.CurrentPageIndex=0; 
			LoadInfo(); 
		} 
		#endregion
		
		#region 部门选择事件
		/// <summary>
		/// 部门选择事件
		/// </summary> 
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strDeptID=DDLDept.SelectedItem.Value; 
			DataGridInfo.CurrentPageIndex=0; 
			LoadInfo();
		}

		#endregion

		#region 数据页事件
		/// <summary>
		/// 首页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LBFirstPage_Click(object sender, System.EventArgs e) 
		{
			DataGridInfo.CurrentPageIndex=0; 
			LoadInfo(); 
		}
		
		/// <summary>
		/// 上页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The guard stops the index going below 0. If LoadInfo throws, the handler falls
				// back to page 0 and loads again, as the other pager handlers do.
				if (DataGridInfo.CurrentPageIndex>0)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1; 
					LoadInfo(); 
				} 
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo(); 
			}
		}

		/// <summary>
		/// 下页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// PageCount is the value left from the last bind, before the new index is applied.
				if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
				{
					DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1; 
					LoadInfo(); 
				}
			} 
			catch 
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo(); 				
			}
		}

		/// <summary>
		/// 末页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Jumps to the last page computed from the previous bind.
				DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1; 
				LoadInfo(); 			
			} 
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo(); 
			}
		}
		#endregion

		#region DataGridInfo动作
		/// <summary>
		/// 数据页变换事件
		/// </summary> 
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try 
			{
				// NewPageIndex comes from the grid's built-in pager.
				DataGridInfo.CurrentPageIndex=e.NewPageIndex; 
				LoadInfo(); 
			}
			catch
			{
				DataGridInfo.CurrentPageIndex=0;
				LoadInfo(); 
			}
		}

		/// <summary>
		/// 数据绑定事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{ 
			// ItemIndex is -1 for the header, footer and pager rows. These rows store the two
			// restore colours on the grid, which the data rows' onmouseout reads back, so every
			// row returns to white after the hover colour.
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex%2==0)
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
			//================

			//设置排序提示
			if (e.Item.ItemType==ListItemType.Header)
				if (ViewState["SortDesc"].ToString()=="desc")
				{ 
					switch (ViewState["SortInfo"].ToString())
					{
						case "CountStudy":
							e.Item.Cells[2].Controls.Add(new LiteralControl("↑"));
							break;
						default:
							e.Item.Cells[2].Controls.Add(new LiteralControl("↑"));
							break;
					} 
				}
				else 
				{ 
					switch (ViewState["SortInfo"].ToString())
					{
						case "CountStudy":
							e.Item.Cells[2].Controls.Add(new LiteralControl("↓"));
							break;
						default:
							e.Item.Cells[2].Controls.Add(new LiteralControl("↓"));
							break;
					} 
				}

			//设置学习进度显示
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				// Cells 6 and 7 are parsed as CountTime and StudyLongTime, and cell 2's text is
				// replaced by the percentage. For example 5400 and 60 give 150.00% in green, while
				// anything under 100 is red.
				double OCT=Convert.ToDouble(e.Item.Cells[6].Text.Trim());
				double SLT=Convert.ToDouble(e.Item.Cells[7].Text.Trim());
				double newD=(OCT/60.0/ SLT)*100.0;
				if (newD>=100) e.Item.Cells[2].Text="<font color=green>"+newD.ToString("0.00")+"%</font>"; 
				else
					e.Item.Cells[2].Text="<font color=red>"+newD.ToString("0.00")+"%</font>";  
			}
		}

		/// <summary>
		/// 表格标题排序动作
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void DataGridInfo_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Each header click flips the direction and takes the clicked column. From the default
			// "desc", the first click sorts ascending; an empty value counts as "desc".
			if ((ViewState["SortDesc"].ToString()=="") || (ViewState["SortDesc"].ToString()=="desc"))
			{
				ViewState["SortDesc"]="asc";
				ViewState["SortInfo"]=e.SortExpression.ToString();  
			}
			else
			{
				ViewState["SortDesc"]="desc";
				ViewState["SortInfo"]=e.SortExpression.ToString();  
			}

			// Sorting returns to the first page before reloading.
			DataGridInfo.CurrentPageIndex=0; 
			LoadInfo(); 
		}  
		#endregion

		#region 页面初始化
		/// <summary>
		/// InitializeComponent wires the control handlers; base.OnInit follows.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.ImgExp.Click += new System.Web.UI.ImageClickEventHandler(this.ImgExp_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGridInfo_SortCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		} 
		#endregion

		/// <summary>
		/// Writes the current filtered rows as CSV. The order is fixed to CountStudy descending,
		/// whatever the grid's sort.
		/// </summary>
		private void ImgExp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSQL="";
			// The file goes under PublicFile in the parent of the current folder and is
			// overwritten on each export.
			string strFileName=Server.MapPath("../")+"\\PublicFile\\ExpStudyInfo.csv";
			string strValue="";
			if (File.Exists(strFileName)) File.Delete(strFileName); 
			// Append mode writes to a fresh file because any old file was deleted just above.
			// GB2312 keeps the Chinese header readable.
			StreamWriter sw = new StreamWriter(strFileName, true, Encoding.GetEncoding("GB2312"));
			sw.WriteLine("学员工号,学员姓名,学习任务名称,学习进度,最后登陆IP,最后学习时间");

			// Same joins and filters as LoadInfo, plus b.UserCode for the first CSV column.
			strSQL="select b.UserCode,c.CountTime/a.StudyLongTime as CountStudy,a.ID,a.PlanName,a.StudyLongTime,b.UserName,c.CountTime,c.LoginIP,c.LastDate from StudyPlanInfo a,UserInfo b,StudyUser c "+
				" where a.ID=c.PlanID and c.UserCode=b.UserCode ";
			if (DDLDept.SelectedItem.Value!="0") strSQL=strSQL+" and b.DeptID in (select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+")";

			if (txtQuery.Text.Trim()!="") strSQL+=" and "+DDLQuery.SelectedItem.Value+" like @QueryText"; 
			if ((strManagPower!="Y") && (strAddPower!="Y"))
			{
				strSQL=strSQL+" and a.ID=0"; 
				Response.Write("<script>alert('学习任务管理权限未开放！')</script>"); 
			}
			else
				if ((strAddPower=="Y") && (strManagPower=="N")) strSQL=strSQL+" and a.InputMan=@InputMan";  

			double CT=0;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open(); 
			SqlCommand sCMD= new SqlCommand(strSQL+" order by CountStudy desc",conn); 
			sCMD.Parameters.Add(new SqlParameter("@InputMan",myUserCode.Value));
			sCMD.Parameters.Add(new SqlParameter("@QueryText","%"+txtQuery.Text.Trim()+"%"));
			SqlDataReader myReader=sCMD.ExecuteReader(CommandBehavior.Default);
			while (myReader.Read())
			{
				CT=Convert.ToDouble(myReader["CountTime"].ToString());
				double SLT=Convert.ToDouble(myReader["StudyLongTime"].ToString()); 
				// Same percentage formula as the grid, so an exported row matches what the grid
				// shows for it.
				double newD=(CT/60.0/ SLT)*100.0;

				CT=Convert.ToDouble(myReader["CountStudy"].ToString().Trim());
				CT=CT*100;

				strValue="";
				// Columns follow the header line's order, and each row ends with a trailing comma
				// after LastDate.
				strValue=strValue+myReader["UserCode"].ToString().Trim()+","; 
				strValue=strValue+myReader["UserName"].ToString().Trim()+",";  
				strValue=strValue+myReader["PlanName"].ToString().Trim()+",";  
				strValue=strValue+newD.ToString("0.00")+"%,"; 
				strValue=strValue+myReader["LoginIP"].ToString().Trim()+","; 
				strValue=strValue+myReader["LastDate"].ToString().Trim()+","; 

				sw.WriteLine(strValue); 
			}
			// The reader is closed before the connection, and the writer is flushed and closed
			// only after all rows are written.
			myReader.Close(); 
			sCMD.Dispose();
			conn.Close(); 
			conn.Dispose();
			sw.Flush();
			sw.Close();
			// Registers a script calling ShowExpInfo on the returned page.
			this.Page.RegisterClientScriptBlock("ExpUserInfo","<script>ShowExpInfo()</script>"); 
		}
	}
}
