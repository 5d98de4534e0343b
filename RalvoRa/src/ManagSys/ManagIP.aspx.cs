/*
 * Keeps ranges of IP addresses as rows in the Restrict table with Flag 'A' and lists them in a
 * paged grid with a delete link on each row. Page_Load checks the login cookies, reads the
 * ManagSysSet permission on every request, and on the first load binds the grid through
 * LoadIPInfo. ImgButAdd_Click accepts two addresses only if each has four dot-separated numbers
 * from 0 to 255, then inserts the range and writes a SysLogInfo entry. DataGridInfo_DeleteCommand
 * removes a row by the ID in its first cell and logs that too. Adding, deleting and paging all
 * rebind the grid through LoadIPInfo.
 */
namespace RalvoRa.ManagSys
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class ManagIP : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.WebControls.Image ImgManagLogo;
		protected System.Web.UI.WebControls.TextBox txtStartIP;
		protected System.Web.UI.WebControls.TextBox txtEndIP;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labSetIPTip;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.Image ImgSysLog;
		protected System.Web.UI.WebControls.Image RubicTypeDim;
		protected System.Web.UI.WebControls.Image ImgSetSys;

		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();

		string strPower="N";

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
			if (myUserCode==null||myUserCode.Value=="") 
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
				// Read on every request, so the add and delete handlers on a postback test the
				// current permission.
				strPower=objFun.GetValues("select ManagSysSet from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSysSet");
				if (!IsPostBack)
				{										
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						if (myUserStyle.Value=="Y")
						{
							ImgManagTime.ImageUrl="../image/BigImg/Head/SetNotTimeA.gif";											
							ImgManagIP.ImageUrl="../image/BigImg/Head/SetNotIPB.gif";
							ImgExamWarn.ImageUrl="../image/BigImg/Head/ExamWarinInfoA.gif";
							RubicTypeDim.ImageUrl="../image/BigImg/Head/RubicTypeDimA.gif";
							ImgSysLog.ImageUrl="../image/BigImg/Head/SysLogA.gif";

							ImgButAdd.ImageUrl="../image/bigImg/button/butadd.gif";
							labSetIPTip.Text=objFun.ConvertGBBig(labSetIPTip.Text);
							// Column 0 is not renamed here; it holds the row ID that
							// DataGridInfo_DeleteCommand reads.
							DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("起始地址");
							DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("终止地址");
							DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("删除");
							DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
							DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
						}
						LoadIPInfo();
					}
				}
			}
		}

		/// <summary>
		/// Rebinds the grid from a fresh query each time, newest ID first; the grid's
		/// CurrentPageIndex picks which page is shown. The confirm scripts are added after
		/// DataBind, because only then do the row controls exist, and again on every rebind because
		/// each bind creates new rows.
		/// </summary>
		private void LoadIPInfo()
		{
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objCmd=new SqlDataAdapter("select * from [Restrict] where Flag='A' order by ID desc",objConn);
			DataSet objDataSet=new DataSet();
			objCmd.Fill(objDataSet,"Restrict");
			DataGridInfo.DataSource=objDataSet.Tables["Restrict"].DefaultView;
			DataGridInfo.DataBind();
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				// Every data row must hold a LinkButton with ID LBDel, or FindControl returns
				// null.
				LinkButton ClObj=(LinkButton)DataGridInfo.Items[i].FindControl("LBDel");

				if (myUserStyle.Value=="Y")
				{
					ClObj.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除吗")+"？')==false) return false;}");
				}
				else
				{
					ClObj.Attributes.Add("onclick","javascript:{if(confirm('确定删除吗？')==false) return false;}");
				}
			}
			objCmd.Dispose();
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
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);					
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strPower!="Y")
			{
				if (myUserStyle.Value=="Y")
				{				
					Response.Write("<script>alert('"+objFun.ConvertGBBig("系统配置权限未开放")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('系统配置权限未开放！')</script>");
				}				
			}
			else
			{
				if (txtStartIP.Text.Trim()=="")
				{	
					if (myUserStyle.Value=="Y")
					{
						Response.Write("<script>alert('"+objFun.ConvertGBBig("IP地址不可以为空")+"！')</script>");
					}
					else
					{
						Response.Write("<script>alert('IP地址不可以为空！')</script>");
					}
				}
				else if (txtEndIP.Text.Trim()=="")
				{				
					if (myUserStyle.Value=="Y")
					{
						Response.Write("<script>alert('"+objFun.ConvertGBBig("IP地址不可以为空")+"！')</script>");
					}
					else
					{
						Response.Write("<script>alert('IP地址不可以为空！')</script>");
					}
				}
				else
				{
					string ipString=txtStartIP.Text.Trim();
					string[] nums =ipString.Split('.');

					string ipString2=txtEndIP.Text.Trim();
					string[] nums2 =ipString2.Split('.');
					
					if (nums.Length != 4)
					{
						if (myUserStyle.Value=="Y")
						{
							Response.Write("<script>alert('"+objFun.ConvertGBBig("IP地址不合法")+"！')</script>");
						}
						else
						{
							Response.Write("<script>alert('IP地址不合法！')</script>");
						}
					}
					else if (nums2.Length != 4)
					{
						if (myUserStyle.Value=="Y")
						{
							Response.Write("<script>alert('"+objFun.ConvertGBBig("IP地址不合法")+"！')</script>");
						}
						else
						{
							Response.Write("<script>alert('IP地址不合法！')</script>");
						}
					}
					else
					{
						// Checks the parts of both addresses in one pass; a part that is empty,
						// not numeric or outside 0 to 255 in either address shows one alert and
						// returns.
						for (int i = 0; i<nums.Length; i++)
						{
							int part1, part2;
							if(!int.TryParse(nums[i],out part1)||!int.TryParse(nums2[i],out part2)||part1<0||part1>255||part2<0||part2>255)
							{
								if (myUserStyle.Value=="Y")
								{
									Response.Write("<script>alert('"+objFun.ConvertGBBig("IP地址不合法")+"！')</script>");
								}
								else
								{
									Response.Write("<script>alert('IP地址不合法！')</script>");
								}
								return;
							}
						}
					
						int rst=0;

						// ExecuteSql's result is compared with zero; a positive count is taken to
						// mean the range was stored.
						rst=objFun.ExecuteSql("insert into [Restrict](StartSet,EndSet,Flag) values('"+txtStartIP.Text.Trim()+"','"+txtEndIP.Text.Trim()+"','A')");

						if (rst>0)
						{
							// The log row records the user name with quotes doubled and the
							// current time formatted by the server's culture.
							objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加禁用ＩＰ范围！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");

							// The grid is rebound before the text boxes are cleared, so the new
							// range shows at the top of the list.
							LoadIPInfo();
							txtStartIP.Text="";
							txtEndIP.Text="";
						}
						else
						{	
							if (myUserStyle.Value=="Y")
							{
								Response.Write("<script>alert('"+objFun.ConvertGBBig("添加禁用IP地址失败")+"！')</script>");
							}
							else
							{
								Response.Write("<script>alert('添加禁用IP地址失败！')</script>");
							}
						}	
					}
				}
			}

		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (strPower!="Y")
			{	
				if (myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("系统综合设置权限未开放")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('系统综合设置权限未开放！')</script>");
				}
			}
			else
			{
				// The first cell must hold the numeric row ID as plain text, or Convert.ToInt32
				// throws.
				int delID=Convert.ToInt32(e.Item.Cells[0].Text);
				objFun.ExecuteSql("Delete from [Restrict]  where ID="+delID);
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除禁用ＩＰ范围！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
				// When the deleted row was the only one on a page after the first, the page steps
				// back one, because that page no longer exists; with ten rows a page, deleting the
				// eleventh and last row moves from page index 1 to 0.
				if (DataGridInfo.Items.Count==1 && DataGridInfo.CurrentPageIndex>0)
				{
					DataGridInfo.CurrentPageIndex--;
				}
				LoadIPInfo();
			}
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Sets the new page before rebinding, because LoadIPInfo binds whatever page
			// CurrentPageIndex names.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadIPInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items; that branch sets the oldValue
			// and singleValue attributes on the grid that the row mouseout scripts read back.
			if (e.Item.ItemIndex != -1)
			{
				e.Item.Attributes["onmouseover"]= "this.bgColor='#ebf5fa'"; 
				// Every data row gets the same hover color and a white background; even rows
				// restore from singleValue and odd rows from oldValue, and both hold white.
				if (e.Item.ItemIndex%2==0) 
				{
					e.Item.Attributes["bgcolor"]="#FFFFFF";
					e.Item.Attributes["onmouseout"]="this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')";
				} 
				else 
				{
					e.Item.Attributes["bgcolor"]="#FFFFFF";
					e.Item.Attributes["onmouseout"]="this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')";
				}
			}
			else
			{
				DataGridInfo.Attributes["oldValue"]="#FFFFFF";
				DataGridInfo.Attributes["singleValue"]="#FFFFFF";
			} 
		}
	}

}
