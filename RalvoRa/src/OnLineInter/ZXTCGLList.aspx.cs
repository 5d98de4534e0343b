/*
 * Lists the ZXTCInfo records for management, with status, edit links, a per-row clear action and
 * bulk delete. Page_Load reads the login cookies and sends the browser to Index.htm when the user
 * code is missing. Otherwise it loads the ManagPoll flag into strPower, and on the first request
 * binds the grid through LoadQuestInfo once objFun.CheckInfo() returns "Yes". ItemDataBound
 * decorates each row. The command, add, select and delete handlers rely on the cookie and power
 * fields Page_Load set earlier in the same request, and they rebind through LoadQuestInfo after
 * changing data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnLineInter
{
	public class ZXTCGLList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgZXTCTP;
		protected System.Web.UI.WebControls.Image ImgZXTCGL;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.Label labRescordCount;
		protected System.Web.UI.WebControls.Label labNowPage;
		protected System.Web.UI.WebControls.LinkButton LBFirstPage;
		protected System.Web.UI.WebControls.LinkButton LBPrevPage;
		protected System.Web.UI.WebControls.LinkButton LBNextPage;
		protected System.Web.UI.WebControls.LinkButton LBLastPage;
		protected System.Web.UI.WebControls.LinkButton LBDel;
	
		/// <summary>
		/// The cookie fields are filled in Page_Load. Later handlers read myUserStyle.Value without
		/// their own null checks, relying on Load running before postback events.
		/// </summary>
		private HttpCookie myUserCode = null;
		private HttpCookie myUserName = null;
		private HttpCookie myUserSex = null;
		private HttpCookie myDeptID = null;
		private HttpCookie myUserStyle=null;
		private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Only "Y" grants the full list and the add redirect. The value is reloaded from UserPower
		/// on every request.
		/// </summary>
		private string strPower="N";


		private void Page_Load(object sender, System.EventArgs e)
		{
			// The new HttpCookie is overwritten at once by the request cookie, so the field is
			// null when the browser did not send one.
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
			
			if (myUserCode==null || myUserCode.Value=="")
			{
				// Response.End stops the page, so no later code or event handler runs for an
				// unauthenticated request.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{	
				// Values are decoded in place so later comparisons such as myUserStyle.Value=="Y"
				// and the UserPower lookup see plain text.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);


				// Single quotes are doubled so the user code stays inside the SQL string literal.
				strPower=objFun.GetValues("select ManagPoll from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPoll");


				if(!IsPostBack)
				{
          // Returning false from the confirm cancels the LBDel postback on the client.
          this.LBDel.Attributes.Add("onclick","javascript:{if(confirm('确定要删除投票信息吗？')==false) return false;}");
					// If CheckInfo does not return "Yes", only the alert is written and the grid
					// stays unbound.
					if(objFun.CheckInfo()!="Yes")
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)10000000000手机号进行授权！')</script>");
					else
						LoadQuestInfo();
				}
			}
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
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.DataGridInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridInfo_PageIndexChanged);
			this.DataGridInfo.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridInfo_DeleteCommand);
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.LBDel.Click += new System.EventHandler(this.LBDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Non-managers still get a bind, but with a query filtered to ID=0. The CASE maps Flag
		/// A/B/C to the status text that ItemDataBound compares with "未开始", so the two must stay in
		/// step.
		/// </summary>
		private void LoadQuestInfo()
		{
			string strSql="";

			if(strPower=="Y")
				strSql="select ID,TitleInfo,CreatTime,CreatUser,Flag=case Flag when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from ZXTCInfo order by ID desc";
			else
			{
				strSql="select ID,TitleInfo,CreatTime,CreatUser,Flag=case Flag when 'A' then '未开始' when 'B' then '进行中' when 'C' then '已结束' end from ZXTCInfo where ID=0 order by ID desc";
				Response.Write("<script>alert('在线推荐管理权限未开放！')</script>");
			}
			
			// Fill opens and closes the connection itself, so no explicit Open is needed.
			string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConn);
			DataSet DS=new DataSet();
			myCommand.Fill(DS,"ZXTCInfo");
			
			DataGridInfo.DataSource=DS.Tables["ZXTCInfo"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose();
			DS.Dispose();
			myConn.Dispose();
		}

		private void DataGridInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index is set before rebinding so DataBind renders the requested page.
			DataGridInfo.CurrentPageIndex=e.NewPageIndex;
			LoadQuestInfo();
		}


		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows. There the grid gets the
		/// oldValue/singleValue attributes that each row's onmouseout reads back to restore its
		/// colour.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onmouseover","this.bgColor='#ebf5fa'");

				if(e.Item.ItemIndex%2==0)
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

			// Cell positions follow the grid's column layout: 1 is the ID, 2 the title, 4 the
			// status text, 6 holds labEdit and 7 holds LBReStart.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label ct=(Label)e.Item.Cells[6].FindControl("labEdit");
        LinkButton bt2 = (LinkButton)e.Item.Cells[7].FindControl("LBReStart");
        bt2.Attributes.Add("onclick","javascript:{if(confirm('确定要重新开始投票吗？')==false) return false;}");
				// An edit link is offered only while the status is "未开始"; other statuses show
				// plain text.
				if(e.Item.Cells[4].Text=="未开始")
					ct.Text="<a href='NewZXTCInfo.aspx?ID="+e.Item.Cells[1].Text+"'>修改</a>";
				else
					ct.Text="修改";

				// A 45-character title shows its first 30 characters plus "…", with the full
				// encoded title as tooltip. Apostrophes become &#39; because the attribute is
				// single-quoted.
				if(e.Item.Cells[2].Text.Trim().Length>30)
					e.Item.Cells[2].Text="<a href='ShowZXTCInfo.aspx?ID="+e.Item.Cells[1].Text+"' title='"+Server.HtmlEncode(e.Item.Cells[2].Text).Replace("'","&#39;")+"'>"+Server.HtmlEncode(e.Item.Cells[2].Text.Trim().Substring(0,30))+"…</a>";
				else
					e.Item.Cells[2].Text="<a href='ShowZXTCInfo.aspx?ID="+e.Item.Cells[1].Text+"' title='"+Server.HtmlEncode(e.Item.Cells[2].Text).Replace("'","&#39;")+"'>"+Server.HtmlEncode(e.Item.Cells[2].Text.Trim())+"</a>";
			}
		}

		private void DataGridInfo_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Convert.ToInt32 throws if cell 1 is not numeric. The integer is then concatenated
			// into the SQL.
			int UPID=Convert.ToInt32(e.Item.Cells[1].Text);
			// The record is not removed. Its input columns are blanked and every ZXTCItem row with
			// that UPID gets RecordUser cleared and SumNum set to 0.
			objFun.ExecuteSql("update ZXTCInfo set InputIP='',InputTime='',RecordUser='',LostUser='' where ID="+UPID+";update ZXTCItem set RecordUser='',SumNum=0 where UPID="+UPID+"");
			LoadQuestInfo();
		}

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ID=0 is passed to the same NewZXTCInfo.aspx page that edit links open with a real
			// ID.
			if(strPower=="Y")
				Response.Redirect("NewZXTCInfo.aspx?ID=0");
			else
			{
				// With style "Y", texts pass through ConvertGBBig. That is why LBSelect_Click
				// accepts both "选中所有" and "選中所有".
				if(myUserStyle.Value=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("在线推荐管理权限未开放")+"！')</script>");
				else
					Response.Write("<script>alert('在线推荐管理权限未开放！')</script>");
			}
		}

		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The link text is the toggle state. Selecting skips disabled checkboxes, while
			// clearing unchecks every row.
			if (LBSelect.Text=="选中所有" || LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(myCheckBox.Enabled)
						myCheckBox.Checked=true;
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				else
					LBSelect.Text="取消所选";
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					myCheckBox.Checked=false;
				}
				if (myUserStyle.Value=="Y")
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				else
					LBSelect.Text="选中所有";
			}
		}

    private void LBDel_Click(object sender, System.EventArgs e)
    {
      // Each checked row deletes its ZXTCInfo record and all ZXTCItem rows with that UPID.
      for(int i=0;i<DataGridInfo.Items.Count;i++)
      {
        CheckBox myCheckBox=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
        if(myCheckBox.Checked)
        {
          int UPID=Convert.ToInt32(DataGridInfo.Items[i].Cells[1].Text);

          objFun.ExecuteSql("Delete from ZXTCInfo  where ID="+UPID+";Delete from ZXTCItem where UPID="+UPID+"");
        }
      }
      // Going back to page 0 keeps the index within the page count that remains after the deletes.
      DataGridInfo.CurrentPageIndex=0;
      LoadQuestInfo();
      // The rebound grid has no checked boxes, so the toggle label goes back to its select-all
      // text.
      if (myUserStyle.Value=="Y")
        LBSelect.Text=objFun.ConvertGBBig("选中所有");
      else
        LBSelect.Text="选中所有";
    }
  }
}
