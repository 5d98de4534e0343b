/*
 * Builds the subject-type tree for a signed-in user. Page_Load reads the login cookies and sends
 * the browser back to the index page when the user code cookie is missing or empty. Otherwise it
 * looks up the user's ManagText value into strManagPower. On the first request, if
 * objFun.CheckInfo() returns "Yes", it clears TreeViewType and calls LoadTreeNode with ID "0".
 * LoadTreeNode adds a root node and then recursively adds TypeList rows of flag SubjectType
 * beneath their parent IDs. strManagPower must be set before LoadTreeNode runs, because it decides
 * whether every row or only the user's own rows are listed.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// SubjectTypeTree 的摘要说明。
	/// </summary>
	public class SubjectTypeTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewType;
		
		private	System.Web.HttpCookie myUserCode = null;
		private	System.Web.HttpCookie myUserName = null;
		private	System.Web.HttpCookie myUserSex = null;
        private	System.Web.HttpCookie myDeptID = null;
		private  System.Web.HttpCookie myUserStyle = null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Only the value "Y" makes LoadTreeNode list every subject type; any other value restricts
		/// the tree to rows tied to the current user.
		/// </summary>
		string strManagPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode = new HttpCookie("ExamUserCode");
			// The cookie created above is replaced at once by the request cookie, which is null
			// when the browser did not send one.
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			
			
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Moves the top frame to Index.htm; Response.End stops the page so no later step
				// runs for an unauthenticated request.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values arrive URL-encoded, so each is decoded before use; for example %20
				// becomes a space.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// Single quotes are doubled so a code such as ab'c stays inside the SQL string
				// literal.
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText");

				if(!IsPostBack)
				{
					// The tree is built only when CheckInfo returns exactly "Yes"; any other
					// result shows the alert and leaves the tree empty.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
					
						if(!IsPostBack)
						{
							TreeViewType.Nodes.Clear();

							Microsoft.Web.UI.WebControls.TreeNode tmptree1=new Microsoft.Web.UI.WebControls.TreeNode();
						
							LoadTreeNode("电子教材体系",tmptree1,"0");
							// Expands whichever node SelectedNodeIndex points at once the whole
							// tree has been loaded.
							Microsoft.Web.UI.WebControls.TreeNode myTree=TreeViewType.GetNodeFromIndex(TreeViewType.SelectedNodeIndex);
							myTree.Expanded=true;

						}

					}
				}
			}
		}
		/// <summary>
		/// Creates one node with the given ID and text, linked to
		/// ManagSubjectList.aspx?ID=&lt;id&gt; in the SysMenuMain frame. It attaches the node to
		/// the tree itself when NodeID is "0" and under tmpNode otherwise, so tmpNode is ignored
		/// for the root. It then reads the child rows whose UPID equals NodeID and recurses into
		/// each one depth first. For example, root "0" with children 5 and 7 adds 5, then all of
		/// 5's descendants, then 7. Each level keeps its own connection open while its children
		/// load.
		/// </summary>
		private void LoadTreeNode(string NodeName,Microsoft.Web.UI.WebControls.TreeNode tmpNode,string NodeID)
		{

			Microsoft.Web.UI.WebControls.TreeNode tmpChildTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
			
			tmpChildTreeNode.ID=NodeID;
			tmpChildTreeNode.Text=NodeName;
			tmpChildTreeNode.NavigateUrl="ManagSubjectList.aspx?ID="+tmpChildTreeNode.ID;
            tmpChildTreeNode.Target = "SysMenuMain";
			if (NodeID=="0")
				TreeViewType.Nodes.Add(tmpChildTreeNode);
			else
				tmpNode.Nodes.Add(tmpChildTreeNode);

			string strsql;
			// Without "Y", a row matches when EditUserCode contains the code wrapped in commas or
			// when InputUser equals the code; for example, ",u1,u2," matches u2 but not u.
			if(strManagPower=="Y")
				strsql="select ID,TypeName from TypeList where Flag='SubjectType' and UPID=@UPID order by id ";
			else
				strsql="select ID,TypeName from TypeList where Flag='SubjectType' and UPID=@UPID and (EditUserCode like '%,'+@UserCode+',%' or InputUser=@UserCode) order by id ";

            string connectionString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand(strsql,myConnection);
			myCommand.Parameters.AddWithValue("@UPID",NodeID);
			myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			myConnection.Open();
			SqlDataReader dr=myCommand.ExecuteReader();
			while(dr.Read())
			{
				LoadTreeNode(dr["TypeName"].ToString(),tmpChildTreeNode,dr["ID"].ToString());
			}
			// The reader and connection are closed only after every descendant of this node has
			// been added.
			dr.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
