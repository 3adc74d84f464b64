/*
 * Result codes returned by ProductCatalog.AddProduct and UpdateProduct. Success is zero,
 * UnknowError is 99, and the other values mark particular failures.
 */
namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 添加、修改商品的结果
    /// </summary>
    public enum ProductActionStatus
    {
        Success = 0,
        DuplicateSKU = 1,
        DuplicateSKUItem = 2,
        SKUError = 3,
        AttributeError = 4,
        ImageError = 5,
        MemberDiscountError = 6,
        RangePriceError = 7,
        RelateProductError = 8,
        ReleteSaleError = 9,
        AccessoriesRepeat = 10,
        UnknowError = 99
    }
}
