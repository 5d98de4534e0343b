/*
 * Lets the user pick a required number of rubric items of one type for a paper being assembled. On
 * first load it reads the login cookies and query values, binds the grid from WorkRubric rows
 * filtered by the comma lists held in session, and pre-checks rows already stored in session. On
 * each postback Page_Load counts the checked rows before any click handler runs, then writes a
 * script that scrolls back to the last checked row. The enter button accepts only an exact count,
 * stores the chosen IDs joined by '#' in session and returns to AddPaperInfo.aspx.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.WorkExam
{
	/// <summary>
	/// ChooseRubricInfo
	/// 来选择评分细则
	/// </summary>
	public class ChooseRubricInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImageManagPaper;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.DataGrid DataGridInfo;
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
        private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		PublicFun objFun=new PublicFun();

		private string strSubjectID="0";
		protected string strSum="0";
		private string strManagPower="N";

		private string strRubricType="A";
		protected System.Web.UI.WebControls.LinkButton LBSelect;
		protected System.Web.UI.WebControls.ImageButton ImgButEnter;
		protected System.Web.UI.WebControls.Label labSumRubricInfo;
		protected System.Web.UI.WebControls.Label labChooseRubricInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSumCount;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Response.Expires=0;
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex= Request.Cookies["ExamUserSex"];
			// SubjectID, SumNum and RubricType must all be in the request; SumNum is the exact
			// count the enter button later demands, and RubricType picks which session keys are
			// read and written.
			strSubjectID=Request["SubjectID"].ToString();
			strSum=Request["SumNum"].ToString();
			strRubricType=Request["RubricType"].ToString();

            // The cookie values are stored URL-encoded and are decoded in place, so each of these
            // cookies must be present.
            myUserCode.Value = Server.UrlDecode(myUserCode.Value);
            myUserName.Value = Server.UrlDecode(myUserName.Value);
            myDeptID.Value = Server.UrlDecode(myDeptID.Value);
            myUserSex.Value = Server.UrlDecode(myUserSex.Value);
            myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

			if(!Page.IsPostBack)
			{
				//权限
				strManagPower=objFun.GetValues("select ManagRubric from UserPower where UserCode='"+Convert.ToString(myUserCode.Value).Replace("'","''")+"'","ManagRubric");
				labSumRubricInfo.Text=Server.HtmlEncode(strSum.Trim());


				LoadRubric();//细则表绑定
			}
			else
			{
				// Page_Load runs before LBSelect_Click and ImgButEnter_Click, so this count
				// reflects the checkboxes as posted, before either handler changes them.
				int SumItems=0;
                string aIndex = "0";
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cbx=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					if(cbx.Checked)
					{
						SumItems++;
                        // Keeps the ID of the last checked row, or "0" if none is checked, for the
                        // "A"+ID anchor that DataGridInfo_ItemDataBound writes into each row.
                        aIndex = DataGridInfo.Items[i].Cells[3].Text;
					}
				}
				labChooseRubricInfo.Text=SumItems.ToString();

                Response.Write("<script>setTimeout(function(){window.location.hash='A" + Server.UrlEncode(aIndex) + "'},10)</script>");
			}
		}

		private void LoadRubric()//细则表绑定
		{
			string strSql="";
			string Doc="";
			string LoreName=Session["LoreName"].ToString().Trim();
			string LoreValue=Session["LoreValue"].ToString().Trim();

			string SubjectName=Session["SubjectName"].ToString().Trim();
			string SubjectID=Session["SubjectID"].ToString().Trim();
			
			//科类数组
			string[] LoreNameStr;
			LoreNameStr=LoreName.Split(',');//将科类名用逗号分割
			//科目数组
			string[] LoreSubStr;
			LoreSubStr=SubjectID.Split(',');//将科类名用逗号分割

			string str="";
			string strSub="";
			ArrayList parameters=new ArrayList();

			// Parameter names use the original index, so blank entries leave gaps: "Math,,Phys"
			// yields "(LoreName=@Lore0 or LoreName=@Lore2 )".
			for(int i=0;i<LoreNameStr.Length;i++)//生成科类查询语句
			{
				if(LoreNameStr[i].Trim()!="")
				{
					if(str.Trim().Length==0)
					{
						str=" (LoreName=@Lore"+i+" ";
					}
					else
					{
						str=str+" or LoreName=@Lore"+i+" ";
					}
					parameters.Add(new SqlParameter("@Lore"+i,LoreNameStr[i].Trim()));
				}
			}
			if(str.Trim()!="")
			{
				str=str+")";
			}
			else
			{
				// With no usable names, the placeholder a.ID<>0 keeps the "and" chain in the WHERE
				// clause well formed.
				str=" a.ID<>0 ";
			}

			for(int i=0;i<LoreSubStr.Length;i++)//生成科目查询语句
			{
				if(LoreSubStr[i].Trim()!="")
				{
					if(strSub.Trim().Length==0)
					{
						strSub=" (SubjectID=@Sub"+i+" ";
					}
					else
					{
						strSub=strSub+" or SubjectID=@Sub"+i+" ";
					}
					parameters.Add(new SqlParameter("@Sub"+i,LoreSubStr[i].Trim()));
				}
			}
			if(strSub.Trim()!="")
			{
				strSub=strSub+")";
			}
			else
			{
				strSub=" a.ID<>0 ";
			}

			// Only the parameter names and fixed text are concatenated here; every session and
			// request value is passed as a SqlParameter.
			strSql="select a.ID,a.RubricTitle,a.LoreName from  WorkRubric a,SubjectInfo b where a.SubjectID=b.ID and a.RubricType=@RubricType and a.IsDel='N' and "+strSub+" and "+str+"  order by a.ID ";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			SqlDataAdapter adapter=new SqlDataAdapter(strSql,conn);
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@RubricType",strRubricType));
			foreach(SqlParameter parameter in parameters)
			{
				adapter.SelectCommand.Parameters.Add(parameter);
			}
			DataSet ds=new DataSet();
			adapter.Fill(ds,"RubricInfo");
			DataGridInfo.DataSource=ds.Tables["RubricInfo"].DefaultView;
			DataGridInfo.DataBind();
			adapter.Dispose();
			ds.Dispose();
			conn.Dispose();

			// Only type "A" has a stored selection; for any other type Doc stays empty and no row
			// is pre-checked.
			switch(strRubricType.Trim())
			{
				//客观题
				case "A":
					Doc=Convert.ToString(Session["RubricADoc"]);
					break;
				default:
				break;
			}
			
			string [] id;
			// The stored list ends with '#', so the last element is empty and the loop stops at
			// Length-1; "12#15#" splits into "12", "15", "" and checks the rows with IDs 12 and
			// 15, while "" gives zero passes.
			id=Doc.Split('#');

			int SumCount=0;
			for(int i=0;i<id.Length-1;i++)
			{
				for(int j=0;j<DataGridInfo.Items.Count;j++)
				{
					// Cell 3 is compared with the stored IDs, so it must hold the rubric ID; the
					// same cell feeds the anchors and the saved string.
					if(DataGridInfo.Items[j].Cells[3].Text.Trim()==id[i].ToString().Trim())
					{
						CheckBox cbx=(CheckBox)DataGridInfo.Items[j].FindControl("CheckBoxSelect");
						cbx.Checked=true;
						SumCount++;
					}
				}
			}

			//添加控制数据，判断是选择的细则合格
			txtSumCount.Value=Convert.ToString(DataGridInfo.Items.Count+1);

			labChooseRubricInfo.Text=SumCount.ToString();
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
			this.LBSelect.Click += new System.EventHandler(this.LBSelect_Click);
			this.ImgButEnter.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEnter_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGridInfo_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{			
			// ItemIndex is -1 for header and footer items; that branch sets the oldValue and
			// singleValue grid attributes which each row's onmouseout reads back.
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
				this.DataGridInfo.Attributes.Add("oldValue","#FFFFFF");
				this.DataGridInfo.Attributes.Add("singleValue","#FFFFFF");
			}

			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item)
			{
				// Titles longer than 40 characters after HTML is stripped are cut to 40 plus
				// "..."; the full text stays in the tooltip.
				if(objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Length>40)
				{
					e.Item.Cells[1].Text="<a  title='"+e.Item.Cells[1].Text+"'>"+objFun.RemoveHTML(e.Item.Cells[1].Text.Trim()).Substring(0,40)+"...</a>";
				}
				else
				{
					e.Item.Cells[1].Text="<a  title='"+e.Item.Cells[1].Text+"'>"+e.Item.Cells[1].Text.Trim()+"</a>";
				}

				Label labLook=(Label)(e.Item.Cells[4].FindControl("labLook"));
				Label labHref=(Label)(e.Item.Cells[4].FindControl("labHref"));
				// This named anchor is the target of the location hash set by Page_Load after a
				// postback.
				labHref.Text="<a name='A"+e.Item.Cells[3].Text+"'></a>";

				labLook.Text="<a href='#' onclick=javascript:ShowRubricInfo('"+e.Item.Cells[3].Text+"')>查看</a>";

				CheckBox cbx=(CheckBox)e.Item.Cells[0].FindControl("CheckBoxSelect");
				// The first data row gets AddNum('2'), the second AddNum('3'), and so on.
				cbx.Attributes.Add("onclick","AddNum('"+Convert.ToString(e.Item.ItemIndex+2)+"')");
			}
		}

		#region 确定保存评分细则
		private void ImgButEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string AStr="";

			int SumCount=0;
			for(int i=0;i<DataGridInfo.Items.Count;i++)
			{
				CheckBox cbx=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
				if(cbx.Checked)
				{
					AStr=AStr+DataGridInfo.Items[i].Cells[3].Text+"#";
					SumCount++;
				}
			}
			// Both too few and too many rows are rejected; the alert shows the required number and
			// the page stays put without touching session.
			if(SumCount!=Convert.ToInt16(strSum))
			{
				Response.Write("<script>alert('请选足"+strSum+"道试题！')</script>");
				return;
			}
			else
			{
				switch(strRubricType.Trim())
				{
					//客观题
					case "A":
						// The saved string has the same "ID#ID#" form that LoadRubric parses back
						// from RubricADoc.
						Session["ChooseARubric"]=AStr;
						break;
					default:
						break;
				}
				this.Response.Redirect("AddPaperInfo.aspx?ID=0");
			}
		}
		#endregion

		private void LBSelect_Click(object sender, System.EventArgs e)
		{
			// The label is compared in both character forms because ConvertGBBig converts it
			// whenever the user style cookie is "Y".
			if(LBSelect.Text=="选中所有" ||LBSelect.Text=="選中所有")
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cbx=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					// Select-all skips disabled checkboxes, but clearing unchecks every row.
					if(cbx.Enabled)
					{
						cbx.Checked=true;
					}
				}

				if(myUserStyle.Value=="Y")
				{
					LBSelect.Text=objFun.ConvertGBBig("取消所选");
				}
				else
				{
					LBSelect.Text="取消所选";
				}
			}
			else
			{
				for(int i=0;i<DataGridInfo.Items.Count;i++)
				{
					CheckBox cbx=(CheckBox)DataGridInfo.Items[i].FindControl("CheckBoxSelect");
					cbx.Checked=false;
				}
				
				if(myUserStyle.Value=="Y")
				{
					LBSelect.Text=objFun.ConvertGBBig("选中所有");
				}
				else
				{
					LBSelect.Text="选中所有";
				}
			}
		}
	}
}
