/*
 * A radio list of the signed-in user's saved shipping addresses. Each item shows the HTML-encoded
 * address and recipient, with the shipping id as its value, and the selection is exposed as an
 * int.
 */
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class ShipppingAddressRadioButtonList : RadioButtonList
    {
        public override void DataBind()
        {
            // Items are appended to any already in the list, and base.DataBind is not called.
            IList<ShippingAddressInfo> addresslist = UserControlPanel.GetShippingAddress(HiContext.Current.User.UserId);
            foreach (ShippingAddressInfo item in addresslist)
            {
                this.Items.Add(new ListItem(Globals.HtmlEncode(item.Address) + "(收货人：" + Globals.HtmlEncode(item.ShipTo) + ")", item.ShippingId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        public new int SelectedValue
        {
            get
            {
                // An item must be selected: with none, base.SelectedValue is empty and int.Parse
                // throws.
                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // An id not in the list makes FindByValue return null and IndexOf return -1, which
                // clears the selection.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture)));
            }
        }
       
    }
}
