/*
 * Provides a brand form that is filled from a BrandCategoryInfo passed in through Item's setter
 * and read back through Item's getter. The setter only stores the brand. AttachChildControls
 * copies it into the text boxes on the first request, so the brand must be set before that runs,
 * and it keeps the logo path in ViewState so later postbacks still have it. The getter builds a
 * new brand from the query-string id, the text boxes, and the stored or newly uploaded logo.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class BrandCategoriesView : AdminTemplatedWebControl
    {
        private TextBox txtBrandName;
        private FileUpload fileUpload;
        private TextBox txtOffAddress;
        private TextBox txtBrandDescription;

        /// <summary>
        /// Brand passed in by the setter; it is read only on the first request, to fill the form.
        /// </summary>
        private BrandCategoryInfo item;
        
        protected override void AttachChildControls()
        {
            this.txtBrandName = (TextBox)this.FindControl("txtBrandName");
            this.txtOffAddress = (TextBox)this.FindControl("txtOffAddress");
            
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            
            this.txtBrandDescription = (TextBox)this.FindControl("txtBrandDescription");
            if (!Page.IsPostBack && item != null)
            {
                this.txtBrandName.Text = Globals.HtmlDecode(item.BrandName);
                this.txtOffAddress.Text = item.CompanyUrl;
                if (!string.IsNullOrEmpty(item.Logo))
                {
                    this.ViewState["BrandLogoIcon"] = item.Logo;
                }
                this.txtBrandDescription.Text = item.Description;
            }
        }

        public BrandCategoryInfo Item
        {
            get
            {
                HiContext current = HiContext.Current;
                BrandCategoryInfo info = new BrandCategoryInfo();
                // The brand id comes from the brandId query parameter and is 0 when that is
                // missing or not a number.
                info.BrandId = Globals.SafeInt(base.Page.Request.QueryString["brandId"], 0);
                info.BrandName = Globals.HtmlEncode(this.txtBrandName.Text.Trim());
                if (this.ViewState["BrandLogoIcon"] != null)
                {
                    info.Logo = (string)this.ViewState["BrandLogoIcon"];
                }
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        // Stores the uploaded logo, then deletes the previous one.
                        string oldLogo = info.Logo;
                        info.Logo = HiUploader.UploadBrandImage(this.fileUpload.PostedFile);
                        HiUploader.DeleteImage(oldLogo);
                    }
                    catch
                    {
                        // When the upload fails, the message is shown and null is returned in
                        // place of a brand.
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return null;
                    }
                }
                // The URL is saved trimmed, with no scheme added.
                info.CompanyUrl = this.txtOffAddress.Text.Trim();
                info.Description = this.txtBrandDescription.Text.Trim();
                return info;
            }
            set
            {
                this.item = value;
            }
        }

    }
}
