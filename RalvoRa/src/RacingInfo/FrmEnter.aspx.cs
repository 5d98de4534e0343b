/*
 * Shows a competition entry page: it identifies the user from request cookies, fills the
 * department and subject drop-downs, shows the next competition level above the user's current
 * score and ranks users by score. Page_Load sends visitors without a user-code cookie to Index.htm
 * and binds both grids on the first request only. On postbacks, each drop-down's handler rebinds
 * just the grid it affects. DataGridInfo's row handler offers an entry link only when a subject is
 * chosen and that subject has more matching questions than the level requires. DatagridSort's row
 * handler ranks rows through fields that carry the previous row's score and rank.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace RalvoRa.RacingInfo
{
	/// <summary>
	/// FrmEnter 的摘要说明。
	/// </summary>
	public class FrmEnter : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgRacing;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.Label labRacingInfoTip;
		protected System.Web.UI.WebControls.Label labRacingOrderTip;
		protected System.Web.UI.WebControls.DataGrid DatagridSort;
		protected System.Web.UI.WebControls.DropDownList DDLSubject;
		protected System.Web.UI.WebControls.DropDownList DDLDept;	
		/// <summary>
		/// Request cookies, URL-decoded in Page_Load and read again by the row handlers in the same
		/// request.
		/// </summary>
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		HttpCookie myUserLevel=null;

		/// <summary>
		/// Shared helper used for single-value queries, department loading, the licence check and
		/// text conversion.
		/// </summary>
		PublicFun objFun = new PublicFun();
	
		/// <summary>
		/// Number of ranking rows bound so far; zero marks the first data row.
		/// </summary>
		private long intItem=0;
		/// <summary>
		/// Rank given to the previous ranking row, kept as text.
		/// </summary>
		private string strSort="1";
		/// <summary>
		/// Score of the previous ranking row, compared with the current score to detect ties.
		/// </summary>
		private double dblFen=0;
		/// <summary>
		/// Score of the ranking row being bound.
		/// </summary>
		private double dblTmp=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strSql="";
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
			myUserLevel=new HttpCookie("ExamUserLevel");			
			myUserLevel=Request.Cookies["ExamUserLevel"];			
			// With no user-code cookie, the page writes a script that sends the top window to
			// Index.htm, and Response.End stops the page there.
			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{							
				// Values are decoded in place, so later comparisons with "C" and "Y" and the
				// queries see plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				myUserLevel.Value=Server.UrlDecode(myUserLevel.Value);										
				if(!IsPostBack)
				{		
					// If the licence check does not return "Yes", an alert is written and the
					// method returns, leaving the drop-downs and grids unbound.
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('"+"此版本暂未授权,请拔打(0)10000000000手机号进行授权！"+"')</script>");
						return;
					}					
                    objFun.LoadDeptInfo(DDLDept,myDeptID.Value,myUserCode.Value,myUserLevel.Value);
					// Level "C" users get their own department preselected and an "all units"
					// entry with value "0" at the top; LoadRacingSort treats "0" as no department
					// filter.
					if(myUserLevel.Value=="C")
					{
						DDLDept.SelectedIndex=-1;
						DDLDept.Items.FindByValue(myDeptID.Value).Selected=true;
						ListItem li=new ListItem("--所有单位--","0");
						DDLDept.Items.Insert(0,li);
					}
					
					//加载竞赛科目
                    strSql="";
					// Subjects are listed newest ID first. The "0" placeholder is inserted after
					// binding, so it becomes the default, and DataGridInfo_ItemDataBound reads "0"
					// as no subject chosen.
					strSql="select ID,SubjectName from SubjectInfo order by ID desc";
					string strConn=ConfigurationSettings.AppSettings["strConn"];
					SqlConnection cnnSub=new SqlConnection(strConn);
					SqlDataAdapter dadSub=new SqlDataAdapter(strSql,cnnSub);
					DataSet dstSub=new DataSet();
					dadSub.Fill(dstSub,"SubjectList");
					DDLSubject.DataTextField="SubjectName";
					DDLSubject.DataValueField="ID";
					DDLSubject.DataSource=dstSub.Tables["SubjectList"].DefaultView;
					DDLSubject.DataBind();				
					dadSub.Dispose();
					dstSub.Dispose();
					cnnSub.Dispose();
					ListItem li1=new ListItem("--请选择竞赛科目--","0");
					DDLSubject.Items.Insert(0,li1);	
					
					// When the style flag is "Y", the header image is swapped and labels and
					// column headers pass through ConvertGBBig; the row handlers check the same
					// flag for their link text.
					if(myUserStyle.Value=="Y")
					{
						ImgRacing.ImageUrl="../image/BigImg/Head/RacingB.gif";
						labRacingInfoTip.Text=objFun.ConvertGBBig(labRacingInfoTip.Text);
						labRacingOrderTip.Text=objFun.ConvertGBBig(labRacingOrderTip.Text);
						DataGridInfo.Columns[0].HeaderText=objFun.ConvertGBBig("竞赛级别名称");
						DataGridInfo.Columns[1].HeaderText=objFun.ConvertGBBig("竞赛题目总数");
						DataGridInfo.Columns[2].HeaderText=objFun.ConvertGBBig("通过竞赛题数");
						DataGridInfo.Columns[3].HeaderText=objFun.ConvertGBBig("竞赛时间(分)");
						DataGridInfo.Columns[4].HeaderText=objFun.ConvertGBBig("进入竞赛现场");
						DatagridSort.Columns[0].HeaderText=objFun.ConvertGBBig("准考证号");
						DatagridSort.Columns[1].HeaderText=objFun.ConvertGBBig("考生姓名");
						DatagridSort.Columns[2].HeaderText=objFun.ConvertGBBig("所属部门");
						DatagridSort.Columns[3].HeaderText=objFun.ConvertGBBig("竞赛总分");
						DatagridSort.Columns[4].HeaderText=objFun.ConvertGBBig("排名");
					}

					// Both loads come after the drop-downs are filled, because the row handlers
					// read DDLSubject and LoadRacingSort reads DDLDept.SelectedItem.
					LoadRacingInfo();
					LoadRacingSort();
				}
			}
		}
		/// <summary>
		/// Binds only the level just above the user's score. Example: with a score of 150 and
		/// levels at 100, 200 and 300, only the 200 row is shown; a user at or above the top level
		/// gets an empty grid.
		/// </summary>
		private void LoadRacingInfo()
		{
			string strFen=objFun.GetValues("select RacingFen from UserInfo where UserCode='"+myUserCode.Value.Replace("'","''")+"'","RacingFen");
			string strRacing="select Top 1 * from RacingSetInfo where RacingFen>"+strFen+" order by RacingFen asc";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnnRacing=new SqlConnection(strConn);
			SqlDataAdapter dadRacing=new SqlDataAdapter(strRacing,cnnRacing);
			DataSet dstRacing=new DataSet();
			dadRacing.Fill(dstRacing,"RacingSetInfo");
			DataGridInfo.DataSource=dstRacing.Tables["RacingSetInfo"].DefaultView;
			DataGridInfo.DataBind();
			dadRacing.Dispose();
			dstRacing.Dispose();
			cnnRacing.Dispose();		
		}
		private void LoadRacingSort()
		{
			string strSql="";			
			// A value other than "0" limits the ranking to the departments matched by the
			// condition GetManagDeptID builds.
			if(DDLDept.SelectedItem.Value!="0")
			{
                // RacingFen>-1 leaves out negative scores. Ordering by score and then by name
                // fixes the row order that the rank handler walks through.
                strSql="select a.UserCode,a.UserName,a.RacingFen,b.DeptName,a.Worker from UserInfo a,DeptInfo b where a.DeptID in (select b.ID from DeptInfo b where " + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ") and a.DeptID=b.ID and a.RacingFen>-1 order by a.RacingFen desc,a.UserName";
			}
			else
			{
                strSql="select a.UserCode,a.UserName,a.RacingFen,b.DeptName,a.Worker from UserInfo a,DeptInfo b where a.DeptID=b.ID and a.RacingFen>-1 order by a.RacingFen desc,a.UserName";
			}			
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection cnnInfo=new SqlConnection(strConn);
			SqlDataAdapter dadInfo=new SqlDataAdapter(strSql,cnnInfo);
			DataSet dstInfo=new DataSet();
			dadInfo.Fill(dstInfo,"UserInfo");
			DatagridSort.DataSource=dstInfo.Tables["UserInfo"].DefaultView;
			DatagridSort.DataBind();				
			dadInfo.Dispose();
			dstInfo.Dispose();
			cnnInfo.Dispose();					
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The event handlers are wired before base.OnInit, so Page_Load and the grid handlers are
		/// attached for this request.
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
			this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
			this.DataGridInfo.ItemDataBound += new DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
			this.DatagridSort.ItemDataBound += new DataGridItemEventHandler(this.DatagridSort_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Styles each row of the level grid and, for data rows, decides whether the level can be
		/// entered under the selected subject.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// The header row (ItemIndex -1) stores the colours on the grid element, and each data
			// row's onmouseout reads them back.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if((e.Item.ItemIndex%2)==0)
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
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item) 
			{					
				Label labEnter =(Label)e.Item.Cells[5].FindControl("labEnter");
				string strUrl="";
				string strDifficulty="A";
				string strNum=e.Item.Cells[2].Text.Trim();
				string strSucc=e.Item.Cells[3].Text.Trim();
				string strTime=e.Item.Cells[4].Text.Trim();
				// The difficulty text maps to the letter E to A stored with questions; text
				// matching no case keeps "A".
				switch(e.Item.Cells[1].Text)
				{
					case "容易":{strDifficulty="E";break;}
					case "较易":{strDifficulty="D";break;}
					case "中等":{strDifficulty="C";break;}
					case "较难":{strDifficulty="B";break;}
					case "最难":{strDifficulty="A";break;}
				}
				if(DDLSubject.SelectedItem.Value=="0")
				{
					labEnter.Enabled=false;
					labEnter.Text="请选择竞赛科目";
                    if (myUserStyle.Value == "Y")
                    {
                        labEnter.Text=objFun.ConvertGBBig(labEnter.Text);
                    }
				}
				else
				{
					// Counts the questions for this difficulty and subject that have types A, B or
					// C, ISCheck 'No' and Flag 'D'.
					string strCount="select Count(*) as CountInfo from RubricInfo where ISCheck='No' and Flag='D' and Difficulty='"+strDifficulty.Trim()+"' and (RubricType='A' or RubricType='B' or RubricType='C') and SubjectID="+DDLSubject.SelectedItem.Value;
					string strCountInfo=objFun.GetValues(strCount,"CountInfo");
					// An empty query result is treated as zero questions.
					if(strCountInfo.Trim()==""){strCountInfo="0";}
					// The comparison is strict: a level needing 20 questions stays disabled with
					// 20 available and enables with 21.
					if(Convert.ToInt32(strCountInfo)>Convert.ToInt32(strNum.Trim()))
					{
						labEnter.Enabled=true;						
                        // After a confirm prompt, the link opens JoinRacing.aspx full screen,
                        // passing the subject, the level score from cell 6, the difficulty letter,
                        // the question count, the pass count and the time.
                        strUrl="'JoinRacing.aspx?SubjectID="+DDLSubject.SelectedItem.Value+"&RacingFen="+e.Item.Cells[6].Text+"&Level="+strDifficulty+"&Num="+strNum+"&Succ="+strSucc+"&Time="+strTime+"','进入竞赛现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
						labEnter.Text="<a href='#' onclick=\"javascript:{if(confirm('确定要进入竞赛现场？')) window.open("+strUrl+");}\">进入竞赛现场</a>";
						// For style "Y", the same link is rebuilt with the window title, prompt
						// and link text converted.
						if(myUserStyle.Value=="Y")
						{
							strUrl="'JoinRacing.aspx?SubjectID="+DDLSubject.SelectedItem.Value+"&RacingFen="+e.Item.Cells[6].Text+"&Level="+strDifficulty+"&Num="+strNum+"&Succ="+strSucc+"&Time="+strTime+"','"+objFun.ConvertGBBig("进入竞赛现场")+"','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
							labEnter.Text="<a href='#' onclick=\"javascript:{if(confirm('"+objFun.ConvertGBBig("确定要进入竞赛现场")+"？')) window.open("+strUrl+");}\">"+objFun.ConvertGBBig("进入竞赛现场")+"</a>";
						}						
					}
					else
					{
						labEnter.Enabled=false;
						labEnter.Text="题数不足无法竞赛";
					}					
				}
			}
		}	

		/// <summary>
		/// Styles each ranking row and writes its rank into the labSort label.
		/// </summary>
		private void DatagridSort_ItemDataBound(object sender, DataGridItemEventArgs e)
		{

			// Hover colours are read from the attributes stored on DataGridInfo, and the header
			// branch also writes them to DataGridInfo, not to this grid.
			if(e.Item.ItemIndex!=-1) 
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
				if((e.Item.ItemIndex%2)==0) 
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
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item) 
			{				
				// An empty score cell counts as 0 for ranking.
				if(e.Item.Cells[4].Text.Trim()!="")
				{
					dblTmp=Convert.ToDouble(e.Item.Cells[4].Text.Trim());
				}
				else
				{
					dblTmp=0;
				}
				Label ss =(Label)e.Item.FindControl("labSort");
				// Equal scores share a rank and the next different score gets the previous rank
				// plus one. Example: scores 95, 95, 80, 70 get ranks 1, 1, 2, 3.
				if(intItem!=0)
				{
					intItem=intItem+1;
					if(dblTmp==dblFen)
					{
						ss.Text=strSort;
					}
					else
					{
						ss.Text=Convert.ToString(Convert.ToInt16(strSort)+1);
						strSort=ss.Text.Trim();
					}
				}
				else
				{
					ss.Text="1";
					strSort="1";
					intItem=intItem+1;
				}
				// Remembers this score so the next row can detect a tie.
				dblFen=dblTmp;				
			}		
		}

		/// <summary>
		/// Rebinding refreshes every row's link, because question counts depend on the newly chosen
		/// subject.
		/// </summary>
		private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadRacingInfo();
		}

		/// <summary>
		/// Rebinding applies the newly chosen department filter to the ranking.
		/// </summary>
		private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadRacingSort();
		}		
	}
}
