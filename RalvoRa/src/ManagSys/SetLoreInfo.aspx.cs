/*
 * Manages a per-subject list of named items, stored as SysParmInfo rows whose ParmMemo is
 * 'LoreInfo' and whose ParmValue is the subject ID. Page_Load reads the login cookies and
 * redirects when the user-code cookie is missing. On the first request it checks
 * PublicFun.CheckInfo, converts the UI text with ConvertGBBig when the style cookie is "Y", and
 * binds the grid. The add, edit, cancel, update, delete and paging handlers each change the table
 * or the grid state and then call LoadLoreInfo to rebind. A rename also updates LoreName in
 * RubricInfo rows of the same subject, and a delete is refused while such rows still use the name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.ManagSys
{
	public class SetLoreInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labLoreInfoTip;
		protected System.Web.UI.WebControls.Label labAddLoreTip;
		protected System.Web.UI.WebControls.TextBox txtLoreName;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;

		#region Web 窗体设计器生成的代码
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Subject ID as text, used in every SQL statement; set in Page_Load before any handler
		/// runs.
		/// </summary>
		string intSubjectID="0";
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
		/// Doubles single quotes so the value can sit inside a SQL string literal, e.g. O'Neil
		/// becomes O''Neil; null becomes "".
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
            // Convert.ToInt32 of a missing value gives 0, so "12" stays "12", a missing value
            // gives "0", and a non-numeric value throws.
            intSubjectID=Convert.ToInt32(Request["SubjectID"]).ToString();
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

                

                // Binding happens only on the first request; on postbacks the handlers below
                // rebind the grid themselves.
                if(!IsPostBack)
                {
                    // When CheckInfo does not return "Yes", only an alert is written and the grid
                    // is never bound.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        // Columns 1 to 3 are taken to be the name, edit and delete columns whose
                        // headers are converted.
                        if (myUserStyle.Value == "Y")
                        {
                            ImgButAdd.ImageUrl = "../image/BigImg/button/butAdd.gif";

                            labLoreInfoTip.Text = objFun.ConvertGBBig(labLoreInfoTip.Text);
                            labAddLoreTip.Text = objFun.ConvertGBBig(labAddLoreTip.Text);


                            DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("知识点名称");
                            DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("编辑");
                            DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("删除");

                            DataGridInfo.PagerStyle.PrevPageText = objFun.ConvertGBBig("上一页");
                            DataGridInfo.PagerStyle.NextPageText = objFun.ConvertGBBig("下一页");
                        }
                        LoadLoreInfo();

                    }
                }
            }
		}
	
		
		private void LoadLoreInfo()
		{
			string strSql="";
			// OldName repeats ParmName so the unedited name stays in cell 4 while the name cell is
			// being edited; update and delete read it from there. Rows are listed newest ID first.
			strSql="select ID,ParmName,ParmName as OldName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue='" + intSubjectID + "' order by ID desc";

			string strConnection="";
			strConnection=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConnection);

			SqlDataAdapter adapterInfo = new SqlDataAdapter(strSql,Conn);
			DataSet objInfo=new DataSet();	
			// Fill opens and closes the connection itself; the Dispose calls below then release
			// the adapter, the data set and the connection.
			adapterInfo.Fill(objInfo,"LoreInfo");

			DataGridInfo.DataSource=objInfo.Tables["LoreInfo"].DefaultView;
			DataGridInfo.DataBind();
			
			adapterInfo.Dispose();
			objInfo.Dispose();
			Conn.Dispose();
		}
	
		private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind is needed so the chosen row renders the TextBox that UpdateCommand reads
			// from Controls[0].
			DataGridInfo.EditItemIndex=e.Item.ItemIndex;
			LoadLoreInfo();

		}

		private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 puts no row in edit mode.
			DataGridInfo.EditItemIndex=-1;
			LoadLoreInfo();
		}

		private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // Cell 0 holds the row ID, the first control in cell 1 is the edit TextBox, and cell 4
            // holds the previous name.
            int ID = Convert.ToInt32(e.Item.Cells[0].Text.Trim());
            // Spaces are removed and ASCII commas become full-width commas, so "a b,c" becomes
            // "ab，c", the same rule the add handler applies.
            string strName = ((TextBox)e.Item.Cells[1].Controls[0]).Text.Replace(" ", "").Replace(",", "，");
            string strOldValue = e.Item.Cells[4].Text.Trim();
            // One call renames the SysParmInfo row by ID and every RubricInfo row of this subject
            // that carried the old name, so those rows keep matching the item.
            objFun.ExecuteSql("update SysParmInfo set ParmName='" + SqlText(strName) + "' where ID=" + ID + ";update RubricInfo set LoreName='" + SqlText(strName) + "' where SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strOldValue) + "'");
			DataGridInfo.EditItemIndex=-1;
			LoadLoreInfo();

		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Blank or whitespace-only input is ignored without a message; the name is normalized
			// as in the update handler but escaped through CheckString.
			if(txtLoreName.Text.Trim() !="")
			{
				objFun.ExecuteSql("insert into SysParmInfo(ParmName,ParmValue,ParmMemo) values('" + objFun.CheckString(txtLoreName.Text.Replace(" ","").Replace(",","，"))+ "','" + intSubjectID + "','LoreInfo')");
				LoadLoreInfo();
				// Cleared after the rebind so the box is empty for the next entry.
				txtLoreName.Text="";
			}
		}
		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // Items holds only the rows of the current page, so deleting is refused whenever the
            // visible page has a single row, even if other pages hold rows.
            if (DataGridInfo.Items.Count == 1)
            {
                Response.Write("<script>alert('知识点不可以为空！')</script>");
                return;
            }
			int intID=Convert.ToInt32(e.Item.Cells[0].Text);
			string strLoreName= e.Item.Cells[4].Text.Trim();

			// A non-empty result means at least one RubricInfo row of this subject uses the name.
			if(objFun.GetValues("select ID from RubricInfo where SubjectID=" + intSubjectID + " and LoreName='" + SqlText(strLoreName) + "'","ID")!="")
			{
				Response.Write("<script>alert('此知识点有试题无法删除！')</script>");
				return;
			}
			
			objFun.ExecuteSql("Delete from SysParmInfo  where ID=" + intID);
			LoadLoreInfo();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding is needed for the grid to show the new page.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;			
			LoadLoreInfo();
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1; they take the else branch, which
			// stores the two restore colours as grid attributes. Both colours are #FFFFFF, so even
			// and odd rows look the same.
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
			// Gives the edit-row TextBox its width and CSS class and caps input at 50 characters.
			if( e.Item.ItemType ==ListItemType.EditItem )
			{
				TextBox txt=(TextBox)e.Item.Cells[1].Controls[0];
				txt.Width=216;
                txt.CssClass = "Text";
                txt.MaxLength = 50;
			}

			// Only data rows carry the LBDel button; its client-side confirm returns false on
			// cancel, which stops the postback. With style "Y" the prompt goes through
			// ConvertGBBig.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
			{
				LinkButton imgbtn=(LinkButton)e.Item.Cells[3].FindControl("LBDel");
				if(myUserStyle.Value=="Y")
				{
					imgbtn.Attributes.Add("onclick","javascript:{if(confirm('" + objFun.ConvertGBBig("确定要删除吗") + "？')==false) return false;}");
				}
				else
				{
					imgbtn.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");
				}
			}
		}
	}
}
