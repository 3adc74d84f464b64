/*
 * Admin control shown when a product task completes. It reads the product id from the query
 * string, looks up template controls that may be absent, and hides the add-image link. On first
 * load it fills a success message and the product name when the product exists, and points three
 * links at the add-product, on-sale and in-stock admin URLs.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 完成任务向导
    /// </summary>
    [ParseChildren(true)]
    public class CompleteTask : AdminFramedTemplatedWebControl
    {
        #region 声明控件
        private Label lblMessage;

        private Label lblProductName;

        private HyperLink lnkGotoPublish;

        private HyperLink lnkProductOnSales;

        private HyperLink lnkProductInStock;

        private HyperLink lnkAddImage;

        private HyperLink lnlGotoAddProduct;
        #endregion
        /// <summary>
        /// Holds the product id read from the query string on each request.
        /// </summary>
        private int productId;

        /// <summary>
        /// 绑定控件
        /// </summary>
        protected override void AttachChildControls()
        {
            // SafeInt is given 0 as its fallback, so a missing or unparsable productId becomes 0.
            productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            this.lblMessage = (Label)this.FindControl("lblMessage");
            this.lblProductName = (Label)this.FindControl("lblProductName");
            this.lnkGotoPublish = (HyperLink)this.FindControl("lnkGotoPublish");
            this.lnkProductOnSales = (HyperLink)this.FindControl("lnkProductOnSales");
            this.lnkProductInStock = (HyperLink)this.FindControl("lnkProductInStock");
            this.lnkAddImage = (HyperLink)this.FindControl("lnkAddImage");
            this.lnlGotoAddProduct = (HyperLink)this.FindControl("lnlGotoAddProduct");
            // This runs before the postback check, so the link is hidden on every request,
            // postbacks included.
            if (this.lnkAddImage != null)
                this.lnkAddImage.Visible = false;
            // Text and URLs are set only on first load and are not recomputed on postback.
            if (!Page.IsPostBack)
            {
                // The product is fetched only to decide whether the message and name are shown.
                // The links below are set even when it is null.
                ProductInfo product = ProductCatalog.GetProductDetails(productId, false);

                // Every control lookup can return null if the template omits it, so each
                // assignment is guarded.
                if (this.lblMessage != null && product != null)
                {
                    this.lblMessage.Text = (string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_Message_Success");
                }
                if (this.lblProductName != null && product != null)
                {
                    // The name is HTML-encoded because a Label writes its Text into the page as
                    // markup.
                    this.lblProductName.Text = Globals.HtmlEncode(product.ProductName);
                }
                if (this.lnkGotoPublish != null)
                {
                    this.lnkGotoPublish.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddProduct");
                }
                if (this.lnkProductOnSales != null)
                {
                    this.lnkProductOnSales.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductOnSales");
                }
                if (this.lnkProductInStock != null)
                {
                    this.lnkProductInStock.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductInStock");
                }
            }
        }

    }
}
