/*
 * Builds the same LessionType tree as the management tree, with the same ManagText filter and one
 * query per node. Here each node opens ManagLessionList.aspx for its ID in the SysMenuMain frame.
 * The tree is built only on the first request, and postbacks reuse the control's state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// LessionTypeTree 的摘要说明。
	/// </summary>
	public class LessionTypeTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewType;
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();

		/// <summary>
		/// Filled from ManagText only; "Y" lists every entry, and any other value applies the user
		/// filter in LoadTreeNode.
		/// </summary>
		private string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.myUserCode=new HttpCookie("ExamUserCode");
			this.myUserCode=Request.Cookies["ExamUserCode"];
			this.myUserName=new HttpCookie("ExamUserName");
			this.myUserName=Request.Cookies["ExamUserName"];
			this.myDeptID=new HttpCookie("ExamDeptID");
			this.myDeptID=Request.Cookies["ExamDeptID"];
			this.myUserStyle=new HttpCookie("ExamUserStyleInfo");
			this.myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex=new HttpCookie("ExamUserSex");
			this.myUserSex=Request.Cookies["ExamUserSex"];

			if(this.myUserCode==null || myUserCode.Value=="")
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

				strPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagText");
			
				if(!Page.IsPostBack)
				{
					TreeViewType.Nodes.Clear();
					//创建树型控件的顶级节点
					TreeNode TopNode=new TreeNode();
					// The root has ID 0 and is added straight to TreeViewType, so TopNode only
					// fills the parameter.
					LoadTreeNode("电子课件体系",TopNode,"0");
					// Expands the node at the control's selected index after loading.
					TreeNode SelectedNode = TreeViewType.GetNodeFromIndex(TreeViewType.SelectedNodeIndex);	
					SelectedNode.Expanded=true;
				}
			}
		}

		/// <summary>
		/// Recurses depth first: each node's children load while its own reader and connection stay
		/// open, so the number of open connections grows with the nesting depth.
		/// </summary>
		private void LoadTreeNode(String NodeName,TreeNode tmpNode,String NodeID)
		{
			//赋值
			TreeNode newNode = new TreeNode();
			newNode.ID = NodeID;
			newNode.Text = NodeName;	//页面上的显示名称
			// The root links with ID=0, the top level of the list page.
			newNode.NavigateUrl="ManagLessionList.aspx?ID="+newNode.ID;
			newNode.Target="SysMenuMain";
			if (NodeID == "0")
				TreeViewType.Nodes.Add(newNode);
			else
				tmpNode.Nodes.Add(newNode);
			//strSql赋值
			string strsql="";
			if (strPower=="Y")
				strsql="select ID,TypeName from TypeList where Flag='LessionType' and UPID=@UPID order by id ";
			else
				strsql="select ID,TypeName from TypeList where Flag='LessionType' and UPID=@UPID and (EditUserCode like '%,'+@UserCode+',%' or InputUser=@UserCode) order by id ";
			
			string DBstr=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(DBstr);
			SqlCommand cm=new SqlCommand(strsql,conn);
			cm.Parameters.Add(new SqlParameter("@UPID",NodeID));
			// Both values travel as parameters instead of being joined into the SQL text.
			cm.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
			conn.Open();
			SqlDataReader sr=cm.ExecuteReader();
			while (sr.Read()) {	LoadTreeNode(sr["TypeName"].ToString(),newNode,sr["ID"].ToString()); }
			sr.Close();
			cm.Dispose();
			conn.Close();
			conn.Dispose();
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
