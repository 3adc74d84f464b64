namespace Lanvoza.Common
{
    /// <summary>
    /// ProductList is 0 and so the default state.
    /// </summary>
    public enum ProductState
    {
        ProductList,
        Commend,
        SpecialOffer,
        HotProduct,
        NewProduct
    }
}
