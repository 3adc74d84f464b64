/*
 * Fills a NullableIntDropDownList, after its prompt text, with the brands from
 * ProductCatalog.GetBrandCategories: BrandName HTML-decoded as text and BrandId as value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The brands (ProductCatalog.GetBrandCategories), in their display order.
    /// </summary>
    public class BrandCategoriesDropDownList : NullableIntDropDownList
    {
        public BrandCategoriesDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            DataTable brands = ProductCatalog.GetBrandCategories(true, false);
            // A null table leaves only the items the base added.
            if (brands == null)
            {
                return;
            }
            foreach (DataRow row in brands.Rows)
            {
                // BrandId goes through Convert.ToInt32, so the value is plain integer text
                // whatever the column's numeric type.
                this.Items.Add(new ListItem(Globals.HtmlDecode((string) row["BrandName"]), Convert.ToInt32(row["BrandId"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
