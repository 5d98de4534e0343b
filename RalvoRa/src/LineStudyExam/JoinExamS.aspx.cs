/*
 * Checks the visitor's exam cookies and, on the first load only, decides whether this user may
 * open the given paper and charges the paper's member fee when required. Page_Load decodes the
 * cookies and then reads PaperID and ExamType from the request. Next comes a CheckInfo gate, then
 * a lookup of the user's ExamUser row for the paper. The fee step calls
 * PublicFun.OpertionMemberFen and stores its result in BMember.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// JoinExamS 的摘要说明。
	/// </summary>
	public class JoinExamS : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			//▲>>>>>>>>>>>>>>>参加考试,首先获取Cookie信息
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			// The cookie created on the line above is replaced by the request's cookie, which is
			// null when absent; only the user-code cookie is tested for null below.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			//▲>>>>>>>>>>>判断是否为空
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Sends the whole frameset back to Index.htm, and Response.End stops the rest of
				// Page_Load from running.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Values are URL-decoded in place, so the fee call below receives the decoded user
				// code.
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value = Server.UrlDecode(myUserStyle.Value); // 用户风格
				//▲>>>>>>>>>>接受传过来值:试卷ID，考试类型
				intPaperID=System.Convert.ToInt32(Request["PaperID"].ToString());
				strExamType=objFun.CheckString(Request["ExamType"].ToString());

				//▲>>>>>>>>>>>点击参加考试按钮处理的代码
				if(!IsPostBack)
				{
					// Only the first GET runs the gate, status check and fee step; postbacks skip
					// all of them.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！');window.close();</script>");
					}
					else
					{
						Response.Write("<script>window.opener.location.href='../Persion/ExamHistoryList.aspx'</script>");

						//▲▲▶防止同时两个人同时考这份试则是本息轮候的信息
						string strUserCode="";
						string strFlag="";
						string strLoginIP="";
						//连接字符串
						string ConnString = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						SqlConnection myConnection = new SqlConnection(ConnString);
						myConnection.Open();
						// Only the first matching row is read; with no row the three strings stay
						// empty, which passes the status check below.
						string strExam="select ExamType,Flag,LoginIP from ExamUser where UserCode=@UserCode and PaperID="+intPaperID+"";
						SqlCommand myCommand=new SqlCommand(strExam,myConnection);
						myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value.Trim());
						SqlDataReader myReader=myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
						if(myReader.Read())
						{
							strUserCode=(myReader["ExamType"].ToString());
							strFlag=(myReader["Flag"].ToString());
							strLoginIP=(myReader["LoginIP"].ToString());
						}
						myReader.Close();
						myCommand.Dispose();
						myConnection.Close();
						myConnection.Dispose();
						// Example: ExamType "A" with Flag "B" is refused; Flag "A", or no row at
						// all, goes on to the fee step.
						if(strUserCode=="A" && strFlag!="A")
						{
							Response.Write("<script>alert('对不起，此份试卷您正在考试中或已经交卷或停考，无法再操作！');window.close();</script>");
						}
						else
						{
							//▲▲▶判断是否会员,是的话扣费操作----------------------
							//1.先取出该试卷考试费用
							string strMemberFen=objFun.GetValues("select MemberFen from PaperInfo where ID="+intPaperID,"MemberFen");
							if(strMemberFen.Trim()=="")
								strMemberFen="0";
							//2.调用会员扣费函数(只在首次进入且试卷收费时扣费)
							if(strLoginIP=="" && strMemberFen.Trim()!="0")
								BMember=objFun.OpertionMemberFen(myUserCode.Value,System.Convert.ToInt32(strMemberFen));
							// BMember starts true, so reaching this alert needs a deduction call
							// that returned false.
							if(BMember==false)
							{
								Response.Write("<script>alert('会员积分不足,充值方可进行考试学习！');window.close();</script>");
								Response.End();
							}
							//▲▲▶判断是否会员扣费操作结束--------------------------
						}
					}
				}
			}
		}
		#region "Web 窗体设计器生成的代码"
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
		protected int intPaperID=0;
		protected string strExamType="";
		//判断会员扣费是否成功
		private bool BMember =true;
	}
}
