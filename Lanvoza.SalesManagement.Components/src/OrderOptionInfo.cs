/*
 * Holds one chosen order option as a serializable record. SaveOptions in the order data provider
 * writes these fields one-to-one into Lanvoza_OrderOptions, except OrderId, which it takes from
 * the order instead.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单选项：下单时从某个订单可选项列表中选中的一项及其调整的金额
    /// </summary>
    [System.Serializable]
    public class OrderOptionInfo
    {
        public string OrderId { get; set; }

        public int LookupListId { get; set; }

        public int LookupItemId { get; set; }

        public string ListDescription { get; set; }

        public string ItemDescription { get; set; }

        public decimal AdjustedPrice { get; set; }

        public string CustomerTitle { get; set; }

        public string CustomerDescription { get; set; }
    }
}
