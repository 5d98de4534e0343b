/*
 * Streams a binary column from SysInfo as the response body. Flag "B" selects SysCopyRight, while
 * "T", any other value or no flag selects SysLog. ShowImgInfo runs only on the first request,
 * reads the first row and writes its first column as raw bytes; no content type is set here. Any
 * exception is swallowed and leaves an empty response, and the connection is closed in finally.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Data.SqlClient;
using System.Configuration;

namespace RalvoRa.ManagSys
{
	public class ShowImg : System.Web.UI.Page
	{
		protected  string strFlag="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			strFlag=Convert.ToString(Request["Flag"]);
			string strSql="Select SysLog from SysInfo";
			switch(strFlag)
			{
				case "T":
					strSql="Select SysLog from SysInfo";
					break;
				case "B":
					strSql="Select SysCopyRight from SysInfo";
					break;
			}
			ShowImgInfo(strSql);
		}

		private void ShowImgInfo(string strSql)
		{
			if(!IsPostBack)
			{
				string strConnection="";
				strConnection=ConfigurationSettings.AppSettings["strConn"];
				SqlConnection Conn=new SqlConnection(strConnection);
				SqlCommand Command=new SqlCommand(strSql,Conn);
				try
				{
					Conn.Open();
					SqlDataReader Result=Command.ExecuteReader(CommandBehavior.CloseConnection);
					if(Result.Read())
					{
						Response.BinaryWrite((byte[])Result[0]);
					}
				}
				catch{}
				finally
				{
					Conn.Close();
					Conn.Dispose();
				}
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
