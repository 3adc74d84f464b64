/*
 * Drop-down list of shipping areas, filled on DataBind from Order.GetShippingAreas, with an
 * optional blank first item. SelectedValue converts between the selected string and a nullable
 * area id, and the blank item's empty value stands for null.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI.WebControls;

    public class AreasDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay = "";

        public override void DataBind()
        {
            base.Items.Clear();
            // The blank item must be added first, before the areas, so that it sits at index 0 and
            // its empty value maps to a null SelectedValue.
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            IList<ShippingAreaInfo> shippingAreas = Order.GetShippingAreas();
            foreach (ShippingAreaInfo info in shippingAreas)
            {
                // The item value is AreaId as text; for example, area 12 gives "12", which the
                // getter parses back to 12.
                base.Items.Add(new ListItem(info.Name, info.AreaId.ToString()));
            }
        }

        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
            }
        }

        public int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                // Only strings written by DataBind reach this point, so each one is an area id.
                return new int?(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));
            }
            set
            {
                if (value.HasValue)
                {
                    base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Passing null clears the selection instead of picking the blank item.
                    base.SelectedIndex = -1;
                }
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }
    }
}
