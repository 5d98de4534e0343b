/*
 * Builds an administrators' settings page for the exam system and shows the current settings.
 * Page_Load reads the login cookies and sends visitors with no user code back to Index.htm. It
 * stops users whose UserPower.ManagSysSet is not "Y", and on the first request it also requires
 * objFun.CheckInfo() to return "Yes". It then reads each setting from SysParmInfo by its ParmMemo,
 * fills in a default for empty values, selects the matching radio button, and binds the PaperID 0
 * rows of GradeReule to DataGridInfo. Grid edit and cancel only move the edit row and rebind; the
 * default, update and delete handlers only write an alert script.
 */
namespace RalvoRa.ManagSys
{
    using System;
    using System.Configuration;
	using System.Data;
    using System.Drawing;
    using System.Web;
	using System.Data.SqlClient;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

	public class ManagSetSys : System.Web.UI.Page
	{

    #region ConstDefined(方法体)

        /// <summary>
        /// Login cookies for the current request; after Page_Load each holds the browser's cookie
        /// of that name, or null when none was sent.
        /// </summary>
        System.Web.HttpCookie myUserCode = null;
        System.Web.HttpCookie myUserName = null;
        System.Web.HttpCookie myUserSex = null;
        System.Web.HttpCookie myDeptID = null;
        System.Web.HttpCookie myUserStyle=null;
        /// <summary>
        /// Shared helper that runs every single-value query and the text conversions on this page.
        /// </summary>
        PublicFun objFun=new PublicFun();
        //判断权限
        string strPower = "N";
        #endregion

