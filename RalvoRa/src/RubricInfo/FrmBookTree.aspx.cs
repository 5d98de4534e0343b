/*
 * Builds the subject and chapter tree shown beside the mainBookFrame on the first load. It applies
 * the same cookie redirect and CheckInfo test as the other pages. A root node with ID "0" holds
 * one child per SubjectInfo row the user may browse or edit, and each child links to
 * FrmBookInfo.aspx for that subject. For each subject, LoadTreeNode then adds the top-level
 * SubjectItem rows as grandchildren linking to FrmItemInfo.aspx, so the tree is two levels deep
 * under the root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.Web.UI.WebControls;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// FrmBookTree 的摘要说明。
	/// </summary>
	
	public class FrmBookTree : System.Web.UI.Page
	{
		private HttpCookie myUserCode=null;	
		private HttpCookie myUserName=null;	
		private HttpCookie myUserSex=null;	
		private HttpCookie myDeptID=null;	
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewBook;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			// 在此处放置用户代码以初始化页面
			if ((myUserCode==null)||(myUserCode.Value==""))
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
					if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						TreeViewBook.Nodes.Clear();
						// Returns false when the clicked element is an A tag, cancelling the
						// browser's default action for that click. Any script error is swallowed.
						TreeViewBook.Attributes.Add("onclick","try{if((event.srcElement.tagName)==\"A\")return false;}catch(error){}");							
						TreeNode oTreeLoc=new TreeNode();
						if (myUserStyle.Value=="Y")
							oTreeLoc.Text=objFun.ConvertGBBig("所有科目信息");
						else
							oTreeLoc.Text="所有科目信息";
						// The root has no NavigateUrl, so it only groups the subjects.
						oTreeLoc.ID="0";
						oTreeLoc.NodeData="Subject";
						oTreeLoc.Expanded=true;
						TreeViewBook.Nodes.Add(oTreeLoc);
						string strConn="";
						strConn=ConfigurationSettings.AppSettings["strConn"];
						SqlConnection myConn1=new SqlConnection(strConn);
						myConn1.Open();
						// This uses the same comma-wrapped matching as FrmBookInfo.LoadItemInfo,
						// with the user code passed as a parameter.
						SqlCommand myCmd1=new SqlCommand("select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,' + @UserCode + ',%' or (','+EditUserCode+',') like '%,' + @UserCode + ',%') order by ID asc",myConn1);
						myCmd1.Parameters.Add("@UserCode",SqlDbType.NVarChar).Value=myUserCode.Value;
						// CloseConnection makes closing the reader also close myConn1.
						SqlDataReader myReader1=myCmd1.ExecuteReader(CommandBehavior.CloseConnection);
						while(myReader1.Read())
						{
							TreeNode oTreeNode=new TreeNode();
							oTreeNode.ID=myReader1["ID"].ToString();
							oTreeNode.Text=myReader1["SubjectName"].ToString();
							oTreeNode.NodeData="Subject";
							oTreeNode.Target="mainBookFrame";
							oTreeNode.NavigateUrl="FrmBookInfo.aspx?SubjectID=" + myReader1["ID"].ToString() + "&ItemID=0";
							oTreeLoc.Nodes.Add(oTreeNode);
							// LoadTreeNode opens its own connection for each subject, because
							// myConn1 is still busy with the open reader.
							LoadTreeNode(oTreeNode,myReader1["ID"].ToString());
						}
						myReader1.Close();
						myConn1.Close();
						myConn1.Dispose();
					}
			}
		}
		
		private void LoadTreeNode(TreeNode tmpNode,string strSubjectID)
		{
			// UPID '0' limits the query to top-level chapters, the value that ImgButAdd_Click in
			// FrmBookInfo inserts.
			string strSql="select ID,ItemName from SubjectItem where UPID='0' and SubjectID=" + strSubjectID;
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn1=new SqlConnection(strConn);
			SqlCommand myCmd1=new SqlCommand(strSql,myConn1);
			myConn1.Open();
			SqlDataReader myReader1=myCmd1.ExecuteReader();
			while(myReader1.Read())
			{
				TreeNode oTreeNode=new TreeNode();
				oTreeNode.ID=myReader1["ID"].ToString();						
				oTreeNode.Text=myReader1["ItemName"].ToString();									
				oTreeNode.NodeData="Item";
				oTreeNode.Target="mainBookFrame";
				oTreeNode.NavigateUrl="FrmItemInfo.aspx?SubjectID=" + strSubjectID + "&ItemID=" + myReader1["ID"].ToString();						
				tmpNode.Nodes.Add(oTreeNode);							
				// Expanded is set only inside the loop, so a subject with no chapters stays
				// collapsed.
				tmpNode.Expanded=true;
			}
			myReader1.Close();
			myConn1.Close();			
			myConn1.Dispose();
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
