/*
 * Deletes a forum entry picked by the ID query value, together with entries whose UPID refers to
 * it. It then shows a success alert and sends the browser back to ListForumInfo.aspx with the
 * TypeID value. OnInit attaches Page_Load through InitializeComponent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnLineInter
{
	/// <summary>
	/// DelForumInfo 的摘要说明。
	/// </summary>
	public class DelForumInfo : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			PublicFun objFun=new PublicFun();
			string strid="0";
			string strtypeid="0";

			int intid=0;
			// A missing or non-numeric ID makes TryParse leave intid at 0, so the deletes use
			// ID=0.
			int.TryParse(Request.QueryString["ID"],out intid);
			strid=intid.ToString();
			strtypeid=objFun.CheckString(Request.QueryString["TypeID"]);

			objFun.ExecuteSql("Delete from  ForumList where ID="+strid+";delete from ForumList where UPID="+strid);
			Response.Write("<script>alert('删除信息成功！')</script>");			
			// TypeID is URL-encoded, then JavaScript-string-encoded, so it fits inside the quoted
			// location string.
			this.Page.Response.Write("<script>setTimeout(function(){window.location='ListForumInfo.aspx?TypeID="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strtypeid))+"'},500)</script>");	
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
