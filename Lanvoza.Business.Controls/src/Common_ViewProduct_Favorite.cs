/*
 * Hyperlink to the user favorites page for the current product. The link is built at render time
 * from the productId query value, and the image path is resolved against the skin. When no text is
 * set, the favorite label from the ProductDetails resources is used.
 */
using System;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Favorite : System.Web.UI.WebControls.HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // An app-relative ~ path is resolved by ResolveUrl; any other path is taken as
                // relative to the skin folder, with a slash inserted when missing, so "img/a.gif"
                // becomes skin path + "/img/a.gif".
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
                this.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Label_Favorite");
            }
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            this.NavigateUrl = urlData.FormatUrl("user_Favorites", new object[] { this.Page.Request.QueryString["productId"] });
            base.Render(writer);
        }
    }
}
