/*
 * Offers the order states as a filter list, storing each OrderStatus member's integer as the item
 * value, and converts the selection back to the enum in the typed SelectedValue.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The states of an older order (Lanvoza.Common.OrderStatus) to filter by; "所有订单" (AllStatus) first.
    /// </summary>
    public class OrderStatusDropDownList : DropDownList
    {
        public OrderStatusDropDownList()
        {
            // Items appear in this order, so AllStatus is first and is the one a DropDownList
            // reports when nothing has been selected.
            this.Add("所有订单", OrderStatus.AllStatus);
            this.Add("等待卖家确认", OrderStatus.WAIT_SELLER_CONFIRM_TRADE);
            this.Add("等待买家付款", OrderStatus.WAIT_BUYER_PAY);
            this.Add("等待卖家发货", OrderStatus.WAIT_SELLER_SEND_GOODS);
            this.Add("配货中", OrderStatus.PREPARE_GOODS);
            this.Add("卖家已发货", OrderStatus.WAIT_BUYER_CONFIRM_GOODS);
            this.Add("买家申请退款", OrderStatus.BUYER_REFUND);
            this.Add("退款关闭", OrderStatus.REFUND_CLOSED);
            this.Add("退款成功", OrderStatus.REFUND_SUCCESS);
            this.Add("交易关闭", OrderStatus.TRADE_CLOSED);
            this.Add("交易成功", OrderStatus.TRADE_FINISHED);
        }

        private void Add(string text, OrderStatus status)
        {
            this.Items.Add(new ListItem(text, ((int) status).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The chosen state; AllStatus when nothing valid is chosen.
        /// </summary>
        public new OrderStatus SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    // Any text that parses as an integer is cast to OrderStatus; only an empty or
                    // non-numeric value falls back to AllStatus.
                    return (OrderStatus) value;
                }
                return OrderStatus.AllStatus;
            }
            set
            {
                // Clearing first means a status with no item leaves nothing selected, after which
                // the getter reads the first item and so returns AllStatus.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
