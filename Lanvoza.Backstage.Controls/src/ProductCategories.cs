/*
 * Shows the product category hierarchy as a tree in the admin area and acts on the checked
 * category. AttachChildControls wires the four link buttons. On the first request only, it builds
 * the tree from the main categories, recursively querying each one's children. On postbacks the
 * TreeView restores its nodes from view state. Edit and displace redirect to another admin page
 * with the first checked node's category ID. Delete removes the category, deletes its icon image
 * and rebuilds the tree.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;        
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.Collections.Generic;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 商品分类控件
    /// </summary>
    [PrivilegeCheck(Resource.Web_ProductCategories)]
    [ParseChildren(true)]
    public class ProductCategories : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Node values hold category IDs as invariant-culture strings, which the handlers read back
        /// with Globals.SafeInt.
        /// </summary>
        TreeView treeProductCategories;
        LinkButton lkDeleteCategory;
        LinkButton lkEditCatetgories;
        LinkButton lkDisplaceCategory;
        LinkButton lkOpenTree;
        /// <summary>
        /// Working node used only while BindCateGory builds the top level.
        /// </summary>
        TreeNode treeNode = null;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductCategories.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            treeProductCategories = this.FindControl("treeProductCategories") as TreeView;
            lkDeleteCategory = this.FindControl("lkDeleteCategory") as LinkButton;
            lkEditCatetgories = this.FindControl("lkEditCatetgories") as LinkButton;
            lkDisplaceCategory = this.FindControl("lkDisplaceCategory") as LinkButton;

            lkOpenTree = this.FindControl("lkOpenTree") as LinkButton;

            lkDeleteCategory.Click += new EventHandler(lkDeleteCategory_Click);
            lkEditCatetgories.Click += new EventHandler(lkEditCatetgories_Click);
            lkDisplaceCategory.Click += new EventHandler(lkDisplaceCategory_Click);
            lkOpenTree.Click += new EventHandler(lkOpenTree_Click);

            // Binding only on the first request keeps postbacks from adding a second copy of every
            // node to the tree restored from view state.
            if (!Page.IsPostBack)
            {
                BindCateGory();
            }
        }

        void lkOpenTree_Click(object sender, EventArgs e)
        {
            treeProductCategories.ExpandAll();
        }

        void lkDisplaceCategory_Click(object sender, EventArgs e)
        {
            // Only the first checked node is used, and any others are ignored. With none checked,
            // a message is shown and no redirect happens. The edit and delete handlers follow the
            // same rule.
            if (treeProductCategories.CheckedNodes.Count <= 0)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DisplaceNoCheck") as string, false, true);
                return;
            }
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_displaceCategory", new object[] { treeProductCategories.CheckedNodes[0].Value }));
        }

        void lkEditCatetgories_Click(object sender, EventArgs e)
        {
            if (treeProductCategories.CheckedNodes.Count <= 0)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_EditNoCheck") as string, false, true);
                return;
            }
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_editproductCategory", new object[] { treeProductCategories.CheckedNodes[0].Value }));
        }

        void lkDeleteCategory_Click(object sender, EventArgs e)
        {
            if (treeProductCategories.CheckedNodes.Count <= 0)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteNoCheck") as string, false, true);
                return;
            }
            // The category is read before deletion because its IconUrl is still needed to remove
            // the icon once the record is gone.
            CategoryInfo temp = ProductCatalog.GetCategory(Globals.SafeInt(treeProductCategories.CheckedNodes[0].Value, 0));
            CategoryActionStatus status = ProductCatalogManager.DeleteCategory(Globals.SafeInt(treeProductCategories.CheckedNodes[0].Value, 0));
            // HaveChild and HaveProducts refuse deletion of a category that still has
            // subcategories or products. Any other non-success status gets the generic
            // unknown-error message.
            switch (status)
            {
                case CategoryActionStatus.Success:
                    if (!String.IsNullOrEmpty(temp.IconUrl))
                    {
                        HiUploader.DeleteImage(temp.IconUrl);
                    }
                    // The nodes are cleared first because BindCateGory only adds nodes and would
                    // otherwise duplicate the whole tree.
                    treeProductCategories.Nodes.Clear();
                    this.BindCateGory();
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_Success") as string, true);
                    break;

                case CategoryActionStatus.HaveChild:
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbid") as string, false, true);
                    break;

                case CategoryActionStatus.HaveProducts:
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbidProducts") as string, false, true);
                    break;
                default:
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_UnKnowError") as string, false);
                    break;
            }

        }

        /// <summary>
        /// 绑定商品分类
        /// </summary>
        private void BindCateGory()
        {
            // Each main category becomes a root node, and TraversalNode fills its whole subtree
            // before the node is added to the tree.
            foreach (CategoryInfo category in ProductCatalog.GetMainCategories())
            {
                treeNode = new TreeNode();
                treeNode.Text = category.Name;
                treeNode.Value = category.CategoryId.ToString(CultureInfo.InvariantCulture);
                TraversalNode(category, treeNode);
                treeProductCategories.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// 递归绑定叶子节点
        /// </summary>
        private void TraversalNode(CategoryInfo category, TreeNode _treeNode)
        {
            // Walks the tree depth-first: each child is attached to its parent node and then
            // expanded in turn, with one SearchCategories call per category. For main category A
            // with children B and C, where B has child D, the result is A containing B (containing
            // D) and C. A category with no children ends the recursion.
            TreeNode node = null;
            CategoryQuery query = new CategoryQuery(string.Empty, category.CategoryId);
            IList<CategoryInfo> categories = ProductCatalog.SearchCategories(query, CategorySearchType.Child);
            if (categories.Count == 0)
            {
                return;
            }
            else
            {
                foreach (CategoryInfo temp in categories)
                {
                    node = new TreeNode();
                    node.Text = temp.Name;
                    node.Value = temp.CategoryId.ToString(CultureInfo.InvariantCulture);
                    _treeNode.ChildNodes.Add(node);
                    TraversalNode(temp, node);
                }
            }
        }

    }
}
