/*
 * Lets a signed-in user with add or manage power create a textbook record in BookInfo, or edit one
 * when ID is nonzero, with no file upload. Page_Load reads the login cookies and loads the power
 * flags from UserPower on every request. On first view it fills the SubjectType list and, for a
 * nonzero ID, the stored record through LoadInfo. ImgButEdit_Click depends on the flags and strID
 * set earlier in the same request, checks three fields, and runs one insert or update through
 * objFun.ExecuteSql.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// As in the courseware form, every field is rebuilt per request. Only the controls and the
	/// query string carry data across a postback.
	/// </summary>
	public class FrmNewSubject : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtNumber;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.DropDownList DDLType;
		protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtInpuUser;
		protected System.Web.UI.WebControls.TextBox txtMainCheckUser;
		protected System.Web.UI.WebControls.TextBox txtReCheckUser;
		protected System.Web.UI.WebControls.TextBox txtPageUser;
		protected System.Web.UI.WebControls.TextBox txtKeyWord;
		protected System.Web.UI.WebControls.TextBox txtPageNum;
		protected System.Web.UI.WebControls.TextBox txtZiNum;
		protected System.Web.UI.WebControls.TextBox txtDocMemo;
		protected System.Web.UI.WebControls.TextBox txtOtherMemo;
		protected System.Web.UI.WebControls.TextBox txtSortInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		
		// Cookie
		private HttpCookie myUserCode = null;
		/// <summary>
		/// Login cookies filled in Page_Load. The user code keys the UserPower queries and is
		/// written as EditUserCode on save.
		/// </summary>
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Exactly "Y" grants a power. Both values are reloaded on each request before any click
		/// handler runs.
		/// </summary>
		private string strManagPower="N";//是否有管理权限
		private string strAddPower="N";//是否有增加权限
		/// <summary>
		/// Taken from the ID request value. 0 selects insert, and any other number is the BookInfo
		/// row to load and update.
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
			// With no user code the browser is sent to Index.htm and Response.End halts the
			// request, so no data is read or written.
			if(  myUserCode == null || myUserCode.Value == "" )
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// All five cookies are decoded unconditionally, so each must be present for the
				// page to work.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value); 
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

				// A missing or non-numeric ID throws here, before any power check.
				strID=System.Convert.ToInt32(Request["ID"].ToString());
				
				// Read on postbacks too, because ImgButEdit_Click checks these flags after
				// Page_Load has set them.
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText");
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddText");
				if(!this.IsPostBack)
				{
					if(strManagPower=="Y" || strAddPower=="Y")
					{
						ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要提交教材信息吗？')==false) return false;}");
						
						// The Y or N argument to objFun.GetType follows the manage power alone,
						// not the add power.
						if(strManagPower=="Y")
							objFun.GetType(DDLType,"SubjectType",myUserCode.Value,"Y");
						else
							objFun.GetType(DDLType,"SubjectType",myUserCode.Value,"N");

						// The placeholder's value 0 is what the save handler treats as no type
						// chosen.
						ListItem li_new=new ListItem("--请选择教材体系--","0");
						DDLType.Items.Insert(0,li_new);
						// Clearing the selection before selecting by value prevents two selected
						// items, which a DropDownList refuses to render.
						DDLType.SelectedIndex=-1;
						DDLType.Items.FindByValue("0").Selected=true;

						if(strID!=0)//编辑信息
							LoadInfo();
					}
					else
						Response.Write("<script>alert('电子教材管理权限未开放！');</script>");
				}
			}
		}

		/// <summary>
		/// Fills the form from the BookInfo row with ID strID, and leaves it unchanged when none
		/// matches. SubjectTypeID must match a value already in the list, or the Selected
		/// assignment throws on null.
		/// </summary>
		private void LoadInfo()
		{
			if(strID!=0)//编辑信息
			{
				string strWhere="";
			
				strWhere="select * from BookInfo where ID="+strID;
			
				string DBConnectionString=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection = new SqlConnection(DBConnectionString);
				myConnection.Open();
				SqlCommand myCmd = new SqlCommand(strWhere, myConnection); 
				SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.SingleRow);

				if (myReader.Read())
				{
					DDLType.SelectedIndex=-1;
					txtNumber.Text=myReader["SubjectNumber"].ToString();
					txtTitle.Text=myReader["SubjectName"].ToString();
					// This runs after the list was filled and reset in Page_Load, so the stored
					// type replaces the placeholder selection.
					DDLType.Items.FindByValue(myReader["SubjectTypeID"].ToString()).Selected=true;
					txtUnit.Text=myReader["InputUnit"].ToString();
					txtInpuUser.Text=myReader["InputUser"].ToString();
					txtMainCheckUser.Text=myReader["MainCheckUser"].ToString();
					txtReCheckUser.Text=myReader["ReCheckUser"].ToString();
					txtPageUser.Text=myReader["PageDisaUser"].ToString();
					txtKeyWord.Text=myReader["KeyWork"].ToString();
					txtPageNum.Text=myReader["PageNum"].ToString();
					txtZiNum.Text=myReader["ZiNum"].ToString();
					txtDocMemo.Text=myReader["DocMemo"].ToString();
					txtOtherMemo.Text=myReader["OtherMemo"].ToString();
					txtSortInfo.Text=myReader["SortInfo"].ToString();
					// InputTime is shown with its default ToString form, and a save writes the
					// box's text back unchanged as a quoted literal.
					txtDate.Text=myReader["InputTime"].ToString();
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
		/// Validation stops at the first empty name, placeholder type or empty sort text and
		/// reports it as an alert. Otherwise exactly one statement is built and run.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(strManagPower=="Y" || strAddPower=="Y")
			{
				string strWhere="";

				if(txtTitle.Text.Trim()=="")
					Response.Write("<script>alert('教材名称不可以为空！')</script>");
				else if(DDLType.SelectedItem.Value=="0")
					Response.Write("<script>alert('请选择所属教材体系！')</script>");
				else if(txtSortInfo.Text.Trim()=="")
					Response.Write("<script>alert('排序条件不可以为空！')</script>");
				else
				{
					// A nonzero strID updates that row. Zero inserts a new one and lets the
					// database assign the ID.
					if(strID!=0)
					{
						strWhere="update BookInfo set SubjectNumber='"+txtNumber.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",SubjectName='"+txtTitle.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",SubjectTypeID="+System.Convert.ToInt32(DDLType.SelectedItem.Value);
						strWhere=strWhere+",InputUnit='"+txtUnit.Text.Trim().Replace("'","''")+"'";
						// PageNum, ZiNum and InputTime go in as quoted text, like the other
						// fields, so their format is left to the database.
						strWhere=strWhere+",InputTime='"+txtDate.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",InputUser='"+txtInpuUser.Text.Trim().Replace("'","''")+"',";
						strWhere=strWhere+"MainCheckUser='"+txtMainCheckUser.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",ReCheckUser='"+txtReCheckUser.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",PageDisaUser='"+txtPageUser.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",KeyWork='"+txtKeyWord.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",PageNum='"+txtPageNum.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",ZiNum='"+txtZiNum.Text.Trim().Replace("'","''")+"',";
						// DocMemo's single quotes become ‘ instead of being doubled, while
						// OtherMemo here has its quotes doubled and is stored as typed.
						strWhere=strWhere+"DocMemo='"+txtDocMemo.Text.Trim().Replace("'", "‘")+"'";
						strWhere=strWhere+",OtherMemo='"+txtOtherMemo.Text.Trim().Replace("'","''")+"',";
						strWhere=strWhere+"SortInfo='"+txtSortInfo.Text.Trim().Replace("'","''")+"'";
						strWhere=strWhere+",EditUserCode='"+myUserCode.Value.Replace("'","''")+"'";
						strWhere=strWhere+" where ID="+strID;
					}
					else
					{
						// The column list and value order must stay in step. The sixteen values
						// follow it exactly, and only SubjectTypeID is unquoted.
						strWhere="insert into BookInfo(SubjectNumber,SubjectName,SubjectTypeID,InputUnit,InputTime,InputUser,MainCheckUser,ReCheckUser,PageDisaUser,KeyWork,PageNum,ZiNum,DocMemo,OtherMemo,SortInfo,EditUserCode) values(";
						strWhere=strWhere+"'"+txtNumber.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtTitle.Text.Trim().Replace("'","''")+"',";
						strWhere=strWhere+System.Convert.ToInt32(DDLType.SelectedItem.Value)+",'";
						strWhere=strWhere+txtUnit.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtDate.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtInpuUser.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtMainCheckUser.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtReCheckUser.Text.Trim().Replace("'","''")+"',";
						strWhere=strWhere+"'"+txtPageUser.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtKeyWord.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtPageNum.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtZiNum.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+txtDocMemo.Text.Trim().Replace("'", "‘")+"','";
						strWhere=strWhere+txtOtherMemo.Text.Trim().Replace("'","''")+"',";
						strWhere=strWhere+"'"+txtSortInfo.Text.Trim().Replace("'","''")+"','";
						strWhere=strWhere+myUserCode.Value.Replace("'","''")+"')";
					}

					// Any failure inside ExecuteSql decides the outcome. The success script below
					// is written only after the call returns.
					objFun.ExecuteSql(strWhere);

					// Written before the page markup: an alert, then a script assigning
					// ManagSubjectList.aspx?ID=0 to window.document.URL.
					Response.Write("<script>alert('保存教材信息操作成功！')</script>");
					Response.Write("<script language=javascript>");
					Response.Write("window.document.URL='ManagSubjectList.aspx?ID=0'");
					Response.Write("</script>");
				}
			}
			else
			{
				Response.Write("<script>alert('电子教材管理权限未开放！');</script>");
			}
		}
	}
}
