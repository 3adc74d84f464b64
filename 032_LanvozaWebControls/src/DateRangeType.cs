namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The dates a Calendar lets the user pick: Custom uses MinDate and MaxDate.
    /// </summary>
    public enum DateRangeType
    {
        Custom,
        BeforeToday,
        AfterToday,
        ThisMonth
    }
}
