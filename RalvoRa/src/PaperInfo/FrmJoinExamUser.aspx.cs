/*
 * Shows the rows of JoinExamTemp (ID, template name, creator, creation time) in a paged DataGrid.
 * A user whose PaperTemple permission is "Y" can delete the checked rows or empty the whole table.
 * Page_Load rejects requests that have no ExamUserCode cookie, decodes the cookies and reads
 * strPower on every request. On the first request it checks objFun.CheckInfo, translates the
 * labels through ConvertGBBig when the style cookie is "Y", and calls LoadInfo. LoadInfo is the
 * one rebind routine: the paging, delete and clear handlers set CurrentPageIndex and then call it.
 * Row IDs are read back from cell 6 of each grid item.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// FrmJoinExamUser 的摘要说明。
	/// </summary>
	public class FrmJoinExamUser : System.Web.UI.Page
	{
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		protected System.Web.UI.WebControls.Image ImageRndPaper; 
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.LinkButton LBDelAll;	
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage; 
		protected System.Web.UI.WebControls.LinkButton LBNextPage;   
		protected System.Web.UI.WebControls.LinkButton LBLastPage; 
		/// <summary>
		/// Holds "N" until Page_Load sets it from the user's PaperTemple value. Only "Y" lets
		/// LoadInfo list rows and lets the delete handlers act.
		/// </summary>
		protected string strPower="N";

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.LBDelAll.Click += new System.EventHandler(this.LBDelAll_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];//如果用户选择记住用户名和密码。则cookie文件中有内容
			// Without a user code the page writes a script that sends the top frame to Index.htm
			// and ends the response, so none of the handlers run.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				//先把用户单位编号解码
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//检测用户是否有权限
				//-------------------------------获取用户权限------------------
				strPower=objFun.GetValues("select PaperTemple from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","PaperTemple");
				//----------------------------------------------------------
				if(!IsPostBack)
				{
					//检查用户合法性.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
					else
					{
						//判断用户利用的风格.
						if(myUserStyle.Value=="Y")
						{
				
							//增加删除的确认信息
							LBDel.Attributes.Add("onclick","javascript:{if("+"confirm('"+objFun.ConvertGBBig("确定删除所有选中信息吗")+"？')=="+"false) return false;}");

							//加载图象



							ImageRndPaper.ImageUrl="../image/BigImg/Head/RandPaperA.gif";
							ImageCustomPaper.ImageUrl="../image/BigImg/Head/UserPaperA.gif";
							ImageCheckPaper.ImageUrl="../image/BigImg/Head/CheckPaperA.gif";
							ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
							ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperB.gif";

							//数据统计
							labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
							labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><b>1</b></font>"+objFun.ConvertGBBig("页");
							//导航按钮
							LBFirstPage.Text=objFun.ConvertGBBig(LBFirstPage.Text);
							LBPrevPage.Text=objFun.ConvertGBBig(LBPrevPage.Text);
							LBNextPage.Text=objFun.ConvertGBBig(LBNextPage.Text);
							LBLastPage.Text=objFun.ConvertGBBig(LBLastPage.Text);
						
							//列头信息
							DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("选中");
							// Cell 6 is not given a header here. LoadInfo and LBDel_Click read
							// each row's ID from it.
							DataGridInfo.Columns[1].HeaderText =objFun.ConvertGBBig("模板名称");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("创建人员");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("创建时间");
							DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("修改");
							DataGridInfo.Columns[5].HeaderText=objFun.ConvertGBBig("查看");

							//修改按钮

							LBSelect.Text=objFun.ConvertGBBig(LBSelect.Text);
							LBDel.Text=objFun.ConvertGBBig(LBDel.Text);
						}
						else
						{
							//增加删除的确认信息
							LBDelAll.Attributes.Add("onclick","javascript:{if(confirm('确定清除所有参考人员模板信息吗？')==false) return false;}");
							LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");
						}
						// LoadInfo runs only when CheckInfo returns "Yes"; on the other path the
						// grid is never bound.
						LoadInfo();
					}
				}
			}
		}

		#region 加载绑定数据信息
		/// <summary>
		/// Queries the templates, binds the grid, writes the record and page counters, and then
		/// wraps each row's look and edit labels in script links. Without permission it shows an
		/// alert and filters the query to ID 0, so the grid is bound to at most that row instead of
		/// the whole table.
		/// </summary>
		private void LoadInfo()
		{
			string strSQL="";

			strSQL="select ID,TemplateName,InputMan,InputTime from JoinExamTemp ";
			
			//如果有权限则加载数据，否则就列出空表格
			if(strPower!="Y")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("试卷模板权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('试卷模板权限未开放！')</script>");
				strSQL+=" where ID=0";
			}
			

			//加入排序

			strSQL+=" order by ID desc ";
            
            string strLocalConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            
			SqlConnection objConn=new SqlConnection(strLocalConn);
            
			// Fill opens the closed connection and closes it again, so objConn is never opened
			// explicitly here.
			SqlDataAdapter myAdapter=new SqlDataAdapter(strSQL,objConn);

			DataSet ds=new DataSet();
			myAdapter.Fill(ds,"TemplatePaper");
			DataGridInfo.DataSource=ds.Tables["TemplatePaper"].DefaultView;
			// The counters are written after DataBind because PageCount is computed from the bound
			// data. The displayed page number is CurrentPageIndex plus one.
			DataGridInfo.DataBind();
			//加载信息统计

			if(myUserStyle.Value=="Y")
			{
				//记录统计
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["TemplatePaper"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				//当前页
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				//当前页
				labNowPage.Text="当前第"+"<font color='#0000C0'><B>"+System.Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+"页";
				//记录统计
				labRescordCount.Text="总共"+"&nbsp;<font color='#0000C0'><b>"+ds.Tables["TemplatePaper"].Rows.Count.ToString()+"</b></font>&nbsp;"+"条记录"+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+"页"+"&nbsp;&nbsp;";
			}

			myAdapter.Dispose();

			ds.Dispose();

			objConn.Close();
			objConn.Dispose();

			System.Web.UI.WebControls.Label labLook;

			System.Web.UI.WebControls.Label labEdit;


			// These links are rebuilt after every bind. Each row's ID text from cell 6 is passed
			// to ShowTempInfo, and to EditTempInfo together with 'Y'.
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				//明细查看
				labLook=(System.Web.UI.WebControls.Label)DataGridInfo.Items[i].FindControl("labLook");
				labLook.Text="<a href='#' onclick=javascript:ShowTempInfo('"+DataGridInfo.Items[i].Cells[6].Text+"');>"+labLook.Text+"</a>";
				//修改连接
				labEdit=(System.Web.UI.WebControls.Label)DataGridInfo.Items[i].FindControl("labEdit");
				labEdit.Text="<a href='#' onclick=javascript:EditTempInfo('"+DataGridInfo.Items[i].Cells[6].Text+"','Y');>"+labEdit.Text+"</a>";
			}
		}

		#endregion

		#region 删除选中的参考人员模板
		/// <summary>
		/// Deletes only the checked rows among the items bound on the current page, running one
		/// parameterized DELETE per row over a single open connection. The checkbox states must be
		/// read before LoadInfo rebinds the grid. Without permission nothing is deleted, but the
		/// grid is still reset to the first page and reloaded.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			if(strPower=="Y")
			{
				string strLocalConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection objConn=new SqlConnection(strLocalConn);
				objConn.Open();
				SqlCommand objCmd=null;
				string strSQL="";
				//删除选中的记录
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					System.Web.UI.WebControls.CheckBox Cbx=(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(Cbx.Checked==true)
					{
						strSQL="delete from  JoinExamTemp where ID=@ID";
						objCmd=new SqlCommand(strSQL,objConn);
						objCmd.Parameters.AddWithValue("@ID",DataGridInfo.Items[i].Cells[6].Text.Trim());
						objCmd.ExecuteNonQuery();
					}
				}
				objConn.Close();
				objConn.Dispose();
			}
			// Going back to page 0 keeps the page index valid after rows are removed.
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
			// The rebound checkboxes start unchecked, so the toggle text goes back to the
			// select-all label.
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}
		#endregion

		#region 删除全部的参考人员资料
		/// <summary>
		/// With permission, truncate removes every row in JoinExamTemp. The grid is then rebound on
		/// the first page.
		/// </summary>
		private void LBDelAll_Click(object sender, System.EventArgs e)
		{
			if(strPower=="Y")
				objFun.ExecuteSql("truncate table JoinExamTemp");
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
			if(myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");
			else
				LBSelect.Text="选中所有";
		}
		#endregion

		#region 当前页面变成第一页
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex =0;
			LoadInfo();
		}
		#endregion

		#region 当前页面变成上一页
		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// This guard keeps the index from going below 0; on the first page, a click does not
			// reload.
			if(DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex =DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}
		#endregion

		#region 当前页面变成下一页
		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// On the last page the index is PageCount-1, so the click is ignored rather than
			// moving past the end.
			if(DataGridInfo.CurrentPageIndex< DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex =DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}
		}
		#endregion

		#region 当前页面变成最后一页
		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// The page index is set to PageCount minus one before LoadInfo rebinds.
			DataGridInfo.CurrentPageIndex =DataGridInfo.PageCount-1;
			LoadInfo();
		}
		#endregion

		#region 数据换页
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Handles the grid's own pager, which reports the target page as NewPageIndex.
			DataGridInfo.CurrentPageIndex =e.NewPageIndex;
			LoadInfo();	
		}
		#endregion

		#region 绑定数据的时候判断是否需要加入Tr属性
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items. For those, the grid gets the oldValue
			// and singleValue attributes that the rows' onmouseout scripts read back. Both are
			// #FFFFFF, so every row returns to white after hover.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				//判断是否为奇数行
				if(e.Item.ItemIndex%2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else	//否则为偶数行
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
		}
		#endregion

		#region 控制对当前页面资料的全部选中和取消所选
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The button's own text serves as the toggle state. Either spelling of the select-all
			// label means "check all"; any other text unchecks every row on the page.
			if(LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					System.Web.UI.WebControls.CheckBox Cbx=(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Disabled checkboxes are skipped, so those rows stay unchecked.
					if(Cbx.Enabled==true)	//判断该记录是否可选
						Cbx.Checked=true;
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
					System.Web.UI.WebControls.CheckBox Cbx=(System.Web.UI.WebControls.CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					Cbx.Checked=false;
				}
				if(myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}

		}
		#endregion
	}
}
