/*
 * A drop-down of the catalog's main categories that exposes the selection as a nullable integer
 * id. DataBind rebuilds the items with a blank first entry, and SelectedValue maps that blank
 * entry to null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
    public class MainCategoryDropDownList : DropDownList
    {
        private string nullToDisplay = "";

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        /// <summary>
        /// Replaces the items directly and never calls the base DataBind, so any DataSource
        /// assigned to the list is ignored.
        /// </summary>
        public override void DataBind()
        {
            this.Items.Clear();
            // The leading item has an empty value, so choosing it reads back as null through
            // SelectedValue.
            this.Items.Add(new ListItem(NullToDisplay, string.Empty));
            IList<CategoryInfo> categories = ProductCatalog.GetMainCategories();
            foreach (CategoryInfo category in categories)
            {
                // Ids are written with the invariant culture so that they parse back consistently
                // in SelectedValue.
                this.Items.Add(new ListItem(category.Name, category.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
            categories.Clear();
        }

        public int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                    return null;
                // A non-empty value that is not an integer makes int.Parse throw.
                return int.Parse(base.SelectedValue);
            }

            set
            {
                // Setting 7 selects the item whose value is 7. If no item has that value,
                // FindByValue returns null, IndexOf gives -1 and the selection is cleared.
                if (value != null)
                    this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                else
                    this.SelectedIndex = -1;
            }
        }
    }
}
