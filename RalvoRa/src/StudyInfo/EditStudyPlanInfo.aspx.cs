/*
 * Serves a page for creating or editing a study plan. Page_Load reads the login cookies, loads the
 * user's add and manage permission flags, and on the first request fills default dates and, for a
 * nonzero ID query value, the saved plan through LoadInfo. Postbacks from the type radio list or
 * the category dropdown rebuild the category and document lists through LoadTypeList and
 * LoadStudyList. ImgButEdit_Click validates the form, inserts or updates the StudyPlanInfo row,
 * and brings the per-user StudyUser, SysTip and UserStudyFen rows in line with the posted
 * participant list. Participant lists are stored wrapped in commas, and ViewState carries the
 * saved list between requests so an edit can tell added users from removed ones.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;
using System.Globalization;

namespace RalvoRa.StudyInfo
{
	/// <summary>
	/// EditStudyPlanInfo 的摘要说明。
	/// </summary>
	public class EditStudyPlanInfo :System.Web.UI.Page
	{
        /// <summary>
        /// Participant names and codes that the page writes back out. LoadInfo sets them from the
        /// stored lists with the outer commas stripped, and each postback handler sets them from
        /// the posted txtname and txtusername fields.
        /// </summary>
        protected string strReUserName="";
        protected string strReUserCode="";
        private System.Web.HttpCookie myUserCode = null;
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
		private	System.Web.HttpCookie myUserStyle=null;
		protected System.Web.UI.WebControls.Label labTip;
        protected System.Web.UI.WebControls.TextBox txtPlanName;
        protected System.Web.UI.WebControls.TextBox txtPlanMemo;
        protected System.Web.UI.WebControls.RadioButtonList RBLStudyType;
        protected System.Web.UI.WebControls.DropDownList DDLType;
        protected System.Web.UI.WebControls.DropDownList DDLStudyDoc;
        protected System.Web.UI.WebControls.TextBox txtLongTime;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.DropDownList DDLStartH;
        protected System.Web.UI.WebControls.DropDownList DDLStartM;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.DropDownList DDLEndH;
        protected System.Web.UI.WebControls.DropDownList DDLEndM;
        protected System.Web.UI.WebControls.ImageButton ImgButEdit;
        protected System.Web.UI.WebControls.TextBox txtStudyFen;
        private PublicFun objFun=new PublicFun();
        /// <summary>
        /// Plan ID from the ID query value, where 0 means a new plan. After an insert it is
        /// replaced by the RetrunExecute result so the follow-up rows point at the new plan.
        /// </summary>
        private int strID=0;
        /// <summary>
        /// Permission flags default to "N", and only a value of "Y" grants the permission. They are
        /// fields, so Page_Load reloads them on every request, postbacks included.
        /// </summary>
        private string strAddPower="N";
        private string strManagPower="N";

		private void Page_Load(object sender,System.EventArgs e)
		{
			// Each new HttpCookie is replaced at once by the request cookie, so a field ends up
			// null when its cookie is absent. Only the user code cookie is checked, and the other
			// four are decoded on the assumption that they are present.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			if (myUserCode == null || myUserCode.Value=="")
			{
				// With no user code, the script sends the top frame to Index.htm, and Response.End
				// stops the rest of the request.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
				// The ID query value must be present and must parse as an integer, or
				// Convert.ToInt32 throws before any permission lookup.
				strID=Convert.ToInt32(Request["ID"].ToString());
				// SqlText doubles any quote in the cookie value so it stays inside the string
				// literal. Only the ManagText or AddText column of the matched row is read.
				strManagPower=objFun.GetValues("select ManagText from UserPower where UserCode='"+SqlText(myUserCode.Value)+"'","ManagText");
				strAddPower=objFun.GetValues("select AddText from UserPower where UserCode='"+SqlText(myUserCode.Value)+"'","AddText");

				if (!Page.IsPostBack)
				{
					// Without either permission the save button is hidden and an alert is written,
					// but the rest of the page still loads.
					if(strAddPower!="Y" && strManagPower!="Y")
					{
						ImgButEdit.Visible=false;
                        Response.Write("<script>alert('制定学习计划任务权限未开放！')</script>");
					}
					else
						ImgButEdit.Visible=true;

					// The start date defaults to today and the end date to 30 days later, in the
					// server culture's short date format. LoadInfo overwrites both for an existing
					// plan.
					txtStartDate.Text=DateTime.Now.ToShortDateString();
					txtEndDate.Text=DateTime.Now.AddDays(30).ToShortDateString();
					if(strID!=0)
						LoadInfo();
				}
			}
		}

		private void LoadInfo()
		{
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn =new SqlConnection(strConn);
			objConn.Open();
			// strID is an int, so the concatenation adds only digits to the query.
			SqlCommand objCmd=new SqlCommand("select StudyFen,PlanName,PlanMemo,StudyUserCode,StudyUserName,StudyType,StudyDocID,StudyLongTime,PlanStartTime,PlanEndTime from StudyPlanInfo where ID="+strID,objConn);
			// With CloseConnection, closing the reader also closes the connection. The finally
			// block closes both either way.
			SqlDataReader objRead=objCmd.ExecuteReader(CommandBehavior.CloseConnection);
			try
			{
                if (objRead.Read())
                {
                    txtStudyFen.Text = objRead["StudyFen"].ToString();
                    // Keeps the text before the last space of the stored datetime, which is the
                    // date part. The hour and minute are restored separately through the four
                    // dropdowns.
                    txtStartDate.Text = objRead["PlanStartTime"].ToString().Substring(0, objRead["PlanStartTime"].ToString().LastIndexOf(" "));
                    txtEndDate.Text = objRead["PlanEndTime"].ToString().Substring(0, objRead["PlanEndTime"].ToString().LastIndexOf(" "));
                    DateTime dtStart = Convert.ToDateTime(objRead["PlanStartTime"]), dtEnd = Convert.ToDateTime(objRead["PlanEndTime"]);
                    // The HH and mm formats give zero-padded text, for example 8:05 gives 08 and
                    // 05, so the dropdown item values must be padded the same way. When no item
                    // matches, FindByValue returns null and the index becomes -1, which clears the
                    // selection.
                    DDLStartH.SelectedIndex = DDLStartH.Items.IndexOf(DDLStartH.Items.FindByValue(dtStart.ToString("HH")));
                    DDLStartM.SelectedIndex = DDLStartM.Items.IndexOf(DDLStartM.Items.FindByValue(dtStart.ToString("mm")));
                    DDLEndH.SelectedIndex = DDLEndH.Items.IndexOf(DDLEndH.Items.FindByValue(dtEnd.ToString("HH")));
                    DDLEndM.SelectedIndex = DDLEndM.Items.IndexOf(DDLEndM.Items.FindByValue(dtEnd.ToString("mm")));
                    txtPlanName.Text = objRead["PlanName"].ToString();
                    txtLongTime.Text = objRead["StudyLongTime"].ToString();
                    txtPlanMemo.Text = objRead["PlanMemo"].ToString();
                    // Selections are cleared first so that setting Selected on the stored items
                    // cannot leave two items selected in a single-select list.
                    RBLStudyType.SelectedIndex = -1;
                    DDLStudyDoc.SelectedIndex = -1;
                    DDLType.SelectedIndex = -1;
                    // The radio item must be selected before LoadTypeList is called, because that
                    // method branches on RBLStudyType.SelectedItem.
                    RBLStudyType.Items.FindByValue(objRead["StudyType"].ToString()).Selected = true;
                    this.LoadTypeList(objRead["StudyDocID"].ToString());
                    // Stored lists look like ",a,b,", and Substring(1, Length - 2) drops one
                    // character at each end to give a,b. A value shorter than two characters
                    // throws, and the empty catch then leaves the rest of the fields unset. The
                    // ViewState copies are the old lists that the save handler compares against.
                    strReUserName = objRead["StudyUserName"].ToString().Substring(1, objRead["StudyUserName"].ToString().Length - 2);
                    strReUserCode = objRead["StudyUserCode"].ToString().Substring(1, objRead["StudyUserCode"].ToString().Length - 2);
                    ViewState["UserName"] = strReUserName;
                    ViewState["UserCode"] = strReUserCode;
                    DDLStudyDoc.Items.FindByValue(objRead["StudyDocID"].ToString()).Selected = true;
                }
			}
			catch{}
			finally
			{
				objRead.Close();
				objConn.Close();
				objConn.Dispose();
			}
		}

		/// <summary>
		/// Switching between the two study types reloads the categories with no document
		/// preselected ("0"). It also copies the posted participant fields back so they are written
		/// out again, which means the form must post txtusername and txtname.
		/// </summary>
		private void RBLStudyType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            this.LoadTypeList("0");
            strReUserCode = Request.Form["txtusername"].ToString();
            strReUserName = Request.Form["txtname"].ToString();
		}

		private void DDLType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // A category change rebinds only the document list and keeps the participants as
            // posted.
            this.LoadStudyList("0");
            strReUserCode = Request.Form["txtusername"].ToString();
            strReUserName = Request.Form["txtname"].ToString();
		}

        /// <summary>
        /// Type "A" draws categories from SubjectType, and any other value draws them from
        /// LessionType. GetType is called once for each granted permission, "N" for add and then
        /// "Y" for manage, so a user with both gets two calls. After that, the document list is
        /// built for strDocID.
        /// </summary>
        private void LoadTypeList(string strDocID)
        {
            if (RBLStudyType.SelectedItem.Value == "A")
            {
                if(strAddPower.Trim()=="Y")
                     objFun.GetType(DDLType, "SubjectType", myUserCode.Value, "N");
                if(strManagPower.Trim()=="Y")
                     objFun.GetType(DDLType, "SubjectType", myUserCode.Value, "Y");
            }
            else
            {
                if (strAddPower.Trim() == "Y")
                    objFun.GetType(DDLType, "LessionType", myUserCode.Value, "N");
                if (strManagPower.Trim() == "Y")
                    objFun.GetType(DDLType, "LessionType", myUserCode.Value, "Y");
            }
            this.LoadStudyList(strDocID);
        }
        /// <summary>
        /// A strDocID other than "0" looks up that document's category and selects it in DDLType
        /// before binding. Documents are bound only when a category is selected, ordered by
        /// SortInfo and then ID. Any exception, including a null returned by FindByValue, is
        /// swallowed and leaves the lists as far as they got.
        /// </summary>
        private void LoadStudyList(string strDocID)
        {
            try
            {
                if (RBLStudyType.SelectedItem.Value == "A")
                {
                    if (strDocID.Trim() != "0")
                    {
                        string SSubjectType = objFun.GetValues("select SubjectTypeID from BookInfo where ID=" + strDocID, "SubjectTypeID");
                        DDLType.SelectedIndex = -1;
                        DDLType.Items.FindByValue(SSubjectType).Selected = true;
                    }
                    if (DDLType.SelectedIndex != -1)
                    {
                        DDLStudyDoc.DataTextField = "SubjectName";
                        DDLStudyDoc.DataValueField = "ID";
                        // Convert.ToInt32 turns the selected value into a number, so only digits
                        // reach the query text. Non-numeric input throws into the empty catch.
                        DDLStudyDoc.DataSource = objFun.RetrunDataView("select ID,SubjectName from BookInfo where SubjectTypeID=" + Convert.ToInt32(DDLType.SelectedItem.Value) + " order by SortInfo,ID");
                        DDLStudyDoc.DataBind();
                        if (strDocID != "0")
                        {
                            DDLStudyDoc.SelectedIndex = -1;
                            DDLStudyDoc.Items.FindByValue(strDocID).Selected = true;
                        }
                    }
                }
                else
                {
                    if (strDocID.Trim() != "0")
                    {
                        string SLessionType = objFun.GetValues("select LessionTypeID from LessionInfo where ID=" + strDocID, "LessionTypeID");
                        DDLType.SelectedIndex = -1;
                        DDLType.Items.FindByValue(SLessionType).Selected = true;
                    }
                    if (DDLType.SelectedIndex != -1)
                    {
                        DDLStudyDoc.DataTextField = "LessionName";
                        DDLStudyDoc.DataValueField = "ID";
                        DDLStudyDoc.DataSource = objFun.RetrunDataView("select ID,LessionName from LessionInfo where LessionTypeID=" + Convert.ToInt32(DDLType.SelectedItem.Value) + " order by SortInfo,ID");
                        DDLStudyDoc.DataBind();
                        if (strDocID != "0")
                        {
                            DDLStudyDoc.SelectedIndex = -1;
                            DDLStudyDoc.Items.FindByValue(strDocID).Selected = true;
                        }
                    }
                }
            }
            catch { }
		}

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null gives an empty string.
        /// </summary>
        private static string SqlText(string strValue)
        {
            if (strValue == null)
                return "";
            return strValue.Replace("'", "''");
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
		/// before those events fire.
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
			this.RBLStudyType.SelectedIndexChanged += new System.EventHandler(this.RBLStudyType_SelectedIndexChanged);
			this.DDLType.SelectedIndexChanged += new System.EventHandler(this.DDLType_SelectedIndexChanged);
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The checks run in order and stop at the first failure: name, study type, duration,
		/// participants, then document. Each failure alerts and copies the posted participants into
		/// strReUserCode and strReUserName so the page writes them back out.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string strRUserCode = "",strRUserName="";

            strRUserCode = Request.Form["txtusername"].ToString();
            strRUserName = Request.Form["txtname"].ToString();
            if (txtPlanName.Text.Trim()=="")
            {
                Response.Write("<script>alert('请输入学习计划任务名称！')</script>");
                strReUserCode = strRUserCode;
                strReUserName = strRUserName;
            }
            else if (RBLStudyType.SelectedIndex == -1)
            {
                Response.Write("<script>alert('请选择学习任务类别信息！')</script>");
                strReUserCode = strRUserCode;
                strReUserName = strRUserName;          
            }
            else if (txtLongTime.Text.Trim()=="")
            {
                Response.Write("<script>alert('请输入要求学习时长信息！')</script>");
                strReUserCode = strRUserCode;
                strReUserName = strRUserName;
            }
            else
            {
                double iLongTime=0;
                try
                {
                    // The parse uses the current culture. Zero or unparseable text is rejected
                    // with an early return, while negative values pass.
                    iLongTime=Convert.ToDouble(txtLongTime.Text.Trim());
                    if (iLongTime == 0)
                    {
                        Response.Write("<script>alert('请输入要求合法的学习时长信息！')</script>");
                        strReUserCode = strRUserCode;
                        strReUserName = strRUserName;          
                        return;
                    }
                }
                catch
                {
                    Response.Write("<script>alert('请输入要求合法的学习时长信息！')</script>");
                    strReUserCode = strRUserCode;
                    strReUserName = strRUserName;          
                    return;
                }

                if (strRUserCode.Trim() == "")
                {
                    Response.Write("<script>alert('请选择参加学习人员信息！')</script>");
                    strReUserCode = strRUserCode;
                    strReUserName = strRUserName;
                }
                else
                {
                    // An empty score is saved as "0".
                    if (txtStudyFen.Text.Trim()=="")
                        txtStudyFen.Text="0";

                    String strStartTime,strEndTime;
                    // Builds a time text such as "<date> 08:30:00" from the date box and the
                    // padded hour and minute values. It is quoted as text in the SQL.
                    strStartTime = txtStartDate.Text.Trim() + " " + DDLStartH.SelectedItem.Value + ":" + DDLStartM.SelectedItem.Value+":00";
                    strEndTime = txtEndDate.Text.Trim() + " " + DDLEndH.SelectedItem.Value + ":" + DDLEndM.SelectedItem.Value+":00";
                    // The document list can be empty when no category is selected, so SelectedItem
                    // is null here.
                    if (DDLStudyDoc.SelectedItem == null)
                    {
                        Response.Write("<script>alert('请选择学习任务类别信息！')</script>");
                        strReUserCode = strRUserCode;
                        strReUserName = strRUserName;
                        return;
                    }
                    string strBody="";
                    if (strID!=0)
                    {//修改
                        // Diffs the new list against the old list kept in ViewState. Both lists
                        // are wrapped in commas, and every code found in both is removed from
                        // both. For example, with old a,b and new b,c, the added list ",b,c,"
                        // becomes ",c," and the removed list ",a,b," becomes ",a,". Names are
                        // removed by the same index j as codes, which relies on the old name and
                        // code lists lining up.
                        String[] UserCode=strRUserCode.Split(',');
                        String[] UserName=strRUserName.Split(',');

                        String[] ReUserName=ViewState["UserName"].ToString().Split(',');
                        String[] ReUserCode=ViewState["UserCode"].ToString().Split(',');
                        string newReUserCode=","+strRUserCode+",";
                        string newReUserName=","+strRUserName+",";

                        string newRUSerCode=ViewState["UserCode"].ToString();
                        string newRUSerName=ViewState["UserName"].ToString();
                        newRUSerCode=","+newRUSerCode+",";
                        newRUSerName=","+newRUSerName+",";
                        for(int i=0;i < UserCode.Length;i++)
                        {
                            for(int j=0;j < ReUserCode.Length;j++)
                                if (UserCode[i].Trim() == ReUserCode[j].Trim())
                                {
                                    // Replacing ",x," with a single comma keeps the neighbouring
                                    // separators, so the next code can still be matched.
                                    newReUserCode=newReUserCode.Replace(","+ReUserCode[j].Trim()+",",",");
                                    newReUserName=newReUserName.Replace(","+ReUserName[j].Trim()+",",",");
                                    newRUSerCode=newRUSerCode.Replace(","+ReUserCode[j].Trim()+",",",");
                                    newRUSerName=newRUSerName.Replace(","+ReUserName[j].Trim()+",",",");
                                }
                        }
                        // The update rewrites every field, sets IsCheck to 'Y', empties CheckMan,
                        // and records the current user and time. In the memo, single quotes are
                        // swapped for a full-width quote rather than doubled.
                        strBody="update StudyPlanInfo set  StudyFen='"+SqlText(txtStudyFen.Text.Trim())+"',PlanName='"+SqlText(txtPlanName.Text.Trim())+"',PlanMemo='"+txtPlanMemo.Text.Trim().Replace("'","‘")+"',StudyUserCode=',"+SqlText(strRUserCode)+",',StudyUserName=',"+SqlText(strRUserName)+",',";
                        strBody=strBody+"StudyType='"+SqlText(RBLStudyType.SelectedItem.Value)+"',StudyDocID="+Convert.ToInt32(DDLStudyDoc.SelectedItem.Value)+",StudyLongTime="+iLongTime.ToString(CultureInfo.InvariantCulture)+",";
                        strBody=strBody+"PlanStartTime='"+SqlText(strStartTime)+"',PlanEndTime='"+SqlText(strEndTime)+"',IsCheck='Y',CheckMan='',InputMan='"+SqlText(myUserCode.Value)+"',InputTime='"+DateTime.Now.ToString()+"' where ID="+strID;
                        objFun.ExecuteSql(strBody);

                        // The marker text in a list stands for every UserInfo row with Flag 'A'.
                        // Moving to that marker from a plain list adds the missing users. When
                        // both the old and new lists hold the marker, nothing is changed.
                        bool bAllNew=strRUserCode.IndexOf("所有人员") > -1;
                        bool bAllOld=ViewState["UserCode"].ToString().IndexOf("所有人员") > -1;
                        if (bAllNew)
                        {
                            if (!bAllOld)
                            {
                                // The SysTip insert must run before the StudyUser insert in this
                                // batch. Its NOT IN filter reads StudyUser, so if the order were
                                // reversed it would find every user already enrolled and send no
                                // tips.
                                strBody="Insert into SysTip(InfoTitle,InfoURL,InputTime,GetNumber,SendNumber,FormTable,FormID) select '<font color=red>学习任务:</font>您有最新的学习任务信息！','StudyInfo/FrmStudyList.aspx','"+DateTime.Now.ToString()+"',UserCode,'"+SqlText(myUserName.Value)+"','StudyPlanInfo',"+strID+" from UserInfo where Flag='A' and UserCode not in (select UserCode from StudyUser where PlanID="+strID+")";
                                strBody=strBody+";insert into StudyUser(UserCode,PlanID,PlanName,CountTime,LoginIP,LastDate) select UserCode,"+strID+",'"+SqlText(txtPlanName.Text.Trim())+"',0,'','1900-01-01' from UserInfo where Flag='A' and UserCode not in (select UserCode from StudyUser where PlanID="+strID+")";
                                objFun.ExecuteSql(strBody);
                            }
                        }
                        else if (bAllOld)
                        {
                            // Starting strKeep with '' keeps the NOT IN list valid even when no
                            // codes were posted. With an empty list, every row for the plan is
                            // deleted.
                            string strKeep="''";
                            for(int i=0;i < UserCode.Length;i++)
                                if (UserCode[i].Trim() != "")
                                    strKeep=strKeep+",'"+SqlText(UserCode[i].Trim())+"'";
                            strBody="delete UserStudyFen where FormID="+strID+" and ExamOrStudy='S' and UserCode not in ("+strKeep+");";
                            strBody=strBody+"delete from SysTip where FormTable='StudyPlanInfo' and FormID="+strID+" and GetNumber not in ("+strKeep+");";
                            strBody=strBody+"delete from StudyUser where PlanID="+strID+" and UserCode not in ("+strKeep+")";
                            objFun.ExecuteSql(strBody);
                            for(int i=0;i < UserCode.Length;i++)
                                if (UserCode[i].Trim() != "")
                                {
                                    // The NOT EXISTS guard skips users who are already enrolled.
                                    // The tip again goes first, because the following StudyUser
                                    // insert would make the guard fail.
                                    strBody="Insert into SysTip(InfoTitle,InfoURL,InputTime,GetNumber,SendNumber,FormTable,FormID) select '<font color=red>学习任务:</font>您有最新的学习任务信息！','StudyInfo/FrmStudyList.aspx','"+DateTime.Now.ToString()+"','"+SqlText(UserCode[i].Trim())+"','"+SqlText(myUserName.Value)+"','StudyPlanInfo',"+strID+" where not exists(select UserCode from StudyUser where UserCode='"+SqlText(UserCode[i].Trim())+"' and PlanID="+strID+")";
                                    strBody=strBody+";insert into StudyUser(UserCode,PlanID,PlanName,CountTime,LoginIP,LastDate) select '"+SqlText(UserCode[i].Trim())+"',"+strID+",'"+SqlText(txtPlanName.Text.Trim())+"',0,'','1900-01-01' where not exists(select UserCode from StudyUser where UserCode='"+SqlText(UserCode[i].Trim())+"' and PlanID="+strID+")";
                                    objFun.ExecuteSql(strBody);
                                }
                        }
                        else
                        {
                        // Neither list holds the marker, so only the diff is applied: added codes
                        // get a tip and a StudyUser row, and removed codes lose their score, tip
                        // and StudyUser rows.
                        String[] NewUserCode=newReUserCode.Split(',');
                        for(int i=0;i < NewUserCode.Length;i++)
                            if (NewUserCode[i].Trim() != "")
                            {
                                strBody="Insert into SysTip(InfoTitle,InfoURL,InputTime,GetNumber,SendNumber,FormTable,FormID) values('<font color=red>学习任务:</font>您有最新的学习任务信息！','StudyInfo/FrmStudyList.aspx','"+DateTime.Now.ToString()+"','"+SqlText(NewUserCode[i].Trim())+"','"+SqlText(myUserName.Value)+"','StudyPlanInfo',"+strID+")";
                                strBody=strBody+";insert into StudyUser(UserCode,PlanID,PlanName,CountTime,LoginIP,LastDate) values('"+SqlText(NewUserCode[i].Trim())+"',"+strID+",'"+SqlText(txtPlanName.Text.Trim())+"',0,'','')";
                                objFun.ExecuteSql(strBody);
                            }

                        String[] UserCodes=newRUSerCode.Split(',');
                        for(int i=0;i < UserCodes.Length;i++)
                            if (UserCodes[i].Trim() != "")
                            {
                                strBody="delete UserStudyFen where UserCode='"+SqlText(UserCodes[i].Trim())+"' and FormID="+strID+" and ExamOrStudy='S';";
                                strBody=strBody+"delete from SysTip where FormTable='StudyPlanInfo' and GetNumber='"+SqlText(UserCodes[i].Trim())+"' and FormID="+strID+";";
                                strBody=strBody+"delete from StudyUser where UserCode='"+SqlText(UserCodes[i].Trim())+"' and PlanID="+strID+"";
                                objFun.ExecuteSql(strBody);
                            }
                        }

                    }
                    else
                    {
                        // The new row stores the participant lists wrapped in commas, the same
                        // form that LoadInfo strips and that the edit diff expects.
                        strBody="insert into StudyPlanInfo(StudyFen,PlanName,PlanMemo,StudyUserCode,StudyUserName,StudyType,StudyDocID,StudyLongTime,PlanStartTime,PlanEndTime,IsCheck,CheckMan,InputMan,InputTime) values(";
                        strBody=strBody+"'"+SqlText(txtStudyFen.Text.Trim())+"','"+SqlText(txtPlanName.Text.Trim())+"','"+txtPlanMemo.Text.Trim().Replace("'","‘")+"',',"+SqlText(strRUserCode)+",',',"+SqlText(strRUserName)+",','"+SqlText(RBLStudyType.SelectedItem.Value)+"',"+Convert.ToInt32(DDLStudyDoc.SelectedItem.Value)+","+iLongTime.ToString(CultureInfo.InvariantCulture)+",";
                        strBody=strBody+"'"+SqlText(strStartTime.Trim())+"','"+SqlText(strEndTime.Trim())+"','Y','','"+SqlText(myUserCode.Value)+"','"+DateTime.Now.ToString()+"')";
                        // The RetrunExecute result is used as the new plan's ID in the tip and
                        // enrollment rows that follow.
                        strID=objFun.RetrunExecute(strBody);
                        // With the marker, one set-based batch covers all Flag 'A' users.
                        // Otherwise each non-empty posted code gets its own tip and StudyUser row.
                        if (strRUserCode.IndexOf("所有人员") > -1)
                        {
                            strBody="Insert into SysTip(InfoTitle,InfoURL,InputTime,GetNumber,SendNumber,FormTable,FormID) select '<font color=red>学习任务:</font>您有最新的学习任务信息！','StudyInfo/FrmStudyList.aspx','"+DateTime.Now.ToString()+"',UserCode,'"+SqlText(myUserName.Value)+"','StudyPlanInfo',"+strID+" from UserInfo where Flag='A'";
                            strBody=strBody+";insert into StudyUser(UserCode,PlanID,PlanName,CountTime,LoginIP,LastDate) select UserCode,"+strID+",'"+SqlText(txtPlanName.Text.Trim())+"',0,'','' from UserInfo where Flag='A'";
                            objFun.ExecuteSql(strBody);
                        }
                        else
                        {
                            String[] UserCode=strRUserCode.Split(',');
                            for(int i=0;i < UserCode.Length;i++)
                                if (UserCode[i].Trim() != "")
                                {
                                    strBody="Insert into SysTip(InfoTitle,InfoURL,InputTime,GetNumber,SendNumber,FormTable,FormID) values('<font color=red>学习任务:</font>您有最新的学习任务信息！','StudyInfo/FrmStudyList.aspx','"+DateTime.Now.ToString()+"','"+SqlText(UserCode[i].Trim())+"','"+SqlText(myUserName.Value)+"','StudyPlanInfo',"+strID+")";
                                    strBody=strBody+";insert into StudyUser(UserCode,PlanID,PlanName,CountTime,LoginIP,LastDate) values('"+SqlText(UserCode[i].Trim())+"',"+strID+",'"+SqlText(txtPlanName.Text.Trim())+"',0,'','')";
                                    objFun.ExecuteSql(strBody);
                                }
                        }
                    }
                    // This point is reached only after a successful save. The script alerts,
                    // assigns PlanList.aspx to the opener's document URL, and closes this window.
                    Response.Write("<script>alert('提交学习计划任务操作成功！')</script>");
                    Response.Write("<script language=javascript>");
                    Response.Write("window.opener.document.URL='PlanList.aspx';self.close();");
                    Response.Write("</script>");
                }
            }
		}

	}
}
