/*
 * Lists one user's study-credit records inside a date range in a paged grid, optionally narrowed
 * by a keyword, and exports the same query to a CSV file. Page_Load reads the login cookies and
 * sends the browser to Index.htm when no user code is present. Otherwise it fixes the user code to
 * query on every request and, on the first request only, fills the date boxes from the query
 * string and binds the grid. The query, paging and export handlers all read strUserCode and the
 * text boxes, so they rely on Page_Load having run first.
 */
using System; 
using System.Web; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 

namespace RalvoRa.GradeInfo
{
	public class FrmUserStudyFenList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.ImageButton butExpData;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		

		PublicFun objFun = new PublicFun();
		private System.Web.HttpCookie myUserCode=null;   
		private System.Web.HttpCookie myUserName=null;   
		private System.Web.HttpCookie myUserSex=null;   
		private System.Web.HttpCookie myDeptID=null;    
		private System.Web.HttpCookie myUserStyle=null;
		private System.Web.HttpCookie myUserLevel=null;

		/// <summary>
		/// Set in Page_Load on every request, postbacks included, before any event handler reads
		/// it.
		/// </summary>
		string strUserCode="";	
		/// <summary>
		/// Used only on the first request; later requests take the dates from the text boxes.
		/// </summary>
		string strStartDate="";
		string strEndDate="";
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new cookie object is replaced at once by the request's cookie, which is null
			// when the browser did not send it.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];

