namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An image whose url is stored site-relative ("/Storage/master/logo.gif"): the site's virtual
    /// path is put in front when the site runs in a sub folder; absolute urls are kept.
    /// </summary>
    public class Common_Image : Image
    {
        /// <summary>
        /// "/Storage/a.jpg" under the application path "/shop" gives "/shop/Storage/a.jpg".
        /// </summary>
        public static string ResolveImageUrl(string imageUrl, string applicationPath)
        {
            if (string.IsNullOrEmpty(imageUrl) || !imageUrl.StartsWith("/") || string.IsNullOrEmpty(applicationPath))
            {
                return imageUrl;
            }
            if (imageUrl.StartsWith(applicationPath + "/", StringComparison.OrdinalIgnoreCase))
            {
                return imageUrl;
            }
            return applicationPath + imageUrl;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.ImageUrl = ResolveImageUrl(this.ImageUrl, Globals.ApplicationPath);
            base.Render(writer);
        }
    }
}
