/*
 * Wraps a skin that holds a file upload box, an upload button, an image URL text box, a gallery
 * button and an upload table row, and exposes the URL text and two IDs to the hosting page.
 * AttachChildControls looks these controls up by ID and sets the gallery button's URL from the
 * admin_SelectImage format and the text box's client ID. ProductId and ImageId live in view state
 * and survive postbacks. AllowUpload and AllowSelectUploadOption are plain fields, so they must be
 * set again on every request.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class ImageUploadSelector:AdminTemplatedWebControl
    {
        public event ProductImageEventHandler ImageUploaded;
        
        private FileUpload imageUpload;
        private IButton btnUpload;
        private TextBox txtImageUrl;
        private ModalButton btnOpenGallery;
        private HtmlTableRow tblrUpload;

        private void OnImageUploaded(object sender, EventArgs e)
        {
            if (this.ImageUploaded != null)
            {
                ImageUploaded(sender, e);
            }
        }

        /// <summary>
        /// A configured SkinName overrides the default skin, and it must be set before base.OnInit.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-ProductImageSelector.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Gives the host a public way to call EnsureChildControls, so the skin is loaded and its
        /// controls are found before ImageUrl is read or set. txtImageUrl stays null until then.
        /// </summary>
        public void EnsureControls()
        {
            this.EnsureChildControls();
        }

        private bool allowUpload;

        /// <summary>
        /// Backed by a plain field, so the value is not kept across postbacks.
        /// </summary>
        public bool AllowUpload
        {
            get { return allowUpload; }
            set { allowUpload = value; }
        }

        private bool allowSelectUploadOption;

        public bool AllowSelectUploadOption
        {
            get { return allowSelectUploadOption; }
            set { allowSelectUploadOption = value; }
        }

        protected override void AttachChildControls()
        {
            this.imageUpload = (FileUpload)FindControl("imageUpload");
            this.btnUpload = ButtonManager.Create(FindControl("btnUpload"));
            this.txtImageUrl = (TextBox)FindControl("txtImageUrl");
            this.btnOpenGallery = (ModalButton)FindControl("btnOpenGallery");
            this.tblrUpload = (HtmlTableRow)FindControl("tblrUpload");
            this.btnUpload.Click += new EventHandler(btnUpload_Click);
            // The text box's ClientID is the only argument formatted into the gallery URL.
            this.btnOpenGallery.Url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_SelectImage", new object[] { this.txtImageUrl.ClientID });
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
        }

        private void SaveToFile()
        {
            string saveDir = Globals.ApplicationPath + "/" + HiContext.Current.SiteSettings.ImageGalleryPath + "/" + HiContext.Current.SiteSettings.ImageGalleryUploadPath + "/";

            string[] tmpfile = imageUpload.PostedFile.FileName.Split('\\');
            string FileName = tmpfile[tmpfile.Length - 1];

            if (System.IO.File.Exists((this.Page.Request.MapPath(saveDir + FileName))))
            {
                int i = 2;
                string temp = i.ToString(CultureInfo.InvariantCulture) + FileName;
                while (System.IO.File.Exists(this.Page.Request.MapPath(saveDir + temp)))
                {
                    i++;
                    temp = i.ToString(CultureInfo.InvariantCulture) + FileName;
                }
                FileName = temp;
            }
            imageUpload.PostedFile.SaveAs(this.Page.Request.MapPath(saveDir + FileName));

            this.txtImageUrl.Text = saveDir + FileName;
        }

        private void SaveToDatabase()
        {
            return;
        }

        /// <summary>
        /// The getter trims the text, while the setter stores the value unchanged. Both need the
        /// child controls to be attached first, otherwise txtImageUrl is null.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return this.txtImageUrl.Text.Trim();
            }
            set
            {
                this.txtImageUrl.Text = value;
            }
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int? ProductId
        {
            // Returns null when nothing is stored. Assigning null stores null, so the getter
            // returns null again. A stored value must be a boxed int for the cast to succeed.
            get
            {
                if (this.ViewState["productId"] != null)
                {
                    return (int)this.ViewState["productId"];
                }
                else
                {
                    return null;
                }
            }
            set { ViewState["productId"] = value; }
        }

        /// <summary>
        /// 图片Id
        /// </summary>
        public int? ImageId
        {
            // Follows the same rules as ProductId and uses its own view state key, imageId.
            get
            {
                if (this.ViewState["imageId"] != null)
                {
                    return (int)this.ViewState["imageId"];
                }
                else
                {
                    return null;
                }
            }
            set { ViewState["imageId"] = value; }
        }

        
    }
}
