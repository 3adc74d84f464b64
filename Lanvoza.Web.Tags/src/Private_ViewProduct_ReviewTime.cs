/*
 * A FormatedTimeLabel under its own type name, adding no members.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_ReviewTime : FormatedTimeLabel
    {
    }
}
