/*
 * HyperLink to the shoppingCart site URL whose ImageUrl, when set, is mapped onto the skin path or
 * resolved from a ~ path before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_ShoppingCart : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Runs after view state has been saved, so the rewritten ImageUrl is not carried into
            // the next postback and the skin prefix is not added twice.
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
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart", new object[0]);
            base.Render(writer);
        }
    }
}