			myUserName = new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];

			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			myUserLevel = new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			// Response.End stops the request here, so nothing below runs without a user code.
			if(myUserCode==null||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);	
				// Only the user code cookie is checked, so the other five cookies must also be
				// present or reading their Value fails.
				myUserName.Value = Server.UrlDecode(myUserName.Value);	
				myDeptID.Value = Server.UrlDecode(myDeptID.Value);		
				myUserSex.Value = Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);

				// The UserCode query-string value must be present. For level "A" it is replaced by
				// the logged-in code, so a level A user with code 1001 who requests UserCode=2002
				// still sees the records of 1001.
				strUserCode=Server.UrlDecode(Request["UserCode"].ToString());
				if(myUserLevel.Value=="A")
					strUserCode=myUserCode.Value;

				if(!IsPostBack)
				{
					// Cancelling the confirm returns false, which stops the export postback.
					butExpData.Attributes.Add("onclick","javascript:{if(confirm('确定要导出查询结果吗？')==false) return false;}");

					strStartDate=Request["StartDate"].ToString();
					strEndDate=Request["EndDate"].ToString();
					txtStartDate.Text=strStartDate;
					txtEndDate.Text=strEndDate;
				
					// The user code is HTML-encoded before it is put in front of the label's
					// existing text.
					labTip.Text="〖"+Server.HtmlEncode(strUserCode)+"〗"+labTip.Text;
					LoadSubjectInfo();
				}				
			}
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void LoadSubjectInfo()
		{
			// Both date bounds are inclusive and compared as datetime values on the server.
			// ExamOrStudy values other than 'E' or 'S' give a null FormName. @Query is always
			// added but is used only when the keyword box is not empty.
			string strSql;

			//根据时间段查询
			strSql="select c.InputDate,a.ID,a.UserCode,a.UserName,a.Worker,FormName=case c.ExamOrStudy when 'E' then '考试' when 'S' then '学习'end,c.ExamStudyName,c.StudyFen "+
				" from UserInfo a,UserStudyFen c where a.UserCode=@UserCode and c.UserCode=a.UserCode "+
				" and  Convert(dateTime,c.InputDate)>=Convert(dateTime,@StartDate) and Convert(dateTime,c.InputDate)<=Convert(dateTime,@EndDate)";


			//按关键字段查询
			if(txtQuery.Text.Trim()!="") strSql=strSql+" and c.ExamStudyName like '%'+@Query+'%'";
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection	myConn=new System.Data.SqlClient.SqlConnection(strConn);					
			System.Data.SqlClient.SqlDataAdapter	myComm=new System.Data.SqlClient.SqlDataAdapter(strSql,myConn);
			myComm.SelectCommand.Parameters.AddWithValue("@UserCode",strUserCode.Trim());
			myComm.SelectCommand.Parameters.AddWithValue("@StartDate",txtStartDate.Text.Trim());
			myComm.SelectCommand.Parameters.AddWithValue("@EndDate",txtEndDate.Text.Trim());
			myComm.SelectCommand.Parameters.AddWithValue("@Query",txtQuery.Text.Trim());
			System.Data.DataSet DS=new System.Data.DataSet();
			myComm.Fill(DS,"SubjectInfo");
			// The grid pages the whole view itself, so every bind loads all matching rows and
			// shows the page at CurrentPageIndex.
			DataGridInfo.DataSource=DS.Tables["SubjectInfo"].DefaultView;
			DataGridInfo.DataBind();
			myComm.Dispose();
			DS.Dispose();
			myConn.Dispose();			
		}

		#region Web 窗体设计器生成的代码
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.butExpData.Click += new System.Web.UI.ImageClickEventHandler(this.butExpData_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resetting to page 0 keeps the index in range when a new filter returns fewer pages.
			DataGridInfo.CurrentPageIndex=0;
			LoadSubjectInfo();		
		}

		private void butExpData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// One fixed file in PublicFile under the parent folder. It is deleted and then
			// reopened in append mode, so it holds only this export.
			string strPath=Server.MapPath("../")+"\\PublicFile\\UserStudyFenInfo.csv";
			string strData="";			
			if(System.IO.File.Exists(strPath)) System.IO.File.Delete(strPath); 
            System.IO.StreamWriter objSW;
            // GB2312 is used so the Chinese header and values are written in that encoding.
            objSW = new System.IO.StreamWriter(strPath, true, System.Text.Encoding.GetEncoding("GB2312"));
			objSW.WriteLine("准考证号,考生姓名,所属职务,考试学习名称,学分,来源,时间");


			// This text matches LoadSubjectInfo, so the grid and the export return the same rows
			// only while the two are kept alike.
			strSql="select c.InputDate,a.ID,a.UserCode,a.UserName,a.Worker,FormName=case c.ExamOrStudy when 'E' then '考试' when 'S' then '学习'end,c.ExamStudyName,c.StudyFen "+
                " from UserInfo a,UserStudyFen c where a.UserCode=@UserCode and c.UserCode=a.UserCode " + 
                 " and  Convert(dateTime,c.InputDate)>=Convert(dateTime,@StartDate) and Convert(dateTime,c.InputDate)<=Convert(dateTime,@EndDate)";

			//按关键字段查询
			if(txtQuery.Text.Trim()!="") strSql=strSql+" and c.ExamStudyName like '%'+@Query+'%'";

			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			System.Data.SqlClient.SqlConnection myConn=new System.Data.SqlClient.SqlConnection(strConn);					
			myConn.Open();			
			System.Data.SqlClient.SqlCommand myComm=new System.Data.SqlClient.SqlCommand(strSql,myConn);
			myComm.Parameters.AddWithValue("@UserCode",strUserCode.Trim());
			myComm.Parameters.AddWithValue("@StartDate",txtStartDate.Text.Trim());
			myComm.Parameters.AddWithValue("@EndDate",txtEndDate.Text.Trim());
			myComm.Parameters.AddWithValue("@Query",txtQuery.Text.Trim());
			System.Data.SqlClient.SqlDataReader DataRead;
			DataRead=myComm.ExecuteReader(System.Data.CommandBehavior.Default);
			while(DataRead.Read())
			{	
				strData="";
				// The column order follows the header line, and each line ends with a trailing
				// comma.
				strData=strData + DataRead["UserCode"].ToString().Trim()+",";
				strData=strData + DataRead["UserName"].ToString().Trim()+",";
				strData=strData + DataRead["Worker"].ToString().Trim()+",";
				strData=strData + DataRead["ExamStudyName"].ToString().Trim()+",";
				strData=strData + DataRead["StudyFen"].ToString().Trim()+",";
				strData=strData + DataRead["FormName"].ToString().Trim()+",";
				strData=strData + DataRead["InputDate"].ToString().Trim()+",";							
				objSW.WriteLine(strData);
			}
			DataRead.Close();			
			myComm.Dispose();
			myConn.Close();
			myConn.Dispose();
			objSW.Flush();  
			objSW.Close();          			
			// Runs the page's ShowExpInfo script once the file has been written and closed.
			this.Page.RegisterClientScriptBlock("ExamExp","<script>ShowExpInfo()</script>");
		
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header and footer. There the grid gets the colour attributes
			// that the row mouseout scripts read back.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				// Even-indexed rows restore from singleValue and odd rows from oldValue. Both are
				// #FFFFFF, so every row returns to white.
				if(e.Item.ItemIndex%2==0)			
				{	
					//单数行					
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");
				}
				else
				{
					//双数行
					e.Item.Attributes.Add("bgcolor","#FFFFFF");
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");
				}
			}
			else
			{
				DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}
		}
		
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid keeps no data between requests, so changing the page rebinds using the
			// current filter boxes.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadSubjectInfo();
		}
	}
}
