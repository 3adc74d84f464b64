/*
 * Defines the status codes that product operations return; ProductCatalog hands these back from
 * its add and update calls, and the later members are alternate names for the same codes.
 */
namespace Lanvoza.Common
{
    /// <summary>
    /// Codes 0 to 15 are explicit and contiguous; 99 is the catch-all failure code.
    /// </summary>
    public enum ProductActionStatus
    {
        Success = 0,
        DuplicateName = 1,
        DuplicateSKU = 2,
        Packaged = 3,
        /// <summary>
        /// ProductCatalog returns this before any update call when a group-purchase product already
        /// has a quantity above zero.
        /// </summary>
        GroupBuying = 4,
        PanicBuying=5,
        InvalidProduct = 6,
        ProductNameRequired = 7,
        SalePriceRequired = 8,
        QuantityRequired = 9,
        InvalidQuantity = 10,
        InvalidStock = 11,
        ClosingTimeRequired = 12,
        StartTimeRequired = 13,
        InvalidTime = 14,
        OriginalPriceRequired = 15,
        UnknowError = 99,
        /// <summary>
        /// Every member from here on aliases an earlier member, so either name compares equal.
        /// </summary>
        NameEmpty = ProductNameRequired,
        NullProductName = ProductNameRequired,
        PriceRequired = SalePriceRequired,
        NullProductPrice = SalePriceRequired,
        GroupBuyingProduct = GroupBuying,
        PanicBuyingProduct = PanicBuying,
        ProductGroupQuantityNull = QuantityRequired,
        ProductGroupQuantityLessThan = InvalidQuantity,
        ProductGroupQuantityMoreThanStock = InvalidStock,
        ProductGroupStartTimeNull = StartTimeRequired,
        ProductGroupClosingTimeNull = ClosingTimeRequired,
        ProductGroupClosingTimeCannotEarlyThanStartTime = InvalidTime
    }
}
