/*
 * Renders the site logo as a Common_Image built at render time from the site settings' LogoUrl,
 * and renders nothing when that URL is null or empty. The Width and Height properties only feed an
 * optional ResizeImage call on the image.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Logo : PlaceHolder
    {
        private int width;
        private int height;

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.LogoUrl))
            {
                Common_Image logoImage = new Common_Image();
                logoImage.ImageUrl = HiContext.Current.SiteSettings.LogoUrl;
                StringBuilder resizeScript = new StringBuilder();
                // The resize script is built only when both dimensions are non-zero, and it
                // runs when the image loads.
                if ((this.Width != 0) && (this.Height != 0))
                {
                    // For Width 120 and Height 60, the onload value becomes "ResizeImage(this,
                    // 120, 60);".
                    resizeScript.AppendFormat("ResizeImage(this, {0}, {1});", this.Width, this.Height);
                    logoImage.Attributes.Add("onload", resizeScript.ToString());
                }
                logoImage.RenderControl(writer);
            }
        }

        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        public int Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
    }
}
