/*
 * Lets an operator choose who will sit a paper and then builds each chosen person's copy of that
 * paper. On every request Page_Load reads the login cookies and the query values into fields and
 * loads the paper's name and subject. On first load it also fills the department, group and
 * template lists, the candidate list and the list of people already chosen. Postback handlers
 * either refill the candidate list LBSelect or move entries between it and the chosen list
 * LBSelected. ImgBugNext_Click clears the paper's earlier rows, then writes PaperData, ExamUser
 * and SysTip rows for each chosen person, with AddPaperData or AddRuleData drawing random
 * questions for one mode. Handlers depend on Page_Load having set the shared fields first, because
 * fields do not survive between requests.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// AddJoinMan 的摘要说明。
	/// </summary>
	public class AddJoinMan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		/// <summary>
		/// Chosen people, with Value holding the user code. ImgBugNext_Click builds one paper per
		/// entry in this list.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox LBSelected;
		protected System.Web.UI.WebControls.Button butAllSelect;
		protected System.Web.UI.WebControls.Button butOneSelect;
		protected System.Web.UI.WebControls.Button butOneDel;
		protected System.Web.UI.WebControls.Button butAllDel;
		/// <summary>
		/// Candidate people, refilled by the department, search, group and template handlers. Its
		/// Value holds the user code and its Text holds the display name.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox LBSelect;
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		/// <summary>
		/// Generation mode read by ImgBugNext_Click: "A" copies the prepared rows, "B" copies them
		/// with a random sort order, and "C" draws questions per person.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RBLExamType;
		protected System.Web.UI.WebControls.Label labExamUserTip;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.Label labUserTip;
		protected System.Web.UI.WebControls.Label labSelectedUserTip;
		protected System.Web.UI.WebControls.Label labSelectUserTip;
		protected System.Web.UI.WebControls.ImageButton ImgBugNext;
		protected System.Web.UI.WebControls.Label labHandSetTip;
		/// <summary>
		/// Enabled only when the HandComb system parameter is "1". When it is checked, a handset
		/// message goes to each chosen person.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox CBHandSet;
		protected System.Web.UI.WebControls.Label labUserGroupTip;
		protected System.Web.UI.WebControls.DropDownList DDLUserGroup;
		protected System.Web.UI.WebControls.Label labChooseTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLChoose;
		protected System.Web.UI.WebControls.Image ImgRacingSet;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.CheckBox CBLastUse;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList DDLJoinTemp;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		/// <summary>
		/// Chooses which user column the start and end boxes filter on: "A" filters InputUnit and
		/// any other value filters UserAge.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RBLTimeType;

		/// <summary>
		/// Refilled from the request cookies on every Page_Load. Later code compares the decoded
		/// values, for example UserStyle "Y" and UserLevel "C".
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private HttpCookie myUserLevel=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Shared scratch SQL text. Each handler overwrites it completely before use, so no value
		/// carries over between handlers.
		/// </summary>
		private string strSql="";
		/// <summary>
		/// Paper key taken from the ID query value. Every query and delete in this page is scoped
		/// to this key.
		/// </summary>
		private int intPaperID=0;
		private string strSubject="";
		private string strExamName="";
		private string strExamType="A";//试卷类型，A:普通考试，B:练习题，C:模拟考试
		/// <summary>
		/// Read from the RuleCust query value. In mode "C", "A" selects AddPaperData and "B"
		/// selects AddRuleData; any other value writes no PaperData row for that person.
		/// </summary>
		private string strRuleCust="A";//题目抽取类型
		/// <summary>
		/// When this equals "1", question queries also accept shared questions (IsShare 'A').
		/// Otherwise only questions created by the current user are used.
		/// </summary>
		private string strIsRead="";//是否组闭卷和开卷试卷
		/// <summary>
		/// Runs before every event handler, so the fields it sets are available to all of them on
		/// postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// The query values are read before the login check. A request without ID, RuleCust,
			// ExamType or IsRead therefore fails with an exception here, and a non-numeric ID
			// fails in Convert.ToInt32.
			intPaperID=Convert.ToInt32(Request["ID"].ToString().Trim());
			strRuleCust=Request["RuleCust"].ToString().Trim();
			strExamType=objFun.CheckString(Request["ExamType"].ToString().Trim());
			strIsRead=objFun.CheckString(Request["IsRead"].ToString().Trim());
			// With no login cookie, the page sends a script that moves the top frame to Index.htm.
			// Response.End then stops all further processing of the page.
			if (myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Decodes each cookie value in place, so later comparisons and SQL fragments use
				// the plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				// Turns off buffering so output reaches the client as it is written.
				// Response.Flush in the long generation loop relies on this.
				Response.Buffer=false;
				// Runs on postbacks as well as first load. strExamName and strSubject feed the
				// ExamUser insert in ImgBugNext_Click and must be reloaded on every request.
				LoadPaperInfo();
				if (!IsPostBack)
				{
					// The system parameter row with ParmMemo 'HandComb' decides whether handset
					// notification can be offered.
					strSql="select ParmValue from SysParmInfo where ParmMemo='HandComb'";
					if (objFun.GetValues(strSql,"ParmValue")=="1")
					{
						CBHandSet.Enabled=true;
					}
					else
					{
						CBHandSet.Enabled=false; 
					}
					// If CheckInfo does not return "Yes", only an alert is written. None of the
					// list setup below runs, so the lists stay empty on this load.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else
					{
						// Adds a client-side confirm to the generate button. Returning false
						// cancels the postback when the user declines.
						ImgBugNext.Attributes.Add("onclick","javascript:{if(confirm('确认无误吗？生成试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面！！！')==false) return false;}");
						// For UserStyle "Y", the onclick text and the labels are passed through
						// objFun.ConvertGBBig, and the header images switch to the BigImg set.
						if(myUserStyle.Value=="Y")
						{
							ImgBugNext.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确认无误吗？生成试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面")+"！！！')==false) return false;}");
							ImageRndPaper.ImageUrl="../image/BigImg/Head/RandPaperB.gif";
							ImageCustomPaper.ImageUrl="../image/BigImg/Head/UserPaperA.gif";
							ImageCheckPaper.ImageUrl="../image/BigImg/Head/CheckPaperA.gif";
							ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
							ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperA.gif";
							ImgButQuery.ImageUrl="../image/BigImg/button/butQuery.gif";
							labExamUserTip.Text=objFun.ConvertGBBig(labExamUserTip.Text);
							labDeptTip.Text=objFun.ConvertGBBig(labDeptTip.Text);
							labUserTip.Text=objFun.ConvertGBBig(labUserTip.Text);
							labSelectedUserTip.Text=objFun.ConvertGBBig(labSelectedUserTip.Text);
							labSelectUserTip.Text=objFun.ConvertGBBig(labSelectUserTip.Text);
							// Assumes RBLExamType has at least three items and RBLChoose at least
							// two; indexing past the end throws.
							RBLExamType.Items[0].Text=objFun.ConvertGBBig(RBLExamType.Items[0].Text);
							RBLExamType.Items[1].Text=objFun.ConvertGBBig(RBLExamType.Items[1].Text);
							RBLExamType.Items[2].Text=objFun.ConvertGBBig(RBLExamType.Items[2].Text);
							labHandSetTip.Text=objFun.ConvertGBBig(labHandSetTip.Text);
							CBHandSet.Text=objFun.ConvertGBBig(CBHandSet.Text);
							labUserGroupTip.Text=objFun.ConvertGBBig(labUserGroupTip.Text);
							labChooseTip.Text=objFun.ConvertGBBig(labChooseTip.Text);
							RBLChoose.Items[0].Text=objFun.ConvertGBBig(RBLChoose.Items[0].Text);
							RBLChoose.Items[1].Text=objFun.ConvertGBBig(RBLChoose.Items[1].Text);
						}
				
					
						//部门下拉菜单
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" users get an extra item with value "0" that stands for every
						// unit, and it becomes the selected item.
						if (myUserLevel.Value=="C")
						{
							string tmpstr="所有单位";
							if(myUserStyle.Value=="Y")
							{
								tmpstr=objFun.ConvertGBBig(tmpstr);
							}
							ListItem tmpItem=new ListItem(tmpstr,"0");
								
					
								DDLDept.Items.Add(tmpItem);
								DDLDept.Items.FindByValue("0").Selected=true;
						}
						// Value "0" lists every user whose flag is not 'B'. Any other value limits
						// the list with the condition text returned by GetManagDeptID. DDLDept
						// needs at least one item here, or SelectedItem is null.
						if (DDLDept.SelectedItem.Value=="0")
						{
							strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
								+" from UserInfo a,DeptInfo b "
								+" where a.DeptID=b.ID "
								+" and a.flag<>'B'";
						}
						if (DDLDept.SelectedItem.Value!="0")
						{
							strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
								+" from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") "
								+" and a.flag<>'B'";

						}
						
						// The search text is matched as a substring against UserName, UserCode and
						// Worker. Single quotes are doubled so the text stays inside the SQL
						// literal.
						if (txtQuery.Text.Trim()!="")
						{
							strSql=strSql+" and (a.UserName like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.UserCode like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.Worker like '%"+txtQuery.Text.Trim().Replace("'","''")+"%')";
						}
						strSql+=" order by a.UserCode";
						// Binds LBSelect; entries are shown as Code[Name].
						ShowData(strSql);

						//用户组
						LoadUserGroup();

						//预设模板
						LoadJoinTemp();
						// Rebuilds LBSelected from the ExamUser rows already stored for this
						// paper. Entries here are shown as Name[Code], while candidates are shown
						// as Code[Name].
						ListItem tmpItem2=null;
						string strConn=ConfigurationSettings.AppSettings["strConn"];
						//读已经选人员
						SqlConnection GetConn=new SqlConnection(strConn);
						GetConn.Open();
						SqlCommand GetComm=new SqlCommand("select b.UserCode ,b.UserName+'['+b.UserCode+']' as UserName "
							+" from ExamUser a,UserInfo b where a.UserCode=b.UserCode and a.PaperID="+intPaperID,GetConn);
						// CloseConnection makes rs.Close() also close GetConn.
						SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
						while(rs.Read())
						{
							tmpItem2=new ListItem(rs["UserName"].ToString(),rs["UserCode"].ToString());
							LBSelected.Items.Add(tmpItem2);
						}
						rs.Close();
						GetConn.Close();
						GetConn.Dispose();
						// The chosen count is shown in red inside the label.
						labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
					}
				}
			}
		}

		//用户组
		private void LoadUserGroup()
		{
			// Fills DDLUserGroup with every group, using ID as the value and GroupName as the
			// text. Fill opens and closes the connection itself.
			string strConn="";
			DDLUserGroup.Items.Clear();
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			SqlDataAdapter GetCmd=new SqlDataAdapter("select ID,GroupName from UserGroup order by ID",GetConn);
			DataSet GetDS=new DataSet();
			GetCmd.Fill(GetDS,"UserGroup");
			DDLUserGroup.DataTextField="GroupName";
			DDLUserGroup.DataValueField="ID";
			DDLUserGroup.DataSource=GetDS.Tables["UserGroup"].DefaultView;
			DDLUserGroup.DataBind();
			GetCmd.Dispose();
			GetDS.Dispose();
			GetConn.Dispose();
		}

		//预设模板
		private void LoadJoinTemp()
		{
			// Fills DDLJoinTemp with every template, using ID as the value and TemplateName as the
			// text. "UserGroup" is only the DataSet table key here.
			string strConn="";
			DDLJoinTemp.Items.Clear();
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			SqlDataAdapter GetCmd=new SqlDataAdapter("select ID,TemplateName from JoinExamTemp order by ID",GetConn);
			DataSet GetDS=new DataSet();
			GetCmd.Fill(GetDS,"UserGroup");
			DDLJoinTemp.DataTextField="TemplateName";
			DDLJoinTemp.DataValueField="ID";
			DDLJoinTemp.DataSource=GetDS.Tables["UserGroup"].DefaultView;
			DDLJoinTemp.DataBind();
			GetCmd.Dispose();
			GetDS.Dispose();
			GetConn.Dispose();

			// Placeholder at index 0 with value "0". The template handlers treat "0" as no
			// template chosen.
			ListItem tmpItem=new ListItem("--请选择模板--","0");
			DDLJoinTemp.Items.Insert(0,tmpItem);
		}

		//读试卷信息
		private void LoadPaperInfo()
		{
			// Reads ExamName and SubjectName for intPaperID. If no row matches, both fields keep
			// their empty initial values.
			string strConn="";		
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			GetConn.Open();
			SqlCommand GetComm=new SqlCommand("select ExamName,SubjectName from PaperInfo where ID="+intPaperID,GetConn);
			SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
			if(rs.Read())
			{
				strSubject=rs["SubjectName"].ToString();
				strExamName=rs["ExamName"].ToString();
			}
			rs.Close();
			GetConn.Close();
			GetConn.Dispose();
		}
	
		//显示人员信息
		private void ShowData(string strSql)
		{
			// Clears LBSelect, then binds it to whatever the query returns. The query must return
			// the columns UserCode and UserName.
			LBSelect.Items.Clear();
			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			SqlDataAdapter GetCmd=new SqlDataAdapter(strSql,GetConn);
			DataSet GetDS=new DataSet();
			GetCmd.Fill(GetDS,"UserInfo");
			LBSelect.DataTextField="UserName";
			LBSelect.DataValueField="UserCode";
			LBSelect.DataSource=GetDS.Tables["UserInfo"].DefaultView;
			LBSelect.DataBind();
			GetCmd.Dispose();
			GetDS.Dispose();
			GetConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the control events before base.OnInit, so the handlers are attached before ASP.NET
		/// raises postback events.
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
			this.RBLChoose.SelectedIndexChanged += new System.EventHandler(this.RBLChoose_SelectedIndexChanged);
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DDLUserGroup.SelectedIndexChanged += new System.EventHandler(this.DDLUserGroup_SelectedIndexChanged);
			this.DDLJoinTemp.SelectedIndexChanged += new System.EventHandler(this.DDLJoinTemp_SelectedIndexChanged);
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.butAllSelect.Click += new System.EventHandler(this.butAllSelect_Click);
			this.butOneSelect.Click += new System.EventHandler(this.butOneSelect_Click);
			this.butOneDel.Click += new System.EventHandler(this.butOneDel_Click);
			this.butAllDel.Click += new System.EventHandler(this.butAllDel_Click);
			this.ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBugNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//查部门人员
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the candidate list for the newly chosen department. It applies the same
			// department and search filters as the first load, plus the optional range filter
			// below.
			if (DDLDept.SelectedItem.Value=="0")
			{
				strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
					+" from UserInfo a,DeptInfo b "
					+" where a.DeptID=b.ID "
					+" and a.flag<>'B'";
			}
			if (DDLDept.SelectedItem.Value!="0")
			{
				strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
					+" from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") "
					+" and a.flag<>'B'";

			}
			// The range filter applies only when both boxes are filled. Both bounds are inclusive,
			// and the comparison is textual, so "9" sorts after "10". Rows with an empty InputUnit
			// or UserAge are excluded. RBLTimeType must have a selected item.
			if(RBLTimeType.SelectedItem.Value=="A")
			{
				if(txtStartDate.Text.Trim()!="" && txtEndDate.Text.Trim()!="")
				{
					strSql=strSql+"  and a.InputUnit<>'' and  (a.InputUnit>='"+txtStartDate.Text.Trim().Replace("'","''")+"'  and '"+txtEndDate.Text.Trim().Replace("'","''")+"'>=a.InputUnit)";

				}	
			}
			else
			{
				if(txtStartDate.Text.Trim()!="" && txtEndDate.Text.Trim()!="")
				{
					strSql=strSql+" and a.UserAge<>'' and (a.UserAge>='"+txtStartDate.Text.Trim().Replace("'","''")+"'  and '"+txtEndDate.Text.Trim().Replace("'","''")+"'>=a.UserAge)";
				}
			}
			// The search text is combined with the department and range conditions using AND.
			if (txtQuery.Text.Trim()!="")
			{
				strSql=strSql+" and (a.UserName like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.UserCode like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.Worker like '%"+txtQuery.Text.Trim().Replace("'","''")+"%')";
			}

			strSql+=" order by a.UserCode";
			ShowData(strSql);
		}

		//查询
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs only in department mode, which is when RBLChoose "A" enables DDLDept. In group
			// or template mode the query button leaves LBSelect unchanged.
			if (DDLDept.Enabled==true)
			{
				if (DDLDept.SelectedItem.Value=="0")
				{
					strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
						+" from UserInfo a,DeptInfo b "
						+" where a.DeptID=b.ID "
						+" and a.flag<>'B'";
				}
				if (DDLDept.SelectedItem.Value!="0")
				{
					strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
						+" from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") "
						+" and a.flag<>'B'";

				}
				if(RBLTimeType.SelectedItem.Value=="A")
				{
					if(txtStartDate.Text.Trim()!="" && txtEndDate.Text.Trim()!="")
					{
						strSql=strSql+"  and a.InputUnit<>'' and  (a.InputUnit>='"+txtStartDate.Text.Trim().Replace("'","''")+"'  and '"+txtEndDate.Text.Trim().Replace("'","''")+"'>=a.InputUnit)";

					}	
				}
				else
				{
					if(txtStartDate.Text.Trim()!="" && txtEndDate.Text.Trim()!="")
					{
						strSql=strSql+" and a.UserAge<>'' and (a.UserAge>='"+txtStartDate.Text.Trim().Replace("'","''")+"'  and '"+txtEndDate.Text.Trim().Replace("'","''")+"'>=a.UserAge)";
					}
				}
				if (txtQuery.Text.Trim()!="")
				{
					strSql=strSql+" and (a.UserName like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.UserCode like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.Worker like '%"+txtQuery.Text.Trim().Replace("'","''")+"%')";
				}

				strSql+=" order by a.UserCode";
				ShowData(strSql);
			}
		}


		//全部加入
		private void butAllSelect_Click(object sender, System.EventArgs e)
		{
			// Copies every candidate into LBSelected unless an equal item is already there, then
			// empties LBSelect. Because the candidate list ends up empty, its count label is set
			// straight to 0.
			ListItem tmpItem=null;

			for (int r=0;r<LBSelect.Items.Count;r++)
			{
				tmpItem=new ListItem(LBSelect.Items[r].Text,LBSelect.Items[r].Value);
				if (LBSelected.Items.IndexOf(tmpItem)==-1)
				{
					LBSelected.Items.Add(tmpItem);
				}
			}
			LBSelect.Items.Clear();
			labSelectUserTip.Text="待选人员<font color=red>(0)</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		//添加
		private void butOneSelect_Click(object sender, System.EventArgs e)
		{
			// Collects the codes of the selected candidates that were newly added as "code#code#".
			// The same codes are then removed from LBSelect.
			string strGetUser="";//添加用户
			// With nothing selected, only the count labels are refreshed.
			if (LBSelect.SelectedIndex>-1)
			{
				for (int j=0;j<LBSelect.Items.Count;j++)
				{
					if (LBSelect.Items[j].Selected)
					{
						if (LBSelected.Items.IndexOf(LBSelect.Items[j])==-1)
						{
							LBSelected.Items.Add(LBSelect.Items[j]);
							strGetUser=strGetUser+LBSelect.Items[j].Value+"#";
						}
					}
				}
				// The trailing '#' leaves an empty last element, so Length>1 means at least one
				// code was added. For example, "u1#u2#" splits into ["u1","u2",""], which has
				// length 3.
				string[] strTmp=strGetUser.Split('#');
				if (strTmp.Length>1)
				{
					
					for (int i=0;i<strTmp.Length;i++)
					{
						// Removes every candidate whose value matches one of the added codes.
						// Candidates that were selected but already chosen stay in LBSelect.
						for (int k=0;k<LBSelect.Items.Count;k++)
						{
							if (LBSelect.Items[k].Value==strTmp[i])
							{
								LBSelect.Items.Remove(LBSelect.Items[k]);
							}
						}
					}
				}
			}
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		//移除人员
		private void butOneDel_Click(object sender, System.EventArgs e)
		{
			// Mirror of butOneSelect_Click. Selected chosen entries go back to the candidate list
			// unless an equal item is there, and the moved codes are removed from LBSelected.
			string strGetUser="";//删除用户
			if (LBSelected.SelectedIndex>-1)
			{
				for (int j=0;j<LBSelected.Items.Count;j++)
				{
					if (LBSelected.Items[j].Selected)
					{
						if (LBSelect.Items.IndexOf(LBSelected.Items[j])==-1)
						{
							LBSelect.Items.Add(LBSelected.Items[j]);
							strGetUser=strGetUser+LBSelected.Items[j].Value+"#";
						}
					}
				}
				// As in butOneSelect_Click, an empty trailing element means Length>1 only when
				// something moved.
				string[] strTmp=strGetUser.Split('#');
				if (strTmp.Length>1)
				{
					for (int i=0;i<strTmp.Length;i++)
					{
						for (int k=0;k<LBSelected.Items.Count;k++)
						{
							if (LBSelected.Items[k].Value==strTmp[i])
							{
								LBSelected.Items.Remove(LBSelected.Items[k]);
							}
						}
					}
				}
			}
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		//移除全部人员
		private void butAllDel_Click(object sender, System.EventArgs e)
		{
			// Moves every chosen entry back to the candidate list, skipping equal items, then
			// empties LBSelected.
			ListItem tmpItem=null;

			for (int r=0;r<LBSelected.Items.Count;r++)
			{
				tmpItem=new ListItem(LBSelected.Items[r].Text,LBSelected.Items[r].Value);
				if (LBSelect.Items.IndexOf(tmpItem)==-1)
				{
					LBSelect.Items.Add(tmpItem);
				}

			}
			LBSelected.Items.Clear();
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}


		//添加考试人员
		private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Builds the paper for each chosen person. This runs in three stages: checks and a
			// reset of the earlier rows, one transaction covering every person, and final updates
			// or cleanup.
			int k=0;
			// Default SortInfo holds ten "ID" entries, one for each question slot.
			string strRubric="ID#ID#ID#ID#ID#ID#ID#ID#ID#ID";

			// A generation mode must be chosen. Without one, an alert is shown and nothing is
			// changed.
			if (RBLExamType.SelectedIndex<0) 
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择生成试卷的方式")+"！')</script>");
				
				}
				else
				{
					Response.Write("<script>alert('请选择生成试卷的方式！')</script>");
				}
				return;
			}
		
			// At least one chosen person is required before anything is deleted.
			if (LBSelected.Items.Count==0) 
			{
				if(myUserStyle.Value=="Y")
				{
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择参加考试人员信息")+"！')</script>");
					
				}
				else
				{
					Response.Write("<script>alert('请选择参加考试人员信息！')</script>");
				}
				return;
			}
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection ResetConn=new SqlConnection(strConn);
			ResetConn.Open();
			// Removes earlier SysTip, PaperData and ExamUser rows for this paper and sets Flag to
			// the ExamType query value. It runs on its own connection before the transaction
			// starts, so these deletes stay in place even if generation later fails.
			SqlCommand ResetComm=new SqlCommand("delete SysTip where FormTable='PaperInfo' and FormID="+intPaperID+";"
				+" delete PaperData where PaperID="+intPaperID+";"
				+" delete ExamUser where PaperID="+intPaperID+";"
				+" update PaperInfo set Flag=@ExamType where ID="+intPaperID,ResetConn);
			ResetComm.Parameters.Add(new SqlParameter("@ExamType",strExamType));
			ResetComm.ExecuteNonQuery();
			ResetComm.Dispose();
			ResetConn.Close();
			ResetConn.Dispose();

			// Hides the generate button in the page returned by this postback.
			ImgBugNext.Visible=false;

			//正式逻辑

			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			Conn.Open();
			SqlTransaction sqlTransaction=Conn.BeginTransaction();
			SqlCommand sqlCmd=new SqlCommand();
			sqlCmd.Connection=Conn;
			// Zero disables the command timeout, because per-person inserts can take long for
			// large lists.
			sqlCmd.CommandTimeout=0;//设定该查询无等待执行时间
			sqlCmd.Transaction=sqlTransaction;
			// These three parameters stay attached to sqlCmd. Each later CommandText that refers
			// to @ExamType, @ExamName or @Subject picks them up.
			sqlCmd.Parameters.Add(new SqlParameter("@ExamType",strExamType));
			sqlCmd.Parameters.Add(new SqlParameter("@ExamName",strExamName));
			sqlCmd.Parameters.Add(new SqlParameter("@Subject",strSubject));
			try
			{
				//取规则信息
				string strRubricDist="";//题库规则
				string strLoreDist="";//知识点
				string strLore="";
				string strSubjectDist="";//科目
				string strSubjectID="";//科目
				string strPaperDiff="";//试卷难度
				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection GetConn=new SqlConnection(strConn);
				GetConn.Open();
				// Loads the draw settings. RubricDist holds '#'-separated counts per question
				// type, LoreDist holds '#'-separated knowledge points, and SubjectName holds
				// subjects separated by '、'. If no row matches, all of them stay empty.
				SqlCommand GetComm=new SqlCommand("select a.RubricDist,a.LoreDist,a.SubjectName,a.PaperDiff "
					+" from PaperInfo a where  a.ID="+intPaperID,GetConn);

				SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
				if(rs.Read())
				{	
					strRubricDist=rs["RubricDist"].ToString();
					strLoreDist=rs["LoreDist"].ToString();					
					strSubjectDist=rs["SubjectName"].ToString();					
					strPaperDiff=rs["PaperDiff"].ToString();					

				}
				rs.Close();
				GetComm.Dispose();
				GetConn.Close();
				GetConn.Dispose();

				//找科目ID
				string[] strTmp=strSubjectDist.Split('、');
				string strSubjectID_Tmp="";
				for (int i=0;i<strTmp.Length;i++)
				{
					if(strSubjectID_Tmp.Trim().Length==0)
					{
						strSubjectID_Tmp="SubjectName='"+strTmp[i].Trim()+"'";
					}
					else
					{
						strSubjectID_Tmp=strSubjectID_Tmp+" or SubjectName='"+strTmp[i].Trim()+"'";
					}
				}
				GetConn=new SqlConnection(strConn);
				GetConn.Open();
				// Converts the matching subjects to an OR list of ids such as "SubjectID=3 or
				// SubjectID=7". This stays empty if no subject matches.
				SqlCommand GetComm2=new SqlCommand("select ID from SubjectInfo "
					+" where ("+strSubjectID_Tmp+")",GetConn);

				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				while(rs2.Read())
				{	
					if (strSubjectID.Trim().Length==0)
					{
						strSubjectID="SubjectID="+rs2["ID"].ToString().Trim();
					}
					else
					{
						strSubjectID=strSubjectID+" or SubjectID="+rs2["ID"].ToString().Trim();
					}
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn.Close();
				GetConn.Dispose();

				//找知识点
				string[] strLoreDistAry=strLoreDist.Split('#');	//知识点
				for (int i=0;i<strLoreDistAry.Length;i++)
				{
					if(strLore.Trim().Length==0)
					{
						strLore=" (LoreName='"+strLoreDistAry[i]+"' ";
					}
					else
					{
						strLore=strLore+" or LoreName='"+strLoreDistAry[i]+"' ";
					}
				}
				strLore=strLore+")";
		
				//规则类型
				string strIndex="ID"
					+"#ID desc"
					+"#RndNumber"
					+"#RndNumber desc"
					+"#LoreName"
					+"#LoreName desc"
					+"#Convert(varchar,OptionAnswer)"
					+"#Convert(varchar,OptionAnswer) desc"
					+"#Convert(varchar,OptionAnswer) desc"
					+"#Convert(varchar,OptionAnswer)";
                char[] tmpAry = new char[] { '#' };
				string[] strIndexAry=strIndex.Split(tmpAry);
				Random rd=new System.Random ();

				//层次组段
				for (int j=0;j<LBSelected.Items.Count;j++)
				{
					switch (RBLExamType.SelectedItem.Value)
					{
						// Mode "A" gives everyone the same questions. The prepared PaperDataTmp
						// rows are copied under each user code with an all-"ID" SortInfo, and Flag
						// is set to 'A'.
						case "A"://静态
							strRubric="ID#ID#ID#ID#ID#ID#ID#ID#ID#ID";
							strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,"
							+"RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) "
							+" select PaperID,'"+LBSelected.Items[j].Value.Trim()+"' as UserCode,RubricS,"
							+" RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'"
							+strRubric+"' as SortInfo from PaperDataTmp"
							+" where PaperID="+intPaperID;
							strSql=strSql+";update PaperInfo set Flag='A' where ID="+intPaperID;
							sqlCmd.CommandText=strSql;
							sqlCmd.ExecuteNonQuery();
							break;
						// Mode "B" copies the same prepared rows but gives each person a different
						// SortInfo. Three randomly picked expressions are followed by seven "ID"
						// entries, making ten entries in all.
						case "B":
							string strIndex_Tmp="";
							for (int l=0;l<3;l++)
							{
								// rd.Next(Length-1) returns 0 through 8. For example, picks 2, 0
								// and 5 give "RndNumber#ID#LoreName#" before the seven trailing
								// "ID#" entries.
								k=rd.Next(strIndexAry.Length-1);
								strIndex_Tmp=strIndex_Tmp+strIndexAry[k]+"#";
							}
							k=j+1;
							if(k>10)
								k=1;
							strIndex_Tmp=strIndex_Tmp+"ID#ID#ID#ID#ID#ID#ID";
							strRubric=strIndex_Tmp;
							strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,"
								+"RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) "
								+" select PaperID,'"+LBSelected.Items[j].Value.Trim()+"' as UserCode,RubricS,"
								+" RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'"
								+strRubric+"' as SortInfo from PaperDataTmp "
								+" where PaperID="+intPaperID;
							// Mode "B" also sets the paper's Flag to 'B'.
							strSql=strSql+";update PaperInfo set Flag='B' where ID="+intPaperID;
							sqlCmd.CommandText=strSql;
							sqlCmd.ExecuteNonQuery();
							break;
						// Mode "C" draws questions separately for each person. AddPaperData and
						// AddRuleData write through objFun.ExecuteSql on their own connections, so
						// those rows are outside sqlTransaction and are not undone by its
						// Rollback.
						case "C":
							if(strRuleCust.Trim()=="A")
							{
								AddPaperData(intPaperID,strRubricDist.Trim(),strLoreDist.Trim(),strLore,LBSelected.Items[j].Value.Trim(),strSubjectID,strPaperDiff);
							}
							if(strRuleCust.Trim()=="B")
							{
								//题库规则,A:静态,B:动态
								string strGetRubricIDSql="";
								// The base query for rule draws follows the same IsRead rule as
								// AddPaperData, but without the subject and knowledge point
								// conditions. Each PaperRule row adds its own condition.
								if(strIsRead.Trim()=="1")//开闭卷
								{
									strGetRubricIDSql="select ID from RubricInfo "
										+" where IsDel='N' and Flag=@ExamType and "
										+" ISCheck='no' and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))";
								}
								else
								{
									strGetRubricIDSql="select ID from RubricInfo "
										+" where IsDel='N' and Flag=@ExamType and "
										+" ISCheck='no' and (CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"')";

								}
								AddRuleData(intPaperID,LBSelected.Items[j].Value.Trim(),strGetRubricIDSql,strRubricDist);

							}
							// Pushes pending output to the client while a long per-person loop
							// runs.
							Response.Flush();
							break;
					}
					// Registers the person for the paper with a score of '0' and Flag 'A', using
					// the shared parameters for name, subject and type.
					sqlCmd.CommandText="Insert into ExamUser(UserCode,PaperID,ExamName,"
						+"Subject,GetCountFen,ExamType,Flag) values('"
						+LBSelected.Items[j].Value.Trim()+"',"+intPaperID+",@ExamName,"
						+"@Subject,'0',@ExamType,'A')";
					sqlCmd.ExecuteNonQuery();

					//写入待办事务信息
					string strURL="";
					string strTitle="您有最新的考试信息！";
					//方案类型,A:普通考试方案,B:练习方案,C:模拟考试方案
					switch (strExamType.Trim())
					{
						case "A":
							strURL="LineStudyExam/ExamInfoList.aspx";
							strTitle="您有最新的考试信息！";
							break;
						case "B":
							strURL="LineStudyExam/TaskInfoList.aspx";
							strTitle="您有最新的练习信息！";
							break;
						case "C":
							strURL="LineStudyExam/TaskInfoList.aspx";
							strTitle="您有最新的模拟考试信息！";
							break;
					}
					// Adds a to-do notice for the person. FormTable 'PaperInfo' and FormID are the
					// keys that the reset step and the failure cleanup use to find these rows.
					strSql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,"
						+" Flag,GetNumber,SendNumber,FormTable,FormID) values("
						+"'"+strTitle+"','','"+strURL+"',"
						+"'B','"+System.DateTime.Now.ToString()+"','A','"+LBSelected.Items[j].Value.Trim()+"','"+myUserCode.Value.Replace("'","''")+"',"
						+"'PaperInfo',"+intPaperID+")";
					sqlCmd.CommandText=strSql;
					sqlCmd.ExecuteNonQuery();
					// The handset message is sent inside the loop. If it throws, the catch block
					// rolls back and deletes the paper.
					if (CBHandSet.Checked==true)
					{
						objFun.SendHandSet(LBSelected.Items[j].Value.Trim(),"考试系统提醒："+strTitle,myUserName.Value);
					}
				}
				// Commits only after every person has been processed. The log insert and the
				// updates below run outside the transaction.
				sqlTransaction.Commit();
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) "
					+"values('随机组卷且试卷生成成功！','"+myUserName.Value.Replace("'","''")+"','"+System.DateTime.Now.ToString()+"')");

				// Stores whether the choice is kept as the last-used setting. Flag is also set to
				// the RBLExamType value, replacing the Flag written by the reset step and by modes
				// A and B.
				if (CBLastUse.Checked==true)
				{
					objFun.ExecuteSql("update PaperInfo set LastJoin='Y',Flag='"+RBLExamType.SelectedItem.Value+"' where ID="+intPaperID);
				}
				else
				{
					objFun.ExecuteSql("update PaperInfo set LastJoin='N',Flag='"+RBLExamType.SelectedItem.Value+"' where ID="+intPaperID);
				}
				// Shows success and returns to RndAddPaper.aspx after 500 ms.
				Response.Write("<script>alert('考试试卷生成成功！')</script>");
				Response.Write("<script>setTimeout(function(){window.location='RndAddPaper.aspx'},500)</script>");
			}
			catch
			{
				// On any failure, rolls back the transaction and then deletes the paper itself
				// along with its rules, prepared rows, paper rows and notices. The CombSendInfo
				// delete removes every row with Flag 'A', not just this paper's rows. The user is
				// then sent back to RndAddPaper.aspx.
				sqlTransaction.Rollback();
				objFun.ExecuteSql("delete from GradeReule where PaperID="+intPaperID+";"
					+"delete from PaperRule where PaperID="+intPaperID+";"
					+"delete from CombSendInfo where Flag='A';"
					+"Delete from PaperInfo where ID="+intPaperID+";"
					+"Delete from PaperDataTmp where PaperID="+intPaperID+";"
					+"Delete from PaperData where PaperID="+intPaperID+";"
					+"delete from SysTip where FormTable='PaperInfo' and FormID="+intPaperID);
				Response.Write("<script>alert('确定考试人员时出错！')</script>");
				Response.Write("<script>setTimeout(function(){window.location='RndAddPaper.aspx'},500)</script>");
			}
			finally
			{
				// Closes the transaction connection whether generation succeeded or not.
				Conn.Close();
				Conn.Dispose();
			}

		}

		//静态随机抽检考试题目题号
		private void AddPaperData(int intPaperID,string strRubric,string strLore,string strSqlLore,string strExamUser,string strSubjectID,string strPaperDiff)
		{
			
			//题型
			string tmpAStr="";
			// One string per question type collects the chosen question ids as "id#id#". tmpA
			// through tmpI are written to RubricS, RubricD, RubricB, RubricF, RubricA, RubricC,
			// RubricT, RubricAN and RubricO.
			string tmpBStr="";
			string tmpCStr="";
			string tmpDStr="";
			string tmpEStr="";
			string tmpFStr="";
			string tmpGStr="";
			string tmpHStr="";
			string tmpIStr="";

			Random rd=new System.Random ();
			string strSql="";
			bool IsAgo=true;
			// strRubric is the paper's RubricDist. Slots 0 to 8 are per-type counts for types A to
			// I, and slot 9 is a fixed list. Fewer than ten slots, or a non-numeric count, makes
			// the Convert.ToInt32 calls below throw.
			string[] strRubricAry=strRubric.Split('#');
			string[] strLoreAry=strLore.Split('#');
			//取得符合条件的题号
			if (strIsRead.Trim()=="1")
			{
				strSql="select ID from RubricInfo "
					+" where IsDel='N' and Flag=@ExamType and "
					+" ISCheck='no' and ("+strSubjectID+") and "
					+strSqlLore.Trim()
					+" and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))";
			}
			else
			{
				strSql="select ID from RubricInfo "
					+" where IsDel='N' and Flag=@ExamType and "
					+" ISCheck='no' and ("+strSubjectID+") and "
					+strSqlLore.Trim()
					+" and (CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"')";
			}

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			DataSet GetDS=new DataSet();
			SqlDataAdapter GetCmd=null;
			// For each type with a positive count, the method loads the matching ids, caps the
			// count at the rows found, and draws random rows until the count is met. A count of 0
			// skips that type entirely.
			if (Convert.ToInt32(strRubricAry[0])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[0]);
				string strSqlTmp=strSql+" and RubricType='A'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"AExamData");
				int intCount=GetDS.Tables["AExamData"].Rows.Count;
				// Capping at the row count keeps the draw loop from asking for more questions than
				// exist. When nothing matches, Count becomes 0 and the loop exits at once.
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["AExamData"].Rows[AC]["ID"].ToString()+"#";
					// The duplicate test wraps both sides in '#', so "12#" is not found inside
					// "112#". For example, "#112#5#" does not contain "#12#".
					if (("#"+tmpAStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpAStr=tmpAStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				// Clears the tables so the next type's Fill starts from an empty DataSet.
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[1])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[1]);
				string strSqlTmp=strSql+" and RubricType='B'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"BExamData");
				int intCount=GetDS.Tables["BExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["BExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpBStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpBStr=tmpBStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[2])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[2]);
				string strSqlTmp=strSql+" and RubricType='C'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"CExamData");
				int intCount=GetDS.Tables["CExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["CExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpCStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpCStr=tmpCStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[3])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[3]);
				string strSqlTmp=strSql+" and RubricType='D'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"DExamData");
				int intCount=GetDS.Tables["DExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["DExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpDStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpDStr=tmpDStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[4])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[4]);
				string strSqlTmp=strSql+" and RubricType='E'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"EExamData");
				int intCount=GetDS.Tables["EExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["EExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpEStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpEStr=tmpEStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[5])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[5]);
				string strSqlTmp=strSql+" and RubricType='F'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"FExamData");
				int intCount=GetDS.Tables["FExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["FExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpFStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpFStr=tmpFStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[6])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[6]);
				string strSqlTmp=strSql+" and RubricType='G'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"GExamData");
				int intCount=GetDS.Tables["GExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["GExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpGStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpGStr=tmpGStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[7])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[7]);
				string strSqlTmp=strSql+" and RubricType='H'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"HExamData");
				int intCount=GetDS.Tables["HExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["HExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpHStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpHStr=tmpHStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[8])>0)
			{
				int Count=Convert.ToInt32(strRubricAry[8]);
				string strSqlTmp=strSql+" and RubricType='I'";
				GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
				GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
				GetCmd.Fill(GetDS,"IExamData");
				int intCount=GetDS.Tables["IExamData"].Rows.Count;
				if (Count>intCount) Count=intCount;
				while (IsAgo)
				{
					if (Count==0)
						break;
					int AC=rd.Next(intCount);
					string strAC=GetDS.Tables["IExamData"].Rows[AC]["ID"].ToString()+"#";
					if (("#"+tmpIStr).IndexOf("#"+strAC,0)==-1)
					{
						tmpIStr=tmpIStr+strAC;
						Count=Count-1;
					}
					else
						continue;
				}
				GetDS.Tables.Clear();
				GetCmd.Dispose();
			}
			GetDS.Clear();
			GetDS.Dispose();
			GetConn.Dispose();

			// Slot 9 is "0" for none; otherwise its '_' separators become '#' with a trailing '#'.
			// For example, "31_45" becomes "31#45#", which is stored in RubricJ.
			strRubric=strRubricAry[9].ToString().Trim();
			if (strRubric!="0")
				strRubric=strRubric.Trim().Replace("_","#")+"#";
			else
				strRubric="";
		
			strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,"
				+"RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) values("+intPaperID+",'"+strExamUser+"','"
				+tmpAStr+"','"+tmpBStr+"','"+tmpCStr+"','"+tmpDStr+"','"+tmpEStr+"','"
				+tmpFStr+"','"+tmpGStr+"','"+tmpHStr+"','"+tmpIStr+"','"+strRubric+"','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID')";
			// Writes this person's row through objFun.ExecuteSql, outside the caller's
			// transaction.
			objFun.ExecuteSql(strSql);
		}

		//动态随机抽题库规则
		private void AddRuleData(int intPaperID,string strExamUser,string strGetRubricIDSql,string strTypeRubric)
		{
			// Like AddPaperData, but each type's questions come from that type's PaperRule rows
			// for the paper. Each rule adds its own condition and its own count.
			string strRubric="ID#ID#ID#ID#ID#ID#ID#ID#ID#ID";
			
			//题型
			string tmpAStr="";
			string tmpBStr="";
			string tmpCStr="";
			string tmpDStr="";
			string tmpEStr="";
			string tmpFStr="";
			string tmpGStr="";
			string tmpHStr="";
			string tmpIStr="";

			Random rd=new System.Random ();
			string strSql="";
			bool IsAgo=true;
			// Only slots 0 to 8 act as on/off switches here; the number drawn comes from each
			// rule's GetNum. Slot 9 is handled at the end.
			string[] strRubricAry=strTypeRubric.Split('#');

			int intGetNum=0;
			string strRuleValue="";
			string strSqlTmp="";
			DataSet GetDS=new DataSet();
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			if (Convert.ToInt32(strRubricAry[0])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='A'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					// Curly single quotes in the stored condition are turned into straight quotes
					// before the text is added to the SQL.
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+"  and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"AExamData");
					int intCount=GetDS.Tables["AExamData"].Rows.Count;
					// The count is capped at the ids not already picked by earlier rules of the
					// same type. For example, if rule 1 took 3 of 5 shared ids and rule 2 matches
					// the same 5 with GetNum 4, only 2 are free, so 2 are drawn and the loop can
					// end.
					int intFree=GetFreeCount(GetDS.Tables["AExamData"],tmpAStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["AExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpAStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpAStr=tmpAStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					// Clearing after each rule lets the next rule's Fill reuse the same table
					// name.
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[1])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='B'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"BExamData");
					int intCount=GetDS.Tables["BExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["BExamData"],tmpBStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["BExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpBStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpBStr=tmpBStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[2])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='C'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"CExamData");
					int intCount=GetDS.Tables["CExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["CExamData"],tmpCStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["CExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpCStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpCStr=tmpCStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[3])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='D'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"DExamData");
					int intCount=GetDS.Tables["DExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["DExamData"],tmpDStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["DExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpDStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpDStr=tmpDStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[4])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='E'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"EExamData");
					int intCount=GetDS.Tables["EExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["EExamData"],tmpEStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["EExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpEStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpEStr=tmpEStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[5])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='F'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"FExamData");
					int intCount=GetDS.Tables["FExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["FExamData"],tmpFStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["FExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpFStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpFStr=tmpFStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[6])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='G'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"GExamData");
					int intCount=GetDS.Tables["GExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["GExamData"],tmpGStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["GExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpGStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpGStr=tmpGStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[7])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='H'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"HExamData");
					int intCount=GetDS.Tables["HExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["HExamData"],tmpHStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["HExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpHStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpHStr=tmpHStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			if (Convert.ToInt32(strRubricAry[8])>0)
			{
				SqlConnection GetConn2=new SqlConnection(strConn);
				GetConn2.Open();
				SqlCommand GetComm2=new SqlCommand("select RuleValue,GetNum from PaperRule where PaperID="+intPaperID+" and RubricType='I'",GetConn2);
				SqlDataReader rs2=GetComm2.ExecuteReader(CommandBehavior.CloseConnection);
				SqlDataAdapter GetCmd=null;
				while(rs2.Read())
				{
					strRuleValue=rs2["RuleValue"].ToString().Trim().Replace('‘','\'').Replace("’","'");
					intGetNum=Convert.ToInt32(rs2["GetNum"].ToString().Trim());
					strSqlTmp=strGetRubricIDSql+" and ("+strRuleValue+")";
					GetCmd=new SqlDataAdapter(strSqlTmp,GetConn);
					GetCmd.SelectCommand.Parameters.Add(new SqlParameter("@ExamType",strExamType));
					GetCmd.Fill(GetDS,"IExamData");
					int intCount=GetDS.Tables["IExamData"].Rows.Count;
					int intFree=GetFreeCount(GetDS.Tables["IExamData"],tmpIStr,"#");
					if (intGetNum>intFree) intGetNum=intFree;
					while (IsAgo)
					{
						if (intGetNum==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["IExamData"].Rows[AC]["ID"].ToString()+"#";
						if (("#"+tmpIStr).IndexOf("#"+strAC,0)==-1)
						{
							tmpIStr=tmpIStr+strAC;
							intGetNum=intGetNum-1;
						}
						else
							continue;
					}
					GetCmd.Dispose();
					GetDS.Tables.Clear();
				}
				rs2.Close();
				GetComm2.Dispose();
				GetConn2.Close();
				GetConn2.Dispose();
			}
			GetDS.Clear();
			GetDS.Dispose();
			GetConn.Close();
			GetConn.Dispose();

			// Same slot 9 handling as AddPaperData: "0" gives an empty RubricJ, and otherwise '_'
			// becomes '#' with a trailing '#'.
			strRubric=strRubricAry[9].ToString().Trim();
			if (strRubric!="0")
				strRubric=strRubric.Trim().Replace("_","#")+"#";
			else
				strRubric="";
		
			strSql="Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,"
				+"RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) values("+intPaperID+",'"+strExamUser+"','"
				+tmpAStr+"','"+tmpBStr+"','"+tmpCStr+"','"+tmpDStr+"','"+tmpEStr+"','"
				+tmpFStr+"','"+tmpGStr+"','"+tmpHStr+"','"+tmpIStr+"','"+strRubric+"','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID')";
			// Writes this person's row outside the caller's transaction.
			objFun.ExecuteSql(strSql);
		}

		//未选中的题号数量
		private int GetFreeCount(DataTable dtData,string strChosen,string strSplit)
		{
			// Counts rows whose ID is not yet in strChosen, wrapping both sides in the separator
			// for a whole-id match. For example, chosen "4#9#" with rows 4, 7 and 9 gives 1.
			int intFree=0;
			for (int i=0;i<dtData.Rows.Count;i++)
			{
				if ((strSplit+strChosen).IndexOf(strSplit+dtData.Rows[i]["ID"].ToString()+strSplit,0)==-1)
					intFree=intFree+1;
			}
			return intFree;
		}

		/// <summary>
		/// Switches the candidate source. "A" enables the department list and reloads by department
		/// and search text without the range filter. "B" loads the selected user group, and "C"
		/// loads the selected template.
		/// </summary>
		private void RBLChoose_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (RBLChoose.SelectedItem.Value=="A")
			{
				DDLDept.Enabled=true;
				DDLUserGroup.Enabled=false;
				DDLJoinTemp.Enabled=false;
				if (DDLDept.SelectedItem.Value=="0")
				{
					strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
						+" from UserInfo a,DeptInfo b "
						+" where a.DeptID=b.ID "
						+" and a.flag<>'B'";
				}
				if (DDLDept.SelectedItem.Value!="0")
				{
					strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName "
						+" from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") "
						+" and a.flag<>'B'";

				}
				if (txtQuery.Text.Trim()!="")
				{
					strSql=strSql+" and (a.UserName like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.UserCode like '%"+txtQuery.Text.Trim().Replace("'","''")+"%' or a.Worker like '%"+txtQuery.Text.Trim().Replace("'","''")+"%')";
				}
				strSql+=" order by a.UserCode";
				ShowData(strSql);
			}
			if (RBLChoose.SelectedItem.Value=="B")
			{
				// In group mode with no group selected, neither the enabled states nor LBSelect
				// change.
				if (DDLUserGroup.SelectedIndex!=-1)
				{
					DDLDept.Enabled=false;
					DDLJoinTemp.Enabled=false;
					DDLUserGroup.Enabled=true;
					LBSelect.Items.Clear();
					string strConn="";
					string strUserCode="";
					string strUserName="";
					string[] strUserCodeAry;
					string[] strUserNameAry;
					strConn=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection GetConn=new SqlConnection(strConn);
					GetConn.Open();
					// A group row stores comma-separated codes and names in matching order. The
					// loop runs over the names and indexes the codes, so both lists must have the
					// same number of entries.
					SqlCommand GetComm=new SqlCommand("select UserCode,UserName from UserGroup where ID="+DDLUserGroup.SelectedItem.Value,GetConn);
					SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
					if(rs.Read())
					{
						strUserCode=rs["UserCode"].ToString();
						strUserName=rs["UserName"].ToString();
					}
					rs.Close();
					GetComm.Dispose();
					GetConn.Close();
					GetConn.Dispose();
					if (strUserCode.Trim()!="")
					{
						ListItem tmpItem=null;
                        char[] tmpSplitAry = new char[] { ',' };
						strUserCodeAry=strUserCode.Split(tmpSplitAry);
						strUserNameAry=strUserName.Split(',');
						for (int k=0;k<strUserNameAry.Length;k++)
						{
							// Empty codes, such as the one after a trailing comma, are skipped.
							if (strUserCodeAry[k].Trim()!="")
							{
								tmpItem=new ListItem(strUserNameAry[k].Trim(),strUserCodeAry[k].Trim());
								LBSelect.Items.Add(tmpItem);
							}
						}
					}
				}
			}
			if (RBLChoose.SelectedItem.Value=="C")
			{
				DDLDept.Enabled=false;
				DDLJoinTemp.Enabled=true;
				DDLUserGroup.Enabled=false;
				LBSelect.Items.Clear();
				// The placeholder "0" leaves LBSelect empty after the clear above.
				if (DDLJoinTemp.SelectedItem.Value!="0")
				{
					string strConn="";
					string strDeptID="";
					string strUserCount="";
					strConn=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection GetConn=new SqlConnection(strConn);
					GetConn.Open();
					// DeptDist and UserDist are parallel '#' lists holding a department id and how
					// many people to draw from it. UserDist needs at least as many entries as
					// DeptDist.
					SqlCommand GetComm=new SqlCommand("select DeptDist,UserDist from JoinExamTemp where ID="+DDLJoinTemp.SelectedItem.Value,GetConn);
					SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
					if(rs.Read())
					{
						strDeptID=rs["DeptDist"].ToString();
						strUserCount=rs["UserDist"].ToString();
					}
					rs.Close();
					GetComm.Dispose();
					GetConn.Close();
					GetConn.Dispose();
					if (strDeptID.Trim()!="")
					{
						string[] strDeptIDAry=strDeptID.Split('#');
						string[] strUserCountAry=strUserCount.Split('#');

						for (int i=0;i<strDeptIDAry.Length;i++)
						{
							// Departments with an empty count or a count of "0" are skipped. Each
							// remaining department appends its draw to LBSelect.
							if (strUserCountAry[i].Trim()!="" && strUserCountAry[i].Trim()!="0")
							{
								LoadTempList(strDeptIDAry[i].Trim(),strUserCountAry[i].Trim());
							}
						}
					}
				}
			}
		}

		//随机抽人员
		private void LoadTempList(string strDeptID,string strUserCount)
		{
			// Adds strUserCount random users of the department (Flag 'A', UserLevel 'A') to
			// LBSelect without clearing it. This lets several departments accumulate in one list.
			int  intUserCount=0;
			Random rd=new System.Random ();
			//抽指定单位指定数量的员工
			if (strUserCount.Trim()!="" && strUserCount.Trim()!="0")
			{
				intUserCount=Convert.ToInt32(strUserCount.Trim());
				int Count=intUserCount;
				bool IsAgo=true;
				string tmpStr="";
				string strUserID="select ID from UserInfo where Flag='A' and UserLevel='A' and DeptID="+strDeptID;
				string UserCount=objFun.GetValues("select Count(*) as UserCount from UserInfo where Flag='A' and UserLevel='A' and DeptID="+strDeptID,"UserCount");
				// The counts are compared as text. When the request equals the department total,
				// all ids come from the one-argument GetValues; otherwise a random draw is made.
				// For example, "05" against "5" goes to the draw, which caps the count at the rows
				// found.
				if (strUserCount==UserCount)
					tmpStr=objFun.GetValues(strUserID);
				else
				{
					//抽人员
					string strConn=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection GetConn=new SqlConnection(strConn);
					DataSet GetDS=new DataSet();
					SqlDataAdapter GetCmd=new SqlDataAdapter(strUserID,GetConn);
					GetCmd.Fill(GetDS,"ChooseUser");
					int intCount=GetDS.Tables["ChooseUser"].Rows.Count;
					// Capping at the available users keeps the draw loop finite; with no users,
					// Count becomes 0.
					if (Count>intCount) Count=intCount;
					while (IsAgo)
					{
						if (Count==0)
							break;
						int AC=rd.Next(intCount);
						string strAC=GetDS.Tables["ChooseUser"].Rows[AC]["ID"].ToString()+",";
						// Ids are collected as "id,id," and wrapped in commas for a whole-id
						// match, so "2," is not found inside "12,".
						if ((","+tmpStr).IndexOf(","+strAC,0)==-1)
						{
							tmpStr=tmpStr+strAC;
							Count=Count-1;
						}
						else
							continue;
					}
					GetDS.Tables.Clear();
					GetCmd.Dispose();
					GetConn.Close();
					GetConn.Dispose();
				}
				// The id list is passed on only when something was picked.
				if (tmpStr.Trim()!="")
					LoadListItemUserList(tmpStr);
			}
		}

		private void LoadListItemUserList(string strDeptIDTmp)
		{
			// Drops the trailing separator, so "12,5," becomes "12,5" for the IN list. The input
			// must end with one separator character.
			strDeptIDTmp=strDeptIDTmp.Substring(0,strDeptIDTmp.Length-1);
			string strConn="";
			string strUserCode="";
			string strUserName="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			GetConn.Open();
			SqlCommand GetComm=new SqlCommand("select UserCode,UserName from UserInfo where ID in ("+strDeptIDTmp+")",GetConn);
			SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
			// Collects codes and names in the same order as comma lists, then splits them back
			// into pairs for the list items.
			while(rs.Read())
			{
				strUserCode=strUserCode+rs["UserCode"].ToString()+",";
				strUserName=strUserName+rs["UserName"].ToString()+",";
			}
			rs.Close();
			GetConn.Close();
			GetComm.Dispose();
			GetConn.Dispose();
			if (strUserCode.Trim()!="")
			{
				ListItem tmpItem=null;
				string[] strUserCodeAry=strUserCode.Split(',');
				string[] strUserNameAry=strUserName.Split(',');
				for (int k=0;k<strUserNameAry.Length;k++)
				{
					if (strUserCodeAry[k].Trim()!="")
					{
						tmpItem=new ListItem(strUserNameAry[k].Trim(),strUserCodeAry[k].Trim());
						// Appends to LBSelect without clearing it; LoadTempList callers clear the
						// list before the first department.
						LBSelect.Items.Add(tmpItem);
					}
				}
			}
		}

		//用户组
		private void DDLUserGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Replaces the candidates with the selected group's members, using the same comma-list
			// pairing as the group branch of RBLChoose_SelectedIndexChanged. The enabled states of
			// the lists are left unchanged.
			LBSelect.Items.Clear();
			string strConn="";
			string strUserCode="";
			string strUserName="";
			string[] strUserCodeAry;
			string[] strUserNameAry;
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection GetConn=new SqlConnection(strConn);
			GetConn.Open();
			SqlCommand GetComm=new SqlCommand("select UserCode,UserName from UserGroup where ID="+DDLUserGroup.SelectedItem.Value,GetConn);
			SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
			if(rs.Read())
			{
				strUserCode=rs["UserCode"].ToString();
				strUserName=rs["UserName"].ToString();
			}
			rs.Close();
			GetConn.Close();
			GetConn.Dispose();
			if (strUserCode.Trim()!="")
			{
				ListItem tmpItem=null;
                char[] tmpSplitAry = new char[] { ',' };
				strUserCodeAry=strUserCode.Split(tmpSplitAry);
				strUserNameAry=strUserName.Split(',');
				for (int k=0;k<strUserNameAry.Length;k++)
				{
					if (strUserCodeAry[k].Trim()!="")
					{
						tmpItem=new ListItem(strUserNameAry[k].Trim(),strUserCodeAry[k].Trim());
						LBSelect.Items.Add(tmpItem);
					}
				}
			}
		}

		//预设
		private void DDLJoinTemp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears the candidates first. The placeholder "0" leaves them empty; any other
			// template disables the department and group lists and loads its draws.
			LBSelect.Items.Clear();
			if (DDLJoinTemp.SelectedItem.Value!="0")
			{
				DDLDept.Enabled=false;
				DDLJoinTemp.Enabled=true;
				DDLUserGroup.Enabled=false;
				string strConn="";
				string strDeptID="";
				string strUserCount="";
				strConn=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection GetConn=new SqlConnection(strConn);
				GetConn.Open();
				SqlCommand GetComm=new SqlCommand("select DeptDist,UserDist from JoinExamTemp where ID="+DDLJoinTemp.SelectedItem.Value,GetConn);
				SqlDataReader rs=GetComm.ExecuteReader(CommandBehavior.CloseConnection);
				if(rs.Read())
				{
					strDeptID=rs["DeptDist"].ToString();
					strUserCount=rs["UserDist"].ToString();
				}
				rs.Close();
				GetComm.Dispose();
				GetConn.Close();
				GetConn.Dispose();
				if (strDeptID.Trim()!="")
				{
                    char[] tmpSplitAry = new char[] { '#' };
					string[] strDeptIDAry=strDeptID.Split(tmpSplitAry);
					string[] strUserCountAry=strUserCount.Split(tmpSplitAry);

					for (int i=0;i<strDeptIDAry.Length;i++)
					{
						// Same per-department draw as the template branch of
						// RBLChoose_SelectedIndexChanged. Counts of "" or "0" are skipped.
						if (strUserCountAry[i].Trim()!="" && strUserCountAry[i].Trim()!="0")
						{
							LoadTempList(strDeptIDAry[i].Trim(),strUserCountAry[i].Trim());
						}
					}
				}
			}
		}
	}
}
