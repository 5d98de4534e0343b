/*
 * Draws a chart for one exam paper, chosen by the PaperID request value. Page_Load reads the user
 * cookies and stops with a script redirect when the user code cookie is absent. Otherwise it
 * builds a fresh chart object and, on the first request, fills the department list and draws the
 * chart for the selected analysis type. ShowExamUserChar counts exam users by status flag, and
 * ShowGradeChar counts them by score band. Both build matching comma lists of labels and counts
 * and pass them to the chart object as a bar or pie chart. The three change handlers repeat the
 * same dispatch, so changing department, analysis type or chart type redraws from fresh counts.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using RalvoRa;
using Code21cnChart;


namespace RalvoRa.GradeInfo
{
	public class ShowANExamInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labTypeTip;
		protected System.Web.UI.WebControls.DropDownList DDLType;
		protected System.Web.UI.WebControls.Label labImgTypeTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLImgType;
		protected System.Web.UI.WebControls.Label labCountTypeTip;
		protected System.Web.UI.WebControls.Label labCountType;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labDeptTip;
		protected System.Web.UI.WebControls.DropDownList DDLDept;

		/// <summary>
		/// Page_Load fills these cookie fields from the request. Each stays null when the browser
		/// sent no such cookie, and the change handlers read myUserStyle after Page_Load has set
		/// it.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle = null;
		HttpCookie myUserLevel = null;
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// PaperID as text, joined into every count query. It stays "0" until Page_Load sets it.
		/// </summary>
		string intID = "0";
		/// <summary>
		/// Static, so all requests of the page share one instance. Page_Load replaces it on every
		/// request, postbacks included, before the change handlers draw with it.
		/// </summary>
		static Chart myFlagImg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The new HttpCookie is replaced at once by the request's cookie, so each field ends
			// up holding what the browser sent, or null.
			myUserCode=new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Convert.ToInt32 turns a missing PaperID into 0 and throws FormatException on text
			// that is not an integer, so only integer text reaches CheckString.
			intID = objFun.CheckString(Convert.ToInt32(Request["PaperID"]).ToString());
			if((myUserCode==null) || (myUserCode.Value==""))
			{
				// Response.End stops the page here, so nothing below runs for a request without a
				// user code.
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
				// Built on every request, postbacks included, because the change handlers draw
				// with it and ASP.NET runs Page_Load before control change events.
				myFlagImg = new Chart();
				if(!IsPostBack)
				{
					// The department list is filled and the first chart drawn only when CheckInfo
					// returns "Yes". Otherwise an alert is written and no chart is drawn.
					if(objFun.CheckInfo() != "Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					else
					{
						DDLDept.Items.Clear();
						objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
						// Level "C" users get an extra item with value "0", which the chart
						// methods treat as all departments and query without the UserInfo join.
						// Selecting it makes the first chart cover all departments.
						if(myUserLevel.Value == "C")
						{
							string strAll="所有单位";
							if(myUserStyle.Value=="Y")
								strAll=objFun.ConvertGBBig(strAll);
							ListItem lis2;
							lis2=new ListItem(strAll,"0");
							DDLDept.Items.Add(lis2);
							DDLDept.Items.FindByValue("0").Selected=true;
						}
						// Picks the analysis from the type list's initial selection. A value other
						// than "U" or "F" draws nothing.
						switch(DDLType.SelectedItem.Value)
						{
							case "U":
								labCountTypeTip.Text = "人数分析";
								ShowExamUserChar();
								break;
							case "F":
								labCountTypeTip.Text = "分绩分析";
								ShowGradeChar();
								break;
						}

						// Converts the static texts once, on the first request. On postbacks they
						// come back from view state already converted, so the handlers convert
						// only labCountTypeTip, the one text they reset.
						if(myUserStyle.Value=="Y")
						{
							ImgButClose.ImageUrl=@"../image/BigImg/button/butClose.gif";
							labTip.Text = objFun.ConvertGBBig(labTip.Text);
							labDeptTip.Text = objFun.ConvertGBBig(labDeptTip.Text);
							labTypeTip.Text = objFun.ConvertGBBig(labTypeTip.Text);
							labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
							labImgTypeTip.Text = objFun.ConvertGBBig(labImgTypeTip.Text);
							DDLType.Items[0].Text = objFun.ConvertGBBig(DDLType.Items[0].Text);
							DDLType.Items[1].Text = objFun.ConvertGBBig(DDLType.Items[1].Text);
							RBLImgType.Items[0].Text = objFun.ConvertGBBig(RBLImgType.Items[0].Text);
							RBLImgType.Items[1].Text = objFun.ConvertGBBig(RBLImgType.Items[1].Text);
						}
					}
				}
			}
		}
		//人数分析
		void ShowExamUserChar()
		{
			// Six status labels, each followed by a comma so it lines up with the counts appended
			// below. Flags A, B, C, D, E and G are counted in that order and map to the labels by
			// position.
			string StrX = "未参加,正在考,考试完成,客观题批改完成,批改完成,考试异常,";
			string StrY = "";
			// "0" counts all users of the paper. Any other value limits the count to users whose
			// DeptID matches the department condition that GetManagDeptID returns for the chosen
			// item.
			if(DDLDept.SelectedItem.Value == "0")
			{
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='A' and PaperID="+intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='B' and PaperID="+intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='C' and PaperID="+intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='D' and PaperID="+intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='E' and PaperID="+intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where Flag='G' and PaperID="+intID,"CountInfo") + ",";
			}
			else
			{
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='A' and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='B' and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='C' and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='D' and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='E' and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"a.Flag='G' and a.PaperID=" + intID,"CountInfo") + ",";
			}
			//去掉最后的ｘ　与　，  
			if(StrY.Length > 0)
			{
				// Drops the trailing comma from both lists. The check is always true here, because
				// every append adds a comma. Example: counts 3,1,0,5,2,0 give StrY "3,1,0,5,2,0",
				// which lines up with the six labels.
				StrY = StrY.Substring(0,StrY.Length - 1);
				StrX = StrX.Substring(0,StrX.Length - 1);
			}
			//　Ａ　柱形图  Ｂ　饼形图
			if(RBLImgType.SelectedItem.Value == "A")
			{
				// Bar chart. Two fixed text fragments are then removed from the returned markup
				// before it is shown.
				labCountType.Text = myFlagImg.ChartA(StrX,StrY,40,120,10,10,450,360,"A","人数","状态");
				labCountType.Text = labCountType.Text.Replace("版权所有：","");
				labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(某某制作)","");
			}
			else
			{
				// Only the pie chart is guarded. Any exception from ChartB is reported as an
				// alert, and labCountType keeps whatever text it had before.
				try
				{
					labCountType.Text = myFlagImg.ChartB(StrX,StrY,90,120,300,280,"人数","状态");
					labCountType.Text = labCountType.Text.Replace("版权所有：","");
					labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(某某制作)","");
				}
				catch
				{
					Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
				}
			}
		}
		//分绩分析
		void ShowGradeChar()
		{
			// Nine score bands. Each query uses a half-open range, so "0-20" counts scores from 0
			// up to but not including 21. A score of 20.5 lands there, 90.5 lands in "81-90", and
			// 91 or more lands in the last band. Negative scores fall in no band.
			string StrX = "0-20,21-30,31-40,41-50,51-60,61-70,71-80,81-90,91-100以上,";
			string StrY = "";
			if(DDLDept.SelectedItem.Value == "0")
			{
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=0 and GetCountFen<21) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=21 and GetCountFen<31) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=31 and GetCountFen<41) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=41 and GetCountFen<51) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=51 and GetCountFen<61) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=61 and GetCountFen<71) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=71 and GetCountFen<81) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=81 and GetCountFen<91) " +
					" and PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser where (GetCountFen>=91) " +
					" and PaperID=" + intID,"CountInfo") + ",";
			}
			else
			{
				// Same bands as the all-users queries, limited by department through the UserInfo
				// join. The band order must stay in step with the labels in StrX, because they are
				// matched by position.
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=0 and a.GetCountFen<21) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=21 and a.GetCountFen<31) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=31 and a.GetCountFen<41) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=41 and a.GetCountFen<51) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=51 and a.GetCountFen<61) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=61 and a.GetCountFen<71) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=71 and a.GetCountFen<81) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=81 and a.GetCountFen<91) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
				StrY = StrY + objFun.GetValues("select Count(*) as CountInfo from ExamUser a,UserInfo b where a.UserCode=b.UserCode and "+
					"b.DeptID in(select b.ID from DeptInfo b where "+objFun.GetManagDeptID(DDLDept.SelectedItem.Value)+") and "+
					"(a.GetCountFen>=91) " +
					" and a.PaperID=" + intID,"CountInfo") + ",";
			}
			//去掉最后的ｘ　与　，
			if(StrY.Length > 0)
			{
				// Trims the trailing comma as in ShowExamUserChar, leaving nine counts against
				// nine labels.
				StrY = StrY.Substring(0,StrY.Length - 1);
				StrX = StrX.Substring(0,StrX.Length - 1);
			}
			//　Ａ　柱形图  Ｂ　饼形图
			if(RBLImgType.SelectedItem.Value == "A")
			{
				// Bar chart of the score bands, with the same two text fragments stripped from the
				// result.
				labCountType.Text = myFlagImg.ChartA(StrX,StrY,40,120,8,10,450,360,"A","人数","分值");
				labCountType.Text = labCountType.Text.Replace("版权所有：","");
				labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(某某制作)","");
			}
			else
			{
				try
				{
					// Pie chart of the score bands. It fails the same way as the status pie chart,
					// with an alert instead of a chart.
					labCountType.Text = myFlagImg.ChartB(StrX,StrY,90,120,300,280,"人数","分值");
					labCountType.Text = labCountType.Text.Replace("版权所有：","");
					labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(某某制作)","");
				}
				catch
				{
					Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load and the change handlers are
		/// attached before the Load event fires.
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
			DDLDept.SelectedIndexChanged += new EventHandler(this.DDLDept_SelectedIndexChanged);
			DDLType.SelectedIndexChanged += new EventHandler(this.DDLType_SelectedIndexChanged);
			RBLImgType.SelectedIndexChanged += new EventHandler(this.RBLImgType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Redraws for the newly chosen analysis type. labCountTypeTip is first reset to its plain
		/// text, then converted when the style cookie is "Y".
		/// </summary>
		private void DDLType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(DDLType.SelectedItem.Value)
			{
				case "U":
					labCountTypeTip.Text = "人数分析";
					ShowExamUserChar();
					break;
				case "F":
					labCountTypeTip.Text = "分绩分析";
					ShowGradeChar();
					break;
			}
			if(myUserStyle.Value=="Y")
				labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
		}

		/// <summary>
		/// Redraws the current analysis when the bar or pie choice changes. The body is the same as
		/// in the other two handlers.
		/// </summary>
		private void RBLImgType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(DDLType.SelectedItem.Value)
			{
				case "U":
					labCountTypeTip.Text = "人数分析";
					ShowExamUserChar();
					break;
				case "F":
					labCountTypeTip.Text = "分绩分析";
					ShowGradeChar();
					break;
			}
			if(myUserStyle.Value=="Y")
				labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
		}

		/// <summary>
		/// Redraws the current analysis for the newly chosen department. The chart methods read
		/// DDLDept.SelectedItem directly.
		/// </summary>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(DDLType.SelectedItem.Value)
			{
				case "U":
					labCountTypeTip.Text = "人数分析";
					ShowExamUserChar();
					break;
				case "F":
					labCountTypeTip.Text = "分绩分析";
					ShowGradeChar();
					break;
			}
			if(myUserStyle.Value=="Y")
				labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
		}
	}
}
