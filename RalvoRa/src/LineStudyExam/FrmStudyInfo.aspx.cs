/*
 * Lists the chapters of the subjects the signed-in user may browse or edit in a paged grid, each
 * row linking to FrmStudyItemInfo.aspx. Page_Load reads the Exam* cookies into the fields and
 * sends users without a user code back to Index.htm. On the first request it either shows an
 * alert, when CheckInfo does not return "Yes", or binds the grid through LoadItemInfo.
 * LoadItemInfo queries the database on every bind, so paging sets CurrentPageIndex and calls it
 * again. ItemDataBound then turns each row's cells into hover colours and links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// FrmStudyInfo 的摘要说明。
	/// </summary>
	public class FrmStudyInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		System.Web.HttpCookie myUserCode=null;
		System.Web.HttpCookie myUserName=null;
		System.Web.HttpCookie myUserSex=null;
		System.Web.HttpCookie myDeptID=null;
		System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();
		/// <summary>
		/// Integer form of the SubjectID query value; "0" means no subject filter, and LoadItemInfo
		/// uses it to choose between its two queries.
		/// </summary>
		string intSubjectID="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			myUserCode=new System.Web.HttpCookie("ExamUserCode");
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new System.Web.HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new System.Web.HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new System.Web.HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new System.Web.HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Convert.ToInt32 turns a missing SubjectID into 0, so the page lists all permitted
			// subjects; a non-numeric value throws a FormatException here. Only the resulting
			// integer string reaches the SQL in LoadItemInfo.
			intSubjectID=System.Convert.ToInt32(Request["SubjectID"]).ToString();
			if (myUserCode==null||myUserCode.Value=="")
			{
				// Writes a script that sends the top frame to Index.htm and closes this window;
				// Response.End stops the page so nothing else renders.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			// Cookie values are URL-decoded in place before use; the decoded user code is what
			// LoadItemInfo binds to @UserCode.
			myUserCode.Value=Server.UrlDecode(myUserCode.Value);
			myUserName.Value=Server.UrlDecode(myUserName.Value);
			myDeptID.Value=Server.UrlDecode(myDeptID.Value);
			myUserSex.Value=Server.UrlDecode(myUserSex.Value);
			myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			if (!IsPostBack)
			{
				if (objFun.CheckInfo()!="Yes")
				{
					Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");	
				}
				else
				{
					//根据不同人群添加字符
					if (myUserStyle.Value=="Y")
					{
						// For style "Y", the header texts of columns 1 to 3 and the pager's
						// previous and next texts are passed through objFun.ConvertGBBig before
						// the first bind.
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("章节名称");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("所属科目");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("创建人员");
						DataGridInfo.PagerStyle.PrevPageText=objFun.ConvertGBBig("上一页");
						DataGridInfo.PagerStyle.NextPageText=objFun.ConvertGBBig("下一页");
					}
					// Binding runs only on the first request; later binds come from the paging
					// handler.
					LoadItemInfo();		
				}
			}
		}

		/// <summary>
		/// Joins SubjectItem to SubjectInfo and keeps a chapter when its subject's BrowUserCode
		/// starts with a comma and contains 所有人员, or when the user code is a whole entry of the
		/// comma-separated BrowUserCode or EditUserCode. Example: BrowUserCode "A01,B02" becomes
		/// ",A01,B02,", which matches '%,B02,%' for user B02 but not for user B0.
		/// </summary>
		private void LoadItemInfo()
		{
			string intsql="";
			if (intSubjectID=="0")
			{
				intsql="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and (b.BrowUserCode like ',%所有人员%' or  ','+b.BrowUserCode+',' like '%,'+@UserCode+',%' or ','+b.EditUserCode+',' like '%,'+@UserCode+',%') order by b.ID,a.ID";
			}
			else
			{
				// The subject filter is added only for a non-zero SubjectID; the user-code test
				// stays parameterised in both forms.
				intsql="select a.SubjectID,a.ID,b.SubjectName,a.ItemName,a.InputUser from SubjectItem a,SubjectInfo b where a.SubjectID=b.ID and b.ID="+intSubjectID+" and (b.BrowUserCode like ',%所有人员%' or  ','+b.BrowUserCode+',' like '%,'+@UserCode+',%' or ','+b.EditUserCode+',' like '%,'+@UserCode+',%') order by b.ID,a.ID";
			}
			string intConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection MyConn=new SqlConnection(intConn);
			SqlDataAdapter MyAdapter=new SqlDataAdapter(intsql,MyConn);
			MyAdapter.SelectCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			DataSet MyDataSet=new DataSet();
			// Fill opens and closes the connection itself; "SubjectInfo" is only the DataSet table
			// key that is read back on the next line.
			MyAdapter.Fill(MyDataSet,"SubjectInfo");
			DataGridInfo.DataSource=MyDataSet.Tables["SubjectInfo"].DefaultView;
			DataGridInfo.DataBind();
			// DataBind has already built the grid items, so the adapter, data set and connection
			// can be released here.
			MyAdapter.Dispose();
			MyDataSet.Dispose();
			MyConn.Dispose();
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
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Moves to the page chosen in the pager and queries again, because the grid is bound from
		/// a fresh DataSet on every bind.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadItemInfo();
		}

		/// <summary>
		/// Rows with ItemIndex -1 (header, footer, pager) set the grid's oldValue and singleValue
		/// attributes, which the data rows' onmouseout scripts read to restore their colour. Data
		/// rows turn #ebf5fa on hover; even indices restore from singleValue and odd ones from
		/// oldValue, both white here.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if (e.Item.ItemIndex%2==0)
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

			// The code relies on fixed cell positions: cell 1 holds the name, cell 4 the subject
			// ID and cell 0 the item ID used in the link, so the grid's column order must stay
			// aligned with these indices.
			if (e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				//添加各区段的链接
				if (e.Item.Cells[1].Text.Length>26)
				{
					// Names over 26 characters are cut to their first 26 plus "…"; for example, a
					// 30-character name shows 26 characters and the ellipsis but still links to
					// the full chapter.
					e.Item.Cells[1].Text="<a href='FrmStudyItemInfo.aspx?SubjectID="+e.Item.Cells[4].Text+"&ItemID="+e.Item.Cells[0].Text+"'>"+Server.HtmlEncode(e.Item.Cells[1].Text.Substring(0,26))+"…</a>";
				}
				else
				{
					e.Item.Cells[1].Text="<a href='FrmStudyItemInfo.aspx?SubjectID="+e.Item.Cells[4].Text+"&ItemID="+e.Item.Cells[0].Text+"'>"+Server.HtmlEncode(e.Item.Cells[1].Text)+"</a>";
				}
				// Cell 2 is cut the same way at 12 characters, with no encoding and no link.
				if (e.Item.Cells[2].Text.Length>12)
					e.Item.Cells[2].Text=e.Item.Cells[2].Text.Substring(0,12)+"…";
			}
		}

	}
}
