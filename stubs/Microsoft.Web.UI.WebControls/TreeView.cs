// Stand-in for the IE WebControls TreeView (Microsoft.Web.UI.WebControls), written for this project:
// only the members its pages call. It renders the nodes as nested lists of links that keep
// NavigateUrl and Target, keeps the nodes across postbacks in view state, and posts a click on a
// node without NavigateUrl back to the page as SelectedIndexChange.
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNode
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection();
		public string ID = "", Text = "", NavigateUrl = "", Target = "", NodeData = "";
		public bool Expanded;
		public TreeNodeCollection Nodes { get { return nodes; } }

		internal object Save()
		{
			ArrayList children = new ArrayList();
			foreach (TreeNode child in nodes) children.Add(child.Save());
			return new object[] { ID, Text, NavigateUrl, Target, NodeData, Expanded, children.ToArray() };
		}

		internal static TreeNode Load(object state)
		{
			object[] s = (object[])state;
			TreeNode node = new TreeNode();
			node.ID = (string)s[0]; node.Text = (string)s[1]; node.NavigateUrl = (string)s[2];
			node.Target = (string)s[3]; node.NodeData = (string)s[4]; node.Expanded = (bool)s[5];
			foreach (object child in (object[])s[6]) node.Nodes.Add(Load(child));
			return node;
		}
	}

	public class TreeNodeCollection : CollectionBase
	{
		public TreeNode this[int index] { get { return (TreeNode)List[index]; } }
		public void Add(TreeNode node) { List.Add(node); }
	}

	public class TreeViewSelectEventArgs : EventArgs
	{
		public readonly string OldNode, NewNode;
		public TreeViewSelectEventArgs(string oldNode, string newNode) { OldNode = oldNode; NewNode = newNode; }
	}

	public delegate void SelectEventHandler(object sender, TreeViewSelectEventArgs e);

	public class TreeView : WebControl, IPostBackEventHandler
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection();
		public event SelectEventHandler SelectedIndexChange;
		public TreeNodeCollection Nodes { get { return nodes; } }

		/// <summary>The selected node as its path of indexes, "0" for the first root, "0.2" for its third child.</summary>
		public string SelectedNodeIndex
		{
			get { object v = ViewState["SelectedNodeIndex"]; return v == null ? "0" : (string)v; }
			set { ViewState["SelectedNodeIndex"] = value; }
		}

		public TreeNode GetNodeFromIndex(string index)
		{
			TreeNodeCollection level = nodes;
			TreeNode node = null;
			foreach (string part in index.Split('.'))
			{
				int i = int.Parse(part);
				if (i >= level.Count) return null;
				node = level[i];
				level = node.Nodes;
			}
			return node;
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override object SaveViewState()
		{
			ArrayList saved = new ArrayList();
			foreach (TreeNode node in nodes) saved.Add(node.Save());
			return new Pair(base.SaveViewState(), saved.ToArray());
		}

		protected override void LoadViewState(object state)
		{
			Pair p = (Pair)state;
			base.LoadViewState(p.First);
			nodes.Clear();
			foreach (object node in (object[])p.Second) nodes.Add(TreeNode.Load(node));
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			string old = SelectedNodeIndex;
			SelectedNodeIndex = eventArgument;
			if (SelectedIndexChange != null) SelectedIndexChange(this, new TreeViewSelectEventArgs(old, eventArgument));
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			RenderNodes(writer, nodes, "");
		}

		private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection level, string prefix)
		{
			writer.Write("<ul>");
			for (int i = 0; i < level.Count; i++)
			{
				TreeNode node = level[i];
				string index = prefix + i;
				string href = node.NavigateUrl != "" ? node.NavigateUrl : Page.ClientScript.GetPostBackClientHyperlink(this, index);
				writer.Write("<li><a href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(href) + "\"");
				if (node.Target != "") writer.Write(" target=\"" + System.Web.HttpUtility.HtmlAttributeEncode(node.Target) + "\"");
				// The text sits in a span, so the pages' onclick on the tree (which cancels clicks whose
				// source element is an A) lets the link's own navigation go through.
				writer.Write("><span>" + System.Web.HttpUtility.HtmlEncode(node.Text) + "</span></a>");
				if (node.Nodes.Count > 0) RenderNodes(writer, node.Nodes, index + ".");
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}
}
