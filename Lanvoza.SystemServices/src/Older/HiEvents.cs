/*
 * Static entry points that pass order and product events on to the HiApplication singleton, one
 * Execute method per event, with the arguments handed over unchanged.
 */
namespace Lanvoza.SystemServices
{
    /// <summary>
    /// Raises the application events (HiApplication) that the modules of the configuration file
    /// subscribe to.
    /// </summary>
    public static class HiEvents
    {
        /// <summary>
        /// Each method looks up HiApplication.Instance() on every call and adds no checks of its
        /// own, so null arguments and any exception raised further on reach the caller as they are.
        /// </summary>
        public static void OrderPaid(string orderId, IBizObject order)
        {
            HiApplication.Instance().ExecuteOrderPaid(orderId, order);
        }

        public static void OrderFinished(string orderId, IBizObject order)
        {
            HiApplication.Instance().ExecuteOrderFinished(orderId, order);
        }

        public static void ViewProduct(IBizObject product)
        {
            HiApplication.Instance().ExecuteViewProduct(product);
        }

        public static void ProductStockUpdate(IBizObject product)
        {
            HiApplication.Instance().ExecuteProductStockUpdate(product);
        }

        public static void ProductUpdate(IBizObject product)
        {
            HiApplication.Instance().ExecuteProductUpdate(product);
        }
    }
}
