namespace Lanvoza.Common
{
    /// <summary>
    /// Values are explicitly 1 to 3; 0 is undefined.
    /// </summary>
    public enum SaleStatisticsType
    {
        SaleCounts = 1,
        SaleTotal = 2,
        Profits = 3,
        /// <summary>
        /// 订单数（同 SaleCounts）、利润总额（同 Profits）
        /// </summary>
        Orders = SaleCounts,
        ProfitTotal = Profits,
        /// <summary>
        /// 销售数量（同 SaleCounts）
        /// </summary>
        SaleQuantity = SaleCounts,
        /// <summary>
        /// 销售数量（同 SaleCounts）
        /// </summary>
        Quantity = SaleCounts,
        /// <summary>
        /// 销售数量（同 SaleCounts）
        /// </summary>
        Counts = SaleCounts,
        /// <summary>
        /// 销售金额（同 SaleTotal）
        /// </summary>
        Amount = SaleTotal,
        /// <summary>
        /// 销售金额（同 SaleTotal）
        /// </summary>
        Totals = SaleTotal
    }
}
