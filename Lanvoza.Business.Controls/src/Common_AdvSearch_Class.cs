/*
 * Fills a drop-down by walking the category tree depth-first from the main categories. DataBind
 * clears the items and adds the all-categories item with an empty value. AddCategories then adds
 * each category and recurses into its subcategories one level deeper. The typed SelectedValue maps
 * the empty value to null and any other value to its category id, both when reading and when
 * choosing an item. The ID is fixed to TagID, so lookups by that name always match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Category choice of the advanced search: every category under its parent, indented by depth,
    /// after a first item that stands for all categories (SelectedValue null). Fills itself on the
    /// first load; the items then stay in view state.
    /// </summary>
    public class Common_AdvSearch_Class : DropDownList
    {
        public const string TagID = "drop_Common_AdvSearch_Class";

        /// <summary>
        /// Text of the first item; its value is the empty string, which SelectedValue reads as
        /// null.
        /// </summary>
        private string nullToDisplay = "所有分类";

        public Common_AdvSearch_Class()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments to ID are discarded, so the control always keeps TagID.
            set
            {
            }
        }

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                this.DataBind();
            }
        }

        public override void DataBind()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem(NullToDisplay, string.Empty));
            this.AddCategories(ProductCatalog.GetMainCategories(), 0);
        }

        private void AddCategories(IList<CategoryInfo> categories, int depth)
        {
            foreach (CategoryInfo category in categories)
            {
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < depth; i++)
                {
                    // Each depth level adds two ideographic spaces (U+3000) before the name; e.g.
                    // depth 2 gives four spaces.
                    text.Append("\u3000\u3000");
                }
                text.Append(category.Name);
                // Values are written with the invariant culture so the SelectedValue getter can
                // parse them back the same way.
                this.Items.Add(new ListItem(text.ToString(), category.CategoryId.ToString(CultureInfo.InvariantCulture)));
                // A category listed as its own child would loop forever.
                if (depth < 20)
                {
                    IList<CategoryInfo> children = new List<CategoryInfo>();
                    foreach (CategoryInfo child in ProductCatalog.GetSubCategories(category.CategoryId))
                    {
                        // Dropping a child whose id equals its parent's stops the direct
                        // self-reference; the depth limit of 20 bounds longer cycles.
                        if (child.CategoryId != category.CategoryId)
                        {
                            children.Add(child);
                        }
                    }
                    this.AddCategories(children, depth + 1);
                }
            }
        }

        /// <summary>
        /// The chosen category id; null for all categories.
        /// </summary>
        public new int? SelectedValue
        {
            get
            {
                int value;
                // The all-categories item's empty value fails to parse, so it reads as null.
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                // Clearing the selection first means an id with no matching item leaves no item
                // marked selected, rather than keeping the old one.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
