/*
 * Stores each OrderStatusForSearch member's integer as an item value and converts the selection to
 * and from the enum, the same pattern the other typed lists here use.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The order states the admin order list filters by (OrderStatusForSearch); "所有订单" first.
    /// </summary>
    public class OrderStautsForSearchDropDownList : DropDownList
    {
        public OrderStautsForSearchDropDownList()
        {
            // All comes first, so it is what a fresh list reports as selected and also what the
            // getter returns after the setter has cleared the selection.
            this.Add("所有订单", OrderStatusForSearch.All);
            this.Add("未付款", OrderStatusForSearch.NotPay);
            this.Add("未付款，已关闭", OrderStatusForSearch.NotPayAndCanceled);
            this.Add("未付款，已打包", OrderStatusForSearch.NotPayPacking);
            this.Add("未付款，已发货", OrderStatusForSearch.NotPayYetShip);
            this.Add("已付款，待发货", OrderStatusForSearch.YetPayNotShip);
            this.Add("已付款，已打包", OrderStatusForSearch.YetPayPacking);
            this.Add("已付款，已发货", OrderStatusForSearch.YetPayYetShip);
            this.Add("交易成功", OrderStatusForSearch.Successed);
            this.Add("已申请退款", OrderStatusForSearch.Requested);
            this.Add("拒绝退款", OrderStatusForSearch.Reject);
            this.Add("已退款", OrderStatusForSearch.Refund);
        }

        private void Add(string text, OrderStatusForSearch status)
        {
            // Formatted with the invariant culture, the same way the getter's TryParse reads it,
            // so each item's value parses back to the member it was made from.
            this.Items.Add(new ListItem(text, ((int) status).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The chosen state; All when nothing valid is chosen.
        /// </summary>
        public new OrderStatusForSearch SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (OrderStatusForSearch) value;
                }
                return OrderStatusForSearch.All;
            }
            set
            {
                this.SelectedIndex = -1;
                // FindByValue needs the exact string, so the value is formatted the same invariant
                // way as when the item was added; a status with no item finds nothing and leaves
                // nothing selected.
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
