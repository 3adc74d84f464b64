/*
 * HyperLink that points at the groupPurchase site URL and, before rendering, turns a relative
 * ImageUrl into a skin-based path.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_GroupPurchase : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                // Example: for a skin path S, "~/a.gif" goes through ResolveUrl, "/a.gif" becomes
                // S + "/a.gif", and "a.gif" also becomes S + "/a.gif".
                if (base.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(base.ImageUrl);
                }
                else
                {
                    if (base.ImageUrl.StartsWith("/"))
                    {
                        this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                    }
                    else
                    {
                        this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                    }
                }
            }
            // Set on every render, so a NavigateUrl from markup is overridden.
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchase", new object[0]);
            base.Render(writer);
        }
    }
}
