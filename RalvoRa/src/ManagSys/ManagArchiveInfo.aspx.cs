/*
 * Manages grade archive folders held in the GradeFolder table as a tree, where each row has an ID
 * and a parent UPID and a UPID of 0 marks a top-level folder. Page_Load checks the user cookies
 * and reads the ManagFolder permission on every request. On the first request only, it fills the
 * two parent drop-down lists and builds the TreeView through the recursive LoadTreeNode. Selecting
 * a tree node loads that folder into the form and sets labMFolderID and both drop-downs; the add,
 * edit, delete and add-child handlers then read those values. After each successful change, the
 * handler writes a SysLogInfo row and rebuilds the lists and the tree, because postbacks do not
 * rebuild them otherwise.
 */
namespace RalvoRa.ManagSys
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Data.SqlClient;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		成绩档案柜管理
	/// </summary>
	public class ManagArchiveInfo : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewFolder;
		protected System.Web.UI.WebControls.TextBox txtMFolderNumber;
		protected System.Web.UI.WebControls.TextBox txtMFolderName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		/// <summary>
		/// Holds the ID of the folder selected in the tree, as text. The value "0" means no folder
		/// is selected; the handlers reset it to "0" after a save, and the add-child handler
		/// refuses to run while it is "0".
		/// </summary>
		protected System.Web.UI.WebControls.Label labMFolderID;
		protected System.Web.UI.WebControls.Label labCFolderID;
		protected System.Web.UI.WebControls.Label labPaperID;
		protected System.Web.UI.WebControls.Label labPaperTitle;
		protected System.Web.UI.WebControls.TextBox txtCFolderNumber;
		protected System.Web.UI.WebControls.TextBox txtCFolderName;
		protected System.Web.UI.WebControls.ImageButton ImgButCAdd;
		protected System.Web.UI.WebControls.Label labFolderTip;
		protected System.Web.UI.WebControls.Label labFolderChildTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labMFolderNumberTip;
		protected System.Web.UI.WebControls.Label labMFolderNameTip;
		protected System.Web.UI.WebControls.Label labMFolderEditUserTip;
		protected System.Web.UI.WebControls.Label labCFolderNumberTip;
		protected System.Web.UI.WebControls.Label labCFolderNameTip;
		protected System.Web.UI.WebControls.Label labCBrowUserTip;
		protected System.Web.UI.WebControls.Label labCEditUserTip;
		protected System.Web.UI.WebControls.Label labMFolderBrowUserTip;
		protected System.Web.UI.WebControls.Label labEditUP;
		/// <summary>
		/// DDLEditFolderUP supplies the parent UPID for the add and edit handlers, and
		/// DDLNewFolderUP supplies it for the add-child handler. Each list starts with an item of
		/// value "0" for the top level.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DDLEditFolderUP;
		protected System.Web.UI.WebControls.Label labNewUP;
		protected System.Web.UI.WebControls.DropDownList DDLNewFolderUP;

		protected System.Web.UI.WebControls.Image ImageFolder;

		/// <summary>
		/// The strMB/strMC pair holds the browse and manager lists of the folder loaded from the
		/// tree, with the wrapping commas removed. The strCB/strCC pair is cleared after a child
		/// folder is added. The browse values default to 所有人员 and the manager values default to
		/// empty.
		/// </summary>
		protected string strMBUserName="所有人员";
		protected string strMBUserCode="所有人员";
		protected string strMCUserName="";
		protected string strMCUserCode="";
		protected string strCBUserName="所有人员";
		protected string strCBUserCode="所有人员";
		protected string strCCUserName="";
		protected string strCCUserCode="";
		/// <summary>
		/// Cookies from the request; each one is null when the browser did not send it.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle =null;
		//应用的公用函数
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Any value other than "Y" blocks every add, edit and delete handler, so the default "N"
		/// denies access until Page_Load reads the real permission.
		/// </summary>
		private string strPower="N";

		// 转义SQL字符串中的单引号
		private string EscapeSql(string strValue)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, for
			// example a'b becomes a''b. A null value becomes an empty string.
			if(strValue==null)
				return "";
			return strValue.Replace("'","''");
		}

		/// <summary>
		/// Runs on every request, including postbacks, because the click handlers depend on
		/// strPower and the decoded cookie values that are set here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			// 获取读取当前用户信息
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			// 获取读取当前用户信息
			myUserName = Request.Cookies["ExamUserName"];

			// 当前所在考务室的会话ID
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			
			// 获取读取当前用户性别信息
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			
			// With no user code cookie, the page writes a script that sends the top window to
			// Index.htm, then Response.End stops any further processing of this request.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are stored URL-encoded, so each one is decoded before it is
				// compared or written into SQL.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// The permission comes from the ManagFolder column of this user's UserPower row
				// and is re-read on each postback. It is not kept between requests.
				strPower=objFun.GetValues("select ManagFolder from UserPower where UserCode='"+EscapeSql(myUserCode.Value)+"'","ManagFolder");

				if (!Page.IsPostBack)
				{
					//之前注册问题,会使程序无法运行
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					else
					{
					//处理简体繁体
					if(myUserStyle.Value=="Y")
					{
						((System.Web.UI.WebControls.Image)ImgButAdd).ImageUrl="../image/BigImg/button/butAdd.gif";
						((System.Web.UI.WebControls.Image)ImgButEdit).ImageUrl="../image/BigImg/button/butEdit.gif";
						((System.Web.UI.WebControls.Image)ImgButDel).ImageUrl="../image/BigImg/button/butdel.gif";
						((System.Web.UI.WebControls.Image)ImgButCAdd).ImageUrl="../image/BigImg/button/butAdd.gif";

						// When the style cookie is "Y", every caption label is passed through
						// ConvertGBBig. Each later alert text goes through the same check so the
						// messages match.
						labPaperTitle.Text=objFun.ConvertGBBig(labPaperTitle.Text);
						labFolderTip.Text=objFun.ConvertGBBig(labFolderTip.Text);
						labFolderChildTip.Text=objFun.ConvertGBBig(labFolderChildTip.Text);
						labSubjectTip.Text=objFun.ConvertGBBig(labSubjectTip.Text);
						labMFolderNumberTip.Text=objFun.ConvertGBBig(labMFolderNumberTip.Text);
						labMFolderNameTip.Text=objFun.ConvertGBBig(labMFolderNameTip.Text);
						labMFolderEditUserTip.Text=objFun.ConvertGBBig(labMFolderEditUserTip.Text);
						labCFolderNumberTip.Text=objFun.ConvertGBBig(labCFolderNumberTip.Text);
						labCFolderNameTip.Text=objFun.ConvertGBBig(labCFolderNameTip.Text);
						labCBrowUserTip.Text=objFun.ConvertGBBig(labCBrowUserTip.Text);
						labCEditUserTip.Text=objFun.ConvertGBBig(labCEditUserTip.Text);
						labMFolderBrowUserTip.Text=objFun.ConvertGBBig(labMFolderBrowUserTip.Text);
					}

						// Both parent lists receive only top-level folders (UPID=0). Deeper
						// folders are added one at a time when a tree node is selected.
						objFun.GetFolderInfo(DDLEditFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","0",myUserCode.Value);
						objFun.GetFolderInfo(DDLNewFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","0",myUserCode.Value);
						// Clearing the selection first means the inserted top-level item does not
						// end up as a second selected item.
						DDLEditFolderUP.SelectedIndex=-1;
						DDLNewFolderUP.SelectedIndex=-1;
						string tmpstr="顶级成绩档案柜";
						if(myUserStyle.Value=="Y")
							tmpstr=objFun.ConvertGBBig(tmpstr);
						// The same ListItem instance, with value "0", goes at index 0 of both
						// lists. Its value becomes UPID 0 when the user saves without choosing a
						// parent.
						ListItem list=new ListItem(tmpstr,"0");
						DDLEditFolderUP.Items.Insert(0,list);
						DDLNewFolderUP.Items.Insert(0,list);

						//初始化树
						TreeViewFolder.Nodes.Clear();
						// The root call passes NodeID "0", so LoadTreeNode adds the root straight
						// to the TreeView and the new node passed in is not attached anywhere.
						Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
						if(myUserStyle.Value=="Y")
							this.LoadTreeNode(objFun.ConvertGBBig("成绩档案柜信息"),tmpNode,"0");
						else
							this.LoadTreeNode("成绩档案柜信息",tmpNode,"0");
						// 选中当前树的第一个节点信息
						Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex);
						
						// 处理管理维护的文件夹信息
							if(strPower=="Y")
							{
						// The delete button gets a client confirm dialog; answering no returns
						// false and cancels the postback before ImgButDel_Click runs.
						if(myUserStyle.Value=="Y")
						{
							// 添加删除文件夹的客户端脚本
							((WebControl)ImgButDel).Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除档案柜吗")+"？')==false) return false;}");
						}
						else
						{
							((WebControl)ImgButDel).Attributes.Add("onclick","javascript:{if(confirm('确定要删除档案柜吗？')==false) return false;}");
						}
							}
							else
							{
								// Users without the permission still see the tree but get an
								// alert; the handlers repeat the same check on each click.
								if(myUserStyle.Value=="Y")
								Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜管理权限暂未开放")+"！')</script>");
							else
								Response.Write("<script>alert('档案柜管理权限暂未开放！')</script>");
							}
					}
				}

			}
		}

		/// <summary>
		/// Builds one tree node and then recurses into every GradeFolder row whose UPID equals
		/// NodeID. The node's ID holds the folder ID, which the selection handler later reads. For
		/// example, rows 3 and 5 with UPID 0 and row 7 with UPID 3 give root &gt; 3 &gt; 7 and root
		/// &gt; 5. The rows must form a tree without cycles, because the recursion stops only at
		/// folders that have no children.
		/// </summary>
		private void LoadTreeNode(string NodeName,Microsoft.Web.UI.WebControls.TreeNode tmpNode,string NodeID)
		{
			// 添加根节点
			Microsoft.Web.UI.WebControls.TreeNode myNode=new Microsoft.Web.UI.WebControls.TreeNode();
			myNode.ID=NodeID;
			myNode.Text=NodeName;

			// NodeID "0" marks the caption-only root, which goes at the top of the TreeView and is
			// expanded; every other node is attached under its parent tmpNode.
			if(NodeID=="0")
			{
				myNode.Expanded=true;
				TreeViewFolder.Nodes.Add(myNode);
			}
			else
				tmpNode.Nodes.Add(myNode);

			string strSql="select  ID,FolderName from GradeFolder where UPID=@UPID";

			string strCnn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn = new SqlConnection(strCnn);
			SqlCommand myCommand = new SqlCommand(strSql , myConn);
			myCommand.Parameters.Add("@UPID",NodeID);
			// Each level keeps its reader and connection open while its children recurse, so the
			// number of open connections grows with the depth of the tree.
			myConn.Open();
			SqlDataReader myReader = myCommand.ExecuteReader();
			
			while(myReader.Read())
				this.LoadTreeNode(myReader["FolderName"].ToString(),myNode,myReader["ID"].ToString());

			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit, so the Load and click
		/// handlers are attached before those events fire.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.TreeViewFolder.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeViewFolder_SelectedIndexChange);
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.ImgButCAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButCAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		// 处理成绩档案柜的管理与维护
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Creates a top-level or nested folder under the parent chosen in DDLEditFolderUP.
			// After the permission check, the validation order is: manager list required, number
			// required, name required, then the name must not match any existing FolderName
			// anywhere in the table.
			if(strPower=="Y")
			{
				string BUserName="";
				string BUserCode="";
				string CUserName="";
				string CUserCode="";
				// These names come from posted form fields rather than server controls, and each
				// posted field must be present.
				BUserName=Request.Form["txtMBusername"].ToString();
				BUserCode=Request.Form["txtMBname"].ToString();
				CUserName=Request.Form["txtMCusername"].ToString();
				CUserCode=Request.Form["txtMCname"].ToString();

				// An empty browse list falls back to all users; an empty manager list is rejected
				// just below.
				if(BUserName.Trim()=="")
				{
					BUserName=",所有人员";
					BUserCode=",所有人员";
				}
				if(CUserName.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择管理人员")+"！')</script>");
					else
						Response.Write("<script>alert('请选择管理人员！')</script>");
				}
				else if(txtMFolderNumber.Text.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜编号")+"！')</script>");
					else
						Response.Write("<script>alert('请输入档案柜编号！')</script>");
				}
				else if(txtMFolderName.Text.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜名称")+"！')</script>");
					else
						Response.Write("<script>alert('请输入档案柜名称！')</script>");
				}
				else if(objFun.GetValues("select FolderName from GradeFolder where FolderName='"+EscapeSql(txtMFolderName.Text.Trim())+"'","FolderName")!="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜名称不可以重复")+"！')</script>");
					else
						Response.Write("<script>alert('档案柜名称不可以重复！')</script>");
				}
				else
				{
					// Each list is wrapped in leading and trailing commas, for example u1,u2 is
					// stored as ,u1,u2, and the selection handler later strips exactly one
					// character from each end.
					BUserName=","+EscapeSql(BUserName)+",";
					BUserCode=","+EscapeSql(BUserCode)+",";
					CUserName=","+EscapeSql(CUserName)+",";
					CUserCode=","+EscapeSql(CUserCode)+",";
					string strSql="Insert into GradeFolder(FolderNumber,FolderName,BrowUserCode,BrowUserName,EditUserCode,EditUserName,UPID," +
						"InputUser,InputTime) values("
						+"'"+objFun.CheckString(txtMFolderNumber.Text)+"','"+objFun.CheckString(txtMFolderName.Text)+"',";
					// The parent comes from the selected value of DDLEditFolderUP, converted to an
					// integer; the input time is DateTime.Now formatted with the server's current
					// culture.
					strSql=strSql+"'"+BUserName+"','"+BUserCode+"','"+CUserName+"','"+CUserCode+"',"+Convert.ToInt32(DDLEditFolderUP.SelectedItem.Value)+",'"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')";

					objFun.ExecuteSql(strSql);
					// A log row naming the folder is written only after the insert statement has
					// been run.
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加["+objFun.CheckString(txtMFolderName.Text)+"]成绩档案柜信息！','"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");

					// 处理文本框和结果服值
					labMFolderID.Text="0";
					// Clearing the form and resetting labMFolderID to "0" means a following edit
					// or add-child must start with a new tree selection.
					txtMFolderName.Text="";
					txtMFolderNumber.Text="";

					// The main-form user lists are emptied so they no longer show the folder that
					// was just saved.
					strMBUserName="";
					strMBUserCode="";
					strMCUserName="";
					strMCUserCode="";

					// 初始化档案柜列表
					objFun.GetFolderInfo(DDLEditFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					objFun.GetFolderInfo(DDLNewFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					// The parent lists are refilled so a new top-level folder appears as a choice
					// straight away.
					DDLEditFolderUP.SelectedIndex=-1;
					DDLNewFolderUP.SelectedIndex=-1;
					string tmpstr="顶级成绩档案柜";
					if(myUserStyle.Value=="Y")
						tmpstr=objFun.ConvertGBBig(tmpstr);
					ListItem list=new ListItem(tmpstr,"0");
					DDLEditFolderUP.Items.Insert(0,list);
					DDLNewFolderUP.Items.Insert(0,list);

					//重新刷新树
					TreeViewFolder.Nodes.Clear();
					// Page_Load builds the tree only on the first request, so without this rebuild
					// the tree would not show the change.
					Microsoft.Web.UI.WebControls.TreeNode myTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
					if(myUserStyle.Value=="Y")
						this.LoadTreeNode(objFun.ConvertGBBig("成绩档案柜信息"),myTreeNode,"0");
					else
						this.LoadTreeNode("成绩档案柜信息",myTreeNode,"0");
					// 选中当前树的第一个节点信息
					Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex);
				}
			}
			else
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜管理权限暂未开放")+"！')</script>");
				else
					Response.Write("<script>alert('档案柜管理权限暂未开放！')</script>");
			}
		}

		// 编辑文件夹文件信息
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Updates the folder whose ID is in labMFolderID. Unlike the add handler, an empty
			// browse list is rejected here rather than defaulted, and the name is not checked for
			// duplicates.
			if(strPower=="Y")
			{
				string BUserName="";
				string BUserCode="";
				string CUserName="";
				string CUserCode="";
				BUserName=Request.Form["txtMBusername"].ToString();
				BUserCode=Request.Form["txtMBname"].ToString();
				CUserName=Request.Form["txtMCusername"].ToString();
				CUserCode=Request.Form["txtMCname"].ToString();
				if(BUserName.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择浏览人员")+"！')</script>");
					else
						Response.Write("<script>alert('请选择浏览人员！')</script>");
				}
				else if(CUserName.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择管理人员")+"！')</script>");
					else
						Response.Write("<script>alert('请选择管理人员！')</script>");
				}
				else if(txtMFolderNumber.Text.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜编号")+"！')</script>");
					else
						Response.Write("<script>alert('请输入档案柜编号！')</script>");
				}
				else if(txtMFolderName.Text.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜名称")+"！')</script>");
					else
						Response.Write("<script>alert('请输入档案柜名称！')</script>");
				}
				else
				{
					BUserName=","+EscapeSql(BUserName)+",";
					BUserCode=","+EscapeSql(BUserCode)+",";
					CUserName=","+EscapeSql(CUserName)+",";
					CUserCode=","+EscapeSql(CUserCode)+",";
					// The row to change is chosen by labMFolderID, which was set when a tree node
					// was selected; its parent can be moved to any item in DDLEditFolderUP.
					string strSql="update GradeFolder set UPID="+Convert.ToInt32(DDLEditFolderUP.SelectedItem.Value)+"," +
						"FolderNumber='"+objFun.CheckString(txtMFolderNumber.Text)+"'," +
						"FolderName='"+objFun.CheckString(txtMFolderName.Text)+"'," +
						"BrowUserCode='"+BUserName+"',BrowUserName='"+BUserCode+"'," +
						"EditUserCode='"+CUserName+"',EditUserName='"+CUserCode+"' where ID="+Convert.ToInt32(labMFolderID.Text);
					objFun.ExecuteSql(strSql);
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+objFun.CheckString(txtMFolderName.Text)+"]成绩档案柜信息！','"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");

					// 处理文本框和结果服值
					labMFolderID.Text="0";
					// After the update, the form returns to the no-selection state, as it does
					// after an add.
					txtMFolderName.Text="";
					txtMFolderNumber.Text="";

					strMBUserName="";
					strMBUserCode="";
					strMCUserName="";
					strMCUserCode="";
					
					// 初始化档案柜列表
					objFun.GetFolderInfo(DDLEditFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					objFun.GetFolderInfo(DDLNewFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					DDLEditFolderUP.SelectedIndex=-1;
					DDLNewFolderUP.SelectedIndex=-1;
					string tmpstr="顶级成绩档案柜";
					if(myUserStyle.Value=="Y")
						tmpstr=objFun.ConvertGBBig(tmpstr);
					ListItem list=new ListItem(tmpstr,"0");
					DDLEditFolderUP.Items.Insert(0,list);
					DDLNewFolderUP.Items.Insert(0,list);

					//重新刷新树
					TreeViewFolder.Nodes.Clear();
					Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
					if(myUserStyle.Value=="Y")
						this.LoadTreeNode(objFun.ConvertGBBig("成绩档案柜信息"),tmpNode,"0");
					else
						this.LoadTreeNode("成绩档案柜信息",tmpNode,"0");
					// 选中当前树的第一个节点信息
					Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex);
				}
			}
			else
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜管理权限暂未开放")+"！')</script>");
				else
					Response.Write("<script>alert('档案柜管理权限暂未开放！')</script>");
			}
		}

		// 删除选中节点
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletes the selected folder only when it has no child folders and no
			// GradeArchiveFile rows. The client confirm dialog added in Page_Load has already run
			// by the time this executes.
			if(strPower=="Y")
			{
				// 档案柜中存在子档案柜时不能删除
				SqlCommand myChildCommand=new SqlCommand("select count(*) from GradeFolder where UPID=@UPID",new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]));
				// With labMFolderID at "0", this counts the top-level folders, so the delete is
				// refused while any top-level folder exists.
				myChildCommand.Parameters.Add("@UPID",Convert.ToInt32(labMFolderID.Text));
				myChildCommand.Connection.Open();
				int intChildCount=Convert.ToInt32(myChildCommand.ExecuteScalar());
				myChildCommand.Connection.Close();
				if(intChildCount>0)
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜中存在子档案柜,无法删除")+"！')</script>");
					else
						Response.Write("<script>alert('档案柜中存在子档案柜,无法删除！')</script>");
				}
				else if(objFun.GetValues("select ID from GradeArchiveFile where FolderID="+Convert.ToInt32(labMFolderID.Text),"ID")=="")
				{
					// This runs only when GetValues found no archive file in the folder, that is,
					// when it returned an empty string.
					objFun.ExecuteSql("Delete from GradeFolder where ID="+Convert.ToInt32(labMFolderID.Text));
					objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除["+objFun.CheckString(txtMFolderName.Text)+"]成绩档案柜信息！','"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");

					// 初始化档案柜列表
					objFun.GetFolderInfo(DDLEditFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					objFun.GetFolderInfo(DDLNewFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
					DDLEditFolderUP.SelectedIndex=-1;
					DDLNewFolderUP.SelectedIndex=-1;
					string tmpstr="顶级成绩档案柜";
					if(myUserStyle.Value=="Y")
						tmpstr=objFun.ConvertGBBig(tmpstr);
					ListItem list=new ListItem(tmpstr,"0");
					DDLEditFolderUP.Items.Insert(0,list);
					DDLNewFolderUP.Items.Insert(0,list);

					//重新刷新树
					TreeViewFolder.Nodes.Clear();
					Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
					if(myUserStyle.Value=="Y")
						this.LoadTreeNode(objFun.ConvertGBBig("成绩档案柜信息"),tmpNode,"0");
					else
						this.LoadTreeNode("成绩档案柜信息",tmpNode,"0");
					// 选中当前树的第一个节点信息
					Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex);
				}
				else
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜中存在文件,无法删除")+"！')</script>");
					else
						Response.Write("<script>alert('档案柜中存在文件,无法删除！')</script>");
				}
			}
			else
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜管理权限暂未开放")+"！')</script>");
				else
					Response.Write("<script>alert('档案柜管理权限暂未开放！')</script>");
			}
		}



		// 维护子文件夹信息
		private void ImgButCAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Adds a child folder under the folder selected in the tree. A selection is required,
			// and the form reads the child-form fields txtC*.
			if(strPower=="Y")
			{
				string BUserName="";
				string BUserCode="";
				string CUserName="";
				string CUserCode="";
				BUserName=Request.Form["txtCBusername"].ToString();
				BUserCode=Request.Form["txtCBname"].ToString();
				CUserName=Request.Form["txtCCusername"].ToString();
				CUserCode=Request.Form["txtCCname"].ToString();
				// "0" is the value labMFolderID holds before any tree node is selected and after
				// every save.
				if(labMFolderID.Text.Trim()=="0")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择父档案柜信息")+"！')</script>");
					else
						Response.Write("<script>alert('请选择父档案柜信息！')</script>");
				}
				else
				{
					if(BUserName.Trim()=="")
					{
						// Unlike the top-level add, the default here has no leading comma, so
						// after wrapping it is stored as ,所有人员,.
						BUserName="所有人员";
						BUserCode="所有人员";
					}
					if(CUserName.Trim()=="")
					{
						if(myUserStyle.Value=="Y")
							Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择管理人员")+"！')</script>");
						else
							Response.Write("<script>alert('请选择管理人员！')</script>");
					}
					else if(txtCFolderNumber.Text.Trim()=="")
					{
						if(myUserStyle.Value=="Y")
							Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜编号")+"！')</script>");
						else
							Response.Write("<script>alert('请输入档案柜编号！')</script>");
					}
					else if(txtCFolderName.Text.Trim()=="")
					{
						if(myUserStyle.Value=="Y")
							Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入档案柜名称")+"！')</script>");
						else
							Response.Write("<script>alert('请输入档案柜名称！')</script>");
					}
					else if(objFun.GetValues("select FolderName from GradeFolder where FolderName='"+EscapeSql(txtCFolderName.Text.Trim())+"'","FolderName")!="")
					{
						if(myUserStyle.Value=="Y")
							Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜名称不可以重复")+"！')</script>");
						else
							Response.Write("<script>alert('档案柜名称不可以重复！')</script>");
					}
					else
					{
						BUserName=","+EscapeSql(BUserName)+",";
						BUserCode=","+EscapeSql(BUserCode)+",";
						CUserName=","+EscapeSql(CUserName)+",";
						CUserCode=","+EscapeSql(CUserCode)+",";
						string strSql="Insert into GradeFolder(FolderNumber,FolderName,BrowUserCode,BrowUserName,EditUserCode,EditUserName,UPID," +
							"InputUser,InputTime) values("
							+"'"+objFun.CheckString(txtCFolderNumber.Text)+"','"+objFun.CheckString(txtCFolderName.Text)+"',";
						// The parent comes from DDLNewFolderUP, which the selection handler set to
						// the selected folder itself, so the new row becomes that folder's child.
						strSql=strSql+"'"+BUserName+"','"+BUserCode+"','"+CUserName+"','"+CUserCode+"',"+Convert.ToInt32(DDLNewFolderUP.SelectedItem.Value)+",'"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')";

						objFun.ExecuteSql(strSql);
						objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加["+objFun.CheckString(txtCFolderName.Text)+"]子档案柜信息！','"+EscapeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");

						// 处理文本框和结果服值
						labMFolderID.Text="0";
						txtCFolderName.Text="";
						txtCFolderNumber.Text="";

						// The child-form user lists are cleared after a successful insert.
						strCBUserName="";
						strCBUserCode="";
						strCCUserName="";
						strCCUserCode="";

						// 初始化档案柜列表
						objFun.GetFolderInfo(DDLEditFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
						objFun.GetFolderInfo(DDLNewFolderUP,"select ID,FolderName from GradeFolder where UPID=0 ","1",myUserCode.Value);
						DDLEditFolderUP.SelectedIndex=-1;
						DDLNewFolderUP.SelectedIndex=-1;
						string tmpstr="顶级成绩档案柜";
						if(myUserStyle.Value=="Y")
							tmpstr=objFun.ConvertGBBig(tmpstr);
						ListItem list=new ListItem(tmpstr,"0");
						DDLEditFolderUP.Items.Insert(0,list);
						DDLNewFolderUP.Items.Insert(0,list);

						//重新刷新树
						TreeViewFolder.Nodes.Clear();
						Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
						if(myUserStyle.Value=="Y")
							this.LoadTreeNode(objFun.ConvertGBBig("成绩档案柜信息"),tmpNode,"0");
						else
							this.LoadTreeNode("成绩档案柜信息",tmpNode,"0");
						// 选中当前树的第一个节点信息
						Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex);
					}
				}
			}
			else
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("档案柜管理权限暂未开放")+"！')</script>");
				else
					Response.Write("<script>alert('档案柜管理权限暂未开放！')</script>");
			}
		}

		// 处理选中的文件夹信息
		private void TreeViewFolder_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{
			try
			{
				// The selected node's ID holds the folder ID that LoadTreeNode assigned. The
				// root's ID is "0", which matches no row, so it loads nothing.
				Microsoft.Web.UI.WebControls.TreeNode tmpNode=TreeViewFolder.GetNodeFromIndex(TreeViewFolder.SelectedNodeIndex.ToString());
				if(tmpNode.NodeData!="0")
				{
					string strSql="select UPID,ID,FolderNumber,FolderName,BrowUserCode,BrowUserName,EditUserCode,EditUserName from GradeFolder where ID=@ID";

					string strCnn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection myConn = new SqlConnection(strCnn);
					SqlCommand myCommand = new SqlCommand(strSql , myConn);
					SqlDataReader myReader = null;
					try
					{
					myCommand.Parameters.Add("@ID",Convert.ToInt32(tmpNode.ID));
					myConn.Open();
					myReader = myCommand.ExecuteReader();
					
					while(myReader.Read())
					{
						labMFolderID.Text=myReader["ID"].ToString();

						// Both lists are cleared before any item is set to selected, so each
						// DropDownList never ends up with two selected items.
						DDLEditFolderUP.SelectedIndex=-1;
						DDLNewFolderUP.SelectedIndex=-1;
						txtMFolderName.Text=myReader["FolderName"].ToString();
						txtMFolderNumber.Text=myReader["FolderNumber"].ToString();
						strMBUserName=myReader["BrowUserName"].ToString().Trim();
						strMBUserCode=myReader["BrowUserCode"].ToString().Trim();
						strMCUserName=myReader["EditUserName"].ToString().Trim();
						strMCUserCode=myReader["EditUserCode"].ToString().Trim();
						// The stored lists carry one comma at each end, which Substring(1,
						// Length-2) removes, so ,u1,u2, becomes u1,u2. All four values are trimmed
						// only when the browse name is non-empty.
						if(strMBUserName.Trim()!="")
						{
							strMBUserName=strMBUserName.Substring(1,strMBUserName.Length-2);
							strMBUserCode=strMBUserCode.Substring(1,strMBUserCode.Length-2);
							strMCUserName=strMCUserName.Substring(1,strMCUserName.Length-2);
							strMCUserCode=strMCUserCode.Substring(1,strMCUserCode.Length-2);
						}
						// Nested folders are not in the top-level list, so the selected folder is
						// added first if it is missing and then selected. This is the value the
						// add-child handler later uses as the parent.
						if(DDLNewFolderUP.Items.FindByValue(myReader["ID"].ToString())==null)
							DDLNewFolderUP.Items.Add(new ListItem(myReader["FolderName"].ToString(),myReader["ID"].ToString()));
						ListItem newUPItem=DDLNewFolderUP.Items.FindByValue(myReader["ID"].ToString());
						if(newUPItem!=null)
							newUPItem.Selected=true;
						// The parent item is added, with its name looked up by ID, if it is not
						// already listed. A top-level folder's UPID of 0 matches the inserted "0"
						// item.
						if(DDLEditFolderUP.Items.FindByValue(myReader["UPID"].ToString())==null)
							DDLEditFolderUP.Items.Add(new ListItem(objFun.GetValues("select FolderName from GradeFolder where ID="+Convert.ToInt32(myReader["UPID"]),"FolderName"),myReader["UPID"].ToString()));
						DDLEditFolderUP.Items.FindByValue(myReader["UPID"].ToString()).Selected=true;
					}
					}
					finally
					{
					// The reader, command and connection are released here whether or not the read
					// succeeded. Any exception in this method is caught by the outer empty catch,
					// leaving the form as far as it had been filled.
					if(myReader!=null)
						myReader.Close();
					myCommand.Dispose();
					myConn.Close();
					myConn.Dispose();
					}
				}
			}
			catch
			{}
		}
	}
}
