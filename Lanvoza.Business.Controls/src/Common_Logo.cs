/*
 * A PlaceHolder that renders the site logo as a Common_Image when SiteSettings.LogoUrl is
 * non-empty, and renders nothing otherwise. The Width and Height properties are stored but not
 * passed to the image.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Logo : PlaceHolder
    {
        private int width;
        private int height;
        protected override void Render(HtmlTextWriter writer)
        {
            // An empty or null LogoUrl produces no output at all, not even an empty image tag.
            if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.LogoUrl))
            {
                // The image is created and rendered during Render itself and is not added to the
                // control tree.
                Common_Image image = new Common_Image();
                image.ImageUrl = HiContext.Current.SiteSettings.LogoUrl;

                image.RenderControl(writer);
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