    #region FormElement
        protected System.Web.UI.WebControls.Image ImgManagTime;
        protected System.Web.UI.WebControls.Image ImgManagIP;
        protected System.Web.UI.WebControls.Image ImgManagLogo;
        protected System.Web.UI.WebControls.Image RubicTypeDim;
        protected System.Web.UI.WebControls.Image ImgSetSys;
        protected System.Web.UI.WebControls.Image ImgExamWarn;
        protected System.Web.UI.WebControls.Image ImgSysLog;
        protected System.Web.UI.WebControls.Label labExamBLoop;
        protected System.Web.UI.WebControls.Label labTestPaper;
        protected System.Web.UI.WebControls.RadioButtonList RBLTestPaper;
        protected System.Web.UI.WebControls.ImageButton ImgButDefault;
        protected System.Web.UI.WebControls.Label labJSSet;
        protected System.Web.UI.WebControls.RadioButtonList RBLJSSet;
        protected System.Web.UI.WebControls.Label labDaZi;
        protected System.Web.UI.WebControls.RadioButtonList RBLDaZi;
        protected System.Web.UI.WebControls.Label labDRubric;
        protected System.Web.UI.WebControls.RadioButtonList RBLDRubric;
        protected System.Web.UI.WebControls.DataGrid DataGridInfo;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.RadioButtonList RBLLookTestExam;
        protected System.Web.UI.WebControls.Label labCRubric;
        protected System.Web.UI.WebControls.RadioButtonList RBLCRubric;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.RadioButtonList RBLGradeSort;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.RadioButtonList RBLGradeLook;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.RadioButtonList RBLSetReExam;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtRubricStudySum;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.RadioButtonList RBLRegCheck;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.RadioButtonList RBLLastExam;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.RadioButtonList RBLJRubric;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.RadioButtonList RBLStuEdit;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.RadioButtonList RBLBRubricType;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.RadioButtonList RBLGradeReport;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.RadioButtonList RBLRExamPaperType;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.RadioButtonList RBLSumGradeSort;
    #endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			//init check manager user
            myUserCode = new System.Web.HttpCookie("ExamUserCode");
            // The new cookie made on the line above is replaced here, so only the request's own
            // cookie (or null) is kept.
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new System.Web.HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new System.Web.HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new System.Web.HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			// A missing or empty user code means no login, so the script redirects the top frame
			// to Index.htm and closes this window before anything else runs.
			if (myUserCode ==null || myUserCode.Value =="")
			{
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                // Response.End stops the page here, so none of the decoding or queries below run
                // for an unauthenticated request.
                Response.End();
			}
			else
			{
				// The cookie values are stored URL-encoded, so they are decoded in place before
				// being used in queries or comparisons.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
                // Single quotes in the user code are doubled so the value stays inside the SQL
                // string literal.
                strPower = objFun.GetValues("select ManagSysSet from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagSysSet");
                if (strPower.Trim() != "Y")
                {
                    Response.Write("<script>alert('您没有此操作权限！')</script>");
                    // Ends the response after the alert, so users without the right never see or
                    // reach the settings controls.
                    Response.End();
                }
			// Settings are loaded only on the first request; on postbacks the radio lists keep
			// their state from view state.
			if(!IsPostBack)
			{
                if (objFun.CheckInfo() != "Yes")
                {
                    Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    // Unlike Response.End above, this return only leaves Page_Load, so the page
                    // still renders, but no settings are selected and the grid is not bound.
                    return;
                }
					// When the user's style cookie is "Y", the confirm text and the five labels
					// are passed through objFun.ConvertGBBig, and the header images switch to
					// their "A" variants.
					if (myUserStyle.Value =="Y")
					{
                        // Returning false from the confirm handler cancels the image button's
                        // postback, so ImgButDefault_Click runs only after the user confirms.
                        ImgButDefault.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定设置所有信息吗") + "？')==false) return false;}");
						ImgManagTime.ImageUrl="../image/BigImg/Head/SetNotTimeA.gif";
						ImgManagIP.ImageUrl="../image/BigImg/Head/SetNotIPA.gif";
						ImgExamWarn.ImageUrl="../image/BigImg/Head/ExamWarinInfoA.gif";
						RubicTypeDim.ImageUrl="../image/BigImg/Head/RubicTypeDimA.gif";
						ImgSysLog.ImageUrl="../image/BigImg/Head/SysLogA.gif";
						labTestPaper.Text=objFun.ConvertGBBig(labTestPaper.Text);
						labExamBLoop.Text=objFun.ConvertGBBig(labExamBLoop.Text);
						labJSSet.Text=objFun.ConvertGBBig(labJSSet.Text);
						labDaZi.Text=objFun.ConvertGBBig(labDaZi.Text);
						labDRubric.Text=objFun.ConvertGBBig(labDRubric.Text);
					}
					else
					{
                        ImgButDefault.Attributes.Add("onclick", "javascript:{if(confirm('确定设置所有信息吗？')==false) return false;}");	
					}
					// Each setting is one SysParmInfo row found by ParmMemo; the value is trimmed
					// so padded values still match the list item values below.
					string strIsTestPaper=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsTestPaper'","ParmValue").Trim();
					string strIsShowJS=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowJS'","ParmValue").Trim();
					string strIsShowDZ=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowDZ'","ParmValue").Trim();
					string strIsCheckDRubric=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckDRubric'","ParmValue").Trim();
					string strIsLookTestExam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLookTestExam'","ParmValue").Trim();
					string strIsCheckBRubric=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckBRubric'","ParmValue").Trim();
					string strIsGradeSort=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsGradeSort'","ParmValue").Trim();
					string strIsGradeLook=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsGradeLook'","ParmValue").Trim();
					string strIsSetReExam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsSetReExam'","ParmValue").Trim();
					string strStudyRubricSum=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='StudyRubricSum'","ParmValue").Trim();
					string strIsRegUserCheck=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsRegUserCheck'","ParmValue").Trim();
					string strIsLastExam=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsLastExam'","ParmValue").Trim();
					string strIsCheckJRubric=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckJRubric'","ParmValue").Trim();
					string strIsStuEdit=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsStuEdit'","ParmValue").Trim();
                    string strBRubricType = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='BRubricType'", "ParmValue").Trim();
                    string strGradeReport = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='GradeReport'", "ParmValue").Trim();
                    string strRExamPaperType = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='RExamPaperType'", "ParmValue").Trim();
                    string strSumGradeSort = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='SumGradeSort'", "ParmValue").Trim();
                    // An empty value means the setting has no stored value, so a default is
                    // chosen: most settings default to "Y", IsLastExam to "A", StudyRubricSum to
                    // "10", and IsSetReExam, IsCheckDRubric, IsCheckJRubric and IsLookTestExam to
                    // "N". For example, an IsLastExam value of "  " trims to "" and the list
                    // selects the item with value "A".
                    if (strSumGradeSort.Trim() == "")
                    {
                        strSumGradeSort = "Y";
                    }
                    if (strBRubricType.Trim() == "")
                    {
                        strBRubricType = "Y";
                    }
                    if (strGradeReport.Trim() == "")
                    {
                        strGradeReport = "Y";
                    }
                    if (strRExamPaperType.Trim() == "")
                    {
                        strRExamPaperType = "Y";
                    }
					if(strIsStuEdit.Trim()=="")
					{
						strIsStuEdit="Y";
					}
					if(strIsRegUserCheck.Trim()=="")
					{
						strIsRegUserCheck="Y";
					}
					if(strIsLastExam.Trim()=="")
					{
						strIsLastExam="A";
					}

					if(strStudyRubricSum=="")
					{
						strStudyRubricSum="10";
					}
				    // The study count goes into a free text box, so any stored text is shown as it
				    // is, with no list value it must match.
				    txtRubricStudySum.Text=strStudyRubricSum;
					if(strIsSetReExam=="")
					{
						strIsSetReExam="N";
					}
					
					if(strIsGradeSort=="")
					{
						strIsGradeSort="Y";
					}
					if(strIsGradeLook=="")
					{
						strIsGradeLook="Y";
					}
					if(strIsCheckBRubric=="")
					{
						strIsCheckBRubric="Y";
					}
	
                    if (strIsTestPaper == "") { strIsTestPaper = "Y"; }
                    if (strIsShowJS == "") { strIsShowJS = "Y"; }
                    if (strIsShowDZ == "") { strIsShowDZ = "Y"; }
                    if (strIsCheckDRubric == "") { strIsCheckDRubric = "N"; }
                    if (strIsCheckJRubric == "") { strIsCheckJRubric = "N"; }
                    if (strIsLookTestExam == "") { strIsLookTestExam = "N"; }

                    // FindByValue returns null when no item has that value, so each stored or
                    // default value must equal one of the list's item values or this assignment
                    // throws.
                    RBLSumGradeSort.Items.FindByValue(strSumGradeSort).Selected = true;
                    RBLBRubricType.Items.FindByValue(strBRubricType).Selected = true;
                    RBLGradeReport.Items.FindByValue(strGradeReport).Selected = true;
                    RBLRExamPaperType.Items.FindByValue(strRExamPaperType).Selected = true;
                    RBLSetReExam.Items.FindByValue(strIsSetReExam).Selected = true;
                    RBLTestPaper.Items.FindByValue(strIsTestPaper).Selected = true;
                    RBLJSSet.Items.FindByValue(strIsShowJS).Selected = true;
                    RBLDaZi.Items.FindByValue(strIsShowDZ).Selected = true;
                    RBLDRubric.Items.FindByValue(strIsCheckDRubric).Selected = true;
                    RBLLookTestExam.Items.FindByValue(strIsLookTestExam).Selected = true;
                    RBLCRubric.Items.FindByValue(strIsCheckBRubric).Selected = true;
                    RBLGradeSort.Items.FindByValue(strIsGradeSort).Selected = true;
                    RBLGradeLook.Items.FindByValue(strIsGradeLook).Selected = true;
                    RBLRegCheck.Items.FindByValue(strIsRegUserCheck).Selected = true;
                    RBLLastExam.Items.FindByValue(strIsLastExam).Selected = true;
                    RBLJRubric.Items.FindByValue(strIsCheckJRubric).Selected = true;
                    RBLStuEdit.Items.FindByValue(strIsStuEdit).Selected = true;
                    // The grid is bound last, after the permission and CheckInfo checks, so only
                    // authorised first requests query GradeReule.
                    LoadGradeReule();
			}
			}
		}
        /// <summary>
        /// Fills a DataSet with the GradeReule rows whose PaperID is 0, ordered by ID, and binds
        /// them to DataGridInfo. The edit and cancel handlers call it again so the grid is rebuilt
        /// with the new EditItemIndex.
        /// </summary>
        private void LoadGradeReule()
        {
            string strConn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(strConn);
            string sqlText = "select * from GradeReule where PaperID=0 order by ID";
            // Fill opens the closed connection itself and closes it again, so no explicit Open
            // call is needed.
            SqlDataAdapter dadContent = new SqlDataAdapter(sqlText, conn);
            DataSet dstPageCont = new DataSet();
            dadContent.Fill(dstPageCont, "GradeReule");
            DataGridInfo.DataSource = dstPageCont.Tables["GradeReule"].DefaultView;
            DataGridInfo.DataBind();
            dadContent.Dispose();
            dstPageCont.Dispose();
            conn.Dispose();
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the grid and button handlers here, before
		/// base.OnInit, so they are in place for the Load and postback events later in the request.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGridInfo.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_CancelCommand);
			this.DataGridInfo.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_EditCommand);
			this.DataGridInfo.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_UpdateCommand);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.ImgButDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDefault_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

        /// <summary>
        /// Only writes an alert script and returns, so no setting is changed by this button.
        /// </summary>
        private void ImgButDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000！联系电话：13800000000！')</script>");
            return;
        }

        /// <summary>
        /// Marks the clicked row as the edit row and rebinds; the grid only renders the edit
        /// controls for that row after DataBind.
        /// </summary>
        private void DataGridInfo_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DataGridInfo.EditItemIndex = e.Item.ItemIndex;
            LoadGradeReule();
            return;
        }

        private void DataGridInfo_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // -1 means no row is in edit mode, so rebinding shows every row read-only again.
            DataGridInfo.EditItemIndex = -1;
            LoadGradeReule();
            return;
        }

        /// <summary>
        /// Only writes an alert script and returns, so no value from the edit row is saved and the
        /// row stays in edit mode.
        /// </summary>
        private void DataGridInfo_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000！联系电话：13800000000！')</script>");
            return;
        }

        /// <summary>
        /// Only writes an alert script and returns, so no GradeReule row is deleted.
        /// </summary>
        private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000！联系电话：13800000000！')</script>");
            return;
        }

        /// <summary>
        /// Runs for every bound row, but only the row in edit mode is changed.
        /// </summary>
        private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                // Assumes the first cell of the edit row holds a TextBox as its first control; any
                // other control there makes this cast throw.
                TextBox txt = (TextBox)e.Item.Cells[0].Controls[0];
                // The edit text box is set to 80 pixels wide with the "Text" CSS class, and
                // MaxLength limits typed input to 20 characters.
                txt.Width = Unit.Pixel(80);
                txt.CssClass = "Text";
                txt.MaxLength = 20;
            }
        }
	}
}
