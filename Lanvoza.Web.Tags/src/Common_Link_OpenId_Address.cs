/*
 * Hyperlink to the OpenID logistics-address page, carrying a token from a per-user cookie. It
 * renders nothing on pages opened with a numeric buyAmount and a "from" value, and nothing when
 * the cookie is absent or empty. Before rendering, it also rewrites a relative ImageUrl against
 * the application or skin path.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
   public class Common_Link_OpenId_Address : HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            int buyAmount = 0;
            // Both checks must pass to suppress the link: "?buyAmount=2&from=x" hides it, but
            // "?buyAmount=abc&from=x" or "?buyAmount=2" alone do not.
            if (int.TryParse(Page.Request.QueryString["buyAmount"], out buyAmount))
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["from"]))
                {
                    return;
                }
            }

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

            // The cookie name includes the user id, so user 42 reads "Token_42". The token value
            // is placed in the alipaytoken query parameter without further encoding.
            var token = HiContext.Current.Context.Request.Cookies["Token_" + HiContext.Current.User.UserId.ToString()];
            if (token != null && !string.IsNullOrEmpty(token.Value))
            {
                NavigateUrl = Globals.ApplicationPath + "/OpenId/LogisticsAddress.aspx?alipaytoken="+token.Value;
                base.Render(writer);
            }
        }
    }
}
