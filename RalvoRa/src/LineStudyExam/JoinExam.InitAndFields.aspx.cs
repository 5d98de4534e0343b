/*
 * Holds the per-request state of the exam page: user and department cookies, the paper ID, exam
 * type and URL, timing strings, the paper total, and a group of four strings per question type for
 * score, written answer, right-or-wrong marks and grader. InitializeComponent is what attaches
 * Page_Load to the page's Load event.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// JoinExam 的摘要说明。
	/// </summary>
	public partial class JoinExam : System.Web.UI.Page
	{
		#region "Web 窗体设计器生成的代码"
		/// <summary>
		/// Each call adds one more Load subscription, so calling this twice would run Page_Load
		/// twice per request.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 用户编号的Cookie
		/// </summary>
		HttpCookie myUserCode = null;
		/// <summary>
		/// 用户姓名的Cookie
		/// </summary>
		HttpCookie myUserName = null;
		/// <summary>
		/// 性别的Cookie
		/// </summary>
		HttpCookie myUserSex = null;
		/// <summary>
		/// 部门编号的Cookie
		/// </summary>
		HttpCookie myDeptID = null;
		/// <summary>
		/// 部门名称的Cookie
		/// </summary>
		HttpCookie myDeptName = null;
		/// <summary>
		/// 样式文件的Cookie
		/// </summary>
		HttpCookie myUserStyle = null;
		/// <summary>
		/// 公共函数的实例化
		/// </summary>
		PublicFun objFun = new PublicFun();
		/// <summary>
		/// 试卷ID,考试类型
		/// </summary>
		private int intPaperID=0;
		/// <summary>
		/// These start as empty strings rather than null, so they can be compared or concatenated
		/// before being set.
		/// </summary>
		private string strExamType="";
		private string strIsLook="";
		private string strURL="";
		//判断会员扣费是否成功
		private bool BMember = true;
		/// <summary>
		/// Protected rather than private, so the page's markup, which derives from this class, can
		/// read them; they stay null until assigned.
		/// </summary>
		protected string strStartTime=null;
		protected string strEndTime=null;
		protected string strSumTime=null;
		//试卷总分
		private double PaperSumFen=0;
		//单选题：得分,手动判断的或自动判断的,评卷人
		private string strSGetFen = "";
		//学员答案
		private string strSWriteAnswer = "";
		//正确,错误标示
		private string strSOKAnswer = "";
		/// <summary>
		/// Single-choice, multiple-choice and indefinite-choice groups default their grader to the
		/// auto-grading label, while every later group starts with an empty grader.
		/// </summary>
		private string strSCheckUser="系统自动批改";
		//多选
		private string strDGetFen = "";
		private string strDWriteAnswer = "";
		private string strDOKAnswer = "";
		private string strDCheckUser="系统自动批改";
		//不定项
		private string strBGetFen = "";
		private string strBWriteAnswer = "";
		private string strBOKAnswer = "";
		private string strBCheckUser="系统自动批改";

		//判断
		private string strFGetFen = "";
		private string strFWriteAnswer = "";
		private string strFOKAnswer = "";
		private string strFCheckUser="";
		//填空
		private string strAGetFen = "";
		private string strAWriteAnswer = "";
		private string strAOKAnswer = "";
		private string strACheckUser="";
		//问答
		private string strCGetFen = "";
		private string strCWriteAnswer = "";
		private string strCOKAnswer = "";
		private string strCCheckUser="";
		//案例
		private string strTGetFen = "";
		private string strTWriteAnswer = "";
		private string strTOKAnswer = "";
		private string strTCheckUser="";
		//Flash
		private string strANGetFen = "";
		private string strANWriteAnswer = "";
		private string strANCheckUser="";
		private string strANOKAnswer="";
		
		/// <summary>
		/// These two groups follow the same four-string pattern as the labelled question types
		/// above.
		/// </summary>
		private string strOGetFen = "";
		private string strOWriteAnswer = "";
		private string strOCheckUser="";
		private string strOOKAnswer="";
		
		private string strJGetFen = "";
		private string strJWriteAnswer = "";
		private string strJOKAnswer = "";
		private string strJCheckUser="";
	}
}
