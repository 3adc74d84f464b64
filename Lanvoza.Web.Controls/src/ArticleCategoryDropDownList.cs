/*
 * Fills a NullableIntDropDownList, after the prompt text given to its base, with one item per
 * article category: the HTML-decoded name as text and CategoryId in invariant culture as value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The article categories (Articles.GetMainArticleCategories), in their display order.
    /// </summary>
    public class ArticleCategoryDropDownList : NullableIntDropDownList
    {
        public ArticleCategoryDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            foreach (ArticleCategoryInfo category in Articles.GetMainArticleCategories())
            {
                this.Items.Add(new ListItem(Globals.HtmlDecode(category.Name), category.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
