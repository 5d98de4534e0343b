/*
 * Adds, edits or deletes one news notice in the NewsInfo table, along with its optional uploaded
 * attachment. Page_Load reads the login cookies and sends the browser to Index.htm when there is
 * no user code. Otherwise it reads the AddNews permission. On first load it fills the form through
 * LoadInfo when an ID is given. ImgButDefault_Click checks the form, saves any attachment, inserts
 * or updates the row, writes the body in a separate statement, may queue a review reminder and
 * writes a log entry. ImgButDel_Click removes the row, its SysTip reminders and its attachment
 * file. strID ties these steps together, and "0" means a new notice.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// AddNewsInfo 的摘要说明。
	/// </summary>
	public class AddNewsInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgBrowNews;
		protected System.Web.UI.WebControls.Image ImgInputNews;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.RadioButtonList RBLCheck;
		/// <summary>
		/// Viewer names and codes for the form. They start as 所有人员 and are replaced by the loaded
		/// record in LoadInfo, or by the posted txtname/txtusername values on submit.
		/// </summary>
		protected string strReUserName="所有人员";
		protected string strReUserCode="所有人员";
		protected System.Web.UI.WebControls.Label labDownLoad;
		protected System.Web.UI.WebControls.Label labFileName;
		protected System.Web.UI.WebControls.ImageButton ImgButDefault;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtNewsContent;
		protected System.Web.UI.WebControls.Label labNewsTitleTip;
		protected System.Web.UI.WebControls.Label labIsTopTip;
		protected System.Web.UI.WebControls.Label labIsCheckTip;
		protected System.Web.UI.WebControls.Label labBrowUserTip;
		protected System.Web.UI.WebControls.Label labNewsContentTip;
		protected System.Web.UI.WebControls.Label labUpFileNameTip;
		protected System.Web.UI.WebControls.Image ImgManagNews;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsTop;
		protected System.Web.UI.WebControls.Label labFlagTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLFlag;


		/// <summary>
		/// Filled again on every request from Request.Cookies, so each field is null when the
		/// browser did not send that cookie.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// "0" means adding. The value comes from the ID query value on each request, and after an
		/// insert it becomes the new row's ID.
		/// </summary>
		private string strID="0";
		/// <summary>
		/// Holds the AddNews column of this user's UserPower row; "Y" lets the submit and delete
		/// buttons show on first load.
		/// </summary>
		private string strPower="N";
		#region "布局页面过程"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
			myUserCode=new HttpCookie("ExamUserCode");
			// The new HttpCookie on the line above is replaced at once, so the field ends up as
			// the request's cookie or null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// A missing ID converts to 0, and a non-numeric ID throws. Going through int means
			// strID holds only digits, for example "12" or "0".
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			// Only the user-code cookie is checked. The lines below decode the other cookies and
			// expect them to be present.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Values are URL-decoded in place so that later comparisons, such as style "Y",
				// and the SQL text use plain characters.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				strPower=objFun.GetValues("select AddNews from UserPower where UserCode='"+objFun.CheckString(myUserCode.Value)+"'","AddNews");		//获得有无发布新闻信息权限
				// Setup runs only on first load; on postback the controls keep the state that view
				// state restored.
				if(!IsPostBack)
				{
					// Without AddNews the submit and delete buttons are hidden, but the form still
					// renders and an alert is shown.
					if(strPower!="Y")
					{
						ImgButDel.Visible=false;
						ImgButDefault.Visible=false;
						Response.Write("<script>alert('添加新闻管理权限未开放！')</script>");
					}
					else
					{
						ImgButDel.Visible=true;
						ImgButDefault.Visible=true;
					}
					// CheckInfo must return "Yes" before the record is loaded or the text is
					// converted; otherwise only the alert is written.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					}
					else
					{
						if(strID!="0")
						{
							RBLCheck.SelectedIndex=-1;
							ImgButDel.Visible=true;
							LoadInfo();
						}
						else
						{
							ImgButDel.Visible=false;
						}
					
						// When the user declines the confirm, the browser cancels the postback, so
						// ImgButDel_Click does not run.
						ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
						// Style "Y" runs each label and list item through ConvertGBBig and
						// switches buttons and headers to the BigImg images. Attributes.Add on the
						// same "onclick" key replaces the handler set above.
						if(myUserStyle.Value=="Y")
						{
							ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除吗")+"？')==false) return false;}");
							
							ImgButDefault.ImageUrl="../image/BigImg/button/butEnter.gif";
							ImgButDel.ImageUrl="../image/BigImg/button/butDel.gif";
						
							ImgBrowNews.ImageUrl="../image/BigImg/Head/BrowNewsA.gif";
							ImgManagNews.ImageUrl="../image/BigImg/Head/ManagNewsA.gif";
							ImgInputNews.ImageUrl="../image/BigImg/Head/InputNewsB.gif";

							int i;
							// RBLFlag is indexed with RBLCheck's count, so RBLFlag needs at least
							// as many items as RBLCheck.
							for(i=0;i<RBLCheck.Items.Count;i++)
							{
								RBLCheck.Items[i].Text=objFun.ConvertGBBig(RBLCheck.Items[i].Text);
								RBLFlag.Items[i].Text=objFun.ConvertGBBig(RBLFlag.Items[i].Text);
							}
							labNewsTitleTip.Text=objFun.ConvertGBBig(labNewsTitleTip.Text);
							labIsCheckTip.Text=objFun.ConvertGBBig(labIsCheckTip.Text);
							labBrowUserTip.Text=objFun.ConvertGBBig(labBrowUserTip.Text);
							labNewsContentTip.Text=objFun.ConvertGBBig(labNewsContentTip.Text);
							labUpFileNameTip.Text=objFun.ConvertGBBig(labUpFileNameTip.Text);
							labDownLoad.Text=objFun.ConvertGBBig(labDownLoad.Text);
							labFlagTip.Text=objFun.ConvertGBBig(labFlagTip.Text);
						}
					}
				}
			}
		}
		#endregion


		#region "加载信息"
		/// <summary>
		/// Reads at most one NewsInfo row for strID; when none matches, the form stays as it was.
		/// Each stored IsCheck, Flag and IsTop value must match an item value, because FindByValue
		/// returns null otherwise and setting Selected then throws.
		/// </summary>
		private void LoadInfo()	//根据新闻ID装载新闻公告信息
		{
			string strConn="";	
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand mySqlCmd=new SqlCommand("select TitleInfo,ContentInfo,FileName,IsCheck ,BrowUserName,BrowUserCode,IsTop,Flag from NewsInfo where ID="+strID,myConn);
			SqlDataReader myReader=mySqlCmd.ExecuteReader(CommandBehavior.SingleRow);
			if(myReader.Read())
			{
				txtNewsContent.Value=myReader["ContentInfo"].ToString();
				txtTitle.Text=myReader["TitleInfo"].ToString();
				labFileName.Text=myReader["FileName"].ToString();
				RBLCheck.SelectedIndex=-1;
				RBLCheck.Items.FindByValue(myReader["IsCheck"].ToString()).Selected=true;
				RBLFlag.SelectedIndex=-1;
				RBLFlag.Items.FindByValue(myReader["Flag"].ToString()).Selected=true;
				RBLIsTop.SelectedIndex=-1;
				RBLIsTop.Items.FindByValue(myReader["IsTop"].ToString()).Selected=true;
				// Substring(1) removes the leading comma that the submit handler adds, so
				// ",u01,u02" becomes "u01,u02". An empty stored value would throw, but submit
				// always stores at least ",".
				strReUserName=myReader["BrowUserName"].ToString().Substring(1);
				strReUserCode=myReader["BrowUserCode"].ToString().Substring(1);
				if(myReader["FileName"].ToString()!="")
				{
					labDownLoad.Visible=true;
					// Wraps the label's existing text in a red link to FrmDownLoad.aspx that
					// passes the stored file name.
					labDownLoad.Text="<br>查看附件信息：<a href='../FrmDownLoad.aspx?FileName="+myReader["FileName"].ToString()+"'target='_blank'><font color='red'>"+labDownLoad.Text+"</font></a>";
				}
				else
				{
					labDownLoad.Visible=false;
				}
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}
		#endregion


		#region 页面代码生成的代码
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
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 按钮单击事件
		/// <summary>
		/// Checks the form, then saves the notice. Every alert is converted with ConvertGBBig when
		/// the style cookie is "Y".
		/// </summary>
		private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)	//提交发布新闻
		{
			string strusercode="";
			string strusername="";

			// The leading comma makes an empty selection equal ",", which the first check below
			// catches. A selection "u1,u2" is stored as ",u1,u2". A posted field that is missing
			// throws here.
			strusercode=","+objFun.CheckString(Request.Form["txtusername"].ToString());
			strusername=","+objFun.CheckString(Request.Form["txtname"].ToString());
			// The raw posted values are kept so that the viewer list can be shown again when a
			// check below fails.
			this.strReUserCode=Request.Form["txtusername"].ToString();
			this.strReUserName=Request.Form["txtname"].ToString();
			if(strusercode==",")
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择浏览成员")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请选择浏览成员！')</script>");
				}
			}
			else if(txtTitle.Text.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入新闻公告标题")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请输入新闻公告标题！')</script>");
				}
			}
			else
			{
				HttpFileCollection HttpRequestFiles=HttpContext.Current.Request.Files;
				// Takes the first posted file. An empty file input gives an empty FileName, which
				// leads to the branch without an attachment.
				HttpPostedFile HttpRequestFile=HttpRequestFiles[0];

				string strFileName;
				string strExtendName="";
				string strSql="";
				strFileName=Path.GetFileName(HttpRequestFile.FileName);  

				string strErrExt,strConn;
				SqlConnection myConn;
				SqlCommand myCmd;	


				//保护性验证，防止异常情况发生
				if(strFileName!="")
				{
					strExtendName=Path.GetExtension(strFileName);
					//只允许文档、图片、压缩包及音视频附件
					strErrExt=".doc.docx.xls.xlsx.ppt.pptx.pps.pdf.txt.rtf.wps.zip.rar.7z.jpg.jpeg.gif.png.bmp.wmv.wma.mp3.mp4.avi.rm.flv";
					// The lowercased extension is looked up as a substring of the list. ".JPG"
					// becomes ".jpg" and is found, while ".exe" gives -1 and returns before
					// anything is saved or written.
					if(strErrExt.IndexOf(strExtendName.ToLower())<=-1)
					{
						if(myUserStyle.Value=="Y")
						{
							Response.Write("<script>alert('"+objFun.ConvertGBBig("附件文件非法,无法上传")+"！')</script>");
						}
						else
						{
							Response.Write("<script>alert('附件文件非法,无法上传！')</script>");
						}
						return;
					}
					// The stored name is the user code's file-name part followed by the year,
					// month, day, month, hour, minute and millisecond, unpadded and with no
					// separators, then the extension.
					strFileName=Path.GetFileName(myUserCode.Value)+System.DateTime.Now.Year + "" + System.DateTime.Now.Month + "" + System.DateTime.Now.Day + "" + System.DateTime.Now.Month + "" + System.DateTime.Now.Hour + "" + System.DateTime.Now.Minute + "" + System.DateTime.Now.Millisecond+strExtendName;
					// Saved under PublicFile one level up. The same name goes into the FileName
					// column and is what ImgButDel_Click later deletes.
					HttpRequestFile.SaveAs(Server.MapPath("../")+"\\PublicFile\\"+strFileName);

					if(strID=="0")		//添加新闻
					{
						strSql="Insert into NewsInfo(TitleInfo,FileName,Flag,InputUser,IsCheck,IsTop,BrowNum,BrowUserName,BrowUserCode) values('"+objFun.CheckString(txtTitle.Text)+"','"+objFun.CheckString(strFileName)+"','"+RBLFlag.SelectedItem.Value+"','"+objFun.CheckString(myUserName.Value)+"','"+RBLCheck.SelectedItem.Value+"','"+RBLIsTop.SelectedItem.Value+"',0,'"+strusername+"','"+strusercode+"')";
					}
					else				//修改新闻
					{
						// The update also sets InputTime to today's short date string. Only this
						// branch writes FileName, so an edit without a new upload keeps the old
						// attachment.
						strSql="Update NewsInfo set TitleInfo='"+objFun.CheckString(txtTitle.Text)+"',FileName='"+objFun.CheckString(strFileName)+"',InputUser='"+objFun.CheckString(myUserName.Value)+"',InputTime='"+System.DateTime.Now.ToShortDateString()+"',IsCheck='"+RBLCheck.SelectedItem.Value+"',IsTop='"+RBLIsTop.SelectedItem.Value+"',BrowUserName='"+strusername+"',BrowUserCode='"+strusercode+"',Flag='"+RBLFlag.SelectedItem.Value+"' where ID="+strID;
					}
				}
				else	//没有附件的情况，防止异常发生
				{
					if(strID=="0")		//添加新闻
					{
						strSql="Insert into NewsInfo(TitleInfo,Flag,InputUser,IsCheck,IsTop,BrowNum,BrowUserName,BrowUserCode) values('"+objFun.CheckString(txtTitle.Text)+"','"+RBLFlag.SelectedItem.Value+"','"+objFun.CheckString(myUserName.Value)+"','"+RBLCheck.SelectedItem.Value+"','"+RBLIsTop.SelectedItem.Value+"',0,'"+strusername+"','"+strusercode+"')";
					}
					else	
					{
						strSql="Update NewsInfo set TitleInfo='"+objFun.CheckString(txtTitle.Text)+"',InputUser='"+objFun.CheckString(myUserName.Value)+"',InputTime='"+System.DateTime.Now.ToShortDateString()+"',IsCheck='"+RBLCheck.SelectedItem.Value+"',IsTop='"+RBLIsTop.SelectedItem.Value+"',BrowUserName='"+strusername+"',BrowUserCode='"+strusercode+"',Flag='"+RBLFlag.SelectedItem.Value+"' where ID="+strID;
					}
				}
				//执行SQL语句
				if(strID=="0")		//添加新闻
				{
					// For an insert, strID takes the value GetSqlID returns. The body update and
					// the reminder's FormID below depend on that value.
					strID=objFun.GetSqlID(strSql).ToString();
				}
				else	//修改新闻
				{
					objFun.ExecuteSql(strSql);
				}
				strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];	
				myConn=new SqlConnection(strConn);
				myConn.Open();
				// Runs for both insert and update. The body goes in through an NVarChar parameter,
				// so its text is not passed through CheckString.
				myCmd=new SqlCommand("update NewsInfo set ContentInfo=@ContentInfo where ID="+strID,myConn				);
				myCmd.Parameters.Add("@ContentInfo",SqlDbType.NVarChar).Value=txtNewsContent.Value;
				myCmd.ExecuteNonQuery();
				myCmd.Dispose();
				myConn.Close();
				myConn.Dispose();
				
				string strsql;
				// An unreviewed notice ("N") adds a SysTip reminder for the user code that
				// GetValues returns for ManagNews='Y', but only when that code is not empty.
				if(RBLCheck.SelectedItem.Value=="N")		//未审核，提醒审核人员审核
				{
					string strauditusercode=objFun.GetValues("select UserCode from UserPower where ManagNews='Y'","UserCode");
					if(strauditusercode!="")
					{
						strsql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(";
						strsql=strsql+"'新闻公告信息等待您的审核处理！','','OnLineInter/ManagNews.aspx','B','"+System.DateTime.Now.ToString()+"','A','"+objFun.CheckString(strauditusercode.Trim())+"','"+objFun.CheckString(myUserCode.Value)+"','NewsInfo',"+strID+")"; 
						objFun.ExecuteSql(strsql);
					}
				}
				// Every submission that passes the checks is logged with 草拟, whether it was an
				// insert or an update.
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('草拟["+objFun.CheckString(txtTitle.Text)+"]新闻！','"+objFun.CheckString(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("提交新闻公告信息成功")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('提交新闻公告信息成功！')</script>");
				}
				// Goes back to NewsInfoList.aspx 500 ms after the alert is dismissed.
				this.Page.Response.Write("<script>setTimeout(function(){window.location='NewsInfoList.aspx'},500)</script>");	
			}
		}

		/// <summary>
		/// Deletes by strID, which is read from the ID query value again on this postback. The file
		/// name comes from labFileName, which LoadInfo set and view state carried over.
		/// </summary>
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)	//删除该条新闻信息
		{
			string strsql="";

			// One batch removes the notice and every SysTip reminder that points to it.
			strsql="delete  from NewsInfo where ID="+strID+";Delete from SysTip where FormTable='NewsInfo' and FormID="+strID;
			objFun.ExecuteSql(strsql);
			if(labFileName.Text!="")
			{
				// File.Delete does not throw when the file is already gone.
				File.Delete(Server.MapPath("../")+"\\PublicFile\\"+labFileName.Text.Trim());
			}
			if(myUserStyle.Value=="Y")
			{
				Response.Write("<script>alert('"+objFun.ConvertGBBig("删除新闻公告信息成功")+"！')</script>");
			}
			else
			{
				Response.Write("<script>alert('删除新闻公告信息成功！')</script>");
			}
			// The log uses the title as posted in txtTitle, after the row has already been
			// deleted.
			objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除["+objFun.CheckString(txtTitle.Text)+"]新闻！','"+objFun.CheckString(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");
			this.Page.Response.Write("<script>setTimeout(function(){window.location='NewsInfoList.aspx'},500)</script>");	
		}
		#endregion

	}
}
