/*
 * Resets a candidate's password after they re-enter their registration details. On first load it
 * checks objFun.CheckInfo and, only when that returns "Yes", fills the department and job
 * drop-downs, each with a "0" placeholder. The button handler rejects empty fields and placeholder
 * choices. It then looks up a level-A UserInfo row matching code, name, HandCombNO, department and
 * job title, and only on a match writes a fixed value into UserPwd.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Mail;

namespace RalvoRa
{
	/// <summary>
	/// FrmFindPwd 的摘要说明。
	/// </summary>
	public class FrmFindPwd : System.Web.UI.Page
	{
		PublicFun objFun=new PublicFun();
		protected System.Web.UI.WebControls.TextBox txtUserCode;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtHandComb;
        protected DropDownList DDLDept;
        protected DropDownList DDLWorker;
        protected ImageButton ImgButEdit;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                // When CheckInfo does not return "Yes", an alert is written and the drop-downs
                // stay empty, so the form cannot pass validation later.
                if (objFun.CheckInfo() != "Yes")
                {
                    Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    return;
                }
                objFun.LoadDeptInfo(DDLDept, "0", "admin","C");
                // Clearing the selection before inserting the placeholder at index 0 makes the
                // placeholder the default choice.
                DDLDept.SelectedIndex = -1;
                ListItem ItemDept0 = new ListItem("--请选择--", "0");
                DDLDept.Items.Insert(0, ItemDept0);

                //职务表
                ShowWorker();
            }
		}

        private void ShowWorker()
        {
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(strConn);
            SqlDataAdapter objDataAdapter2 = new SqlDataAdapter("select * from SysParmInfo where ParmMemo='Worker' order by ID", objConn);
            DataSet objDataSet = new DataSet();
            objDataAdapter2.Fill(objDataSet, "WorkerInfo");
            DDLWorker.DataSource = objDataSet.Tables["WorkerInfo"].DefaultView;
            DDLWorker.DataTextField = "ParmName";
            DDLWorker.DataValueField = "ID";
            DDLWorker.DataBind();
            objConn.Dispose();

            //非空处理
            ListItem ItemWorker = new ListItem("--请选择--", "0");
            // Here the placeholder is appended after the bound items, so it must be selected
            // explicitly to be the default.
            DDLWorker.Items.Add(ItemWorker);
            DDLWorker.Items.FindByValue("0").Selected = true;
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
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            if (txtUserCode.Text.Trim() == "")
            {
                Response.Write("<script>alert('请输入准考证号！')</script>");
                return;
            }
            if (txtUserName.Text.Trim() == "")
            {
                Response.Write("<script>alert('请输入用户姓名！')</script>");
                return;
            }
            if (DDLWorker.SelectedItem.Value == "0")
            {
                Response.Write("<script>alert('请选择用户的职务！')</script>");
                return;
            }
            if (DDLDept.SelectedItem.Value == "0")
            {
                Response.Write("<script>alert('请选择所属部门信息！')</script>");
                return;
            }
			//初始化
            int deptId;
            // The department value must parse as an integer because it is joined into the query
            // unquoted; a non-numeric value gets the same mismatch message as a failed lookup.
            if (!int.TryParse(DDLDept.SelectedItem.Value, out deptId))
            {
                Response.Write("<script>alert('对不起,您输入的信息与注册时信息不相符,无法取回密码！')</script>");
                return;
            }

            // Job is compared by the drop-down's display text, not its ID value. The lookup counts
            // as a match when GetValues returns anything other than an empty string.
            if (objFun.GetValues("select ID from UserInfo where UserLevel='A' and UserCode='" + txtUserCode.Text.Trim().Replace("'", "''") + "' and UserName='" + txtUserName.Text.Trim().Replace("'", "''") + "' and HandCombNO='" + objFun.CheckString(txtHandComb.Text) + "' and DeptID=" + deptId.ToString() + " and Worker='" + DDLWorker.SelectedItem.Text.Replace("'", "''") + "'", "ID") != "")
            {
                // The update matches on UserCode alone and runs only after the lookup above has
                // matched that code with the other details.
                objFun.ExecuteSql("update UserInfo set UserPwd='670B14728AD9902AECBA' where UserCode='" + txtUserCode.Text.Trim().Replace("'", "''") + "'");
                Response.Write("<script>alert('您的密码已经初始化为：000000');window.close();</script>");
            }
            else
            {
                Response.Write("<script>alert('对不起,您输入的信息与注册时信息不相符,无法取回密码！')</script>");
            }
		}

	}
}
