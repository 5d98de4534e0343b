/*
 * Builds the lesson category tree for the signed-in user. Page_Load sends the top window to
 * Index.htm when the ExamUserCode cookie is absent or empty, and otherwise URL-decodes the user
 * cookies. On the first request it clears the tree and calls LoadTreeNode for the root.
 * LoadTreeNode then recursively adds each TypeList category whose BrowUserCode lists this user or
 * the shared marker. Every node links to ShowLessionList.aspx with its id and opens in the
 * SysMenuMain frame.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// ShowLessionTypeTree 的摘要说明。
	/// </summary>
	public class ShowLessionTypeTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewType;
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Response.End stops the page here, so the decoding below only runs when a non-empty
			// user code exists.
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
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				if (!IsPostBack)
				{
					TreeViewType.Nodes.Clear();
					Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
					// tmpNode is only a placeholder: with NodeID "0" LoadTreeNode adds the root to
					// the tree itself and never attaches it to tmpNode.
					LoadTreeNode("电子课件体系",tmpNode,"0");
					// Expands the node at the tree's selected index so its children are visible on
					// first load.
					Microsoft.Web.UI.WebControls.TreeNode myTreeNode=TreeViewType.GetNodeFromIndex(TreeViewType.SelectedNodeIndex);
					myTreeNode.Expanded=true;
				}
			}
		}

		private void LoadTreeNode(string NodeName,Microsoft.Web.UI.WebControls.TreeNode tmpNode,string NodeID)
		{
			Microsoft.Web.UI.WebControls.TreeNode myNode=new Microsoft.Web.UI.WebControls.TreeNode();
			myNode.ID=NodeID;
			myNode.Text=NodeName;
			myNode.NavigateUrl="ShowLessionList.aspx?ID="+myNode.ID;
			myNode.Target="SysMenuMain";
			// ID "0" marks the root, which goes into the tree's own collection; every other node
			// is added under its parent.
			if (NodeID=="0")
				TreeViewType.Nodes.Add(myNode);
			else
				tmpNode.Nodes.Add(myNode);

			//循环加载子系统
			string queryStr="select ID,TypeName from TypeList where Flag='LessionType' and UPID=@UPID and (BrowUserCode like '%,'+@UserCode+',%' or BrowUserCode like '%,所有人员,%') order by id ";
			string myStrConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myCon =new SqlConnection(myStrConn);
			SqlCommand myCmd=new SqlCommand(queryStr,myCon);
			myCmd.Parameters.Add(new SqlParameter("@UPID",NodeID));
			myCmd.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			myCon.Open();
			SqlDataReader sdr=myCmd.ExecuteReader();
			while (sdr.Read())
			{
				// The recursion runs while this reader is still open, so each depth level keeps
				// its own connection open until all its children have loaded.
				LoadTreeNode(sdr["TypeName"].ToString(),myNode,sdr["ID"].ToString());
			}
			sdr.Close();
			myCmd.Dispose();
			myCon.Close();
			myCon.Dispose();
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
