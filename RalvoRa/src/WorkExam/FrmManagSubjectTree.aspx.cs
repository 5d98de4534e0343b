/*
 * Builds the subject tree on the first request, after the same cookie login check used by the
 * question page. Under a fixed root node it adds one node for each subject the user may browse or
 * edit. Under each subject, LoadTreeNode adds that subject's knowledge points from SysParmInfo.
 * Every subject and knowledge-point node opens FrmManagRubricInfo.aspx in the mainBookFrame frame.
 * The link carries SubjectID and LoreID, which that page uses as filters, and TypeID=0.
 */
using System;



using System.Data;

using System.Data.SqlClient;


using System.Web;

using System.Web.SessionState;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;

using System.Configuration;





namespace RalvoRa.WorkExam
{
	/// <summary>
	/// FrmManagSubjectTree 的摘要说明。
	/// </summary>
	public class FrmManagSubjectTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewSubject;

		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];

			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];

			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];


			// Response.End stops the request, so the tree is built only for a logged-in user.
			if (myUserCode==null || myUserCode.Value=="")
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



				if (! IsPostBack)
				{
					TreeViewSubject.Nodes.Clear();
					// Cancels the browser's default action when the clicked element is an anchor;
					// the try/catch ignores browsers that lack event.srcElement.
					TreeViewSubject.Attributes.Add("onclick","try{if((event.srcElement.tagName)==\"A\")return false;}catch(error){}");
					//在此添加树干节点
					Microsoft.Web.UI.WebControls.TreeNode node =new Microsoft.Web.UI.WebControls.TreeNode();
					if (myUserStyle.Value=="Y")
						node.Text=objFun.ConvertGBBig("所有科目信息");
					else		
						node.Text="所有科目信息";
					// The root node has ID "0" and no NavigateUrl, so it only groups the subjects.
					node.ID="0";
					node.NodeData="Subject";
					node.Expanded=true;
					TreeViewSubject.Nodes.Add(node);

					string mySqlConn="";
					mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection myConn=new SqlConnection(mySqlConn);
					myConn.Open();

					// A subject is shown when BrowUserCode begins with a comma and contains the
					// 所有人员 marker, or when the user code is a whole item in either comma list.
					// Wrapping both sides in commas means a list "u1,u22" becomes ",u1,u22,",
					// which matches user u1 but not u2.
					SqlCommand cmd=new SqlCommand("select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,'+@UserCode+',%' or (','+EditUserCode+',') like '%,'+@UserCode+',%') order by ID asc",myConn);
					cmd.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
					// With CloseConnection, closing the reader also closes myConn. LoadTreeNode
					// opens its own connection because this one stays busy while the reader is
					// open.
					SqlDataReader dr= cmd.ExecuteReader(CommandBehavior.CloseConnection);
					Microsoft.Web.UI.WebControls.TreeNode tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
					while(dr.Read())
					{
						tmpNode.ID=dr["ID"].ToString();
						tmpNode.Text=dr["SubjectName"].ToString();
						tmpNode.NodeData="Subject";
						tmpNode.Target="mainBookFrame";
						tmpNode.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+dr["ID"].ToString()+"&LoreID=0&TypeID=0";
						node.Nodes.Add(tmpNode);
						
						LoadTreeNode(tmpNode,dr["ID"].ToString());
						
						// A fresh node is created after each Add because the added instance now
						// belongs to the tree.
						tmpNode=new Microsoft.Web.UI.WebControls.TreeNode();
					}
					dr.Close();
					myConn.Close();
					myConn.Dispose();
				}
			}
		}
		/// <summary>
		/// Adds one child node for each SysParmInfo row with ParmMemo 'LoreInfo' whose ParmValue
		/// equals the subject ID. Each call opens and closes its own connection, so this runs one
		/// query per subject.
		/// </summary>
		private void LoadTreeNode(Microsoft.Web.UI.WebControls.TreeNode tmpNode,string strSubjectID)
		{
			string strSql="select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID";
			string mySqlConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(mySqlConn);
			SqlCommand myCommand=new SqlCommand(strSql,myConn);
			myCommand.Parameters.Add(new SqlParameter("@SubjectID",strSubjectID));
			myConn.Open();
			SqlDataReader myReader=myCommand.ExecuteReader();
			Microsoft.Web.UI.WebControls.TreeNode tmpChileNode=new Microsoft.Web.UI.WebControls.TreeNode();
			while(myReader.Read())
			{
				tmpChileNode.ID=myReader["ID"].ToString();
				tmpChileNode.Text=myReader["ParmName"].ToString();
				tmpChileNode.NodeData="LoreInfo";
				tmpChileNode.Target="mainBookFrame";
				// LoreID carries SysParmInfo.ID, which FrmManagRubricInfo.aspx compares with c.ID.
				tmpChileNode.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myReader["ID"].ToString()+"&TypeID=0";
				tmpNode.Nodes.Add(tmpChileNode);
				
				tmpChileNode=new Microsoft.Web.UI.WebControls.TreeNode();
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
