namespace Lanvoza.Common
{
    /// <summary>
    /// Amount is 0 and so the default discount value type.
    /// </summary>
    public enum DiscountValueType
    {
        Amount,
        Percent,
        /// <summary>
        /// 按金额减免（同 Amount）
        /// </summary>
        Money = Amount
    }
}
