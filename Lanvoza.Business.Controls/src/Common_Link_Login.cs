/*
 * A HyperLink that becomes a logout link for members and agents and a login link for everyone
 * else. Text, target URL and image are all chosen at render time. Both image paths pass through
 * RaleImageUrl, which maps them onto the skin folder.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Link_Login : HyperLink
    {
        /// <summary>
        /// Holds the raw logout image path as assigned. It is resolved only when LogouImageUrl is
        /// read.
        /// </summary>
        private string logoutImageUrl;

        protected override void Render(HtmlTextWriter writer)
        {
            // Members and agents get the logout text, the "logout" URL and the logout image.
            // Everyone else gets the "login_clean" URL and the control's own ImageUrl.
            if (HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent)
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_LoginOut");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("logout", new object[0]);
                this.ImageUrl = this.LogouImageUrl;
            }
            else
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Login");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("login_clean", new object[0]);
                this.ImageUrl = this.RaleImageUrl(this.ImageUrl);
            }
            base.Render(writer);
        }

        /// <summary>
        /// Null or empty input is returned unchanged. Otherwise a "~" path is resolved by
        /// ResolveUrl, a "/" path gets the skin path prefixed, and any other path gets the skin
        /// path plus "/".
        /// </summary>
        private string RaleImageUrl(string oldImageUrl)
        {
            if (!string.IsNullOrEmpty(oldImageUrl))
            {
                if (oldImageUrl.StartsWith("~"))
                {
                    oldImageUrl = this.ResolveUrl(oldImageUrl);
                }
                else if (oldImageUrl.StartsWith("/"))
                {
                    oldImageUrl = Globals.GetSkinPath() + oldImageUrl;
                }
                else
                {
                    oldImageUrl = Globals.GetSkinPath() + "/" + oldImageUrl;
                }
            }
            return oldImageUrl;
        }

        public string LogouImageUrl
        {
            get
            {
                // The path is resolved on each read, and the stored field keeps the raw path. If
                // no logout image was set, the null or empty value comes back unchanged.
                return this.RaleImageUrl(this.logoutImageUrl);
            }
            set
            {
                this.logoutImageUrl = value;
            }
        }
    }
}
