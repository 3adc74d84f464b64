/*
 * Hyperlink to the product search page that, just before rendering, turns a relative ImageUrl into
 * a full path and sets NavigateUrl from the site's URL table.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_AdvSearch : HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {

            #region 改写ImageUrl属性的值为绝对路径

            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                // A "~" path resolves against the application. "/img.gif" becomes the skin path
                // followed by "/img.gif". "img.gif" gets a "/" inserted between the skin path and
                // the name.
                if (base.ImageUrl.StartsWith("~"))
                {
                    base.ImageUrl = this.ResolveUrl(base.ImageUrl);
                }
                else if (base.ImageUrl.StartsWith("/"))
                {
                    base.ImageUrl = Globals.GetSkinPath() + base.ImageUrl;
                }
                else
                {
                    base.ImageUrl = Globals.GetSkinPath() + "/" + base.ImageUrl;
                }
            }

            #endregion

            NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("ProductSearch");
            base.Render(writer);
            
        }
    }
}
