/*
 * Saves an order through the data provider's UpdateOrderInfo, passing null as its second argument.
 */
namespace Lanvoza.SalesManagement.Components
{
    public sealed class OrderProcessor
    {
        private OrderProcessor()
        {
        }

        public static bool SaveOrderInfo(OrderInfo order)
        {
            return OrderProcessorDataProvider.Instance().UpdateOrderInfo(order, null);
        }
    }
}
