/*
 * Builds a table-of-contents tree for one subject once a login cookie is present. Page_Load reads
 * and URL-decodes the exam cookies, sends the top window to Index.htm if the user code is missing
 * or empty, and on the first request calls LoadTreeNode with the subject name and ID "0".
 * LoadTreeNode adds a node linking to BookDoc.aspx, then recurses over the BookItem rows whose
 * UPID is that node's ID.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

namespace RalvoRa.StudyInfo
{
	public class  BookTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewItem;
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;
		private PublicFun objFun = new PublicFun();
		private int strSubjectID=0;
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode = new HttpCookie("ExamUserCode");
			// The indexer replaces the object created above and yields null when the request has
			// no such cookie.
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];

			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Ending the response here keeps the rest of Page_Load from running for a user who
				// is not logged in.
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				// SubjectID must parse as an integer; it scopes both queries and every node link.
				strSubjectID = Convert.ToInt32(Request["SubjectID"].ToString());
			
				if (!IsPostBack) 
				{
				
					TreeViewItem.Nodes.Clear();
					TreeNode node = new TreeNode();
					// The ID "0" makes LoadTreeNode add the root at the top level and load items
					// with UPID 0 as its children; node is only an unused parent placeholder.
					LoadTreeNode(objFun.GetValues("select SubjectName from BookInfo where ID=" + strSubjectID,"SubjectName"), node, "0");
					
					TreeNode tempNode = TreeViewItem.GetNodeFromIndex(TreeViewItem.SelectedNodeIndex);
					tempNode.Expanded = true;
				}
			}
		}
	
		
		private void LoadTreeNode(string NodeName, TreeNode tmpNode,string NodeID)
		{
			TreeNode subTreeNode = new TreeNode();
			subTreeNode.ID =NodeID;
			subTreeNode.Text = NodeName;
			subTreeNode.NavigateUrl="BookDoc.aspx?SubjectID=" + strSubjectID + "&ID=" + subTreeNode.ID ;
			
			subTreeNode.Target ="BookmainFrame";

			
			// Only the root goes directly into the control; every other node hangs under its
			// parent.
			if (NodeID=="0") TreeViewItem.Nodes.Add(subTreeNode);else tmpNode.Nodes.Add(subTreeNode);
			
			string SQLStr ="";
			// Example: item 5 with UPID 0 becomes a root child, then items with UPID 5 go under
			// it, each level ordered by SortInfo then id.
			SQLStr = "select ID,ItemName from BookItem where SubjectID=" + strSubjectID + " and UPID=@UPID order by SortInfo,id ";
			
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			SqlConnection myConn = new SqlConnection(strConn);
			SqlCommand myCommand = new SqlCommand(SQLStr,myConn); 
			myCommand.Parameters.AddWithValue("@UPID", NodeID);
			myConn.Open();
			// This reader stays open while each recursive call opens its own connection, so one
			// connection is open per level being expanded.
			SqlDataReader myReader=myCommand.ExecuteReader();
			
			while (myReader.Read())
			{
				LoadTreeNode(myReader["ItemName"].ToString(), subTreeNode,myReader["ID"].ToString());
			}
			
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached to Load before the base
			// class raises Init.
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
