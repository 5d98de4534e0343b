/*
 * Adds or edits one work-exam question of type "A", made of a title plus up to six option texts,
 * each with a score. Page_Load reads the login cookies and sends the browser to Index.htm when the
 * user-code cookie is missing. Otherwise it looks up the user's ManagRubric power and, on first
 * load, fills the subject list and loads an existing record when an ID is given. Picking a subject
 * posts back and rebinds the knowledge-point list. ImgButEdit_Click validates the form, joins
 * options and scores with '#', and inserts or updates WorkRubric depending on whether intID is
 * "0".
 */
namespace RalvoRa.WorkExam
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

	/// <summary>
	///		EditRubricDataInfo 的摘要说明。
	/// </summary>
	public class EditRubricDataInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.Label labLoreNameTip;
		protected System.Web.UI.WebControls.DropDownList DDLLoreName;
		protected System.Web.UI.WebControls.Label labRubricDocTipA;
		protected System.Web.UI.WebControls.Label labOptionAnswerTipA;
		protected System.Web.UI.WebControls.Label labOKAnswerTipA;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerAFen;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerBFen;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerCFen;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerDFen;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerEFen;
		protected System.Web.UI.WebControls.TextBox txtOKAnswerFFen;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocA;
		/// <summary>
		/// Option texts A to F. LoadInfo fills them from the stored '#' list, and each postback
		/// fills them from the posted txtRubricDocAA..AF fields. A successful save clears them.
		/// </summary>
		protected string strRubricDocAA="";
		protected string strRubricDocAB="";
		protected string strRubricDocAC="";
		protected string strRubricDocAD="";
		protected string strRubricDocAE="";
		protected string strRubricDocAF="";
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Record ID as a string, where "0" means a new question. It comes from Request["ID"]
		/// through Convert.ToInt32, so a missing ID gives 0 and a non-numeric one throws
		/// FormatException.
		/// </summary>
		private string intID = "0";
		/// <summary>
		/// "Y" lets the user see every subject. Page_Load sets it from UserPower.ManagRubric on
		/// every request, including postbacks.
		/// </summary>
		private string strPower="N";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new cookie object is replaced at once by the request cookie, which is null when
			// the browser did not send it.
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];
			//得到试卷内部试题ID号
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			// Without a user code the top frame goes to Index.htm, and Response.End stops the rest
			// of the page from running.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// This branch needs all five cookies to be present; a missing one throws
				// NullReferenceException while being decoded here.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				//得到用户是否有权进行试题库的管理
				strPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");
				// On postbacks the drop-down lists keep their items from view state, so only first
				// loads bind them.
				if(! IsPostBack)
				{
					// Nothing is loaded unless CheckInfo returns exactly "Yes"; otherwise only the
					// alert is written.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						LoadSubject();
						// LoadInfo must run after LoadSubject, because it selects the stored
						// subject among the items LoadSubject has bound.
						if(intID !="0")
						{
							LoadInfo();
						}
					}
				}
			}
		}
		//装载试卷的科目列表
		private void LoadSubject()
		{
			string strSql="";
			//用户是否有权对试题库进行管理
			if(strPower=="Y")
			{
				strSql="select ID,SubjectName from SubjectInfo order by ID desc";
			}
			else
			{
				strSql="select ID,SubjectName from SubjectInfo where (','+EditUserCode+',') like '%,'+@UserCode+',%' order by ID desc";
			}

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,Conn);
			if(strPower!="Y")
			{
				myCommand.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			}
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"SubjectList");
			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=myDataSet.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			myCommand.Dispose();
			myDataSet.Dispose();
			Conn.Dispose();
			// The "0" placeholder is appended after binding, so it sits last yet starts selected.
			// ImgButEdit_Click treats value "0" as no subject chosen.
			ListItem myListItem=new ListItem("--请选择所属科目--","0");
			DDLSubject.Items.Add(myListItem);
			DDLSubject.Items.FindByValue("0").Selected=true;
		}

		//装载知识点列表
		private void LoadLoreInfo()
		{
			string strSql="";
			// Knowledge points are SysParmInfo rows tagged 'LoreInfo' whose ParmValue equals the
			// selected subject ID. No placeholder is added, so the first point is selected by
			// default.
			strSql="select ID,ParmName,ParmName as OldName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@ParmValue order by ID desc";

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,Conn);
			// Reads DDLSubject.SelectedItem, so a subject must already be selected before this
			// runs.
			myCommand.SelectCommand.Parameters.AddWithValue("@ParmValue",DDLSubject.SelectedItem.Value);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"LoreInfo");
			DDLLoreName.DataTextField="ParmName";
			DDLLoreName.DataValueField="ID";
			DDLLoreName.DataSource=myDataSet.Tables["LoreInfo"].DefaultView;
			DDLLoreName.DataBind();
			myCommand.Dispose();
			myDataSet.Dispose();
			Conn.Dispose();
		}
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string stra="";
			string strb="";
			string strc="";
			string strd="";
			string stre="";
			string strf="";
			// A missing form field makes ToString throw. Straight apostrophes are swapped for the
			// full-width ＇ before the text is kept.
			stra=Request.Form["txtRubricDocAA"].ToString().Replace("'","＇");
			strb=Request.Form["txtRubricDocAB"].ToString().Replace("'","＇");
			strc=Request.Form["txtRubricDocAC"].ToString().Replace("'","＇");
			strd=Request.Form["txtRubricDocAD"].ToString().Replace("'","＇");
			stre=Request.Form["txtRubricDocAE"].ToString().Replace("'","＇");
			strf=Request.Form["txtRubricDocAF"].ToString().Replace("'","＇");

			// Copying the posted texts into the fields lets the typed options survive this
			// postback.
			strRubricDocAA=stra;
			strRubricDocAB=strb;
			strRubricDocAC=strc;
			strRubricDocAD=strd;
			strRubricDocAE=stre;
			strRubricDocAF=strf;

			LoadLoreInfo();
		}

		//当试题库中有数据则装载其数据内容
		private void LoadInfo()
		{
			try
			{
				string strSql="";
				string stroptanswer="";
				string strokanswer="";
                string strConn = ConfigurationSettings.AppSettings["strConn"];
				SqlConnection Conn=new SqlConnection(strConn);
				Conn.Open();

				// Reads the single WorkRubric row for intID. CloseConnection below makes closing
				// the reader also close Conn.
				strSql="select ID,SubjectID,RubricType,RubricTitle,LoreName,OptionAnswer,OKAnswer from WorkRubric where ID="+intID;
				SqlCommand myCommand=new SqlCommand(strSql,Conn);
				SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				if(myReader.Read())
				{
					stroptanswer=myReader["OptionAnswer"].ToString().Trim();
					strokanswer=myReader["OKAnswer"].ToString().Trim();

                    // Clearing both selections first keeps a later Selected = true from leaving
                    // two items selected, which DropDownList rejects when rendering.
                    DDLSubject.SelectedIndex = -1;
                    DDLLoreName.SelectedIndex = -1;

					// Only type "A" fills the title, options and scores. Other types only restore
					// the subject and knowledge point.
					switch(myReader["RubricType"].ToString())
					{
						case "A":
							txtRubricDocA.Value=myReader["RubricTitle"].ToString();

							// Options and scores are split by '#', and position i picks letter A
							// to F. Saved data always has six slots, so "p#q####" with "2#1####"
							// fills only A and B, because empty options are skipped. The score
							// list needs at least as many parts as the option list.
							string[] str1=stroptanswer.Split('#');
							string[] str2=strokanswer.Split('#');
							for(int i=0;i<str1.Length;i++)
							{
								if(str1[i].ToString() !="")
								{
									switch(i)
									{
										case 0:
											strRubricDocAA=str1[i].ToString();
											txtOKAnswerAFen.Text=str2[i].ToString();
											break;
										case 1:
											strRubricDocAB=str1[i].ToString();
											txtOKAnswerBFen.Text=str2[i].ToString();
											break;
										case 2:
											strRubricDocAC=str1[i].ToString();
											txtOKAnswerCFen.Text=str2[i].ToString();
											break;
										case 3:
											strRubricDocAD=str1[i].ToString();
											txtOKAnswerDFen.Text=str2[i].ToString();
											break;
										case 4:
											strRubricDocAE=str1[i].ToString();
											txtOKAnswerEFen.Text=str2[i].ToString();
											break;
										case 5:
											strRubricDocAF=str1[i].ToString();
											txtOKAnswerFFen.Text=str2[i].ToString();
											break;
									}
								}
							}
							break;
					}
					
					DDLLoreName.SelectedIndex=-1;
                    // The subject is selected before LoadLoreInfo, since that method reads the
                    // selected subject to choose which points to load.
                    DDLSubject.Items.FindByValue(myReader["SubjectID"].ToString()).Selected = true;
					
					LoadLoreInfo();
					// The knowledge point is matched by its text because WorkRubric stores
					// LoreName, not an ID. If either lookup finds nothing, the catch below ends
					// the load with whatever was filled so far.
					DDLLoreName.Items.FindByText(myReader["LoreName"].ToString()).Selected=true;
				}
				myReader.Close();
				
				myCommand.Dispose();
				Conn.Close();
				Conn.Dispose();
			}
			catch
			{

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that Page_Load and the click handlers
			// are attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        #region ImgButEdit_Click 编辑(增加或修改)试题操作事件
        /// <summary>
        /// 编辑操作事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strcmdText="";
            string strConn = "";
			string strLoreID="";
			string strLoreName="";
			string strRubricType="";
			string strRubricTitle="";
			string strOptionAnswer="";
			string strOKAnswer="";
			string strDocoption="";
			string strDate=DateTime.Now.ToString();
			// The record is stamped with the cookie user code as CreatNumberNO on both insert and
			// update.
			string strCreatNumberNO=myUserCode.Value;
			string stra;
			string strb;
			string strc;
			string strd;
			string stre;
			string strf;

			//得到文档题目编辑框中的信息
			stra=Request.Form["txtRubricDocAA"].ToString().Replace("'","＇");
			strb=Request.Form["txtRubricDocAB"].ToString().Replace("'","＇");
			strc=Request.Form["txtRubricDocAC"].ToString().Replace("'","＇");
			strd=Request.Form["txtRubricDocAD"].ToString().Replace("'","＇");
			stre=Request.Form["txtRubricDocAE"].ToString().Replace("'","＇");
			strf=Request.Form["txtRubricDocAF"].ToString().Replace("'","＇");

			// Storing the posted options back into the fields makes them reappear when a
			// validation alert stops the save.
			strRubricDocAA=stra;
			strRubricDocAB=strb;
			strRubricDocAC=strc;
			strRubricDocAD=strd;
			strRubricDocAE=stre;
			strRubricDocAF=strf;
			// This page only ever saves type "A".
			strRubricType="A";

			// Checks run in a fixed order: subject, knowledge point, title, a score for each
			// filled option, then A and B both required. The first failure writes one alert and
			// nothing is saved.
			if(DDLSubject.SelectedItem.Value=="0" || DDLSubject.SelectedIndex==-1)
			{
				// When myUserStyle is "Y", the message text is passed through objFun.ConvertGBBig
				// before being shown.
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择所属科目")+"！')</script>");
				}
				else
				{
					Response.Write("<script>alert('请选择所属科目！')</script>");
				}
			}
			else
			{
				// strLoreID holds the selected subject ID and is later bound to @SubjectID.
				strLoreID=DDLSubject.SelectedItem.Value;
				if(DDLLoreName.SelectedIndex==-1 || DDLLoreName.SelectedItem.Value =="0")
				{
					if(myUserStyle.Value=="Y")
					{
						Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择所属知识点")+"！')</script>");
					}
					else
					{
						Response.Write("<script>alert('请选择所属知识点！')</script>");
					}
				}
				else
				{
					strLoreName=DDLLoreName.SelectedItem.Text;
					if(txtRubricDocA.Value.Trim()=="")
					{
						if(myUserStyle.Value=="Y")
						{
							Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入题目内容")+"！')</script>");
						}
						else
						{
							Response.Write("<script>alert('请输入题目内容！')</script>");
						}
					}
					else
					{
						strDocoption=txtRubricDocA.Value.Trim().Replace("'","＇");

						// Each option with text must have a score. A score typed without option
						// text passes this check and is still saved in its slot.
						if(stra.Trim()!="" && txtOKAnswerAFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案A选项的得分分值！')</script>");
						}
						else
							if(strb.Trim()!="" && txtOKAnswerBFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案B选项的得分分值！')</script>");
						}
						else
							if(strc.Trim()!="" && txtOKAnswerCFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案C选项的得分分值！')</script>");
						}
						else
							if(strd.Trim()!="" && txtOKAnswerDFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案D选项的得分分值！')</script>");
						}
						else
							if(stre.Trim()!="" && txtOKAnswerEFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案E选项的得分分值！')</script>");
						}
						else
							if(strf.Trim()!="" && txtOKAnswerFFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请输入答案F选项的得分分值！')</script>");
						}


						else
						if(stra.Trim()=="" || strb.Trim()=="" || txtOKAnswerAFen.Text.Trim()=="" || txtOKAnswerBFen.Text.Trim()=="")
						{
							Response.Write("<script>alert('请选择输入答案选项或选项得分！')</script>");
						}
						else
						{
							// All six slots are always joined, even empty ones, so the stored
							// lists always have six '#'-separated parts. Scores are stored as
							// typed, without a numeric check.
							strOptionAnswer=stra+"#"+strb+"#"+strc+"#"+strd+"#"+stre+"#"+strf;
							strOKAnswer=txtOKAnswerAFen.Text.Trim()+"#"+txtOKAnswerBFen.Text.Trim()+"#"+txtOKAnswerCFen.Text.Trim()+"#"+txtOKAnswerDFen.Text.Trim()+"#"+txtOKAnswerEFen.Text.Trim()+"#"+txtOKAnswerFFen.Text.Trim();
			
							//将题目和选项多余的符号去除
							strOptionAnswer=strOptionAnswer.Replace("<P>","");
							// Paragraph tags are removed from both the options and the title
							// before saving.
							strOptionAnswer=strOptionAnswer.Replace("<P align=right>","");
							strOptionAnswer=strOptionAnswer.Replace("<P align=center>","");
							strOptionAnswer=strOptionAnswer.Replace("<P align=left>","");
							strOptionAnswer=strOptionAnswer.Replace("</P>","");
							strDocoption=strDocoption.Replace("<P>","");
							strDocoption=strDocoption.Replace("<P align=right>","");
							strDocoption=strDocoption.Replace("<P align=center>","");
							strDocoption=strDocoption.Replace("<P align=left>","");
							strDocoption=strDocoption.Replace("</P>","");

							// Insert sets CreatTime, while update leaves it alone, so an edited
							// question keeps its original creation time.
							if(intID=="0")
							{
								strcmdText="Insert into WorkRubric(RubricType,SubjectID,RubricTitle,LoreName,OptionAnswer,OKAnswer,CreatTime,CreatNumberNO) Values(";
								strcmdText=strcmdText+"@RubricType,@SubjectID,@RubricTitle,@LoreName,@OptionAnswer,@OKAnswer,@CreatTime,@CreatNumberNO)";
							}
							else
							{
								strcmdText="update WorkRubric set OptionAnswer=@OptionAnswer,OKAnswer=@OKAnswer,RubricType=@RubricType,SubjectID=@SubjectID,RubricTitle=@RubricTitle,LoreName=@LoreName,CreatNumberNO=@CreatNumberNO where ID="+intID;
							}

							strConn = ConfigurationSettings.AppSettings["strConn"];
							SqlConnection Conn=new SqlConnection(strConn);
							Conn.Open();

							SqlCommand myCommand=new SqlCommand(strcmdText,Conn);
							myCommand.Parameters.Add("@RubricType",SqlDbType.NVarChar,1).Value=strRubricType;
							// SubjectID is typed as Int while given the string value, so SqlClient
							// converts it when the command runs.
							myCommand.Parameters.Add("@SubjectID",SqlDbType.Int).Value=strLoreID;
							myCommand.Parameters.Add("@RubricTitle",SqlDbType.NText).Value=strDocoption;
							myCommand.Parameters.Add("@LoreName",SqlDbType.NChar,100).Value=strLoreName;
							myCommand.Parameters.Add("@OptionAnswer",SqlDbType.NText).Value=strOptionAnswer;
							myCommand.Parameters.Add("@OKAnswer",SqlDbType.NVarChar,1000).Value=strOKAnswer;
							// The timestamp is written as text in the server's current culture
							// format.
							myCommand.Parameters.Add("@CreatTime",SqlDbType.NChar,20).Value=DateTime.Now.ToString();
							myCommand.Parameters.Add("@CreatNumberNO",SqlDbType.NChar,20).Value=myUserCode.Value;
							myCommand.ExecuteNonQuery();
							
							myCommand.Dispose();
							Conn.Close();
							Conn.Dispose();

							//清空编辑中的试题内容
							txtRubricDocA.Value="";
							// The title and score boxes are emptied after a save so the form is
							// ready for another question.
							txtOKAnswerAFen.Text="";
							txtOKAnswerBFen.Text="";
							txtOKAnswerCFen.Text="";
							txtOKAnswerDFen.Text="";
							txtOKAnswerEFen.Text="";
							txtOKAnswerFFen.Text="";
							
							// After an add, the opener window is pointed at the question list with
							// all filters at 0, and this window stays open for the next question.
							// After an edit, the window closes itself.
							if(intID=="0")
							{
								objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加["+strDocoption+"]题目信息！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
								Response.Write("<script>alert('添加试题操作成功！')</script>");
								
								//刷新父窗口列表,固定科目ID为0，固定LoreID为0
								Response.Write("<script>window.opener.document.URL='FrmManagRubricInfo.aspx?SubjectID=0&LoreID=0&TypeID=0';</script>");

							}
							else
							{
								objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改["+strDocoption+"]题目信息！','"+myUserName.Value.Replace("'","''")+"','"+DateTime.Now.ToString()+"')");
								Response.Write("<script>alert('修改试题操作成功！');self.close();</script>");
							}
							// Clearing the option fields makes the next render show empty option
							// boxes.
							strRubricDocAA="";
							strRubricDocAB="";
							strRubricDocAC="";
							strRubricDocAD="";
							strRubricDocAE="";
							strRubricDocAF="";
						}
					}
				}
			}
		}
    #endregion
    }
}
