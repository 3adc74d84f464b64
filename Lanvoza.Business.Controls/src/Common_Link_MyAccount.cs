/*
 * A HyperLink to the account summary page, set up at render time. It maps its image path onto the
 * skin folder, always uses the MasterPage IDS_Label_MyAccount caption, and sends agents to a
 * different summary URL than members.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Link_MyAccount : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // A path starting with "~" is resolved by ResolveUrl, and one starting with "/"
                // gets the skin path prefixed. Any other path gets the skin path plus "/".
                if (this.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(this.ImageUrl);
                }
                else if (this.ImageUrl.StartsWith("/"))
                {
                    this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                }
                else
                {
                    this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                }
            }
            this.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_MyAccount");
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MyAccountSummary", new object[0]);
            // For agents, the member summary URL set just above is replaced by
            // "user_AgentAccountSummary".
            if (HiContext.Current.User.IsAgent)
            {
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummary", new object[0]);
            }
            base.Render(writer);
        }
    }
}
