/*
 * Builds, on the first request only, a navigation tree of the subjects the logged-in user may
 * browse or edit, each subject's knowledge points, and ten fixed rubric-type nodes A to J under
 * every knowledge point. Every node below the root opens FrmEditRubricInfo.aspx in the
 * "mainBookFrame" frame, passing SubjectID, LoreID and TypeID, with 0 meaning that level is not
 * narrowed. Page_Load first reads the user cookies and sends the browser to Index.htm when the
 * user code is absent. It then reads subjects and calls LoadTreeNode for each row while its own
 * reader is still open, so each call uses a separate connection. Postbacks skip building the tree.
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


namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// FrmEditSubjectTree 的摘要说明。
	/// </summary>
	public class FrmEditSubjectTree :Page
	{
		/// <summary>
		/// Tree filled by Page_Load and LoadTreeNode; NodeData marks each node's level ("Subject",
		/// "LoreInfo" or a rubric type).
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewSubject;
		private HttpCookie myUserCode=null;                            //记录用户的登录代码
		private HttpCookie myUserName=null;                            //记录用户的登录名称
		private HttpCookie myUserSex=null;                             //记录用户的性别
		private HttpCookie myDeptID=null;                              //记录用户的所属单位
		private HttpCookie myUserStyle=null;                           //记录用户的样式设置，为Y时转换为繁体显示
		/// <summary>
		/// Helper used for the traditional-script conversion of the root label and for the rubric
		/// type labels.
		/// </summary>
		private PublicFun objFun=new PublicFun(); 

		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否登录系统
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced at once by the request cookie, so a field is null
			// when that cookie was not sent; only myUserCode is checked below.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];		


			//判断是否登录
			if (myUserCode==null || myUserCode.Value=="")
			{
				// The script moves the top-level window to Index.htm and closes this one;
				// Response.End stops the page, and the return keeps the rest of Page_Load from
				// running.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>"); 
				Response.End();
				return;
			}
			// Values are URL-decoded in place, so the "Y" style check and the @UserCode parameter
			// below see decoded text.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

			if(!IsPostBack)
			{
				TreeViewSubject.Nodes.Clear();
				// Client-side handler returns false when the clicked element is an anchor; any
				// script error is swallowed by the catch.
				TreeViewSubject.Attributes.Add("onclick","try{if((event.srcElement.tagName)==\"A\")return false;}catch(error){}");

				//加载科目知识点数据
				Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				// Only this root label goes through ConvertGBBig; subject and knowledge-point
				// names are shown as stored.
				if (myUserStyle.Value=="Y")
					tmpTreeNode.Text=objFun.ConvertGBBig("所有科目信息");
				else
					tmpTreeNode.Text="所有科目信息";
				// Root uses ID "0" and is expanded so the subject list shows without a click.
				tmpTreeNode.ID="0";
				tmpTreeNode.NodeData="Subject";
				tmpTreeNode.Expanded=true;
			
				TreeViewSubject.Nodes.Add(tmpTreeNode);
				
				string strConn;
				strConn =ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConn=new SqlConnection(strConn);
				myConn.Open();
				// Wrapping each code list in commas matches whole entries only: list "a1,b2"
				// becomes ",a1,b2," and matches user "b2" but not user "b". Subjects come back in
				// ascending ID order.
				SqlCommand myCommand=new SqlCommand("select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (',' + BrowUserCode + ',') like '%,' + @UserCode + ',%' or (',' + EditUserCode + ',') like '%,' + @UserCode + ',%') order by ID asc",myConn);
				myCommand.Parameters.Add("@UserCode",SqlDbType.NVarChar,4000).Value=myUserCode.Value;
				// With CloseConnection, closing the reader also closes myConn.
				SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection); 
				// The first node is created here, and each loop pass makes a fresh one after
				// adding the current one, so every row gets its own node instead of overwriting a
				// single instance.
				Microsoft.Web.UI.WebControls.TreeNode myTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				while(myReader.Read()) 
				{
					myTreeNode.ID=myReader["ID"].ToString();
					myTreeNode.Text=myReader["SubjectName"].ToString();
					myTreeNode.NodeData="Subject";
					myTreeNode.Target="mainBookFrame";
					// Subject-level link: LoreID=0 and TypeID=0.
					myTreeNode.NavigateUrl="FrmEditRubricInfo.aspx?SubjectID=" + myReader["ID"].ToString() + "&LoreID=0&TypeID=0";
					tmpTreeNode.Nodes.Add(myTreeNode);
					// Runs while this reader is still open; LoadTreeNode opens its own connection
					// from the same "strConn" setting.
					LoadTreeNode(myTreeNode,myReader["ID"].ToString());
					myTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				}
				myReader.Close();
				myConn.Close();
				myConn.Dispose();
			}
		}

		/// <summary>
		/// Adds to tmpNode one child per knowledge point of the subject strSubjectID, each with ten
		/// rubric-type children, and closes its connection when done.
		/// </summary>
		private void LoadTreeNode(Microsoft.Web.UI.WebControls.TreeNode tmpNode, string strSubjectID)
		{
			// Knowledge points are SysParmInfo rows tagged 'LoreInfo' whose ParmValue holds the
			// subject ID; with no ORDER BY, their order is whatever the database returns.
			string sqlStr ="select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID";

			string strConn;
			strConn =ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand(sqlStr,myConn);
			myCommand.Parameters.Add("@SubjectID",SqlDbType.NVarChar,4000).Value=strSubjectID;
			myConn.Open();
			// Opened without CloseConnection; the connection is closed explicitly after the loop.
			SqlDataReader myReader=myCommand.ExecuteReader(); 
			Microsoft.Web.UI.WebControls.TreeNode myTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
			Microsoft.Web.UI.WebControls.TreeNode tmpTreeNode;
			while(myReader.Read()) 
			{
				myTreeNode.ID=myReader["ID"].ToString();
				myTreeNode.Text=myReader["ParmName"].ToString();
				myTreeNode.NodeData="LoreInfo";
				myTreeNode.Target="mainBookFrame";
				myTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=0";
				tmpNode.Nodes.Add(myTreeNode);

				// The ten blocks differ only in the letter, which sets the node ID, the label from
				// GetRubricType(letter,"0") and TypeID; for subject 5, point 12, type C the link
				// is FrmEditRubricInfo.aspx?SubjectID=5&LoreID=12&TypeID=C.
				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="A";
				tmpTreeNode.Text= objFun.GetRubricType("A","0");
				tmpTreeNode.NodeData="RubricTypeA";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=A";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="B";
				tmpTreeNode.Text= objFun.GetRubricType("B","0");
				tmpTreeNode.NodeData="RubricTypeB";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=B";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="C";
				tmpTreeNode.Text= objFun.GetRubricType("C","0");
				tmpTreeNode.NodeData="RubricTypeC";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=C";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="D";
				tmpTreeNode.Text= objFun.GetRubricType("D","0");
				tmpTreeNode.NodeData="RubricTypeD";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=D";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="E";
				tmpTreeNode.Text= objFun.GetRubricType("E","0");
				tmpTreeNode.NodeData="RubricTypeE";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=E";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="F";
				tmpTreeNode.Text= objFun.GetRubricType("F","0");
				tmpTreeNode.NodeData="RubricType";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=F";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="G";
				tmpTreeNode.Text= objFun.GetRubricType("G","0");
				tmpTreeNode.NodeData="RubricTypeG";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=G";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="H";
				tmpTreeNode.Text= objFun.GetRubricType("H","0");
				tmpTreeNode.NodeData="RubricTypeH";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=H";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="I";
				tmpTreeNode.Text= objFun.GetRubricType("I","0");
				tmpTreeNode.NodeData="RubricTypeI";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=I";
				myTreeNode.Nodes.Add(tmpTreeNode);

				tmpTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpTreeNode.ID="J";
				tmpTreeNode.Text= objFun.GetRubricType("J","0");
				tmpTreeNode.NodeData="RubricTypeJ";
				tmpTreeNode.Target="mainBookFrame";
				tmpTreeNode.NavigateUrl ="FrmEditRubricInfo.aspx?SubjectID=" + strSubjectID + "&LoreID=" + myReader["ID"].ToString() + "&TypeID=J";
				myTreeNode.Nodes.Add(tmpTreeNode);

				// Fresh node for the next knowledge-point row, for the same reason as in
				// Page_Load.
				myTreeNode=new Microsoft.Web.UI.WebControls.TreeNode();
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}	  

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
		/// is registered before the Load event fires.
		/// </summary>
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
