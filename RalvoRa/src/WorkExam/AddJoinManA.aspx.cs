/*
 * Lets a user choose who will take an existing assessment paper, then creates each chosen person's
 * copy of it. Page_Load reads the login cookies and the paper's names on every request. On the
 * first load it also fills the department list and the candidate list. Candidates come either from
 * a department query filtered by search text or from a user group's stored code list. Buttons move
 * items between the candidate list LBSelect and the chosen list LBSelected. The next button
 * inserts per-user paper, exam-user and notice rows in one transaction, and on failure deletes the
 * paper and its related rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.WorkExam
{
	/// <summary>
	/// AddJoinManA 的摘要说明。
	/// </summary>
	public class AddJoinManA : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Label labExamUserTip;
		protected System.Web.UI.WebControls.Label labChooseTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLChoose;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.DropDownList DDLDept;
		protected System.Web.UI.WebControls.Label labUserGroupTip;
		protected System.Web.UI.WebControls.DropDownList DDLUserGroup;
		protected System.Web.UI.WebControls.Label labUserTip;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.CheckBox CBLastUse;
		protected System.Web.UI.WebControls.Label labHandSetTip;
		protected System.Web.UI.WebControls.CheckBox CBHandSet;
		protected System.Web.UI.WebControls.Label labSelectedUserTip;
		protected System.Web.UI.WebControls.Label labSelectUserTip;
		protected System.Web.UI.WebControls.ListBox LBSelected;
		protected System.Web.UI.WebControls.Button butAllSelect;
		protected System.Web.UI.WebControls.Button butOneSelect;
		protected System.Web.UI.WebControls.Button butOneDel;
		protected System.Web.UI.WebControls.Button butAllDel;
		protected System.Web.UI.WebControls.ListBox LBSelect;
		protected System.Web.UI.WebControls.ImageButton ImgBugNext;

		/// <summary>
		/// Cookie fields are filled from Request.Cookies on every request, and their values are
		/// URL-decoded in place before any handler reads them.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserLevel=null;
        /// <summary>
        /// Shared helper used for parameter lookups, the department list, text conversion, the
        /// managed-department condition and SQL outside the transaction.
        /// </summary>
        PublicFun objFun = new PublicFun();

		/// <summary>
		/// Scratch query text, rebuilt by each handler before use and reused as the insert text in
		/// ImgBugNext_Click.
		/// </summary>
		string strSql="";
		/// <summary>
		/// Paper key, parsed from the request's ID value on every request so postback handlers can
		/// also use it.
		/// </summary>
		int intPaperID=0;
		string strSubject="";
		string strExamName="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//getCookie
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced by the request's cookie, so the field is null when
			// the browser did not send that cookie.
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
			// Parsed before the login check, so this runs for every request, including ones with
			// no login cookie.
			intPaperID = Convert.ToInt32(Request["ID"].ToString().Trim());
			// Only the user code is tested here; the other five cookies are decoded below without
			// a null check.
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Sends the whole frameset back to Index.htm, and Response.End stops the rest of
				// the page from running.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Decoding in place means later comparisons such as level "C" or style "Y", and the
			// inserted user codes, use the plain values.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
			// Runs on postbacks too, because ImgBugNext_Click inserts strExamName and strSubject,
			// and these fields start empty on each request.
			LoadPaperInfo();
			if (!IsPostBack)
			{
                // The handset option can only be ticked when the HandComb system parameter equals
                // "1".
                if (objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='HandComb'", "ParmValue") == "1") CBHandSet.Enabled = true;
                else CBHandSet.Enabled = false;
                // When CheckInfo does not return "Yes", the page shows an alert and returns,
                // leaving both lists and the group list unfilled.
                if (objFun.CheckInfo() != "Yes")
                {
                    Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    return;
                }
				// Returning false from the confirm dialog cancels the postback, so nothing is
				// generated unless the user agrees.
				ImgBugNext.Attributes.Add("onclick", "javascript:{if(confirm('确认无误吗？生成测评试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面！！！')==false) return false;}");
                objFun.LoadDeptInfo(DDLDept, myDeptID.Value, myUserCode.Value, myUserLevel.Value);
				// Level "C" users get an extra entry with value "0", which the query code below
				// treats as all departments; it is preselected.
				if(myUserLevel.Value=="C")
				{
					string strTempDept="所有单位";
					// When the style cookie is "Y", the label is passed through ConvertGBBig
					// before being shown.
					if(myUserStyle.Value=="Y") strTempDept=objFun.ConvertGBBig(strTempDept);
					ListItem ItemNew=new ListItem(strTempDept,"0");
					DDLDept.Items.Add(ItemNew);
					DDLDept.Items.FindByValue("0").Selected=true;
				}			
				// Value "0" lists every user whose flag is not 'B'; any other value adds the
				// condition text returned by GetManagDeptID for that department.
				if(DDLDept.SelectedItem.Value=="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
				if(DDLDept.SelectedItem.Value!="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and a.flag<>'B'";
				// The search text is matched as a substring of name, code or Worker, with single
				// quotes doubled by SafeSql.
				if(txtQuery.Text.Trim()!="") strSql=strSql+" and (a.UserName like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.UserCode like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.Worker like '%"+SafeSql(txtQuery.Text.Trim())+"%')";
				strSql=strSql+" order by a.UserCode";
				ShowData(strSql);
				LoadUserGroup();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null gives an empty string.
		/// </summary>
		private string SafeSql(string strValue)
		{
			if(strValue==null) return "";
			return strValue.Replace("'","''");
		}
		
		#region  以下用户帐户
		/// <summary>
		/// Rebinds the group drop-down with ID as value and GroupName as text, ordered by ID;
		/// SqlDataAdapter.Fill opens and closes the connection itself.
		/// </summary>
		private void LoadUserGroup()
		{
			string strConn="";
			DDLUserGroup.Items.Clear();
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			SqlDataAdapter myCommand = new SqlDataAdapter("select ID,GroupName from UserGroup order by ID", Conn);
			DataSet ds = new DataSet();
			myCommand.Fill(ds,"UserGroup");		
			DDLUserGroup.DataTextField="GroupName";
			DDLUserGroup.DataValueField="ID";
			DDLUserGroup.DataSource=ds.Tables["UserGroup"].DefaultView;
			DDLUserGroup.DataBind();			
			myCommand.Dispose();										
			ds.Dispose();
			Conn.Close();
			Conn.Dispose();
		}

		/// <summary>
		/// Reads at most one row for the paper; if none exists, strSubject and strExamName stay
		/// empty and are inserted as empty strings later.
		/// </summary>
		private void LoadPaperInfo()
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			Conn.Open();
			SqlCommand Cmd=new SqlCommand("select ExamName,SubjectName  from WorkPaperInfo where ID="+intPaperID,Conn);
			SqlDataReader MyReader;
			MyReader=Cmd.ExecuteReader(CommandBehavior.SingleRow);
			if(MyReader.Read())
			{
				strSubject=MyReader["SubjectName"].ToString();
				strExamName=MyReader["ExamName"].ToString();
			}
			MyReader.Close();
			Cmd.Dispose();
			Conn.Close();
			Conn.Dispose();
		}

		/// <summary>
		/// Binds LBSelect with UserCode as value and the query's "code[name]" column as text, then
		/// shows the new candidate count in the label.
		/// </summary>
		private void ShowData(string strSql)
		{
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			SqlDataAdapter myCommand = new SqlDataAdapter(strSql, Conn);
			DataSet ds = new DataSet();
			myCommand.Fill(ds,"UserInfo");		
			LBSelect.DataTextField="UserName";
			LBSelect.DataValueField="UserCode";
			LBSelect.DataSource=ds.Tables["UserInfo"].DefaultView;
			LBSelect.DataBind();			
			myCommand.Dispose();										
			ds.Dispose();
			Conn.Close();
			Conn.Dispose();
			labSelectUserTip.Text="待选人员("+LBSelect.Items.Count+")";
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit, so they are in place
		/// when postback events are raised.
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.butAllSelect.Click += new System.EventHandler(this.butAllSelect_Click);
			this.butOneSelect.Click += new System.EventHandler(this.butOneSelect_Click);
			this.butOneDel.Click += new System.EventHandler(this.butOneDel_Click);
			this.butAllDel.Click += new System.EventHandler(this.butAllDel_Click);
			this.ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBugNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebuilds the candidate list with the same rules as the first load, for the newly chosen
		/// department; the chosen list is left as it is.
		/// </summary>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(DDLDept.SelectedItem.Value=="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
			if(DDLDept.SelectedItem.Value!="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and a.flag<>'B'";
			if(txtQuery.Text.Trim()!="") strSql=strSql+" and (a.UserName like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.UserCode like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.Worker like '%"+SafeSql(txtQuery.Text.Trim())+"%')";
			strSql=strSql+" order by a.UserCode";
			ShowData(strSql);
		}

		/// <summary>
		/// Repeats the department query with the current search text, so a search always stays
		/// within the selected department.
		/// </summary>
		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(DDLDept.SelectedItem.Value=="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
			if(DDLDept.SelectedItem.Value!="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and a.flag<>'B'";
			if(txtQuery.Text.Trim()!="") strSql=strSql+" and (a.UserName like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.UserCode like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.Worker like '%"+SafeSql(txtQuery.Text.Trim())+"%')";
			strSql=strSql+" order by a.UserCode";
			ShowData(strSql);
		}

		/// <summary>
		/// Copies every candidate as a new ListItem; ListItem equality compares text and value, so
		/// people already chosen are not added twice.
		/// </summary>
		private void butAllSelect_Click(object sender, System.EventArgs e)
		{
			ListItem ItemTemp=null;
			for(int i=0;i<LBSelect.Items.Count;i++)
			{
				ItemTemp=new ListItem(LBSelect.Items[i].Text,LBSelect.Items[i].Value);
				if(LBSelected.Items.IndexOf(ItemTemp)==-1) LBSelected.Items.Add(ItemTemp);
			}
			// Every candidate has been handled by the loop, so the list is emptied and its count
			// is shown as 0.
			LBSelect.Items.Clear(); 
			labSelectUserTip.Text="待选人员<font color=red>(0)</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		/// <summary>
		/// Moves only the highlighted candidates that are not already chosen. Their values are
		/// collected as "U1#U2#", which splits into "U1", "U2" and "".
		/// </summary>
		private void butOneSelect_Click(object sender, System.EventArgs e)
		{
			string strTempStr="";
			if(LBSelect.SelectedIndex>-1)
			{
				for(int i=0;i<LBSelect.Items.Count;i++)
				{
					if(LBSelect.Items[i].Selected && LBSelected.Items.IndexOf(LBSelect.Items[i])==-1)
					{
						// The same ListItem object is added, so it arrives in the chosen list
						// still marked as selected.
						LBSelected.Items.Add(LBSelect.Items[i]);
						strTempStr=strTempStr+LBSelect.Items[i].Value+"#";
					}
				}
				string[] arrItem;
				arrItem=strTempStr.Split('#');
				// A length above 1 means at least one value was collected; with nothing moved the
				// split yields a single empty string.
				if(arrItem.Length>1)
				{
					for(int i=0;i<arrItem.Length;i++)
					{
						for(int j=0;j<LBSelect.Items.Count;j++)
						{
							// Items are removed by value. The trailing empty split entry matches
							// only an item whose value is empty.
							if(LBSelect.Items[j].Value==arrItem[i]) LBSelect.Items.Remove(LBSelect.Items[j]);
						}
					}
				}
			}			
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		/// <summary>
		/// Mirror of butOneSelect_Click: highlighted chosen items go back to the candidates and are
		/// then removed from the chosen list by value.
		/// </summary>
		private void butOneDel_Click(object sender, System.EventArgs e)
		{
			string strTempStr="";
			if(LBSelected.SelectedIndex>-1)
			{
				for(int i=0;i<LBSelected.Items.Count;i++)
				{
					if(LBSelected.Items[i].Selected && LBSelect.Items.IndexOf(LBSelected.Items[i])==-1)
					{
						LBSelect.Items.Add(LBSelected.Items[i]);
						strTempStr=strTempStr+LBSelected.Items[i].Value+"#";
					}
				}
				string[] arrItem;
				arrItem=strTempStr.Split('#');
				if(arrItem.Length>1)
				{
					for(int i=0;i<arrItem.Length;i++)
					{
						for(int j=0;j<LBSelected.Items.Count;j++)
						{
							if(LBSelected.Items[j].Value==arrItem[i]) LBSelected.Items.Remove(LBSelected.Items[j]);
						}
					}
				}
			}
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		/// <summary>
		/// Returns every chosen person to the candidates without duplicates, then empties the
		/// chosen list.
		/// </summary>
		private void butAllDel_Click(object sender, System.EventArgs e)
		{
			ListItem ItemTemp=null;
			for(int i=0;i<LBSelected.Items.Count;i++)
			{
				ItemTemp=new ListItem(LBSelected.Items[i].Text,LBSelected.Items[i].Value);
				if(LBSelect.Items.IndexOf(ItemTemp)==-1) LBSelect.Items.Add(ItemTemp);
			}
			LBSelected.Items.Clear();  
			labSelectUserTip.Text="待选人员<font color=red>("+LBSelect.Items.Count+")</font>";
			labSelectedUserTip.Text="已选人员<font color=red>("+LBSelected.Items.Count+")</font>";
		}

		/// <summary>
		/// Writes every row needed for each chosen person to take the paper. All per-user inserts
		/// share one transaction, and the paper is marked as last-joined or not afterwards.
		/// </summary>
		private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strRelaIDS="";
			// An empty chosen list only raises an alert (converted when the style is "Y"); no
			// database work is done.
			if(LBSelected.Items.Count==0)
			{
				if(myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("请选择参加考试人员信息")+"！')</script>");
				else Response.Write("<script>alert('请选择参加考试人员信息！')</script>");
				return;
			}
			// Hiding the button means this response does not render it again.
			ImgBugNext.Visible=false;
			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			Conn.Open();
			SqlTransaction Tran=Conn.BeginTransaction();
			SqlCommand Cmd=new SqlCommand();
		
			Cmd.Connection=Conn;
			Cmd.Transaction=Tran;
			// A timeout of 0 lets each command run without a time limit, since the copies can take
			// long for many users.
			Cmd.CommandTimeout = 0;
			try
			{
				for(int i=0;i<LBSelected.Items.Count;i++)
				{
					// Every copied row gets the constant "ID" in SortInfo.
					strRelaIDS="ID";
					strSql="Insert into WorkPaperData(PaperID,UserCode,RubricS,RubricD,SortInfo) ";
					// Copies the paper's template rows, those with an empty UserCode, once per
					// person under that person's code. For example, 20 template rows and 3 people
					// insert 60 rows.
					strSql=strSql+" select PaperID,'"+SafeSql(LBSelected.Items[i].Value.Trim())+"' as UserCode,RubricS,RubricD,'"+strRelaIDS+"' as SortInfo from WorkPaperData where UserCode='' and PaperID="+intPaperID;
					Cmd.CommandText=strSql;					
					Cmd.ExecuteNonQuery();
					// Creates the person's exam entry with score '0', flag 'A', and empty login IP
					// and date.
					Cmd.CommandText="Insert into WorkExamUser(UserCode,PaperID,ExamName,SubjectName,GetCountFen,Flag,LoginIP,LastDate) values('"+SafeSql(LBSelected.Items[i].Value.Trim())+"',"+intPaperID+",'"+SafeSql(strExamName)+"','"+SafeSql(strSubject)+"','0','A','','')";
					Cmd.ExecuteNonQuery();
					string strInfoURL="WorkExam/FrmMyWorkExamList.aspx";
					string strInfoContent="您有最新的测评信息！";
					// Notice row addressed to the person (GetNumber) from the current user
					// (SendNumber). FormTable and FormID tie it to this paper, which is what the
					// cleanup below deletes by.
					strSql="Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(";
					strSql=strSql+"'"+strInfoContent+"','','"+strInfoURL+"','B','"+System.DateTime.Now.ToString()+"','A','"+SafeSql(LBSelected.Items[i].Value.Trim())+"','"+SafeSql(myUserCode.Value)+"','WorkPaperInfo',"+intPaperID+")";
					Cmd.CommandText=strSql;
					Cmd.ExecuteNonQuery();
					// The handset message goes through the helper, outside this transaction, so a
					// later rollback does not recall it.
					if(CBHandSet.Checked)objFun.SendHandSet(LBSelected.Items[i].Value.Trim(),"考试系统提醒："+strInfoContent,myUserName.Value);
				}
				// Commits only after every person's inserts succeeded; an exception for any person
				// rolls back the inserts for all of them.
				Tran.Commit();
				// The log entry and the LastJoin update run through ExecuteSql outside the
				// transaction, after the commit.
				objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('测评试卷操作生成成功！','"+SafeSql(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"')");
				if(CBLastUse.Checked)objFun.ExecuteSql("update WorkPaperInfo set LastJoin='Y' where ID="+intPaperID);
				else objFun.ExecuteSql("update WorkPaperInfo set LastJoin='N' where ID="+intPaperID);
				Response.Write("<script>alert('测评试卷生成成功！')</script>");
				Response.Write("<script>setTimeout(function(){window.location='FrmWorkPaperList.aspx'},500)</script>");
			}
			catch
			{
				// After the rollback, deletes the paper record itself together with its grade
				// rules, data rows, exam users and notices, plus CombSendInfo rows with flag 'A'.
				Tran.Rollback();
				objFun.ExecuteSql("delete from WorkGradeReule where PaperID="+intPaperID+";delete from CombSendInfo where Flag='A';Delete from WorkPaperData where PaperID="+intPaperID+";Delete from WorkExamUser where PaperID="+intPaperID+";Delete from WorkPaperInfo where ID="+intPaperID+";delete from SysTip where FormTable='WorkPaperInfo' and FormID="+intPaperID);
				Response.Write("<script>alert('确定考试人员时出错！')</script>");
				Response.Write("<script>setTimeout(function(){window.location='FrmWorkPaperList.aspx'},500)</script>");
			}
			finally
			{
				// Runs on both success and failure, so the connection is always closed after the
				// transaction ends.
				Cmd.Dispose();
				Conn.Close();
				Conn.Dispose();
			}
		}

		/// <summary>
		/// Value "A" switches to department mode and reloads candidates by department; any other
		/// value switches to group mode.
		/// </summary>
		private void RBLChoose_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(RBLChoose.SelectedItem.Value=="A")
			{
				DDLDept.Enabled=true;
				DDLUserGroup.Enabled=false;
				if(DDLDept.SelectedItem.Value=="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
				if(DDLDept.SelectedItem.Value!="0") strSql="select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and ("+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and a.flag<>'B'";
				if(txtQuery.Text.Trim()!="") strSql=strSql+" and (a.UserName like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.UserCode like '%"+SafeSql(txtQuery.Text.Trim())+"%' or a.Worker like '%"+SafeSql(txtQuery.Text.Trim())+"%')";
				strSql=strSql+"  order by a.UserCode";
				ShowData(strSql);
			}
			else
			{
				// With no group available, the method returns before changing which drop-down is
				// enabled.
				if(DDLUserGroup.SelectedIndex==-1) return;
				DDLDept.Enabled=false;
				DDLUserGroup.Enabled=true;       
				LBSelect.Items.Clear();
				string strConn="";
				string strUserCode="";
				string strUserName="";
				strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection Conn=new SqlConnection(strConn);
				Conn.Open();
				// Reads the group's stored member codes and names using a parameter instead of
				// string concatenation.
				SqlCommand Cmd=new SqlCommand("select UserCode,UserName from UserGroup where ID=@ID",Conn);
				Cmd.Parameters.Add(new SqlParameter("@ID",DDLUserGroup.SelectedItem.Value));
				SqlDataReader MyReader;
				MyReader=Cmd.ExecuteReader(CommandBehavior.SingleRow);
				if(MyReader.Read())
				{
					strUserCode=MyReader["UserCode"].ToString();
					strUserName=MyReader["UserName"].ToString();		
				}
				MyReader.Close();
				Conn.Close();
				Conn.Dispose();
				if(strUserCode.Trim()!="")
				{
					ListItem ItemTemp=null;
					// Codes and names are parallel comma-separated lists. For example, "U1,U2" and
					// "N1,N2" give the items N1/U1 and N2/U2.
					string[] arrUserCode=strUserCode.Split(',');
					string[] arrUserName=strUserName.Split(',');
					for(int i=0;i<arrUserName.Length;i++)
					{
						// Empty codes, such as the one produced by a trailing comma, are skipped.
						if(arrUserCode[i].Trim()!="")
						{
							ItemTemp=new ListItem(arrUserName[i].Trim(),arrUserCode[i].Trim());
							LBSelect.Items.Add(ItemTemp);							
						}
					}
				}
			}
		}

		/// <summary>
		/// Reloads the candidates from the newly chosen group. Unlike the group branch in
		/// RBLChoose_SelectedIndexChanged, it does not check for an empty selection or change which
		/// lists are enabled.
		/// </summary>
		private void DDLUserGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LBSelect.Items.Clear();
			string strConn="";
			string strUserCode="";
			string strUserName="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection Conn=new SqlConnection(strConn);
			Conn.Open();
			SqlCommand Cmd=new SqlCommand("select UserCode,UserName from UserGroup where ID=@ID",Conn);
			Cmd.Parameters.Add(new SqlParameter("@ID",DDLUserGroup.SelectedItem.Value));
			SqlDataReader MyReader;
			MyReader=Cmd.ExecuteReader(CommandBehavior.SingleRow);
			if(MyReader.Read())
			{
				strUserCode=MyReader["UserCode"].ToString();
				strUserName=MyReader["UserName"].ToString();		
			}
			MyReader.Close();
			Conn.Close();
			Conn.Dispose();
			if(strUserCode.Trim()!="")
			{
				ListItem ItemTemp=null;
				string[] arrUserCode=strUserCode.Split(',');
				string[] arrUserName=strUserName.Split(',');
				for(int i=0;i<arrUserName.Length;i++)
				{
					if(arrUserCode[i].Trim()!="")
					{
						ItemTemp=new ListItem(arrUserName[i].Trim(),arrUserCode[i].Trim());
						LBSelect.Items.Add(ItemTemp);							
					}
				}
			}
		}
	}
}
