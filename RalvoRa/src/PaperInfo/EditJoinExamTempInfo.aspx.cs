/*
 * Edits a template that spreads a total number of exam participants across departments. On first
 * load, after the cookie check, it binds the department grid and then, if an ID is given, fills
 * the name, total and per-department counts from the stored record. The grid must be bound first,
 * because counts are matched to rows by the department ID in cell 3. Saving sums the row counts,
 * requires that sum to equal the total, and writes parallel '#'-joined lists of department IDs and
 * counts. The row-bound handler adds hover colours, per-department user counts and the parent
 * department name to each row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;


namespace RalvoRa.PaperInfo
{
	public class EditJoinExamTempInfo : System.Web.UI.Page
	{
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private	HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserLevel=null;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labTempNameTip;
		protected System.Web.UI.WebControls.TextBox txtTempName;
		protected System.Web.UI.WebControls.Label labPaperSumFen;
		protected System.Web.UI.WebControls.Label labPaperRubric;
		protected System.Web.UI.WebControls.ImageButton ImgDefault;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.TextBox txtUserSumFen;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// "0" means a new template is being created; any other value is the ID of the record to
		/// edit.
		/// </summary>
		private string strID=	"0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUserCode=new HttpCookie("ExamUserCode");
			// Request.Cookies returns null for an absent cookie, which replaces the object created
			// on the line above. Only the user code cookie is tested below; the other four are
			// decoded as if present.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserLevel=new HttpCookie("ExamUserLevel");
			myUserLevel=Request.Cookies["ExamUserLevel"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
  
			// A missing ID converts to 0, so it gives "0" and a new template. A non-numeric ID
			// makes Convert.ToInt32 throw.
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			if (myUserCode==null || myUserCode.Value=="") 
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the page here, so nothing below runs for a visitor without
				// the user code cookie.
				Response.End();
			}
			else
			{
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);
				// Postbacks do not rebind the grid, so the counts typed into its text boxes are
				// what ImgDefault_Click reads.
				if (!IsPostBack)
				{
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					else
					{
						LoadDeptInfo();
						if (strID!="0")
							LoadPaperTemplet();
					}
				}
			}
		}

		private void LoadDeptInfo()
		{
			string strSql="";
			// Level "C" lists every department except ID 0. Other levels get a filter built by
			// GetManagDeptID from their own department ID.
			if (myUserLevel.Value=="C")
				strSql="select b.UPID,b.ID,b.DeptName from DeptInfo b Where b.ID<>0 ";
			else
				strSql="select b.UPID,b.ID,b.DeptName from DeptInfo b Where "+objFun.GetManagDeptID(Convert.ToInt32(myDeptID.Value).ToString())+" ";
			strSql+=" order by b.SortInfo,b.ID";
			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myComm=new SqlDataAdapter(strSql,myConn);
			DataSet ds=new DataSet();
			// Fill opens and closes the connection itself, which is why myConn.Open is never
			// called here.
			myComm.Fill(ds,"TemplatePaper");
			//控制DataGrid		
			DataGridInfo.DataSource=ds.Tables["TemplatePaper"].DefaultView;
			DataGridInfo.DataBind();
			//释放资源
			myComm.Dispose();
			ds.Dispose();
			myConn.Dispose();
		}

		private void LoadPaperTemplet()
		{
			string strConn="";
			strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlCommand myComm=new SqlCommand("select * from JoinExamTemp where ID="+strID,myConn);
			myConn.Open();
			// CloseConnection makes myReader.Close also close the connection.
			SqlDataReader myReader=myComm.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				txtTempName.Text=myReader["TemplateName"].ToString();
				txtUserSumFen.Text=myReader["JoinUserCount"].ToString();
				// The two lists are parallel, so entry j of each belongs together. For example,
				// "3#5#" and "10#4#" give the row whose ID cell is 5 the value 4. The trailing
				// empty entry from the final '#' matches only a row with an empty ID cell.
				string[] strDept=myReader["DeptDist"].ToString().Split('#');
				string[] strSum=myReader["UserDist"].ToString().Split('#');
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					// Cell 2 holds the count text box and cell 3 the department ID. Saving reads
					// the same cells.
					TextBox myText=(TextBox)DataGridInfo.Items[i].Cells[2].FindControl("txtJoinUser");
					for(int j=0;j<strDept.Length;j++)
					{
						if (DataGridInfo.Items[i].Cells[3].Text.Trim()==strDept[j].Trim())
							myText.Text=strSum[j].Trim() ;
					}
				}
			}
			myReader.Close();
			myComm.Dispose();
			myConn.Close();
			myConn.Dispose();
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches Page_Load before base.OnInit, so the Load handler is in
			// place when the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgDefault.Click += new System.Web.UI.ImageClickEventHandler(this.ImgDefault_Click);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImgDefault_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int intUserSum=0;
			int intSum=0;
			string strDeptDist="";
			string strUserDist="";
			string strSql="";
			if (txtTempName.Text.Trim()=="")
				Response.Write("<script>alert('请输入模板名称！')</script>");
			else if(txtUserSumFen.Text.Trim()=="")
				Response.Write("<script>alert('请输入参考人员总数！')</script>");
			else
			{
				try
				{
					// A total that is not a whole number stops the save before the grid is read.
					intUserSum=Convert.ToInt32(txtUserSumFen.Text.Trim());
				}
				catch
				{
					Response.Write("<script>alert('参考人员总数输入不合法！')</script>");
					return;
				}
				try
				{
					for(int i=0;i<DataGridInfo.Items.Count;i++)
					{
						TextBox myText=(TextBox)DataGridInfo.Items[i].Cells[2].FindControl("txtJoinUser") ;
						// Blank and "0" rows are skipped and are left out of both lists. For
						// example, rows 3→10, 4→blank and 5→5 give intSum 15, "10#5#" and "3#5#".
						if (myText.Text.Trim()!="" && myText.Text.Trim()!="0")
						{
							intSum+=Convert.ToInt32(myText.Text.Trim());
							strUserDist=strUserDist+myText.Text.Trim()+"#";
							strDeptDist=strDeptDist+DataGridInfo.Items[i].Cells[3].Text.Trim()+"#";
						}
					}
				}
				catch
				{
					Response.Write("<script>alert('参考人员人数输入不合法！')</script>");
					return;
				}
				// If the sums differ, nothing is written.
				if (intUserSum!=intSum)
					Response.Write("<script>alert('参考人员总数与人员分布总数不符！')</script>");
				else
				{
					// Doubling single quotes keeps the name valid inside the quoted SQL literal.
					string strInputMan=(myUserName.Value ?? "").Replace("'","''");
					if (strID=="0")
					{
						strSql="insert into JoinExamTemp(TemplateName,JoinUserCount,DeptDist,UserDist,InputMan,InputTime)"
							+" values('"+objFun.CheckString(txtTempName.Text) +"',"+intUserSum+",'"+strDeptDist.Trim()+"','"+strUserDist.Trim()+"',"
							+"'"+strInputMan+"','"+DateTime.Now.ToShortDateString()+"')";
					}
					else
					{
						strSql="update JoinExamTemp set TemplateName='"+objFun.CheckString(txtTempName.Text) +"',JoinUserCount="+intUserSum
							+",DeptDist='"+strDeptDist.Trim()+"',UserDist='"+strUserDist.Trim()+"',"
							+"InputMan='"+strInputMan+"',InputTime='"+DateTime.Now.ToShortDateString()+"' where ID="+strID;
					}
					objFun.ExecuteSql(strSql);
					// Reloads the opener so its list shows the change, then closes this popup.
					Response.Write("<script>alert('编辑参考人员模板操作成功！');window.opener.location.reload();window.close();</script>");
				}
			}
		}

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header and footer. For those, the else branch sets the grid
			// attributes that the rows' onmouseout scripts read to restore their colour.
			if (e.Item.ItemIndex !=-1) 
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

			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item )
			{
				Label myLabel=(Label)(e.Item.Cells[1].FindControl("labUserCount") );
				string strV="";
				// Counts users in this row's department with Flag 'A' and UserLevel 'A'. An empty
				// result is shown as "0人".
				strV=objFun.GetValues("select Count(*) as UserCount from UserInfo where Flag='A' and UserLevel='A' and DeptID="+e.Item.Cells[3].Text.Trim() ,"UserCount") ;
				if (strV.Trim()=="")
					myLabel.Text="0人";
				else
					myLabel.Text=strV+"人";

				// Looks up the department whose ID is in cell 4 and prefixes its name to cell 0,
				// for example "Parent\Child". If no name is found, cell 0 is left unchanged.
				strV=objFun.GetValues("select DeptName from DeptInfo where ID="+e.Item.Cells[4].Text.Trim(),"DeptName").Trim();
				if(strV.Trim()!="")
					e.Item.Cells[0].Text=strV.Trim()+@"\"+e.Item.Cells[0].Text.Trim();
			}
		}

	}
}
