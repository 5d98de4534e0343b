/*
 * Manages the score bands of one paper as WorkGradeReule rows, each mapping a minimum and maximum
 * score to a result name. Page_Load reads the paper ID from the request and, on first load, binds
 * the existing bands. Every add, edit, cancel, update or delete changes the table or
 * DataGridInfo.EditItemIndex and then calls LoadReule, so the grid always shows the stored rows.
 * ImgBugNext_Click passes the same ID on to AddJoinManA.aspx.
 */
namespace RalvoRa.WorkExam
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration; 

	public class AddWorkExamReule : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Image ImageManagPaper;
        protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.Label labGradeD;
        protected System.Web.UI.WebControls.TextBox txtGradeDMin;
        protected System.Web.UI.WebControls.TextBox txtGradeDMax;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtResultName;
		protected System.Web.UI.WebControls.ImageButton ImgButSave;
		protected System.Web.UI.WebControls.ImageButton ImgBugNext;
		/// <summary>
		/// Filled from cookies in Page_Load and URL-decoded there once the login check passes.
		/// </summary>
		HttpCookie myUserCode=null,myUserName=null,myUserSex=null,myDeptID=null,myUserStyle=null,myUserLevel=null;
        PublicFun objFun = new PublicFun();
		/// <summary>
		/// Set on every request from the ID value and used as the PaperID in every query, so each
		/// handler works only on this paper's rows.
		/// </summary>
		int	intPaperID=0;
		//初始页面设置
		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得管理员信息
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Request["ID"] also looks at form fields and cookies; a missing value makes ToString
			// throw, and non-numeric text makes Convert.ToInt32 throw, both before the login
			// check.
			intPaperID=Convert.ToInt32(Request["ID"].ToString().Trim());
			//没有登录则跳转到登录页面
			if(myUserCode == null || myUserCode.Value=="")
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
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				if(!IsPostBack)
                {
                    if (objFun.CheckInfo() != "Yes") Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        // A browser-side confirm; returning false cancels the postback.
                        ImgBugNext.Attributes.Add("onclick", "javascript:{if(confirm('确定规则定义完毕，进行下一步设置？')==false) return false;}");
                        LoadReule();
                    }
				}
			}
		}
		//加载考试规则
		private void LoadReule()
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			// intPaperID is an int, so the concatenation adds only digits; rows come newest first
			// by ID.
			SqlDataAdapter myCommand=new SqlDataAdapter("select * from WorkGradeReule where PaperID="+intPaperID+" order by ID desc",myConn);
			DataSet myDataSet=new DataSet();
			// Fill opens and closes the connection itself, so no Open call is needed.
			myCommand.Fill(myDataSet,"GradeReule");
			DataGridInfo.DataSource=myDataSet.Tables["GradeReule"].DefaultView;
			DataGridInfo.DataBind();
			myCommand.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		//初始化代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgButSave.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButSave_Click);
			this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
			this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
			this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBugNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		//进行下一步操作
		private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("AddJoinManA.aspx?ID="+intPaperID);
		}
		//保存考试规则
		private void ImgButSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtGradeDMin.Text.Trim()=="" || txtGradeDMax.Text.Trim()=="")
				Response.Write("<script>alert('请输入分值范围！')</script>");
			else if(txtResultName.Text.Trim()=="")
				Response.Write("<script>alert('请输入测评结果！')</script>");
			else if(Convert.ToDouble(txtGradeDMin.Text.Trim())> Convert.ToDouble(txtGradeDMax.Text.Trim()))
				Response.Write("<script>alert('分值范围有误！')</script>");
			else
			{
				// After the insert the grid is rebound and the inputs are cleared for the next
				// band.
				objFun.ExecuteSql("insert into WorkGradeReule(ReuleName,MinValue,MaxValue,PaperID) values('"+objFun.CheckString(txtResultName.Text)+"','"+txtGradeDMin.Text.Trim()+"','"+txtGradeDMax.Text.Trim()+"','"+intPaperID+"')");
				LoadReule();
				txtGradeDMin.Text="";
				txtGradeDMax.Text="";
				txtResultName.Text="";
			}
		}
		//进入编辑状态
		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid only renders the edit row after a rebind, so LoadReule follows.
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;
			LoadReule();
		}
		//取消编辑状态
		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridInfo.EditItemIndex=-1;
			LoadReule();
		}
		//编辑状态中点击更新时发生
		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 4 holds the row ID as text, cell 1 the edit TextBox of the result name, and
			// cell 0 the two range TextBoxes found by ID.
			int intID=Convert.ToInt32(e.Item.Cells[4].Text.Trim());
			string txtResultName=((TextBox)e.Item.Cells[1].Controls[0]).Text;
			string txtMinValue=((TextBox)e.Item.Cells[0].FindControl("txtMinValue")).Text;
			string txtMaxValue=((TextBox)e.Item.Cells[0].FindControl("txtMaxValue")).Text;
			// Matching on PaperID as well as ID keeps the update within this paper.
			objFun.ExecuteSql("update WorkGradeReule set ReuleName='"+objFun.CheckString(txtResultName)+"',MinValue='"+txtMinValue.Replace("'","''")+"',MaxValue='"+txtMaxValue.Replace("'","''")+"' where PaperID="+intPaperID+" and ID="+intID);
			DataGridInfo.EditItemIndex=-1;
			LoadReule();
		}
		//删除
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int intID=Convert.ToInt32(e.Item.Cells[4].Text.Trim());
			objFun.ExecuteSql("Delete from WorkGradeReule  where PaperID="+intPaperID+" and ID="+intID);
			LoadReule();
		}
		//设置编辑状态文本框宽度
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only the row in edit mode has the bound TextBox; it is widened to 250 pixels and
			// given the "Text" CSS class.
			if (e.Item.ItemType == ListItemType.EditItem) 
			{
				//获取编辑文本框
				TextBox boundColumnTextBox = (TextBox)e.Item.Cells[1].Controls[0];
				boundColumnTextBox.Width=250;
				boundColumnTextBox.CssClass="Text";
			}
		}
	}
}
