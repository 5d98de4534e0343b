/*
 * Shows the department hierarchy as a tree and fills two department drop-down lists for a
 * logged-in user. Page_Load reads the login cookies and sends the browser back to Index.htm when
 * the user-code cookie is missing or empty. Otherwise it URL-decodes the other cookies and reads
 * the user's ManagUser permission. Only on a first request that passes objFun.CheckInfo does it
 * fill both lists, add a top-level entry with value "0" and build the tree through the recursive
 * LoadTreeNode. When the user selects a tree node, TreeViewDept_SelectedIndexChange reads back
 * what LoadTreeNode stored in that node to fill the edit fields.
 */
namespace RalvoRa.ManagSys
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Microsoft.Web.UI.WebControls;
	using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

	public class ManagDept : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgManagUser;
		protected System.Web.UI.WebControls.Image ImgManagDept;
		protected System.Web.UI.WebControls.Image ImgManagWork;
		protected System.Web.UI.WebControls.TextBox txtDeptID;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.TextBox txtAddName;
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewDept;
		protected System.Web.UI.WebControls.Label labEditDeptTip;
		protected System.Web.UI.WebControls.Label labDeptIDTip;
		protected System.Web.UI.WebControls.Label labUPIDTip;
		protected System.Web.UI.WebControls.Label labDeptNameTip;
		protected System.Web.UI.WebControls.TextBox txtDeptName;
		protected System.Web.UI.WebControls.Label labAddDeptTip;
		protected System.Web.UI.WebControls.Label labAddUPIDTip;
		protected System.Web.UI.WebControls.Label labAddNameTip;
		protected System.Web.UI.WebControls.ImageButton ImgButAddDept;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.DropDownList DDLDeptUP;
		protected System.Web.UI.WebControls.Image ImgCheckUser;
		protected System.Web.UI.WebControls.Label labDeptSortTip;
		protected System.Web.UI.WebControls.TextBox txtDeptSort;
		protected System.Web.UI.WebControls.Label labAddDeptSort;
		protected System.Web.UI.WebControls.TextBox txtAddDeptSort;

		/// <summary>
		/// Login cookies, set again on each request in Page_Load; the decoded values stay in these
		/// fields for the rest of that request.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myDeptName=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserLevel=null;
		
		PublicFun objFun = new PublicFun();
		
		string strPower="N";
		

		private void Page_Load(object sender, System.EventArgs e)
		{		
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];	
			myDeptName=new HttpCookie("ExamDeptName");
			myDeptName=Request.Cookies["ExamDeptName"];	
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];	
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Only the user-code cookie is tested; the other cookies are decoded below with no
			// null test, so they must be present whenever the user code is.
			if (myUserCode==null||myUserCode.Value=="") 
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the page here, so nothing below runs for a request without a
				// login.
				Response.End();
			}
			else
			{	
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);	
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);	
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);	
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				myDeptName.Value=Server.UrlDecode(myDeptName.Value);

				// Quotes in the user code are doubled before it goes into the SQL literal, so a'b
				// becomes a''b; this runs on postbacks too, so strPower is set before any event
				// handler.
				strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagUser");

				// Lists and tree are built only on the first request; on postbacks the controls
				// keep what was built here.
				if (!IsPostBack)
				{
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Both lists are filled by the same LoadDeptInfo call with the user's
						// department ID, code and level, so they offer the same departments.
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						objFun.LoadDeptInfo(DDLDeptUP,myDeptID.Value,myUserCode.Value,myUserLevel.Value);

						string strTip="顶级部门";
						if (myUserStyle.Value=="Y")
						{
							strTip=objFun.ConvertGBBig(strTip);
						}
						// The same item, with value "0", is added to both lists; "0" is the UPID
						// that marks a top-level department, so selecting it by value makes top
						// level the default parent.
						ListItem itemP = new ListItem(strTip, "0");
						DDLDept.Items.Add(itemP);
						DDLDept.Items.FindByValue("0").Selected=true;

						DDLDeptUP.Items.Add(itemP);
						DDLDeptUP.Items.FindByValue("0").Selected=true;

						TreeViewDept.Nodes.Clear();
						TreeNode tmpNode = new TreeNode();
						
						// Level "C" users get the whole tree, starting from UPID "0" under a fixed
						// root label; other users get only their own department and its
						// descendants, rooted at their department ID.
						if (myUserStyle.Value=="Y")
						{
							if (myUserLevel.Value=="C")
							{
								LoadTreeNode("單位部門信息管理",tmpNode,"0","0");
							}
							else
							{
								LoadTreeNode(myDeptName.Value,tmpNode,myDeptID.Value,"0");
							}

							// Returning false from the confirm handler cancels the click, so the
							// delete postback only happens when the user confirms.
							ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除吗")+"？')==false) return false;}");

							ImgManagUser.ImageUrl="../image/BigImg/Head/ManagUserA.gif";
							ImgManagDept.ImageUrl="../image/BigImg/Head/ManagDeptB.gif";
							ImgManagWork.ImageUrl="../image/BigImg/Head/ManagWorkA.gif";
							ImgCheckUser.ImageUrl="../image/BigImg/Head/CheckUserA.gif";

							ImgButEdit.ImageUrl="../image/bigImg/button/butedit.gif";
							ImgButDel.ImageUrl="../image/bigImg/button/butdel.gif";
							ImgButAddDept.ImageUrl="../image/bigImg/button/butadd.gif";

							labEditDeptTip.Text=objFun.ConvertGBBig(labEditDeptTip.Text);
							labDeptIDTip.Text=objFun.ConvertGBBig(labDeptIDTip.Text);
							labUPIDTip.Text=objFun.ConvertGBBig(labUPIDTip.Text);
							labDeptNameTip.Text=objFun.ConvertGBBig(labDeptNameTip.Text);

							labAddDeptTip.Text=objFun.ConvertGBBig(labAddDeptTip.Text);
							labAddUPIDTip.Text=objFun.ConvertGBBig(labAddUPIDTip.Text);
							labAddNameTip.Text=objFun.ConvertGBBig(labAddNameTip.Text);
							labDeptSortTip.Text=objFun.ConvertGBBig(labDeptSortTip.Text);
							labAddDeptSort.Text=objFun.ConvertGBBig(labAddDeptSort.Text);
						}
						else
						{						
							if (myUserLevel.Value=="C")
							{
								LoadTreeNode("单位部门信息管理",tmpNode,"0","0");
							}
							else
							{
								LoadTreeNode(myDeptName.Value,tmpNode,myDeptID.Value,"0");
							}
							ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
						}

											
						TreeNode myNode =TreeViewDept.GetNodeFromIndex(TreeViewDept.SelectedNodeIndex);
					}				
				}
			}
		}

		/// <summary>
		/// Adds one node, then depth first adds a child for each DeptInfo row whose UPID equals
		/// NodeCode, in SortInfo order. The node's ID holds its parent code and NodeData its own
		/// code, which the selection handler reads back. A NodeUPCode of "0" puts the node at the
		/// top of TreeViewDept; otherwise it goes under tmpNode, which is expanded. Example: root
		/// code "0" loads rows with UPID "0", and because those rows also pass "0" as NodeUPCode
		/// they sit at the top level beside the root label.
		/// </summary>
		private void LoadTreeNode(string NodeName,TreeNode tmpNode,string NodeCode,string NodeUPCode)
		{
			TreeNode myNode =new TreeNode();
			myNode.ID=NodeUPCode;
			myNode.Text =NodeName;
			myNode.NodeData=NodeCode;
			if (NodeUPCode=="0")
			{
				TreeViewDept.Nodes.Add(myNode);
			}
			else
			{
				tmpNode.Nodes.Add(myNode);
				tmpNode.Expanded=true;
			}

			// Each call opens its own connection and keeps it open while its children recurse, so
			// a tree n levels deep holds n open connections at its deepest point.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);

			string strSql = "select * from DeptInfo where UPID=@UPID order by SortInfo";
			SqlCommand Cmd = new SqlCommand(strSql, objConn);
			// The parent code is passed as a parameter, not joined into the SQL text.
			Cmd.Parameters.Add("@UPID",SqlDbType.NVarChar).Value=NodeCode;
			objConn.Open();
			
			SqlDataReader dr = Cmd.ExecuteReader();

			while (dr.Read())
			{
				LoadTreeNode(dr["DeptName"].ToString(),myNode,dr["ID"].ToString(),dr["UPID"].ToString());
			}
			dr.Close();
			objConn.Close();
			objConn.Dispose();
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
			this.TreeViewDept.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeViewDept_SelectedIndexChange);
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.ImgButAddDept.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAddDept_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Copies the selected department into the edit fields; the fixed root label, in either of
		/// its two forms, is skipped because it stands for no DeptInfo row.
		/// </summary>
		private void TreeViewDept_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{
			TreeNode myNode =TreeViewDept.GetNodeFromIndex(TreeViewDept.SelectedNodeIndex.ToString());
			if (myNode.Text!="单位部门信息管理"&&myNode.Text != "單位部門信息管理") 
			{
				txtDeptName.Text=myNode.Text;
				// Clearing the selection first keeps the list to one selected item, since a
				// DropDownList with two selected items fails when rendered.
				DDLDeptUP.SelectedIndex=-1;
				// FindByValue returns null when the value is absent, so the node's parent code
				// must be one of DDLDeptUP's values.
				DDLDeptUP.Items.FindByValue(myNode.ID.Trim()).Selected=true;
				txtDeptID.Text=myNode.NodeData;

				// The sort value is looked up by department name, so the name must be unique for
				// the value to belong to the selected node.
				txtDeptSort.Text=objFun.GetValues("select SortInfo from DeptInfo where DeptName='"+myNode.Text.Trim().Replace("'","''")+"'","SortInfo");

			}

			
		}

		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000000！联系电话：13800000000！')</script>");
		}

		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000000！联系电话：13800000000！')</script>");
		}

		private void ImgButAddDept_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000000！联系电话：13800000000！')</script>");
		}

	}
}
