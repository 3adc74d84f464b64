/*
 * Drop-down list of main article categories, rebuilt on each DataBind from
 * Article.GetMainArticleCategories with a blank first item. The selection is exposed as a nullable
 * category id.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class ArticleCategoryDropDownList : DropDownList
    {
        public override void DataBind()
        {
            base.Items.Clear();
            // The blank first item has an empty value, is always present, and reads back as a null
            // category.
            base.Items.Add(new ListItem(string.Empty, string.Empty));
            IList<ArticleCategoryInfo> mainArticleCategories = Article.GetMainArticleCategories();
            foreach (ArticleCategoryInfo info in mainArticleCategories)
            {
                base.Items.Add(new ListItem(info.Name, info.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
            // The returned list is cleared only after its names and ids have been copied into
            // items.
            mainArticleCategories.Clear();
        }

        public int? SelectedValue
        {
            get
            {
                // An empty value from the blank item becomes null, so callers can tell "no
                // category" apart from an id.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return new int?(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));
            }
            set
            {
                if (value.HasValue)
                {
                    base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    base.SelectedIndex = -1;
                }
            }
        }
    }
}
