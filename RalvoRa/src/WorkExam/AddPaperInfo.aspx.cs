/*
 * Gathers the basic settings of an evaluation paper, saves them as a new WorkPaperInfo row plus a
 * matching WorkPaperData row, and then moves on to AddWorkExamReule.aspx. The settings are the
 * name, subjects, knowledge points, question count, memo, chosen questions and validity period.
 * Page_Load checks the login cookie and the AddPaper permission. On first load it fills the form
 * from an existing paper (through LoadPaperInfo) or from Session values saved before a trip to
 * ChooseRubricInfo.aspx. On postback it reloads the subject and knowledge-point fields from hidden
 * form inputs, which the click handlers then validate and use.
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

	/// <summary>
	///调查测评卷信息
	/// </summary>
	public class AddPaperInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image  ImageManagPaper;
		protected System.Web.UI.WebControls.Label labPaperBaseTip;
		protected System.Web.UI.WebControls.Label labExamNameTip;
		protected System.Web.UI.WebControls.TextBox txtExamName;
		protected System.Web.UI.WebControls.Label labSubjectNameTip;
		protected System.Web.UI.WebControls.Label labLoreNameTip;
		protected System.Web.UI.WebControls.Label labPaperInfoTip;
		protected System.Web.UI.WebControls.Label labPaperRubric;
		protected System.Web.UI.WebControls.Label labRubricATip;
		protected System.Web.UI.WebControls.TextBox txtRubricASum;
		protected System.Web.UI.WebControls.Label labRubricASumTip;
		protected System.Web.UI.WebControls.TextBox txtRubricAMemo;
		protected System.Web.UI.WebControls.TextBox txtRubricDocAA;
		protected System.Web.UI.WebControls.LinkButton LBChooseA;
		protected System.Web.UI.WebControls.Label labPaperTimeTip;
		protected System.Web.UI.WebControls.Label labPaperUseDate;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.DropDownList DDLStartH;
		protected System.Web.UI.WebControls.DropDownList DDLStartM;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList DDLEndH;
		protected System.Web.UI.WebControls.DropDownList DDLEndM;
        protected System.Web.UI.WebControls.ImageButton ImgButNext;
        protected System.Web.UI.WebControls.ImageButton ImgButGetRubricNum;
        protected System.Web.UI.WebControls.Label labSumA;
		/// <summary>
		/// Filled from request cookies in Page_Load; every handler compares myUserStyle.Value with
		/// "Y" to choose between the ConvertGBBig form of a message and the plain message.
		/// </summary>
		HttpCookie myUserCode=null,myUserName=null,myUserSex=null,myDeptID=null,myUserStyle=null;
        PublicFun objFun = new PublicFun();
		/// <summary>
		/// "0" means a new paper; any other value is the ID of an existing paper that LoadPaperInfo
		/// reads.
		/// </summary>
		string strID="0";
		/// <summary>
		/// Protected so the page markup can reach these four selection values; they are refilled on
		/// every request, from Session or the database on first load and from hidden form fields on
		/// postback.
		/// </summary>
		protected string strLoreName="";
		protected string strLoreValue="";
		protected string strSubjectName="";
		protected string strSubjectID="";
		/// <summary>
		/// Replaced in Page_Load by the UserPower.AddPaper value; only "Y" leaves ImgButNext
		/// visible.
		/// </summary>
		string strPower="N";
		//初始页面设置
		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得管理员信息
			myUserCode=new HttpCookie("ExamUserCode");
			// Request.Cookies returns null for an absent cookie, replacing the HttpCookie created
			// just above; only myUserCode is checked for null below.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			//没有登录则跳转到登录页面
			if(myUserCode == null || myUserCode.Value=="")
			{
				// The script sends the top frame to Index.htm, and Response.End stops the request
				// so no event handler runs.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are stored URL-encoded; decoding them in place lets later
				// comparisons, such as myUserStyle.Value == "Y", see plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
                strID = Request.QueryString["ID"];
				//判断类型参数大小
				if(strID==null)strID="0";
				if(strID=="")strID="0";
				//判断是否有操作权限
				strPower=objFun.GetValues("select AddPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","AddPaper");
				// The permission lookup above runs on every request, but the form is filled and
				// the permission alert shown only on the first load.
				if(!IsPostBack)
				{
                    if (objFun.CheckInfo() != "Yes") Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        // Default validity period: start today, end seven days later.
                        txtStartDate.Text = DateTime.Now.ToShortDateString();
                        txtEndDate.Text = DateTime.Now.AddDays(7).ToShortDateString();
                        // A browser-side confirm; returning false cancels the postback before
                        // ImgButNext_Click runs.
                        ImgButNext.Attributes.Add("onclick", "javascript:{if(confirm('确定试卷参数定义无误吗？')==false) return false;}");
                        //权限表示
                        if (strPower != "Y")
                        {
                            //判断语言风格
                            if (myUserStyle.Value == "Y")
                            {
                                Response.Write("<script>alert('" + objFun.ConvertGBBig("定义组合试卷权限未开放") + "！')</script>");
                                ImgButNext.Visible = false;
                            }
                            else
                            {
                                Response.Write("<script>alert('定义组合试卷权限未开放！')</script>");
                                ImgButNext.Visible = false;
                            }
                        }
                        else
                            ImgButNext.Visible = true;
                        //单项录入试卷
                        if (strID != "0")
                            LoadPaperInfo();
                        else
                        {
                            // Convert.ToString turns a missing Session key (null) into "", so only
                            // values that LBChooseA_Click stored before leaving are restored.
                            if (Convert.ToString(Session["PaperName"]) != "")
                                txtExamName.Text = Session["PaperName"].ToString();
                            //科目编号初始
                            if (Convert.ToString(Session["SubjectName"]) != "")
                            {
                                strSubjectName = Session["SubjectName"].ToString();
                                // SubjectID is read only when SubjectName is set, because
                                // LBChooseA_Click stores the two together.
                                strSubjectID = Session["SubjectID"].ToString();
                            }
                            //防止窗口状态点左右按钮失去当前数据
                            if (Convert.ToString(Session["LoreName"]) != "")
                            {
                                strLoreName = Session["LoreName"].ToString();
                                strLoreValue = Session["LoreValue"].ToString();
                            }
                            if (Convert.ToString(Session["RubricASum"]) != "")
                                txtRubricASum.Text = Session["RubricASum"].ToString();
                            if (Convert.ToString(Session["RubricAMemo"]) != "")
                                txtRubricAMemo.Text = Session["RubricAMemo"].ToString();
                            if (Convert.ToString(Session["ChooseARubric"]) != "")
                                txtRubricDocAA.Text = Convert.ToString(Session["ChooseARubric"]);
                        }
                    }
				}
				else//页面内容刷新判断 
				{
					// Request.Form returns null for an absent field, so each ToString call here
					// throws if its hidden input is not posted.
					strLoreName=Request.Form["txtLoreName"].ToString().Trim();
					strLoreValue=Request.Form["txtLoreValue"].ToString().Trim();
					//带回学科后按钮
					strSubjectName=Request.Form["txtSubjectName"].ToString().Trim();
					strSubjectID=Request.Form["txtSubjectID"].ToString().Trim();
				}
			}
		}
		//更改试卷初始化
		private void LoadPaperInfo()
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			// Joins the paper with its WorkPaperData row so RubricS, the chosen question list,
			// comes back with the header fields; only the first row is read.
			SqlCommand myCommand=new SqlCommand("select a.*,b.RubricS from WorkPaperInfo a,WorkPaperData b where a.ID=b.PaperID and a.ID=@ID",myConn);
			myCommand.Parameters.AddWithValue("@ID",strID);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection );
			if(myReader.Read())
			{
				txtExamName.Text=myReader["ExamName"].ToString();
				// LoreDist is stored '#'-separated and turned into the comma list the form uses;
				// name and value get the same list.
				strLoreName=myReader["LoreDist"].ToString().Replace("#",",");
				strLoreValue=myReader["LoreDist"].ToString().Replace("#",",");
				// Subjects are stored with '、' between them; for example, "A、B" is shown as "A,B".
				strSubjectName=myReader["SubjectName"].ToString().Replace("、",",");
				//查询科目编号
				string strSQL="";
				string tpOutId=myReader["SubjectName"].ToString();
				// Builds an OR filter: "A、B" gives " SubjectName='A' or SubjectName='B'", with
				// quotes doubled inside each name.
				string[] TempTest=tpOutId.Split('、');
				for(int i=0;i<TempTest.Length;i++)
				{
					if(strSQL.Trim()=="")
						strSQL=" SubjectName='"+TempTest[i].Trim().Replace("'","''")+"'";
					else
						strSQL=strSQL+" or SubjectName='"+TempTest[i].Trim().Replace("'","''")+"'";
					if(strSQL.Trim()=="")
						strSQL=" ID<>0";
				}
				// The SubjectInfo IDs for those names go into strSubjectID, which both click
				// handlers require to be non-empty.
				strSubjectID=objFun.GetValues("select ID from SubjectInfo where ID<>0 and ("+strSQL+")");
				//选择题
				string[] RubricCount=myReader["RubricDist"].ToString().Split('#');
				string[] MemoInfo=myReader["MemoDist"].ToString().Split('#');
				txtRubricASum.Text=RubricCount[0].ToString();
				txtRubricAMemo.Text=MemoInfo[0].ToString();
				txtRubricDocAA.Text=myReader["RubricS"].ToString();
				// The validity period is reset to the default rather than taken from the stored
				// paper.
				txtStartDate.Text=DateTime.Now.ToShortDateString();
				txtEndDate.Text=DateTime.Now.AddDays(7).ToShortDateString();
			}
			// The reader was opened with CloseConnection, so closing it also closes myConn.
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
		}

		//初始化代码
		override protected void OnInit(EventArgs e)
		{
			// Handlers are attached before base.OnInit so that Page_Load and the click events are
			// wired before they fire.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.ImgButGetRubricNum.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButGetRubricNum_Click);
			this.LBChooseA.Click += new System.EventHandler(this.LBChooseA_Click);
			this.ImgButNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		//组织试题
		private void ImgButNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSQL="";
			int RubricACount=0;
			DateTime dtStart,dtEnd;
			// Checks run in order, and the first failure writes an alert and stops: name, subject,
			// question count, chosen questions, knowledge points, then dates.
			if(txtExamName.Text.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入考试名称")+"！')</script>");
				else
					Response.Write("<script>alert('请输入考试名称！')</script>");
			}
			else if(strSubjectID.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择考试科目")+"！')</script>");
				else
					Response.Write("<script>alert('请选择考试科目！')</script>");
			}
			else if(txtRubricASum.Text.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入测评试题数")+"！')</script>");
				else
					Response.Write("<script>alert('请输入测评试题数！')</script>");
			}
			else
			{
				try
				{
					// Non-numeric or out-of-range text throws; the handler alerts and returns.
					RubricACount=Convert.ToInt32(txtRubricASum.Text.Trim());
				}
				catch
				{
					Response.Write("<script>alert('测评试题数输入不合法！')</script>");
					return;
				}
				// A count of 0 is accepted without chosen questions; any other count needs
				// txtRubricDocAA filled.
				if(RubricACount!=0)
				{
					if(txtRubricDocAA.Text=="")
					{
						Response.Write("<script>alert('请选择测评试题！')</script>");
						return;
					}
				}
				if(strLoreName.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择知识点信息")+"！')</script>");
					else
						Response.Write("<script>alert('请选择知识点信息！')</script>");
				}
				else if(!DateTime.TryParse(txtStartDate.Text,out dtStart) || !DateTime.TryParse(txtEndDate.Text,out dtEnd) || dtStart>dtEnd)
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("考试有效期限不合法")+"！')</script>");
					else
						Response.Write("<script>alert('考试有效期限不合法！')</script>");
				}
				else
				{
					string strRubricCount=RubricACount.ToString();
					string strMemoCount=txtRubricAMemo.Text.Trim();
					// Appends the chosen hour and minute: with "08" and "30" selected, the result
					// is "<start date> 08:30:00".
					string strUseSDate=txtStartDate.Text.Trim()+" "+DDLStartH.SelectedItem.Value+":"+DDLStartM.SelectedItem.Value+":00";
					string strUseEDate=txtEndDate.Text.Trim()+" "+DDLEndH.SelectedItem.Value+":"+DDLEndM.SelectedItem.Value+":00";
					// The Session values used to restore the form are cleared before the insert,
					// so the next new paper starts blank.
					Session["PaperName"]="";
					Session["SubjectName"]="";
					Session["SubjectID"]="";
					Session["LoreName"]="";
					Session["LoreValue"]="";
					Session["RubricASum"]="";
					Session["RubricAMemo"]="";
					Session["ChooseARubric"]="";
					Session["RubricADoc"]="";
					strSQL="insert into WorkPaperInfo(ExamName,SubjectName,RubricDist,LoreDist,MemoDist,PaperStartTime,PaperEndTime,InputMan,InputTime)";
					// Commas go back to '、' for subjects and '#' for knowledge points, the reverse
					// of the conversion in LoadPaperInfo.
					strSQL=strSQL+" values('"+objFun.CheckString(txtExamName.Text)+"','"+strSubjectName.Trim().Replace(",","、").Replace("'","''");
					strSQL=strSQL+"','"+strRubricCount.Trim()+"'";
					strSQL=strSQL+",'"+strLoreName.Trim().Replace(",","#").Replace("'","''")+"','"+strMemoCount.Trim().Replace("'","''")+"','"+strUseSDate.Trim().Replace("'","''")+"','"+strUseEDate.Trim().Replace("'","''")+"','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToShortDateString()+"')";
					//返回自动编号
					int intPaperNumber=objFun.GetSqlID(strSQL);
					if(intPaperNumber!=0)
					{
						//初始化组卷表
						strSQL="Insert into WorkPaperData(PaperID,RubricS,RubricD,SortInfo,UserCode) values("+intPaperNumber;
						strSQL=strSQL+",'"+txtRubricDocAA.Text.Trim().Replace("'","''")+"','','ID','')";
						//保存数据
						if(objFun.ExecuteSql(strSQL)>0)
							Response.Redirect("AddWorkExamReule.aspx?ID="+intPaperNumber+"&Subject="+Server.HtmlEncode(strSubjectName.Trim())+"&ExamName="+Server.HtmlEncode(txtExamName.Text.Trim()));
						else
						{
							// Both rows for the new ID are deleted so a paper without its data row
							// is not left behind.
							strSQL="Delete from WorkPaperInfo where ID="+intPaperNumber+";Delete from WorkPaperData where PaperID="+intPaperNumber;			
							intPaperNumber=objFun.ExecuteSql(strSQL);
							//判断语言风格
							if(myUserStyle.Value=="Y")
								Response.Write("<script>alert('"+objFun.ConvertGBBig("新建测评试卷信息失败")+"！')</script>");
							else
								Response.Write("<script>alert('新建测评试卷信息失败！')</script>");
						}
					}
				}
			}
		}
		//组织科目的内容
		private void LBChooseA_Click(object sender, System.EventArgs e)
		{
			//判断科目内容
			if(strSubjectID.Trim()=="")
			{
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择考试科目")+"！')</script>");
				else
					Response.Write("<script>alert('请选择考试科目！')</script>");
			}
				//判断题目数量内容
			else
			{
				try
				{
					// The count must parse and be at least 1 before questions can be chosen.
					int intRubricSum2=Convert.ToInt32(txtRubricASum.Text.Trim());
					if(intRubricSum2<1)
					{
						Response.Write("<script>alert('单选题题数输入不合法！')</script>");
						return;
					}
				}
				catch
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("单选题题数输入不合法")+"！')</script>");
					else
						Response.Write("<script>alert('单选题题数输入不合法！')</script>");
					return;
				}
				if(strLoreName.Trim()=="")
				{
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择知识点信息")+"！')</script>");
					else
						Response.Write("<script>alert('请选择知识点信息！')</script>");
				}
					//判断正常后继续
				else
				{
					// These Session values are read back by Page_Load on the next first load, when
					// the user returns from ChooseRubricInfo.aspx.
					Session["PaperName"]=txtExamName.Text;
					Session["LoreValue"]=strLoreName;
					Session["LoreName"]=strLoreName;
					Session["SubjectName"]=strSubjectName;
					Session["SubjectID"]=strSubjectID;
					Session["RubricASum"]=txtRubricASum.Text;
					Session["RubricAMemo"]=txtRubricAMemo.Text;
					Session["RubricADoc"]=txtRubricDocAA.Text.Trim();
					// SumNum passes the requested count and RubricType=A limits the picker to type
					// A questions.
					Response.Redirect("ChooseRubricInfo.aspx?SubjectID="+Server.HtmlEncode(strSubjectID.Trim())+"&SumNum="+txtRubricASum.Text.Trim()+"&RubricType=A");
				}
			}
		}
		//计算试题数量
        private void LoadSaveRubricCount()
        {
            // Reads the hidden inputs directly, so the count reflects what was posted with this
            // click.
            strLoreName = Request.Form["txtLoreName"].ToString().Trim();
            strLoreValue = Request.Form["txtLoreValue"].ToString().Trim();
            strSubjectName = Request.Form["txtSubjectName"].ToString().Trim();
            strSubjectID = Request.Form["txtSubjectID"].ToString().Trim();
            string[] LoreIDList = strLoreName.Split(','); ;
            string[] SubjectIDList = strSubjectID.Split(',');
            string strLore = "";
            string strLore2 = "";
            // Knowledge points "X,Y" give " (LoreName='X'  or LoreName='Y' )"; blank entries are
            // skipped.
            for (int i = 0; i < LoreIDList.Length; i++)
            {
                if (LoreIDList[i].Trim() != "")
                {
                    if (strLore.Trim().Length == 0)
                        strLore = " (LoreName='" + LoreIDList[i].Trim().Replace("'", "''") + "' ";
                    else
                        strLore = strLore + " or LoreName='" + LoreIDList[i].Trim().Replace("'", "''") + "' ";
                }
            }
            // With no entries, the filter becomes " ID<>0 ", which leaves the knowledge-point
            // condition open.
            if (strLore.Trim() != "")
                strLore = strLore + ")";
            else
                strLore = " ID<>0 ";
            //处理科目内容
            for (int i = 0; i < SubjectIDList.Length; i++)
            {
                // Builds the same kind of OR group for the subject IDs, with " ID<>0 " when none
                // are given.
                if (SubjectIDList[i].Trim() != "")
                {
                    if (strLore2.Trim().Length == 0)
                        strLore2 = " (SubjectID='" + SubjectIDList[i].Trim().Replace("'", "''") + "' ";
                    else
                        strLore2 = strLore2 + " or SubjectID='" + SubjectIDList[i].Trim().Replace("'", "''") + "' ";
                }
            }
            if (strLore2.Trim() != "")
                strLore2 = strLore2 + ")";
            else
                strLore2 = " ID<>0 ";
            // Counts type A questions not marked deleted that match both groups, and shows the
            // number in red in labSumA.
            if (SubjectIDList.Length <= 0)
                labSumA.Text = "当前题库共<font color=red>0</font>道";
            else
                labSumA.Text = "当前题库共<font color=red>" + objFun.GetValues("select count(*) as RubricCount from WorkRubric where RubricType='A' and IsDel='N' and  " + strLore2 + " and " + strLore + "", "RubricCount") + "</font>道";
        }

		/// <summary>
		/// Recomputes the available question count from the current selections without saving
		/// anything.
		/// </summary>
		private void ImgButGetRubricNum_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		    LoadSaveRubricCount();
		}
	}
}
