// Stand-in for the FCKeditor rich-text editor control (FredCK.FCKeditorV2), written for this
// project: a web control whose Value round-trips through a plain textarea.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
	[ValidationProperty("Value")]
	public class FCKeditor : WebControl, IPostBackDataHandler
	{
		public string Value
		{
			get { object v = ViewState["Value"]; return v == null ? "" : (string)v; }
			set { ViewState["Value"] = value; }
		}

		/// <summary>
		/// Always renders a plain textarea, while the FCKeditor control renders its rich-text
		/// editor in an iframe for the browsers it supports.
		/// </summary>
		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Textarea; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(HttpUtility.HtmlEncode(Value));
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == Value) return false;
			Value = posted;
			return true;
		}

		public void RaisePostDataChangedEvent() { }
	}
}
