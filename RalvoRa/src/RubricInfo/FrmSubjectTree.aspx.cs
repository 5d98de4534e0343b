/*
 * Builds, on the first request, a three-level navigation tree for the logged-in user. Under a
 * fixed root it places one node per subject the user may browse or edit, one node per knowledge
 * row of that subject, and ten type nodes A to J under each knowledge row. Page_Load reads the
 * identity cookies, sends visitors without a user code back to the index page, then reads subjects
 * and calls LoadTreeNode for each one while the subject reader is still open. Every node links
 * into mainBookFrame at FrmQueryRubricInfo.aspx with SubjectID, LoreID and TypeID, using 0 for the
 * levels above it.
 */
namespace RalvoRa.RubricInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Data.SqlClient;
	using Microsoft.Web.UI.WebControls;
	using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
    
	/// <summary>
	///        Summary description for FrmSubjectTree.
	/// </summary>
	public class FrmSubjectTree : System.Web.UI.Page
	{
		protected Microsoft.Web.UI.WebControls.TreeView TreeViewSubject;
        
		/// <summary>
		/// Filled from the request cookies in Page_Load; here only the user code, which goes into
		/// the subject query, and the style value, which picks the root caption, are used
		/// afterwards.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;

		private PublicFun objFun=new PublicFun();
        
		private void Page_Load(object sender, System.EventArgs e)
		{
			//get the user information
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

			//if get nothing ,remaind to login
			if(myUserCode==null || myUserCode.Value=="")
			{
				// With no user code this script sends the top window to Index.htm and closes the
				// current one, and Response.End stops the page so no tree is built.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			
			// Cookie values arrive URL-encoded, so they are decoded before the user code is bound
			// to the query and the style is compared with "Y".
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			if (IsPostBack==false)
			{
				//Ready deleting 
				TreeViewSubject.Nodes.Clear();
				// The client click handler cancels any click whose source element is an a tag, and
				// swallows script errors such as a missing event.srcElement.
				TreeViewSubject.Attributes.Add("onclick","try{if((event.srcElement.tagName)==\"A\")return false;}catch(error){}");

				//add subject node
				TreeNode tnSubject;
				tnSubject=new TreeNode();
				if(myUserStyle.Value=="Y")
				{
					tnSubject.Text=objFun.ConvertGBBig("所有科目信息");
				}
				else
				{
					tnSubject.Text="所有科目信息";
				}
				tnSubject.ID="0";
				tnSubject.NodeData="Subject";
				tnSubject.Expanded=true;
				TreeViewSubject.Nodes.Add(tnSubject);
				
				string strConn="";
				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myCn=new SqlConnection(strConn);
				myCn.Open();
				// A subject qualifies when BrowUserCode starts with a comma and contains the fixed
				// marker text, or when the user code is a whole entry in BrowUserCode or
				// EditUserCode. Wrapping both sides in commas prevents partial matches: for
				// BrowUserCode "u1,u12", the value ",u1,u12," matches "%,u12,%" for user u12, but
				// user u2 matches nothing.
				SqlCommand myCm=new SqlCommand("select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  ','+BrowUserCode+',' like '%,'+@UserCode+',%' or ','+EditUserCode+',' like '%,'+@UserCode+',%') order by ID asc",myCn);
				myCm.Parameters.Add(new SqlParameter("@UserCode",myUserCode.Value));
				SqlDataReader myCr=myCm.ExecuteReader(CommandBehavior.CloseConnection);
				TreeNode tnTemp;
				while (myCr.Read())
				{
					tnTemp=new TreeNode();
					tnTemp.ID=myCr["ID"].ToString();
					tnTemp.Text=myCr["SubjectName"].ToString();
					tnTemp.NodeData="Subject";
					tnTemp.Target="mainBookFrame";
					tnTemp.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+myCr["ID"].ToString()+"&LoreID=0&TypeID=0";
					tnSubject.Nodes.Add(tnTemp);
					// Fills this subject's knowledge nodes before the next subject row is read, so
					// each subject's children are complete when the loop moves on.
					LoadTreeNode(tnTemp,myCr["ID"].ToString());
				}
				myCr.Close();
				myCn.Close();
				myCn.Dispose();
			}
		}

		/// <summary>
		/// Adds one child under tmpNode for each SysParmInfo row with ParmMemo 'LoreInfo' and
		/// ParmValue equal to strSubjectID, then puts the ten type nodes under each child. It opens
		/// its own connection because the caller's reader still holds the first one open, and a
		/// connection with an open reader cannot run another command unless multiple active result
		/// sets are enabled. A subject with no rows gets no children.
		/// </summary>
		private void LoadTreeNode(TreeNode tmpNode,string strSubjectID)
		{
			string strSql="select ID,ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myCn=new SqlConnection(strConn);
			SqlCommand myCm=new SqlCommand(strSql,myCn);
			myCm.Parameters.Add(new SqlParameter("@SubjectID",strSubjectID));
			myCn.Open();
			SqlDataReader myCr=myCm.ExecuteReader();
			TreeNode tnTemp,tnTypeA,tnTypeB,tnTypeC,tnTypeD,tnTypeE,tnTypeF,tnTypeG,tnTypeH,tnTypeI,tnTypeJ;
			while (myCr.Read())
			{
				tnTemp=new TreeNode();
				tnTemp.ID=myCr["ID"].ToString();
				tnTemp.Text=myCr["ParmName"].ToString();
				tnTemp.NodeData="LoreInfo";
				tnTemp.Target="mainBookFrame";
				// For example, subject "3" with knowledge row "12" gives
				// FrmQueryRubricInfo.aspx?SubjectID=3&LoreID=12&TypeID=0.
				tnTemp.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=0";
				tmpNode.Nodes.Add(tnTemp);

				//for A TYPE
				tnTypeA=new TreeNode();
				tnTypeA.ID="A";
				// The caption comes from objFun.GetRubricType with the letter and "0"; the blocks
				// for B to J repeat this, each with its own letter in the ID, the caption and
				// TypeID.
				tnTypeA.Text=objFun.GetRubricType("A","0");
				tnTypeA.NodeData="RubricTypeA";
				tnTypeA.Target="mainBookFrame";
				tnTypeA.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=A";
				tnTemp.Nodes.Add(tnTypeA);
				//for B TYPE
				tnTypeB=new TreeNode();
				tnTypeB.ID="B";
				tnTypeB.Text=objFun.GetRubricType("B","0");
				tnTypeB.NodeData="RubricTypeB";
				tnTypeB.Target="mainBookFrame";
				tnTypeB.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=B";
				tnTemp.Nodes.Add(tnTypeB);
				//for C TYPE
				tnTypeC=new TreeNode();
				tnTypeC.ID="C";
				tnTypeC.Text=objFun.GetRubricType("C","0");
				tnTypeC.NodeData="RubricTypeC";
				tnTypeC.Target="mainBookFrame";
				tnTypeC.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=C";
				tnTemp.Nodes.Add(tnTypeC);
				//for D TYPE
				tnTypeD=new TreeNode();
				tnTypeD.ID="D";
				tnTypeD.Text=objFun.GetRubricType("D","0");
				tnTypeD.NodeData="RubricTypeD";
				tnTypeD.Target="mainBookFrame";
				tnTypeD.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=D";
				tnTemp.Nodes.Add(tnTypeD);
				//for E TYPE
				tnTypeE=new TreeNode();
				tnTypeE.ID="E";
				tnTypeE.Text=objFun.GetRubricType("E","0");
				tnTypeE.NodeData="RubricTypeE";
				tnTypeE.Target="mainBookFrame";
				tnTypeE.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=E";
				tnTemp.Nodes.Add(tnTypeE);
				//for F TYPE
				tnTypeF=new TreeNode();
				tnTypeF.ID="F";
				tnTypeF.Text=objFun.GetRubricType("F","0");
				tnTypeF.NodeData="RubricType";
				tnTypeF.Target="mainBookFrame";
				tnTypeF.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=F";
				tnTemp.Nodes.Add(tnTypeF);
				//for G TYPE
				tnTypeG=new TreeNode();
				tnTypeG.ID="G";
				tnTypeG.Text=objFun.GetRubricType("G","0");
				tnTypeG.NodeData="RubricTypeG";
				tnTypeG.Target="mainBookFrame";
				tnTypeG.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=G";
				tnTemp.Nodes.Add(tnTypeG);
				//for H TYPE
				tnTypeH=new TreeNode();
				tnTypeH.ID="H";
				tnTypeH.Text=objFun.GetRubricType("H","0");
				tnTypeH.NodeData="RubricTypeH";
				tnTypeH.Target="mainBookFrame";
				tnTypeH.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=H";
				tnTemp.Nodes.Add(tnTypeH);
				//for I TYPE
				tnTypeI=new TreeNode();
				tnTypeI.ID="I";
				tnTypeI.Text=objFun.GetRubricType("I","0");
				tnTypeI.NodeData="RubricTypeI";
				tnTypeI.Target="mainBookFrame";
				tnTypeI.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=I";
				tnTemp.Nodes.Add(tnTypeI);
				//for J TYPE
				tnTypeJ=new TreeNode();
				tnTypeJ.ID="J";
				tnTypeJ.Text=objFun.GetRubricType("J","0");
				tnTypeJ.NodeData="RubricTypeJ";
				tnTypeJ.Target="mainBookFrame";
				tnTypeJ.NavigateUrl="FrmQueryRubricInfo.aspx?SubjectID="+strSubjectID+"&LoreID="+myCr["ID"].ToString()+"&TypeID=J";
				tnTemp.Nodes.Add(tnTypeJ);
			}
			// This reader was opened without CloseConnection, so the connection is closed and
			// disposed explicitly once the reader is done.
			myCr.Close();
			myCn.Close();
			myCn.Dispose();


		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
