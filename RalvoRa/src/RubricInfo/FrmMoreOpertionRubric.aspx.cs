/*
 * Backs a page for batch work on question banks. Page_Load rebuilds the user's manage/add flags
 * from cookies and the UserPower table on every request, and those flags limit which subjects
 * LoadSubject lists and which rows LoadMoreRubric reads. Picking a subject fills the
 * knowledge-point list. ImgShowRubric_Click checks the selections and then writes the matching
 * questions into the hidden txtRubricDoc field as paragraphs. The CheckRubric methods turn that
 * text back into records split on '。。' and fields split on '//', and check the field count and
 * content for each question type.
 */
namespace RalvoRa.RubricInfo
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Drawing;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	public class FrmMoreOpertionRubric : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgQueryRubric;
		protected System.Web.UI.WebControls.Image ImgEditRubricInfo;
		protected System.Web.UI.WebControls.Image ImgCountRubric;
		protected System.Web.UI.WebControls.Image ImgManagRubric;
		protected System.Web.UI.WebControls.DropDownList DDLOpertion;
		protected System.Web.UI.WebControls.DropDownList DDLRubricType;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.ImageButton ImgButEdit;
		/// <summary>
		/// Holds the question document as HTML paragraphs. LoadMoreRubric writes it, and the
		/// CheckRubric methods read it back after RemoveString strips the paragraph tags.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDoc;
		/// <summary>
		/// Each selected item becomes one Flag='value' term ORed into the LoadMoreRubric query.
		/// ImgShowRubric_Click refuses to continue unless at least one item is selected.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList CBLFlag;
		protected System.Web.UI.WebControls.Label labRubricError;
		protected System.Web.UI.WebControls.DropDownList DDLLoreName;
		protected System.Web.UI.WebControls.ImageButton ImgShowRubric;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		//定义题库管理权限值
		private HttpCookie myUserCode=null;
		/// <summary>
		/// These cookies are read afresh on each request, so nothing about the user survives
		/// between postbacks except the browser's cookies.
		/// </summary>
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// "Y" in strMPower lets the user see every subject and every question. Otherwise the user
		/// only sees subjects listing them as an editor and only questions they created. Both flags
		/// default to "N" until Page_Load reads them.
		/// </summary>
		string strMPower="N";
		string strAPower="N";

		/// <summary>
		/// Runs on every request, including postbacks. The permission flags are instance fields, so
		/// they must be reloaded here before any handler such as ImgShowRubric_Click uses them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			//验证试用权限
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
			// A missing or empty user-code cookie means no login. The script sends the top frame
			// to Index.htm, and Response.End stops the page so no handler runs.
			if (myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Cookie values are URL-encoded when stored, so they are decoded before being
				// compared with database values.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				//验证题库管理权限
				strMPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","ManagRubric");
				// Doubling each single quote keeps the user code inside the quoted SQL literal. A
				// user code of O'Brien becomes 'O''Brien'.
				strAPower=objFun.GetValues("select AddRubric from UserPower where UserCode='" + myUserCode.Value.Replace("'","''") + "'","AddRubric");
				//检查权限
				if (!Page.IsPostBack)
				{
					// The permission and CheckInfo checks run only on the first GET. Only when
					// both pass are the subjects loaded, and on postbacks the list is kept in view
					// state.
					if (strMPower.Trim()!="Y" && strAPower.Trim()!="Y")
						Response.Write("<script>alert('添加或管理题库权限未开放！')</script>");
					else if (objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
						LoadSubject();
				}
			}
		}
		/// <summary>
		/// Fills DDLSubject from SubjectInfo, newest ID first, then puts a "--please choose--" item
		/// with value "0" at the top. ImgShowRubric_Click treats "0" as no subject chosen.
		/// </summary>
		private void LoadSubject()
		{
			//加载科目信息
			string strSql="";
			// Without manage rights, EditUserCode is treated as a comma-separated list. For
			// EditUserCode "u1,u2,u3" and user "u2", ",u1,u2,u3," LIKE "%,u2,%" matches. The added
			// commas stop "u2" from matching "u22".
			if (strMPower=="Y")
				strSql="select ID,SubjectName from SubjectInfo order by ID desc";
			else
				strSql="select ID,SubjectName from SubjectInfo where (','+EditUserCode+',') like '%,' + @UserCode + ',%' order by ID desc";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnn=new SqlConnection(strConn);
			SqlDataAdapter cmd = new SqlDataAdapter(strSql,cnn);
			// The @UserCode parameter exists only in the restricted query, so it is added only in
			// that branch.
			if (strMPower!="Y")
				cmd.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet dss=new DataSet();
			cmd.Fill(dss,"SubjectList");
			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=dss.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			cmd.Dispose();
			dss.Dispose();
			cnn.Dispose();
			//加载全部科目信息
			ListItem liTmp=new ListItem("--请选择所属科目--","0");
			// The placeholder is inserted after DataBind, because binding replaces the whole item
			// list.
			DDLSubject.Items.Insert(0,liTmp);
		}
		/// <summary>
		/// Builds a filtered query over RubricInfo and appends one paragraph per row to
		/// txtRubricDoc. The paragraph layout depends on the selected question type. The
		/// CheckRubric methods split this same layout on '//' and '。。'.
		/// </summary>
		private void LoadMoreRubric()
		{
			//初始化
			txtRubricDoc.Value="";
			string strTitle="";
			string strOption="";
			string strOKAnser="";
			string strLoreName="";
			string strDifficulty="";
			int i=0;
			string strSql="select RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer from RubricInfo where ID<>0";
			// "ID<>0" is there so every later filter can be appended with a leading " and ".
			if (strMPower!="Y")
				strSql=strSql + " and CreatNumberNO=@UserCode";
			//循环生成分类题库查询
			i=0;
			string sqlFlag="";
			// With flags X and Y selected, sqlFlag becomes " and (Flag='X' or Flag='Y'". The
			// closing parenthesis is added after the loop.
			for(;i<CBLFlag.Items.Count;i++)
			{
				if (CBLFlag.Items[i].Selected)
					if (sqlFlag.Trim()=="")
						sqlFlag=" and (Flag='" + CBLFlag.Items[i].Value + "'";
					else
						sqlFlag=sqlFlag + " or Flag='" + CBLFlag.Items[i].Value + "'";
			}
			// The parenthesis is added whatever was selected, so the query is well formed only
			// when at least one flag is selected, as ImgShowRubric_Click ensures.
			sqlFlag=sqlFlag +")";
			//读取数据
			strSql=strSql + sqlFlag + " and SubjectID='" + DDLSubject.SelectedItem.Value + "' and RubricType='" + DDLRubricType.SelectedItem.Value + "'";
			// Value "0" is the "all knowledge points" item. Otherwise the filter compares LoreName
			// with the item's text, not its ID.
			if (DDLLoreName.SelectedItem.Value!="0")
				strSql=strSql + " and LoreName=@LoreName";
			//按日期维护题库信息
			if (txtStartDate.Text.Trim()!="")
				strSql=strSql + " and Convert(dateTime,CreatTime)>=Convert(dateTime,@StartDate + ' 00:00:00')";
			// The start date is taken from 00:00:00 and the end date up to 23:59:59, so both dates
			// include their whole day. Entering 2020-01-05 for both returns everything created
			// that day.
			if (txtEndDate.Text.Trim()!="")
				strSql=strSql + " and Convert(dateTime,@EndDate + ' 23:59:59')>=Convert(dateTime,CreatTime)";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnn=new SqlConnection(strConn);
			cnn.Open();
			SqlCommand cmd=new SqlCommand(strSql,cnn);
			// Parameters are added under the same conditions that put their placeholders into
			// strSql. If the two drift apart, SQL Server reports an undeclared variable or an
			// unused parameter.
			if (strMPower!="Y")
				cmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			if (DDLLoreName.SelectedItem.Value!="0")
				cmd.Parameters.AddWithValue("@LoreName",DDLLoreName.SelectedItem.Text);
			if (txtStartDate.Text.Trim()!="")
				cmd.Parameters.AddWithValue("@StartDate",txtStartDate.Text.Trim());
			if (txtEndDate.Text.Trim()!="")
				cmd.Parameters.AddWithValue("@EndDate",txtEndDate.Text.Trim());
			// CloseConnection ties the connection's lifetime to the reader, so dr.Close also
			// closes cnn.
			SqlDataReader dr=cmd.ExecuteReader(CommandBehavior.CloseConnection);
			while (dr.Read())
			{	
				strTitle=dr["RubricTitle"].ToString();
				strLoreName=dr["LoreName"].ToString();
				// Maps the stored difficulty code A–E to labels running from hard to easy. Any
				// other code, or an empty one, shows as medium.
				switch(dr["Difficulty"].ToString().Trim())
				{
					case "A":
						strDifficulty="难";
						break;
					case "B":
						strDifficulty="较难";
						break;
					case "C":
						strDifficulty="中等";
						break;
					case "D":
						strDifficulty="较易";
						break;
					case "E":
						strDifficulty="容易";
						break;
					default:
						strDifficulty="中等";
						break;
				}			
				// The layout follows the type chosen in the dropdown, not a column of the row. A
				// type outside A–J adds nothing to the document.
				switch(DDLRubricType.SelectedItem.Value)
				{
					case "A":
						// Options are stored separated by '#'. Changing them to '//' makes each
						// option its own field, which is the 10-field layout CheckRubricA and
						// CheckRubricB expect.
						strOption=dr["OptionAnswer"].ToString().Trim().Replace("#","//");
						strOKAnser=dr["OKAnswer"].ToString().Trim();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOption + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "B":
						strOption=dr["OptionAnswer"].ToString().Trim().Replace("#","//");
						strOKAnser=dr["OKAnswer"].ToString().Trim();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOption + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "C":
						strOption="";
						// True/false answers are stored as Y/N and shown as 对/错, which is the pair
						// CheckRubricC accepts.
						strOKAnser=dr["OKAnswer"].ToString().Trim().Replace("Y","对").Replace("N","错");
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "D":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString().Trim().Replace("#####","");
						strOKAnser=dr["OKAnswer"].ToString().Trim().Replace("####","");
						strOKAnser=dr["OKAnswer"].ToString().Trim().Replace("###","");
						strOKAnser=dr["OKAnswer"].ToString().Trim().Replace("##","");
						// A single '#' left at the end of the answer is dropped, so "a#b#" is
						// shown as "a#b".
						if (strOKAnser.Length>0 && strOKAnser.Substring(strOKAnser.Length-1,1) == "#")
							strOKAnser=strOKAnser.Substring(0,strOKAnser.Length-1);
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle+ "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "E":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "F":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>";
						break;
					case "G":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "H":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
					case "J":
						strOption="";
						strOKAnser=dr["OKAnswer"].ToString();
						txtRubricDoc.Value=txtRubricDoc.Value + "<P>" + strTitle + "//" + strOKAnser + "//" + strLoreName + "//" + strDifficulty +"。。</P>" ;
						break;
				}
			}
			// Closing the reader already closed the connection through CloseConnection. The later
			// Close and Dispose calls do no harm.
			dr.Close();
			cmd.Dispose();
			cnn.Close();
			cnn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and click handlers are
		/// attached before ASP.NET raises those events.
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
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
			this.ImgShowRubric.Click += new System.Web.UI.ImageClickEventHandler(this.ImgShowRubric_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Only writes an alert script and returns, so clicking this button performs no batch
		/// operation.
		/// </summary>
		private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000000！联系电话：13800000000！')</script>");
			return;
		}

		private void SaveRubric(string strDoc,string strType)
		{
		}

		#region 去掉文本格式符号
		/// <summary>
		/// Removes only these exact uppercase paragraph tags. A lowercase &lt;p&gt; or a tag with
		/// other attributes stays in the text and ends up in the first field.
		/// </summary>
		private string RemoveString(string strTmp)
		{
			//去掉标记
			strTmp=strTmp.Replace("<P>","");
			strTmp=strTmp.Replace("<P align=right>","");
			strTmp=strTmp.Replace("<P align=center>","");
			strTmp=strTmp.Replace("<P align=left>","");
			strTmp=strTmp.Replace("</P>","");
			return strTmp;
		}
		#endregion

		/// <summary>
		/// Validates single-choice questions. Each record needs 10 fields: title, six option slots
		/// (indexes 1–6), the answer letter, the knowledge point and the difficulty. The first
		/// failure stops the loop. If nothing fails and the operation is "A", the text goes to
		/// SaveRubric; any other operation gets a success alert.
		/// </summary>
		private void CheckRubricA()
		{
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			bool blMGY=false;
			string strMGY="";
			int i=0;
			string[] strMGYCheck;
			string[] strMGYRubric;
			// '。。' ends every paragraph LoadMoreRubric writes. Turning it into '∷' makes each
			// question one array element, and the trailing empty piece is skipped by the Trim
			// check.
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					// '//' is a two-character separator, so it is turned into the single char '⊥'
					// before splitting. For example, "Q//a//b//////////B//L//中等" splits into 10
					// fields.
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					// strMGY is reset to the whole record so the error message can quote it. It is
					// narrowed to the title only when the field count is wrong and the title is
					// not blank.
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=10)
					{
						blMGY=true;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					// The answer field may hold at most one character after spaces and breaks are
					// removed. "B" passes; "AB" fails.
					if (strMGYRubric[7].Trim().Replace("&nbsp;","").Replace("<BR>","").Length>1)
					{
						blMGY=true;
						break;
					}
					//判断题干
					if (strMGYRubric[1].Trim()=="" || strMGYRubric[2].Trim()=="")
					{
						blMGY=true;
						break;
					}
					//判断答案


					if (strMGYRubric[3].Trim()=="" && (strMGYRubric[4].Trim()!="" ||strMGYRubric[5].Trim()!="" || strMGYRubric[6].Trim()!=""))
						//第一个没有内容短路
					{
						blMGY=true;
						break;
					}
					// Options must be filled without gaps. With options 1 and 2 filled and 3
					// empty, 4, 5 and 6 must also be empty. Filling 5 while 4 is empty fails.
					if (strMGYRubric[4].Trim()=="" && (strMGYRubric[5].Trim()!="" || strMGYRubric[6].Trim()!=""))
						//第二个没有内容短路
					{
						blMGY=true;
						break;
					}
					if (strMGYRubric[5].Trim()=="" && strMGYRubric[6].Trim()!="")
						//第三个没有内容短路
					{
						blMGY=true;
						break;
					}
				}
			}
			// blMGY stays false only if every non-empty record passed every check.
			if (!blMGY)
			{
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"A");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			}
			else
			{
				// The message quotes strMGY. On a failure that happens after the field-count
				// check, that is the whole record text.
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误！";
			}
		}

		/// <summary>
		/// Validates multiple-choice questions with the same 10-field layout and option rules as
		/// CheckRubricA. The answer field here is a '#'-separated list of single letters. intMGY
		/// picks the message: 1 for layout errors, 2 for a bad or too short answer list, 3 for an
		/// empty answer list.
		/// </summary>
		private void CheckRubricB()
		{
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			int intMGY=0;
			string strMGY="";
			int i=0;
			string[] strMGYCheck;
			string[] strMGYRubric;
			int j=0;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (;i<strMGYCheck.Length;i++)
			{
				if ( strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=10)
					{
						intMGY=1;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					//判断题干
					if (strMGYRubric[1].Trim()=="" || strMGYRubric[2].Trim()=="")
					{
						intMGY=1;
						break;
					}
					//判断答案
					if (strMGYRubric[3].Trim()=="" && (strMGYRubric[4].Trim()!="" ||strMGYRubric[5].Trim()!="" ||  strMGYRubric[6].Trim()!=""))
						//第一个没有内容短路
					{
						intMGY=1;
						break;
					}
					if (strMGYRubric[4].Trim()=="" && (strMGYRubric[5].Trim()!="" || strMGYRubric[6].Trim()!=""))
						//第二个没有内容短路
					{
						intMGY=1;
						break;
					}
					if (strMGYRubric[5].Trim()=="" && strMGYRubric[6].Trim()!="")
						//第三个没有内容短路
					{
						intMGY=1;
						break;
					}
					//判断拼接数量
					string[] mgy=strMGYRubric[7].Trim().Split('#','#');
					// Every '#'-separated answer must be one character once spaces and breaks are
					// removed. "A#C" passes; "AB#C" sets code 2.
					for (j=0;j<mgy.Length;j++)
					{
						if (mgy[j].Trim().Replace("&nbsp;","").Replace("<BR>","").Length>1)
						{
							intMGY=2;
							strMGY=strMGYRubric[0].Trim();
							break;
						}
					}
					// The setting is read once for each record. When it is empty or "Y", a single
					// answer such as "A" is rejected with code 2, so at least two answers are
					// required.
					string strRubricType1=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='BRubricType'","ParmValue").Trim();
					if (strRubricType1.Trim()=="" || strRubricType1.Trim()=="Y")
					{
						//单选
						if (mgy.Length<=1)
						{
							intMGY=2;
							strMGY=strMGYRubric[0].Trim();
							break;
						}
					}
					else
					{
						//多选
						if (mgy.Length<1)
						{
							intMGY=3;
							strMGY=strMGYRubric[0].Trim();
							break;
						}
					}
				}
			}
			//初始化	
			if (intMGY==0)
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"B");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else if (intMGY==1)
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误！";
			}
			else if (intMGY==2)
			{
				Response.Write("<script>alert('" + strMGY + "试题没有提供或多选标准答案有误！')</script>");
				labRubricError.Text=strMGY + "试题没有提供或多选标准答案有误！";
			}
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题最少必须提供一个标准答案！')</script>");
				labRubricError.Text=strMGY + "试题最少必须提供一个标准答案！";
			}
		}

		/// <summary>
		/// Validates true/false questions. Each record needs 4 fields: title, answer, knowledge
		/// point and difficulty. The answer must be exactly 对 or 错 after trimming, otherwise code 2
		/// is set.
		/// </summary>
		private void CheckRubricC()
		{
			int intMGY=0,i=0;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						intMGY=1;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					//判断正确答案是否有误
					if (strMGYRubric[1].Trim()!="对" && strMGYRubric[1].Trim()!="错")
					{
						intMGY=2;
						strMGY=strMGYRubric[0].Trim();
						break;
					}
				}
			}
			//初始化	
			if (intMGY==0)
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"C");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else if (intMGY==1)
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误！";
			}
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题没有提供标准答案！')</script>");
				labRubricError.Text=strMGY + "试题没有提供标准答案！";
			}
		}

		/// <summary>
		/// Validates fill-in-the-blank questions with the 4-field layout. Blanks in the title are
		/// marked by "___". The title may have at most six blanks, and the number of '#'-separated
		/// answers must equal the number of blanks.
		/// </summary>
		private void CheckRubricD()
		{
			int intMGY=0,i=0;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			string[] strMGYTitle;
			string[] strMGYAnswer;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						intMGY=1;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					// "The ___ is ___" becomes three pieces, so two blanks, and answer "sky#blue"
					// gives two parts, so 3 == 2+1 passes. Six underscores count as two blanks.
					// Seven blanks give eight pieces, and 8-1 > 6 sets code 2.
					strMGYTitle=strMGYRubric[0].Replace("___","┌").Split('┌','┌');
					strMGYAnswer=strMGYRubric[1].Split('#','#');
					//正确的空数多了
					if (strMGYTitle.Length-1>6)
					{
						intMGY=2;
						strMGY=strMGYRubric[0].Trim();
						break;
					}
					//正确的空数和答案数对不上
					if (strMGYTitle.Length!=strMGYAnswer.Length+1)
					{
						intMGY=3;
						strMGY=strMGYRubric[0].Trim();
						break;
					}
				}
			}
			//初始化	
			if (intMGY==0)
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"D");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else 
			{
				if (intMGY==1)
				{
					Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
					labRubricError.Text=strMGY + "试题有格式错误！";
				}
				if (intMGY==2)
				{
					Response.Write("<script>alert('" + strMGY + "试题填空数最多六空！')</script>");
					labRubricError.Text=strMGY + "试题填空数最多六空！";
				}
				if (intMGY==3)
				{
					Response.Write("<script>alert('" + strMGY + "试题填空数和标准答案不对应！')</script>");
					labRubricError.Text=strMGY + "试题填空数和标准答案不对应！";
				}
			}
		}

		/// <summary>
		/// Validates records with the 4-field layout and needs a non-blank answer in field 1. The
		/// alert gives only the format error, while the label also mentions an empty answer.
		/// </summary>
		private void CheckRubricE()
		{
			bool blMGY=false;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (int i=0;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						blMGY=true;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					if (strMGYRubric[1].Trim()=="")
					{
						blMGY=true;
						break;
					}
				}
			}

			//初始化	
			if (!blMGY) 
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"E");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误或正确答案为空！";
			}
		}

		/// <summary>
		/// Checks only that each record splits into exactly 4 fields. An empty answer field passes
		/// here.
		/// </summary>
		private void CheckRubricF()
		{
			bool blMGY=false;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (int i=0;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						blMGY=true;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
				}
			}

			//初始化	
			if (!blMGY) 
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"E");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误！";
			}
		}

		/// <summary>
		/// Same checks as CheckRubricE: 4 fields and a non-blank answer in field 1.
		/// </summary>
		private void CheckRubricG()
		{
			bool blMGY=false;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (int i=0;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						blMGY=true;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					if (strMGYRubric[1].Trim()=="")
					{
						blMGY=true;
						break;
					}
				}
			}

			//初始化	
			if (!blMGY) 
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"E");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误或正确答案为空！";
			}
		}

		/// <summary>
		/// Same checks as CheckRubricE: 4 fields and a non-blank answer in field 1.
		/// </summary>
		private void CheckRubricH()
		{
			bool blMGY=false;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (int i=0;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						blMGY=true;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					if (strMGYRubric[1].Trim()=="")
					{
						blMGY=true;
						break;
					}
				}
			}

			//初始化	
			if (!blMGY) 
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"E");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误或正确答案为空！";
			}
		}

		/// <summary>
		/// Validates blank-marked questions like CheckRubricD but with no limit on the number of
		/// blanks. Only the field count and the match between '#'-separated answers and "___"
		/// blanks are enforced.
		/// </summary>
		private void CheckRubricJ()
		{
			int intMGY=0,i=0;
			string strMGY="";
			string strValue=RemoveString(txtRubricDoc.Value.Trim());
			string[] strMGYCheck;
			string[] strMGYRubric;
			string[] strMGYTitle;
			string[] strMGYAnswer;
			strValue=strValue.Replace("&nbsp;","").Replace("<BR>","").Replace("。。","∷");
			strMGYCheck=strValue.Split('∷','∷');
			for (;i<strMGYCheck.Length;i++)
			{
				if (strMGYCheck[i].Trim()!="")
				{
					strMGY=strMGYCheck[i].Replace("//","⊥");				
					strMGYRubric=strMGY.Split('⊥','⊥');
					strMGY=strMGYCheck[i];
					//分割数错
					if (strMGYRubric.Length!=4)
					{
						intMGY=1;
						if (strMGYRubric[0].Trim()=="")
							strMGY=strMGYCheck[i];
						else
							strMGY=strMGYRubric[0].Trim();
						break;
					}
					// Uses the same blank counting as CheckRubricD. "a ___ b ___ c ___" with
					// answer "x#y#z" gives 4 pieces against 3 answers, so it passes.
					strMGYTitle=strMGYRubric[0].Replace("___","┌").Split('┌','┌');
					strMGYAnswer=strMGYRubric[1].Split('#','#');
					//正确作答空为空
					if (strMGYTitle.Length==0)
					{
						intMGY=2;
						strMGY=strMGYRubric[0].Trim();
						break;
					}
					//正确的空数和答案数对不上
					if (strMGYTitle.Length!=strMGYAnswer.Length+1)
					{
						intMGY=3;
						strMGY=strMGYRubric[0].Trim();
						break;
					}
				}
			}
			//初始化	
			if (intMGY==0)
				if (DDLOpertion.SelectedItem.Value=="A")
					SaveRubric(strValue,"J");
				else
					Response.Write("<script>alert('所有试题格式完全正确！')</script>");
			else if (intMGY==1)
			{
				Response.Write("<script>alert('" + strMGY + "试题有格式错误！')</script>");
				labRubricError.Text=strMGY + "试题有格式错误！";
			}
			else if (intMGY==2)
			{
				Response.Write("<script>alert('" + strMGY + "试题正确作答空不可以为空！')</script>");
				labRubricError.Text=strMGY + "试题正确作答空不可以为空！";
			}
			else 
			{
				Response.Write("<script>alert('" + strMGY + "试题正确作答空数和标准答案不对应！')</script>");
				labRubricError.Text=strMGY + "试题正确作答空数和标准答案不对应！";
			}
		}

		/// <summary>
		/// Strips option labels A–F, such as "A.", "A、", "(A)" and "（a）", and changes '#' to the
		/// full-width '＃'. Option text then cannot be mistaken for the '#' separator used to store
		/// options.
		/// </summary>
		private string FunCheckStr(string strTmp)
		{
			//去掉原有的标签符号
			string strMGY=strTmp.Trim();
			// Replace acts on every occurrence, not just a leading label. Any "A." or "A " inside
			// the option text is removed as well.
			strMGY=strMGY.Replace("#","＃").Replace("A.","").Replace("A、","").Replace("A ","").Replace("(A)","").Replace("（A）","").Replace("(a)","").Replace("（a）","").Replace("（Ａ）","");		
			strMGY=strMGY.Replace("#","＃").Replace("B.","").Replace("B、","").Replace("B ","").Replace("(B)","").Replace("（B）","").Replace("(b)","").Replace("（b）","").Replace("（Ｂ）","");
			strMGY=strMGY.Replace("#","＃").Replace("C.","").Replace("C、","").Replace("C ","").Replace("(C)","").Replace("（C）","").Replace("(c)","").Replace("（c）","").Replace("（Ｃ）","");
			strMGY=strMGY.Replace("#","＃").Replace("D.","").Replace("D、","").Replace("D ","").Replace("(D)","").Replace("（D）","").Replace("(d)","").Replace("（d）","").Replace("（Ｄ）","");
			strMGY=strMGY.Replace("#","＃").Replace("E.","").Replace("E、","").Replace("E ","").Replace("(E)","").Replace("（E）","").Replace("(e)","").Replace("（e）","").Replace("（Ｅ）","");
			strMGY=strMGY.Replace("#","＃").Replace("F.","").Replace("F、","").Replace("F ","").Replace("(F)","").Replace("（F）","").Replace("(f)","").Replace("（f）","").Replace("（Ｆ）","");
			return strMGY;
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//初始化知识点
			txtRubricDoc.Value="";
			// Clearing the document makes sure questions listed under the previous subject are not
			// shown or validated against the new one.
			string strSql="";
			//加载知识点信息
			strSql="select ID,ParmName,ParmName as OldName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@SubjectID order by ID desc";
			// Knowledge points are SysParmInfo rows tagged 'LoreInfo' whose ParmValue holds the
			// subject ID. The item text is ParmName, which is the text LoadMoreRubric later
			// filters on.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnn=new SqlConnection(strConn);
			SqlDataAdapter cmd = new SqlDataAdapter(strSql,cnn);
			cmd.SelectCommand.Parameters.AddWithValue("@SubjectID",DDLSubject.SelectedItem.Value);
			DataSet dss=new DataSet();
			cmd.Fill(dss,"LoreInfo");
			DDLLoreName.DataTextField="ParmName";
			DDLLoreName.DataValueField="ID";
			DDLLoreName.DataSource=dss.Tables["LoreInfo"].DefaultView;
			DDLLoreName.DataBind();
			cmd.Dispose();
			dss.Dispose();
			cnn.Dispose();
			//加载全部知识点
			ListItem liTmp=new ListItem("--所有知识点--","0");
			// Value "0" is the "all knowledge points" entry. LoadMoreRubric skips the LoreName
			// filter for it.
			DDLLoreName.Items.Insert(0,liTmp);
		}

		/// <summary>
		/// Checks the operation, flags, subject and question type in that order, and stops at the
		/// first missing one with an alert. It then attaches a confirm prompt matching the
		/// operation to the edit button and either lists the questions or, for operation "A", tells
		/// the user to import a prepared Word file.
		/// </summary>
		private void ImgShowRubric_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检查是否有选择非法操作
			if (DDLOpertion.SelectedItem.Value=="0")
			{
				Response.Write("<script>alert('请选择操作名称信息！')</script>");
				return;
			}
			//检查是否有选择非法操作
			if (CBLFlag.SelectedIndex<0)
			{
				Response.Write("<script>alert('请选择所属题库信息！')</script>");
				return;
			}
			//检查是否有选择非法操作
			if (DDLSubject.SelectedItem.Value=="0")
			{
				Response.Write("<script>alert('请选择所属科目信息！')</script>");
				return;
			}
			//检查是否有选择非法操作
			if (DDLRubricType.SelectedItem.Value=="0")
			{
				Response.Write("<script>alert('请选择所属题目类型信息！')</script>");
				return;
			}	
			// The confirm prompt is written into the button's onclick. Cancelling returns false in
			// the browser, so no postback happens for that click.
			switch(DDLOpertion.SelectedItem.Value)
			{
				case "A":
					ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要批量增加新的题库信息吗？')==false) return false;}");
					break;
				case "B":
					ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要批量禁用题库信息吗？')==false) return false;}");
					break;
				case "C":
					ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要批量启用题库信息吗？')==false) return false;}");
					break;
				case "D":
					ImgButEdit.Attributes.Add("onclick","javascript:{if(confirm('确定要批量删除题库信息吗？一旦删除可能对以往的试卷有影响！')==false) return false;}");
					break;
				default:
					break;
			}
			// Only operations other than "A" list existing questions, since "A" adds new ones from
			// an imported document. The "0" test is already guaranteed by the first check.
			if (DDLOpertion.SelectedItem.Value!="A" && DDLOpertion.SelectedItem.Value!="0")
				LoadMoreRubric();
			if (DDLOpertion.SelectedItem.Value=="A")
				Response.Write("<script>alert('请单击控件中的word图标直接引用整理好的word文件进行批量导入即可！')</script>");
		}
	}
}
