/*
 * Hyperlink to a "more products" page. Type selects a product subject and CategoryId a category.
 * Depending on which are set, Render points the link either at the category's own page or at a
 * search-result URL with a subject filter added.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_DefaultGoodMore : HyperLink
    {
        private int type;
        private int? categoryId;

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            string subjectQuery = string.Empty;
            // Types 1 to 4 map to the Recommended, SpecialOffer, Hotsale and Latest subject
            // filters. Any other value leaves the query empty.
            if (Type == 1)
            {
                subjectQuery = "&" + string.Format("SubjectType={0}", "Recommended|");
            }
            else if (Type == 2)
            {
                subjectQuery = "&" + string.Format("SubjectType={0}", "SpecialOffer|");
            }
            else if (Type == 3)
            {
                subjectQuery = "&" + string.Format("SubjectType={0}", "Hotsale|");
            }
            else if (Type == 4)
            {
                subjectQuery = "&" + string.Format("SubjectType={0}", "Latest|");
            }
            // The category page is used only when a category is set and no subject type applies.
            // If that category is not found, NavigateUrl stays as it was.
            if (categoryId != null && string.IsNullOrEmpty(subjectQuery))
            {
                CategoryInfo category = ProductCatalog.GetCategory(Globals.SafeInt(categoryId.ToString(), 0));
                if (category != null)
                {
                    NavigateUrl = Globals.GetSiteUrls().SubCategory(category.CategoryId, category.RewriteName);
                }
            }
            else
            {
                // Example: Type 2 with CategoryId 5 gives the search URL built for category 5,
                // followed by "&SubjectType=SpecialOffer|".
                NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", string.Empty, CategoryId) + subjectQuery;
            }
            base.Render(writer);
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public int? CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
    }
}
