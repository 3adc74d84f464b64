/*
 * Everything happens inside Render, so each render replaces whatever ImageUrl, Text and
 * NavigateUrl held before the base hyperlink writes the tag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Help-centre link. Markup values for Text and NavigateUrl are overwritten at render time, and
    /// ImageUrl is resolved against the skin path.
    /// </summary>
    public class Common_Link_HelpCenter:HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                // Example: "~/img/h.gif" resolves against the application root, while "img/h.gif"
                // becomes the skin path plus "/img/h.gif".
                if (base.ImageUrl.StartsWith("~"))
                {
                    base.ImageUrl = ResolveUrl(base.ImageUrl);
                }
                else if (base.ImageUrl.StartsWith("/"))
                {
                    // The leading slash already separates the two parts, so no extra "/" is added.
                    base.ImageUrl = Globals.GetSkinPath() + base.ImageUrl;
                }
                else
                {
                    base.ImageUrl = Globals.GetSkinPath() + "/" + base.ImageUrl;
                }
            }

            this.Text = (string)HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Help");
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("AllHelps");

            // Runs last, so the base hyperlink renders the rewritten ImageUrl, Text and
            // NavigateUrl.
            base.Render(writer);
        }
    }
}
