/*
 * Fills a drop-down with the suppliers from ProductCatalogManager.GetSuppliers behind an
 * empty-valued placeholder, and exposes the chosen supplier's ID as a nullable int in which null
 * means none.
 */
using System.Globalization;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lanvoza.Common;



namespace Lanvoza.Backstage.Controls
{
    public class SupplierDropDownList: DropDownList
    {
        /// <summary>
        /// The text is kept in ViewState, so a value set on one request survives postbacks. If it
        /// was never set, it reads as an empty string.
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                if(this.ViewState["nullToDisplay"] == null)
                {
                    return "";
                }
                return (string)this.ViewState["nullToDisplay"];
            }
            set
            {
                this.ViewState["nullToDisplay"] = value;
            }
        }


        public override void DataBind()
        {
            this.Items.Clear();
            // The placeholder is always added first, so null can always be selected and the list
            // never opens on a supplier.
            this.Items.Add(new ListItem(NullToDisplay, string.Empty));

            IList<SupplierInfo> inf = ProductCatalogManager.GetSuppliers();

            foreach (SupplierInfo vendor in inf)
            {
                this.Items.Add(new ListItem(vendor.Name, vendor.SupplierId.ToString(CultureInfo.InvariantCulture)));
            }
            // The list that GetSuppliers returned is emptied once its entries have been copied
            // into Items.
            inf.Clear();


        }

        /// <summary>
        /// 获取或设置所选的供应商
        /// </summary>
        public int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    // Both the placeholder and the first item the list falls back to when nothing
                    // is chosen have an empty value, so both give null.
                    return null;
                }

                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                if (value != null)
                {
                    base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Clearing the selection makes the list report the placeholder again, so
                    // reading the value back yields null.
                    base.SelectedIndex = -1;
                }
            }
        }
    }
}
