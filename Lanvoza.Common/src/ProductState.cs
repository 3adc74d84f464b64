/*
 * Product states numbered zero to four; the three names after NewProduct reuse existing values, so
 * they add no new state.
 */
namespace Lanvoza.Common
{
    public enum ProductState
    {
        ProductList,
        Commend,
        SpecialOffer,
        HotProduct,
        NewProduct,
        /// <summary>
        /// 推荐（同 Commend）、热卖（同 HotProduct）、新品（同 NewProduct）
        /// </summary>
        Recommend = Commend,
        Hotsale = HotProduct,
        New = NewProduct
    }
}
