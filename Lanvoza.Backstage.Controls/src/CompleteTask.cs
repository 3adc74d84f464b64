/*
 * Shows the last step of adding a product: a success message and links to publish again, to add
 * another product with the same choices, to the on-sale and in-stock lists, and to add images to
 * the new product. AttachChildControls looks up each skin control, then sets the text and link
 * targets on the first request only, taking pType, aType, cId, pEAId and productId from the query
 * string. Every control is null-checked before use, so a skin may leave any of them out.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 发布商品完成任务。
    /// </summary>
    [ParseChildren(true)]
    public class CompleteTask : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Receives the success text from the ProductForm resources.
        /// </summary>
        private Label lblMessage;

        private Label lblProductName;
        private HyperLink lnkGotoPublish;
        private HyperLink lnkProductOnSales;
        private HyperLink lnkProductInStock;
        private HyperLink lnkAddImage;
        private HyperLink lnlGotoAddProduct;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                //用 common 索引内置皮肤文件
                this.ExternalSkinFileName = "Admin/ProductCatalog/Publish/Skin-Complete.ascx";
            }
            else
            {
                //按名称使用指定的皮肤文件
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 装载子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            // FindControl returns null for an id the skin lacks, and each later use guards against
            // that; a control of another type under the same id would make the cast throw.
            lblMessage = (Label)FindControl("lblMessage");

            lblProductName = (Label)FindControl("lblProductName");
            lnkGotoPublish = (HyperLink)FindControl("lnkGotoPublish");
            lnkProductOnSales = (HyperLink)FindControl("lnkProductOnSales");
            lnkProductInStock = (HyperLink)FindControl("lnkProductInStock");
            lnkAddImage = (HyperLink)FindControl("lnkAddImage");
            lnlGotoAddProduct = (HyperLink)FindControl("lnlGotoAddProduct");

            // The add-image link is hidden by default and shown only when the query string holds a
            // positive productId.
            if (lnkAddImage != null)
                lnkAddImage.Visible = false;

            if (!Page.IsPostBack)
            {
                // The message and links are set on the first request only; later postbacks keep
                // them through view state.
                if (lblMessage != null)
                    lblMessage.Text = (string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_Message_Success");

                // The publish link is set only when the product name label also exists.
                if (lblProductName != null && lnkGotoPublish != null)
                {
                    // The publish link goes back to the category selector, the first step, with no
                    // query string attached.
                    lnkGotoPublish.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_CategorySelectorForProduct");
                }

                if (lnlGotoAddProduct != null)
                {
                    // Each parameter defaults to "0", so the link always carries all four values.
                    // Values that are present are passed through as given.
                    string pType = "0";
                    string aType = "0";
                    string cId = "0";
                    string pEAId = "0";

                    if (Page.Request.QueryString["pType"] != null)
                    {
                        pType = Page.Request.QueryString["pType"];
                    }

                    if (Page.Request.QueryString["aType"] != null)
                    {
                        aType = Page.Request.QueryString["aType"];
                    }

                    if (Page.Request.QueryString["cId"] != null)
                    {
                        cId = Page.Request.QueryString["cId"];
                    }

                    if (Page.Request.QueryString["pEAId"] != null)
                    {
                        pEAId = Page.Request.QueryString["pEAId"];
                    }

                    // The values go into the URL in the order pType, aType, cId, pEAId; for
                    // example, a query of pType=2&aType=1 gives 2, 1, 0 and 0.
                    lnlGotoAddProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddCommandProduct", pType, aType, cId, pEAId);
                }


                if (lnkProductOnSales != null)
                    lnkProductOnSales.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductOnSales");

                if (lnkProductInStock != null)
                    lnkProductInStock.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductInStock");

                if (lnkAddImage != null)
                {
                    // A missing productId falls back to 0, which fails the positive check, so the
                    // link stays hidden; productId=15 makes it visible and points it at the
                    // add-image page for product 15.
                    int productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
                    if (productId > 0)
                    {
                        lnkAddImage.Visible = true;
                        lnkAddImage.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddProductImage", productId);
                    }
                }
            }
        }
    }
}
