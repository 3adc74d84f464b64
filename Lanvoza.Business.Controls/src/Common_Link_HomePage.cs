/*
 * A HyperLink that sets itself up on render. It points to the site's "home" URL, maps its image
 * path onto the skin folder, and takes its caption from MasterPage IDS_Label_Default when no Text
 * is set.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Link_HomePage : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // A path starting with "~" goes through ResolveUrl, and one starting with "/" gets
                // the skin path in front. Anything else gets the skin path plus "/", so
                // "img/home.gif" becomes GetSkinPath() + "/img/home.gif".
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
                this.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Default");
            }
            // NavigateUrl is replaced unconditionally, so a link set in markup has no effect.
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("home", new object[0]);
            base.Render(writer);
        }
    }
}
