namespace Lanvoza.Common
{
    /// <summary>
    /// AllSell is 0; the rest follow in order, up to Clicked at 4.
    /// </summary>
    public enum RankingsState
    {
        AllSell = 0,
        YearSell,
        MonthSell,
        DaySell,
        Clicked
    }
}
