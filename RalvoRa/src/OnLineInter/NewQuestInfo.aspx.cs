/*
 * Creates or edits one survey record in the OnlineDC table. Page_Load reads the login cookies and
 * sends visitors without a user-code cookie to Index.htm. On first display it fills the form from
 * the record named by the ID request value when that is not zero. ImgButAdd_Click validates the
 * title, end date and chosen participants, then updates that record or inserts a new one, and
 * finally stores the title through a parameterised command. The field strID links both steps: it
 * chooses update or insert, and after an insert it holds the new row's ID so the title lands on
 * that row.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;



namespace RalvoRa.OnLineInter
{
	public class NewQuestInfo : System.Web.UI.Page
	{
		#region 控件的定义
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtTitleInfo;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsAnony;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsAllLook;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labEditPollTip;
		protected System.Web.UI.WebControls.Label labTitleTip;
		protected System.Web.UI.WebControls.Label labSingleTip;
		protected System.Web.UI.WebControls.Label labAnonyTip;
		protected System.Web.UI.WebControls.Label labIsAllLookTip;
		protected System.Web.UI.WebControls.Label labEndDateTip;
		protected System.Web.UI.WebControls.Label labAddUserTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsIP;
		
		#endregion
		
		#region 变量定义
		/// <summary>
		/// Shown until replaced, either by the stored participant lists in LoadInfo or by the
		/// posted form values in ImgButAdd_Click.
		/// </summary>
		protected string strReUserName="所有人员";
		protected string strReUserCode="所有人员";
		HttpCookie  myUserCode = null;
		HttpCookie  myUserName = null;
		HttpCookie  myUserSex = null;
		HttpCookie  myDeptID = null;
		HttpCookie  myUserStyle = null;
		PublicFun objFun=new PublicFun();
		string strID="0";
		
		#endregion
		
		#region 窗体初始加载事件
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Each new HttpCookie is overwritten at once, so what remains is the request's cookie,
			// or null when the browser did not send it.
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
			
			// Convert.ToInt32 turns a missing ID (null) into 0, so no ID means a new survey; ID=15
			// gives "15", and non-numeric text throws a FormatException.
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			
			// Only the user-code cookie is checked; the script moves the top window to Index.htm,
			// and Response.End stops the rest of the page.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The cookie values are stored URL-encoded and are decoded in place before use.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);			
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);			
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);			
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);			
				
				if (!IsPostBack)
				{
					// When CheckInfo does not return "Yes", an alert is written and loading stops,
					// so the form stays empty even when an ID was given.
					if (objFun.CheckInfo()!="Yes")
					{
							Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
							return;
					}
					// Runs only on the first request; on postback the controls keep their own
					// posted or view-state values.
					if (strID!="0")LoadInfo();
				}
			}
			
		}
		
		private void LoadInfo()
		{
			
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection ConnData=new SqlConnection(strConn);
			ConnData.Open();
			// Only rows with Status 'A' are loaded. CloseConnection ties the connection's lifetime
			// to the reader.
			SqlCommand Cmd=new SqlCommand("select ID,TitleInfo,EndTime,DCUserCode,DCUserName,IsAnyUser,IsLook,IsIP,CreatUser,CreatTime,Status from OnlineDC where Status='A' and ID="+strID,ConnData);
			SqlDataReader my=Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

			if (my.Read()==true)
			{
				// Selections are cleared first so that the stored value becomes the only selected
				// item in each list.
				RBLIsIP.SelectedIndex=-1;
				RBLIsAnony.SelectedIndex=-1;				
				RBLIsAllLook.SelectedIndex=-1;
				
				txtTitleInfo.Value=my["TitleInfo"].ToString();
				RBLIsIP.Items.FindByValue(my["IsIP"].ToString()).Selected=true;				
				RBLIsAnony.Items.FindByValue(my["IsAnyUser"].ToString()).Selected=true;
				RBLIsAllLook.Items.FindByValue(my["IsLook"].ToString()).Selected=true;
				
				txtEndDate.Text=my["EndTime"].ToString();
				
				// The lists are saved wrapped in commas (see ImgButAdd_Click); dropping the first
				// and last character turns ",u1,u2," back into "u1,u2".
				strReUserName=my["DCUserName"].ToString().Substring(1,my["DCUserName"].ToString().Length-2);
				strReUserCode=my["DCUserCode"].ToString().Substring(1,my["DCUserCode"].ToString().Length-2);
				
			}
			my.Close();
			ConnData.Close();
			ConnData.Dispose();
		}

		#endregion
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 提交验证
		
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// txtusername and txtname are plain form fields, not server controls, so they are read
			// from Request.Form.
			strReUserCode=Request.Form["txtusername"].ToString();
			strReUserName=Request.Form["txtname"].ToString();
			
			// Each check writes an alert and returns before anything is saved. For users whose
			// style cookie is "Y", the text first passes through objFun.ConvertGBBig.
			if (txtTitleInfo.Value.Trim()=="")
			{
					if (myUserStyle.Value=="Y")
					{
							Response.Write("<script>alert('"+objFun.ConvertGBBig ("请输入调查描述")+"！')</script>");
					}
					else
					{
							Response.Write("<script>alert('请输入调查描述！')</script>");
					}
					return;
			}
			
			if (txtEndDate.Text.Trim()=="")
			{
					if (myUserStyle.Value=="Y")
					{
							Response.Write("<script>alert('"+objFun.ConvertGBBig ("请输入结束日期")+"！')</script>");
					}
					else
					{
							Response.Write("<script>alert('请输入结束日期！')</script>");
					}
					return;
			}
			string strUserCode="";
			string strTemp2="";
			
			// Wrapping in commas turns "u1,u2" into ",u1,u2,". An empty selection becomes ",,",
			// which the next check rejects.
			strUserCode=","+Request.Form["txtusername"].ToString()+",";
			strTemp2=","+Request.Form["txtname"].ToString()+",";
			
			if (strUserCode ==",,")
			{
					if (myUserStyle.Value=="Y")
					{
							Response.Write("<script>alert('"+objFun.ConvertGBBig ("请选择调查参与人员")+"！')</script>");
					}
					else
					{
							Response.Write("<script>alert('请选择调查参与人员！')</script>");
					}
					return;
			}
			
			string strTempSql="";
			
			if (strID!="0")
			{
					
					// Single quotes are doubled inside every SQL literal. An edit also resets
					// Status to 'A' and sets CreatUser to the current user name.
					strTempSql="update OnlineDC set IsIP='"+RBLIsIP.SelectedItem.Value.Replace("'","''")+"',IsAnyUser='"+RBLIsAnony.SelectedItem.Value.Replace("'","''")+"',";
					strTempSql+="IsLook='"+RBLIsAllLook.SelectedItem.Value.Replace("'","''")+"',EndTime='"+txtEndDate.Text.Trim().Replace("'","''")+"',Status='A',DCUserCode='"+strUserCode.Replace("'","''")+"',";
					strTempSql+="DCUserName='"+strTemp2.Replace("'","''")+"',CreatUser='"+myUserName.Value.Replace("'","''")+"' where ID="+strID+"";
					objFun.ExecuteSql(strTempSql);
			}
			else
			{
					// The insert leaves out TitleInfo, which is written by the parameterised
					// update below once GetSqlID has returned the new ID.
					strTempSql="Insert Into OnlineDC(EndTime,DCUserCode,DCUserName,IsAnyUser,IsLook,IsIP,CreatUser,Status) values(";
					strTempSql+="'"+txtEndDate.Text.Trim().Replace("'","''")+"','"+strUserCode.Replace("'","''")+"','"+strTemp2.Replace("'","''")+"','"+RBLIsAnony.SelectedItem.Value.Replace("'","''")+"','"+RBLIsAllLook.SelectedItem.Value.Replace("'","''")+"',";
					strTempSql+="'"+RBLIsIP.SelectedItem.Value.Replace("'","''")+"','"+myUserName.Value.Replace("'","''")+"','A')";
					strID=objFun.GetSqlID(strTempSql).ToString();
					
			}
			
			// Applies to both paths; the title goes in as a Text parameter rather than being
			// joined into the SQL.
			string strSql="Update OnlineDC set TitleInfo=@TitleInfo where ID="+strID;
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection ConnData=new SqlConnection(strConn);
			ConnData.Open();

			SqlCommand Cmd=new SqlCommand(strSql,ConnData);
			Cmd.Parameters.Add("@TitleInfo",SqlDbType.Text).Value= txtTitleInfo.Value;
			Cmd.ExecuteNonQuery();
			Cmd.Dispose();
			ConnData.Close();
			ConnData.Dispose();	
			Response.Write("<script>alert('提交在线调查操作成功！')</script>");
			// After the success alert, the script sets the opener window's URL to
			// FrmOnlineDCMList.aspx and closes this window.
			Response.Write("<script language=javascript>");
			Response.Write ("window.opener.document.URL='FrmOnlineDCMList.aspx';self.close();");
			Response.Write("</script>");
			
		}
		#endregion
	}
}
