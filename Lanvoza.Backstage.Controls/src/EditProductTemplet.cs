/*
 * Lets an admin move an existing product, picked by the productId query string, into another
 * category. On the first request AttachChildControls binds the category list, and LoadProduct
 * fills the read-only product and auction type lists, selects the current category and keeps it in
 * view state. On postback the Next button compares that stored category with the one now selected.
 * It saves only a changed category through ProductCatalog.UpdateProductTemplet, then redirects to
 * the common product edit page unless the update reported a failure.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class EditProductTemplet : AdminFramedTemplatedWebControl
    {
        private ProductTypeRadioButtonList radlProductTypes;
        private AuctionTypeRadioButtonList radlAuctionTypes;
        private ProductCategoriesDropDownList dropCategories;
        private IButton btnNext;

        /// <summary>
        /// Falls back to the built-in skin path when no SkinName is given.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Edit/Skin-EditCategoryForm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.radlProductTypes = (ProductTypeRadioButtonList) this.FindControl("radlProductTypes");
            this.dropCategories = (ProductCategoriesDropDownList) this.FindControl("dropCategories");
            this.btnNext = ButtonManager.Create(this.FindControl("btnNext"));
            this.radlAuctionTypes = (AuctionTypeRadioButtonList) this.FindControl("radlAuctionTypes");
            // Product and auction types are shown for reference only; this form changes nothing
            // but the category.
            this.radlProductTypes.Enabled = false;
            this.radlAuctionTypes.Enabled = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // Binding and loading happen only on the first request; on postback the lists keep
            // their posted values, which the Next handler reads.
            if (!base.Page.IsPostBack)
            {
                // The list is bound before LoadProduct so that the product's category can then be
                // selected in it.
                this.dropCategories.DataBind();
                this.LoadProduct();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A missing category stops here with a message; this check also guards HasChange,
            // which reads SelectedValue.Value without testing it.
            if (!this.dropCategories.SelectedValue.HasValue)
            {
                this.ShowMsg(Formatter.FormatErrorMessage((string) HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_CategoryRequired")), false, true);
            }
            else
            {
                // The id is read again from the query string rather than kept in view state.
                int productId = Globals.SafeInt(base.Page.Request.QueryString["productId"], 0);
                if (this.HasChange)
                {
                    // Only ProductId and CategoryId are set on the object passed to
                    // UpdateProductTemplet.
                    ProductInfo productToUpdate = new ProductInfo();
                    productToUpdate.ProductId = productId;
                    productToUpdate.CategoryId = this.dropCategories.SelectedValue.Value;
                    ProductActionStatus status = ProductCatalog.UpdateProductTemplet(productToUpdate);
                    // Group-buying and panic-buying products get their own messages, any other
                    // non-success status gets the generic one, and each failure returns before the
                    // redirect.
                    if (status != ProductActionStatus.Success)
                    {
                        switch (status)
                        {
                            case ProductActionStatus.GroupBuyingProduct:
                                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupBuying"), false, true);
                                return;

                            case ProductActionStatus.PanicBuyingProduct:
                                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_PanicBuying"), false, true);
                                return;
                        }
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_UnknowError"), false, true);
                        return;
                    }
                    // this.CategoryId still holds the category loaded on the first request, so it
                    // is the old category even after the update has succeeded.
                    CategoryInfo oldCategory = ProductCatalog.GetCategory(this.CategoryId);
                    CategoryInfo newCategoryDetails = ProductCatalog.GetCategory(productToUpdate.CategoryId);
                    // ResetProductAddion runs when either category can't be loaded or the two lie
                    // under different top categories. For example, moving from category 12 to 15
                    // where both have TopCategoryId 3 skips the reset.
                    if (((oldCategory == null) || (newCategoryDetails == null)) || (oldCategory.TopCategoryId != newCategoryDetails.TopCategoryId))
                    {
                        ProductCatalog.ResetProductAddion(productToUpdate.ProductId);
                    }
                }
                // Also reached when nothing changed; passing true ends the current response after
                // the redirect.
                base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditCommonProduct", new object[] { productId }), true);
            }
        }

        /// <summary>
        /// Throws ResourceNotFoundException, with the id formatted into the resource message, when
        /// no product matches, so the form is never filled for an unknown id.
        /// </summary>
        private void LoadProduct()
        {
            int productId = Globals.SafeInt(base.Page.Request.QueryString["productId"], 0);
            ProductInfo productDetails = ProductCatalog.GetProductDetails(productId, false);
            if (productDetails == null)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductNotFound"), new object[] { productId }));
            }
            this.radlProductTypes.SelectedValue = productDetails.ProductType;
            this.radlAuctionTypes.SelectedValue = productDetails.AuctionType;
            this.dropCategories.SelectedValue = new int?(productDetails.CategoryId);
            this.CategoryId = productDetails.CategoryId;
        }

        /// <summary>
        /// Unboxes from view state, so reading it on a request where LoadProduct never stored a
        /// value throws; the value set on the first request is carried across postbacks.
        /// </summary>
        private int CategoryId
        {
            get
            {
                return (int) this.ViewState["CategoryId"];
            }
            set
            {
                this.ViewState["CategoryId"] = value;
            }
        }

        /// <summary>
        /// True when the selected category differs from the stored one; callers must make sure a
        /// category is selected first.
        /// </summary>
        private bool HasChange
        {
            get
            {
                return (this.CategoryId != this.dropCategories.SelectedValue.Value);
            }
        }
    }
}
