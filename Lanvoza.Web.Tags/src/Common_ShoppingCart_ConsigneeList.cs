/*
 * Fills a RadioButtonList with the current user's shipping addresses and exposes the selection as
 * an int id. DataBind adds one item per address, with the ShippingId as the item's value, and
 * SelectedValue converts between that text value and an int.
 */
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_ConsigneeList : RadioButtonList
    {
        public const string TagID = "radl_Common_ShoppingCart_ConsigneeList";

        public override void DataBind()
        {
            // Items are appended without clearing the list, so calling DataBind twice lists each
            // address twice.
            IList<ShippingAddressInfo> shippingAddresss = Accounts.GetShippingAddress(HiContext.Current.User.UserId);
            foreach (ShippingAddressInfo shippingAddress in shippingAddresss)
            {
                // The item text is the Address followed by the ShipTo name in parentheses, and the
                // value is ShippingId formatted in the invariant culture, so 12 becomes "12".
                base.Items.Add(new ListItem(shippingAddress.Address + "(收货人：" + shippingAddress.ShipTo + ")", shippingAddress.ShippingId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// 获取或设置控件选定项的值
        /// <example>
        /// <code>
        /// int value = _radlConsigneeList.SelectedValue;
        /// _radlConsigneeList.SelectedValue = 1;
        /// </code>
        /// </example>
        /// </summary>
        public new int SelectedValue
        {
            // With nothing selected, the base value is an empty string and int.Parse throws a
            // FormatException.
            get { return int.Parse(base.SelectedValue, System.Globalization.CultureInfo.InvariantCulture); }
            // If no item has this value, FindByValue returns null, IndexOf returns -1, and the
            // selection is cleared.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture))); }
        }

        /// <summary>
        /// 获取控件TagID
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_ConsigneeList()
        {
            base.ID = TagID;
        }

        

    }
}
