/*
 * Uses FormatedTimeLabel unchanged, under a name of its own, for the review time.
 */
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewTime : FormatedTimeLabel
    {       

    }
}
