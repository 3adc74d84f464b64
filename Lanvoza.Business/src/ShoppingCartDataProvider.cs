/*
 * Declares an internal class holding no state, with only an empty constructor.
 */
namespace Lanvoza.Business
{
    internal class ShoppingCartDataProvider
    {
        public ShoppingCartDataProvider()
        {
        }
    }
}
