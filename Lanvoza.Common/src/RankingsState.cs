/*
 * Ranking kinds numbered from zero; the five names after Clicked reuse values zero through four in
 * the same order, so either spelling compares equal.
 */
namespace Lanvoza.Common
{
    public enum RankingsState
    {
        AllSell = 0,
        YearSell,
        MonthSell,
        DaySell,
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
