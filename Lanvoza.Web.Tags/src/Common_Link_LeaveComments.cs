/*
 * HyperLink to the LeaveComments site URL that renders only when the site settings enable leave
 * comments; when they do, a relative ImageUrl is first mapped onto the skin path.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_LeaveComments : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // When the setting is off nothing at all is written, not even an empty anchor, because
            // base.Render is skipped.
            if (siteSettings.EnableLeaveComment)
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
                            this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                        }
                        else
                        {
                            this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                        }
                    }
                }
                // NavigateUrl is set here each time, so one from markup has no effect.
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("LeaveComments", new object[0]);
                base.Render(writer);
            }
        }
    }
}
