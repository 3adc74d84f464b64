/*
 * Hooks into the application's order-finished event and, for orders whose type is Card, looks up a
 * rechargeable card for each shipped unit and records it against the line item's ID. Init attaches
 * the handler only when the application is non-null; with a null application nothing is subscribed
 * and the handler never runs.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml;

using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class AddCardModule : IHiModule
    {
        public void Init(HiApplication hia, XmlNode node)
        {
            if (hia == null)
                return;

            hia.OrderFinished += new OrderEventHandler(hia_OrderPaid);
        }

        private void hia_OrderPaid(string orderId, IBizObject bizObject, HiEventArgs e)
        {
            IList<LineItemInfo> lineItem = Order.GetOrderLineItems(orderId);
            OrderInfo info=Order.GetOrderInfo(orderId);

            if (info.OrderType == OrderType.Card)
            {
                foreach (LineItemInfo item in lineItem)
                {
                    // One lookup per unit of ShipmentQuantity: a line item with ShipmentQuantity 3
                    // makes three GetRechargeableCard calls, and a null result just skips that
                    // unit.
                    for (int i = 0; i < item.ShipmentQuantity; i++)
                    {

                        RechargeableCardInfo card = OrderDataProvider.Instance().GetRechargeableCard(item.ProductId);
                        if (card != null)
                        {
                            //插入取卡记录
                            OrderDataProvider.Instance().SetCardToTakeCardRecord(card, item.ItemId);
                        }
                    }
                }
            }
        }
    }
}
