/*
 * Lets a logged-in user pick a practice subject, knowledge point (LoreName) and rubric type, then
 * start practice in JoinStudy.aspx or clear their study history. Page_Load checks the cookies and,
 * on first load, fills DDLSubject with subjects that have Flag 'B' rubrics the user may browse.
 * Changing the subject runs LoadSubjectLore, which refills both lower lists. Changing the
 * knowledge point refills only DDLRubricType. ImgDefault_Click validates the choices and counts
 * matching rubrics before redirecting, and ImgClear_Click deletes StudyHistory rows for the chosen
 * subject and knowledge point.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.LineStudyExam
{
	public class TaskInfoList : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Image ImageStudy;
		protected System.Web.UI.WebControls.Image ImageTask;
		protected System.Web.UI.WebControls.TextBox txtUserCode;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.ImageButton ImgDefault;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLLoreName;
		protected System.Web.UI.WebControls.DropDownList DDLRubricType;
		protected System.Web.UI.WebControls.ImageButton ImgClear;
		protected System.Web.UI.WebControls.Label labRubricSum;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.myUserCode=new System.Web.HttpCookie("ExamUserCode");
			this.myUserCode=Request.Cookies["ExamUserCode"];
			this.myUserName=new System.Web.HttpCookie("ExamUserName");
			this.myUserName=Request.Cookies["ExamUserName"];
			this.myDeptID=new System.Web.HttpCookie("ExamDeptID");
			this.myDeptID=Request.Cookies["ExamDeptID"];
			this.myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			this.myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			this.myUserSex=new System.Web.HttpCookie("ExamUserSex");
			this.myUserSex=Request.Cookies["ExamUserSex"];
			// A missing or empty user-code cookie counts as not logged in. Response.End stops the
			// page before any list is filled.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write ("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				if(!IsPostBack)
				{
					// ImgClear stays hidden until a knowledge point list is loaded. Its onclick
					// returns false when the browser confirm is cancelled, which prevents the
					// postback.
					this.ImgClear.Visible =false;
					this.ImgClear.Attributes.Add("onclick","javascript:{if(confirm('确定要清除此科目下该知识点的所有练习记录吗？')==false) return false;}");
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						// labRubricSum shows the StudyRubricSum parameter. A blank value falls
						// back to "10".
						string sValue=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='StudyRubricSum'","ParmValue").Trim();
						if(sValue.Trim()=="") this.labRubricSum.Text="10";
						else this.labRubricSum.Text=sValue;
						// ImgDefault_Click later tests txtUserCode to decide whether the user is
						// logged in.
						this.txtUserCode.Text=myUserCode.Value;
						this.txtUserName.Text=myUserName.Value;
						this.DDLRubricType.Items.Clear();
						this.DDLSubject.DataTextField="SubjectName";
						this.DDLSubject.DataValueField="ID";
						// Subjects are listed only if their BrowUserCode starts with the all-users
						// marker after a comma, or contains the user's code as a whole entry.
						// Example: BrowUserCode "A01,B02" becomes ",A01,B02,", which matches user
						// "B02" but not "B0". Single quotes in the code are doubled.
						this.DDLSubject.DataSource=objFun.RetrunDataView("select ID,SubjectName from SubjectInfo where ID in(select DISTINCT SubjectID from RubricInfo where Flag='B') and (BrowUserCode like ',%所有人员%' or  (','+BrowUserCode+',') like '%,"+myUserCode.Value.Replace("'","''")+",%') order by ID");
						// Page-wide DataBind replaces DDLSubject's items, so the placeholder must
						// be inserted after binding.
						this.DataBind();
						// Value "0" marks "no subject chosen". LoadSubjectLore and
						// ImgDefault_Click both test for it.
						System.Web.UI.WebControls.ListItem ItemInfo=new System.Web.UI.WebControls.ListItem("--请选择练习科目--","0");
						DDLSubject.Items.Insert(0,ItemInfo);
					}
				}
			}
		}

		//加载知识点诶专题
		private void LoadSubjectLore()
		{
			// Both lower lists are cleared first, so entries from the previous subject disappear
			// even when the placeholder is picked.
			this.DDLLoreName.Items.Clear();
			this.DDLRubricType.Items.Clear();
			this.ImgClear.Visible =false;
			if(this.DDLSubject.SelectedItem.Value!="0")
			{
				this.DDLLoreName.DataTextField="ParmName";
				this.DDLLoreName.DataValueField="ParmName";
				// Distinct knowledge points of the subject's Flag 'B' rubrics. The name serves as
				// both text and value.
				this.DDLLoreName.DataSource=objFun.RetrunDataView("select  DISTINCT LoreName as ParmName from RubricInfo where SubjectID='"+this.DDLSubject.SelectedItem.Value.Replace("'","''")+"' and Flag='B'");
				this.DDLLoreName.DataBind();
				// The first knowledge point is preselected and its rubric types loaded at once,
				// the same steps as DDLLoreName_SelectedIndexChanged.
				if(this.DDLLoreName.Items.Count>0)
				{
					this.DDLLoreName.SelectedIndex=0;
					this.DDLRubricType.Items.Clear();
					this.DDLRubricType.DataTextField="RubricType";
					this.DDLRubricType.DataValueField="RubricType";
					this.DDLRubricType.DataSource=objFun.RetrunDataView("select  DISTINCT RubricType  from RubricInfo where SubjectID='"+this.DDLSubject.SelectedItem.Value.Replace("'","''")+"' and Flag='B' and LoreName='"+this.DDLLoreName.SelectedItem.Text.Trim().Replace("'","''")+"' order by RubricType");
					this.DDLRubricType.DataBind();
					// With no types, a blank item valued "0" is added so the list still has an
					// entry.
					if(this.DDLRubricType.Items.Count==0)
					{
						System.Web.UI.WebControls.ListItem ItemInfo=new System.Web.UI.WebControls.ListItem("","0");
						this.DDLRubricType.Items.Add(ItemInfo);
					}
					else
					{
						// Values keep the raw type codes that go into the count query and the
						// redirect. GetRubricType supplies only the display text.
						for(int i=0;i<this.DDLRubricType.Items.Count;i++)
							this.DDLRubricType.Items[i].Text =objFun.GetRubricType(this.DDLRubricType.Items[i].Value,"0");
					}
					// Clearing is offered only once at least one knowledge point exists for the
					// subject.
					this.ImgClear.Visible =true;
				}
			}
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadSubjectLore();
		}

		#region Web 窗体设计器生成的代码
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();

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
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.DDLLoreName.SelectedIndexChanged += new System.EventHandler(this.DDLLoreName_SelectedIndexChanged);
			this.ImgDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgDefault_Click);
			this.ImgClear.Click += new System.Web.UI.ImageClickEventHandler(this.ImgClear_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Checks run in order and the first failure alerts and stops. A negative SelectedIndex
			// means the list has no selection.
			if(this.txtUserCode.Text.Trim()=="")
				Response.Write("<script>alert('请登陆系统才可以练习！')</script>");
			else if (this.DDLSubject.SelectedItem.Value=="0")
				Response.Write("<script>alert('请选择练习科目信息！')</script>");
			else if (this.DDLLoreName.SelectedIndex<0)
				Response.Write("<script>alert('请选择练习知识点！')</script>");
			else if (this.DDLRubricType.SelectedIndex<0)
				Response.Write("<script>alert('请选择练习题型！')</script>");
			else
			{
				// Counts rubrics matching subject, knowledge point, type and Flag 'B'. A blank or
				// "0" result means there is nothing to practise.
				string sValue=objFun.GetValues("select Count(*) as CountInfo from RubricInfo where SubjectID='"+DDLSubject.SelectedItem.Value.Replace("'","''")+"' and LoreName='"+DDLLoreName.SelectedItem.Value.Replace("'","''") +"' and Flag='B' and RubricType='"+DDLRubricType.SelectedItem.Value.Replace("'","''") +"'","CountInfo"); 
				// On redirect the subject name and knowledge point are URL-encoded. SubjectID and
				// RubricType go into the query string as they are.
				if(sValue.Trim()==""  || sValue.Trim()=="0")
					Response.Write("<script>alert('练习题库中暂没有试题，无法练习！')</script>");
				else
					Response.Redirect("JoinStudy.aspx?SubjectName="+Server.UrlEncode(DDLSubject.SelectedItem.Text)+"&SubjectID="+DDLSubject.SelectedItem.Value+"&LoreName="+Server.UrlEncode(DDLLoreName.SelectedItem.Text)+"&RubricType="+DDLRubricType.SelectedItem.Value);
			}
		}

		private void ImgClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletes the current user's history for the selected subject and knowledge point
			// across all rubric types. It uses the cookie code, not txtUserCode.
			objFun.ExecuteSql("delete from StudyHistory  where UserCode='"+this.myUserCode.Value.Replace("'","''")+"' and SubjectID='"+DDLSubject.SelectedItem.Value.Replace("'","''")+"' and LoreName='"+DDLLoreName.SelectedItem.Text.Replace("'","''")+"'");
			Response.Write ("<script>alert('清除练习记录操作成功！')</script>");
		}

		private void DDLLoreName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no knowledge point selected, the type list and ImgClear are left as they are.
			if(this.DDLLoreName.SelectedIndex>-1)
			{
				this.DDLRubricType.Items.Clear();
				this.DDLRubricType.DataTextField="RubricType";
				this.DDLRubricType.DataValueField="RubricType";
				this.DDLRubricType.DataSource=objFun.RetrunDataView("select  DISTINCT RubricType  from RubricInfo where SubjectID='"+this.DDLSubject.SelectedItem.Value.Replace("'","''")+"' and Flag='B' and LoreName='"+this.DDLLoreName.SelectedItem.Text.Trim().Replace("'","''")+"' order by RubricType");
				this.DDLRubricType.DataBind();
				if(this.DDLRubricType.Items.Count==0)
				{
					System.Web.UI.WebControls.ListItem ItemInfo=new System.Web.UI.WebControls.ListItem("","0");
					this.DDLRubricType.Items.Add(ItemInfo);
				}
				else
				{
					// Values keep the raw type codes. Each item's text is replaced by
					// GetRubricType's display name.
					for(int i=0;i<this.DDLRubricType.Items.Count;i++)
						this.DDLRubricType.Items[i].Text =objFun.GetRubricType(this.DDLRubricType.Items[i].Value,"0");
				}
				this.ImgClear.Visible =true;
			}
		}

	}
}
