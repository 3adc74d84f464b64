/*
 * Renders one login link with an icon for each configured OpenID provider, but only for visitors
 * who are neither members nor agents. Each link passes the provider type and the HITO value to the
 * redirect-login page.
 */
using Lanvoza.SystemServices;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_OpenId : WebControl
    {
        private int hito;

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            IList<OpenIdSettingsInfo> list = OpenIdHelper.GetConfigedItem();
            // With no configured providers, nothing is written. Logged-in members and agents still
            // reach the write below, but with an empty string.
            if (list != null && list.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach (var item in list)
                {
                    if (!(HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent))
                    {
                        // The provider's OpenIdType is both the gw query value and the icon file
                        // name, so an icon named after that type is expected under
                        // plugins/openid/images.
                        builder.AppendFormat("<a href=\"{0}/OpenId/RedirectLogin.aspx?gw={1}&to={2}\">", Globals.ApplicationPath, item.OpenIdType, this.HITO);
                        builder.AppendFormat("<img src=\"{0}\" alt=\"{1}\" /> ", Globals.ApplicationPath + "/plugins/openid/images/" + item.OpenIdType + ".gif", item.Name);
                        builder.Append("</a>");
                    }
                }
                writer.Write(builder.ToString());
            }
        }

        public int HITO {
            get {
                return this.hito;
            }
            set {
                this.hito = value;
            }
        }
    }
}
