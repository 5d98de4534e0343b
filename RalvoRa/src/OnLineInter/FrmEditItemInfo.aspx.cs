/*
 * Edits the option list of one poll, whose ID comes from the ID request value. On the first
 * request, LoadList writes every DCItem row of that poll into the hidden field txtTitleInfo as
 * paragraphs of the form title//options//单 or 多 followed by 。。. On ImgButAdd click, the field's
 * paragraph tags are removed and the text is split into items on 。。. Each item is then split on //
 * into exactly three parts. Pass 0 checks every item and writes nothing. Pass 1 deletes the poll's
 * existing DCItem rows and inserts the parsed items. So a format error in any item stops the
 * handler before anything is deleted.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Code21cnChart;

namespace RalvoRa.OnLineInter
{
	public class FrmEditItemInfo : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Label labQuest;
	    protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtTitleInfo;

		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle =null;
		private PublicFun objFun=new PublicFun();
		/// <summary>
		/// Holds the poll ID used in both the DCItem select and the delete. It is "0" until
		/// Page_Load sets it.
		/// </summary>
		private string strID="0";
 
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			//检测用户是否已经登录systemf
			myUserCode = new HttpCookie("ExamUserCode");
			myUserCode = Request.Cookies["ExamUserCode"];
			myUserName = new HttpCookie("ExamUserName");
			myUserName = Request.Cookies["ExamUserName"];
			myDeptID = new HttpCookie("ExamDeptID");
			myDeptID = Request.Cookies["ExamDeptID"];
			myUserStyle = new HttpCookie("ExamUserStyleInfo");
			myUserStyle = Request.Cookies["ExamUserStyleInfo"];
			myUserSex = new HttpCookie("ExamUserSex");
			myUserSex = Request.Cookies["ExamUserSex"];
              
			// Convert.ToInt32 turns a missing ID into 0 and throws on text that is not an integer.
			// So strID holds only an integer's digits before it is put into SQL. This runs before
			// the login check.
			strID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());

			if( myUserCode == null || myUserCode.Value == "")
			{
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{  			
				myUserCode.Value = Server.UrlDecode(myUserCode.Value);
				myUserName.Value = Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
			
				// On a postback the hidden field keeps the value the browser posted back, and the
				// click handler reads that value.
				if(!IsPostBack)
				{                    
					LoadList();
				}  
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void LoadList()
		{  
			txtTitleInfo.Value="";
			string strQuestInfo=""; 
			// strID is put straight into the SQL text. Page_Load has already made it an integer.
			string strSql=" select * from DCItem where DCID=" + strID; 
			//连接数据库
			string strConnection = ConfigurationSettings.AppSettings["strConn"]; 
			SqlConnection myConnection = new SqlConnection(strConnection);
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand(strSql,myConnection);
			SqlDataReader myReader;
			myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);

			while (myReader.Read())
			{
				// IsSing "N" shows as 单 and every other value as 多. This is the reverse of the
				// mapping the click handler uses when it saves.
				if(myReader["IsSing"].ToString()=="N") strQuestInfo="单";
				else strQuestInfo="多";
				// For example, title Q1, options a#b and IsSing N give <P>Q1//a#b//单。。</P>. The 。。
				// marker is what the click handler splits items on.
				this.txtTitleInfo.Value=this.txtTitleInfo.Value + "<P>" + myReader["ItemTitle"].ToString() + "//" +myReader["ItemInfo"].ToString() + "//" + strQuestInfo + "。。</P>";
			}
			
			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			myConnection.Dispose();    
		}
		
		/// <summary>
		/// Only these exact tag spellings are removed. A paragraph tag with other attributes or
		/// other letter case stays in the text and becomes part of an item.
		/// </summary>
		private string RemoveString(string strTmp)
		{ 
			strTmp=strTmp.Replace("<P>","");
			strTmp=strTmp.Replace("<P align=right>","");
			strTmp=strTmp.Replace("<P align=center>","");
			strTmp=strTmp.Replace("<P align=left>","");
			strTmp=strTmp.Replace("</P>","");
			return strTmp;
		}  

		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// RemoveHTML is used only for this emptiness test. The text that gets parsed still
			// contains its markup.
			if(objFun.RemoveHTML(this.txtTitleInfo.Value).Trim()=="")
				Response.Write("<script>alert('请输入调查主题和选项内容！')</script>");
			else
			{
				string strTitle="";

				string[] strItem;
				string strSql="";  
				string strConn;
				string strQuestInfo="";
				string strItemValue="";
				string strSingle="";
				strQuestInfo=RemoveString(this.txtTitleInfo.Value);
				
				//首先校验格式，再删除原有数据

				strConn = ConfigurationSettings.AppSettings["strConn"]; 
				SqlConnection myConnection=new SqlConnection(strConn);
				myConnection.Open(); 
				SqlCommand myCommand=null;

				// Each 。。 becomes ∷ so that one character can be used for Split. The piece after
				// the last 。。 is normally empty, and the blank check below skips it.
				string[] strTmpInfo=strQuestInfo.Replace("。。","∷").Split('∷'); 
				try
				{
				for(int intPass=0;intPass<2;intPass++)
				{
				// The existing rows are deleted only in pass 1, which is reached only when every
				// item passed the checks in pass 0.
				if(intPass==1) objFun.ExecuteSql("delete DCItem where DCID=" + strID);
				for(int i=0;i<strTmpInfo.Length;i++)
				{
					if(strTmpInfo[i].Trim().Replace("&nbsp;"," ").Replace("<BR>","")!="")
					{
						 // An item must split into exactly three parts. For example, Q1//a#b//单
						 // gives Q1, a#b and 单. A title that itself contains // gives four parts
						 // and is rejected.
						 strItem=(strTmpInfo[i].Replace("//","⊥").Split('⊥'));
						 if(strItem.Length!=3)
						 {
							 Response.Write("<script>alert('" + strItem[0].Trim() + "格式不正确！')</script>");
							 return;
						 }
						// The check rejects option text with no # (IndexOf returns -1) and text
						// that starts with # (IndexOf returns 0). For example, a#b passes and #b
						// fails.
						if(strItem[1].Trim().IndexOf("#")<1)
						{
							Response.Write("<script>alert('" + strItem[0].Trim() + "格式不正确！')</script>");
							return;
						}
						if(strItem[2].Trim()!="单" && strItem[2].Trim() !="多")
						{
							Response.Write("<script>alert('" + strItem[0].Trim() + "格式不正确！')</script>");
							return;
						}
						// 单 is stored as IsSing N and 多 as Y. This matches how LoadList shows the
						// values.
						if(strItem[2].Trim()=="单") strSingle="N";
						else if(strItem[2].Trim()=="多") strSingle="Y";
						// Pass 0 stops after the checks, so nothing is written until every item
						// has passed.
						if(intPass==0) continue;

						strTitle=strItem[0].Trim();
						// Non-breaking-space entities and full-width spaces become ASCII spaces
						// and <BR> is removed. ASCII commas become full-width commas.
						strItemValue=strItem[1].Trim().Replace("&nbsp;"," ").Replace("<BR>","").Replace("　"," ").Replace(",","，");
                    
						strSql="Insert into DCItem(ItemTitle,ItemInfo,IsSing,DCID) Values(@ItemTitle,@ItemInfo,@IsSing,@DCID)";
						myCommand = new SqlCommand(strSql,myConnection);
						myCommand.Parameters.Add("@ItemTitle",SqlDbType.VarChar,2000).Value=strTitle;
						myCommand.Parameters.Add("@ItemInfo",SqlDbType.VarChar,2000).Value=strItemValue;
						myCommand.Parameters.Add("@IsSing",SqlDbType.Char,1).Value=strSingle;
						// strID is a string here and is converted to the Int parameter when the
						// command runs.
						myCommand.Parameters.Add("@DCID",SqlDbType.Int,4).Value=strID;
						myCommand.ExecuteNonQuery();
						myCommand.Dispose();
					}
				}
				}
				}
				finally
				{
					// The finally block closes the connection even when a format check returns
					// early from inside the loop.
					myConnection.Close();
				}
				
				//还原为空
				this.txtTitleInfo.Value="";
				// The field was cleared just before this and is not reloaded, so the page shows it
				// empty after a successful save.
				Response.Write("<script>alert('批量添加调查选项操作成功！')</script>");   
			} 
		}
	}
}
