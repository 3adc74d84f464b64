namespace Lanvoza.Common
{
    /// <summary>
    /// Values 0 to 5 are implicit; reordering members renumbers them.
    /// </summary>
    public enum PromoteType
    {
        NotSet,
        Present,
        Discount,
        /// <summary>
        /// 运费
        /// </summary>
        Fee,

        Give,
        QuantityDiscount
    }
}
