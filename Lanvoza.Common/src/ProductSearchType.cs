/*
 * Product search categories, numbered zero through three in declaration order.
 */
namespace Lanvoza.Common
{
    public enum ProductSearchType
    {
        Hotsale,
        SpecialOffer,
        Recommended,
        Latest
    }
}
