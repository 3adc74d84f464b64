/*
 * Drop-down of products filtered by ProductType and CategoryId, with a leading blank item and an
 * integer-typed SelectedValue. DataBind replaces all items with the result of
 * ProductCatalogManager.GetProducts, so both filters must be set before binding. The filters and
 * NullToDisplay are kept in view state, so they persist across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    public class ProductDropDownList : DropDownList
    {
        public string NullToDisplay
        {
            get
            {
                if (ViewState["nullToDisplay"] == null)
                {
                    return "";
                }
                else
                {
                    return (string)ViewState["nullToDisplay"];
                }
            }
            set
            {
                ViewState["nullToDisplay"] = value;
            }
        }

        #region DataBind
        public override void DataBind()
        {
            // Clearing first makes repeated binds replace the items instead of appending to them.
            Items.Clear();

            // The blank item's empty value is what SelectedValue reports as null.
            Items.Add(new ListItem(NullToDisplay, string.Empty));

            Dictionary<int, string> products = ProductCatalogManager.GetProducts(this.ProductType, this.CategoryId);

            foreach (int key in products.Keys)
            {
                // Item text is the product name; item value is the dictionary key as an invariant
                // integer string.
                Items.Add(new ListItem(products[key], key.ToString(CultureInfo.InvariantCulture)));
            }

            // The dictionary is emptied once its entries have been copied into Items.
            products.Clear();
        }
        #endregion

        #region CategoryId
        public int? CategoryId
        {
            get
            {
                //Load from view state, this value persisted across post backs
                if (ViewState["CategoryId"] == null)
                {
                    // null when never set, and passed to GetProducts unchanged.
                    return null;
                }
                else
                {
                    return (int)ViewState["CategoryId"];
                }
            }
            set
            {
                ViewState["CategoryId"] = value;
            }
        }
        #endregion

        public Lanvoza.Common.ProductType ProductType
        {
            get
            {
                //Load from view state, this value persisted across post backs
                if (ViewState["ProductType"] == null)
                {
                    // Defaults to Hidden when no product type has been set.
                    return Lanvoza.Common.ProductType.Hidden;
                }
                else
                {
                    return (Lanvoza.Common.ProductType)ViewState["ProductType"];
                }
            }
            set
            {
                ViewState["ProductType"] = value;
            }
        }
        #region SelectedValue
        public new int? SelectedValue
        {
            get
            {
                // The blank item, or no selection at all, yields null; otherwise the value is
                // parsed, so "42" becomes 42.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                else
                {
                    return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                if (value.HasValue)
                {
                    // When no item has that value, FindByValue returns null, IndexOf gives -1, and
                    // the selection is cleared.
                    SelectedIndex = Items.IndexOf(Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Assigning null clears the selection.
                    SelectedIndex = -1;
                }
            }
        }
        #endregion


    }
}
