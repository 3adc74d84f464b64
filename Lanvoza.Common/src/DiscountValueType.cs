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
        Money = Amount,
        /// <summary>
        /// 按金额（同 Amount）；按折扣率（同 Percent）
        /// </summary>
        FixedValue = Amount,
        Price = Amount,
        Rate = Percent,
        /// <summary>
        /// 按金额（同 Amount）
        /// </summary>
        ByMoney = Amount,
        /// <summary>
        /// 按金额（同 Amount）
        /// </summary>
        Value = Amount,
        /// <summary>
        /// 按折扣率（同 Percent）
        /// </summary>
        Scale = Percent,
        /// <summary>
        /// 按数量打折填写的折扣（0 到 10，同 Percent）
        /// </summary>
        New = Percent
    }
}
