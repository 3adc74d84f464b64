/*
 * Shows a product's main image from a skin template, taking the image source from the Icon
 * property.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的图片信息
    /// </summary>
    public class ProductImageDetails : TemplatedWebControl
    {
        private HtmlImage imgProducts;

        /// <summary>
        /// Kept in view state under icon, so a value set once survives postbacks. When it has never
        /// been set, the getter returns null.
        /// </summary>
        public string Icon
        {
            get
            {
                if (this.ViewState["icon"] == null)
                {
                    return null;
                }
                return (string)this.ViewState["icon"];

            }
            set
            {
                this.ViewState["icon"] = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductImageDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.imgProducts = (HtmlImage)this.FindControl("imgProducts");
            
            // The source and onload handler are set on every request, not only the first. The
            // handler calls the client-side ResizeImage function with a 250 by 250 limit.
            this.imgProducts.Src = this.Icon ;
            this.imgProducts.Attributes.Add("onload", "ResizeImage(this,250,250);");
        }
    }
}
