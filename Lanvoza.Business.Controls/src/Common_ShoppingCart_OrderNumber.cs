/*
 * An internal class with no members, visible only inside this assembly.
 */
namespace Lanvoza.Business.Controls
{
    class Common_ShoppingCart_OrderNumber
    {
    }
}
