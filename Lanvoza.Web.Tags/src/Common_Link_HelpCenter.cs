/*
 * HyperLink aimed at the AllHelps site URL whose ImageUrl, if given, is prefixed with the skin
 * path or resolved from an app-relative ~ path before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_HelpCenter : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                if (base.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(base.ImageUrl);
                }
                else
                {
                    // A leading slash is joined to the skin path as is; without one, a slash is
                    // inserted so the two parts do not run together.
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
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("AllHelps", new object[0]);
            base.Render(writer);
        }
    }
}
