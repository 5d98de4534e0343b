using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;

namespace RalvoRa
{
	/// <summary>
	/// FrmVersion 的摘要说明。
	/// </summary>
	public class FrmVersion : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labProName;
		protected System.Web.UI.WebControls.Label labLink;
		protected System.Web.UI.WebControls.Image ImgLogo;
		protected System.Web.UI.WebControls.Label labURL;
		protected System.Web.UI.WebControls.Label labVersion;
 
		#region 载入页面时
		private void Page_Load(object sender, System.EventArgs e)
		{
			ImgLogo.Visible=true;
			labProName.Visible=true;
			labLink.Visible=true;
			labVersion.Visible=true;
			labURL.Visible=true;
			ImgLogo.ImageUrl="ManagSys/ShowImg.aspx?Flag=T";
			string writeVer=ConfigurationSettings.AppSettings["WriteInfo"]; 
			// Any other WriteInfo value leaves the label texts unchanged.
			if (writeVer.Trim()=="1")
			{
				if (labProName.Text!="产品名称:示例考试系统" && labProName.Text!="产品名称:样本考试系统")
					Response.Write("<script>alert('警告：此系统版权属于示例软件公司,您非法篡改了相关信息！软件作者：张三(555-0100)')</script>");
				else
				{
					labLink.Text="联系方式:QQ:10000/MSN:support@exam-vendor.example";				
					// The OnlineNum app setting is embedded between fixed parts of the version
					// string.
					labVersion.Text="产品版本:V3.0 Build V3"+ ConfigurationSettings.AppSettings["OnlineNum"] +"T121512";
					labURL.Text="<div><a href='http://www.exam-vendor.example' style='TEXT-DECORATION: underline' onfocus='this.blur();' target='_blank'><font color='black'>版权所有(C) 2005-2012 示例软件公司</font></a></div>";
				}
			}
		}
		#endregion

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
