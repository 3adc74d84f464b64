namespace Lanvoza.Web.Controls
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The signed-in user's saved shipping addresses (Accounts.GetShippingAddress), one per line:
    /// the address with its consignee; Value is the address's ShippingId.
    /// </summary>
    public class ShipppingAddressRadioButtonList : RadioButtonList
    {
        public override void DataBind()
        {
            this.Items.Clear();
            foreach (ShippingAddressInfo address in Accounts.GetShippingAddress(HiContext.Current.User.UserId))
            {
                this.Items.Add(new ListItem(address.Address + "(收货人：" + address.ShipTo + ")", address.ShippingId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The chosen ShippingId, 0 when none is chosen; setting an id that is not listed selects nothing.
        /// </summary>
        public new int SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return 0;
            }
            set
            {
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
