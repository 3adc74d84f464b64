namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Web.UI;

    /// <summary>
    /// A product's image; a product without one shows the site's default product image (the first
    /// of the '@'-separated DefaultImageUrl setting).
    /// </summary>
    public class Common_ProductImage : Common_Image
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.ImageUrl))
            {
                string defaultImageUrl = HiContext.Current.SiteSettings.DefaultImageUrl;
                if (!string.IsNullOrEmpty(defaultImageUrl))
                {
                    this.ImageUrl = defaultImageUrl.Split('@')[0];
                }
            }
            base.Render(writer);
        }
    }
}
