/*
 * Serves a form that creates, edits or deletes a ZXTCInfo record together with its ZXTCItem option
 * rows. Page_Load requires the ExamUserCode cookie and reads the record ID from the request. When
 * that ID is not "0", it fills the form through LoadInfo. ImgButAdd_Click and ImgButOutput_Click
 * validate the same inputs, update or insert the main row, rebuild its option rows and redirect to
 * ZXTCGLList.aspx. They differ in the Flag they write: 'A' for the first and 'B' for the second.
 * RBLIsChooed_SelectedIndexChanged switches between RowItem and RowUserOrDept, and the visible row
 * decides which branch the save handlers take.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;


namespace RalvoRa.OnLineInter
{
	public class NewZXTCInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labEditPollTip;
		protected System.Web.UI.WebControls.Label labTitleTip;
		protected System.Web.UI.WebControls.TextBox txtTitleInfo;
		protected System.Web.UI.WebControls.Label labItemTip;
		protected System.Web.UI.WebControls.Label labAnonyTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsAnony;
		protected System.Web.UI.WebControls.Label labIsAllLookTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsAllLook;
		protected System.Web.UI.WebControls.Label labAddUserTip;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.ImageButton ImgButOutput;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtAllowNum;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// A "Y" value shows RowItem and hides RowUserOrDept; any other value does the reverse.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RBLIsChooed;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RadioButtonList RBLUserOrDept;
		/// <summary>
		/// Both save handlers read this row's visibility. When it is visible, option rows are saved
		/// and IsChoosed is written as 'Y'.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow RowItem;
		protected System.Web.UI.HtmlControls.HtmlTableRow RowUserOrDept;
		protected System.Web.UI.WebControls.Label labPaperUseDate;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.DropDownList DDLStartH;
		protected System.Web.UI.WebControls.DropDownList DDLStartM;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList DDLEndH;
		protected System.Web.UI.WebControls.DropDownList DDLEndM;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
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
			// Convert.ToInt32 turns a missing ID into 0, which selects new-record mode below, and
			// throws on non-numeric text, so the text passed to CheckString is always an integer.
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			// Without the user-code cookie, the page sends script that moves the top window to
			// Index.htm. Response.End then stops the request, so nothing below runs.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values arrive URL-encoded. Decoding them here gives plain text to the
				// myUserStyle "Y" comparison and to the CreatUser value written by the save
				// handlers.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				if(!IsPostBack)
				{
					// Defaults are set only on the first request, so a postback keeps the dates
					// the user typed. The window starts today and ends seven days later.
					txtStartDate.Text=System.DateTime.Now.ToShortDateString();
					txtEndDate.Text=System.DateTime.Now.AddDays(7).ToShortDateString();
					// The form is prepared only when objFun.CheckInfo() returns "Yes"; otherwise
					// the page shows an alert and the controls keep their markup defaults.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// RowUserOrDept starts hidden; LoadInfo or the RBLIsChooed handler can
						// show it later.
						RowUserOrDept.Visible=false;
						// The confirm runs in the browser before the postback. Returning false
						// cancels the click, so ImgButOutput_Click does not run when the user
						// cancels.
						ImgButOutput.Attributes.Add("onclick","javascript:{if(confirm('发布后将无法修改，确定要发布吗？')==false) return false;}");
						// Delete is offered only for an existing record, because ImgButDel_Click
						// deletes by strID.
						if(strID != "0")
						{
							ImgButDel.Visible=true;
							ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
							LoadInfo();
						}
						else
							ImgButDel.Visible=false;
					}
				}
			}
		}

		/// <summary>
		/// Reads one ZXTCInfo row with Flag 'A' and copies it into the controls and page fields. A
		/// row saved with Flag 'B' by ImgButOutput_Click, or an unknown ID, matches nothing and
		/// leaves the form as initialised. CommandBehavior.CloseConnection ties the connection to
		/// the reader, so closing the reader also closes the connection.
		/// </summary>
		private void LoadInfo()
		{
			string connectionString = ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(connectionString);
			Conn.Open();
			SqlCommand MyCmd = new SqlCommand("select IsChoosed,IsDept,AllowNum,TitleInfo,IsAnony,IsAllLook,AllowUserCode,AllowUserName from ZXTCInfo where Flag='A' and ID="+strID,Conn);
			SqlDataReader MyReader=MyCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if(MyReader.Read())
			{
				// Clearing the selection first ensures that only the stored value ends up selected
				// in each list.
				RBLIsAnony.SelectedIndex=-1;
				RBLIsAllLook.SelectedIndex=-1;
				txtTitleInfo.Text=MyReader["TitleInfo"].ToString();
				txtAllowNum.Text=MyReader["AllowNum"].ToString();
				RBLIsAnony.Items.FindByValue(MyReader["IsAnony"].ToString()).Selected=true;
				RBLIsAllLook.Items.FindByValue(MyReader["IsAllLook"].ToString()).Selected=true;
				
				// The save handlers store these lists wrapped in commas, e.g. ",u1,u2,".
				// Substring(1, Length-2) strips the first and last character, giving "u1,u2".
				strReUserName=MyReader["AllowUserName"].ToString().Substring(1,MyReader["AllowUserName"].ToString().Length-2);
				strReUserCode=MyReader["AllowUserCode"].ToString().Substring(1,MyReader["AllowUserCode"].ToString().Length-2);
				
				// IsChoosed 'Y' means the record has its own option rows. Otherwise the stored
				// IsDept value picks the RBLUserOrDept entry.
				if(MyReader["IsChoosed"].ToString()=="Y")
				{
					RowItem.Visible=true;
					RowUserOrDept.Visible=false;
					// GetValues returns the item names as one string. When that string is
					// non-empty its last character is dropped, and strItemCode gets the same text
					// as strItemName.
					strItemName=objFun.GetValues("select ItemName from ZXTCItem where UPID="+strID);
					if(strItemName.Length>0)
						strItemName=strItemName.Substring(0,strItemName.Length-1);
					strItemCode=strItemName;
				}
				else
				{
					RowItem.Visible=false;
					RowUserOrDept.Visible=true;
					RBLUserOrDept.SelectedIndex=-1;
					RBLUserOrDept.Items.FindByValue(MyReader["IsDept"].ToString()).Selected=true;
				}
			}
			MyReader.Close();
			Conn.Close();
			Conn.Dispose();
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
		/// it's becomes it''s. Null is returned unchanged.
		/// </summary>
		private static string SqlText(string strValue)
		{
			if(strValue==null)
				return strValue;
			return strValue.Replace("'","''");
		}

		/// <summary>
		/// Defaults kept until LoadInfo or a save handler overwrites them for the current request.
		/// </summary>
		protected string strReUserName="所有人员";
		protected string strReUserCode="所有人员";
		protected string strItemName="";
		protected string strItemCode="";
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Holds "0" for a new record. Page_Load replaces it on every request, postbacks included,
		/// from the ID parameter.
		/// </summary>
		private string strID="0";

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
			this.RBLIsChooed.SelectedIndexChanged += new System.EventHandler(this.RBLIsChooed_SelectedIndexChanged);
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.ImgButOutput.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButOutput_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Validates the form and saves the record with Flag 'A', the only flag LoadInfo reads
		/// back, so the record can be reopened for editing. Each failed check writes one alert and
		/// leaves the form for correction. Only a full pass reaches the redirect.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strReUserName="",strReUserCode="",strItemName="",strItemCode="";
			string IfOK="Y",IsDept="N";
			DateTime dtStart,dtEnd;
			// txtusername and txtname are read from the raw posted form, not from server controls.
			// Copying them into the page fields keeps the selection for the re-rendered page after
			// an alert.
			strReUserCode=Request.Form["txtusername"].ToString();
			strReUserName=Request.Form["txtname"].ToString();
			this.strReUserName=strReUserName;
			this.strReUserCode=strReUserCode;

			if(txtTitleInfo.Text.Trim()=="")
				Response.Write("<script>alert('请输入推荐主题！')</script>");
			else
			{
				// RowItem's visibility, set by LoadInfo or the RBLIsChooed handler, chooses
				// between two modes: typed options (IfOK 'Y'), or a RBLUserOrDept choice stored in
				// IsDept.
				if(RowItem.Visible)
				{
					if(Request.Form["txtItemName"].ToString()=="")
					{
						Response.Write("<script>alert('请输入推荐选项！')</script>");
						return;
					}
					strItemCode=Request.Form["txtItemCode"].ToString();
					strItemName=Request.Form["txtItemName"].ToString();
					this.strItemName=strItemName;
					this.strItemCode=strItemCode;

					IfOK="Y";
					IsDept="N";
				}
				else
				{
					if(RBLUserOrDept.SelectedIndex==-1)
					{
						Response.Write("<script>alert('请选择自选类别信息！')</script>");
						return;
					}
					IfOK="N";
					IsDept=RBLUserOrDept.SelectedItem.Value;
				}

				string strSql="";
				// The checks run in this order and stop at the first failure. The date check
				// compares only the text of txtStartDate and txtEndDate, so a same-day window
				// passes whatever hours and minutes are picked. When myUserStyle is "Y", the
				// message goes through ConvertGBBig.
				if(txtAllowNum.Text.Trim()=="")
					Response.Write("<script>alert('请输入推荐数量限制！')</script>");
				else if(strReUserCode=="")
					Response.Write("<script>alert('请选择投票参与人员！')</script>");
				else if(RowItem.Visible && strItemCode=="")
					Response.Write("<script>alert('请选择推荐选项信息！')</script>");
				else if(!DateTime.TryParse(txtStartDate.Text,out dtStart) || !DateTime.TryParse(txtEndDate.Text,out dtEnd) || dtStart>dtEnd)
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("有效期限不合法")+"！')</script>");
					else
						Response.Write("<script>alert('有效期限不合法！')</script>");
				else
				{
					///开始日期开始
					string StartDate=txtStartDate.Text.Trim()+" "+DDLStartH.SelectedItem.Value+":"+DDLStartM.SelectedItem.Value+":00";
					///开始日期结束
					///结束日期开始
					string EndDate=txtEndDate.Text.Trim()+" "+DDLEndH.SelectedItem.Value+":"+DDLEndM.SelectedItem.Value+":00";
					///结束日期结束
					strSql="";
					// UPID is the ZXTCInfo ID that the option rows point at: strID for an update,
					// the new identity for an insert.
					int UPID=0;
					// For an existing record, the update and the deletion of its old ZXTCItem rows
					// run in one batch, so the loop below rebuilds the options from scratch. A
					// record switched to RBLUserOrDept mode is left with none. The user lists are
					// wrapped in leading and trailing commas, which LoadInfo strips.
					if(strID!="0")
					{
						strSql="update ZXTCInfo set StartTime='"+SqlText(StartDate)+"',EndTime='"+SqlText(EndDate)+
							"',TitleInfo='"+objFun.CheckString(txtTitleInfo.Text)+"',IsAnony='"+RBLIsAnony.SelectedItem.Value+"',AllowNum='"+SqlText(txtAllowNum.Text.Trim())+"',"+
							"IsAllLook='"+RBLIsAllLook.SelectedItem.Value+"',Flag='A',AllowUserCode=',"+SqlText(strReUserCode)+",',"+
							"AllowUserName=',"+SqlText(strReUserName)+",',CreatUser='"+SqlText(myUserName.Value)+"',CreatTime='"+System.DateTime.Now.ToShortDateString()+
							"',IsChoosed='"+IfOK+"',IsDept='"+IsDept+"' where ID="+strID;
						objFun.ExecuteSql(strSql+";Delete from ZXTCItem where UPID="+strID);
						UPID=Convert.ToInt32(strID);
					}
					else
					{
						// SET NOCOUNT ON suppresses the insert's row-count message, and SELECT
						// @@IDENTITY ends the batch with the new row's ID. GetSqlID's result
						// becomes UPID.
						strSql="SET NOCOUNT ON;Insert Into ZXTCInfo(InputIP,InputTime,StartTime,EndTime,LostUser,TitleInfo,IsAnony,IsAllLook,Flag,AllowUserCode,AllowUserName,"+
							"AllowNum,CreatUser,CreatTime,IsChoosed,IsDept) values('','','"+SqlText(StartDate)+"','"+SqlText(EndDate)+"','','"+objFun.CheckString(txtTitleInfo.Text)+"','"+RBLIsAnony.SelectedItem.Value+"','"+RBLIsAllLook.SelectedItem.Value+
							"','A',',"+SqlText(strReUserCode)+",',',"+SqlText(strReUserName)+",','"+SqlText(txtAllowNum.Text.Trim())+"','"+SqlText(myUserName.Value)+"','"+System.DateTime.Now.ToShortDateString()+
							"','"+IfOK+"','"+IsDept+"');SELECT @@IDENTITY";
						UPID=objFun.GetSqlID(strSql);
					}
					if(IfOK=="Y")
					{
						// Each comma-separated name is trimmed and becomes one ZXTCItem row with
						// SumNum '0'; for example, "A, B" yields rows "A" and "B". An empty piece,
						// as in "A,,B", is still inserted.
						string[] TempBuffer=strItemName.Split(',');
						for(int i=0;i<TempBuffer.Length;i++)
						{
							objFun.ExecuteSql("Insert into ZXTCItem(ItemName,UPID,SumNum,RecordUser,InputIP,InputTime) values('"+SqlText(TempBuffer[i].Trim())+
								"','"+UPID+"','0','','','')");
						}
					}
					
					// The redirect ends the request, so the form is rendered again only after a
					// failed check.
					Response.Redirect("ZXTCGLList.aspx");
				}
			}
		}

		/// <summary>
		/// Removes the record and all its option rows in one batch, using strID as Page_Load
		/// reparsed it from the request on this postback.
		/// </summary>
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			objFun.ExecuteSql("Delete from ZXTCInfo where ID="+strID+";Delete from ZXTCItem where UPID="+strID);
			Response.Redirect("ZXTCGLList.aspx");
		}

		/// <summary>
		/// Performs the same validation and save as ImgButAdd_Click, except that it writes Flag
		/// 'B'. LoadInfo does not read that flag, and the option rows this handler inserts leave
		/// InputIP and InputTime unset.
		/// </summary>
		private void ImgButOutput_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string IfOK="Y",IsDept="N";
			DateTime dtStart,dtEnd;
			string strReUserCode="",strReUserName="",strItemCode="",strItemName="";
			strReUserCode=Request.Form["txtusername"].ToString();
			strReUserName=Request.Form["txtname"].ToString();
			this.strReUserName=strReUserName;
			this.strReUserCode=strReUserCode;

			if(txtTitleInfo.Text.Trim()=="")
				Response.Write("<script>alert('请输入推荐主题！')</script>");
			else
			{
				if(RowItem.Visible)
				{
					if(Request.Form["txtItemName"].ToString()=="")
					{
						Response.Write("<script>alert('请输入推荐选项！')</script>");
						return;
					}
					IfOK="Y";
					IsDept="N";

					strItemCode=Request.Form["txtItemCode"].ToString();
					strItemName=Request.Form["txtItemName"].ToString();
					this.strItemName=strItemName;
					this.strItemCode=strItemCode;
				}
				else
				{
					if(RBLUserOrDept.SelectedIndex==-1)
					{
						Response.Write("<script>alert('请选择自选类别信息！')</script>");
						return;
					}
					IfOK="N";
					IsDept=RBLUserOrDept.SelectedItem.Value;
				}

				string strSql="";
				if(txtAllowNum.Text.Trim()=="")
					Response.Write("<script>alert('请输入推荐数量限制！')</script>");
				else if(strReUserCode=="")
					Response.Write("<script>alert('请选择投票参与人员！')</script>");
				else if(RowItem.Visible && strItemCode=="")
					Response.Write("<script>alert('请选择推荐选项信息！')</script>");
				else if(!DateTime.TryParse(txtStartDate.Text,out dtStart) || !DateTime.TryParse(txtEndDate.Text,out dtEnd) || dtStart>dtEnd)
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("有效期限不合法")+"！')</script>");
					else
						Response.Write("<script>alert('有效期限不合法！')</script>");
				else
				{
					///开始日期开始
					string StartDate=txtStartDate.Text.Trim()+" "+DDLStartH.SelectedItem.Value+":"+DDLStartM.SelectedItem.Value+":00";
					///开始日期结束
					///结束日期开始
					string EndDate=txtEndDate.Text.Trim()+" "+DDLEndH.SelectedItem.Value+":"+DDLEndM.SelectedItem.Value+":00";
					///结束日期结束
					strSql="";
					int UPID=0;
					if(strID!="0")
					{
						strSql="update ZXTCInfo set StartTime='"+SqlText(StartDate)+"',EndTime='"+SqlText(EndDate)+
							"',TitleInfo='"+objFun.CheckString(txtTitleInfo.Text)+"',IsAnony='"+RBLIsAnony.SelectedItem.Value+"',AllowNum='"+SqlText(txtAllowNum.Text.Trim())+"',"+
							"IsAllLook='"+RBLIsAllLook.SelectedItem.Value+"',Flag='B',AllowUserCode=',"+SqlText(strReUserCode)+",',"+
							"AllowUserName=',"+SqlText(strReUserName)+",',CreatUser='"+SqlText(myUserName.Value)+"',CreatTime='"+System.DateTime.Now.ToShortDateString()+
							"',IsChoosed='"+IfOK+"',IsDept='"+IsDept+"' where ID="+strID;
						objFun.ExecuteSql(strSql+";Delete from ZXTCItem where UPID="+strID);
						UPID=Convert.ToInt32(strID);
					}
					else
					{
						strSql="SET NOCOUNT ON;Insert Into ZXTCInfo(InputIP,InputTime,StartTime,EndTime,LostUser,TitleInfo,IsAnony,IsAllLook,Flag,AllowUserCode,AllowUserName,"+
							"AllowNum,CreatUser,CreatTime,IsChoosed,IsDept) values('','','"+SqlText(StartDate)+"','"+SqlText(EndDate)+"','','"+objFun.CheckString(txtTitleInfo.Text)+"','"+RBLIsAnony.SelectedItem.Value+"','"+RBLIsAllLook.SelectedItem.Value+
							"','B',',"+SqlText(strReUserCode)+",',',"+SqlText(strReUserName)+",','"+SqlText(txtAllowNum.Text.Trim())+"','"+SqlText(myUserName.Value)+"','"+System.DateTime.Now.ToShortDateString()+
							"','"+IfOK+"','"+IsDept+"');SELECT @@IDENTITY";
						UPID=objFun.GetSqlID(strSql);
					}
					if(IfOK=="Y")
					{
						string[] TempBuffer=strItemName.Split(',');
						for(int i=0;i<TempBuffer.Length;i++)
						{
							objFun.ExecuteSql("Insert into ZXTCItem(ItemName,UPID,SumNum,RecordUser) values('"+SqlText(TempBuffer[i].Trim())+
								"','"+UPID+"','0','')");
						}
					}
					
					Response.Redirect("ZXTCGLList.aspx");
				}
			}
		}

		/// <summary>
		/// A "Y" selection makes the save handlers store option rows. Any other selection makes
		/// them store the RBLUserOrDept choice in IsDept instead.
		/// </summary>
		private void RBLIsChooed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(RBLIsChooed.SelectedItem.Value=="Y")
			{
				RowItem.Visible=true;
				RowUserOrDept.Visible=false;
			}
			else
			{
				RowItem.Visible=false;
				RowUserOrDept.Visible=true;
			}
		}
	}
}
