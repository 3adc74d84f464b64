/*
 * Drop-down of product lists from ProductCatalogManager.GetProductLists, with an optional leading
 * blank item. AllowNull and NullToDisplay are plain fields, not view state, so they must be set on
 * every request before DataBind.
 */
using System;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    public class ProductListDropDownList : DropDownList
    {
        /// <summary>
        /// Defaults to true, so a blank item is added unless this is turned off.
        /// </summary>
        private bool allowNull = true;

        private string nullToDisplay = "";

        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        #region DataBind
        public override void DataBind()
        {
            Items.Clear();

            // With AllowNull false there is no blank item, and the first product list becomes the
            // default selection.
            if (AllowNull)
            {
                Items.Add(new ListItem(NullToDisplay, string.Empty));
            }

            foreach (Lanvoza.Common.ProductListInfo pl in ProductCatalogManager.GetProductLists())
            {
                // Item text is the list name; item value is the ProductListId.
                Items.Add(new ListItem(pl.ListName, pl.ProductListId.ToString()));
            }
        }
        #endregion

        #region SelectedValue
        public new int SelectedValue
        {
            get
            {
                // Parses the selected value directly; when the blank item is selected the value is
                // empty and int.Parse throws a FormatException.
                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // An id with no matching item gives IndexOf -1, which clears the selection.
                SelectedIndex = Items.IndexOf(Items.FindByValue(value.ToString(CultureInfo.InvariantCulture)));
            }
        }
        #endregion
    }
}
