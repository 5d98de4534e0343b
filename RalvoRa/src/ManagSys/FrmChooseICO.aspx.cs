/*
 * Builds an HTML table of the .jpg and .gif images in image/MenuICO, ten per row. Each image is a
 * link that passes its file name to the client function SaveImg. Page_Load appends the rows and
 * the closing tag to strAllICO, which starts with the opening table tag.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace RalvoRa.ManagSys
{
	/// <summary>
	/// FrmChooseICO 的摘要说明。
	/// </summary>
	public class FrmChooseICO : System.Web.UI.Page
	{
		protected string strAllICO="<table width='95%' align='center' border='0' cellpadding='0' cellspacing='0'>";
		PublicFun objFun = new PublicFun();
		protected string strHeadTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Expires 0 makes the response expire at once, so the browser requests the list
				// again instead of reusing a cached copy.
				Response.Expires=0;
				int iOrder=1;
				//以目录方式列表所有的文件夹
				DirectoryInfo di=new DirectoryInfo(Server.MapPath("../image/MenuICO"));
				//以名称搜寻相符的文件，并将之放至阵列内
				FileInfo[] allFile=di.GetFiles("*.jpg");
				FileInfo[] allFile1=di.GetFiles("*.gif");
				
				// The .jpg files come first, then the .gif files continue the same row; iOrder is
				// the 1-based position in the current row, and the row is closed after its tenth
				// cell.
				foreach(FileInfo fi in allFile)
				{
					if(iOrder==1)
						this.strAllICO += "<tr height='30'><td><a href='#' onclick=javascript:SaveImg('" + fi.Name + "');><img src='../image/menuico/" + fi.Name + "' border=0></a></td>";
					else
						this.strAllICO += "<td><a href='#' onclick=javascript:SaveImg('" + fi.Name + "');><img src='../image/menuico/" + fi.Name + "' border=0></a></td>";
					iOrder+=1;
					if(iOrder>10)
					{
						iOrder=1;
						this.strAllICO += "</tr>";
					}
					
				}
				foreach(FileInfo fi in allFile1)
				{
					if(iOrder==1)
						this.strAllICO += "<tr height='30'><td><a href='#' onclick=javascript:SaveImg('" + fi.Name + "');><img src='../image/menuico/" + fi.Name + "' border=0></a></td>";
					else
						this.strAllICO += "<td><a href='#' onclick=javascript:SaveImg('" + fi.Name + "');><img src='../image/menuico/" + fi.Name + "' border=0></a></td>";
					iOrder+=1;
					if(iOrder>10)
					{
						iOrder=1;
						this.strAllICO += "</tr>";
					}
					
				}
				// A partial last row is padded with empty cells to ten; e.g. 23 files leave 3
				// cells and iOrder 4, so positions 4 through 10 add seven empty cells before the
				// row closes.
				if(iOrder<10)
				{
					for(int i=iOrder;i<11;i++)
						this.strAllICO += "<td></td>";
					this.strAllICO += "</tr>";
				}
				this.strAllICO += "</table>";
			}
			catch
			{
				// Any exception while listing, such as a directory that cannot be read, writes an
				// alert instead of finishing the table.
				Response.Write("<script>alert('请将系统image/MenuICO目录读取权限开放！')</script>");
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
