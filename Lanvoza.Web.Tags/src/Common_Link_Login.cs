/*
 * HyperLink that toggles between login and logout: members, agents and managers get the logout
 * text, URL and LogouImageUrl, while anyone else gets the login text, the login_clean URL and the
 * control's own ImageUrl. Both image paths go through RaleImageUrl, which maps them onto the skin
 * path.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_Login : HyperLink
    {
        /// <summary>
        /// Plain field, not view state, so it holds only what markup or code sets during the
        /// current request.
        /// </summary>
        private string logoutImageUrl;

        protected override void Render(HtmlTextWriter writer)
        {
            if ((HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent) || HiContext.Current.User.IsManager)
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Label_LoginOut");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("logout", new object[0]);
                // The getter resolves the stored path against the skin on each read.
                this.ImageUrl = this.LogouImageUrl;
            }
            else
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Label_Login");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("login_clean", new object[0]);
                this.ImageUrl = this.RaleImageUrl(this.ImageUrl);
            }
            base.Render(writer);
        }

        /// <summary>
        /// Returns null or empty input unchanged; otherwise ~ paths go through ResolveUrl, /x
        /// becomes skin path + /x, and x becomes skin path + /x.
        /// </summary>
        private string RaleImageUrl(string oldImageUrl)
        {
            if (!string.IsNullOrEmpty(oldImageUrl))
            {
                if (oldImageUrl.StartsWith("~"))
                {
                    oldImageUrl = this.ResolveUrl(oldImageUrl);
                }
                else
                {
                    if (oldImageUrl.StartsWith("/"))
                    {
                        oldImageUrl = Globals.GetSkinPath() + oldImageUrl;
                    }
                    else
                    {
                        oldImageUrl = Globals.GetSkinPath() + "/" + oldImageUrl;
                    }
                }
            }
            return oldImageUrl;
        }

        public string LogouImageUrl
        {
            set
            {
                this.logoutImageUrl = value;
            }
            get
            {
                return this.RaleImageUrl(this.logoutImageUrl);
            }
        }
    }
}
