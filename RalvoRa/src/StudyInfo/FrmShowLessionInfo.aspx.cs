/*
 * Shows one courseware record, chosen by the ID request value, as read-only labels. It joins
 * LessionInfo to TypeList for the type name, then picks a player page for the saved file from its
 * extension. That page's address goes into strURL for the markup to use. For most types a
 * full-screen link is also written into labAllShow.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace RalvoRa.StudyInfo
{
	public class FrmShowLessionInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labLessionName;
		protected System.Web.UI.WebControls.Label labTypeName;
		protected System.Web.UI.WebControls.Label labInputUnit;
		protected System.Web.UI.WebControls.Label labDoUser;
		protected System.Web.UI.WebControls.Label labMainCheckUser;
		protected System.Web.UI.WebControls.Label labKeyWord;
		protected System.Web.UI.WebControls.Label labDocMemo;
		protected System.Web.UI.WebControls.Label labOtherMemo;
		protected System.Web.UI.WebControls.Label labAllShow;
		protected System.Web.UI.WebControls.Image ImgLookInof;

		/// <summary>
		/// This is protected, so the page markup that derives from this class can read it. It stays
		/// empty when the record is missing or has no saved file name.
		/// </summary>
		protected string strURL="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// All work happens on the first view. On a postback, labels keep their view-state text
			// and strURL stays empty.
			if(!this.IsPostBack)
			{
				string strSave="";
				// ID must be present and numeric, or this line throws.
				int j=System.Convert.ToInt32(Request["ID"].ToString());

				string DBConnectionString=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection = new SqlConnection(DBConnectionString);
				myConnection.Open();
				// The inner join drops a lesson whose type has no TypeList row. Such a record
				// shows blank labels and no player.
				SqlCommand myCmd = new SqlCommand("select a.LessionName,b.TypeName,a.InputUnit,a.DoUser,a.MainCheckUser,a.KeyWord,a.DocMemo,a.LessionCustFile,a.OtherMemo from LessionInfo a,TypeList b where a.LessionTypeID=b.ID and a.ID="+j, myConnection); 
				SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.SingleRow);
				
				if (myReader.Read())
				{
					labTypeName.Text=myReader["TypeName"].ToString();
					labInputUnit.Text=myReader["InputUnit"].ToString();
					labDoUser.Text=myReader["DoUser"].ToString();
					labMainCheckUser.Text=myReader["MainCheckUser"].ToString();
					labKeyWord.Text=myReader["KeyWord"].ToString();
					labDocMemo.Text=myReader["DocMemo"].ToString();
					labOtherMemo.Text=myReader["OtherMemo"].ToString();
					labLessionName.Text=myReader["LessionName"].ToString();
					// LessionCustFile is the name on disk, so the extension tested below is the
					// one kept at upload time.
					strSave=myReader["LessionCustFile"].ToString();
				}
				myReader.Close();
				myConnection .Close();
				myConnection.Dispose();
				if(strSave.Trim()!="")
				{
					int intDot=strSave.LastIndexOf(".");
					// The extension is everything from the last dot, lowercased. A name without a
					// dot gives an empty string and falls to default. For example, Talk.RMVB
					// yields .rmvb.
					switch(intDot<0 ? "" : strSave.Substring(intDot).ToLower())
					{
						// .rmvb and .rm both use the FrmShowRA pair of pages, while .ra uses the
						// FrmShowMD pair.
						case ".rmvb":
							strURL="FrmShowRA.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowRAAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
						case ".ra":
							strURL="FrmShowMD.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowMDAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
						case ".rm":
							strURL="FrmShowRA.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowRAAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
						// .flv and .swf share the FrmShowSW pair.
						case ".flv":
							strURL="FrmShowSW.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowSWAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
						case ".swf":
							strURL="FrmShowSW.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowSWAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
						// .pps and .ppt open through FrmShowIE, which redirects to the file
						// itself. These two never set labAllShow.
						case ".pps":
							strURL="FrmShowIE.aspx?strName="+Server.HtmlEncode(strSave);
							break;
						case ".ppt":
							strURL="FrmShowIE.aspx?strName="+Server.HtmlEncode(strSave);
							break;
						// Any other extension, including none, uses the FrmShowMD pair.
						default:
							strURL="FrmShowMD.aspx?strName="+Server.HtmlEncode(strSave);
							labAllShow.Text="<a href='FrmShowMDAll.aspx?strName="+Server.HtmlEncode(strSave)+"'>全屏显示</a>";
							break;
					}
				}
			}
		}

		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
