/*
 * Reads the product id from the query string and, on the first page load, has the skin's image
 * preview control bind that product's images.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;
namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class ProductImages : TemplatedWebControl
    {
        private ProductImagePreview displayImg;
        private int productId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                // A default skin is set only when none was assigned, so a skin chosen elsewhere is
                // kept.
                this.SkinName = "Skin-ProductImages.html";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The id is read on every request, with 0 given as the fallback value.
            this.productId = Globals.SafeInt(this.Page.Request.QueryString["ProductId"], 0);
            // Casting a null result succeeds, so a skin without displayImg fails only when the
            // preview is used on first load.
            this.displayImg=(ProductImagePreview)FindControl("displayImg");

            if (!Page.IsPostBack)
            {
                ProductCatalog.GetProductDetails(productId, false);
                // ProductId is set before BindImages so the binding uses the current product.
                displayImg.ProductId = productId;
                displayImg.BindImages();
            }

        }
    }
}
