/*
 * Fills a drop-down with suppliers, always led by an empty-valued item, and exposes the selected
 * supplier id as a nullable integer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Represents a Control that displays the suppliers
    /// </summary>
    public class SupplierDropDownList : DropDownList
    {
        /// <summary>
        /// Kept in ViewState so the label survives postbacks; an unset label reads as an empty
        /// string.
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                if (this.ViewState["nullToDisplay"] == null)
                    return "";
                else
                    return (string)this.ViewState["nullToDisplay"];
            }
            set { this.ViewState["nullToDisplay"] = value; }
        }

        public override void DataBind()
        {
            this.Items.Clear();

            this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            int totalRecords = 0;
            // Reads a single page of up to 10000 suppliers.
            IList<SupplierInfo> list = ProductCatalog.GetSuppliers(1, 10000, out totalRecords);
            foreach (SupplierInfo supplier in list)
            {
                // Names are HTML-decoded for display, and ids are written with the invariant
                // culture so the getter can parse them back.
                this.Items.Add(new ListItem(Globals.HtmlDecode(supplier.Name), supplier.SupplierId.ToString(CultureInfo.InvariantCulture)));
            }

            list.Clear();
        }

        /// <remarks>
        /// Modify  2008-1-22 for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public int? SelectedValue
        {
            get
            {
                // The leading item's empty value, or no selection, reads as null.
                if (string.IsNullOrEmpty(base.SelectedValue))
                    return null;

                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }

            set
            {
                // Null clears the selection; an id with no item also ends at -1, through the null
                // that FindByValue returns.
                if (value.HasValue)
                    base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                else
                    base.SelectedIndex = -1;
            }
        }
    }
}
