/*
 * Radio list of the current member's shipping addresses. DataBind rebuilds it from the user's id,
 * and the typed SelectedValue converts between item values and address ids. The ID stays TagID
 * whatever is assigned.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 购物流程中当前会员的收货地址列表
    /// </summary>
    public class Common_ShoppingCart_ConsigneeList : RadioButtonList
    {
        public const string TagID = "radl_Common_ShoppingCart_ConsigneeList";

        public Common_ShoppingCart_ConsigneeList()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        /// <summary>
        /// 列出当前会员的收货地址，项的值为收货地址编号
        /// </summary>
        public override void DataBind()
        {
            base.Items.Clear();
            IList<ShippingAddressInfo> shippingAddresses = UserControlPanel.GetShippingAddress(HiContext.Current.User.UserId);
            foreach (ShippingAddressInfo shippingAddress in shippingAddresses)
            {
                // Each item shows the address followed by the recipient in parentheses; its value
                // is the address id in invariant digits.
                base.Items.Add(new ListItem(shippingAddress.Address + "(收货人：" + shippingAddress.ShipTo + ")", shippingAddress.ShippingId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// 选中的收货地址编号
        /// </summary>
        public new int SelectedValue
        {
            get
            {
                // With nothing selected the base value is an empty string, and int.Parse throws a
                // FormatException.
                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // An id not in the list makes FindByValue return null and IndexOf give -1, which
                // clears the selection.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
