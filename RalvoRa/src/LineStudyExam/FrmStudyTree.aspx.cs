/*
 * Builds a navigation tree of subjects and their top-level chapters for the user in the
 * ExamUserCode cookie. Page_Load checks the cookie and returns users without it to Index.htm. On
 * the first request, when CheckInfo returns "Yes", it adds a root node and then one node per
 * permitted subject, each opening FrmStudyInfo.aspx in the mainStudyFrame frame. For each subject
 * read, LoadTreeNode runs its own query on a second connection and adds the chapters with UPID '0'
 * as children that open FrmStudyItemInfo.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.Web.UI.WebControls;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// frmStudyTree 的摘要说明。
	/// </summary>
	public class FrmStudyTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewBook;

		System.Web.HttpCookie myUserCode=null;
		System.Web.HttpCookie myUserName=null;
		System.Web.HttpCookie myUserSex=null;
		System.Web.HttpCookie myDeptID=null;
		System.Web.HttpCookie myUserStyle=null;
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
			if (myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			if (!IsPostBack)
			{
				if (objFun.CheckInfo()!="Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");	
				}
				else
				{
					TreeViewBook.Nodes.Clear();
					// When the clicked element is an anchor, the handler returns false, which
					// cancels the browser's default action for that click. The try/catch keeps
					// browsers without a global event object from raising a script error.
					TreeViewBook.Attributes.Add("onclick",@"try{if((event.srcElement.tagName)==""A"")return false;}catch(error){}");
					Microsoft.Web.UI.WebControls.TreeNode tmpNodes=new Microsoft.Web.UI.WebControls.TreeNode();
					//根据不同人群添加字符
					if (myUserStyle.Value=="Y")
						tmpNodes.Text=objFun.ConvertGBBig("所有科目信息");
					else
						tmpNodes.Text="所有科目信息";
					// The root node has ID "0" and no NavigateUrl; it is expanded so the subjects
					// show at once.
					tmpNodes.ID="0";
					tmpNodes.NodeData="Subject";
					tmpNodes.Expanded=true;
					TreeViewBook.Nodes.Add(tmpNodes);

					//显示出章节名称并添加连接
					string intConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection MyConn=new SqlConnection(intConn);
					MyConn.Open();
					// Uses the same visibility rule as FrmStudyInfo's chapter list, either the
					// 所有人员 marker or a whole comma-separated match in BrowUserCode or
					// EditUserCode, and orders subjects by ascending ID.
					SqlCommand sqlCmd=new SqlCommand("select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,'+@UserCode+',%' or (','+EditUserCode+',') like '%,'+@UserCode+',%') order by ID asc",MyConn);
					sqlCmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
					// With CloseConnection, closing the reader also closes MyConn.
					SqlDataReader sqlDR=sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
					Microsoft.Web.UI.WebControls.TreeNode treenode=null;
					while (sqlDR.Read())
					{
						treenode=new Microsoft.Web.UI.WebControls.TreeNode();
						treenode.ID=sqlDR["ID"].ToString();
						treenode.Text=sqlDR["SubjectName"].ToString();
						treenode.NodeData="Subject";
						treenode.Target="mainStudyFrame";
						treenode.NavigateUrl="FrmStudyInfo.aspx?SubjectID="+sqlDR["ID"].ToString()+"&ItemID=0";
						tmpNodes.Nodes.Add(treenode);
						// Called inside the read loop while this reader is still open, so
						// LoadTreeNode needs its own connection. Each subject costs one extra
						// query: 20 subjects mean 21 queries.
						LoadTreeNode(treenode,sqlDR["ID"].ToString());
					}
					sqlDR.Close();
					MyConn.Close();
					MyConn.Dispose();
				}
			}
		}

		/// <summary>
		/// Adds only chapters whose UPID is '0', so the tree has subjects under the root and
		/// top-level chapters under each subject. strSubjectID is the subject row's ID from the
		/// caller.
		/// </summary>
		private void LoadTreeNode(Microsoft.Web.UI.WebControls.TreeNode tmpNode,string strSubjectID)
		{
			//根据所点击的科目载入各小节
			string sql="select ID,ItemName from SubjectItem where UPID='0' and SubjectID="+strSubjectID;
			string intConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection MyConn2=new SqlConnection(intConn);
			SqlCommand sqlCmd2=new SqlCommand(sql,MyConn2);
			MyConn2.Open();
			SqlDataReader sqlDR2=sqlCmd2.ExecuteReader();
			Microsoft.Web.UI.WebControls.TreeNode treenode2=null;
			while (sqlDR2.Read())
			{
				treenode2=new Microsoft.Web.UI.WebControls.TreeNode();
				treenode2.ID=sqlDR2["ID"].ToString();
				treenode2.Text=sqlDR2["ItemName"].ToString();
				treenode2.NodeData="Item";
				treenode2.Target="mainStudyFrame";
				// The child URL carries both IDs, which FrmStudyItemInfo reads; its return button
				// later uses SubjectID.
				treenode2.NavigateUrl="FrmStudyItemInfo.aspx?SubjectID="+strSubjectID+"&ItemID="+sqlDR2["ID"].ToString();
				tmpNode.Nodes.Add(treenode2);
			}
			sqlDR2.Close();
			MyConn2.Close();
			MyConn2.Dispose();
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
