/*
 * Sends a file from the PublicFile folder under the page's directory as a download, named by the
 * FileName query string. The folder and name are joined, URL-decoded and served only if the file
 * exists and its full path still lies inside that folder. Otherwise the client gets an alert and
 * is sent back one history step. A missing FileName becomes an empty name, which points at the
 * folder itself and so fails the existence test.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RalvoRa
{
	/// <summary>
	/// FrmDownLoad 的摘要说明。
	/// </summary>
	public class FrmDownLoad : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strFileName=(Request.QueryString["FileName"] != null)? Request.QueryString["FileName"] : "";
			string filename;
			string strFolder=Server.MapPath(".")+"\\PublicFile\\";
			filename=strFolder+strFileName;
			// The whole path is decoded after joining, and the folder is decoded the same way at
			// the comparison, so both sides of the prefix test are compared in the same form.
			filename=Server.UrlDecode(filename);
			// GetFullPath resolves relative segments, so a name such as "..\\x.txt" that exists
			// but resolves outside PublicFile fails the prefix test; the comparison ignores case,
			// as Windows paths do.
			if(System.IO.File.Exists(filename) && System.IO.Path.GetFullPath(filename).StartsWith(System.IO.Path.GetFullPath(Server.UrlDecode(strFolder)),StringComparison.OrdinalIgnoreCase))
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
				Response.Clear();
				Response.ClearHeaders();
				// With buffering off the file bytes are written to the client as they are read
				// rather than held in memory first.
				Response.Buffer = false;
				// Only the bare file name goes into the header, URL-encoded with the system
				// default encoding so names with non-ASCII characters survive in the header.
				Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(System.IO.Path.GetFileName(filename), System.Text.Encoding.Default));
				Response.AppendHeader("Content-Length", fileInfo.Length.ToString());
				Response.ContentType = "application/octet-stream";
				Response.WriteFile(filename);
				Response.Flush();
				Response.End();
				Response.Write("<script>window.close();</script>"); 
			}
			else
			{
				Response.Write("<script langauge=javascript>alert('文件不存在！');history.go(-1);</script>"); 
				Response.End();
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
