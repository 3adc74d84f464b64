/*
 * Hyperlink to the user batch-buy page. Before rendering, it rewrites a relative ImageUrl against
 * the application or skin path, and it shows the link only to anonymous visitors and members.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_BatchBuy : HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {

            #region 改写ImageUrl属性的值为绝对路径

            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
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
            // Any user who is neither anonymous nor a member gets no output at all, including the
            // image.
            if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsMember)
            {
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_BatchBuy");
                base.Render(writer);
            }
        }
    }
}
