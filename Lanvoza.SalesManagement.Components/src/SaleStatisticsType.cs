namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 销售统计数据类型
    /// </summary>
    public enum SaleStatisticsType
    {
        /// <summary>
        /// 购买件数
        /// </summary>
        SaleCounts=1,
        /// <summary>
        /// 购买金额
        /// </summary>
        SaleTotal,
        /// <summary>
        /// 利润
        /// </summary>
        Profits,
        /// <summary>
        /// 购买件数（同 SaleCounts）
        /// </summary>
        SalesCounts = SaleCounts,
        /// <summary>
        /// 购买金额（同 SaleTotal）
        /// </summary>
        SalesAmounts = SaleTotal,
        /// <summary>
        /// 订单数、销售数量（同 SaleCounts），销售金额（同 SaleTotal），利润总额（同 Profits）
        /// </summary>
        Orders = SaleCounts,
        SaleQuantity = SaleCounts,
        Quantity = SaleCounts,
        Counts = SaleCounts,
        Amount = SaleTotal,
        Totals = SaleTotal,
        ProfitTotal = Profits
    }
}
