/*
 * Lets an administrator edit product-related site settings: picture sizes, search keyword limits,
 * a point value, a name-price label and a default product image. AttachChildControls finds the
 * template controls and wires the delete, save and rebuild handlers, and on the first request
 * fills the form through GetProductSettings. The save handler parses every box back into the
 * shared SiteSettings object and may upload a new default image before it saves, then re-reads the
 * settings so the form shows what was stored. Delete removes the image file and clears its URL,
 * and rebuild asks HiUploader to regenerate thumbnails.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI;
namespace Lanvoza.Web.Management
{
	[ParseChildren(true), AdministerCheck(true)]
	public class ProductSettings : AdminFramedTemplatedWebControl
	{
		private System.Web.UI.WebControls.TextBox txtProductOriginalPictureHeight;
		private System.Web.UI.WebControls.TextBox txtProductOriginalPictureWidth;
		private System.Web.UI.WebControls.TextBox txtProductThumbnailPictureHeight;
		private System.Web.UI.WebControls.TextBox txtProductThumbnailPictureWidth;
		private IButton btnChangeProductSettings;
		private TextBox txtSearchKeywordLength;
		private TextBox txtSearchKeywordQuantity;
		private TextBox txtProductPointSet;
		private TextBox txtNamePrice;
		private FileUpload fileUpload;
		private Common_ProductImage imgDdefaultImage;
		private ImageButton btnDelete;
		private IButton btnRebuild;
		/// <summary>
		/// btnDelete and btnRebuild must be in the template, because their events are wired with no
		/// null check; only btnChangeProductSettings is checked before wiring.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.txtProductOriginalPictureHeight = (System.Web.UI.WebControls.TextBox)this.FindControl("txtProductOriginalPictureHeight");
			this.txtProductOriginalPictureWidth = (System.Web.UI.WebControls.TextBox)this.FindControl("txtProductOriginalPictureWidth");
			this.txtProductThumbnailPictureHeight = (System.Web.UI.WebControls.TextBox)this.FindControl("txtProductThumbnailPictureHeight");
			this.txtProductThumbnailPictureWidth = (System.Web.UI.WebControls.TextBox)this.FindControl("txtProductThumbnailPictureWidth");
			this.btnChangeProductSettings = ButtonManager.Create(this.FindControl("btnChangeProductSettings"));
			this.txtSearchKeywordLength = (TextBox)this.FindControl("txtSearchKeywordLength");
			this.txtSearchKeywordQuantity = (TextBox)this.FindControl("txtSearchKeywordQuantity");
			this.txtProductPointSet = (TextBox)this.FindControl("txtProductPointSet");
            this.txtNamePrice = (TextBox)this.FindControl("txtNamePrice");
			this.btnRebuild = ButtonManager.Create(this.FindControl("btnRebuild"));
			this.fileUpload = (FileUpload)this.FindControl("fileUpload");
			this.imgDdefaultImage = (Common_ProductImage)this.FindControl("imgDdefaultImage");
			this.btnDelete = (ImageButton)this.FindControl("btnDelete");
			this.btnDelete.Click += new ImageClickEventHandler(this.btnDelete_Click);
			this.InitializeChildControls();
			// The form is filled only on the first request; on postback the boxes keep the posted
			// text, which is what the save handler reads.
			if (!this.Page.IsPostBack)
			{
				this.GetProductSettings();
			}
		}
		public void InitializeChildControls()
		{
			if (this.btnChangeProductSettings != null)
			{
                this.btnChangeProductSettings.Click += new EventHandler(this.btnChangeProductSettings_Click);
			}
			this.btnRebuild.Click += new EventHandler(this.btnRebuild_Click);
		}
        /// <summary>
        /// Any exception from deleting the image file is ignored, so the setting is still cleared
        /// and saved; the image and the delete button are then hidden without reloading the
        /// settings.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
		{
            SiteSettings settings = HiContext.Current.SiteSettings;
            string defaultImageName = settings.DefaultImageUrl;
            try
            {
                HiUploader.DeleteImage(defaultImageName);
            }
            catch { }
            settings.DefaultImageUrl="";


			SiteSettingsManager.Save(settings);
			this.imgDdefaultImage.ImageUrl = "";
			this.btnDelete.Visible = false;
		}
		private void btnRebuild_Click(object sender, System.EventArgs e)
		{
			HiUploader.RebuildThumbnails();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductSettings", "IDS_Rebuild_OK"), true);
		}
		/// <summary>
		/// Each box is trimmed and parsed with the second argument as a fallback: 100 for thumbnail
		/// sizes, 240 for original sizes, 0 for the keyword and point fields.
		/// </summary>
		private void btnChangeProductSettings_Click(object sender, EventArgs e)
		{
            SiteSettings settings = HiContext.Current.SiteSettings;
            settings.ProductThumbnailPictureHeight = Globals.SafeInt(this.txtProductThumbnailPictureHeight.Text.Trim(), 100);
            settings.ProductThumbnailPictureWidth = Globals.SafeInt(this.txtProductThumbnailPictureWidth.Text.Trim(), 100);
            settings.ProductOriginalPictureHeight = Globals.SafeInt(this.txtProductOriginalPictureHeight.Text.Trim(), 240);
            settings.ProductOriginalPictureWidth = Globals.SafeInt(this.txtProductOriginalPictureWidth.Text.Trim(), 240);
            settings.SearchKeywordLength = Globals.SafeInt(this.txtSearchKeywordLength.Text.Trim(),0);
            settings.SearchKeywordQuantity = Globals.SafeInt(this.txtSearchKeywordQuantity.Text.Trim(), 0);
            settings.ProdectPointSet = Globals.SafeDecimal(this.txtProductPointSet.Text.Trim(), 0);
            // NamePrice changes only when the text takes 20 bytes or fewer in the system default
            // encoding, otherwise the old value stays with no message; in a double-byte code page
            // each CJK character counts as 2 bytes. It is stored HTML-encoded and decoded again in
            // GetProductSettings.
            if (System.Text.Encoding.Default.GetByteCount(txtNamePrice.Text) <= 20)
            settings.NamePrice =Globals.HtmlEncode(this.txtNamePrice.Text);
			string oldDefaultImageUrl = "";
			string newDefaultImageUrl = "";
			// An image is handled only when a file was posted; if the upload fails, the method
			// returns before SiteSettingsManager.Save, so this request saves none of the edited
			// values.
			if (this.fileUpload.HasFile)
			{
				if (HiUploader.UploadProductImage(this.fileUpload.PostedFile, ref oldDefaultImageUrl, ref newDefaultImageUrl))
				{
                    settings.DefaultImageUrl = newDefaultImageUrl;
				}
				else
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
					return;
				}
			}
            
			SiteSettingsManager.Save(settings);
			// Reloading shows the stored values, the new default image and the matching visibility
			// of the delete button.
			this.GetProductSettings();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductSettings", "IDS_btnChangeProductSettings_Click_Msg_OK"), true);
		}
		/// <summary>
		/// Numbers are formatted with the invariant culture, so the decimal point value is written
		/// with '.' whatever the server culture.
		/// </summary>
		public void GetProductSettings()
		{
            SiteSettings settings = HiContext.Current.SiteSettings;
            this.txtProductThumbnailPictureHeight.Text = settings.ProductThumbnailPictureHeight.ToString(CultureInfo.InvariantCulture);
            this.txtProductThumbnailPictureWidth.Text = settings.ProductThumbnailPictureWidth.ToString(CultureInfo.InvariantCulture);
            this.txtProductOriginalPictureHeight.Text = settings.ProductOriginalPictureHeight.ToString(CultureInfo.InvariantCulture);
            this.txtProductOriginalPictureWidth.Text = settings.ProductOriginalPictureWidth.ToString(CultureInfo.InvariantCulture);
            this.txtSearchKeywordLength.Text = settings.SearchKeywordLength.ToString(CultureInfo.InvariantCulture);
            this.txtSearchKeywordQuantity.Text = settings.SearchKeywordQuantity.ToString(CultureInfo.InvariantCulture);
            this.txtProductPointSet.Text = settings.ProdectPointSet.ToString(CultureInfo.InvariantCulture);
            this.txtNamePrice.Text =Globals.HtmlDecode(settings.NamePrice);
            string defaultImageUrl = settings.DefaultImageUrl;
            string[] images = defaultImageUrl.Split('@');

            if (!string.IsNullOrEmpty(images[0]))
            {
                this.imgDdefaultImage.ImageUrl = images[0];
                
            }


            // The delete button depends on the whole stored value, not just its first part.
            if (string.IsNullOrEmpty(settings.DefaultImageUrl))
            {
                this.btnDelete.Visible = false;
            }
            else
            {
                this.btnDelete.Visible = true;
            }
		}
	}
}
