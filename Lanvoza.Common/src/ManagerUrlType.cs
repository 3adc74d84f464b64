/*
 * Manager URL sections with explicit numbers; declaration order differs from numeric order.
 */
namespace Lanvoza.Common
{
    public enum ManagerUrlType
    {
        shop=114,
        logistics=119,
        sales=118,
        membership = 115,
        productcatalog = 116,
        promote=117,
        tools=120,
        reports=121
    }
}
