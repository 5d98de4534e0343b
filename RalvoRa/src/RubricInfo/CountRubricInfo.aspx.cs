/*
 * Shows, for each subject, how many RubricInfo rows it has, in a paged DataGrid. Page_Load reads
 * the login cookies and sends the browser to Index.htm when the user code is missing. Otherwise it
 * URL-decodes the cookies and fetches the user's ManagRubric flag. On first load it checks
 * CheckInfo, adjusts headers and images when the style cookie is "Y", and calls LoadInfo. LoadInfo
 * picks a query based on that flag. Paging rebinds through LoadInfo, and ItemDataBound adds hover
 * colours and a details link to each row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// CountRubricInfo 的摘要说明。
	/// </summary>
	public class CountRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgQueryRubric;
		protected System.Web.UI.WebControls.Image ImgEditRubricInfo;
		protected System.Web.UI.WebControls.Image ImgCountRubric;
		protected System.Web.UI.WebControls.Image ImgManagRubric;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// Stays "N" until Page_Load replaces it with the user's ManagRubric value; LoadInfo
		/// compares it with "Y".
		/// </summary>
		private string strManagPower="N";
		private PublicFun objFun=new PublicFun();
		
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null comes back unchanged.
		/// </summary>
		private static string SqlText(string strValue)
		{
			if (strValue==null)
				return strValue;
			return strValue.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is replaced at once by the request's cookie, so the field is
			// null when that cookie is absent.
			myUserCode =new HttpCookie("ExamUserCode");
			myUserCode =Request.Cookies["ExamUserCode"];
			myUserName =new HttpCookie("ExamUserName");
			myUserName =Request.Cookies["ExamUserName"];
			myDeptID =new HttpCookie("ExamDeptID");
			myDeptID =Request.Cookies["ExamDeptID"];
			myUserStyle =new HttpCookie("ExamUserStyleInfo");
			myUserStyle =Request.Cookies["ExamUserStyleInfo"];
			myUserSex =new HttpCookie("ExamUserSex");
			myUserSex =Request.Cookies["ExamUserSex"];
			if (myUserCode==null||myUserCode.Value=="")
			{
				// Response.End stops the page here, so nothing below runs for a user without a
				// code.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");	
				Response.End();
			}
			else
			{
				// Decoded text is written back into the cookie objects, so later handlers such as
				// ItemDataBound compare decoded values.
				myUserCode.Value =Server.UrlDecode(myUserCode.Value);
				myUserName.Value =Server.UrlDecode(myUserName.Value);
				myDeptID.Value =Server.UrlDecode(myDeptID.Value);
				myUserSex.Value =Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value =Server.UrlDecode(myUserStyle.Value);
					
				// Runs on postbacks too, because paging calls LoadInfo, which reads strManagPower.
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+ SqlText(myUserCode.Value) +"'","ManagRubric");
				if (!IsPostBack)
				{
					// Unless CheckInfo returns "Yes", only an alert is written and the grid stays
					// unbound.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						//heard 国际化
						if(myUserStyle.Value=="Y")
						{
							ImgQueryRubric.ImageUrl="../image/BigImg/Head/QueryRubricA.gif";
							ImgEditRubricInfo.ImageUrl="../image/BigImg/Head/EditRubricA.gif";
							// Of the four header images, only the count image uses its B variant.
							ImgCountRubric.ImageUrl="../image/BigImg/Head/CountRubricB.gif";
							ImgManagRubric.ImageUrl="../image/BigImg/Head/ManagRubricA.gif";

							this.DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("科目信息");
							this.DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("试题总数");
							this.DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("查看详细");

							this.DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
							this.DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");

						}
						LoadInfo();
					}
				}
			}
		}
		
		private void LoadInfo()
		{
			// Both queries join subjects to rubric rows and group by subject, so subjects with no
			// rows are left out. The second query also filters by the user's code inside
			// comma-wrapped lists, e.g. BrowUserCode "u1,u2" becomes ",u1,u2," and matches user u2
			// but not u22.
			string strSql="";
			
			///管理员
			if (strManagPower=="Y")
							strSql="select a.SubjectID,b.SubjectName,Count(*) as CountRubric from RubricInfo a,SubjectInfo b " + 
				" where a.SubjectID=b.ID group by a.subjectID,b.SubjectName";
			else
				strSql="select a.SubjectID,b.SubjectName,Count(*) as CountRubric from RubricInfo a,SubjectInfo b " + 
				" where a.SubjectID=b.ID and (b.BrowUserCode like ',%所有人员%' or  (','+b.BrowUserCode+',') like '%,"+ SqlText(myUserCode.Value) +",%' or (','+b.EditUserCode+',') like '%,"+ SqlText(myUserCode.Value) +",%') group by a.subjectID,b.SubjectName";
			
			// Fill opens and closes the connection itself, so no explicit Open call is needed.
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn=new SqlConnection(strConn);
			SqlDataAdapter objDataAdapter= new SqlDataAdapter(strSql,objConn);
			DataSet objDataSet=new DataSet(); 

			objDataAdapter.Fill(objDataSet,"RubricInfo");
			DataGridInfo.DataSource=objDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();

			objDataAdapter.Dispose();
			objDataSet.Dispose();
			objConn.Dispose();			
		}

		#region Web Form 设计器生成的代码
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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The whole result is requeried, and the grid shows the slice for the new page index.
			DataGridInfo.CurrentPageIndex = e.NewPageIndex; 
			LoadInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            // 鼠标移动上去的特效:
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even and odd rows both start white; they differ only in which stored attribute
				// restores the colour.
				if(e.Item.ItemIndex %2==0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			
			//首先判断是常规的记录类型
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
			  //对Command栏进行处理,变化为一个超连接按钮
			  Label labLook = (Label)e.Item.Cells[2].FindControl("labLook");
				// The link passes the text of cell 3, wrapped in quotes, to ShowRubricCountInfo.
				if(myUserStyle.Value=="Y")
					labLook.Text = "<a href='#' onclick=javascript:ShowRubricCountInfo('" + e.Item.Cells[3].Text + "')>"+ objFun.ConvertGBBig("查看详细") +"</a>";
				else
					labLook.Text = "<a href='#' onclick=javascript:ShowRubricCountInfo('" + e.Item.Cells[3].Text + "')>查看详细</a>";

			}
		}
	}
}
