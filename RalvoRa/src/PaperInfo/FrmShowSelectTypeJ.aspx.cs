/*
 * Shows a grid of rubric records of type J for the current user, filtered by subject and
 * knowledge-point lists from the query string. Page_Load requires five login cookies and four
 * query parameters; if any is missing it shows a message and stops. On the first request it calls
 * LoadRubric, which builds the SQL text, fills a DataSet and binds the grid.
 * DataGridInfo_ItemDataBound then shortens each title, adds hover colours and builds the view link
 * and the blank count for each row.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace RalvoRa.PaperInfo
{
	/// <summary>
	/// FrmShowSelectTypeJ 的摘要说明。
	/// </summary>
	public class FrmShowSelectTypeJ : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumRecord;
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		private string strSubjectID="0",strLoreName="",strPaperType="A",strManagPower="N",strIsRead="1";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			Response.Expires = 0;
			//获取登录人的信息
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced at once by the request's cookie. A missing cookie
			// leaves the field null, and the check below catches that.
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
			if(myUserCode==null||myUserName==null||myDeptID==null||myUserStyle==null||myUserSex==null||Request["SubjectID"]==null||Request["LoreName"]==null||Request["ExamType"]==null||Request["ReadOther"]==null)
			{
				labTip.Text="登录信息已失效或参数不完整，请重新登录。";
				return;
			}
			//获取传入的值
			strSubjectID=Request["SubjectID"].ToString();
			strLoreName=Request["LoreName"].ToString();
			strPaperType=Request["ExamType"].ToString();
			strIsRead=Request["ReadOther"].ToString();
			// Cookie values are URL-decoded in place, so later code and the SQL use the decoded
			// text.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			// The query and binding run only on the first request; postbacks leave the bound grid
			// as it is.
			if(!IsPostBack)
			{
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagRubric");
				LoadRubric();
			}
		}
		#region 绑定题库数据
		private void LoadRubric()
		{
			//从数据表中读出评分细则
			string strConn="",strRubricInfo="";
			string strLoreNames=strLoreName;
			// Both lists are comma-separated, and blank entries are skipped. For example, "Alg,
			// Geo," gives " (LoreName='Alg'  or LoreName='Geo' )".
			string[] arrLoreNames=strLoreNames.Split(',');
			string strSubjectIDs=strSubjectID;
			string[] arrSubjectIDs=strSubjectIDs.Split(',');
			string strSearchLoreName="",strSearchSubjectID="";
			#region 科目知识树数组用/;
			for(int j=0;j<arrLoreNames.Length;j++)
			{
				if(arrLoreNames[j].Trim()!="")
				{
					if(strSearchLoreName.Trim().Length==0)
						strSearchLoreName=" (LoreName='"+arrLoreNames[j].Trim().Replace("'","''")+"' ";
					else
						strSearchLoreName=strSearchLoreName+" or LoreName='"+arrLoreNames[j].Trim().Replace("'","''")+"' ";
				}
			}
			// With no usable names, the condition " a.ID<>0 " is used in place of the OR group, so
			// the chain of ANDs still forms valid SQL.
			if(strSearchLoreName.Trim()!="")
				strSearchLoreName=strSearchLoreName+")";
			else
				strSearchLoreName=" a.ID<>0 ";
			#endregion
			#region 科目数组
			for(int j=0;j<arrSubjectIDs.Length;j++)
			{
				if(arrSubjectIDs[j].Trim()!="")
				{
					if(strSearchSubjectID.Trim().Length==0)
						strSearchSubjectID=" (SubjectID='"+arrSubjectIDs[j].Trim().Replace("'","''")+"' ";
					else
						strSearchSubjectID=strSearchSubjectID+" or SubjectID='"+arrSubjectIDs[j].Trim().Replace("'","''")+"' ";
				}
			}
			if(strSearchSubjectID.Trim()!="")
				strSearchSubjectID=strSearchSubjectID+")";
			else
				strSearchSubjectID=" a.ID<>0 ";
			#endregion
			  //where型只能为字母型
			if(strIsRead.Trim()=="0")
				strRubricInfo="select a.ID,a.RubricTitle,a.LoreName,"+
				"Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end "+
				"from  RubricInfo a,SubjectInfo b where a.SubjectID=b.ID and a.RubricType='J' "+
				" and a.Flag='"+strPaperType.Replace("'","''")+"' "+
				" and  a.IsDel='N' and "+strSearchSubjectID+" and "+strSearchLoreName+" and (IsShare='A' or (IsShare='B' and CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"'))  order by a.ID ";
			else
				strRubricInfo="select a.ID,a.RubricTitle,a.LoreName,"+
				"Difficulty=case a.Difficulty when 'A' then '难' when 'B' then '较难' when 'C' then '中等' when 'D' then '较易' when 'E' then '容易' end "+
				"from  RubricInfo a,SubjectInfo b where a.SubjectID=b.ID and a.RubricType='J' "+
				" and a.Flag='"+strPaperType.Replace("'","''")+"' "+
				" and  a.IsDel='N' and "+strSearchSubjectID+" and "+strSearchLoreName+" and (CreatNumberNO='"+myUserCode.Value.Trim().Replace("'","''")+"')  order by a.ID ";
			// The connection string comes from the appSettings key "strConn". Fill opens and
			// closes the connection itself.
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myDataAdapter=new SqlDataAdapter(strRubricInfo,myConn);
			DataSet myDataSet = new DataSet();
			myDataAdapter.Fill(myDataSet,"RubricInfo");
			// The hidden field passes the number of rows returned to the client page.
			SumRecord.Value=myDataSet.Tables["RubricInfo"].Rows.Count.ToString();
			DataGridInfo.DataSource=myDataSet.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();
			myDataAdapter.Dispose();
			myDataSet.Dispose();
			myConn.Dispose();
		}
		#endregion



		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header and footer rows, which set the grid attributes that
			// data rows read back on mouseout. Both values are white, so a row always returns to
			// white after hover.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if(e.Item.ItemIndex % 2 == 0) 
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
				//绑定DataGrid上的内容
			if((e.Item.ItemType==ListItemType.AlternatingItem)||(e.Item.ItemType==ListItemType.Item))
			{
				// Cell 0 is stripped of HTML. Text longer than 40 characters is cut to its first
				// 40 plus "...", and the full text goes in the title tooltip. Apostrophes are
				// encoded so they cannot end the quoted attribute.
				string strTempRubricAFen=objFun.RemoveHTML(e.Item.Cells[0].Text.Trim());
				if(objFun.RemoveHTML(e.Item.Cells[0].Text.Trim()).Length>40)
					e.Item.Cells[0].Text="<a  title='"+objFun.RemoveHTML(e.Item.Cells[0].Text.Trim()).Replace("'", "&#39;")+"'>"+objFun.RemoveHTML(e.Item.Cells[0].Text.Trim()).Substring(0,40)+"...</a>";
				else
					e.Item.Cells[0].Text="<a  title='"+objFun.RemoveHTML(e.Item.Cells[0].Text.Trim()).Replace("'", "&#39;")+"'>"+e.Item.Cells[0].Text.Trim()+"</a>";
				// labSumF shows the number of "___" runs in the stripped title. Replacing each run
				// with one marker and splitting gives one more piece than there are markers. For
				// example, "a ___ b ___" splits into 3 pieces, which gives 2.
				Label labSumF = (Label)e.Item.Cells[5].FindControl("labSumF");
				Label labLook = (Label)e.Item.Cells[4].FindControl("labLook");
				Label labHref = (Label)e.Item.Cells[4].FindControl("labHref");
				// Cell 3's text names an anchor "A" plus that value. The view link jumps to this
				// anchor and passes the same value to ShowRubricInfo.
				labHref.Text="<a name='A"+e.Item.Cells[3].Text+"'></a>";
				labLook.Text="<a href='#A"+e.Item.Cells[3].Text+"'"+" onclick=javascript:ShowRubricInfo('"+e.Item.Cells[3].Text+"')>查看</a>";
				TextBox txtRubricAFen = (TextBox)e.Item.Cells[5].FindControl("txtRubricAFen");
				//给出分数的默认值
				labSumF.Text=Convert.ToString(strTempRubricAFen.Replace("___","〓").Split('〓').Length-1);
			}
		}




		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and ItemDataBound handlers are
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
