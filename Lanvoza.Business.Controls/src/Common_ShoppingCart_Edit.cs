/*
 * An empty public class with no members, fields or behavior.
 */
namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_Edit
    {
    }
}
