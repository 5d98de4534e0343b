/*
 * Lists exam papers that already have examinees assigned, in a paged DataGrid filtered by subject
 * and an optional search field. Page_Load reads the login cookies and sends the browser back to
 * Index.htm when the user code is missing. On the first request it fills the subject list and then
 * the grid. The filter, query and paging handlers set CurrentPageIndex and call LoadInfo again.
 * LoadSubject and LoadInfo rely on the cookie fields and strPower that Page_Load sets first. Each
 * bound data row then runs four count queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnlineExam
{
	/// <summary>
	/// ExamList 的摘要说明。
	/// </summary>
	public class ExamList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLQuery;
		protected System.Web.UI.WebControls.TextBox txtQuery;
		protected System.Web.UI.WebControls.ImageButton ImgButQuery;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
	
		protected System.Web.UI.WebControls.Image ImageOnlistExam;
		protected System.Web.UI.WebControls.Image Image1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each new HttpCookie is overwritten at once by the request's cookie, so a field is
			// null when the browser did not send that cookie.
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"]; 
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"]; 
			myUserStyle =new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"]; 
			myUserSex =new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"]; 			

			// A missing or empty user code writes a redirect script, and Response.End stops the
			// rest of the page.
			if (myUserCode==null ||myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
				// Only the user code is null-checked, so the other four cookies must also be
				// present, because their Value is read directly.
				myUserCode.Value= Server.UrlDecode(myUserCode.Value); 
				myUserName.Value= Server.UrlDecode(myUserName.Value); 
				myDeptID.Value=Server.UrlDecode(myDeptID.Value); 
				myUserSex.Value=Server.UrlDecode(myUserSex.Value); 
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value); 

				// strPower holds this user's ManagPaper value. When it is "Y", LoadInfo lists
				// papers entered by anyone.
				strPower=objFun.GetValues("select ManagPaper from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPaper");
				if (!IsPostBack)
				{
					// The lists load only when CheckInfo returns exactly "Yes". On postbacks
					// neither branch runs, and the controls keep their view-state contents.
					if (objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13900000000手机号进行授权！')</script>"); 
					}
					else
					{
						LoadSubject();
						LoadInfo();
					}
				}
			}
		}
		private void LoadSubject()
		{
			string mySql,connectionString;
			// A user with ManagSubject "Y" sees every subject. Otherwise a user code matches only
			// whole comma-delimited entries. For example, BrowUserCode "u1,u2" becomes ",u1,u2,",
			// which matches "%,u2,%" but not "%,u,%".
			if (objFun.GetValues("select ManagSubject from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagSubject")=="Y")
			{
				mySql="select ID,SubjectName from SubjectInfo order by ID desc";
			}
			else
			{
				mySql="select ID,SubjectName from SubjectInfo where (BrowUserCode like ',%所有人员%' or  ','+BrowUserCode+',' like '%,'+@UserCode+',%' or ','+EditUserCode+',' like '%,'+@UserCode+',%') order by ID desc";
			}
			
			connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(connectionString);
			SqlDataAdapter objAdapter=new SqlDataAdapter(mySql,myConnection);
			objAdapter.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet objDataSet=new DataSet();
			objAdapter.Fill(objDataSet,"SubjectList");
			DDLSubject.DataTextField="SubjectName";
			DDLSubject.DataValueField="ID";
			DDLSubject.DataSource=objDataSet.Tables["SubjectList"].DefaultView;
			DDLSubject.DataBind();
			objAdapter.Dispose();
			objDataSet.Dispose();
			myConnection.Dispose();
			
			// The item with value "0" is added after DataBind so the binding does not drop it, and
			// it becomes the selection. LoadInfo reads "0" as no subject filter.
			ListItem myItem;
			myItem=new ListItem("--所有科目--","0");
			DDLSubject.Items.Add(myItem);
			DDLSubject.Items.FindByValue("0").Selected=true;
		}

		private void LoadInfo()
		{
			string mySql="";
			// The query keeps papers whose IsCheck is Yes or No and that appear in ExamUser. It
			// maps PaperDiff letters A to E to difficulty labels.
			mySql="select PaperStartTime,PaperEndTime,ExamName as OldExamName,ID,ExamName,SubjectName,PaperFen,InputMan,PaperDiff=case PaperDiff when 'A' then '难' when 'B' then '较难'  when 'C' then '中等' when 'D' then '较易' when 'E' then '容易'end,ExamTime,PaperStatus from PaperInfo  where  (IsCheck='Yes' or IsCheck='No') and ID in (select DISTINCT PaperID from ExamUser) ";

			if (DDLSubject.SelectedItem.Value!="0")
			{
				// SubjectName can hold several names joined by 、. Wrapping both sides matches
				// whole names only: "数学、物理" becomes "、数学、物理、", which matches "%、物理、%" but not
				// "%、物、%".
				mySql=mySql+" and ('、'+SubjectName+'、') like '%、'+@SubjectName+'、%'";
			}
			string connectionString;
			// The selected DDLQuery value is inserted as the column name. The PaperStatus choice
			// adds no text condition, and single quotes are removed from the search text.
			if (DDLQuery.SelectedItem.Value!="PaperStatus" && txtQuery.Text.Trim()!="")
			{
				mySql+=" and "+DDLQuery.SelectedItem.Value+" like '%"+txtQuery.Text.Trim().Replace("'", "")+"%'";
			}
			// Only papers with PaperStatus 'A' are listed, whatever the query field.
			mySql+=" and PaperStatus='A'";

			if (strPower!="Y")
			{
				mySql+=" and InputMan=@InputMan";
			}
			mySql+=" order by ID desc";

			connectionString=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(connectionString);
			SqlDataAdapter objAdapter=new SqlDataAdapter(mySql,myConnection);
			// Both parameters are always added, whether or not the SQL text above refers to them.
			objAdapter.SelectCommand.Parameters.AddWithValue("@SubjectName",DDLSubject.SelectedItem.Text);
			objAdapter.SelectCommand.Parameters.AddWithValue("@InputMan",myUserName.Value);
			DataSet objDataSet=new DataSet();
			objAdapter.Fill(objDataSet,"PaperInfo");
			
			// The grid pages over the full result set, so the caller must set CurrentPageIndex
			// before this bind. PageCount read after the bind reflects the new rows.
			DataGridInfo.DataSource=objDataSet.Tables["PaperInfo"].DefaultView;
			DataGridInfo.DataBind();
			// The style cookie "Y" routes the label words through ConvertGBBig. The page number is
			// shown 1-based, so index 0 displays as 1.
			if (myUserStyle.Value=="Y")
			{	
				labRescordCount.Text=objFun.ConvertGBBig("总共")+"&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("条记录")+"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{	
				labNowPage.Text ="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+objDataSet.Tables["PaperInfo"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";		
			}

			objAdapter.Dispose();
			objDataSet.Dispose();
			myConnection.Dispose();
		}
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
			this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
			this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
			this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
			this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
			this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search starts at the first page, because the old index may exceed the new
			// PageCount.
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// This guard stops the index from going below 0.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex-1;
				LoadInfo();
			}
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// The index stays at most PageCount-1, where PageCount comes from the last bind.
			if (DataGridInfo.CurrentPageIndex<(DataGridInfo.PageCount-1))
			{
				DataGridInfo.CurrentPageIndex=DataGridInfo.CurrentPageIndex+1;
				LoadInfo();
			}		
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// PageCount here is from the previous bind, so this jumps to the last page of the
			// earlier result set.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();		
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			LoadInfo();	
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex -1 marks header and footer items. There the grid gets the oldValue and
			// singleValue attributes that the rows' onmouseout scripts read to restore their
			// colour. Both are white, so even and odd rows look alike.
			if (e.Item.ItemIndex != -1 )
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'") ;   
				if (e.Item.ItemIndex%2 ==0)   
				{   
					e.Item.Attributes.Add("bgcolor","#FFFFFF") ;   
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('singleValue')");   
				}   
				else   
				{   
					e.Item.Attributes.Add("bgcolor","#FFFFFF") ;   
					e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('DataGridInfo').getAttribute('oldValue')");   
				}   
			}   
			else   
			{   
				DataGridInfo.Attributes.Add("oldValue", "#FFFFFF");   
				DataGridInfo.Attributes.Add("singleValue", "#FFFFFF");   
			}  
			// Only data rows carry the named labels and cells used below.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label labExamName=(Label)e.Item.FindControl("labExamName");

				// The prefix is added before the length check, so it counts toward the
				// 23-character cut. A longer title is shortened and keeps the full text in a
				// tooltip, and it is HTML-encoded either way.
				labExamName.Text="样例科技--"+labExamName.Text;
				if (labExamName.Text.Length>23)
				{
					labExamName.Text="<a title=\""+Server.HtmlEncode(labExamName.Text)+"\">"+Server.HtmlEncode(labExamName.Text.Substring(0,23))+"…</a>";
				}
				else
				{
					labExamName.Text=Server.HtmlEncode(labExamName.Text);
				}

				// The cell text is decoded first, so the 12-character cut counts characters rather
				// than entities, and then it is encoded again.
				string strCellText=Server.HtmlDecode(e.Item.Cells[1].Text);
				if (strCellText.Length>12)
				{
					e.Item.Cells[1].Text="<a title=\""+Server.HtmlEncode(strCellText)+"\">"+Server.HtmlEncode(strCellText.Substring(0,12))+"…</a>";
				}
				else
				{
					e.Item.Cells[1].Text=Server.HtmlEncode(strCellText);
				}

				Label labNoExam=(Label)e.Item.FindControl("labNoExam");
				Label labExaming=(Label)e.Item.FindControl("labExaming");
				Label labExamed=(Label)e.Item.FindControl("labExamed");
				Label labCount=(Label)e.Item.FindControl("labCount");
				
				// Cell 8 is read as the paper ID. Each label links to FrmLookExamUser with flags A
				// to D, and each count costs one query, so every row makes four queries.
				labNoExam.Text="<a href='FrmLookExamUser.aspx?PaperID="+e.Item.Cells[8].Text+"&Flag=A'>"+GetCountExamUser(e.Item.Cells[8].Text.Trim(),"A")+"人</a>";
				labExaming.Text="<a href='FrmLookExamUser.aspx?PaperID="+e.Item.Cells[8].Text+"&Flag=B'>"+GetCountExamUser(e.Item.Cells[8].Text.Trim(),"B")+"人</a>";
				labExamed.Text ="<a href='FrmLookExamUser.aspx?PaperID="+e.Item.Cells[8].Text+"&Flag=C'>"+GetCountExamUser(e.Item.Cells[8].Text.Trim(),"C")+"人</a>";
				labCount.Text  ="<a href='FrmLookExamUser.aspx?PaperID="+e.Item.Cells[8].Text+"&Flag=D'>"+GetCountExamUser(e.Item.Cells[8].Text.Trim(),"D")+"人</a>";

			}

		}
		/// <summary>
		/// Flag "C" counts examinees with Flag C, D or E, and "D" counts every examinee of the
		/// paper. Any other flag counts exact matches. A blank result is returned as "0".
		/// </summary>
		private string GetCountExamUser(string strPaperID,string strFlag)
		{
			string strReturn="0";
			if (strFlag=="C")
			{
				strReturn=objFun.GetValues("select Count(*) as CountUser from ExamUser where (Flag='C' or Flag='D' or Flag='E') and PaperID="+strPaperID,"CountUser");
			}
			else if  (strFlag=="D")
			{
				strReturn=objFun.GetValues("select Count(*) as CountUser from ExamUser where PaperID="+strPaperID,"CountUser");			
			}
			else
			{
				strReturn=objFun.GetValues("select Count(*) as CountUser from ExamUser where Flag='"+strFlag+"' and PaperID="+strPaperID,"CountUser");
			}

			if (strReturn.Trim()=="")
			{
				strReturn="0";
			}
			return strReturn;
		}
		#region 变量
        /// <summary>
        /// These cookies are filled in Page_Load and read by the loaders and the row binding.
        /// </summary>
        private System.Web.HttpCookie myUserCode = null;
		private System.Web.HttpCookie myUserName = null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// strPower defaults to "N", which restricts the listing until ManagPaper is read.
		/// </summary>
		private string strPower="N";
		#endregion
	}
}
