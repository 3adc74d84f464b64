/*
 * Base for templated controls that need a secure connection: the constructor passes the default
 * SSL setting and the context to Globals.ValidateSecureConnection, and LeaveSecureConnection
 * redirects while ending the response.
 */
using System.Web;
using Lanvoza.SystemServices;
using System.Globalization;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Web.Controls
{
    public abstract class SecureTemplatedWebControl : TemplatedWebControl
    {
        protected SecureTemplatedWebControl()
        {
            Globals.ValidateSecureConnection( SSLSettings.Default, Context );
        }

        protected void LeaveSecureConnection( string url )
        {
            if ( Context.Request.IsSecureConnection
                && HiConfiguration.GetConfig().SSL != SSLSettings.Always )
            {
                // Switches to plain http on the same host unless SSL is configured as Always; url
                // is appended directly, so it should start with "/".
                url = string.Format( CultureInfo.InvariantCulture, "http://{0}{1}", Context.Request.Url.Host , url );
            }
            Context.Response.Redirect( url, true );
        }
    }
}
