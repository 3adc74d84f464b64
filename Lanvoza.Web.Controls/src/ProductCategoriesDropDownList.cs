/*
 * Fills a NullableIntDropDownList, whose first item text goes to the base constructor, by walking
 * the one DataTable from ProductCatalog.GetCategories depth first. AddChildren scans every row for
 * each parent it visits.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The product categories as a tree (ProductCatalog.GetCategories): each category follows its parent,
    /// indented by its depth, siblings in display order.
    /// </summary>
    public class ProductCategoriesDropDownList : NullableIntDropDownList
    {
        public ProductCategoriesDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            DataTable categories = ProductCatalog.GetCategories();
            // A null table adds no category items.
            if (categories != null)
            {
                this.AddChildren(categories, null, 0);
            }
        }

        private void AddChildren(DataTable categories, int? parentId, int depth)
        {
            foreach (DataRow row in categories.Rows)
            {
                int? parent = (row["ParentCategoryId"] == DBNull.Value) ? null : new int?(Convert.ToInt32(row["ParentCategoryId"], CultureInfo.InvariantCulture));
                // A ParentCategoryId of 0 counts as top level just like DBNull, so both match the
                // initial parentId of null.
                if (parent == 0)
                {
                    parent = null;
                }
                if (parent != parentId)
                {
                    continue;
                }
                int categoryId = Convert.ToInt32(row["CategoryId"], CultureInfo.InvariantCulture);
                // A category that names itself as its own ancestor would loop forever.
                if ((categoryId == parentId) || (depth > 20))
                {
                    continue;
                }
                StringBuilder text = new StringBuilder();
                // Each depth level adds two ideographic spaces (U+3000), e.g. depth 2 puts four
                // before the name.
                for (int i = 0; i < depth; i++)
                {
                    text.Append("\u3000\u3000");
                }
                text.Append(Globals.HtmlDecode((string) row["Name"]));
                this.Items.Add(new ListItem(text.ToString(), categoryId.ToString(CultureInfo.InvariantCulture)));
                // Recurses with this row as the parent. The depth check above stops any longer
                // cycle, because nothing deeper than depth 20 is added (21 levels in all).
                this.AddChildren(categories, categoryId, depth + 1);
            }
        }
    }
}
