/*
 * Resizeable image with a fixed ID that falls back to the site's default image URL when none is
 * set. The fallback is applied at render time and written to the base ImageUrl, so later reads see
 * the default.
 */
namespace Lanvoza.Web.Tags
{
    using ASPNET.WebControls;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Tags;
    using System.Web;
    using System.Web.UI;

    public class Common_ViewProduct_Image : ResizeableImage
    {
        public Common_ViewProduct_Image()
        {
            base.ID = "img_Common_ViewProduct_Image";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(base.ImageUrl))
            {
                base.ImageUrl = HiContext.Current.SiteSettings.DefaultImageUrl;
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public const string TagID = "img_Common_ViewProduct_Image";
    }
}
