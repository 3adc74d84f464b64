/*
 * Hyperlink to the reviews page of the current product, built at render time from the productId
 * query value. An image path is resolved against the skin, and with no text set the review label
 * from the ProductDetails resources is used.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Review : System.Web.UI.WebControls.HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // ~ paths go through ResolveUrl; other paths get the skin path prefixed, with a
                // slash inserted when the path starts without one.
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
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Label_Review");
            }
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            this.NavigateUrl = urlData.FormatUrl("ProductReviews", new object[] { this.Page.Request.QueryString["productId"] });
            base.Render(writer);
        }
    }
}
