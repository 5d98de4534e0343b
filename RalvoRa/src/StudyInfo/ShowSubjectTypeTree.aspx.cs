/*
 * Builds a browse-only tree of subject types for the signed-in user. Page_Load checks the
 * ExamUserCode cookie and sends the top window back to Index.htm when it is missing or empty.
 * Otherwise it URL-decodes the user cookies and, on the first request only, calls LoadTreeNode
 * with ID "0" to create the root. LoadTreeNode adds one node, then recurses depth-first over the
 * TypeList rows whose UPID equals that node's ID, so the whole tree is built in one pass. Every
 * node links to ShowSubjectList.aspx in the SysMenuMain frame.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls; 
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.StudyInfo
{
	public class ShowSubjectTypeTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewType;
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
			// Response.End stops the page here, so nothing below runs without a user code.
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
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					//类型树
					TreeViewType.Nodes.Clear();
					Microsoft.Web.UI.WebControls.TreeNode tNode = new Microsoft.Web.UI.WebControls.TreeNode();
					// The tNode argument is ignored for ID "0": the root goes straight into
					// TreeViewType.Nodes, and every later node is added under the node built one
					// call up.
					LoadTreeNode("电子教材体系",tNode,"0");//加载树
					Microsoft.Web.UI.WebControls.TreeNode myNode=new Microsoft.Web.UI.WebControls.TreeNode();
					// Looks up the node at the tree's current selected index and expands it, so
					// its children show on first display.
					myNode=TreeViewType.GetNodeFromIndex(TreeViewType.SelectedNodeIndex);
					myNode.Expanded=true;
				}
			}
		}
		//读取树类型结构
		//属性 名称 左右节点ID 右节点链接地址 左右节点目标
		private void LoadTreeNode(string NodeName,Microsoft.Web.UI.WebControls.TreeNode tmpNode,string NodeID)
		{
			Microsoft.Web.UI.WebControls.TreeNode ListNode = new Microsoft.Web.UI.WebControls.TreeNode();//声明一个教材体系子节点
			ListNode.ID=NodeID;//节点ListNode的ID属性值[ID是节点iD-查询时就用]
			ListNode.Text=NodeName;//节点文本[Text是节点名]
			ListNode.NavigateUrl="ShowSubjectList.aspx?ID="+ListNode.ID;//节点右边的节点链接地址
			ListNode.Target="SysMenuMain";//节点右边的节点打开链接地址的位置

			if(NodeID=="0")
				TreeViewType.Nodes.Add(ListNode);//添加顶级教材体系中所有的子级节点
			else
				tmpNode.Nodes.Add(ListNode);//添加每个子级节点的子级节点
			string strSql="";//设置SQL语句
			//设置教材体系内只有是浏览者教材体系的节点才显示
			strSql="select ID,TypeName from TypeList where Flag='SubjectType' "+
				" and UPID=@UPID "+
					" and (BrowUserCode like '%,'+@UserCode+',%' "+
					" or BrowUserCode like '%,所有人员,%') order by id "; 
			//设置数据库连接串
			string ConnStr = ConfigurationSettings.AppSettings["strConn"];
			SqlConnection nwConn = new SqlConnection(ConnStr);//创建SqlConnection对象
			SqlCommand myCommand = new SqlCommand(strSql,nwConn);//创建SqlCommand对象
			myCommand.Parameters.Add(new SqlParameter("@UPID",NodeID));
			myCommand.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			nwConn.Open(); //打开SqlConnection对象连接
			SqlDataReader dr = myCommand.ExecuteReader();
			// Each child recurses while this reader and its connection are still open, so every
			// level on the current path holds its own open connection. The reader, command and
			// connection here close only after the whole branch has loaded, and order by id keeps
			// siblings in ID order.
			while (dr.Read())
			{
				LoadTreeNode(dr["TypeName"].ToString(),ListNode,dr["ID"].ToString());
			}
			dr.Close(); //关闭SqlDataReader
			myCommand.Dispose();//释放SqlCommand资源
			nwConn.Close();//关闭SqlConnection连接
			nwConn.Dispose();//释放SqlConnection资源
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
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun= new PublicFun();
	}
}
