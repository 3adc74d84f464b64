/*
 * Back-office page that loads the site-wide SiteSettings into groups of form controls (site,
 * customer, product, order and assistant key) and writes a group back when that group's button is
 * clicked. AttachChildControls looks up the controls and wires the button handlers on every
 * request. Only on the first GET does it fill the lists and call the Get* methods to copy the
 * current settings into the controls. A handler reads HiContext.Current.SiteSettings, overwrites
 * its group's properties from the controls, calls SiteSettingsManager.Save and reports through
 * ShowMsg, and most handlers then call the matching Get* method to show the saved values. Image
 * uploads and deletions go through HiUploader, and thumbnail or watermark rebuilds run for the
 * months ticked in two checkbox lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using System.IO;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台网站内容设置界面
    /// </summary>
    [PrivilegeCheck(Privilege.SiteContent)]
    [ParseChildren(true)]
    public class SiteContent : AdminFramedTemplatedWebControl
    {
        #region 控件绑定

        /// <summary>
        /// Tab container. Most of the form controls below are looked up inside it rather than on
        /// the page itself.
        /// </summary>
        private TabStrip tabs;

        //站点设置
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
        private TextBox txtCopyright;
        private System.Web.UI.WebControls.Literal litCopyright;
        private kindeditor.Net.KindeditorControl fkFooter;
        private PageSizeDropDownList dropPageSize;
        private IButton btnChangeSiteSet;
        private IButton btnDeleteLogo;
        private System.Web.UI.HtmlControls.HtmlTableRow tblrLogo;
        private YesNoRadioButtonList radlEnableHtmRewrite;
        private TextBox txtDomainName;
        private kindeditor.Net.KindeditorControl fkOnlineService;
        private YesNoRadioButtonList radlIsShowGroupBuy;
        private YesNoRadioButtonList radlIsShowCountDown;
        private YesNoRadioButtonList radlIsShowOnlineGift;
        // 客户设置
        private AllowLoginRadioButtonList ynrblAllowLogin;
        private YesNoRadioButtonList ynrblAllowNewUserRegistration;
        private TextBox txtMinDrawMoney;
        private kindeditor.Net.KindeditorControl fkTermsOfService;
        private TextBox txtShippingAddressQuantity;
        private TextBox txtMemberPaymentModeQuantity;
        private IButton btnChangeRegistrationSettings;

        private BitNumbersDropDownList dropBitNumber;
        private TextBox txtProductThumbnailPictureHeight;
        private TextBox txtProductThumbnailPictureWidth;
        private IButton btnChangeProductSettings;
        private TextBox txtProductPointSet;
        private TextBox txtNamePrice;

        private FileUpload productFileUpload;
        private ResizeableImage imgDdefaultImage;

        private RadioButtonList warterPrintType;
        private FileUpload warterPicture;
        private RadioButtonList warterPicturePosition;
        private TextBox warterPictureTransparency;
        private TextBox warterText;
        private DropDownList warterTextFontFamily;
        private RadioButtonList warterTextPosition;
        private TextBox warterTextSize;
        private TextBox waterTextColor;
        private ResizeableImage imgWarterPicture;
        private ImageButton btnDelete;

        private IButton btnRebuild;
        private IButton btnRebuildWarter;
        private RebuildProductPictureCheckBoxList chkProductMonth;
        private RebuildGiftPictureCheckBoxList chkGiftMonth;

        private TextBox txtShowDays;
        private TextBox txtAutoConfirmDays;
        private IButton btnSet;

        //助手设置
        private System.Web.UI.WebControls.Literal litKey;
        private System.Web.UI.WebControls.Literal litIv;
        private IButton btnReGenerate;

        /// <summary>
        /// 表示服务器控件对象
        /// </summary>
        protected override void AttachChildControls()
        {
            // tabs must be found first because almost every later lookup calls tabs.FindControl;
            // if it is missing, those calls throw NullReferenceException.
            tabs = (TabStrip)FindControl("tabs");

            //站点设置
            txtSiteName = (TextBox)tabs.FindControl("txtSiteName");
            imgLogo = (Common_Image)tabs.FindControl("imgLogo");
            fileUpload = (FileUpload)tabs.FindControl("fileUpload");
            txtSiteDescription = (TextBox)tabs.FindControl("txtSiteDescription");
            ynrblEnableWhoIsOnline = (YesNoRadioButtonList)tabs.FindControl("ynrblEnableWhoIsOnline");
            ynrblEnableVersionCheck = (YesNoRadioButtonList)tabs.FindControl("ynrblEnableVersionCheck");
            dropDefaultTheme = (ThemeDropDownList)tabs.FindControl("dropDefaultTheme");
            dropDefaultCurrency = (CurrencyDropDownList)tabs.FindControl("dropDefaultCurrency");
            txtSearchMetaDescription = (TextBox)tabs.FindControl("txtSearchMetaDescription");
            txtSearchMetaKeywords = (TextBox)tabs.FindControl("txtSearchMetaKeywords");
            txtCopyright = (TextBox)tabs.FindControl("txtCopyright");
            litCopyright = (Literal)tabs.FindControl("litCopyright");
            fkFooter = (kindeditor.Net.KindeditorControl)tabs.FindControl("fkFooter");
            btnChangeSiteSet = ButtonManager.Create(tabs.FindControl("btnChangeSiteSet"));
            dropPageSize = (PageSizeDropDownList)tabs.FindControl("dropPageSize");
            radlEnableHtmRewrite = (YesNoRadioButtonList)tabs.FindControl("radlEnableHtmRewrite");
            btnDeleteLogo = ButtonManager.Create(tabs.FindControl("btnDeleteLogo"));
            tblrLogo = (System.Web.UI.HtmlControls.HtmlTableRow)tabs.FindControl("tblrLogo");
            txtDomainName = (TextBox)tabs.FindControl("txtDomainName");
            fkOnlineService = (kindeditor.Net.KindeditorControl)tabs.FindControl("fkOnlineService");
            // These three radio lists are looked up on this control rather than inside tabs. So
            // are the two month checkbox lists and the assistant key controls further down.
            radlIsShowGroupBuy = (YesNoRadioButtonList)this.FindControl("radlIsShowGroupBuy");
            radlIsShowCountDown = (YesNoRadioButtonList)this.FindControl("radlIsShowCountDown");
            radlIsShowOnlineGift = (YesNoRadioButtonList)this.FindControl("radlIsShowOnlineGift");
            //客户设置
            ynrblAllowLogin = (AllowLoginRadioButtonList)tabs.FindControl("ynrblAllowLogin");
            ynrblAllowNewUserRegistration = (YesNoRadioButtonList)tabs.FindControl("ynrblAllowNewUserRegistration");
            txtMinDrawMoney = (TextBox)tabs.FindControl("txtMinDrawMoney");
            fkTermsOfService = (kindeditor.Net.KindeditorControl)tabs.FindControl("fkTermsOfService");
            txtShippingAddressQuantity = (TextBox)tabs.FindControl("txtShippingAddressQuantity");
            txtMemberPaymentModeQuantity = (TextBox)tabs.FindControl("txtMemberPaymentModeQuantity");
            btnChangeRegistrationSettings = ButtonManager.Create(tabs.FindControl("btnChangeRegistrationSettings"));

            //商品设置
            dropBitNumber = (BitNumbersDropDownList)tabs.FindControl("dropBitNumber");
            txtProductThumbnailPictureHeight = (TextBox)tabs.FindControl("txtProductThumbnailPictureHeight");
            txtProductThumbnailPictureWidth = (TextBox)tabs.FindControl("txtProductThumbnailPictureWidth");
            txtProductPointSet = (TextBox)tabs.FindControl("txtProductPointSet");
            txtNamePrice = (TextBox)tabs.FindControl("txtNamePrice");

            productFileUpload = (FileUpload)tabs.FindControl("productFileUpload");
            imgDdefaultImage = (ResizeableImage)tabs.FindControl("imgDdefaultImage");
            btnDelete = (ImageButton)tabs.FindControl("btnDelete");

            warterPrintType = (RadioButtonList)tabs.FindControl("warterPrintType");
            warterPicture = (FileUpload)tabs.FindControl("warterPicture");
            warterPicturePosition = (RadioButtonList)tabs.FindControl("warterPicturePosition");
            warterPictureTransparency = (TextBox)tabs.FindControl("warterPictureTransparency");
            warterText = (TextBox)tabs.FindControl("warterText");
            warterTextFontFamily = (DropDownList)tabs.FindControl("warterTextFontFamily");
            warterTextPosition = (RadioButtonList)tabs.FindControl("warterTextPosition");
            warterTextSize = (TextBox)tabs.FindControl("warterTextSize");
            waterTextColor = (TextBox)tabs.FindControl("waterTextColor");
            imgWarterPicture = (ResizeableImage)tabs.FindControl("imgWarterPicture");
            btnChangeProductSettings = ButtonManager.Create(tabs.FindControl("btnChangeProductSettings"));

            btnRebuild = ButtonManager.Create(tabs.FindControl("btnRebuild"));
            btnRebuildWarter = ButtonManager.Create(tabs.FindControl("btnRebuildWarter"));
            chkProductMonth = (RebuildProductPictureCheckBoxList)this.FindControl("chkProductMonth");
            chkGiftMonth = (RebuildGiftPictureCheckBoxList)this.FindControl("chkGiftMonth");

            //订单设置
            txtShowDays = (TextBox)tabs.FindControl("txtShowDays");
            txtAutoConfirmDays = (TextBox)tabs.FindControl("txtAutoConfirmDays");
            btnSet = ButtonManager.Create(tabs.FindControl("btnSet"));

            //助手设置
            litKey = (Literal)FindControl("litKey");
            litIv = (Literal)FindControl("litIv");
            btnReGenerate = ButtonManager.Create(FindControl("btnReGenerate"));

            //事件
            btnReGenerate.Click += new EventHandler(btnReGenerate_Click);

            btnChangeSiteSet.Click += new EventHandler(btnChangeSiteSet_Click);
            btnDeleteLogo.Click += new EventHandler(btnDeleteLogo_Click);
            btnChangeRegistrationSettings.Click += new EventHandler(btnChangeRegistrationSettings_Click);

            // btnDelete is a plain ImageButton, so it takes an ImageClickEventHandler rather than
            // the EventHandler used by the IButton instances.
            btnDelete.Click += new ImageClickEventHandler(btnDelete_Click);
            btnChangeProductSettings.Click += new EventHandler(btnChangeProductSettings_Click);

            btnRebuild.Click += new EventHandler(btnRebuild_Click);
            btnSet.Click += new EventHandler(btnSet_Click);
            btnRebuildWarter.Click += new EventHandler(btnRebuildWarter_Click);
            // Initial population runs only on the first GET. On postbacks the controls keep the
            // posted values, so the handlers read what the user entered instead of the stored
            // settings.
            if (!Page.IsPostBack)
            {
                // The currency list and both month lists are bound before the Get* calls below, so
                // that setting SelectedValue on them can find an item to select.
                dropDefaultCurrency.DataBind();
                chkProductMonth.DataBind();
                chkGiftMonth.DataBind();

                // Fills the watermark font list with every font family installed on the server
                // before GetProductSettings assigns the stored font name to the list.
                foreach (FontFamily family in FontFamily.Families)
                {
                    warterTextFontFamily.Items.Add(family.Name);
                }

                
                // One SiteSettings instance, read from HiContext.Current, feeds all four Get*
                // calls and the two assistant literals.
                var siteSettings = HiContext.Current.SiteSettings;
                GetSiteContent(siteSettings);
                GetRegistrationSettings(siteSettings);
                GetProductSettings(siteSettings);
                GetOrderSettings(siteSettings);
                litIv.Text = siteSettings.AssistantIv;
                litKey.Text = siteSettings.AssistantKey;
                // Picks the tab to open from the InitActiveIndex query string value, with 0 passed
                // as the default, so a link can land on a given tab.
                tabs.InitActiveIndex = Globals.SafeInt(Page.Request.QueryString["InitActiveIndex"], 0);
            }
        }



        #endregion

        #region 助手设置事件
        /// <summary>
        /// Creates a new 128-bit key and IV for the assistant, stores both in the site settings as
        /// Base64, saves them and shows them at once. The previously stored key and IV are
        /// overwritten.
        /// </summary>
        private void btnReGenerate_Click(object sender, System.EventArgs e)
        {
            var settings = HiContext.Current.SiteSettings;
            using (var rdm = new RijndaelManaged())
            {
                // KeySize is set before GenerateKey, so the key is 16 bytes. The IV follows the
                // block size, which is 128 bits by default for RijndaelManaged, so it is also 16
                // bytes, and each value becomes a 24-character Base64 string.
                rdm.KeySize = 128;
                rdm.GenerateIV();
                rdm.GenerateKey();
                settings.AssistantIv = Convert.ToBase64String(rdm.IV);
                settings.AssistantKey = Convert.ToBase64String(rdm.Key);
            }

            // Save runs before the literals are updated, so if it throws, the page does not
            // display the new values.
            SiteSettingsManager.Save(settings);
            litIv.Text = settings.AssistantIv;
            litKey.Text = settings.AssistantKey;
            ShowMsg((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_Message_GenerateKey"),true);
        }
        #endregion

        #region 站点设置事件




        /// <summary>
        /// 修改站点设置
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnChangeSiteSet_Click(object sender, System.EventArgs e)
        {
            // Nothing is changed unless every page validator passes.
            if (Page.IsValid)
            {
                var siteSettings = HiContext.Current.SiteSettings;
                // Fields shown on the public site are HTML-encoded when saved and decoded again in
                // GetSiteContent, so the text boxes show exactly what the admin typed.
                siteSettings.SiteName = Globals.HtmlEncode(txtSiteName.Text.Trim());
                if (!string.IsNullOrEmpty(siteSettings.LogoUrl))
                {
                    ViewState["logoUrl"] = siteSettings.LogoUrl;
                }
                // A new logo is uploaded only when a non-empty file with a MIME type starting with
                // image/ was posted; the type is lower-cased first, so IMAGE/PNG also passes. Any
                // other file is ignored without a message, and the existing LogoUrl is kept.
                if (fileUpload.PostedFile.ContentLength > 0 && fileUpload.PostedFile.ContentType.ToLower(CultureInfo.InvariantCulture).StartsWith("image/"))
                {
                    try
                    {
                        siteSettings.LogoUrl = HiUploader.UploadLogo(fileUpload.PostedFile);
                    }
                    catch
                    {
                        // On upload failure the handler returns before Save, so nothing from this
                        // form is persisted on this click.
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // The old rewrite flag is captured before radlEnableHtmRewrite overwrites it
                // below, so the check after Save can detect a change.
                bool historymEnableHtmRewrite = siteSettings.EnableHtmRewrite;
                siteSettings.SiteUrl = txtDomainName.Text.Trim();
                // The cookie domain is always set equal to the entered domain name.
                siteSettings.CookieDomain =siteSettings.SiteUrl;

                siteSettings.SiteDescription = Globals.HtmlEncode(txtSiteDescription.Text.Trim());
                siteSettings.EnableWhoIsOnline = ynrblEnableWhoIsOnline.SelectedValue;
                siteSettings.EnableVersionCheck = ynrblEnableVersionCheck.SelectedValue;
                siteSettings.DefaultTheme = dropDefaultTheme.SelectedValue;
                siteSettings.DefaultCurrency = dropDefaultCurrency.SelectedValue;
                siteSettings.SearchMetaDescription = Globals.HtmlEncode(txtSearchMetaDescription.Text.Trim());
                siteSettings.SearchMetaKeywords = Globals.HtmlEncode(txtSearchMetaKeywords.Text.Trim());
                siteSettings.Copyright = txtCopyright.Text.Trim();
                siteSettings.OnlineService = fkOnlineService.Text;
                siteSettings.Footer = fkFooter.Text;
                siteSettings.PageSize = dropPageSize.SelectedValue;
                siteSettings.EnableHtmRewrite = radlEnableHtmRewrite.SelectedValue;
                siteSettings.IsShowGroupBuy = radlIsShowGroupBuy.SelectedValue;
                siteSettings.IsShowCountDown = radlIsShowCountDown.SelectedValue;
                siteSettings.IsShowOnlineGift = radlIsShowOnlineGift.SelectedValue;

                SiteSettingsManager.Save(siteSettings);
                // URL routes are refreshed only when the rewrite setting actually changed. For
                // example, saving with rewrite still off skips ForceRefresh.
                if (siteSettings.EnableHtmRewrite != historymEnableHtmRewrite)
                {
                    SiteUrls.ForceRefresh();
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_btnChangeSiteSet_Click_Ok_Msg"), true);
                // Shows the saved values again, including the decoded text fields and the logo
                // row's visibility after a new upload.
                GetSiteContent(siteSettings);
            }
        }

        /// <summary>
        /// 删除Logo
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnDeleteLogo_Click(object sender, System.EventArgs e)
        {
            // The file delete runs inside an empty catch, so LogoUrl is cleared and saved even
            // when removing the image throws. GetSiteContent then hides the logo row.
            var siteSettings = HiContext.Current.SiteSettings;
            try
            {
                HiUploader.DeleteImage(siteSettings.LogoUrl);
            }
            catch { }

            siteSettings.LogoUrl = string.Empty;
            SiteSettingsManager.Save(siteSettings);
            GetSiteContent(siteSettings);
        }

        /// <summary>
        /// 表示设置站点
        /// </summary>
        /// <param name="siteSettings">对象</param>
        public void GetSiteContent(SiteSettings siteSettings)
        {
            // Copies the site settings into the site tab controls. Encoded fields are decoded so
            // the text boxes show readable text.
            txtSiteName.Text = Globals.HtmlDecode(siteSettings.SiteName);
            txtDomainName.Text = siteSettings.SiteUrl;
            imgLogo.ImageUrl = siteSettings.LogoUrl;
            // The logo row is shown only when a logo URL is stored.
            if (!string.IsNullOrEmpty(siteSettings.LogoUrl) && this.tblrLogo != null)
            {
                this.tblrLogo.Visible = true;
            }
            else
            {
                this.tblrLogo.Visible = false;
            }

            txtSiteDescription.Text = Globals.HtmlDecode(siteSettings.SiteDescription);
            ynrblEnableWhoIsOnline.SelectedValue = siteSettings.EnableWhoIsOnline;
            ynrblEnableVersionCheck.SelectedValue = siteSettings.EnableVersionCheck;
            dropDefaultTheme.SelectedValue = siteSettings.DefaultTheme;
            dropDefaultCurrency.SelectedValue = siteSettings.DefaultCurrency;
            txtSearchMetaDescription.Text = Globals.HtmlDecode(siteSettings.SearchMetaDescription);
            txtSearchMetaKeywords.Text = Globals.HtmlDecode(siteSettings.SearchMetaKeywords);
            txtCopyright.Text = siteSettings.Copyright;
            // Fills the verification-code literal by formatting a resource string with the value
            // of LicenseHelper.GetSiteHash. The literal is display-only and is never read back.
            litCopyright.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SiteContent", "IDS_Literal_VerifyCode"), LicenseHelper.GetSiteHash());
            fkOnlineService.Text = siteSettings.OnlineService;
            fkFooter.Text = siteSettings.Footer;
            dropPageSize.SelectedValue = siteSettings.PageSize;
            radlEnableHtmRewrite.SelectedValue = siteSettings.EnableHtmRewrite;
            radlIsShowGroupBuy.SelectedValue = siteSettings.IsShowGroupBuy;
            radlIsShowCountDown.SelectedValue = siteSettings.IsShowCountDown;
            radlIsShowOnlineGift.SelectedValue = siteSettings.IsShowOnlineGift;
        }

        #endregion

        #region 客户设置事件
        /// <summary>
        /// Saves the customer tab. Login, registration and minimum draw amount are copied before
        /// the empty terms check, but Save comes after it, so an empty editor stops with a message
        /// and nothing is saved.
        /// </summary>
        private void btnChangeRegistrationSettings_Click(object sender, EventArgs e)
        {
            var settings = HiContext.Current.SiteSettings;
            settings.AllowLogin = ynrblAllowLogin.SelectedValue;
            settings.AllowNewUserRegistration = ynrblAllowNewUserRegistration.SelectedValue;
            // Globals.SafeDecimal is given 0 as the default for the minimum draw amount.
            settings.MinDrawMoney = Globals.SafeDecimal(txtMinDrawMoney.Text.Trim(), 0);
            string termsOfService = fkTermsOfService.Text;
            if (termsOfService.Length <= 0)
            {
                ShowMsg("注册服务条款不能为空", false);
                return;
            }
            settings.TermsOfService = fkTermsOfService.Text;
            // The shipping address quantity passes 5 as its SafeInt default, while the payment
            // mode quantity passes 0.
            settings.ShippingAddressQuantity = Globals.SafeInt(txtShippingAddressQuantity.Text.Trim(), 5);
            settings.MemberPaymentModeQuantity = Globals.SafeInt(txtMemberPaymentModeQuantity.Text.Trim(), 0);
            SiteSettingsManager.Save(settings);
            ShowMsg("成功修改了客户的相关参数", true);
            GetRegistrationSettings(settings);
        }

        /// <summary>
        /// 表示设置客户设置
        /// </summary>
        /// <param name="siteSettings">对象</param>
        public void GetRegistrationSettings(SiteSettings siteSettings)
        {
            // Copies customer settings into the controls. Numbers use the invariant culture, so
            // the decimal separator is always a dot; for example, 10.5 shows as "10.5" on any
            // server locale.
            ynrblAllowLogin.SelectedValue = siteSettings.AllowLogin;
            ynrblAllowNewUserRegistration.SelectedValue = siteSettings.AllowNewUserRegistration;
            txtMinDrawMoney.Text = siteSettings.MinDrawMoney.ToString(CultureInfo.InvariantCulture);
            // When no terms are stored, the editor shows the default terms from the resources, so
            // saving the tab unchanged stores those defaults.
            if (string.IsNullOrEmpty(siteSettings.TermsOfService))
            {
                fkTermsOfService.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DefaultTermsOfService");
            }
            else
            {
                fkTermsOfService.Text = siteSettings.TermsOfService;
            }
            txtShippingAddressQuantity.Text = siteSettings.ShippingAddressQuantity.ToString(CultureInfo.InvariantCulture);
            txtMemberPaymentModeQuantity.Text = siteSettings.MemberPaymentModeQuantity.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region 商品设置
        /// <summary>
        /// 表示设置商品设置
        /// </summary>
        /// <param name="siteSettings">对象</param>
        public void GetProductSettings(SiteSettings siteSettings)
        {
            // Copies product and watermark settings into the product tab and sets which delete and
            // rebuild buttons are visible.
            dropBitNumber.SelectedValue = siteSettings.BitMunber;
            txtProductThumbnailPictureHeight.Text = siteSettings.ProductThumbnailPictureHeight.ToString(CultureInfo.InvariantCulture);
            txtProductThumbnailPictureWidth.Text = siteSettings.ProductThumbnailPictureWidth.ToString(CultureInfo.InvariantCulture);
            txtProductPointSet.Text = siteSettings.ProdectPointSet.ToString(CultureInfo.InvariantCulture);
            txtNamePrice.Text = Globals.HtmlDecode(siteSettings.NamePrice);
            string[] urls = siteSettings.DefaultImageUrl.Split('@');
            if (!string.IsNullOrEmpty(urls[0]))
            {
                imgDdefaultImage.ImageUrl = urls[0];
            }
            // The delete button's visibility depends on the whole stored string, not just its
            // first part.
            if (String.IsNullOrEmpty(siteSettings.DefaultImageUrl))
            {
                this.btnDelete.Visible = false;
            }
            else
            {
                this.btnDelete.Visible = true;
            }
            // Enum values are written with ToString so they match the list item values that
            // btnChangeProductSettings_Click parses back with Enum.Parse.
            warterPrintType.SelectedValue = siteSettings.WarterPrintType.ToString();
            warterPicturePosition.SelectedValue = siteSettings.WarterPicturePosition.ToString();
            warterPictureTransparency.Text = siteSettings.WarterPictureTransparency.ToString();
            if (!string.IsNullOrEmpty(siteSettings.WarterPicture))
            {
                this.imgWarterPicture.ImageUrl = siteSettings.WarterPicture;
            }
            // When no watermark text is stored, the box is prefilled with Globals.DomainName.
            if (!string.IsNullOrEmpty(siteSettings.WarterText))
            {
                this.warterText.Text = siteSettings.WarterText;
            }
            else
            {
                this.warterText.Text = Globals.DomainName;
            }

            warterTextFontFamily.Text = siteSettings.WarterTextFontFamily;
            warterTextPosition.SelectedValue = siteSettings.WarterTextPosition.ToString();
            warterTextSize.Text = siteSettings.WarterTextSize.ToString();
            waterTextColor.Text = siteSettings.WaterTextColor;

            // The rebuild-watermark button is hidden when the print type is FreeImage, and
            // btnRebuildWarter_Click checks the same condition again.
            if (siteSettings.WarterPrintType == WarterPrintType.FreeImage)
            {
                btnRebuildWarter.Visible = false;
            }
            else
            {
                btnRebuildWarter.Visible = true;
            }
        }

        /// <summary>
        /// Removes the default product image file, ignoring any exception from the delete. It then
        /// clears the stored URL, saves, and hides the image and button directly instead of calling
        /// GetProductSettings.
        /// </summary>
        private void btnDelete_Click(object sender, ImageClickEventArgs e)
        {
            var siteSettings = HiContext.Current.SiteSettings;
            string defaultImageUrl = siteSettings.DefaultImageUrl;
            try
            {
                HiUploader.DeleteImage(defaultImageUrl);
            }
            catch { }

            siteSettings.DefaultImageUrl = "";
            SiteSettingsManager.Save(siteSettings);
            imgDdefaultImage.ImageUrl = "";
            btnDelete.Visible = false;
        }

        private void btnRebuild_Click(object sender, EventArgs e)
        {
            // Collects the values of the ticked product months, then the ticked gift months. If
            // none are ticked, the empty lists are still passed to HiUploader.
            IList<string> monthList = new List<string>();
            foreach (ListItem item in chkProductMonth.Items)
            {
                if (item.Selected)
                {
                    monthList.Add(item.Value);
                }
            }
            IList<string> giftMonthList = new List<string>();
            foreach (ListItem item in chkGiftMonth.Items)
            {
                if (item.Selected)
                {
                    giftMonthList.Add(item.Value);
                }
            }
            // Product thumbnails are rebuilt before gift thumbnails. The success message appears
            // only if both calls return without throwing.
            HiUploader.RebuildProductThumbnails(monthList);
            HiUploader.RebuildGiftThumbnails(giftMonthList);
            ShowMsg("重新生成缩略图已经完成", true);
        }


        /// <summary>
        /// Reapplies the watermark to product and gift images for the ticked months, and refuses
        /// when the print type is FreeImage.
        /// </summary>
        private void btnRebuildWarter_Click(object sender, EventArgs e)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // This reads the saved print type, not the radio list, so a print type changed on the
            // form but not yet saved has no effect here.
            if (siteSettings.WarterPrintType == WarterPrintType.FreeImage)
            {
                ShowMsg("系统当前已关闭了商品图片水印功能，如需给图片加水印，请先开启并设置图片水印", false);
                return;
            }
            IList<string> monthList = new List<string>();
            foreach (ListItem item in chkProductMonth.Items)
            {
                if (item.Selected)
                {
                    monthList.Add(item.Value);
                }
            }
            IList<string> giftMonthList = new List<string>();
            foreach (ListItem item in chkGiftMonth.Items)
            {
                if (item.Selected)
                {
                    giftMonthList.Add(item.Value);
                }
            }
            // For products and then gifts, the watermark is applied first and the thumbnails are
            // rebuilt afterwards for the same months.
            HiUploader.RebuildProductWarterImage(monthList);
            HiUploader.RebuildProductThumbnails(monthList);

            HiUploader.RebuildGiftWarterImage(giftMonthList);
            HiUploader.RebuildGiftThumbnails(giftMonthList);
            ShowMsg("添加水印成功", true);
        }

        /// <summary>
        /// Saves the product tab in this order: sizes and points, the optional default image, then
        /// the watermark settings. It returns before Save on an upload failure or when a required
        /// watermark picture is missing.
        /// </summary>
        private void btnChangeProductSettings_Click(object sender, EventArgs e)
        {
            var settings = HiContext.Current.SiteSettings;
            // Thumbnail height and width pass 100 as their SafeInt default, and the point setting
            // passes 1 to SafeDecimal.
            settings.ProductThumbnailPictureHeight = Globals.SafeInt(txtProductThumbnailPictureHeight.Text.Trim(), 100);
            settings.ProductThumbnailPictureWidth = Globals.SafeInt(txtProductThumbnailPictureWidth.Text.Trim(), 100);
            settings.ProdectPointSet = Globals.SafeDecimal(txtProductPointSet.Text.Trim(), 1);
            settings.BitMunber = dropBitNumber.SelectedValue;
            // NamePrice is updated only when the entry takes at most 20 bytes in the system
            // default encoding. A longer entry keeps the old value without any message.
            if (Encoding.Default.GetByteCount(txtNamePrice.Text) <= 20)
            {
                settings.NamePrice = Globals.HtmlEncode(txtNamePrice.Text);
            }
            // Both uploads reuse these two ref variables. The default image keeps the returned
            // thumbnail URL, while the watermark picture keeps the full image URL.
            string imageUrl = "", thumbnailUrl = "";
            if (productFileUpload.HasFile)
            {

                if (HiUploader.UploadProductImage(productFileUpload.PostedFile, ref imageUrl, ref thumbnailUrl))
                {
                    settings.DefaultImageUrl = thumbnailUrl;
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }
            // Enum.Parse expects the radio list value to be a name or number defined in
            // WarterPrintType.
            settings.WarterPrintType = (WarterPrintType)Enum.Parse(typeof(WarterPrintType), warterPrintType.SelectedValue);
            if (warterPicture.HasFile)
            {
                if (HiUploader.UploadProductImage(warterPicture.PostedFile, ref imageUrl, ref thumbnailUrl))
                {
                    settings.WarterPicture = imageUrl;
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }
            settings.WarterPicturePosition = (WarterPrintPosition)Enum.Parse(typeof(WarterPrintPosition), warterPicturePosition.SelectedValue);
            settings.WarterPictureTransparency = int.Parse(warterPictureTransparency.Text.Trim());
            settings.WarterText = warterText.Text;
            settings.WarterTextFontFamily = warterTextFontFamily.Text;
            settings.WarterTextPosition = (WarterPrintPosition)Enum.Parse(typeof(WarterPrintPosition), warterTextPosition.SelectedValue);
            settings.WarterTextSize = int.Parse(warterTextSize.Text.Trim());
            settings.WaterTextColor = waterTextColor.Text.Trim();
            // With print type TextImage, a watermark picture must already be stored or have just
            // been uploaded; otherwise the handler returns before Save.
            if (settings.WarterPrintType == WarterPrintType.TextImage)
            {
                if (string.IsNullOrEmpty(settings.WarterPicture))
                {
                    ShowMsg("设置失败，如果设置图片水印， 必须上传水印图片",false);
                    return;
                }
            }
            SiteSettingsManager.Save(settings);
            // After saving, product prices are reset through ProductCatalog and the tab is shown
            // again from the saved settings.
            Lanvoza.Commodities.Components.ProductCatalog.ReSetProductPrice();
            this.GetProductSettings(settings);
            ShowMsg("成功修改了商品的相关设置参数",true);
        }
        #endregion

        #region 订单设置

        /// <summary>
        /// Saves the order display days and auto-confirm days, each with 0 as the SafeInt default.
        /// The text boxes are not refreshed afterwards, so they keep the posted text.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            var settings = HiContext.Current.SiteSettings;
            settings.OrderShowDays = Globals.SafeInt(txtShowDays.Text, 0);
            settings.AutoConfirmDays = Globals.SafeInt(txtAutoConfirmDays.Text, 0);
            SiteSettingsManager.Save(settings);
            ShowMsg("成功修改了订单的相关设置参数",true);
        }

        /// <summary>
        /// 表示订单设置
        /// </summary>
        /// <param name="siteSettings">对象</param>
        public void GetOrderSettings(SiteSettings siteSettings)
        {
            // Shows both order day counts formatted with the invariant culture.
            txtShowDays.Text = siteSettings.OrderShowDays.ToString(CultureInfo.InvariantCulture);
            txtAutoConfirmDays.Text = siteSettings.AutoConfirmDays.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }


}
