/*
 * Templated admin form for a single brand, whose data passes through the Item property. A host
 * sets Item before the child controls attach so the fields are filled on the first request, and
 * reads Item on postback to get a BrandCategoryInfo back. The brand id comes from the "brandId"
 * query string, and the existing logo path is kept in ViewState between requests.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class BrandCategoriesView : AdminTemplatedWebControl
    {
        /// <summary>
        /// Set only through the Item setter and read only to prefill the form.
        /// </summary>
        private BrandCategoryInfo item;

        private TextBox txtBrandName;
        private FileUpload fileUpload;
        private TextBox txtOffAddress;
        private TextBox txtBrandDescription;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-BrandCategoriesView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtBrandName = (TextBox)FindControl("txtBrandName");
            txtOffAddress = (TextBox)FindControl("txtOffAddress");
            fileUpload = (FileUpload)FindControl("fileUpload");
            txtBrandDescription = (TextBox)FindControl("txtBrandDescription");

            // Prefill happens only on the first request and only when Item was set, so later
            // postbacks keep the user's edits.
            if (!Page.IsPostBack && item != null)
            {
                txtBrandName.Text = Globals.HtmlDecode(item.BrandName);
                txtOffAddress.Text = item.CompanyUrl;
                if (!string.IsNullOrEmpty(item.Logo))
                {
                    ViewState["BrandLogoIcon"] = item.Logo;
                }
                txtBrandDescription.Text = item.Description;
            }
        }

        public BrandCategoryInfo Item
        {
            get
            {

                HiContext context = HiContext.Current;
                BrandCategoryInfo brandCategory = new BrandCategoryInfo();

                // The id comes from the query string, with 0 passed to SafeInt as the fallback.
                brandCategory.BrandId = Globals.SafeInt(Page.Request.QueryString["brandId"], 0);
                brandCategory.BrandName = Globals.HtmlEncode(txtBrandName.Text.Trim());

                if (ViewState["BrandLogoIcon"] != null)
                {
                    brandCategory.Logo = (string)ViewState["BrandLogoIcon"];
                }
                // A new upload replaces the logo and the previous file is deleted right away,
                // before the brand is saved. An exception from either call is swallowed; if the
                // upload itself throws, Logo keeps the ViewState path.
                if (fileUpload.HasFile)
                {
                    try
                    {
                        string oldIcon = brandCategory.Logo;
                        brandCategory.Logo = HiUploader.UploadImage(fileUpload.PostedFile);
                        if (!string.IsNullOrEmpty(oldIcon))
                        {
                            HiUploader.DeleteImage(oldIcon);
                        }
                    }
                    catch { }
                }              
                // Unlike the list control, the URL is stored trimmed as typed, with no scheme
                // added.
                brandCategory.CompanyUrl = txtOffAddress.Text.Trim();
                brandCategory.Description = txtBrandDescription.Text.Trim();

                return brandCategory;
            }
            // The setter only stores the brand; the fields are filled later in
            // AttachChildControls.
            set
            {
                item = value;
            }
        }
    }
}
