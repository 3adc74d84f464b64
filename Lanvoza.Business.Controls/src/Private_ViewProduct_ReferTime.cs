/*
 * Time label identical to FormatedTimeLabel, exposed under its own type name.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReferTime : FormatedTimeLabel
    {
    }
}
