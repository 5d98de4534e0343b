/*
 * Lists the exams assigned to the signed-in user, read from the ExamUser and PaperInfo tables, and
 * lets the user page through them, open papers, enter an exam inside its time window, and delete
 * rows whose entry user matches their name. Page_Load reads the user's cookies, sends requests
 * without a user code back to Index.htm, and on first load sets up captions before calling
 * LoadInfo. LoadInfo is the only method that reads and binds the list; the paging, delete and
 * page-change handlers first change CurrentPageIndex or the data and then call it again.
 * DataGridInfo_ItemDataBound turns each bound row into links, state labels and checkbox
 * availability, using cookie values that Page_Load decoded earlier in the same request.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration; 

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// TestExamList 的摘要说明。
	/// </summary>
	public class TestExamList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageStudy;
		protected System.Web.UI.WebControls.Image ImageTestExam;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.LinkButton LBDel;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.ImageButton ImgButAddTestPaper;

		/// <summary>
		/// Request cookies for the current user, replaced on every Page_Load; the click and binding
		/// handlers run after Page_Load in the page life cycle and read the values it has already
		/// URL-decoded.
		/// </summary>
		System.Web.HttpCookie myUserCode=null;
		System.Web.HttpCookie myUserName=null;
		System.Web.HttpCookie myUserSex=null;
		System.Web.HttpCookie myDeptID=null;
		System.Web.HttpCookie myUserStyle=null;
		//新建对象
		PublicFun objFun=new PublicFun();


		private void Page_Load(object sender, System.EventArgs e)
		{		
			//判断是否登录了
			myUserCode=new HttpCookie("ExamUserCode");
			// The field ends up holding the cookie the browser sent, or null when it sent none,
			// and that null is what the login check below tests.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];			
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			
			// A missing or empty user code counts as not signed in: a script sends the top window
			// to Index.htm and closes this one.
			if((myUserCode==null) || (myUserCode.Value==""))
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				// Response.End stops the request here, so no setup, binding or event handler runs
				// for a user who is not signed in.
				Response.End();
			}
			else
			{
				// Values are decoded in place once per request; the user-name comparison in
				// DataGridInfo_ItemDataBound and every check of the style flag against "Y" use the
				// decoded text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);							
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);				

				// Setup runs only on the first request; on postbacks the grid rows and label texts
				// return from view state, which lets the select and delete handlers walk
				// DataGridInfo.Items without rebinding.
				if(!IsPostBack)
				{
                    // When CheckInfo returns anything but "Yes", an alert is written and LoadInfo
                    // is never called, so the grid stays empty.
                    if (objFun.CheckInfo() != "Yes")																		
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    else
                    {
                        string strIsTestPaper = objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsTestPaper'", "ParmValue").Trim();
                        // A blank IsTestPaper setting is treated as "Y"; only the exact value "N"
                        // hides the add-paper button.
                        if (strIsTestPaper.Trim() == "") strIsTestPaper = "Y";
                        if (strIsTestPaper == "N")
                            ImgButAddTestPaper.Visible = false;
                        else
                            ImgButAddTestPaper.Visible = true;


                        //繁体
                        if (myUserStyle.Value == "Y")
                        {
                            // With the style cookie at "Y", the images switch and every caption,
                            // including the delete confirmation, the pager links and grid headers
                            // 2 to 7, goes through objFun.ConvertGBBig; otherwise the designer
                            // texts stay unchanged.
                            ImageTestExam.ImageUrl = "../image/BigImg/Head/OnLineTestExamB.gif";
                            ImgButAddTestPaper.ImageUrl = "../image/BigImg/button/butAddTestPaper.gif";

                            LBDel.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除所有选中信息吗") + "？')==false) return false;}");
                            // Placeholder counts of 0 records and 0 pages, overwritten by the
                            // LoadInfo call further down.
                            labRescordCount.Text = objFun.ConvertGBBig("总共") +
                                "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" +
                                objFun.ConvertGBBig("条记录") +
                                "&nbsp;<font color='#0000C0'><b>0</b></font>&nbsp;" +
                                objFun.ConvertGBBig("页") + "&nbsp;&nbsp;";

                            labNowPage.Text = objFun.ConvertGBBig("当前第") + "<font color='#0000C0'><b>1</b></font>" + objFun.ConvertGBBig("页");

                            LBFirstPage.Text = objFun.ConvertGBBig(LBFirstPage.Text);
                            LBPrevPage.Text = objFun.ConvertGBBig(LBPrevPage.Text);
                            LBNextPage.Text = objFun.ConvertGBBig(LBNextPage.Text);
                            LBLastPage.Text = objFun.ConvertGBBig(LBLastPage.Text);


                            // Headers are set by column position, so this numbering must match the
                            // column order of DataGridInfo.
                            DataGridInfo.Columns[2].HeaderText = objFun.ConvertGBBig("考试名称");
                            DataGridInfo.Columns[3].HeaderText = objFun.ConvertGBBig("考试科目");
                            DataGridInfo.Columns[4].HeaderText = objFun.ConvertGBBig("考试总分");
                            DataGridInfo.Columns[5].HeaderText = objFun.ConvertGBBig("考试时间(分)");
                            DataGridInfo.Columns[6].HeaderText = objFun.ConvertGBBig("得分");
                            DataGridInfo.Columns[7].HeaderText = objFun.ConvertGBBig("进入考场");

                            LBSelect.Text = objFun.ConvertGBBig(LBSelect.Text);
                            LBDel.Text = objFun.ConvertGBBig(LBDel.Text);
                        }
                        else
                            LBDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除所有选中信息吗？')==false) return false;}");

                        LoadInfo();
                    }
				}
			}
		}		

		/// <summary>
		/// Queries the current user's exams, binds the grid at its CurrentPageIndex and rewrites
		/// the record and page labels; callers set the page index before calling it.
		/// </summary>
		private void LoadInfo()
		{
			// Rows are kept only for papers with PaperStatus 'C' and ISCheck 'no' joined to this
			// user's ExamUser rows, newest paper ID first.
			string strSql="select b.MemberFen,a.IsSave,b.InputMan,a.GetCountFen,a.Flag,a.PaperID,b.ExamName,b.SubjectName,b.PaperFen,"+
				" b.ExamTime,b.PaperStartTime,b.PaperEndTime"+			
				" from ExamUser a ,PaperInfo b "+ 
				" where b.PaperStatus='C' and  a.UserCode=@UserCode "+
				" and a.PaperID=b.ID and b.ISCheck='no' order by b.ID desc";

			//配置数据绑定
			string strCon=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myCon=new SqlConnection(strCon);					
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myCon);
			// The decoded, trimmed user code goes in as a parameter, not as text spliced into the
			// SQL.
			myCommand.SelectCommand.Parameters.AddWithValue("@UserCode", myUserCode.Value.Trim());

			//新建一个DataSet
			DataSet myDataSet=new DataSet();
			// Fill opens the closed connection itself and closes it again when done.
			myCommand.Fill(myDataSet,"ExamUser");

			// The whole result is bound and the grid shows only the slice for CurrentPageIndex;
			// for example, 23 rows at a page size of 10 give PageCount 3.
			DataGridInfo.DataSource=myDataSet.Tables["ExamUser"].DefaultView;   
			DataGridInfo.DataBind();


			//取记录总数，和页数
			if (myUserStyle.Value=="Y")
			{
				labRescordCount.Text=objFun.ConvertGBBig("总共")+
					"&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["ExamUser"].Rows.Count.ToString()+"</b></font>&nbsp;"+
					objFun.ConvertGBBig("条记录")+
					"&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;"+
					objFun.ConvertGBBig("页")+"&nbsp;&nbsp;";			
				// The page index is zero-based, so index 0 is shown as page 1.
				labNowPage.Text=objFun.ConvertGBBig("当前第")+"<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>"+objFun.ConvertGBBig("页");
			}
			else
			{
				labNowPage.Text="当前第<font color='#0000C0'><B>"+Convert.ToString(DataGridInfo.CurrentPageIndex+1)+"</B></font>页";
				labRescordCount.Text="总共&nbsp;<font color='#0000C0'><b>"+myDataSet.Tables["ExamUser"].Rows.Count.ToString()+"</b></font>&nbsp;条记录&nbsp;<font color='#0000C0'><b>"+DataGridInfo.PageCount.ToString()+"</b></font>&nbsp;页&nbsp;&nbsp;";
			}

			myCommand.Dispose();
            myDataSet.Dispose();
            myCon.Dispose();        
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
            this.ImgButAddTestPaper.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAddTestPaper_Click);
            this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
            this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
            this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
            this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
            this.LBFirstPage.Click += new System.EventHandler(this.LBFirstPage_Click);
            this.LBPrevPage.Click += new System.EventHandler(this.LBPrevPage_Click);
            this.LBNextPage.Click += new System.EventHandler(this.LBNextPage_Click);
            this.LBLastPage.Click += new System.EventHandler(this.LBLastPage_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Toggles every row's checkbox, using the link's own text as the state: either spelling of
		/// the select-all caption means select, anything else means clear.
		/// </summary>
		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			if (LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));          
					// Only enabled checkboxes are ticked, and ItemDataBound enables them just for
					// rows entered by the current user.
					if (myCheckBox.Enabled)
                        myCheckBox.Checked=true;
				}				
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");					
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				// Clearing unticks every checkbox, disabled ones included.
				for (int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));          					
                    myCheckBox.Checked=false;					
				}				
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");					
				else
					LBSelect.Text="选中所有";
			}
		}

		/// <summary>
		/// Deletes each checked paper on the current page together with its related rows, then
		/// returns to page 1 and reloads.
		/// </summary>
		private void LBDel_Click(object sender, System.EventArgs e)
		{
			string myConnStr=ConfigurationSettings.AppSettings["strConn"];			
			SqlConnection myConn=new SqlConnection(myConnStr);
            myConn.Open();
			
			SqlCommand myCmd=null;
			string strDel="";

			// Items holds only the rows of the page being shown, so ticks on other pages are not
			// seen.
			for (int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox myCheckBox=(CheckBox)(DataGridInfo.Items[i].FindControl("CheckBoxSelect"));

				if (myCheckBox.Checked)
				{
					//删除文章
					strDel="delete from  PaperInfo where ID=@PaperID";
					
					//删除文章答题信息
					strDel=strDel+";delete from PaperData where PaperID=@PaperID";

					//删除新建题目
					strDel=strDel+";delete from PaperDataTmp where PaperID=@PaperID";
									
					//删除学生参考文章信息
					strDel=strDel+";delete from ExamUser where PaperID=@PaperID";
				
					//删除答案
					strDel=strDel+";Delete from SysTip where FormTable='PaperInfo'  and FormID=@PaperID";
                    
                   // One command carries five statements that share the @PaperID parameter,
                   // removing the paper and its rows in PaperData, PaperDataTmp, ExamUser and
                   // SysTip.
                   myCmd=new SqlCommand(strDel,myConn);
					// Cell 1 of the row supplies the paper ID, the same cell used for the view and
					// exam links.
					myCmd.Parameters.AddWithValue("@PaperID", DataGridInfo.Items[i].Cells[1].Text.Trim());
					myCmd.ExecuteNonQuery();

				}
			}

            myConn.Close();
			myConn.Dispose();		


			//返回第一页
			DataGridInfo.CurrentPageIndex=0;
			// Reloading after the deletes recomputes PageCount, which can shrink, hence the reset
			// to page 0 just before.
			LoadInfo();

			if (myUserStyle.Value=="Y")
				LBSelect.Text=objFun.ConvertGBBig("选中所有");					
			else
				LBSelect.Text="选中所有";
		}

		/// <summary>
		/// Jumps to page 1 and rebinds.
		/// </summary>
		private void LBFirstPage_Click(object sender, System.EventArgs e)
		{			
			DataGridInfo.CurrentPageIndex=0;
			LoadInfo();														
		}

		private void LBPrevPage_Click(object sender, System.EventArgs e)
		{
			// Going back from page 1 does nothing.
			if (DataGridInfo.CurrentPageIndex>0)
			{
				DataGridInfo.CurrentPageIndex=(DataGridInfo.CurrentPageIndex-1);			
				LoadInfo();								
			}			
		}

		private void LBNextPage_Click(object sender, System.EventArgs e)
		{
			// Going forward from the last page does nothing; with PageCount 3, index 2 is the
			// last.
			if (DataGridInfo.CurrentPageIndex<DataGridInfo.PageCount-1)
			{
				DataGridInfo.CurrentPageIndex=(DataGridInfo.CurrentPageIndex+1);			
				LoadInfo();					
			}			
		}

		private void LBLastPage_Click(object sender, System.EventArgs e)
		{
			// Jumps to index PageCount-1, taken from the last binding.
			DataGridInfo.CurrentPageIndex=DataGridInfo.PageCount-1;
			LoadInfo();															
		}

		/// <summary>
		/// Handles the grid's built-in pager by storing the requested index and rebinding.
		/// </summary>
		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前页定为选择页
			DataGridInfo.CurrentPageIndex = e.NewPageIndex;
			//绑定数据
			LoadInfo();
		}		

		/// <summary>
		/// Decorates each row while it is bound: hover colours, paper and exam links, truncated
		/// names and the state of the row checkbox.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex -1 marks header, footer and pager rows; the header is bound before the
			// data rows, so the grid attributes read by the mouseout scripts exist by then.
			if (e.Item.ItemIndex!=-1)
			{	
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");
   
				// Even and odd rows restore their colour from different grid attributes,
				// singleValue and oldValue.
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
				
     if (e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
     {
        // Controls are found by fixed cell positions: entry label in cell 8, view link in cell 14,
        // checkbox in cell 0.
        System.Web.UI.WebControls.Label labelobj=(System.Web.UI.WebControls.Label)e.Item.Cells[8].FindControl("labEnter");
      
        System.Web.UI.WebControls.Label labPaper=(System.Web.UI.WebControls.Label)e.Item.Cells[14].FindControl("labLookPaper");

        CheckBox myCheckBox=(CheckBox)(e.Item.Cells[0].FindControl("CheckBoxSelect"));
    

        // Unless cell 9 holds "A", both the view label and the exam name link to
        // LookSelfPaper.aspx for the paper in cell 1.
        if (e.Item.Cells[9].Text.Trim() !="A")
        {
           labPaper.Enabled=true;
           labPaper.Text="<a href='../Persion/LookSelfPaper.aspx?PaperID="+e.Item.Cells[1].Text+"' title='"+EncodeText(e.Item.Cells[2].Text)+"' Target='_blank'>"+labPaper.Text+"</a>";
           
           // Names longer than 18 characters are cut, keeping the full text in the title; a
           // 25-character name shows its first 18 characters followed by "…".
           if (e.Item.Cells[2].Text.Length>18)
              e.Item.Cells[2].Text="<a  href='../Persion/LookSelfPaper.aspx?PaperID="+e.Item.Cells[1].Text+"' title='"+EncodeText(e.Item.Cells[2].Text)+"' Target='_blank'>"+EncodeText(e.Item.Cells[2].Text.Substring(0,18))+"…</a>";
            else
              e.Item.Cells[2].Text="<a href='../Persion/LookSelfPaper.aspx?PaperID="+e.Item.Cells[1].Text+"' title='"+EncodeText(e.Item.Cells[2].Text)+"' Target='_blank'>"+EncodeText(e.Item.Cells[2].Text)+"</a>";
          }
          else
          {
           labPaper.Enabled=false;
            //若考试名称超过18个字符，则进行处理
             if (e.Item.Cells[2].Text.Length>18)
                 e.Item.Cells[2].Text="<a title='"+EncodeText(e.Item.Cells[2].Text)+"'>"+EncodeText(e.Item.Cells[2].Text.Substring(0,18))+"…</a>";  
             else
                 e.Item.Cells[2].Text=EncodeText(e.Item.Cells[2].Text);
           
          }
      
            
         
         //若考试科目超过12位，则进行处理
         if (e.Item.Cells[3].Text.Length>12)
             e.Item.Cells[3].Text="<a title='"+EncodeText(e.Item.Cells[3].Text)+"'>"+EncodeText(e.Item.Cells[3].Text.Substring(0,12))+"…</a>";
         else
             e.Item.Cells[3].Text=EncodeText(e.Item.Cells[3].Text);
         
         
		   //录入只能本人录入
		   if (e.Item.Cells[12].Text.Trim()==myUserName.Value) myCheckBox.Enabled=true; else myCheckBox.Enabled=false;
		 

          // Cells 10 and 11 are read as the exam's start and end times, parsed with
          // Convert.ToDateTime.
          DateTime strStartTime=Convert.ToDateTime(e.Item.Cells[10].Text);
          DateTime strEndTime=Convert.ToDateTime(e.Item.Cells[11].Text);
    
          // Before the start the entry label is disabled with a not-yet-open message.
          if (DateTime.Now<strStartTime) 
          {
                labelobj.Enabled=false;
                labelobj.Text="考试时间未到";
                if (myUserStyle.Value=="Y")
		        	labelobj.Text=objFun.ConvertGBBig("考试时间未到");
          }
          
          // After the end it is disabled with an expired message; the two checks are independent,
          // and when both hold, this later text wins.
          if (DateTime.Now>strEndTime) 
          {
              labelobj.Enabled=false;
              labelobj.Text="考试时间过期";
              if (myUserStyle.Value=="Y")
		        	labelobj.Text=objFun.ConvertGBBig("考试时间过期");
          }
            
          
          //判断是否显示考生考试控制页面 
          if (labelobj.Enabled)
          {
              // Only a label still enabled after the time checks becomes a link, opening
              // JoinExam.aspx full screen after a confirm, with cell 13 as LoadInfo and cell 1 as
              // PaperID.
              string strGoto="";                      
              strGoto="'JoinExam.aspx?LoadInfo="+e.Item.Cells[13].Text+"&ExamType=C&IsLook=N&PaperID="+e.Item.Cells[1].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";              
              labelobj.Text="<a href='#' onclick=\"javascript:{if(confirm('确定要进入考场考试？')) window.open("+strGoto+");}\">进入考场</a>";              
              if (myUserStyle.Value=="Y")
              {
                  // For style "Y" the same window arguments are built, and only the confirm text
                  // and link text go through ConvertGBBig.
                  strGoto="'JoinExam.aspx?LoadInfo="+e.Item.Cells[13].Text+"&ExamType=C&IsLook=N&PaperID="+e.Item.Cells[1].Text+"','考试现场','fullscreen=1,toolbar=no,location=no,directories=no,status=no,menubar=no,scrollbars=yes,resizable=no,copyhistory=yes'";
		        	labelobj.Text="<a href='#' onclick=\"javascript:{if(confirm('"+objFun.ConvertGBBig("确定要进入考场考试")+"？')) window.open("+strGoto+");}\">"+objFun.ConvertGBBig("进入考场")+"</a>";
              }
           }
          
          }
		}	

		/// <summary>
		/// HTML-encodes cell text and turns single quotes into &amp;#39; so it can sit inside the
		/// single-quoted title attributes built above.
		/// </summary>
		private string EncodeText(string strText)
		{
			// "&nbsp;" is what the grid puts in an empty cell; it is passed through so it renders
			// as a blank and not as literal text.
			if (strText=="&nbsp;") return strText;
			return Server.HtmlEncode(strText).Replace("'","&#39;");
		}

		/// <summary>
		/// The add-paper button just sends the browser to AddTestPaper.aspx.
		/// </summary>
		private void ImgButAddTestPaper_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("AddTestPaper.aspx");							
		}
	}
}
