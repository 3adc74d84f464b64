/*
 * HyperLink that always points at the PanicBuying site URL and rewrites a non-empty ImageUrl
 * against the skin path before writing itself out.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_PanicBuying : HyperLink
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
                    // For skin path S and ImageUrl /img/b.png the result is S/img/b.png; for
                    // img/b.png it is the same, since a slash is added.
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
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("PanicBuying", new object[0]);
            base.Render(writer);
        }
    }
}
