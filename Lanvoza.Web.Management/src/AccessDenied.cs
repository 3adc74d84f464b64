/*
 * Shows the access-denied text by formatting the global "AdminLogin" resource message with the
 * current user's name. The framed base class has already run the access checks and registered the
 * frame script by the time this runs.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web;
using System.Resources;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class AccessDenied : AdminFramedTemplatedWebControl
    {
        private Literal litMessage;

        protected override void AttachChildControls()
        {
            this.litMessage = (Literal)this.FindControl("litMessage");
            litMessage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccessDenied_Message"), HiContext.Current.User.Username);
        }
    }
}
