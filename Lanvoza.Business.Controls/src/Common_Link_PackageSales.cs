/*
 * A HyperLink to the "PackageSale" page. At render time its image path is mapped onto the skin
 * folder, and its caption comes from MasterPage IDS_Label_PackageList.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Link_PackageSales : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // A path starting with "~" is resolved by ResolveUrl, and one starting with "/"
                // gets the skin path prefixed. Any other path gets the skin path plus "/", as in
                // "a.gif" to GetSkinPath() + "/a.gif".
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
            // Text and NavigateUrl are set unconditionally, so values from markup are replaced.
            this.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_PackageList");
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSale", new object[0]);
            base.Render(writer);
        }
    }
}
