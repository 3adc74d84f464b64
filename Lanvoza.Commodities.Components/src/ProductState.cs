/*
 * Chooses which storefront product subject list to show. Zero selects the plain list.
 */
namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 前台商品主题列表的类型
    /// </summary>
    public enum ProductState
    {
        ProductList = 0,
        RECOMMED = 1,
        PROMOTE = 2,
        HOT = 3,
        NEW = 4
    }
}
