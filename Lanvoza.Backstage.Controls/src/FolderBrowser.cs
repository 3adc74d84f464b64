/*
 * Shows the subdirectories under a site-relative root folder as an ASP.NET TreeView and reports
 * which folder the user picks. CreateChildControls copies this control's style and image settings
 * onto a new TreeView, maps RootFolderUrl to a disk path, and has TraverseDir walk the directories
 * depth-first, building one node per subdirectory through CreateNode. When the tree posts back a
 * selection, the handler turns the node's value path into a folder URL, keeps it in view state as
 * SelectedFolder, and raises SelectedFolderChanged with this control as sender.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	[ToolboxData("<{0}:FolderBrowser runat=\"server\"> </{0}:FolderBrowser>")]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	public class FolderBrowser : CompositeControl
	{
		private SelectEventHandler SelectedFolderEvent;
		private TreeView folderTree;
		/// <summary>
		/// The default root is computed when the control is constructed, from the application path
		/// and the site's image gallery setting; setting RootFolderUrl before child controls are
		/// created replaces it.
		/// </summary>
		private string rootFolder = Globals.ApplicationPath + "/" + HiContext.Current.SiteSettings.ImageGalleryPath;
		private string nodeClass;
		private string collapseImageUrl;
		private int expandDepth;
		private string expandImageUrl;
		private string hoverNodeCssClass;
		private string leafNodeCssClass;
		private string lineImagesFolder;
		private bool nodeWrap;
		private int nodeIndent = 5;
		private string noExpandImageUrl;
		private string selectedNodeCssClass;
		private bool showExpandCollapse = true;
		private bool showLines = true;
		private string target = "_blank";
        private string nodeImageUrl="~/Utility/ImageGallery/Folder.gif";
        private string nodeNavigateUrl;
        private TreeViewImageSet imageSet;

		public event SelectEventHandler SelectedFolderChanged
		{
			add
			{
				this.SelectedFolderEvent += value;
			}
			remove
			{
				this.SelectedFolderEvent -= value;
			}
		}

		/// <summary>
		/// Raises the public event with this control as sender rather than the TreeView that fired;
		/// the incoming sender is ignored.
		/// </summary>
		private void OnSelectedFolderChanged(object sender, EventArgs e)
		{
			if (this.SelectedFolderEvent != null)
			{
				this.SelectedFolderEvent(this, e);
			}
		}

        public TreeViewImageSet ImageSet
        {
            get { return imageSet; }
            set { imageSet = value; }
        }

        public string NodeImageUrl
        {
            get { return this.nodeImageUrl; }
            set { this.nodeImageUrl = value; }
        }


        public string NodeNavigateUrl
        {
            get { return this.nodeNavigateUrl; }
            set { this.nodeNavigateUrl = value; }
        }

		public string Target
		{
			get
			{
				return this.target;
			}
			set
			{
				this.target = value;
			}
		}

		public bool ShowLines
		{
			get
			{
				return this.showLines;
			}
			set
			{
				this.showLines = value;
			}
		}

		public bool ShowExpandCollapse
		{
			get
			{
				return this.showExpandCollapse;
			}
			set
			{
				this.showExpandCollapse = value;
			}
		}

		public string SelectedNodeCssClass
		{
			get
			{
				return this.selectedNodeCssClass;
			}
			set
			{
				this.selectedNodeCssClass = value;
			}
		}

		public string NoExpandImageUrl
		{
			get
			{
				return this.noExpandImageUrl;
			}
			set
			{
				this.noExpandImageUrl = value;
			}
		}

		public bool NodeWrap
		{
			get
			{
				return this.nodeWrap;
			}
			set
			{
				this.nodeWrap = value;
			}
		}

		public int NodeIndent
		{
			get
			{
				return this.nodeIndent;
			}
			set
			{
				this.nodeIndent = value;
			}
		}

		public string LineImagesFolder
		{
			get
			{
				return this.lineImagesFolder;
			}
			set
			{
				this.lineImagesFolder = value;
			}
		}

		public string LeafNodeCssClass
		{
			get
			{
				return this.leafNodeCssClass;
			}
			set
			{
				this.leafNodeCssClass = value;
			}
		}

		public string HoverNodeCssClass
		{
			get
			{
				return this.hoverNodeCssClass;
			}
			set
			{
				this.hoverNodeCssClass = value;
			}
		}

		public string ExpandImageUrl
		{
			get
			{
				return this.expandImageUrl;
			}
			set
			{
				this.expandImageUrl = value;
			}
		}

		public int ExpandDepth
		{
			get
			{
				return this.expandDepth;
			}
			set
			{
				this.expandDepth = value;
			}
		}

		public string CollapseImageUrl
		{
			get
			{
				return this.collapseImageUrl;
			}
			set
			{
				this.collapseImageUrl = value;
			}
		}

		public string NodeClass
		{
			get
			{
				return this.nodeClass;
			}
			set
			{
				this.nodeClass = value;
			}
		}

		public string RootFolderUrl
		{
			get
			{
				return this.rootFolder;
			}
			set
			{
				this.rootFolder = value;
			}
		}

		/// <summary>
		/// Unlike the base version this does not mark child controls as uncreated, so once the tree
		/// exists this call leaves it unchanged.
		/// </summary>
		protected override void RecreateChildControls()
		{
			this.EnsureChildControls();
		}

		protected override void CreateChildControls()
		{
			// Clearing first keeps a repeated creation from adding a second tree.
			this.Controls.Clear();

			// SelectedFolder lives in this control's view state, so view state must stay enabled
			// for the value to survive postbacks.
			this.EnableViewState = true;

			this.folderTree = new TreeView();
			// Each string setting is copied only when set, so the TreeView keeps its own defaults
			// for null ones; the numeric and boolean settings below are always copied.
			if (this.CssClass != null)
			{
				this.folderTree.CssClass = this.CssClass;
			}

			if (this.NodeClass != null)
			{
				this.folderTree.NodeStyle.CssClass = this.NodeClass;
			}

			if (this.CollapseImageUrl != null)
			{
				this.folderTree.CollapseImageUrl = this.CollapseImageUrl;
			}

			if (this.ExpandImageUrl != null)
			{
				this.folderTree.ExpandImageUrl = this.ExpandImageUrl;
			}

			if (this.HoverNodeCssClass != null)
			{
				this.folderTree.HoverNodeStyle.CssClass = this.HoverNodeCssClass;
			}

			if (this.LeafNodeCssClass != null)
			{
				this.folderTree.LeafNodeStyle.CssClass = this.LeafNodeCssClass;
			}

			if (this.LineImagesFolder != null)
			{
				this.folderTree.LineImagesFolder = this.LineImagesFolder;
			}

			if (this.NoExpandImageUrl != null)
			{
				this.folderTree.NoExpandImageUrl = this.NoExpandImageUrl;
			}

			if (this.SelectedNodeCssClass != null)
			{
				this.folderTree.SelectedNodeStyle.CssClass = this.SelectedNodeCssClass;
			}

			if (this.Target != null)
			{
				this.folderTree.Target = this.Target;
			}

			this.folderTree.ExpandDepth = this.ExpandDepth;
			this.folderTree.NodeIndent = this.NodeIndent;
			this.folderTree.NodeWrap = this.NodeWrap;
			this.folderTree.ShowExpandCollapse = this.ShowExpandCollapse;
			this.folderTree.ShowLines = this.ShowLines;

            folderTree.ImageSet = ImageSet;


			DirectoryInfo root;
			// Only mapping the URL and constructing DirectoryInfo sit in the try; if either
			// throws, the method returns without adding the tree or wiring its event, so the
			// control renders nothing.
			try
			{
				root = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(this.RootFolderUrl));
				
			}
			catch
			{
			    return;
			}

			// The root directory itself gets no node; its subdirectories become the top-level
			// nodes.
			this.TraverseDir(null, root);
            folderTree.SelectedNodeChanged += new EventHandler(folderTree_SelectedNodeChanged);
			this.Controls.Add(this.folderTree);
		}



		private void folderTree_SelectedNodeChanged(object sender, EventArgs e)
		{
			// ValuePath joins node values from the top level down with '/', and each value is the
			// folder name because nodes set only Text. Example: root "/app/gallery" and node
			// "thumbs" under "photos" give "/app/gallery/photos/thumbs".
			SelectedFolder = this.RootFolderUrl + "/" + folderTree.SelectedNode.ValuePath;

			this.OnSelectedFolderChanged(sender, e);
		}

        /// <summary>
        /// Each subdirectory becomes a node under parentNode, or at the tree's top level when
        /// parentNode is null, and its own subdirectories are added beneath it before the next
        /// sibling; recursion depth follows folder depth on disk.
        /// </summary>
        private void TraverseDir(TreeNode parentNode, DirectoryInfo parentDir)
		{
			DirectoryInfo[] children = parentDir.GetDirectories();

			foreach (DirectoryInfo child in children)
			{
                TreeNode node = this.CreateNode(child);
                // Select makes a click post back and fire SelectedNodeChanged, unless CreateNode
                // has given the node a NavigateUrl.
                node.SelectAction = TreeNodeSelectAction.Select;
    
                
				if (parentNode == null)
				{
					this.folderTree.Nodes.Add(node);
				}
				else
				{
					parentNode.ChildNodes.Add(node);
				}

				this.TraverseDir(node, child);
			}
		}

		private TreeNode CreateNode(DirectoryInfo dir)
		{
			TreeNode node = new TreeNode();
            if (NodeImageUrl != null)
            {
                node.ImageUrl = this.NodeImageUrl;
            }

            // Every node gets the same NavigateUrl; the TreeView then renders nodes as links to
            // it, so a click navigates instead of posting back a selection.
            if (this.NodeNavigateUrl != null)
            {
                node.NavigateUrl = this.NodeNavigateUrl;
            }
            

			// Only Text is set, so the node's Value, and thus its segment in ValuePath, is the
			// directory name.
			node.Text = dir.Name;
			return node;
		}

		/// <summary>
		/// Writes the children with no outer tag of its own; CssClass reaches the page only through
		/// the TreeView.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			this.RenderChildren(writer);
		}

		/// <summary>
		/// 呈现服务器控件内容。
		/// </summary>
		/// <param name="writer"></param>
		protected override void RenderChildren(HtmlTextWriter writer)
		{
			if (this.HasControls())
			{
				for (int i = 0; i < this.Controls.Count; i++)
				{
					this.Controls[i].RenderControl(writer);
				}
			}
		}

		/// <summary>
		/// Holds the last selected folder URL; empty until a node has been selected.
		/// </summary>
		public string SelectedFolder
		{
			get
			{
				if (this.ViewState["SelectedFolder"] == null)
				{
					return string.Empty;
				}
				return (string)this.ViewState["SelectedFolder"];
			}
			set
			{
				this.ViewState["SelectedFolder"] = value;
			}
		}
	}
}
