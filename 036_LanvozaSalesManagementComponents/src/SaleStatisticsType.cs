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
        SalesAmounts = SaleTotal
    }
}
