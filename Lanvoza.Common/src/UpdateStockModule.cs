/*
 * When attached to a non-null application, runs on each OrderPaid event and asks the order data
 * provider to update stock for that order ID; the other event arguments are ignored.
 */
using Lanvoza.SystemServices;
using System.Xml;

namespace Lanvoza.Common
{
    public class UpdateStockModule : IHiModule
    {
        public void Init(HiApplication hia, XmlNode node)
        {
            if (hia == null)
                return;

            hia.OrderPaid += new OrderEventHandler(hia_OrderPaid);
        }

        private void hia_OrderPaid(string orderId, IBizObject bizObject, HiEventArgs e)
        {
            OrderDataProvider.Instance().UpdateOrderStock(orderId);
        }


    }
}
