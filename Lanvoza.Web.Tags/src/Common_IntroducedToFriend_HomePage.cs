/*
 * A hyperlink that, at render time, resolves a non-empty ImageUrl against the current skin path
 * and falls back to the site's "home" URL when no target was given. Its ID stays fixed to TagID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_IntroducedToFriend_HomePage : HyperLink
    {
        public const string TagID = "txt_Common_IntroducedToFriend_HomePage";

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        public Common_IntroducedToFriend_HomePage()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                // A "~" path goes through ResolveUrl. A leading "/" is appended straight to the
                // skin path, and any other value gets a "/" inserted between the skin path and
                // itself.
                if (ImageUrl.StartsWith("~"))
                { ImageUrl = this.ResolveUrl(ImageUrl); }
                else if (ImageUrl.StartsWith("/"))
                {
                    ImageUrl = Globals.GetSkinPath() + ImageUrl;
                }
                else
                {
                    ImageUrl = Globals.GetSkinPath() + "/" + ImageUrl;
                }
            }
            // The home URL is filled in only when NavigateUrl is empty. When NavigateUrl is set, it
            // stays as given.
            if (string.IsNullOrEmpty(NavigateUrl))
            {
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("home");
            }
            base.Render(writer);
        }
    }
}
