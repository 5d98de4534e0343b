/*
 * Builds, on the first request only, a three-level navigation tree of subjects, their knowledge
 * points ("lore" rows) and ten rubric type letters A to J. The user is identified from cookies,
 * and a missing or empty user code redirects the whole browser window to Index.htm. Page_Load
 * reads the subjects the user may browse or edit. For each one it calls LoadTreeNode, which opens
 * its own connection to add that subject's lore nodes and their type children. Every clickable
 * node opens FrmManagRubricInfo.aspx in the mainBookFrame frame, using 0 in the query string for a
 * level that is not chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Data.SqlClient;

namespace RalvoRa.RubricInfo 
{
	public class FrmManagSubjectTree : System.Web.UI.Page
	{
		/// <summary>
		/// Protected so ASP.NET can bind it by name to the tree control declared in the page
		/// markup.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewSubject;
	
		/// <summary>
		/// These cookie fields are filled fresh on each request in Page_Load and hold URL-decoded
		/// values after the login check passes.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// Provides ConvertGBBig for the root label and GetRubricType for the type node labels.
		/// </summary>
		private PublicFun objFun=new PublicFun();
  
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID =Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// A missing cookie and an empty user code both end the response here; Response.End
			// stops the rest of Page_Load from running.
			if(myUserCode==null)	
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else if((myUserCode.Value) ==  "")	
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// The cookie values are stored URL-encoded, so they are decoded in place before
				// being shown or used as the SQL parameter.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// The tree is only built on the first request; postbacks skip the database work
				// entirely.
				if(!IsPostBack)
				{
					TreeViewSubject.Nodes.Clear();
					// Client script that cancels the default action of any click whose source
					// element is an anchor, swallowing script errors such as a missing event
					// object.
					TreeViewSubject.Attributes.Add("onclick","try{if((event.srcElement.tagName)==\"A\")return false;}catch(error){}");
					Microsoft.Web.UI.WebControls.TreeNode topNode = new Microsoft.Web.UI.WebControls.TreeNode();
					// When the style cookie is "Y" the root label "所有科目信息" is passed through
					// objFun.ConvertGBBig, otherwise it is used as written.
					if(myUserStyle.Value=="Y")
						topNode.Text=objFun.ConvertGBBig("所有科目信息");
					else
						topNode.Text="所有科目信息";
					// The root has no NavigateUrl, so it only groups the subject nodes and is
					// shown expanded.
					topNode.ID="0";
					topNode.NodeData="Subject";
					topNode.Expanded=true;
					TreeViewSubject.Nodes.Add(topNode);
					// 读取整门科目信息
					string strSql;
					string strConn;
					// Both methods read the same appSettings key "strConn" and open separate
					// connections.
					strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection  objConn;
					objConn=new SqlConnection(strConn);
					objConn.Open();
					SqlCommand objCt;
					SqlDataReader odrSubject;
					// A subject is listed if BrowUserCode starts with a comma and contains the
					// marker 所有人员, or if the user code is a whole element of the comma-separated
					// BrowUserCode or EditUserCode list. Wrapping the list in commas prevents
					// partial matches: user "12" matches ",3,12,45," but not ",123,4,".
					strSql="select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,'+@UserCode+',%' or (','+EditUserCode+',') like '%,'+@UserCode+',%') order by ID asc";
					objCt = new SqlCommand(strSql,objConn);
					objCt.Parameters.AddWithValue("@UserCode",myUserCode.Value);
					// CloseConnection makes closing the reader also close objConn.
					odrSubject=objCt.ExecuteReader(CommandBehavior.CloseConnection);
					Microsoft.Web.UI.WebControls.TreeNode tmpNode=null;
					while(odrSubject.Read())
					{
						tmpNode= new Microsoft.Web.UI.WebControls.TreeNode();
						tmpNode.ID=odrSubject["ID"].ToString();
						tmpNode.Text=odrSubject["SubjectName"].ToString();                                               
						tmpNode.NodeData="Subject";
						tmpNode.Target="mainBookFrame";                       
						// A subject node opens the management page for the whole subject, for
						// example SubjectID=5&LoreID=0&TypeID=0.
						tmpNode.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+odrSubject["ID"].ToString()+"&LoreID=0&TypeID=0";
						topNode.Nodes.Add(tmpNode);
						// Called while odrSubject is still open, which is why LoadTreeNode uses
						// its own connection: one SqlConnection cannot carry a second reader while
						// the first is open.
						LoadTreeNode(tmpNode,odrSubject["ID"].ToString());
					}
					odrSubject.Close();
					objConn.Close();
					objConn.Dispose();
				}
			}
		}

		///<summary>读取科目知识点信息</summary>
		private void LoadTreeNode(Microsoft.Web.UI.WebControls.TreeNode tmpNode,string strSubjectID)
		{
			// 定义变量
			string strSql="";
			string strConn;
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection  objConn;
			objConn=new SqlConnection(strConn);
			// Knowledge points are rows of SysParmInfo tagged with ParmMemo 'LoreInfo', whose
			// ParmValue holds the owning subject ID.
			strSql="select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID";
			SqlCommand objCt = new SqlCommand(strSql,objConn);
			objCt.Parameters.AddWithValue("@SubjectID",strSubjectID);
			objConn.Open();
			SqlDataReader odrLore=objCt.ExecuteReader();
			// 知识点
			Microsoft.Web.UI.WebControls.TreeNode tmpLore=null;
			// 题型
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeA=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeB=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeC=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeD=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeE=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeF=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeG=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeH=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeI=null;
			Microsoft.Web.UI.WebControls.TreeNode tmpNodeTypeJ=null;

			// Each lore row becomes a child of the subject node and always gets the ten type
			// children A through J, in that order, whether or not rubrics of that type exist.
			while(odrLore.Read())
			{
				tmpLore=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpLore.ID=odrLore["ID"].ToString() ;
				tmpLore.Text=odrLore["ParmName"].ToString() ;                                               
				tmpLore.NodeData="LoreInfo";
				tmpLore.Target="mainBookFrame";                    
				// For subject 5 and lore row 12 this gives SubjectID=5&LoreID=12&TypeID=0; the
				// type children below replace the 0 with their letter, for example TypeID=C.
				tmpLore.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=0";
				tmpNode.Nodes.Add(tmpLore);
				// 增加题型节点
				tmpNodeTypeA=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeA.ID="A";
				// The label comes from objFun.GetRubricType, called with the type letter and "0";
				// the node ID is just the letter, so IDs repeat under every lore node.
				tmpNodeTypeA.Text=objFun.GetRubricType("A","0");
				tmpNodeTypeA.NodeData="RubricTypeA";
				tmpNodeTypeA.Target="mainBookFrame";
				tmpNodeTypeA.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=A";
				tmpLore.Nodes.Add(tmpNodeTypeA);
				tmpNodeTypeB=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeB.ID="B";
				tmpNodeTypeB.Text=objFun.GetRubricType("B","0");
				tmpNodeTypeB.NodeData="RubricTypeB";
				tmpNodeTypeB.Target="mainBookFrame";
				tmpNodeTypeB.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=B";
				tmpLore.Nodes.Add(tmpNodeTypeB);
				tmpNodeTypeC=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeC.ID="C";
				tmpNodeTypeC.Text=objFun.GetRubricType("C","0");
				tmpNodeTypeC.NodeData="RubricTypeC";
				tmpNodeTypeC.Target="mainBookFrame";
				tmpNodeTypeC.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=C";
				tmpLore.Nodes.Add(tmpNodeTypeC);
				tmpNodeTypeD=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeD.ID="D";
				tmpNodeTypeD.Text=objFun.GetRubricType("D","0");
				tmpNodeTypeD.NodeData="RubricTypeD";
				tmpNodeTypeD.Target="mainBookFrame";
				tmpNodeTypeD.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=D";
				tmpLore.Nodes.Add(tmpNodeTypeD);
				tmpNodeTypeE=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeE.ID="E";
				tmpNodeTypeE.Text=objFun.GetRubricType("E","0");
				tmpNodeTypeE.NodeData="RubricTypeE";
				tmpNodeTypeE.Target="mainBookFrame";
				tmpNodeTypeE.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=E";
				tmpLore.Nodes.Add(tmpNodeTypeE);
				tmpNodeTypeF=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeF.ID="F";
				tmpNodeTypeF.Text=objFun.GetRubricType("F","0");
				tmpNodeTypeF.NodeData="RubricType";
				tmpNodeTypeF.Target="mainBookFrame";
				tmpNodeTypeF.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=F";
				tmpLore.Nodes.Add(tmpNodeTypeF);
				tmpNodeTypeG=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeG.ID="G";
				tmpNodeTypeG.Text=objFun.GetRubricType("G","0");
				tmpNodeTypeG.NodeData="RubricTypeG";
				tmpNodeTypeG.Target="mainBookFrame";
				tmpNodeTypeG.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=G";
				tmpLore.Nodes.Add(tmpNodeTypeG);
				tmpNodeTypeH=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeH.ID="H";
				tmpNodeTypeH.Text=objFun.GetRubricType("H","0");
				tmpNodeTypeH.NodeData="RubricTypeH";
				tmpNodeTypeH.Target="mainBookFrame";
				tmpNodeTypeH.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=H";
				tmpLore.Nodes.Add(tmpNodeTypeH);
				tmpNodeTypeI=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeI.ID="I";
				tmpNodeTypeI.Text=objFun.GetRubricType("I","0");
				tmpNodeTypeI.NodeData="RubricTypeI";
				tmpNodeTypeI.Target="mainBookFrame";
				tmpNodeTypeI.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=I";
				tmpLore.Nodes.Add(tmpNodeTypeI);
				tmpNodeTypeJ=new Microsoft.Web.UI.WebControls.TreeNode();
				tmpNodeTypeJ.ID="J";
				tmpNodeTypeJ.Text=objFun.GetRubricType("J","0");
				tmpNodeTypeJ.NodeData="RubricTypeJ";
				tmpNodeTypeJ.Target="mainBookFrame";
				tmpNodeTypeJ.NavigateUrl="FrmManagRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+odrLore["ID"].ToString()+"&TypeID=J";
				tmpLore.Nodes.Add(tmpNodeTypeJ);
			}
			// The reader is opened without CloseConnection here, so the connection is closed and
			// disposed explicitly after it.
			odrLore.Close();
			objConn.Close();
			objConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// page's load phase raises it.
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
