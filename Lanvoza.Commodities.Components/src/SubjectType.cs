/*
 * Names four product themes through pairs of aliases that share the values 0 to 3, so parsing
 * either alias of a pair yields the same enum value.
 */
namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品主题（搜索条件中以名称传递，同值的名称指同一主题）
    /// </summary>
    public enum SubjectType
    {
        Hotsale = 0,
        Discount = 1,
        SpecialOffer = 1,
        Commend = 2,
        Recommended = 2,
        New = 3,
        Latest = 3
    }
}
