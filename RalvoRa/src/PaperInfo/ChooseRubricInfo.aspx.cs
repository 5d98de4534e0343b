/*
 * Lets a user pick questions of one rubric type from a grid and saves the picked question IDs in
 * session. Page_Load reads cookies and query values on every request. On first load it prepares
 * captions and calls LoadRubric, which builds a parameterised query from comma-separated session
 * lists and pre-checks rows whose IDs appear in a '#'-separated session string. On postback it
 * counts checked rows and scrolls to the last one. ImgButEnter_Click saves the selection only when
 * the checked count equals SumNum, and LBSelect_Click toggles every box based on the link's
 * current caption.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

//引用
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// ChooseRubricInfo 的摘要说明。
	/// </summary>
	public class ChooseRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButEnter;
		protected System.Web.UI.WebControls.Image ImageRndPaper;
		protected System.Web.UI.WebControls.Image ImageCustomPaper;
		protected System.Web.UI.WebControls.Image ImageCheckPaper;
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Image ImageTempletPaper;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.Label labSumRubricInfo;
		protected System.Web.UI.WebControls.Label labChooseRubricInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSumCount;
		protected System.Web.UI.WebControls.Image ImgRacingSet;

		/// <summary>
		/// Field values do not survive between requests, so these cookies are read again from the
		/// request on every load, postbacks included.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle = null;

		private PublicFun objFun = new PublicFun();

		private string strSubjectID = "0";
		/// <summary>
		/// Required number of questions, taken from the SumNum query value; ImgButEnter_Click
		/// parses it with Convert.ToInt16.
		/// </summary>
		protected string strSum = "0";
		private string strDiff = "C";
		private string strPaperType = "A";
		private string strManagPower = "N";
		/// <summary>
		/// Picks which Rubric?Doc and Choose?Rubric session keys are used, for A to I; any other
		/// value reads and writes no key.
		/// </summary>
		private string strRubricType = "A";
		/// <summary>
		/// Any value other than "1" takes the branch that lists only the current user's own
		/// questions.
		/// </summary>
		private string strIsRead="1";   //1公开2未公开
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			Response.Expires = 0; 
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

			// Query values are read on postbacks too because LoadRubric and the click handlers
			// depend on them; a missing key fails at ToString.
			strSubjectID = Request["SubjectID"].ToString();
			strSum = Request["SumNum"].ToString();
			strDiff = Request["Diff"].ToString();
			strPaperType = Request["PaperType"].ToString();
			strRubricType = Request["RubricType"].ToString();
			strIsRead=Request["IsRead"].ToString();

			// Cookie values are URL-decoded in place; a UserStyle value of "Y" selects the
			// alternate images and the captions passed through ConvertGBBig.
			myUserCode.Value= Server.UrlDecode(myUserCode.Value);
			myUserName.Value= Server.UrlDecode(myUserName.Value);
			myDeptID.Value= Server.UrlDecode(myDeptID.Value );
			myUserSex.Value= Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value= Server.UrlDecode(myUserStyle.Value);

			if (!Page.IsPostBack)
			{
				// Column 4 is left untouched because its cells hold the question ID that other
				// methods match against.
				if ( myUserStyle.Value == "Y" ) 
				{
					ImageRndPaper.ImageUrl = "../image/BigImg/Head/RandPaperA.gif";
					ImageCustomPaper.ImageUrl = "../image/BigImg/Head/UserPaperB.gif";
					ImageCheckPaper.ImageUrl = "../image/BigImg/Head/CheckPaperA.gif";
					ImageManagPaper.ImageUrl="../image/BigImg/Head/ManagPaperA.gif";
					ImageTempletPaper.ImageUrl="../image/BigImg/Head/TempletPaperA.gif";

					labTip.Text = objFun.ConvertGBBig(labTip.Text);
					LBSelect.Text = objFun.ConvertGBBig(LBSelect.Text);
					DataGridInfo.Columns[0].HeaderText = objFun.ConvertGBBig("选中");
					DataGridInfo.Columns[1].HeaderText = objFun.ConvertGBBig("试题内容");
					DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("知识点");
					DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("难易程度");
					DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("查看");
				}

				// Single quotes in the user code are doubled so the value stays inside its literal
				// in this concatenated SQL.
				strManagPower = objFun.GetValues("select ManagRubric from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagRubric");

				labSumRubricInfo.Text = Server.HtmlEncode(strSum.Trim());
				// Only the first load binds the grid; on postback the grid is restored from view
				// state, so the boxes the user checked are kept.
				LoadRubric();
				//page.IsPostBack == false 才初始化试题
				
				string strParamValue = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsShowJS'","ParmValue").Trim();	//主页面的图片挂件(抢答器设置)：Y显示;N隐藏			
				// Any value other than "N", including an empty one, shows the image.
				if ( strParamValue == "N" )
					ImgRacingSet.Visible = false;
				else
					ImgRacingSet.Visible = true;
			}
			else
			{
				// Page_Load runs before click events, so this count reflects the posted check
				// states and ignores changes made later by LBSelect_Click. strNumBody ends as the
				// ID of the last checked row in grid order, or "0" when no row is checked.
				int intRecordCount = 0;
				string strNumBody = "0";
				for (int i = 0; i < DataGridInfo.Items.Count; i++)
				{
					CheckBox cb = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(cb.Checked==true)
					{
						intRecordCount +=1;
						strNumBody = DataGridInfo.Items[i].Cells[4].Text;
					}
				}
				labChooseRubricInfo.Text = intRecordCount.ToString();
				// Scrolls to the anchor named 'A'+ID that DataGridInfo_ItemDataBound renders into
				// labHref.
				Response.Write("<script>setTimeout(function(){window.location.hash='A" + EncodeUrlPart(strNumBody) + "'},10)</script>");
			}
		}

		private string EncodeUrlPart(string value)
		{
			// Null becomes empty, and apostrophes, which UrlEncode leaves as they are, become %27
			// so the value cannot close the single-quoted script string.
			return Server.UrlEncode(value ?? "").Replace("'", "%27");
		}

		private void LoadRubric()
		{
			string strSql="";
			string strDoc="";
			// All four session values must exist, or ToString fails. With LoreName "x,y" the
			// filter becomes " (LoreName=@Lore0  or LoreName=@Lore1 )". Parameter names use the
			// array index, so ",y" yields only @Lore1.
			string strLoreChoose = Session["LoreName"].ToString().Trim();
			string strLoreValue = Session["LoreValue"].ToString().Trim();
			string strSubjectName = Session["SubjectName"].ToString().Trim();
			string strSubjectVal = Session["SubjectID"].ToString().Trim();
			string[] str1 = strLoreChoose.Split(',');
			string[] strSubNo  = strSubjectVal.Split(',');
			string strLv="";
			string strSec="";
			SqlCommand mySelect = new SqlCommand();
			for(int a=0;a<str1.Length;a++)
				if(str1[a].Trim()!="")
				{
					if(strLv.Trim().Length==0)
						strLv = " (LoreName=@Lore" + a + " " ; 
					else
						strLv = strLv + " or LoreName=@Lore" + a + " ";
					mySelect.Parameters.AddWithValue("@Lore" + a, str1[a].Trim());
				}

			// With no non-blank entries the list filter is replaced by a condition on a.ID, so the
			// surrounding "and" clauses stay well formed.
			if(strLv.Trim()!="")
				strLv = strLv +")";
			else
				strLv = " a.ID<>0 " ;

			for(int b=0;b<strSubNo.Length;b++)
				if(strSubNo[b].Trim()!="")
				{
					if(strSec.Trim().Length==0)
						strSec = " (SubjectID=@Subject" + b + " ";
					else
						strSec = strSec + " or SubjectID=@Subject" + b + " ";
					mySelect.Parameters.AddWithValue("@Subject" + b, strSubNo[b].Trim());
				}
				
			if(strSec.Trim()!="")
				strSec = strSec + ")";
			else
				strSec = " a.ID<>0 " ;

			// Both queries map the Difficulty codes A to E to text and sort by ID. They differ
			// only in ownership: the first also admits IsShare 'A' rows and the user's own IsShare
			// 'B' rows.
			if (strIsRead.Trim() == "1")
				strSql = "select a.ID,a.RubricTitle,a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end " +
					"from  RubricInfo a,SubjectInfo b where a.SubjectID=b.ID and a.RubricType=@RubricType and a.Flag=@PaperType"
					+ " and  a.IsDel='N' and " +strSec +" and "
					+ strLv  
					+ " and (IsShare='A' or (IsShare='B' and CreatNumberNO=@UserCode))  order by a.ID ";
			else
				strSql = "select a.ID,a.RubricTitle,a.LoreName,Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end " +
					"from  RubricInfo a,SubjectInfo b where a.SubjectID=b.ID and a.RubricType=@RubricType and a.Flag=@PaperType"
					+ " and  a.IsDel='N' and " +strSec +" and "
					+ strLv 
					+ " and (CreatNumberNO=@UserCode)  order by a.ID ";

			mySelect.Parameters.AddWithValue("@RubricType", strRubricType);
			mySelect.Parameters.AddWithValue("@PaperType", strPaperType);
			mySelect.Parameters.AddWithValue("@UserCode", myUserCode.Value.Trim());

			// SqlDataAdapter.Fill opens the closed connection itself and closes it again after
			// filling.
			string strConnection = ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection = new SqlConnection(strConnection);
			mySelect.CommandText = strSql;
			mySelect.Connection = myConnection;
			SqlDataAdapter myCommand = new SqlDataAdapter(mySelect);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet,"RubricInfo");
			DataGridInfo.DataSource = myDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();

			switch(strRubricType.Trim())
			{
				case "A":
					strDoc = Convert.ToString(Session["RubricADoc"]);
					break;
				case "B":
					strDoc = Convert.ToString(Session["RubricBDoc"]);
					break;
				case "C":
					strDoc = Convert.ToString(Session["RubricCDoc"]);
					break;
				case "D":
					strDoc = Convert.ToString(Session["RubricDDoc"]);
					break;
				case "E":
					strDoc = Convert.ToString(Session["RubricEDoc"]);
					break;
				case "F":
					strDoc = Convert.ToString(Session["RubricFDoc"]);
					break;
				case "G":
					strDoc = Convert.ToString(Session["RubricGDoc"]);
					break;
				case "H":
					strDoc = Convert.ToString(Session["RubricHDoc"]);
					break;
				case "I":
					strDoc = Convert.ToString(Session["RubricIDoc"]);
					break;
			}
			// The loop stops before the last piece, which is the empty remainder after a trailing
			// '#'. For example, "5#9#" checks rows 5 and 9. A string with no trailing '#' drops
			// its last ID, and an empty string checks nothing.
			string[] strDocArr = strDoc.Split('#');
			int intCountNum = 0;
			for(int i=0;i<strDocArr.Length-1;i++)
			{
				for (int j=0;j<DataGridInfo.Items.Count ;j++)
				{
					if(DataGridInfo.Items[j].Cells[4].Text.Trim()==strDocArr[i].ToString().Trim())
					{
						CheckBox myBool = (CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
						myBool.Checked=true;
						intCountNum +=1;
					}
				}
			}
			// Row count plus one, so 10 rows give "11".
			txtSumCount.Value = Convert.ToString(DataGridInfo.Items.Count + 1);//需要试题总数
			labChooseRubricInfo.Text = intCountNum.ToString();//已选试题数量
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and click handlers are
		/// attached before those events fire.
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
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.ImgButEnter.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEnter_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Header and footer have ItemIndex -1. For those items the grid stores the colours that
		/// each row's onmouseout script reads back by the element id 'DataGridInfo'. Even rows
		/// restore singleValue and odd rows restore oldValue, both currently white.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex != -1)
			{				
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex%2 == 0)
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
                    e.Item.Attributes.Add("bgcolor", "#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			// The length test uses the text with HTML removed. For example, 40 characters show the
			// first 35 plus "...". Shorter text keeps the cell's original HTML. In both cases the
			// full plain text goes into the title, with apostrophes escaped.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{

				// 处理试题的长度，当长度超过35个字时截断显示，完整内容放在提示中；
				if(objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Length>35)//如果超过 35 个字则截断
				{
					e.Item.Cells[1].Text="<a  title='"+objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Replace("'", "&#39;")+"'>"+objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Substring(0, 35) +"...</a>";
				}
				else
				{
					e.Item.Cells[1].Text="<a  title='" + objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Replace("'", "&#39;") + "'>" + e.Item.Cells[1].Text.Trim() + "</a>";
				}


				Label labLook = (Label)e.Item.Cells[5].FindControl("labLook");
				Label labHref = (Label)e.Item.Cells[5].FindControl("labHref");
				// The anchor name is the target of the postback scroll script in Page_Load. The
				// view link passes the same ID to ShowRubricInfo.
				labHref.Text="<a name='A" +  e.Item.Cells[4].Text +"'></a>" ;
				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('" + e.Item.Cells[4].Text + "')>查看</a>" ;
				CheckBox cb = (CheckBox)e.Item.Cells[0].FindControl("CheckBoxSelect");
				// AddNum receives ItemIndex+2, so the first data row passes '2'.
				cb.Attributes.Add("onclick","AddNum('"+Convert.ToString(e.Item.ItemIndex+2)+"')");
			}
		}

		/// <summary>
		/// Builds one "ID#" entry per checked row in grid order; IDs 3 and 8 give "3#8#".
		/// </summary>
		private void ImgButEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			String strNumber="";
			 int recordcount = 0;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox myBool = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(myBool.Checked==true)
				{
					strNumber=strNumber+DataGridInfo.Items[i].Cells[4].Text+"#";  //选中的所有的试题号
					recordcount +=1;
				}
			}
			
			// A non-numeric SumNum fails here. On a mismatch the page only shows an alert and
			// nothing is stored.
			if(recordcount != Convert.ToInt16(strSum))
				Response.Write("<script>alert('请选足" + strSum + "道试题！')</script>");
			else
			{
				//存储session，以便在返回时读取(试题号为主键)
				switch (strRubricType.Trim())
				{
					case "A":
						Session["ChooseARubric"] = strNumber;
						break;
					case "B":
						Session["ChooseBRubric"] = strNumber;
						break;
					case "C":
						Session["ChooseCRubric"] = strNumber;
						break;
					case "D":
						Session["ChooseDRubric"] = strNumber;
						break;
					case "E":
						Session["ChooseERubric"] = strNumber;
						break;
					case "F":
						Session["ChooseFRubric"] = strNumber;
						break;
					case "G":
						Session["ChooseGRubric"] = strNumber;
						break;
					case "H":
						Session["ChooseHRubric"] = strNumber;
						break;
					case "I":
						Session["ChooseIRubric"] = strNumber;
						break;
				}
			
				Response.Redirect("CustomAddPaper.aspx?ID=0");
			}
		}

		#region  按钮控件
		/// <summary>
		/// The caption decides the action. Both character forms of "select all" are compared
		/// because the caption may have been converted for style "Y". Selecting skips disabled
		/// boxes, while clearing unchecks every box. The caption is then switched to the opposite
		/// action.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if(LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myBool = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(myBool.Enabled == true)
						myBool.Checked=true;
				}
				if ( myUserStyle.Value == "Y" ) 
					LBSelect.Text = objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myBool = (CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					myBool.Checked=false;
				}
				if ( myUserStyle.Value == "Y" ) 
					LBSelect.Text = objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}
		#endregion
	}
}
