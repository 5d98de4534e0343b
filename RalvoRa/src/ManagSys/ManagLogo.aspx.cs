/*
 * Lets a user upload a JPG or GIF image into one of two SysInfo columns and previews what is
 * stored there. The Flag request value picks the column: "T" means SysLog, anything else means
 * SysCopyRight. Page_Load reads the login cookies and the user's ManagSysSet power on every
 * request. On first load it also sets up the preview and the edit button. ImgButEdit_Click runs
 * after Page_Load on the postback, so it relies on the strPower and strFlag values Page_Load has
 * just set. It then writes the bytes, logs the change and redraws the preview.
 */
using System;
using System.Data;
using System.Configuration;
using System.Drawing;
using System.Web;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;//需增加的类库，用于接收上传文件

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// ManagLogo 的摘要说明。
	/// </summary>
	public class ManagLogo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagTime;
		protected System.Web.UI.WebControls.Image ImgManagIP;
		protected System.Web.UI.WebControls.Image ImgManagLogo;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.Label labImg;
		protected System.Web.UI.WebControls.Label labInfoTip;
		protected System.Web.UI.WebControls.Label labTipA;
		protected System.Web.UI.WebControls.Label labTipB;
		protected System.Web.UI.HtmlControls.HtmlInputFile FileLog;
		protected System.Web.UI.WebControls.Image ImgExamWarn;
		protected System.Web.UI.WebControls.Image ImgSysLog;
		protected System.Web.UI.WebControls.Image RubicTypeDim;
		protected System.Web.UI.WebControls.Image ImgSetSys;

		/// <summary>
		/// Each cookie field is set from the request in Page_Load, and its Value is then replaced
		/// by the URL-decoded text, so later code reads decoded values.
		/// </summary>
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the user's ManagSysSet value from UserPower; only "Y" allows an upload, and "N"
		/// stands until Page_Load sets it.
		/// </summary>
		private string strPower="N";
		/// <summary>
		/// "T" selects the SysLog column and ShowImg.aspx?Flag=T; any other value selects
		/// SysCopyRight and Flag=B.
		/// </summary>
		private string strFlag="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 将精彩放在这里编写控件的初始化代码
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// The new HttpCookie is replaced at once by the request lookup, so the field ends up
			// holding the request's cookie or null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Read on every request, including the edit button's postback, so the click handler
			// targets the same column the page was rendered for.
			strFlag=Request["Flag"].ToString();//是否是底部
			// Without a user code, a script sends the top frame to Index.htm and Response.End
			// stops the request before any click handler runs.
			if ((myUserCode==null)||(myUserCode.Value==""))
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
				// Quotes in the user code are doubled before it is put into the SQL string
				// literal.
				strPower=objFun.GetValues("select ManagSysSet from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSysSet");
				// The setup below runs only on the first GET; on postbacks the controls keep their
				// state from view state.
				if (!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Style "Y" switches to the BigImg image set and passes the label texts
						// through objFun.ConvertGBBig; the same test picks the alert wording
						// throughout.
						if (myUserStyle.Value=="Y")
						{						
							ImgManagTime.ImageUrl="../image/BigImg/Head/SetNotTimeA.gif";
							ImgManagIP.ImageUrl="../image/BigImg/Head/SetNotIPA.gif";
							ImgExamWarn.ImageUrl="../image/BigImg/Head/ExamWarinInfoA.gif";
							RubicTypeDim.ImageUrl="../image/BigImg/Head/RubicTypeDimA.gif";
							ImgSysLog.ImageUrl="../image/BigImg/Head/SysLogA.gif";
							ImgButEdit.ImageUrl="../image/bigImg/button/butedit.gif";
							labInfoTip.Text=objFun.ConvertGBBig(labInfoTip.Text);
							labTipA.Text=objFun.ConvertGBBig(labTipA.Text);
							labTipB.Text=objFun.ConvertGBBig(labTipB.Text);
						}

						// When WriteInfo is "1", the edit button is hidden and no preview is
						// rendered.
						string strDemon=System.Configuration.ConfigurationSettings.AppSettings["WriteInfo"];
						if (strDemon.Trim()=="1")//是演示版本
						{
							ImgButEdit.Visible=false;
							if (myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("您无权修改单位徽标")+"！')</script>");
							else Response.Write("<script>alert('您无权修改单位徽标！')</script>");
						}
						else
						{
							// The preview tag is written only when GetValues returns a non-empty
							// string for the selected column; labImg holds raw HTML.
							if (strFlag=="T")
							{
								if (objFun.GetValues("Select SysLog from SysInfo","SysLog")!="")
								{
									//显示图片
									labImg.Text="<img src=ShowImg.aspx?Flag=T border=0>";
								}
							}
							else
							{
								if (objFun.GetValues("Select SysCopyRight from SysInfo","SysCopyRight")!="")
								{
									//显示图片
									labImg.Text="<img src=ShowImg.aspx?Flag=B border=0>";
								}
							}
							// The button is shown even when nothing is stored, so the first upload
							// is possible.
							ImgButEdit.Visible=true;
						}
					}
				}				
			}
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
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs a power check, then an extension check, reads the bytes, updates SysInfo, logs,
		/// refreshes the preview and finally suggests logging in again.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (strPower!="Y") //权限不相符
			{
				if (myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("系统配置权限未开放")+"！')</script>");
				else Response.Write("<script>alert('系统配置权限未开放！')</script>");
			}
			else 
			{
				//取上传图片文件的路径及属性
				string VarFilePath=FileLog.PostedFile.FileName;
				// If no file was chosen the file name is empty, and the handler ends without any
				// alert.
				if (VarFilePath.Trim()!="")
				{
					byte[] VarByteLogo;//定义图片数据变量
					//图片类型格式检查
					string VarFileType=VarFilePath.Substring(VarFilePath.Length-4);
					string StrUpExtension=".JPG.GIF";//图片文件类型列表
					if (StrUpExtension.IndexOf(VarFileType.ToUpper())<0)
					{
						if (myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("图片格式不正确")+"！')</script>");
						else Response.Write("<script>alert('图片格式不正确！')</script>");
					}
					else
					{
						Stream VarStream;//定义图片流
						int VarIntLength;
						VarStream=FileLog.PostedFile.InputStream;//注入Stream
						VarIntLength=FileLog.PostedFile.ContentLength;//注入图片大小
						// The buffer is sized from ContentLength and filled by a single Read call.
						VarByteLogo=new Byte[VarIntLength];//定义数组
						int readPhoto=VarStream.Read(VarByteLogo,0,VarIntLength);//读取流
						//保存文件到SQL数据库
						string VarUpSql="";
						string varConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						SqlConnection objConnPhoto=new SqlConnection(varConn);
						
						// A zero-length upload skips the UPDATE, but the log entry, preview
						// refresh and alert still happen.
						if (VarByteLogo.Length>0)
						{
							if (strFlag=="T")
							{
								// The UPDATE has no WHERE clause, so it sets the column on every
								// SysInfo row.
								VarUpSql="Update SysInfo set SysLog=@TmpUserPhoto";
							}
							else
							{
								VarUpSql="Update SysInfo set SysCopyRight=@TmpUserPhoto";
							}
							SqlCommand objCommPhoto=new SqlCommand(VarUpSql,objConnPhoto);
							// The bytes go in as a typed Image parameter rather than as text in
							// the SQL.
							SqlParameter paramData=new SqlParameter("@TmpUserPhoto",SqlDbType.Image);
							paramData.Value=VarByteLogo;
							objCommPhoto.Parameters.Add(paramData);
							objConnPhoto.Open();
							objCommPhoto.ExecuteNonQuery();
							objCommPhoto.Dispose();
							objConnPhoto.Close();
						}
						// The connection is disposed whether or not it was opened.
						objConnPhoto.Dispose();

						//写入系统日志信息
						objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改系统Logo信息！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
						
						// Repeats the Page_Load preview logic so the postback response shows the
						// image just stored.
						if (strFlag=="T")
						{
							if (objFun.GetValues("Select SysLog from SysInfo","SysLog")!="")
							{
								//显示图片
								labImg.Text="<img src=ShowImg.aspx?Flag=T border=0>";
							}
						}
						else
						{
							if (objFun.GetValues("Select SysCopyRight from SysInfo","SysCopyRight")!="")
							{
								//显示图片
								labImg.Text="<img src=ShowImg.aspx?Flag=B border=0>";
							}
						}

						if (myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("建议退出系统重新登陆")+"！')</script>");
						else Response.Write("<script>alert('建议退出系统重新登陆！')</script>");
					}
				}
			}
		}
	}
}
