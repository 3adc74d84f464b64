/*
 * Declares an empty class that has no members and no behavior.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_ShoppingCart_Edit
    {
    }
}
