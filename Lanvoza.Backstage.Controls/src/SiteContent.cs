/*
 * Edits the site-wide settings held in HiContext.Current.SiteSettings. GetSiteContent copies the
 * settings into the form on first load and again after each save or logo delete, decoding the
 * HTML-encoded fields. btnChangeSiteSet_Click copies the form back and uploads a new logo when an
 * image is posted. It then saves through SiteSettingsManager and refreshes the site URLs when the
 * rewrite setting changed. btnDeleteLogo_Click removes the logo image and clears its URL.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.SystemServices;

using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web.UI.HtmlControls;
using System;
using System.Globalization;


namespace Lanvoza.Backstage.Controls
{
    [AdministerCheck(true)]
    [ParseChildren(true)]
    public class SiteContent : AdminFramedTemplatedWebControl
    {
        private TextBox txtSiteName;
        private Common_Image imgLogo;
        private FileUpload fileUpload;
        private TextBox txtSiteDescription;
        private YesNoRadioButtonList ynrblEnableWhoIsOnline;
        private YesNoRadioButtonList ynrblEnableVersionCheck;
        private ThemeDropDownList dropDefaultTheme;
        private CurrencyDropDownList dropDefaultCurrency;
        private TextBox txtSearchMetaDescription;
        private TextBox txtSearchMetaKeywords;
        private TextBox txtRawAdditionalHeader;
        private TextBox txtCopyright;
        private Literal litCopyright;
        private FCKeditor fkFooter;
        private PageSizeDropDownList dropPageSize;
        private IButton btnChangeSiteSet;
        private IButton btnDeleteLogo;
        /// <summary>
        /// This is the table row for the current logo; GetSiteContent shows it only while a logo
        /// URL is set.
        /// </summary>
        private HtmlTableRow tblrLogo;
        private YesNoRadioButtonList radlEnableHtmRewrite;
        private TextBox txtDomainName;

        /// <summary>
        /// 向页面追加控件
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-SiteContent.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtSiteName = (TextBox)FindControl("txtSiteName");
            imgLogo = (Common_Image)FindControl("imgLogo");
            fileUpload = (FileUpload)FindControl("fileUpload");
            txtSiteDescription = (TextBox)FindControl("txtSiteDescription");
            ynrblEnableWhoIsOnline = (YesNoRadioButtonList)FindControl("ynrblEnableWhoIsOnline");
            ynrblEnableVersionCheck = (YesNoRadioButtonList)FindControl("ynrblEnableVersionCheck");
            dropDefaultTheme = (ThemeDropDownList)FindControl("dropDefaultTheme");
            dropDefaultCurrency = (CurrencyDropDownList)FindControl("dropDefaultCurrency");
            txtSearchMetaDescription = (TextBox)FindControl("txtSearchMetaDescription");
            txtSearchMetaKeywords = (TextBox)FindControl("txtSearchMetaKeywords");
            txtRawAdditionalHeader = (TextBox)FindControl("txtRawAdditionalHeader");
            txtCopyright = (TextBox)FindControl("txtCopyright");
            litCopyright = (Literal)FindControl("litCopyright");
            fkFooter = (FCKeditor)FindControl("fkFooter");
            btnChangeSiteSet = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnChangeSiteSet"));
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            radlEnableHtmRewrite = (YesNoRadioButtonList)FindControl("radlEnableHtmRewrite");
            btnDeleteLogo = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnDeleteLogo"));
            tblrLogo = (HtmlTableRow)FindControl("tblrLogo");
            txtDomainName = (TextBox)FindControl("txtDomainName");

            // Focus asks the page to put the cursor in the site name box when it renders.
            txtSiteName.Focus();

            // Each handler is attached only when ButtonManager.Create returned a button. It is
            // attached on every request, since postback events reach only handlers attached in the
            // current request.
            if (btnChangeSiteSet != null)
            {
                btnChangeSiteSet.Click += new EventHandler(btnChangeSiteSet_Click);
            }

            if (btnDeleteLogo != null)
            {
                btnDeleteLogo.Click += new EventHandler(btnDeleteLogo_Click);
            }

            if (!Page.IsPostBack)
            {
                // The currency list is bound before GetSiteContent so that its items exist when
                // the stored currency is selected.
                dropDefaultCurrency.DataBind();
                GetSiteContent();
            }
        }

        private void btnChangeSiteSet_Click(object sender, EventArgs e)
        {
            // Nothing is changed when any validator on the page fails.
            if (Page.IsValid)
            {
                // Changes are made on the settings object of the current context and persisted by
                // SiteSettingsManager.Save further down.
                SiteSettings settings = HiContext.Current.SiteSettings;
                settings.SiteName = Globals.HtmlEncode(txtSiteName.Text.Trim());
                if (!string.IsNullOrEmpty(settings.LogoUrl))
                {
                    this.ViewState["logoUrl"] = settings.LogoUrl;
                }
                // A logo is uploaded only for a non-empty file whose content type starts with
                // "image/", compared in lower case, so "IMAGE/PNG" also passes. Otherwise the
                // current logo URL is kept.
                if (fileUpload.PostedFile.ContentLength > 0 && fileUpload.PostedFile.ContentType.ToLower(CultureInfo.InvariantCulture).StartsWith("image/"))
                {
                    try
                    {
                        settings.LogoUrl = HiUploader.UploadImage(fileUpload.PostedFile);
                    }
                    catch (UploadImageException)
                    {
                        // On an upload failure the method returns before Save, so this click
                        // persists none of the form.
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }

                }
                // The rewrite flag is kept from before the change, to compare against after
                // saving.
                bool existssiteurl = settings.EnableHtmRewrite;
                settings.SiteUrl = this.txtDomainName.Text.Trim();
                // The cookie domain is set to the same trimmed value as the site URL.
                settings.CookieDomain = settings.SiteUrl;
                settings.SiteDescription = Globals.HtmlEncode(txtSiteDescription.Text.Trim());
                settings.EnableWhoIsOnline = ynrblEnableWhoIsOnline.SelectedValue;
                settings.EnableVersionCheck = ynrblEnableVersionCheck.SelectedValue;
                settings.DefaultTheme = dropDefaultTheme.SelectedValue;
                settings.DefaultCurrency = dropDefaultCurrency.SelectedValue;
                settings.SearchMetaDescription = Globals.HtmlEncode(txtSearchMetaDescription.Text.Trim());
                settings.SearchMetaKeywords = Globals.HtmlEncode(txtSearchMetaKeywords.Text.Trim());
                settings.RawAdditionalHeader = txtRawAdditionalHeader.Text.Trim();
                settings.Copyright = txtCopyright.Text.Trim();
                settings.Footer = Globals.StripScriptTags(fkFooter.Value);
                settings.PageSize = dropPageSize.SelectedValue;
                settings.EnableHtmRewrite = radlEnableHtmRewrite.SelectedValue;
                SiteSettingsManager.Save(settings);
                // Site URLs are refreshed only when the rewrite setting was switched, e.g. from
                // off to on; other edits leave them as they are.
                if (settings.EnableHtmRewrite != existssiteurl)
                {
                    SiteUrls.ForceRefresh();
                }
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_btnChangeSiteSet_Click_Ok_Msg"), true);
                // The form is reloaded from the saved settings, so the boxes show the stored
                // values decoded.
                GetSiteContent();

            }
        }

        private void btnDeleteLogo_Click(object sender, EventArgs e)
        {
            // Deleting the logo does not depend on page validation.
            SiteSettings settings = HiContext.Current.SiteSettings;
            try
            {
                // Any exception from deleting the image file is ignored, so the logo URL is still
                // cleared and saved when the file could not be removed.
                HiUploader.DeleteImage(settings.LogoUrl);
            }
            catch { }
            settings.LogoUrl = string.Empty;
            SiteSettingsManager.Save(settings);
            GetSiteContent();
        }

        /// <summary>
        /// 装载网站基本设置
        /// </summary>
        public void GetSiteContent()
        {
            // Decodes the encoded fields for editing, so that saving again does not double-encode
            // them. For example, the stored "A&amp;B" is shown as "A&B".
            SiteSettings settings = HiContext.Current.SiteSettings;

            txtSiteName.Text = Globals.HtmlDecode(settings.SiteName);
            txtDomainName.Text = settings.SiteUrl;
            imgLogo.ImageUrl = settings.LogoUrl;
            // The logo row is shown only when a logo URL is set; an empty URL hides it.
            if (!string.IsNullOrEmpty(settings.LogoUrl) && tblrLogo != null)
            {
                tblrLogo.Visible = true;
            }
            else
            {
                tblrLogo.Visible = false;
            }
            txtSiteDescription.Text = Globals.HtmlDecode(settings.SiteDescription);
            ynrblEnableWhoIsOnline.SelectedValue = settings.EnableWhoIsOnline;
            ynrblEnableVersionCheck.SelectedValue = settings.EnableVersionCheck;
            dropDefaultTheme.SelectedValue = settings.DefaultTheme;
            dropDefaultCurrency.SelectedValue = settings.DefaultCurrency;
            txtSearchMetaDescription.Text = Globals.HtmlDecode(settings.SearchMetaDescription);
            txtSearchMetaKeywords.Text = Globals.HtmlDecode(settings.SearchMetaKeywords);
            txtRawAdditionalHeader.Text = settings.RawAdditionalHeader;
            txtCopyright.Text = settings.Copyright;
            // The site hash fills the format placeholder of the resource string. This text is
            // display only and is not saved by this control.
            litCopyright.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_Literal_VerifyCode"), LicenseHelper.GetSiteHash());
            // The footer goes into the editor as stored, without decoding, since it is saved as
            // HTML rather than encoded.
            fkFooter.Value = settings.Footer;
            dropPageSize.SelectedValue = settings.PageSize;
            radlEnableHtmRewrite.SelectedValue = settings.EnableHtmRewrite;
        }
    }
}
