namespace Lanvoza.Common
{
    /// <summary>
    /// AddLineItem ignores GroupPurchase. NotSet is 99, while 0 is Common.
    /// </summary>
    public enum AuctionType
    {
        Common,
        GroupPurchase,
        PackageSales,
        PanicBuying,
        NotSet = 99
    }
}
