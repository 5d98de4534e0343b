/*
 * Shows one survey, identified by the ID query value, and records the current user's votes. On the
 * first request, LoadDCInfo reads the survey row and decides whether the vote button and the
 * result link appear. LoadItemList binds the survey's items, and DataGridA_ItemDataBound turns
 * each item's '#'-separated options into a radio list or a checkbox list. On submit,
 * ImgButAdd_Click checks again whether the user has already voted and requires an answer for every
 * item. It then runs one batch of INSERTs into DCUser and redirects to LookResult.aspx. The grid
 * rows and their lists come back from view state on the postback, because Page_Load binds only on
 * the first request.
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

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// LookQuestInfo 的摘要说明。
	/// </summary>
	public class LookQuestInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labQuest;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labTitleInfo;
		protected System.Web.UI.WebControls.DataGrid DataGridA;		
		protected System.Web.UI.WebControls.Label labEndTime;
		protected System.Web.UI.WebControls.Label labIsIP;
		protected System.Web.UI.WebControls.Label labDCUserCode;
		protected System.Web.UI.WebControls.Label labIsAnyUser;
		protected System.Web.UI.WebControls.Label labIsLook;
		protected System.Web.UI.WebControls.HyperLink HLLook;

		//调用类的方法所用到的参量的定义
		private HttpCookie myUserCode=null; 
		private HttpCookie myUserName=null; 
		private HttpCookie myUserSex=null; 
		private HttpCookie myDeptID=null; 
		private HttpCookie myUserStyle=null; 
		private PublicFun objFun=new PublicFun();   //调用类的方法所用到的变量的定义
		//外部传参的定义
		private string strID="0";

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
			// Converting to an int first means a missing ID becomes "0" and a non-numeric ID
			// throws before any SQL is built.
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			//检验是否有进入该功能的权限
			if(myUserCode==null || myUserCode.Value=="")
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

				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// If the confirm dialog returns false, the client-side click is cancelled,
						// so no postback or vote takes place.
						ImgButAdd.Attributes.Add("onclick","javascript:{if(confirm('确定进行投票,确定后将无法修改？')==false) return false;}");
						LoadDCInfo();
						LoadItemList();
					}
				}
			}

		}

		/// <summary>
		/// Binds every DCItem row of this survey. The data must be bound before the submit
		/// postback, because ImgButAdd_Click reads the rows rebuilt from view state.
		/// </summary>
		private void LoadItemList()
		{		
			//创建连接字符串
			((Control)DataGridA).Visible=true;
			string strSql="select * from DCItem where DCID="+strID;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnectionInfo=new SqlConnection(strConn);
			SqlDataAdapter myCommandInfo=new SqlDataAdapter(strSql, myConnectionInfo);
			System.Data.DataSet myDataSetInfo=new System.Data.DataSet();
			myCommandInfo.Fill(myDataSetInfo, "OnlineQuest");
			DataGridA.DataSource=myDataSetInfo.Tables["OnlineQuest"].DefaultView;
			DataGridA.DataBind();
		}

		

		/// <summary>
		/// The order matters here: the vote button is turned on only when the user has no DCUser
		/// row for this survey, and the later checks can only hide it again. strSql first holds the
		/// found vote ID, and a non-empty value also shows the result link. It is overwritten by
		/// the IP lookup only after that use.
		/// </summary>
		private void LoadDCInfo()
		{
			string strSql="";	
			//查询该用户是否已投票
			strSql=objFun.GetValues("select ID from DCUser where DCID="+strID+" and ChooseUserCode='"+myUserCode.Value.Replace("'","''")+"'","ID");
			if(strSql.Trim()=="")
				((Control)ImgButAdd).Visible=true;

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnectionInfo=new SqlConnection(strConn);
			myConnectionInfo.Open();
			string cmdText="select ID,TitleInfo,EndTime,DCUserCode,DCUserName,IsAnyUser,IsLook,IsIP,CreatUser,CreatTime,Status from OnlineDC where ID="+strID;	
			SqlCommand myCommandInfo=new SqlCommand(cmdText,myConnectionInfo);
			// CloseConnection makes closing the reader also close the connection.
			SqlDataReader myDataReaderInfo=myCommandInfo.ExecuteReader(CommandBehavior.CloseConnection);
			if(myDataReaderInfo.Read())
			{
				HLLook.NavigateUrl="LookResult.aspx?ID="+strID;
				labTitleInfo.Text=myDataReaderInfo["TitleInfo"].ToString();
				labEndTime.Text=myDataReaderInfo["EndTime"].ToString();
				labIsIP.Text=myDataReaderInfo["IsIP"].ToString();
				labDCUserCode.Text=myDataReaderInfo["DCUserCode"].ToString();
				labIsAnyUser.Text=myDataReaderInfo["IsAnyUser"].ToString();
				labIsLook.Text=myDataReaderInfo["IsLook"].ToString();				
				// A survey whose Status is "C" takes no votes.
				if(myDataReaderInfo["Status"].ToString()=="C")
					((Control)ImgButAdd).Visible=false ;
				// Unless DCUserCode contains the "所有人员" (all staff) marker, the user code must
				// appear wrapped in commas. For example, ",u1,u2," allows u2 but not u, because
				// ",u," is not in it.
				if(myDataReaderInfo["DCUserCode"].ToString().Trim().IndexOf("所有人员")==-1 && myDataReaderInfo["DCUserCode"].ToString().Trim().IndexOf(","+myUserCode.Value+",")==-1)
					((Control)ImgButAdd).Visible=false ;										
				// Results can be seen when the survey allows viewing (IsLook "Y") or when this
				// user has already voted.
				if(myDataReaderInfo["IsLook"].ToString().Trim()=="Y")
					((Control)HLLook).Visible=true;
				else if(strSql!="")
					((Control)HLLook).Visible=true;
				//判断是否需要控制IP
				string strMyIp=Convert.ToString(Request.ServerVariables["Remote_Addr"]);
				// When IsIP is "Y", only one vote is allowed per remote address: any earlier
				// DCUser row for this survey with the same IP hides the button.
				if(myDataReaderInfo["IsIP"].ToString().Trim()=="Y")
				{
					strSql=objFun.GetValues("select ID from DCUser where DCID="+strID+" and ChooseIP='"+strMyIp+"'","ID");
					if(strSql!="")
					{
						((Control)ImgButAdd).Visible=false;
						Response.Write("<script>alert('此IP已投票，无法再进行投票！')</script>");
					}							
				}
			}
			myDataReaderInfo.Close();
			myCommandInfo.Dispose();
			myConnectionInfo.Close();
			myConnectionInfo.Dispose();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGridA.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridA_ItemDataBound);
			this.ImgButAdd.Click+=new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs the per-user vote check again at submit time, so a second submission is refused
		/// even if the button was still shown.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			/***************************************************************判断是否已投票*/
			string strSql="select ID from DCUser where DCID="+strID+" and ChooseUserCode='"+myUserCode.Value.Replace("'","''")+"'";			
			string strFileID=objFun.GetValues(strSql,"ID");
			if(strFileID.Trim()!="")
			{
				Response.Write("<script>alert('您已经投票，无法再进行投票！')</script>");	
				return;
			}
			/***************************************************************判断是否已投票*/
			//构造投票SQL语句
			string strUpSql="";
			string strTmp="";
			string strIP=Convert.ToString(Request.ServerVariables["Remote_Addr"]);
			// Builds one INSERT per grid row, and stops with an alert as soon as any single- or
			// multi-choice list has nothing selected.
			for(int iu=0;iu<DataGridA.Items.Count;iu++)
			{
				//获取投票项目ID
				RadioButtonList rblA=((RadioButtonList)DataGridA.Items[iu].FindControl("RBLAData"));
				CheckBoxList cblB=((CheckBoxList)DataGridA.Items[iu].FindControl("CBLBData"));
				System.Web.UI.WebControls.Label labID=((System.Web.UI.WebControls.Label)DataGridA.Items[iu].FindControl("labID"));				
				//判断输出为单选时值是否正常
				if(rblA.Visible)
				{
					if(rblA.SelectedIndex==-1)
					{
						Response.Write("<script>alert('投票选项有未选择项！')</script>");	
						return;
					}
					// The value is the option's position from ItemDataBound, as text.
					strTmp=rblA.SelectedItem.Value;
				}
				//判断输出为多选时值是否正常
				if(cblB.Visible)
				{
					if(cblB.SelectedIndex==-1)
					{
						Response.Write("<script>alert('投票选项有未选择项！')</script>");	
						return;
					}
					// Chosen multi-choice positions are joined with a trailing '#': picking
					// options 0 and 2 stores "0#2#".
					strTmp="";
					for(int i=0;i<cblB.Items.Count;i++)
						if(cblB.Items[i].Selected)
							strTmp=strTmp+cblB.Items[i].Value+"#";
				}
				// Each statement ends with ';', so all the items' rows are sent together in a
				// single ExecuteSql call.
				strUpSql=strUpSql+"insert into DCUser(DCID,ItemID,ChooseValue,ChooseUserCode,ChooseUserName,ChooseIP) values("+strID+","+labID.Text+",'"+strTmp+"','"+myUserCode.Value.Replace("'","''")+"','"+myUserName.Value.Replace("'","''")+"','"+strIP+"');";						
			}
			//执行构造的SQL语句
			if(strUpSql.Trim().Length>1)
			{
				objFun.ExecuteSql(strUpSql);
				Response.Redirect("LookResult.aspx?ID="+Convert.ToInt32(strID));
			}
		}

		/// <summary>
		/// A labIsSing value of "N" shows the radio list; any other value shows the checkbox list.
		/// </summary>
		private void DataGridA_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				System.Web.UI.WebControls.Label labItemInfo=((System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labItemInfo"));
				System.Web.UI.WebControls.Label labIsSing=((System.Web.UI.WebControls.Label)e.Item.Cells[0].FindControl("labIsSing"));
				System.Web.UI.WebControls.RadioButtonList rblA=((RadioButtonList)e.Item.Cells[0].FindControl("RBLAData"));
				System.Web.UI.WebControls.CheckBoxList cblB=((System.Web.UI.WebControls.CheckBoxList)e.Item.Cells[0].FindControl("CBLBData"));
				//初始化选择项
				if(labIsSing.Text.Trim()=="N")
				{
					rblA.Visible=true;
					cblB.Visible=false;
				}
				else
				{
					rblA.Visible=false;
					cblB.Visible=true;
				}
				string strOption=labItemInfo.Text.Trim();
				// Blank pieces are skipped, but each option keeps the index of its piece. For
				// example, "A##B" gives A the value "0" and B the value "2".
				string[] varRowOption=strOption.Split('#');
				for(int i=0;i<varRowOption.Length;i++)
					if(varRowOption[i].Trim()!="")
					{
						System.Web.UI.WebControls.ListItem lsItem=new System.Web.UI.WebControls.ListItem(varRowOption[i],i.ToString());
						if(rblA.Visible)
							rblA.Items.Add(lsItem);
						else
							cblB.Items.Add(lsItem);
					}
			}		
		}

	}
}
