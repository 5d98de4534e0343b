/*
 * Shows one lesson record from LessionInfo, joined to its TypeList name and selected by the DocID
 * request value, and chooses a viewer page for the lesson's attached file. Page_Load runs the
 * query only on the first request and fills the labels. It then maps the file's extension to a
 * viewer URL in strURL and, for most types, a full-screen link in labAllShow. Postbacks skip the
 * query and leave the labels to view state.
 */
namespace RalvoRa.StudyInfo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Configuration;
	/// <summary>
	/// 详细通知信息维护
	/// </summary>
	public class FrmShowLessionInfoStudy : System.Web.UI.Page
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
		/// <summary>
		/// Holds the viewer URL for the attached file, and stays empty when no record matches or
		/// the lesson has no file; it is protected so the page markup can read it.
		/// </summary>
		protected string strURL="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both values are parsed on every request, postbacks included; a missing DocID or
			// PlanID throws on ToString, and non-numeric text throws FormatException.
			int myID=System.Convert.ToInt32(Request["DocID"].ToString());
			int myPlanID=System.Convert.ToInt32(Request["PlanID"].ToString());

			if(!IsPostBack)
			{
				string strCust="";
				String strConnection=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection SqlConnectionObj =new global::System.Data.SqlClient.SqlConnection(strConnection);
				SqlConnectionObj.Open();
				SqlCommand SqlCommandObj=new SqlCommand("select a.LessionName,b.TypeName,a.InputUnit,a.DoUser,a.MainCheckUser,a.KeyWord,a.DocMemo,a.LessionCustFile,a.OtherMemo from LessionInfo a,TypeList b where a.LessionTypeID=b.ID and a.ID="+myID+"",SqlConnectionObj);
				// CloseConnection makes closing the reader close the connection as well; only the
				// first row is read, and when none matches the labels keep their markup text and
				// strCust stays empty.
				SqlDataReader MyReader=SqlCommandObj.ExecuteReader(CommandBehavior.CloseConnection);
				if (MyReader.Read())
				{
					labTypeName.Text=MyReader["TypeName"].ToString();
					labInputUnit.Text=MyReader["InputUnit"].ToString();
					labDoUser.Text=MyReader["DoUser"].ToString();
					labMainCheckUser.Text=MyReader["MainCheckUser"].ToString();
					labKeyWord.Text=MyReader["KeyWord"].ToString();
					labDocMemo.Text=MyReader["DocMemo"].ToString();
					labOtherMemo.Text=MyReader["OtherMemo"].ToString();
					labLessionName.Text=MyReader["LessionName"].ToString();
					
					strCust=MyReader["LessionCustFile"].ToString();
				}
				MyReader.Close();
				SqlConnectionObj.Close();
				SqlConnectionObj.Dispose();
				if(strCust.Trim()!="")
				{
					// The extension is taken from the last dot and lowercased, so "intro.v2.RMVB"
					// gives ".rmvb"; a name with no dot gives "" and falls to the default case.
					switch((strCust.LastIndexOf(".")<0?"":strCust.Substring(strCust.LastIndexOf("."))).ToLower())
					{
						case ".rmvb":
							// HtmlEncode here pairs with the HtmlDecode that FrmShowMD applies to
							// strName.
							strURL="FrmShowRA.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowRAAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
						case ".ra":
							strURL="FrmShowMD.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowMDAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
						case ".rm":
							strURL="FrmShowRA.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowRAAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
						case ".flv":
							strURL="FrmShowSW.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowSWAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
						case ".swf":
							strURL="FrmShowSW.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowSWAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
						// The slide types get a viewer URL but no full-screen link, so labAllShow
						// keeps the text it already had.
						case ".pps":
							strURL="FrmShowIE.aspx?strName="+Server.HtmlEncode(strCust);
							break;
						case ".ppt":
							strURL="FrmShowIE.aspx?strName="+Server.HtmlEncode(strCust);
							break;
						// Any other extension, an empty one included, opens in FrmShowMD with a
						// full-screen link.
						default:
							strURL="FrmShowMD.aspx?strName="+Server.HtmlEncode(strCust);
							labAllShow.Text="<a href='FrmShowMDAll.aspx?strName="+Server.HtmlEncode(strCust)+"'>全屏显示</a>";
							break;
					}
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
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
	}
}
