/*
 * Edits, adds and deletes subject-type rows in TypeList, where each row points to its parent
 * through UPID and 0 marks the top level. Page_Load runs on every request. It returns to Index.htm
 * when there is no user code cookie, reads the row ID from the request, seeds the browse/edit list
 * fields and looks up the user's ManagText and AddText flags. The first request fills both parent
 * dropdowns and then calls LoadInfo to show the chosen row. Each click handler rechecks the flags,
 * validates, writes through objFun, resets the fields and dropdowns, and reloads
 * SubjectManagTypeTree.aspx in the left frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;//增加
using System.Configuration;//增加

namespace RalvoRa.StudyInfo
{
	public class SubjectManagTypeEditInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLUPType;
		protected System.Web.UI.WebControls.TextBox txtUPTypeName;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.DropDownList DDLNewUPType;
		protected System.Web.UI.WebControls.TextBox txtNewTypeName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;

		/// <summary>
		/// These are protected so the page markup can read them. The E fields describe the row
		/// being edited and the N fields a new row; each holds either the all-staff marker or a
		/// list whose outer commas LoadInfo removed.
		/// </summary>
		protected string strEBrowUserName="";//编辑状态下-浏览人员
		protected string strEBrowUserCode= "";//编辑状态下-浏览人员
		protected string strEEditUserName ="";//编辑状态下-编辑人员
		protected string strEEditUserCode ="";//编辑状态下-编辑人员
		protected string strNBrowUserName ="";//新建状态下 -浏览人员
		protected string strNBrowUserCode ="";//新建状态下-浏览人员
		protected string strNEditUserName ="";//新建状态下 编辑人员
		protected string strNEditUserCode ="";//新建状态下 编辑人员




		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun= new PublicFun();
		/// <summary>
		/// Each holds "Y" when UserPower grants that right, and either one is enough for every
		/// action on this page. Only ManagPower decides which InputDeptID the edit and add handlers
		/// write.
		/// </summary>
		private string strManagPower = "N";//教材管理权限
		private string strAddPower = "N"; //资料录入权限
		/// <summary>
		/// This is the row ID from the request, with 0 meaning no row is chosen. Edit and Delete
		/// put it straight into their where clause.
		/// </summary>
		private int strID = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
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
				// The ID parse on the next line throws when the request has no ID or an ID that is
				// not an integer.
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				//接收传过来的参数
				strID = System.Convert.ToInt32(Request["ID"].ToString()) ;
				//设置初始化
				strEBrowUserName = "所有人员";		//编辑状态下-浏览人员
				strEBrowUserCode  = "所有人员";		//编辑状态下-浏览人员
				strEEditUserName  = myUserName.Value ;	//编辑状态下-编辑人员
				strEEditUserCode  = myUserCode.Value;		//编辑状态下-编辑人员
				strNBrowUserName  = "所有人员";		//新建状态下 -浏览人员
				strNBrowUserCode  = "所有人员";		//新建状态下-浏览人员
				strNEditUserName  = myUserName.Value;		//新建状态下 编辑人员
				strNEditUserCode  = myUserCode.Value;		//新建状态下 编辑人员

				// The rights are read on every request, postbacks included. Control click events
				// fire after Load and test these fields, and a new page instance starts them back
				// at "N".
				strManagPower = objFun.GetValues("select ManagText from UserPower where UserCode='"+SqlStr(myUserCode.Value)+"'","ManagText");
				strAddPower = objFun.GetValues("select AddText from UserPower where UserCode='"+SqlStr(myUserCode.Value)+"'","AddText");
				if(!IsPostBack)
				{
					// Without either right nothing is bound, and only an alert is written.
					if(strManagPower == "Y" || strAddPower =="Y")
					{
						//激活客户端提示
						ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除教材体系信息吗？')==false) return false;}");
						// Returning false from onclick cancels the image button's postback, so
						// choosing Cancel in the browser dialog sends nothing to the server.
						ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要修改教材体系信息吗？')==false) return false;}");
						ImgButAdd.Attributes.Add("onclick","javascript:{if(confirm('确定要增加教材体系信息吗？')==false) return false;}");
						//编辑状态下-上级教材体系下拉框
						objFun.GetType(DDLUPType,"SubjectType",myUserCode.Value,"Y");//有浏览权限的教材体系
						System.Web.UI.WebControls.ListItem itemp;
						itemp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
						// Value "0" stands for the top level and matches the UPID of root rows.
						DDLUPType.Items.Insert(0,itemp);
						// The selection is cleared before a new item is marked, because a
						// DropDownList with two items marked Selected throws when it renders.
						DDLUPType.SelectedIndex = -1;
						DDLUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						
						//新建状态下 -上级教材体系下拉框
						objFun.GetType(DDLNewUPType,"SubjectType",myUserCode.Value,"Y");//有浏览权限的教材体系
						System.Web.UI.WebControls.ListItem itemnp;
						itemnp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
						DDLNewUPType.Items.Insert(0,itemnp);
						DDLNewUPType.SelectedIndex = -1;
						DDLNewUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						//加载信息
						LoadInfo();
					}
					else
					{
						Response.Write("<script>alert('电子教材管理权限未开放！');</script>");
					}
				}
			}
		}//页面加载过程结束
		#region 子程序(SQL值处理)
		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal; for example,
		/// O'Neil becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private string SqlStr(string strValue)
		{
			if(strValue==null)
				return "";
			return strValue.Replace("'","''");
		}

		/// <summary>
		/// Returns the value re-printed as a 64-bit integer, so " 007 " gives "7". Null,
		/// non-numeric or out-of-range input gives the unquoted word NULL, and the column that text
		/// is spliced into then receives SQL NULL.
		/// </summary>
		private string SqlNum(string strValue)
		{
			if(strValue==null)
				return "NULL";
			try
			{
				return System.Convert.ToInt64(strValue.Trim()).ToString();
			}
			catch(FormatException)
			{
				return "NULL";
			}
			catch(OverflowException)
			{
				return "NULL";
			}
		}
		#endregion
		#region 子程序(加载教材体系信息)
		/// <summary>
		/// Fills the edit panel from TypeList row strID and points both parent dropdowns at that
		/// row's parent. When strID is 0 it instead resets both dropdowns to the top level and
		/// restores the defaults. It selects items by value, so it has to run after the dropdowns
		/// are bound.
		/// </summary>
		private void LoadInfo()
		{			
			if(strID!=0)
			{
				string strUPID="0";
				string ConnStr = ConfigurationSettings.AppSettings["strConn"];
				SqlConnection nwConn = new SqlConnection(ConnStr);
				nwConn.Open();
				SqlCommand myCommand = new SqlCommand("select * from TypeList where ID=" + strID ,nwConn);
				// CloseConnection ties the connection to the reader, so closing the reader also
				// closes the connection.
				SqlDataReader nwReader = myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
				if(nwReader.Read())
				{
					strUPID=nwReader["UPID"].ToString();//编辑状态下 上级教材体系ID
					txtUPTypeName.Text =nwReader["TypeName"].ToString() ;//编辑状态下 教材体系名称
					strEBrowUserName= nwReader["BrowUserName"].ToString();//编辑状态下 浏览人员姓名
					strEBrowUserCode= nwReader["BrowUserCode"].ToString();//编辑状态下 浏览人员代码
					strEEditUserName= nwReader["EditUserName"].ToString();//编辑状态下 编辑人员姓名
					strEEditUserCode= nwReader["EditUserCode"].ToString();//编辑状态下 编辑人员代码
					// Stored lists are wrapped in commas, as the add and edit handlers write them.
					// Cutting the first and last character turns ",u01,u02," into "u01,u02" for
					// display. The test looks only at BrowUserCode, yet the same cut is applied to
					// all four strings.
					if(strEBrowUserCode.Length >1)
					{
						strEBrowUserName= strEBrowUserName.Substring(1,strEBrowUserName.Length-2);
						strEBrowUserCode= strEBrowUserCode.Substring(1,strEBrowUserCode.Length-2);
						strEEditUserName = strEEditUserName.Substring(1,strEEditUserName.Length -2);
						strEEditUserCode = strEEditUserCode.Substring(1,strEEditUserCode.Length -2);
					}
				}
				nwReader.Close();
				myCommand.Dispose();
				nwConn.Close();
				nwConn.Dispose();
				//编辑状态下-上级教材体系下拉框
				DDLUPType.SelectedIndex = -1;
				// strUPID stays "0" when no row was read, and the top level is selected in that
				// case.
				DDLUPType.Items.FindByValue(strUPID).Selected=true;//选中上级教材体系
						
				//新建状态下 -上级教材体系下拉框
				DDLNewUPType.SelectedIndex = -1;
				DDLNewUPType.Items.FindByValue(strUPID).Selected=true;//选中上级教材体系
			}
			else
			{
				txtUPTypeName.Text = "";//编辑状态下 教材体系名称
				DDLNewUPType.SelectedIndex = -1;
				DDLUPType.SelectedIndex = -1;
				DDLUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
				DDLNewUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
				//设置初始化
				strEBrowUserName = "所有人员";		//编辑状态下-浏览人员
				strEBrowUserCode  = "所有人员";		//编辑状态下-浏览人员
				strEEditUserName  = myUserName.Value ;	//编辑状态下-编辑人员
				strEEditUserCode  = myUserCode.Value;		//编辑状态下-编辑人员
			}

		}
		#endregion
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
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 子程序(修改教材体系信息)
		/// <summary>
		/// Rewrites row strID with the posted lists, the parent chosen in DDLUPType, the current
		/// user and time, and the department rule. The name check runs before the list check, so at
		/// most one validation alert appears.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(strManagPower == "Y" || strAddPower =="Y")
			{
				string strBrowUserCode="";//浏览人员
				string strBrowUserName="";//浏览人员
				string strEditUserCode="";//编辑人员
				string strEditUserName="";//编辑人员
				// The hidden form fields are wrapped in commas to match the stored format that the
				// tree page's like '%,code,%' filter expects. An empty field becomes ",," and the
				// check below rejects it.
				strBrowUserCode= ","+Request.Form["txtEBUserCode"].ToString()+",";//取得浏览人员
				strBrowUserName= ","+Request.Form["txtEBUserName"].ToString()+",";//取得浏览人员
				strEditUserCode= ","+Request.Form["txtEEUserCode"].ToString()+",";//取得编辑人员
				strEditUserName= ","+Request.Form["txtEEUserName"].ToString()+",";//取得编辑人员
				string strInputDeptID="0";//用于判断该教材体系下是否可以有该部门的人员上传资料
				if(strManagPower.Trim() == "Y")//如是管理员的话，
					strInputDeptID = "0";//设置值为0 则所有部门的人员都可以上传资料
				else //如果不是系统管理员的话
					strInputDeptID = myDeptID.Value;//设置值为其部门的ID 则只能其部门的人员上传资料
				//如果浏览人员和编辑人员为空则不能进行修改操作
				if(txtUPTypeName.Text.Trim() == "")
					Response.Write("<script>alert('教材体系名称不可以为空！')</script>");
				else if(strBrowUserCode == ",," || strEditUserCode == ",,")
					Response.Write("<script>alert('浏览人员和编辑人员不可以为空！')</script>");
				else
				{
					// InputTime is DateTime.Now formatted by the server's current culture and sent
					// as a quoted string, so the stored time depends on that culture's date
					// format.
					objFun.ExecuteSql("Update TypeList set "+
						" BrowUserCode='"+SqlStr(strBrowUserCode)+"'"+
						",BrowUserName='"+SqlStr(strBrowUserName)+"'"+
						",EditUserCode='"+SqlStr(strEditUserCode)+"'"+
						",EditUserName='"+SqlStr(strEditUserName)+"'"+
						",Flag='SubjectType'"+
						",InputUser='"+SqlStr(myUserCode.Value)+"'"+
						",InputTime='"+System.DateTime.Now.ToString()+"'"+
						",UPID="+SqlNum(DDLUPType.SelectedItem.Value)+
						",InputDeptID="+SqlNum(strInputDeptID)+
						",TypeName='"+objFun.CheckString(txtUPTypeName.Text.Trim())+"'"+
						" where ID="+strID+"");
					//将编辑框信息清空
					txtUPTypeName.Text = "";							   //编辑状态下 教材体系名称
					// Resetting these fields and rebinding both dropdowns below leaves both panels
					// at their defaults after a successful save.
					strEBrowUserName = "所有人员";							  //编辑状态下-浏览人员
					strEBrowUserCode  = "所有人员";							  //编辑状态下-浏览人员
					strEEditUserName  = myUserName.Value ;						  //编辑状态下-编辑人员
					strEEditUserCode  = myUserCode.Value;							  //编辑状态下-编辑人员
					strNBrowUserName  = "所有人员";		//新建状态下 -浏览人员
					strNBrowUserCode  = "所有人员";		//新建状态下-浏览人员
					strNEditUserName  = myUserName.Value;		//新建状态下 编辑人员
					strNEditUserCode  = myUserCode.Value;		//新建状态下 编辑人员
					Response.Write("<script>alert('教材体系信息修改成功！')</script>");
					//用脚本刷新左框页面
					Response.Write("<script>window.parent.SysMenuLeft.location.href='SubjectManagTypeTree.aspx'</script>");
						
					//重新进行DDL绑定
					objFun.GetType(DDLUPType,"SubjectType",myUserCode.Value,"Y");
					System.Web.UI.WebControls.ListItem itemp;
					itemp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
					DDLUPType.Items.Insert(0,itemp);
					DDLUPType.SelectedIndex = -1;
					DDLUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						
					//新建状态下 -上级教材体系下拉框
					objFun.GetType(DDLNewUPType,"SubjectType",myUserCode.Value,"Y");//有浏览权限的教材体系
					System.Web.UI.WebControls.ListItem itemnp;
					itemnp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
					DDLNewUPType.Items.Insert(0,itemnp);
					DDLNewUPType.SelectedIndex = -1;
					DDLNewUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						
					
				}
			}//end if 判断权限
			else
				Response.Write("<script>alert('电子教材管理权限未开放！')</script>");
		}
		#endregion
		#region 子程序(删除教材体系信息)
		/// <summary>
		/// Deletes row strID only when no TypeList row names it as parent and no BookInfo row uses
		/// it as SubjectTypeID. A non-empty GetValues result is taken to mean such a row exists.
		/// </summary>
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(strManagPower == "Y" || strAddPower =="Y")
			{
				//判断此教材体系下是否有下级教材体系
				if(objFun.GetValues("select ID from TypeList where UPID=" + strID ,"ID") !="")
				{
					Response.Write("<script>alert('此教材体系存在下级教材体系,无法删除！')</script>");
				}
				//判断此教材体系下是否有教材信息
				else if(objFun.GetValues("select ID from BookInfo where SubjectTypeID=" + strID ,"ID") !="")
				{
					Response.Write("<script>alert('此教材体系存在教材,无法删除！')</script>");
				}
				else
				{
					// Children are checked before books, so a type that has both reports the child
					// case.
					objFun.ExecuteSql("Delete from TypeList where ID="+strID);
					//设置值
					txtUPTypeName.Text = "";							   //编辑状态下 教材体系名称
					strEBrowUserName  = "所有人员";						  //编辑状态下-浏览人员
					strEBrowUserCode  = "所有人员";							  //编辑状态下-浏览人员
					strEEditUserName  = myUserName.Value ;						  //编辑状态下-编辑人员
					strEEditUserCode  = myUserCode.Value;							  //编辑状态下-编辑人员
					strNBrowUserName  = "所有人员";		//新建状态下 -浏览人员
					strNBrowUserCode  = "所有人员";		//新建状态下-浏览人员
					strNEditUserName  = myUserName.Value;		//新建状态下 编辑人员
					strNEditUserCode  = myUserCode.Value;		//新建状态下 编辑人员
					Response.Write("<script>alert('教材体系信息删除成功！')</script>");
					//用脚本刷新左框页面
					Response.Write("<script>window.parent.SysMenuLeft.location.href='SubjectManagTypeTree.aspx'</script>");
						
					//重新进行DDL绑定
					objFun.GetType(DDLUPType,"SubjectType",myUserCode.Value,"Y");
					System.Web.UI.WebControls.ListItem itemp;
					itemp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
					DDLUPType.Items.Insert(0,itemp);
					DDLUPType.SelectedIndex = -1;
					DDLUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						
					//新建状态下 -上级教材体系下拉框
					objFun.GetType(DDLNewUPType,"SubjectType",myUserCode.Value,"Y");//有浏览权限的教材体系
					System.Web.UI.WebControls.ListItem itemnp;
					itemnp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
					DDLNewUPType.Items.Insert(0,itemnp);
					DDLNewUPType.SelectedIndex = -1;
					DDLNewUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
				}//end if 判断教材体系下是否有教材
			}//end if 判断权限
			else
				Response.Write("<script>alert('电子教材管理权限未开放！')</script>");
		}

		#endregion
		#region 子程序(增加教材体系信息)
		/// <summary>
		/// Inserts a new TypeList row under the parent chosen in DDLNewUPType. It applies the same
		/// power, name and list checks as the edit handler, and also checks that no subject type
		/// with that name already sits under that parent.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(strManagPower == "Y" || strAddPower =="Y")
			{
				string strBrowUserCode="";//浏览人员
				string strBrowUserName="";//浏览人员
				string strEditUserCode="";//编辑人员
				string strEditUserName="";//编辑人员
				strBrowUserCode= ","+ Request.Form["txtNBUserCode"].ToString()+",";//取得浏览人员
				strBrowUserName= ","+Request.Form["txtNBUserName"].ToString()+",";//取得浏览人员
				strEditUserCode= ","+Request.Form["txtNEUserCode"].ToString()+",";//取得编辑人员
				strEditUserName= ","+Request.Form["txtNEUserName"].ToString()+",";//取得编辑人员
				string strInputDeptID="0";//用于判断该教材体系下是否可以有该部门的人员上传资料
				if(strManagPower.Trim() == "Y")//如是管理员的话，
					strInputDeptID = "0";//设置值为0 则所有部门的人员都可以上传资料
				else //如果不是系统管理员的话
					strInputDeptID = myDeptID.Value;//设置值为其部门的ID 则只能其部门的人员上传资料
				//如果浏览人员和编辑人员为空则不能进行增加操作
				if(txtNewTypeName.Text.Trim() == "")
					Response.Write("<script>alert('新建教材体系名称不可以为空！')</script>");
				else if(strBrowUserCode == ",," || strEditUserCode == ",,")
					Response.Write("<script>alert('浏览人员和编辑人员不可以为空！')</script>");
				else
				{
					//判断新增教材体系是否已经存在
					if(objFun.GetValues("Select ID From TypeList Where Flag='SubjectType' and UpID=" + SqlNum(DDLNewUPType.SelectedItem.Value) + " and TypeName='"+objFun.CheckString(txtNewTypeName.Text)+"'" ) !="")
					{
						// A duplicate means the same parent and the same name within Flag
						// 'SubjectType', so equal names under different parents are accepted.
						Response.Write("<script>alert('该教材体系已经存在！')</script>");
					}
					else
					{
						// The column list and the values list must stay in the same order:
						// TypeName, the four lists, Flag, InputUser, InputTime, UPID, InputDeptID.
						objFun.ExecuteSql("Insert into TypeList(TypeName,BrowUserCode,BrowUserName,EditUserCode,EditUserName"+
							",Flag,InputUser,InputTime,UPID,InputDeptID) values('"+
							objFun.CheckString(txtNewTypeName.Text.Trim())+"','"+
							SqlStr(strBrowUserCode)+"','"+
							SqlStr(strBrowUserName)+"','"+
							SqlStr(strEditUserCode)+"','"+
							SqlStr(strEditUserName)+"'"+
							",'SubjectType','"+SqlStr(myUserCode.Value)+"','"+System.DateTime.Now.ToString()+"',"+
							SqlNum(DDLNewUPType.SelectedItem.Value)+","+SqlNum(strInputDeptID)+")");
						// Only the new-name box is cleared here; the edit panel's name box keeps
						// its text.
						txtNewTypeName.Text = "";
						Response.Write("<script>alert('教材体系信息增加操作成功！')</script>");
						//用脚本刷新左框页面
						Response.Write("<script>window.parent.SysMenuLeft.location.href='SubjectManagTypeTree.aspx'</script>");
							
						//设置初始化
						strEBrowUserName  = "所有人员";		//编辑状态下-浏览人员
						strEBrowUserCode  = "所有人员";		//编辑状态下-浏览人员
						strEEditUserName  = myUserName.Value;		//编辑状态下-编辑人员
						strEEditUserCode  = myUserCode.Value;		//编辑状态下-编辑人员
						strNBrowUserName  = "所有人员";		//新建状态下 -浏览人员
						strNBrowUserCode  = "所有人员";		//新建状态下-浏览人员
						strNEditUserName  = myUserName.Value ;	//新建状态下 编辑人员
						strNEditUserCode  = myUserCode.Value ;	//新建状态下 编辑人员
						//重新进行DDL绑定
						objFun.GetType(DDLUPType,"SubjectType",myUserCode.Value,"Y");
						System.Web.UI.WebControls.ListItem itemp;
						itemp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
						DDLUPType.Items.Insert(0,itemp);
						DDLUPType.SelectedIndex = -1;
						DDLUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
						
						//新建状态下 -上级教材体系下拉框
						objFun.GetType(DDLNewUPType,"SubjectType",myUserCode.Value,"Y");//有浏览权限的教材体系
						System.Web.UI.WebControls.ListItem itemnp;
						itemnp =new System.Web.UI.WebControls.ListItem("顶级教材体系","0");
						DDLNewUPType.Items.Insert(0,itemnp);
						DDLNewUPType.SelectedIndex = -1;
						DDLNewUPType.Items.FindByValue("0").Selected=true;//将默认值设置到顶级
					}
				}//判断增加条件结束
			}//end if 判断权限
			else
				Response.Write("<script>alert('电子教材管理权限未开放！')</script>");
		}
		
		#endregion
	}
}
