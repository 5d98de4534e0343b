/*
 * Shows and edits the main and child menu records behind a menu administration page. Page_Load
 * checks the login cookies the same way the other management pages do. It reads the ManagMenu
 * power and the Type and ID request values. On first load it shows a trial notice, and with power
 * "Y" it fills DDLUPMenu and may load one MainMenu or ChildMenu row into the form. LoadMainMenu
 * has to run before ShowClickChildMenu, because that method selects a DDLUPMenu item by the row's
 * UPID. The six add, edit and delete handlers only write a trial alert, so no menu data is ever
 * changed by this page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;//需增加的类库，用于接收上传文件

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// ManagMenuInfo 的摘要说明。
	/// </summary>
	public class ManagMenuInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtMainMenuID;//菜单ID
		protected System.Web.UI.WebControls.TextBox txtMainMenuName;//菜单名称
		protected System.Web.UI.WebControls.TextBox txtMainMenuSort;//菜单排序
		protected System.Web.UI.WebControls.ImageButton ImgButAddMain;//增加主菜单
		protected System.Web.UI.WebControls.ImageButton ImgButEditMain;//编辑主菜单
		protected System.Web.UI.WebControls.ImageButton ImgButDelMain;//删除主菜单
		protected System.Web.UI.WebControls.TextBox txtChildMenuUPID;//子菜单所属主菜单
		protected System.Web.UI.WebControls.Label labChildMenuID;//子菜单ID
		protected System.Web.UI.WebControls.TextBox txtChildMenuName;//子菜单名称
		protected System.Web.UI.WebControls.TextBox txtChildMenuURL;//子菜单URL
		protected System.Web.UI.WebControls.TextBox txtChildMenuSort;//子菜单排序
		protected System.Web.UI.WebControls.RadioButtonList RBLChildMenuTrget;//子菜单目标
		protected System.Web.UI.WebControls.ImageButton ImgButAddChild;//增加子菜单
		protected System.Web.UI.WebControls.ImageButton ImgButEditChild;//编辑子菜单
		protected System.Web.UI.WebControls.RadioButtonList RBLMainIsHide;//主菜单隐藏
		protected System.Web.UI.WebControls.RadioButtonList RBLChildIsHide;//子菜单隐藏
		protected System.Web.UI.WebControls.Label labMenuSetTip;
		protected System.Web.UI.WebControls.Label labMainMenuTip;
		protected System.Web.UI.WebControls.Label labChildMenuTip;
		protected System.Web.UI.WebControls.Label labMainMenuIDTip;
		protected System.Web.UI.WebControls.Label labMainMenuNameTip;
		protected System.Web.UI.WebControls.Label labMainMenuHeightTip;
		protected System.Web.UI.WebControls.Label labMainMenuSortTip;
		protected System.Web.UI.WebControls.Label labMainIsHideTip;
		protected System.Web.UI.WebControls.Label labChildMenuUPIDTip;
		protected System.Web.UI.WebControls.Label labChileMenuNameTip;
		protected System.Web.UI.WebControls.Label labChildMenuURLTip;
		protected System.Web.UI.WebControls.Label labChildMenuSortTip;
		protected System.Web.UI.WebControls.Label labChildMenuTragetTip;
		protected System.Web.UI.WebControls.Label labChildIsHideTip;
		protected System.Web.UI.WebControls.ImageButton ImgButDelChild;
		protected System.Web.UI.WebControls.DropDownList DDLUPMenu;
		protected System.Web.UI.WebControls.Label Label1;

		//记录菜单图片地址
		protected string strMMenuICO="";					//主菜单图片地址
		protected string strMMenuICOFile="";				//主菜单图片文件地址
		/// <summary>
		/// Both child-menu fields likewise hold the same MenuICO value of the shown child row; all
		/// four stay empty otherwise.
		/// </summary>
		protected string strCMenuICO="";					//子菜单图片地址
		protected string strCMenuICOFile="";				//子菜单图片文件地址

		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the Type request value: "M" shows a main menu, "C" a child menu, and any other
		/// value leaves the form empty.
		/// </summary>
		private string strType="";
		private string strID="0";
		/// <summary>
		/// Only "Y", read from the user's ManagMenu column, loads the menus and arms the delete
		/// confirmations.
		/// </summary>
		private string strPower="N";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 将精彩放在这里编写控件的初始化代码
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
			// A missing or empty user code sends the top frame to Index.htm and ends the request.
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
				// Quotes in the user code are doubled before concatenation; the result decides the
				// whole first-load branch below.
				strPower=objFun.GetValues("select ManagMenu from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagMenu");

				// Type and ID are read on every request, postbacks included.
				strType=Request["Type"].ToString();
				strID=Request["ID"].ToString();

				if (!IsPostBack)
				{
					// This trial alert is written on every first load, whatever the user's power.
					Response.Write("<script>alert('友情提示：此版本为试用，联系QQ:10000001！联系电话：13800000000！')</script>");
					// Style "Y" switches the button images to the BigImg set and passes every tip
					// label through objFun.ConvertGBBig.
					if (myUserStyle.Value=="Y")
					{						
						ImgButDelChild.ImageUrl="../image/BigImg/button/butdel.gif";//删除子菜单
						ImgButAddChild.ImageUrl="../image/BigImg/button/butadd.gif";//增加子菜单
						ImgButEditChild.ImageUrl="../image/BigImg/button/butedit.gif";//编辑子菜单
						ImgButAddMain.ImageUrl="../image/BigImg/button/butAdd.gif";//增加主菜单
						ImgButEditMain.ImageUrl="../image/BigImg/button/butedit.gif";//编辑主菜单
						ImgButDelMain.ImageUrl="../image/BigImg/button/butdel.gif";//删除主菜单
						labChildMenuID.Text=objFun.ConvertGBBig(labChildMenuID.Text);
						labMenuSetTip.Text=objFun.ConvertGBBig(labMenuSetTip.Text);
						labMainMenuTip.Text=objFun.ConvertGBBig(labMainMenuTip.Text);
						labChildMenuTip.Text=objFun.ConvertGBBig(labChildMenuTip.Text);
						labMainMenuIDTip.Text=objFun.ConvertGBBig(labMainMenuIDTip.Text);
						labMainMenuNameTip.Text=objFun.ConvertGBBig(labMainMenuNameTip.Text);
						labMainMenuHeightTip.Text=objFun.ConvertGBBig(labMainMenuHeightTip.Text);
						labMainMenuSortTip.Text=objFun.ConvertGBBig(labMainMenuSortTip.Text);
						labMainIsHideTip.Text=objFun.ConvertGBBig(labMainIsHideTip.Text);
						labChildMenuUPIDTip.Text=objFun.ConvertGBBig(labChildMenuUPIDTip.Text);
						labChileMenuNameTip.Text=objFun.ConvertGBBig(labChileMenuNameTip.Text);
						labChildMenuURLTip.Text=objFun.ConvertGBBig(labChildMenuURLTip.Text);
						labChildMenuSortTip.Text=objFun.ConvertGBBig(labChildMenuSortTip.Text);
						labChildMenuTragetTip.Text=objFun.ConvertGBBig(labChildMenuTragetTip.Text);
						labChildIsHideTip.Text=objFun.ConvertGBBig(labChildIsHideTip.Text);
					}
					if (strPower=="Y") //系统管理权限允许
					{
						//装载主菜单
						LoadMainMenu();
						// The two checks are independent; LoadMainMenu runs first, so a child
						// row's UPID can be found in DDLUPMenu.
						if (strType.Trim()=="M")  ShowClickMainMenu(strID);//单击显示主菜单
						if (strType.Trim()=="C")  ShowClickChildMenu(strID);//单击显示子菜单
						if (myUserStyle.Value=="Y")
						{
							// If the confirm returns false, the postback is cancelled, so the
							// delete handler never runs on the server.
							ImgButDelMain.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除吗")+"？')==false) return false;}");//删除主菜单
							ImgButDelChild.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定要删除吗")+"？')==false) return false;}");//删除子菜单
						}
						else
						{
							ImgButDelMain.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");//删除主菜单
							ImgButDelChild.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");//删除子菜单
						}
					}
					else
					{
						// Without power the form stays empty, and the delete buttons get no
						// confirm prompt.
						if (myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("系统菜单管理权限暂未开放")+"！')</script>");
						else Response.Write("<script>alert('系统菜单管理权限暂未开放！')</script>");
					}
				}
			}
		}

		//装载主菜单信息
		private void LoadMainMenu()
		{
			//读取菜单数据信息
			string varConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			// SqlDataAdapter.Fill opens the closed connection itself and closes it again
			// afterwards.
			SqlConnection objConn=new SqlConnection(varConn);
			SqlDataAdapter objComm=new SqlDataAdapter("select ID,MenuTitle from MainMenu order by ID",objConn);
			DataSet objDs=new DataSet();
			objComm.Fill(objDs,"MainMenu");
			// Binding shows MenuTitle and posts ID; e.g. rows (1,"A") and (2,"B") become items A/1
			// and B/2, ordered by ID.
			DDLUPMenu.DataTextField="MenuTitle";
			DDLUPMenu.DataValueField="ID";
			DDLUPMenu.DataSource=objDs.Tables["MainMenu"].DefaultView;
			DDLUPMenu.DataBind();
			// The placeholder with value "0" is inserted after DataBind, because binding replaces
			// the existing items.
			ListItem LstTmp=new ListItem("--请选择主菜单--","0");
			DDLUPMenu.Items.Insert(0,LstTmp);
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
			this.ImgButAddMain.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAddMain_Click);
			this.ImgButEditMain.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEditMain_Click);
			this.ImgButDelMain.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDelMain_Click);
			this.ImgButAddChild.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAddChild_Click);
			this.ImgButEditChild.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEditChild_Click);
			this.ImgButDelChild.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDelChild_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//单击显示主菜单信息
		private void ShowClickMainMenu(string strID)
		{
			// Loads one MainMenu row by ID into the main-menu fields; the string ID goes in as a
			// parameter, not spliced into the SQL.
			string varSql="select * from MainMenu where ID=@ID";
			string varConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(varConn);
			SqlCommand objCommShow=new SqlCommand(varSql,objConn);
			objCommShow.Parameters.Add(new SqlParameter("@ID",strID));
			objConn.Open();
			SqlDataReader objDrShow=objCommShow.ExecuteReader();
			// Each returned row overwrites the fields, so the last row wins; with no row the
			// fields keep their markup values.
			while (objDrShow.Read())
			{
				txtMainMenuID.Text=objDrShow["ID"].ToString();//菜单ID
				txtMainMenuName.Text=objDrShow["MenuTitle"].ToString();//菜单名称
				strMMenuICO=objDrShow["MenuICO"].ToString();//菜单图标
				strMMenuICOFile=objDrShow["MenuICO"].ToString();//菜单图片文件地址
				txtMainMenuSort.Text=objDrShow["MenuSort"].ToString();//菜单排序

				// The selection is cleared first so that only the item found next ends up
				// selected.
				RBLMainIsHide.SelectedIndex=-1;
				RBLMainIsHide.Items.FindByValue(objDrShow["IsHide"].ToString()).Selected=true;			
			}
			objDrShow.Close();
			objConn.Close();
			objConn.Dispose();
		}

		//单击显示子菜单信息
		private void ShowClickChildMenu(string strID)
		{
			// Loads one ChildMenu row by ID into the child-menu fields and selects its parent in
			// DDLUPMenu.
			string varSql="select * from ChildMenu where ID=@ID";
			string varConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(varConn);
			SqlCommand objCommShow=new SqlCommand(varSql,objConn);
			objCommShow.Parameters.Add(new SqlParameter("@ID",strID));
			objConn.Open();
			SqlDataReader objDrShow=objCommShow.ExecuteReader();
			while (objDrShow.Read())
			{
				// Clearing first matters because a DropDownList may not hold two selected items.
				DDLUPMenu.SelectedIndex=-1;//下拉菜单列表
				DDLUPMenu.Items.FindByValue(objDrShow["UPID"].ToString()).Selected=true;//所属主菜单

				labChildMenuID.Text=objDrShow["ID"].ToString();//菜单ID
				txtChildMenuName.Text=objDrShow["MenuTitle"].ToString();//菜单名称
				txtChildMenuURL.Text=objDrShow["MenuURL"].ToString();//菜单URL
				txtChildMenuSort.Text=objDrShow["MenuSort"].ToString();//菜单排序

				RBLChildMenuTrget.SelectedIndex=-1;//显示目标
				// TrgetFlag "0" selects the first target option; any other value selects the
				// second.
				if (objDrShow["TrgetFlag"].ToString()=="0") RBLChildMenuTrget.SelectedIndex=0;
				else RBLChildMenuTrget.SelectedIndex=1;

				strCMenuICO=objDrShow["MenuICO"].ToString();//菜单图标
				strCMenuICOFile=objDrShow["MenuICO"].ToString();//菜单图片文件地址
					
				// As with the main menu, the selection is cleared before the IsHide value is
				// matched.
				RBLChildIsHide.SelectedIndex=-1;//是否隐藏菜单
				RBLChildIsHide.Items.FindByValue(objDrShow["IsHide"].ToString()).Selected=true;
			}
			// The reader is closed before the connection, and the connection is then disposed.
			objDrShow.Close();
			objConn.Close();
			objConn.Dispose();
		}

		//增加主菜单
		private void ImgButAddMain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only writes the trial alert and does not read or change any menu data; each of the
			// five handlers below does the same.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}

		//编辑主菜单
		private void ImgButEditMain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Edit-main handler: no fields are read and no SQL runs.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}

		//删除主菜单
		private void ImgButDelMain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Delete-main handler: reached only after the client confirm, yet it only alerts.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}

		//增加子菜单
		private void ImgButAddChild_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// Add-child handler: the child form inputs are ignored.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}

		//编辑子菜单
		private void ImgButEditChild_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// Edit-child handler: labChildMenuID and the other child fields are ignored.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}

		//删除子菜单
		private void ImgButDelChild_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Delete-child handler: reached only after the client confirm, and the ChildMenu table
			// is not touched.
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000001！联系电话：13800000000！')</script>");
		}
	}
}
