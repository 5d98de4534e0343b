/*
 * For one ZXTCInfo entry, lists the users who took part, the users marked as lost, and the allowed
 * users who have not taken part. Only users whose ManagPoll is "Y" see this. Page_Load checks the
 * login cookie, turns ID into integer text and reads the permission. On first load it sets the
 * title and, when the licence check passes and permission is "Y", fills the lost-user list, then
 * calls LoadInputUserList and LoadNotUserList. Each user code becomes a name through a separate
 * GetValues query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// ShowZXTCXXInfo 的摘要说明。
	/// </summary>
	public class ShowZXTCXXInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labInputUserList;
		protected System.Web.UI.WebControls.Label labLostUserList;
		protected System.Web.UI.WebControls.Label labNotUserList;
		protected System.Web.UI.WebControls.Label labEditPollTip;
		private string strPower="N";
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();

		/// <summary>
		/// Integer text of the ID request value, or "0" when ID is missing; a non-numeric ID throws
		/// in Convert.ToInt32.
		/// </summary>
		protected string strID="0";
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

			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//---------权限设置-------------
				strPower=objFun.GetValues("select ManagPoll from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPoll");

				if(!IsPostBack)
				{
					this.labEditPollTip.Text=objFun.GetValues("select TitleInfo from ZXTCInfo where ID="+strID,"TitleInfo");
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else if(strPower=="Y")
					{
						// LostUser is a comma list of user codes. Each non-blank code is looked up
						// in UserInfo and the names are joined with commas, e.g. "u1,u2" becomes
						// "Name1,Name2".
						labLostUserList.Text=objFun.GetValues("select LostUser from ZXTCInfo where ID="+strID,"LostUser");
						string[] strTemp=labLostUserList.Text.Trim().Split(',');
						labLostUserList.Text="";
						for(int i=0;i<strTemp.Length;i++)
						{
							if(strTemp[i].Trim()!="")
							{
								if(i==0)
									labLostUserList.Text=objFun.GetValues("select UserName from UserInfo where UserCode='"+strTemp[i].Replace("'","''")+"'","UserName");
								else
									labLostUserList.Text=labLostUserList.Text+","+objFun.GetValues("select UserName from UserInfo where UserCode='"+strTemp[i].Replace("'","''")+"'","UserName");
							}
						}

						LoadInputUserList();
						LoadNotUserList();
					}
				}
			}
		}

		/// <summary>
		/// 填充已参与的人员
		/// </summary>
		private void LoadInputUserList()
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			myConnection.Open();
			string mySql="select RecordUser,InputIP,InputTime from ZXTCInfo where ID="+strID;
			SqlCommand myCommand=new SqlCommand(mySql,myConnection);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				// Opens a bordered table, one row per participant. If no ZXTCInfo row matches, the
				// label is left as it was.
				this.labInputUserList.Text="<table style='BORDER-COLLAPSE: collapse' cellSpacing='0' cellPadding='0' width='98%' align='center' border='1'>";
				// RecordUser, InputIP and InputTime are read as parallel lists that share the
				// index i. An IP or time list shorter than the code list makes the indexing throw.
				string[] strUserCode=myReader["RecordUser"].ToString().Split(',');
				string[] strUserIP=myReader["InputIP"].ToString().Split(',');
				string[] strUserTime=myReader["InputTime"].ToString().Split(',');
				for(int i=0;i<strUserCode.Length;i++)
				{
					if(strUserCode[i].Trim()!="")
					{
						// Both branches write the same row: the name looked up from UserInfo, then
						// the IP, then the time.
						if(i==0)
						{
							this.labInputUserList.Text=this.labInputUserList.Text+"<tr height='25'><td width='80' align='center'><B>"+objFun.GetValues("select UserName from UserInfo where UserCode='"+strUserCode[i].Trim().Replace("'","''")+"'","UserName")+"</B></td>";
							this.labInputUserList.Text=this.labInputUserList.Text+"<td width='80' align='center'><B>"+strUserIP[i]+"</B></td>";
							this.labInputUserList.Text=this.labInputUserList.Text+"<td width='130' align='center'><B>"+strUserTime[i]+"</B></td></tr>";
						}
						else
						{
							this.labInputUserList.Text=this.labInputUserList.Text+"<tr height='25'><td width='80' align='center'><B>"+objFun.GetValues("select UserName from UserInfo where UserCode='"+strUserCode[i].Trim().Replace("'","''")+"'","UserName")+"</B></td>";
							this.labInputUserList.Text=this.labInputUserList.Text+"<td width='80' align='center'><B>"+strUserIP[i]+"</B></td>";
							this.labInputUserList.Text=this.labInputUserList.Text+"<td width='130' align='center'><B>"+strUserTime[i]+"</B></td></tr>";
						}
					}
				}
				this.labInputUserList.Text=this.labInputUserList.Text+"</table>";
			}
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();
		}

		/// <summary>
		/// 未参与人员名单
		/// </summary>
		private void LoadNotUserList()
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			myConnection.Open();
			string mySql="select AllowUserCode,AllowUserName,RecordUser from ZXTCInfo where ID="+strID;
			SqlCommand myCommand=new SqlCommand(mySql,myConnection);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				labNotUserList.Text="";
				string strAllowUserCode=myReader["AllowUserCode"].ToString().Trim();
				string strAllowUserName=myReader["AllowUserName"].ToString().Trim();
				string strRecordUser=myReader["RecordUser"].ToString().Trim();
				//-------允许参与人员为所有人员--------
				if(strAllowUserName.IndexOf("所有人员")>-1)
				{
					string strNotUser="";
					string[] strTemp=strRecordUser.Split(',');
					for(int i=0;i<strTemp.Length;i++)
					{
						// Builds a quoted IN list, e.g. RecordUser "a,b" gives "'a','b',", and the
						// trailing comma is cut below. An empty RecordUser gives "''".
						strNotUser=strNotUser+"'"+strTemp[i].Trim().Replace("'","''")+"',";
					}
					if(strNotUser.Length>1)
					{
						strNotUser=strNotUser.Substring(0,strNotUser.Length-1);
					}
					string strConn2=ConfigurationSettings.AppSettings["strConn"];
					// A second connection is needed because the first one is still busy with its
					// open reader.
					SqlConnection myConnection2=new SqlConnection(strConn2);
					myConnection2.Open();
					string strSql="select UserName from UserInfo where UserCode not in ("+strNotUser+")";
					SqlCommand myCommand2=new SqlCommand(strSql,myConnection2);
					SqlDataReader myReader2=myCommand2.ExecuteReader(CommandBehavior.CloseConnection);
					while(myReader2.Read())
					{
						// Each name is followed by a comma, so the list ends with one.
						labNotUserList.Text=labNotUserList.Text+myReader2["UserName"].ToString()+",";
					}
					myReader2.Close();
					myConnection2.Close();
					myConnection2.Dispose();
				}
				//-------允许参与人员不为所有人员--------
				else
				{
					// AllowUserCode and AllowUserName are split into parallel lists, so a name is
					// picked by its code's index.
					string[] strUserCode=strAllowUserCode.Split(',');
					string[] strUserName=strAllowUserName.Split(',');
					for(int i=0;i<strUserCode.Length;i++)
					{
						//查找未参与投票的人员
						if(strUserCode[i].ToString().Trim()!="" && (","+strRecordUser+",").IndexOf(","+strUserCode[i]+",")==-1)
						{
							labNotUserList.Text=labNotUserList.Text+strUserName[i]+",";
						}
					}
				}
			}
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load before the base page raises Init.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
