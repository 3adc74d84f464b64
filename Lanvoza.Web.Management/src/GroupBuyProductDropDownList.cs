/*
 * A drop-down of the products returned by GetGroupBuyProducts, with an empty-valued "please
 * choose" entry first. SelectedValue is exposed as a nullable int, so choosing that entry, or
 * having no selection, reads as null.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Globalization;
using Lanvoza.Commodities.Components;
using Lanvoza.Promotions.Components;
using System.Data;

namespace Lanvoza.Web.Management
{
    public class GroupBuyProductDropDownList : DropDownList
    {
        /// <summary>
        /// The list is cleared before it is filled, so calling DataBind again does not duplicate
        /// items. The product list comes from a default-constructed ProductQuery.
        /// </summary>
        public override void DataBind()
        {
            this.Items.Clear();
            ProductQuery query = new ProductQuery();
            DataTable dt = Lanvoza.Commodities.Components.ProductCatalog.GetGroupBuyProducts(query);
            this.Items.Add(new ListItem("--请选择--", string.Empty));
            foreach (DataRow row in dt.Rows)
            {
                this.Items.Add(new ListItem(row["ProductName"].ToString(), row["ProductId"].ToString()));
            }
        }

        public new int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return int.Parse(base.SelectedValue);
            }
            set
            {
                if (value.HasValue)
                {
                    // FindByValue returns null when no item has that value, and IndexOf(null) is
                    // -1. Setting 42 with no "42" item therefore clears the selection, the same as
                    // setting null.
                    base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    base.SelectedIndex = -1;
                }
            }
        }
    }
}
