/*
 * HyperLink to the user_UserOrders URL that is written only for anonymous visitors and members;
 * for other users it renders nothing.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_OrderQuery : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The image path is mapped onto the skin before the user check, so this work runs even
            // when the link is then skipped.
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
            // Users who are neither anonymous nor members get no output, since base.Render is
            // never reached.
            if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsMember)
            {
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders", new object[0]);
                base.Render(writer);
            }
        }
    }
}
