/*
 * HyperLink to the home site URL; before rendering, a non-empty ImageUrl is rewritten relative to
 * the current skin, or resolved when it starts with ~.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_HomePage : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // An empty ImageUrl is left as it is, so the link shows only its text.
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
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
            // Always overwrites NavigateUrl, ignoring any value from markup.
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("home", new object[0]);
            base.Render(writer);
        }
    }
}
