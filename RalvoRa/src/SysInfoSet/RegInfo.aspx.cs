/*
 * Displays a registration number for this machine. Page_Load first requires labTip to show one of
 * the two expected titles; otherwise it only shows an alert. It then reads every network adapter
 * configuration through WMI. For each IP-enabled adapter it drops the colons from the MAC address
 * and replaces A–F with 10–15. For example, "00:1A:2B" becomes "001A2B" and then "00110211".
 * strMac is not reset between adapters, so with several IP-enabled adapters the digits accumulate
 * and txtNumber shows the combined string.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Management;


namespace RalvoRa.SysInfoSet
{
	/// <summary>
	/// RegInfo 的摘要说明。
	/// </summary>
	public class RegInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.TextBox txtNumber;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (labTip.Text!="样例网上考试系统注册" && labTip.Text!="示范网上考试系统注册")
				Response.Write("<script>alert('警告：此系统版权属于样例科技,您非法篡改了相关信息,无法注册！')</script>");
			else
			{
				string strMac="";
				ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
				ManagementObjectCollection moc = mc.GetInstances();
				foreach (ManagementObject mo in moc)
				{
					if((bool)mo["IPEnabled"] == true)
					{
						// 网卡Mac地址
						string strMacTmep=mo["MacAddress"].ToString();
						string[] strAry1=strMacTmep.Split(new char[] {':'});
						for (int j=0;j<strAry1.Length;j++)
							strMac=strMac+strAry1[j].ToString();

						strMac=strMac.Replace("A","10");
						strMac=strMac.Replace("B","11");
						strMac=strMac.Replace("C","12");
						strMac=strMac.Replace("D","13");
						strMac=strMac.Replace("E","14");
						strMac=strMac.Replace("F","15");
						txtNumber.Text=strMac;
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
