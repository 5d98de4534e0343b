/*
 * Lets a signed-in user with add or manage power create a courseware record in LessionInfo,
 * optionally uploading a media file, or edit an existing record when the ID request value is
 * nonzero. Page_Load reads the login cookies and loads both power flags on every request. On first
 * view it also fills the type list and then the stored record through LoadInfo. It redirects once
 * so that the URL carries a fresh UploadID GUID. ImgButEdit_Click relies on the flags and strID
 * that Page_Load set earlier in the same request. It validates the form, saves any upload into
 * PublicFile one folder up, and runs one insert or update statement.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;
using System.Web;
using System.Web.UI.WebControls;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// Every field below is rebuilt on each request, so anything that must survive a postback lives
	/// only in the form controls or the query string.
	/// </summary>
	public class FrmNewLession : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtLessionName;
		protected System.Web.UI.WebControls.DropDownList DDLType;
		protected System.Web.UI.WebControls.TextBox txtInputUnit;
		protected System.Web.UI.WebControls.TextBox txtDoUser;
		protected System.Web.UI.WebControls.TextBox txtMainCheckUser;
		protected System.Web.UI.WebControls.TextBox txtKeyWord;
		protected System.Web.UI.WebControls.TextBox txtDocMemo;
		protected System.Web.UI.WebControls.TextBox txtOtherMemo;
		protected System.Web.UI.WebControls.TextBox txtSortInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.TextBox txtLessionSaveName;
		// Cookie
		private HttpCookie myUserCode = null;
		/// <summary>
		/// Login cookies read in Page_Load. ExamUserCode decides whether the user is signed in and
		/// keys the UserPower lookups. The other four must exist too, because each one is
		/// URL-decoded without a check.
		/// </summary>
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// These hold the ManagText and AddText values for the user. Only the exact string "Y"
		/// grants a power, and both are read again from UserPower on every request.
		/// </summary>
		private string strManagPower="N";//是否有管理权限
		private string strAddPower="N";//是否有增加权限
		/// <summary>
		/// This int holds the ID request value. 0 means a new record, and any other value names the
		/// LessionInfo row to edit.
		/// </summary>
		private int strID=0;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 读取Cookies
			myUserCode = new System.Web.HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];															 
			myUserName = new System.Web.HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new System.Web.HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new System.Web.HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			// A missing or empty user code sends the top window to Index.htm, and Response.End
			// stops the request. Neither the redirect below nor the click handler then runs.
			if(  myUserCode == null || myUserCode.Value == "" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Each cookie value is decoded in place, so a missing cookie among these five
				// makes its Value access throw.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value); 
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

				// ID must be present and parse as an int, or ToString or Convert throws. Request
				// looks in the query string, form, cookies and server variables, in that order.
				strID=System.Convert.ToInt32(Request["ID"].ToString());

				// Both flags are fetched on postbacks as well, because the click handler runs
				// after Page_Load and checks them again.
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText");
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddText");
				if(!this.IsPostBack)
				{
					if(strManagPower=="Y" || strAddPower=="Y")
					{
						ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要提交课件信息吗？')==false) return false;}");
						
						// Users with manage power pass Y to objFun.GetType for the LessionType
						// list. Everyone else passes N.
						if(strManagPower=="Y")
							objFun.GetType(DDLType,"LessionType",myUserCode.Value,"Y");
						else
							objFun.GetType(DDLType,"LessionType",myUserCode.Value,"N");
						
						// A placeholder with value 0 goes in at index 0 and is selected.
						// ImgButEdit_Click refuses to save while 0 is still selected.
						ListItem li_new=new ListItem("--请选择课件体系--","0");
						DDLType.Items.Insert(0,li_new);
						// Clearing the selection first leaves only one item selected, since a
						// DropDownList with several selected items throws when it renders.
						DDLType.SelectedIndex=-1;
						DDLType.Items.FindByValue("0").Selected=true;

						// LoadInfo must run after the list is filled, because it selects the
						// stored type by its value.
						if(strID!=0)//编辑信息
							LoadInfo();
					}
					else
						Response.Write("<script>alert('电子课件管理权限未开放！');</script>");
				}

				// The first request without UploadID is redirected to the same page, keeping ID
				// and adding a new GUID. Response.Redirect ends this request, so the page loads
				// again, and once UploadID is present this step is skipped.
				if(Request.QueryString["UploadID"] == null)
				{
					Response.Redirect("FrmNewLession.aspx?ID="+strID+"&UploadID="+System.Guid.NewGuid().ToString());
				}

				// This runs on every request and gives the button a client click that schedules
				// LoadProgressInfo 500 ms later.
				ImgButEdit.Attributes.Add("onclick","window.setTimeout('LoadProgressInfo()', 500)");
			}
		}

		/// <summary>
		/// Copies one LessionInfo row into the form, and changes nothing when no row has that ID.
		/// The stored LessionTypeID must be one of the list values, or FindByValue returns null and
		/// the Selected assignment throws.
		/// </summary>
		private void LoadInfo()
		{
		    if(strID!=0)//编辑信息
			{
				string strWhere="";
			
				strWhere="select * from LessionInfo where ID="+strID;
			
				string DBConnectionString=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection = new SqlConnection(DBConnectionString);
				myConnection.Open();
				SqlCommand myCmd = new SqlCommand(strWhere, myConnection); 
				SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.SingleRow);

				if (myReader.Read())
				{
					DDLType.SelectedIndex=-1;
					DDLType.Items.FindByValue(myReader["LessionTypeID"].ToString()).Selected=true;
					txtLessionName.Text=myReader["LessionName"].ToString();
					txtInputUnit.Text=myReader["InputUnit"].ToString();
					txtDoUser.Text=myReader["DoUser"].ToString();
					txtMainCheckUser.Text=myReader["MainCheckUser"].ToString();
					txtKeyWord.Text=myReader["KeyWord"].ToString();
					txtDocMemo.Text=myReader["DocMemo"].ToString();
					txtOtherMemo.Text=myReader["OtherMemo"].ToString();
					txtSortInfo.Text=myReader["SortInfo"].ToString();
					// LessionCustFile, the name the file was saved under on disk, goes into the
					// save-name box, so a later save without a new upload can keep it.
					txtLessionSaveName.Text=myReader["LessionCustFile"].ToString();

				}
				myReader.Close();
				myCmd.Dispose();
				myConnection .Close();
				myConnection.Dispose();
			}
		}

		#region Web Form Designer generated code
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
		/// Runs after Page_Load on the button postback. Name, type and sort text are checked in
		/// that order, and only the first failing check is reported as an alert before anything is
		/// written.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The powers are checked again here, because a postback never enters the first-view
			// branch that showed the no-power alert.
			if(strManagPower=="Y" || strAddPower=="Y")
			{
				string strWhere="";

				if(txtLessionName.Text.Trim()=="")
					Response.Write("<script>alert('课件名称不可以为空！')</script>");
				else if(DDLType.SelectedItem.Value=="0")
					Response.Write("<script>alert('请选择所属课件体系！')</script>");
				else if(txtSortInfo.Text.Trim()=="")
					Response.Write("<script>alert('排序条件不可以为空！')</script>");
				else
				{
					System.Web.HttpFileCollection Files = System.Web.HttpContext.Current.Request.Files;
					// Files[0] is the first file input in the posted form. When no file was chosen
					// its FileName is empty, and the code below treats that as no upload.
					System.Web.HttpPostedFile postedFile = Files[0];
					string strFile="";
					string strFileName="";
					string strExtension="";

					// GetFileName keeps only the name part, in case the browser sends the full
					// client path.
					strFile = System.IO.Path.GetFileName(postedFile.FileName);
					// A new record needs either an upload or a typed save name. An edit may have
					// neither.
					if(strID==0 && strFile=="" && txtLessionSaveName.Text.Trim()=="")
						Response.Write("<script>alert('请选择或填写上传课件信息！')</script>");
					else
					{
						if(strFile!="")
						{
							strExtension = System.IO.Path.GetExtension(strFile);
							string strAllow=".wmv.rm.mp3.wav.mid.midi.ra.avi.mpg.mpeg.asf.asx.wma.mov.swf.pps.flv.ppt";
							// The lowercased extension only has to occur somewhere in the joined
							// list. For example, .PPT becomes .ppt and is found at the end.
							if(strAllow.IndexOf(strExtension.ToLower())<=-1)
							{
								Response.Write("<script>alert('电子课件文件非法,无法上传！')</script>");
								return;
							}

							// The disk name is the user code followed by the unpadded year, month,
							// day, month again, hour, minute and millisecond, then the original
							// extension.
							strFileName = System.IO.Path.GetFileName(myUserCode.Value)+System.DateTime.Now.Year+System.DateTime.Now.Month+System.DateTime.Now.Day+System.DateTime.Now.Month+System.DateTime.Now.Hour+
						              System.DateTime.Now.Minute+System.DateTime.Now.Millisecond+
						              strExtension;
							// Saves into PublicFile under the folder one level above this page's
							// folder, which is the same place FrmShowIE redirects to.
							postedFile.SaveAs(Server.MapPath("../")+"\\PublicFile\\"+strFileName);
						
                            // Registers, under the key Complete, a script that calls
                            // pb.UploadComplete and ClearTimer once the page comes back.
                            Page.RegisterClientScriptBlock("Complete", "<script>pb.UploadComplete();ClearTimer();</script>");
						}
						else
						{
							// Without an upload, the typed name serves as both the load-file name
							// and the disk name.
							strFileName=txtLessionSaveName.Text.Trim();
							strFile=txtLessionSaveName.Text.Trim();
						}

						// In an update, the file columns are set only when a name exists. An edit
						// with no upload and an empty save-name box leaves them as stored.
						if(strID!=0)
						{
							// Single quotes are doubled for the SQL literal in every text value
							// except DocMemo and OtherMemo. In those two, quotes become the ‘
							// character, so they are stored changed.
							strWhere="update LessionInfo set LessionName='"+txtLessionName.Text.Trim().Replace("'","''")+"'";
							strWhere=strWhere+",LessionTypeID="+System.Convert.ToInt32(DDLType.SelectedItem.Value);
							strWhere=strWhere+",InputUnit='"+txtInputUnit.Text.Trim().Replace("'","''")+"'";
							strWhere=strWhere+",DoUser='"+txtDoUser.Text.Trim().Replace("'","''")+"'";
							strWhere=strWhere+",MainCheckUser='"+txtMainCheckUser.Text.Trim().Replace("'","''")+"',";
							strWhere=strWhere+"KeyWord='"+txtKeyWord.Text.Trim().Replace("'","''")+"'";
							strWhere=strWhere+",DocMemo='"+txtDocMemo.Text.Trim().Replace("'", "‘")+"'";
							strWhere=strWhere+",OtherMemo='"+txtOtherMemo.Text.Trim().Replace("'", "‘")+"',";
							strWhere=strWhere+"SortInfo='"+txtSortInfo.Text.Trim().Replace("'","''")+"'";
							strWhere=strWhere+",EditUserCode='"+myUserCode.Value.Replace("'","''")+"'";
							if(strFile.Trim()!="")
								strWhere=strWhere+",LessionLoadFile='"+strFile.Trim().Replace("'","''")+"',LessionCustFile='"+strFileName.Trim().Replace("'","''")+"'";
							strWhere=strWhere+" where ID="+strID;
						}
						else
						{
							if(strFile.Trim()=="")
							{
								strFile=strFileName;
							}

							strWhere="insert into LessionInfo(LessionName,LessionTypeID,InputUnit,DoUser,MainCheckUser,KeyWord,DocMemo,LessionLoadFile,LessionCustFile,OtherMemo,SortInfo,EditUserCode) values(";
							strWhere=strWhere+"'"+txtLessionName.Text.Trim().Replace("'","''")+"',";
							// The selected type value is parsed back to an int, so it is written
							// without quotes.
							strWhere=strWhere+System.Convert.ToInt32(DDLType.SelectedItem.Value)+",'";
							strWhere=strWhere+txtInputUnit.Text.Trim().Replace("'","''")+"','";
							strWhere=strWhere+txtDoUser.Text.Trim().Replace("'","''")+"','";
							strWhere=strWhere+txtMainCheckUser.Text.Trim().Replace("'","''")+"','";
							strWhere=strWhere+txtKeyWord.Text.Trim().Replace("'","''")+"','";
							strWhere=strWhere+txtDocMemo.Text.Trim().Replace("'", "‘")+"',";
							strWhere=strWhere+"'"+strFile.Replace("'","''")+"','";
							strWhere=strWhere+strFileName.Replace("'","''")+"','";
							strWhere=strWhere+txtOtherMemo.Text.Trim().Replace("'", "‘")+"','";
							strWhere=strWhere+txtSortInfo.Text.Trim().Replace("'","''")+"','";
							strWhere=strWhere+myUserCode.Value.Replace("'","''")+"')";
						}

						// One statement runs through objFun.ExecuteSql, and the success script is
						// written only if that call returns.
						objFun.ExecuteSql(strWhere);

						// These writes go out ahead of the page markup. They add an alert and an
						// assignment of ManagLessionList.aspx?ID=0 to window.document.URL.
						Response.Write("<script>alert('保存课件信息操作成功！')</script>");
						Response.Write("<script language=javascript>");
						Response.Write("window.document.URL='ManagLessionList.aspx?ID=0'");
						Response.Write("</script>");
						
					}
				}
			}
			else
			{
				Response.Write("<script>alert('电子课件管理权限未开放！');</script>");
			}
		}
	}
}
