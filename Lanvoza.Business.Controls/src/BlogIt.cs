/*
 * Fills a page for posting a product to a blog: the product name, a link text, the thumbnail, and
 * absolute URLs of the image and of this page. The productID query value picks the product on the
 * first GET. Without that value, only the page URL labels are filled. Postbacks change nothing
 * apart from the page title.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class BlogIt : TemplatedWebControl
    {
        private Label lblProductNameLinkText;
        private ProductNavigationDetails lblProductName;
        private Label lblProductName2;
        private Label lblUrl;
        private Label lblUrl2;
        private Label lblImgUrl;
        private Image imgUrl;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                this.ExternalSkinFileName = "Skin-BlogIt.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            lblProductNameLinkText = (Label)this.FindControl("lblProductNameLinkText");
            lblProductName = (ProductNavigationDetails)this.FindControl("lblProductName");
            lblProductName2 = (Label)this.FindControl("lblProductName2");
            lblImgUrl = (Label)this.FindControl("lblImgUrl");
            lblUrl = (Label)this.FindControl("lblUrl");
            lblUrl2 = (Label)this.FindControl("lblUrl2");
            imgUrl = (Image)this.FindControl("imgUrl");

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("BlogIt", "IDS_PageTitle"), HiContext.Current.Context);

			if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["productID"] != null)
                {
                    // Non-numeric ids become 0 through SafeInt. An unknown product shows an error
                    // message and returns early, so the URL labels below stay empty too.
                    int productId = Globals.SafeInt(Page.Request.QueryString["productID"], 0);
                    ProductBrowseInfo productDetails = ProductCatalog.GetProductDetails(productId);
                    if (productDetails == null)
                    {
                        ShowMessage((string)HttpContext.GetGlobalResourceObject("BlogIt", "IDS_ErrorMessage_NoProduct"), false);
                        return;
                    }
                    // The chained assignment gives the navigation control and the second label the
                    // same product name.
                    lblProductName.ProductName = lblProductName2.Text = productDetails.Product.ProductName;
                    lblProductName.ProductId = productId;
                    lblProductName.AuctionType = productDetails.Product.AuctionType;
                    lblProductNameLinkText.Text = string.Format((string)HttpContext.GetGlobalResourceObject("BlogIt", "IDS_Label_Word"), productDetails.Product.ProductName);
                    // The thumbnail path is appended to the application path, and that URL is then
                    // passed through Globals.FullPath for the text shown in lblImgUrl.
                    this.imgUrl.ImageUrl = Globals.ApplicationPath + productDetails.Product.ThumbnailsUrl;
                    lblImgUrl.Text = Globals.FullPath(imgUrl.ImageUrl);
                }

                // Both labels get the same value, built from the current request's path and query,
                // so it keeps the productID parameter.
                lblUrl.Text = lblUrl2.Text = Globals.FullPath(HttpContext.Current.Request.Url.PathAndQuery);
            }
        }
    }
}
