/*
 * HyperLink to the PackageSale site URL; a relative ImageUrl is mapped onto the current skin path,
 * or resolved when it starts with ~, just before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_PackageSales : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                // Checked in order: ~ first, then a leading slash, then any other value, which
                // gets a slash inserted after the skin path.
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
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSale", new object[0]);
            base.Render(writer);
        }
    }
}
