namespace Lanvoza.Common
{
    /// <summary>
    /// Download, Subscribe and OnlineService share values 6 to 8 with ProductType.
    /// </summary>
    public enum GiftTypes
    {
        NotSet = 0,
        General = 4,
        Digit = 5,
        Download = 6,
        Subscribe = 7,
        OnlineService = 8,
    }
}
