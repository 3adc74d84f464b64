namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 当前选定的排行状态
    /// </summary>
    public enum RankingsState
    {
        /// <summary>
        /// 默认状态
        /// </summary>
        AllSell,
        /// <summary>
        /// 年度销售
        /// </summary>
        YearSell,
        /// <summary>
        /// 月销售
        /// </summary>
        MonthSell,
        /// <summary>
        /// 每天销售
        /// </summary>
        DaySell,
        /// <summary>
        /// 访问
        /// </summary>
        Clicked,
        /// <summary>
        /// 总销量、年、月、日销量（同 AllSell、YearSell、MonthSell、DaySell）和浏览次数（同 Clicked）
        /// </summary>
        Total = AllSell,
        Annual = YearSell,
        Monthly = MonthSell,
        Daily = DaySell,
        Visits = Clicked
    }
}
