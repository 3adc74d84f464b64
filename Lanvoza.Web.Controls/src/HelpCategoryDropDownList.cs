/*
 * Fills a nullable-int drop-down with the help categories under the --请选择-- prompt given to the
 * base, each item showing the HTML-decoded name and carrying the category id as its value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The help categories (Articles.GetHelpCategorys), in their display order.
    /// </summary>
    public class HelpCategoryDropDownList : NullableIntDropDownList
    {
        public HelpCategoryDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            foreach (HelpCategoryInfo category in Articles.GetHelpCategorys())
            {
                // Categories with no id are skipped, since the item value has to be that id.
                if (category.CategoryId.HasValue)
                {
                    this.Items.Add(new ListItem(Globals.HtmlDecode(category.Name), category.CategoryId.Value.ToString(CultureInfo.InvariantCulture)));
                }
            }
        }
    }
}
