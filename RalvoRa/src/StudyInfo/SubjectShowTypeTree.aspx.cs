/*
 * Builds the chapter tree of one book for browsing. Page_Load checks the login cookies the same
 * way as the management tree and reads the SubjectID request value. On first load it starts
 * LoadTreeNode with the book's SubjectName from BookInfo as the root, ID "0". LoadTreeNode adds a
 * node linking to ManagShowSubjectInfo.aspx, then reads that book's BookItem rows whose UPID is
 * the node's ID and recurses on each. Every query and link uses strSubjectID, so it must be set
 * before the first LoadTreeNode call.
 */
using System;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// SubjectShowTypeTree 的摘要说明。
	/// </summary>
	public class SubjectShowTypeTree : System.Web.UI.Page
	{
		//检测用户cookie
		private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex = null;
		private System.Web.HttpCookie myDeptID = null;
		private System.Web.HttpCookie myUserStyle = null;
		PublicFun objFun =new PublicFun();
		/// <summary>
		/// Holds the book ID; it stays 0 until Page_Load parses the SubjectID request value.
		/// </summary>
		int strSubjectID=0;



		protected Microsoft.Web.UI.WebControls.TreeView TreeViewItem;
		
 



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
			myUserSex=Request.Cookies["ExamUserSex"];

			if ((myUserCode == null) || (myUserCode.Value == ""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value =Server.UrlDecode(myUserCode.Value );
				myUserName.Value=Server.UrlDecode(myUserName.Value );
				myDeptID.Value=Server.UrlDecode(myDeptID.Value );
				myUserSex.Value=Server.UrlDecode(myUserSex.Value );
				myUserStyle.Value =Server.UrlDecode(myUserStyle.Value );

				// A non-numeric SubjectID makes Convert.ToInt32 throw, so the page does not
				// render. Because the value is parsed to int, only an integer reaches the SQL text
				// built from it.
				strSubjectID=Convert.ToInt32(Request["SubjectID"].ToString());

				if (!IsPostBack)
				{
					TreeViewItem.Nodes.Clear();
					TreeNode tn = new TreeNode();
					LoadTreeNode(objFun.GetValues("select SubjectName from BookInfo where ID="+strSubjectID,"SubjectName"),tn,"0");
					TreeNode tn1 = TreeViewItem.GetNodeFromIndex(TreeViewItem.SelectedNodeIndex); 
					tn1.Expanded = true; 
				}

			}
		}


		private void LoadTreeNode(string NodeName, TreeNode tmpNode,string NodeID) 
		{
			TreeNode tmpChildNode = new TreeNode(); 

			tmpChildNode.ID = NodeID; 

			tmpChildNode.Text = NodeName; 

			// Each link carries both the book ID and the node ID. For example, book 7 and item 42
			// give ManagShowSubjectInfo.aspx?SubjectID=7&ID=42, while the root gives ID=0.
			tmpChildNode.NavigateUrl = "ManagShowSubjectInfo.aspx?SubjectID="+strSubjectID+"&ID="+tmpChildNode.ID;
 
			tmpChildNode.Target = "SysMenuMain"; 

			// The root goes directly into the tree; deeper items hang under the parent node passed
			// in.
			if (NodeID=="0")
			{
			TreeViewItem.Nodes.Add(tmpChildNode);

			}
			else
			{
			tmpNode.Nodes.Add(tmpChildNode); 
			}

			//构建子目录	
			string strSql="";
			// Siblings sort by SortInfo first, with id breaking ties.
			strSql="select ID,ItemName from BookItem where SubjectID="+strSubjectID+" and UPID=@UPID order by SortInfo,id ";

			string strConn;
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection SQLCon=new SqlConnection(strConn );
			SqlCommand SQLComm=new SqlCommand(strSql, SQLCon);
			SQLComm.Parameters.Add(new SqlParameter("@UPID", NodeID));
			SQLCon.Open();
			// The reader stays open during the recursive calls, so each tree level holds its own
			// open connection until its children are loaded.
			SqlDataReader dr=SQLComm.ExecuteReader(); 
			while (dr.Read())
			{
				LoadTreeNode(dr["ItemName"].ToString(),tmpChildNode, dr["ID"].ToString()); //递归
			}
			dr.Close();
			SQLComm.Dispose();
			SQLCon.Close();
			SQLCon.Dispose();
			
					
		}
 
		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
