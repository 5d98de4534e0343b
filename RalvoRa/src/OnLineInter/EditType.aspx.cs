/*
 * Creates, edits or deletes a forum section (ForumType) from a popup window. Page_Load reads the
 * login cookies and sends the browser to Index.htm without a user code. It then counts the user's
 * rights, and a count of zero alerts, closes the window and ends the response. On first load with
 * an ID, ShowTypeInfo fills the form. Both button handlers write the change, reload the opener
 * page and close the popup.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;	
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// EditType 的摘要说明。
	/// </summary>
	public class EditType : System.Web.UI.Page
	{

		
		protected System.Web.UI.WebControls.TextBox txtTypeName;
		protected System.Web.UI.WebControls.TextBox txtTypeInfo;
		protected System.Web.UI.WebControls.TextBox txtTipInfo;
		protected System.Web.UI.WebControls.RadioButtonList RBLIsAnony;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.Label labTitleTip;
		protected System.Web.UI.WebControls.Label labTypeNameTip;
		protected System.Web.UI.WebControls.Label labTypeInfoTip;
		protected System.Web.UI.WebControls.Label labManagUserTip;
		protected System.Web.UI.WebControls.Label labTipInfoTip;
		protected System.Web.UI.WebControls.Label labIsAnonyTip;
		/// <summary>
		/// The current moderator's code and name. They stay empty for a new section and are filled
		/// by ShowTypeInfo.
		/// </summary>
		protected string strManagerCode="";
		protected string strManagerName="";
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// 0 means a new section, and any other value is the ForumType ID being edited.
		/// </summary>
		private int intID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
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
			// A missing ID converts to 0 and selects "new", while a non-numeric ID throws.
			intID=Convert.ToInt32(Request["ID"]);
			if(myUserCode==null || myUserCode.Value=="")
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
				//新建版块须有新建版块权限,修改/删除须有论坛管理权限或为该版块版主
				SqlCommand myPowerCmd=new SqlCommand("select (select count(*) from UserPower where UserCode=@UserCode and ((@ID=0 and AddForum='Y') or (@ID<>0 and ManagForum='Y')))+(select count(*) from ForumType where ID=@ID and Manager=@UserCode)",new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]));
				myPowerCmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
				myPowerCmd.Parameters.AddWithValue("@ID",intID);
				myPowerCmd.Connection.Open();
				// This check runs on postbacks too, so it applies before either button handler.
				int intPower=Convert.ToInt32(myPowerCmd.ExecuteScalar());
				myPowerCmd.Connection.Close();
				// Response.End stops the request, so no later code or click handler runs.
				if(intPower==0)
				{
					Response.Write("<script>alert('"+(myUserStyle.Value=="Y"?objFun.ConvertGBBig("论坛版块管理权限未开放"):"论坛版块管理权限未开放")+"！');window.close();</script>");
					Response.End();
				}
				if(!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					}
					else
					{
						// Only an existing section offers deletion, and the button gets a confirm
						// prompt in the matching character style.
						if(intID!=0)
						{
							ImgButDel.Visible=true;
							ShowTypeInfo();
							if(myUserStyle.Value=="Y")
							{
								ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除版块信息吗")+"？')==false) return false;}");
							}
							else
							{
								ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除版块信息吗？')==false) return false;}");
							}
						}
						else
						{
							ImgButDel.Visible=false;
						}

						// Style "Y" switches the buttons to the bigImg images and runs each label
						// and RBLIsAnony item through ConvertGBBig.
						if(myUserStyle.Value=="Y")
						{
							ImgButAdd.ImageUrl="../image/bigImg/Button/butAdd.gif";
							ImgButClose.ImageUrl="../image/bigImg/Button/butClose.gif";
							ImgButDel.ImageUrl="../image/bigImg/Button/butDel.gif";
							labTitleTip.Text=objFun.ConvertGBBig(labTitleTip.Text);
							labTypeNameTip.Text=objFun.ConvertGBBig(labTypeNameTip.Text);
							labTypeInfoTip.Text=objFun.ConvertGBBig(labTypeInfoTip.Text);
							labManagUserTip.Text=objFun.ConvertGBBig(labManagUserTip.Text);
							labTipInfoTip.Text=objFun.ConvertGBBig(labTipInfoTip.Text);
							labIsAnonyTip.Text=objFun.ConvertGBBig(labIsAnonyTip.Text);

							int i;
							for(i=0;i<RBLIsAnony.Items.Count;i++)
							{
								RBLIsAnony.Items[i].Text=objFun.ConvertGBBig(RBLIsAnony.Items[i].Text);
							}
						}
					}				
				}
			}
		}

		#region "装载版块信息"
		/// <summary>
		/// Joins ForumType to UserInfo on Manager, so a section whose manager has no UserInfo row
		/// returns nothing and the form stays blank. The stored IsAnony must match an RBLIsAnony
		/// item value, or FindByValue returns null and the assignment throws.
		/// </summary>
		private void ShowTypeInfo()	
		{
			string strConn="";	
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			SqlCommand mySqlCmd=new SqlCommand("select b.UserName,a.TypeName,a.TypeInfo,a.Manager,a.TipInfo,a.IsAnony from ForumType a,UserInfo b where a.Manager=b.UserCode and a.ID="+intID,myConn);
			SqlDataReader myReader=mySqlCmd.ExecuteReader(CommandBehavior.SingleRow);
			if(myReader.Read())
			{
				txtTypeInfo.Text=myReader["TypeInfo"].ToString();
				txtTipInfo.Text=myReader["TipInfo"].ToString();
				txtTypeName.Text=myReader["TypeName"].ToString();
				RBLIsAnony.SelectedIndex=-1;
				RBLIsAnony.Items.FindByValue(myReader["IsAnony"].ToString()).Selected=true;
				strManagerName=myReader["UserName"].ToString();
				strManagerCode=myReader["Manager"].ToString();
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}
		#endregion


		#region 页面代码生成的代码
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
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region "按钮事件代码"
		//增加/修改版块信息
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strMCode="";
			string strMName="";

			// The moderator code comes from the posted txtmusername field; a missing field throws.
			strMCode=objFun.CheckString(Request.Form["txtmusername"].ToString());
			strMName=Request.Form["txtmname"].ToString();
			if(strMCode=="")
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择版块版主")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请选择版块版主！')</script>");
				}
			}
			else if(txtTypeName.Text.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入版块名称")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请输入版块名称！')</script>");
				}
			}
			else
			{
				string strSql="";
				// A new section records the current user as InputUser, and an update leaves
				// InputUser unchanged.
				if(intID==0)		//增加版块信息
				{
					strSql="Insert into ForumType(TypeName,TypeInfo,Manager,TipInfo,IsAnony,InputUser) values("+
						"'"+objFun.CheckString(txtTypeName.Text)+"','"+objFun.CheckString(txtTypeInfo.Text)+"','"+strMCode+"','"+
						objFun.CheckString(txtTipInfo.Text)+"','"+RBLIsAnony.SelectedItem.Value+"','"+objFun.CheckString(myUserCode.Value)+"')";
				}
				else				//修改版块信息
				{
					strSql="update ForumType set TypeName='"+objFun.CheckString(txtTypeName.Text)+"',TypeInfo='"+
						objFun.CheckString(txtTypeInfo.Text)+"',Manager='"+strMCode+"',TipInfo='"+objFun.CheckString(txtTipInfo.Text)+
						"',IsAnony='"+RBLIsAnony.SelectedItem.Value+"' where ID="+intID.ToString();
				}
				objFun.ExecuteSql(strSql);
				// Reloads the opener page so its section list shows the change, then closes this
				// popup.
				Response.Write("<script>window.opener.location.reload();</script>");
				Response.Write("<script>window.close();</script>");				
			}
		}

		
		//删除版块信息
		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// One batch removes the section and every ForumList row whose TypeID is that section.
			strSql="Delete from ForumType where ID="+intID.ToString()+";Delete from ForumList where TypeID="+intID.ToString();
			objFun.ExecuteSql(strSql);
			Response.Write("<script>window.opener.location.reload();</script>");
			Response.Write("<script>window.close();</script>");		
		}
		#endregion

	}
}
