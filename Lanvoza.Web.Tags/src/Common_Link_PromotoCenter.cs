/*
 * HyperLink to the Promotes site URL, with a non-empty ImageUrl resolved through ResolveUrl when
 * it starts with ~ or joined to the skin path otherwise.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_PromotoCenter : HyperLink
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
                    if (base.ImageUrl.StartsWith("/"))
                    {
                        // The path already starts with a slash, so it is appended to the skin path
                        // directly; the else branch adds the slash itself.
                        this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                    }
                    else
                    {
                        this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                    }
                }
            }
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("Promotes", new object[0]);
            base.Render(writer);
        }
    }
}
