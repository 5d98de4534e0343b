/*
 * Shows the results of one ZXTCInfo entry to users whose UserPower.ManagPoll value is "Y": a chart
 * of each ZXTCItem's SumNum, and a grid of the items. Page_Load checks the login cookie, turns ID
 * into integer text, and looks up the permission. On first load it sets the title, then, if the
 * licence check passes and permission is "Y", calls ShowChar and then LoadData.
 * DataGridInfo_ItemDataBound adds hover colouring and shortens the third column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using Code21cnChart;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// ShowZXTCInfo 的摘要说明。
	/// </summary>
	public class ShowZXTCInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labEditPollTip;
		/// <summary>
		/// Holds the ManagPoll value read in Page_Load; it decides whether the chart and grid are
		/// built.
		/// </summary>
		private string strPower="N";
		private System.Web.HttpCookie myUserCode=null;
		private System.Web.HttpCookie myUserName=null;
		private System.Web.HttpCookie myUserSex=null;
		private System.Web.HttpCookie myDeptID=null;
		private System.Web.HttpCookie myUserStyle=null;
		PublicFun objFun = new PublicFun();

		protected string strID="0";
		protected System.Web.UI.WebControls.Label labImg;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		/// <summary>
		/// Static, so a single instance is shared by every request to this class, and each
		/// signed-in load replaces it.
		/// </summary>
		private static Chart myImg;

		private void Page_Load(object sender, System.EventArgs e)
		{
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

			if(myUserCode==null || myUserCode.Value=="")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
				return;
			}
			else
			{
				myImg=new Code21cnChart.Chart();
				// Convert.ToInt32 turns a missing ID into 0 and throws on non-numeric text, so
				// strID is always integer text, e.g. "007" becomes "7".
				strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

				myUserCode.Value=Server.UrlDecode(myUserCode.Value);
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

				//---------权限设置-------------
				strPower=objFun.GetValues("select ManagPoll from UserPower where UserCode='"+myUserCode.Value.Replace("'","''")+"'","ManagPoll");

				if(!IsPostBack)
				{
					// The title is set before the licence check, so it appears even when nothing
					// else does.
					this.labEditPollTip.Text=objFun.GetValues("select TitleInfo from ZXTCInfo where ID="+strID,"TitleInfo");
					if(objFun.CheckInfo()!="Yes")
					{
						Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
					}
					else if(strPower=="Y")
					{
						ShowChar();

						LoadData();
					}
				}
			}
		}

		private void LoadData()
		{
			string strSql="";
			// With permission, every item under this entry is listed by SumNum, highest first.
			// Otherwise the extra ID=0 condition narrows the list and an alert is written.
			if(strPower=="Y")
			{
				strSql="select * from ZXTCItem where UPID="+strID+" order by SumNum desc";
			}
			else
			{
				strSql="select * from ZXTCItem where UPID="+strID+" and ID=0 order by SumNum desc";
				Response.Write("<script>alert('在线推荐管理权限未开放！')</script>");
			}

			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlDataAdapter myCommand=new SqlDataAdapter(strSql,myConnection);
			DataSet myDataSet=new DataSet();

			myCommand.Fill(myDataSet,"ZXTCInfo");
			DataGridInfo.DataSource=myDataSet.Tables["ZXTCInfo"].DefaultView;
			DataGridInfo.DataBind();

			myCommand.Dispose();
			myDataSet.Dispose();
			myConnection.Dispose();
		}

		/// <summary>
		/// 生成统计图表
		/// </summary>
		private void ShowChar()
		{
			// Builds two parallel comma lists from the item rows, e.g. rows (A,3) and (B,5) give
			// "A,B," and "3,5,".
			string strItem="";
			string strSum="";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			myConnection.Open();
			string mySql="select ItemName,SumNum from ZXTCItem where UPID="+strID;
			SqlCommand myCommand=new SqlCommand(mySql,myConnection);
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			while(myReader.Read())
			{
				strItem=strItem+myReader["ItemName"].ToString()+",";
				strSum=strSum+myReader["SumNum"].ToString()+",";
			}
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();

			// Drops the trailing commas, giving "A,B" and "3,5". With no rows it returns and
			// leaves labImg unchanged.
			if(strSum.Length>0)
			{
				strSum=strSum.Substring(0,strSum.Length-1);
				strItem=strItem.Substring(0,strItem.Length-1);
			}
			else
			{
				return;
			}

			// Passes both lists, fixed numeric arguments and two axis captions to ChartA; the
			// markup it returns becomes labImg's text.
			labImg.Text=myImg.ChartA(strItem,strSum,0,70,10,10,700,250,"A","总数","选项");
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
			this.DataGridInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridInfo_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rows with ItemIndex -1 (header, footer, pager) store oldValue and singleValue on the
		/// grid. Data rows read these back on mouseout to restore their colour. All values are
		/// white, so even and odd rows behave the same.
		/// </summary>
		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//-----------rollover效果---------------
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

			// The length test runs on the cell's HTML text, so "&amp;" counts as 5. Text over 40
			// characters is cut to 40 plus an ellipsis, with the full text in the title tooltip.
			// Decoding before encoding keeps already-encoded text from being encoded twice.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				if(e.Item.Cells[2].Text.Trim().Length>40)
				{
					e.Item.Cells[2].Text="<a title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text.Trim().Substring(0,40)))+"…</a>";
				}
				else
				{
					e.Item.Cells[2].Text="<a  title='"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text))+"'>"+Server.HtmlEncode(Server.HtmlDecode(e.Item.Cells[2].Text.Trim()))+"</a>";
				}
			}
		}
	}
}
