/*
 * Code-behind for a page that manages the list of job titles, stored as SysParminfo rows with
 * ParmMemo='Worker', in an editable, paged DataGrid. Page_Load runs before any grid or button
 * event on every request, so it reads the login cookies, URL-decodes them and looks up the user's
 * ManagUser power in UserPower into strPower. The add, edit, update and delete handlers all test
 * strPower together with the ExamUserLevel cookie before they change anything. Each change goes
 * through objFun's SQL helpers, and LoadWorkInfo then rebinds the grid so it shows the new rows,
 * edit state and page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;

namespace RalvoRa.ManagSys
{
	public class ManagWorker : System.Web.UI.Page
	{
		/// <summary>
		/// Controls declared in the .aspx markup and bound by name; their appearance is set in
		/// Page_Load only when the ExamUserStyleInfo cookie is "Y".
		/// </summary>
		protected System.Web.UI.WebControls.Image ImgManagUser;
		protected System.Web.UI.WebControls.Image ImgManagDept;
		protected System.Web.UI.WebControls.Image ImgManagWork;
		protected System.Web.UI.WebControls.TextBox txtWorkName;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labAddWorkerTip;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Image ImgCheckUser;

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// Per-request cookie references filled by Page_Load; each later handler reads them, so
        /// none of them is valid before Page_Load has run.
        /// </summary>
        private System.Web.HttpCookie myUserCode=null;
        private System.Web.HttpCookie myUserName=null;
        private System.Web.HttpCookie myUserSex=null;
        private System.Web.HttpCookie myDeptID=null;
        private System.Web.HttpCookie myUserStyle=null;
        private System.Web.HttpCookie myUserLevel = null;
        PublicFun objFun=new PublicFun();
        /// <summary>
        /// Stays "N" until Page_Load stores the UserPower.ManagUser value here; only "Y" allows
        /// changes.
        /// </summary>
        string strPower="N";
		protected override void OnInit(EventArgs e)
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
            this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
            this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
            this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
            this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
            this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
            this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null gives "".
		/// </summary>
		private string SqlText(string strValue)
		{
			if (strValue == null)
			{
				return "";
			}
			return strValue.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Cookies returns null for a cookie the browser did not send, so the object
			// built on the line above is always replaced.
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

            myUserLevel = new HttpCookie("ExamUserLevel");
            myUserLevel = Request.Cookies["ExamUserLevel"];
            
            // With no usable user code, the script sends the top window back to Index.htm, and
            // Response.End stops the request so no handler runs.
            if( myUserCode == null || myUserCode.Value=="" )     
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
                
                // Looked up on every request, postbacks included, because the grid and button
                // handlers read strPower after Page_Load.
                strPower=objFun.GetValues("select ManagUser from UserPower where UserCode='" + SqlText(myUserCode.Value) + "'","ManagUser");
  
                // On a postback the grid keeps its rows from view state and is rebound only by the
                // event handlers.
                if(!IsPostBack)
                {
                    // If CheckInfo does not return "Yes", an alert is written and the grid is
                    // never loaded.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        if (myUserStyle.Value == "Y")
                        {
                            ImgManagUser.ImageUrl = "../image/BigImg/Head/ManagUserA.gif";
                            ImgManagDept.ImageUrl = "../image/BigImg/Head/ManagDeptA.gif";
                            ImgManagWork.ImageUrl = "../image/BigImg/Head/ManagWorkB.gif";
                            ImgCheckUser.ImageUrl = "../image/BigImg/Head/CheckUserA.gif";
                            ImgButAdd.ImageUrl = "../image/BigImg/button/butAdd.gif";

                            labAddWorkerTip.Text = objFun.ConvertGBBig(labAddWorkerTip.Text);

                            // Column indexes 2 to 4 must match the column order in the markup: the
                            // job name, the edit column and the delete column.
                            DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("职务名称");
                            DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("编辑");
                            DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("删除");

                            DataGridInfo.PagerStyle.PrevPageText = objFun.ConvertGBBig("上一页");
                            DataGridInfo.PagerStyle.NextPageText = objFun.ConvertGBBig("下一页");
                        }
                        LoadWorkInfo();
                    }
                }
            }
		}
	
		/// <summary>
		/// Opens a fresh connection from the strConn app setting and lets Fill open and close it.
		/// It binds the current page of job rows and adds a delete confirmation to each row. The
		/// SQL returns ParmName twice, the second time as OldValue, so while a row is being edited
		/// one cell still holds the name from before the edit.
		/// </summary>
		private void LoadWorkInfo()
		{
			string strConnection="";
			strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConnection);

            SqlDataAdapter adapterInfo = new SqlDataAdapter("select ID,ParmName,ParmName as OldValue from SysParminfo where ParmMemo='Worker' order by ID",Conn);
			DataSet objInfo=new DataSet();	
			adapterInfo.Fill(objInfo,"UserWork");

			DataGridInfo.DataSource=objInfo.Tables["UserWork"].DefaultView;
			DataGridInfo.DataBind();
			
			adapterInfo.Dispose();
			objInfo.Dispose();
			Conn.Dispose();

            // Must run after DataBind, because only then do the rows and their LBDel link buttons
            // exist; the confirm returns false to cancel the postback.
            for (int i = 0; i < DataGridInfo.Items.Count; i++)
            {
                LinkButton imgbtn = (LinkButton)DataGridInfo.Items[i].FindControl("LBDel");
                imgbtn.Attributes.Add("onclick", "javascript:{if(confirm('确定要删除吗？')==false) return false;}");
            }

		}
	
		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // Both tests must pass: power "Y" and a level other than "B" after trimming.
            if (strPower=="Y" && myUserLevel.Value.Trim() != "B")
            {

                // Setting EditItemIndex and rebinding makes that row render with a text box.
                DataGridInfo.EditItemIndex=e.Item.ItemIndex;
                LoadWorkInfo();
			}
			else
            {
                if (myUserStyle.Value == "Y")
                {
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("用户管理权限未开放") + "！')</script>");
                }
                else
                {
                    Response.Write("<script>alert('用户管理权限未开放！')</script>");
                }
            }

		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode for every row.
			DataGridInfo.EditItemIndex=-1;
			LoadWorkInfo();
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // Repeats the same permission test as the edit command, so a postback that skips the
            // edit step still cannot save.
            if (strPower != "Y" || myUserLevel.Value.Trim() == "B")
            {
                Response.Write("<script>alert('用户管理权限未开放！')</script>");
                return;
            }
            // Cells 0, 1 and 2 hold the ID, the old name and the edit text box, in the column
            // order produced by LoadWorkInfo.
            int UserID = Convert.ToInt32(e.Item.Cells[0].Text.Trim());
            string strOldValue = e.Item.Cells[1].Text.Trim();
            string strWork = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
            // The duplicate check leaves out this row's own ID, so saving an unchanged name counts
            // as free.
            if (objFun.GetValues("select ParmName from SysParminfo where ParmName='" + SqlText(strWork) + "' and ParmMemo='Worker' and ID<>" + UserID, "ParmName") == "")
            {
                // One batch first renames the job on every UserInfo row that carries the old name,
                // then renames the SysParminfo row itself, which keeps users linked to the renamed
                // job.
                objFun.ExecuteSql("update UserInfo set Worker='" + SqlText(strWork) + "' where Worker='" + SqlText(strOldValue) + "';update SysParminfo set ParmValue='" + SqlText(strWork) + "',ParmName='" + SqlText(strWork) + "' where ID=" + UserID);
            }
            else
            {
                Response.Write("<script>alert('此职务已经存在,无法操作！')</script>");
                // Returns without clearing EditItemIndex, so the row stays open for another try.
                return;
            }
            DataGridInfo.EditItemIndex = -1;
			LoadWorkInfo();
		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            if (strPower == "Y" && myUserLevel.Value.Trim() != "B")
            {

                // A blank or whitespace-only name is ignored without any message.
                if (txtWorkName.Text.Trim() != "")
                {
                    // The name is checked only against other Worker rows, so a ParmName used under
                    // a different ParmMemo does not block it.
                    if (objFun.GetValues("select ParmName from SysParminfo where ParmName='" + SqlText(txtWorkName.Text.Trim()) + "' and ParmMemo='Worker'", "ParmName") == "")
                    {
                        objFun.ExecuteSql("insert into SysParminfo(ParmName,ParmValue,ParmMemo) values('" + SqlText(txtWorkName.Text.Trim()) + "','" + SqlText(txtWorkName.Text.Trim()) + "','Worker')");
                        LoadWorkInfo();
                        txtWorkName.Text = "";
                    }
                    else
                    {
                        Response.Write("<script>alert('此职务已经存在,无法操作！')</script>");
                    }
                }
			}
			else
            {
                if (myUserStyle.Value == "Y")
                {
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("用户管理权限未开放") + "！')</script>");
                }
                else
                {
                    Response.Write("<script>alert('用户管理权限未开放！')</script>");
                }
            }

		}
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{  
            if (strPower == "Y" && myUserLevel.Value.Trim() != "B")
            {

                int UserID = Convert.ToInt32(e.Item.Cells[0].Text);

                string strWork = e.Item.Cells[1].Text.Trim();

                // Deletion is allowed only when no UserInfo row still uses this job name.
                if (objFun.GetValues("select Worker from UserInfo where Worker='" + SqlText(strWork) + "'", "Worker") == "")
                {
                    objFun.ExecuteSql("Delete from SysParminfo  where ID=" + UserID);
                    // Items.Count still describes the page before the delete. If the only row on
                    // page 3 (index 2) is removed, the index drops to 1, so the rebind does not
                    // land on an empty page.
                    if (DataGridInfo.Items.Count == 1 && DataGridInfo.CurrentPageIndex > 0)
                    {
                        DataGridInfo.CurrentPageIndex--;
                    }
                    LoadWorkInfo();
                }
                else
                {
                    if (myUserStyle.Value == "Y")
                    {
                        Response.Write("<script>alert('" + objFun.ConvertGBBig("此职务已经存在人员,无法操作") + "！')</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('此职务已经存在人员,无法操作！')</script>");
                    }
                }
            }
            else
            {
                if (myUserStyle.Value == "Y")
                {
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("用户管理权限未开放") + "！')</script>");
                }
                else
                {
                    Response.Write("<script>alert('用户管理权限未开放！')</script>");
                }
            }
			
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;			
			LoadWorkInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1; for them the grid gets the
			// oldValue and singleValue attributes that the rows' onmouseout scripts read back.
			if( e.Item.ItemIndex != -1 )
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if( e.Item.ItemIndex %2 == 0 )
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
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");

			}
			// The edit row's text box is created by the bound column, so it is sized and limited
			// to 50 characters here during binding.
			if( e.Item.ItemType ==ListItemType.EditItem )
			{
				TextBox txt=(TextBox)e.Item.Cells[2].Controls[0];
				txt.Width=216;
                txt.CssClass = "Text";
                txt.MaxLength = 50;
			}
    }
	}
}
